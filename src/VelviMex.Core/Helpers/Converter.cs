/*
 * Number formatting helpers, a number-to-words converter and a reflection-based list-to-DataTable
 * extension. NumberToFarsiStr pads the integer part into three-digit groups. It passes each group,
 * with its position, to the private overload, which appends that group's words from the static
 * tables into one shared list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;

namespace VelviMex.Core.Helpers
{
    public static class Converter
    {
        /// <summary>
        /// The three sections are positive, negative and zero, so zero prints as 0.0 and up to four
        /// decimals show.
        /// </summary>
        public static string NumberFormat => "#,##0.####;-#,##0.####;0.0";
        /// <summary>
        /// Substring takes three hash marks, which allows up to three decimal places in the same
        /// three-section form.
        /// </summary>
        public static string NumberFormatWithDecimal => "#,##0." + "##########".Substring(0, 3) + ";-#,##0." + "##########".Substring(0, 3) + ";0.0";
        public static string NumberFormatNoDecimal => "#,##0;-#,##0;0";
        #region InverseCategory
        public static string ToRialMoneyString(this decimal value)
        {
            // Negatives appear in parentheses without a minus sign, fractions are rounded away,
            // and zero prints as 0.0.
            return value.ToString("#,##0;(#,##0);0.0");
        }
        public static string NumberToFarsiStr(decimal d)
        {
            var parts = new List<string>();

            // The sign and the fraction are dropped, and a value beyond long's range throws
            // OverflowException at the cast.
            var s = ((long)Math.Floor(Math.Abs(d))).ToString();

            // Padding to a multiple of three lets each group be read as hundreds, tens and units.
            // For example, 1015 becomes 001015, and its first group gets level 1.
            while (s.Length % 3 != 0)
                s = "0" + s;

            var level = s.Length / 3 - 1;
            for (var i = 0; i < s.Length; i += 3)
            {
                NumberToFarsiStr(s.Substring(i, 3), level, parts);
                level--;
            }

            // Parts is empty only when every group is 000, and then a fixed word is returned.
            if (parts.Count == 0)
                return "صفر";

            return String.Join(" و ", parts.ToArray());
        }

        static string[] digit1 = new string[] { "", "یک", "دو", "سه", "چهار", "پنج", "شش", "هفت", "هشت", "نه" };
        static string[] digit2 = new string[] { "", "", "بیست", "سی", "چهل", "پنجاه", "شصت", "هفتاد", "هشتاد", "نود" };
        static string[] digit3 = new string[] { "", "صد", "دویست", "سیصد", "چهارصد", "پانصد", "ششصد", "هفتصد", "هشتصد", "نهصد" };
        static string[] digit12 = new string[] { "ده", "یازده", "دوازده", "سیزده", "چهارده", "پانزده", "شانزده", "هفده", "هجده", "نوزده" };
        /// <summary>
        /// levels has five entries indexed by group position. An input of 16 or more integer digits
        /// reaches index 5 and throws IndexOutOfRangeException.
        /// </summary>
        static string[] levels = new string[] { "", "هزار", "میلیون", "میلیارد", "ترلیون" };

        private static void NumberToFarsiStr(string d, int level, List<string> sbo)
        {
            var sb = new List<string>();
            sb.Add(digit3[d[0] - '0']);
            // A tens digit of 1 picks one digit12 word for 10 to 19 and skips the units word, so
            // group 015 yields only digit12[5].
            if (d[1] == '1') sb.Add(digit12[d[2] - '0']);
            else if (d[1] > '1') sb.Add(digit2[d[1] - '0']);

            if (d[1] != '1') sb.Add(digit1[d[2] - '0']);

            // Zero digits map to empty entries. Removing them means a 000 group adds nothing, not
            // even its level word.
            sb.RemoveAll(s => s == "");
            if (sb.Count > 0)
            {
                // The level word is joined onto the group's last word. For example, group 001 at
                // level 1 becomes digit1[1] followed by levels[1].
                if (levels[level] != "")
                    sb[sb.Count - 1] += " " + levels[level];
                sbo.AddRange(sb);
            }
        }
        #endregion

        public static DataTable ListToDataTable<T>(this IList<T> data, string tblName = "MyTable")
        {
            var table = new DataTable(tblName);

            // Value types and strings get a single Value column, with one row per item.
            if (typeof(T).IsValueType || typeof(T).Equals(typeof(string)))
            {
                // not support null string value currently
                var col = new DataColumn("Value");
                table.Columns.Add(col);
                foreach (var o in data)
                {
                    var row = table.NewRow();
                    row[0] = o;
                    table.Rows.Add(row);
                }
            }
            else
            {
                PropertyDescriptorCollection props =
                    TypeDescriptor.GetProperties(typeof(T));

                foreach (PropertyDescriptor prop in props)
                {
                    // Nullable types are unwrapped because a DataColumn cannot be typed
                    // Nullable<T>. Null values are stored as DBNull instead.
                    table.Columns.Add(
                            prop.Name,
                            Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType);
                }

                foreach (T item in data)
                {
                    DataRow row = table.NewRow();
                    foreach (PropertyDescriptor prop in props)
                    {
                        // A getter that throws leaves DBNull in that cell instead of stopping the
                        // whole table.
                        try
                        {
                            row[prop.Name] = prop.GetValue(item) ?? DBNull.Value;
                        }
                        catch (Exception)
                        {
                            row[prop.Name] = DBNull.Value;
                        }
                    }

                    table.Rows.Add(row);
                }
            }
            return table;
        }
    }
}
