/*
 * Resolves a display text for an enum value from the EnumName attribute on its member, falling
 * back to the value's ToString. Each result is cached per value in a static concurrent dictionary.
 * The attribute may also hold separate texts for positive and negative amounts, and GetText
 * chooses among them.
 */
using System;
using System.Collections.Concurrent;

namespace VelviMex.Core.Enums
{
    public class clEnumNames
    {
        static ConcurrentDictionary<Enum, EnumName> names = new ConcurrentDictionary<Enum, EnumName>();

        public static string Name(Enum en)
        {
            // Passing an amount of zero makes GetText always return the plain Text.
            return Name(en, 0);
        }

        public static string Name(Enum en, decimal amount)
        {
            EnumName eName = null;
            if (names.TryGetValue(en, out eName))
                return eName.GetText(amount);

            // Undefined numbers and combined flags have no single named member. Their ToString
            // matches no member, so the fallback text below is used.
            var MI = en.GetType().GetMember(en.ToString());
            if (MI != null && MI.Length > 0)
            {
                var attrs = MI[0].GetCustomAttributes(typeof(EnumName), false);
                if (attrs != null && attrs.Length > 0)
                    eName = (EnumName)attrs[0];
            }

            if (eName == null)
                eName = new EnumName(en.ToString());

            // If two threads resolve the same value at once, TryAdd keeps the first entry, and the
            // second caller still returns its own equal result.
            names.TryAdd(en, eName);
            return eName.GetText(amount);
        }
    }

    public class EnumName : Attribute
    {
        public string Text;
        public string PositiveText;
        public string NegativeText;

        public EnumName(string text)
        {
            this.Text = text;
        }

        public EnumName(string text, string positiveText, string negativeText)
        {
            this.Text = text;
            this.PositiveText = positiveText;
            this.NegativeText = negativeText;
        }

        /// <summary>
        /// For example, EnumName("a","b","c") gives "b" for 5, "c" for -2 and "a" for 0. A null or
        /// empty side text also falls back to Text.
        /// </summary>
        public string GetText(decimal amount)
        {
            var str = amount > 0 ? PositiveText : NegativeText;
            if (amount == 0 || str == null || str == "")
                str = Text;
            return str;
        }
    }
}
