/*
 * Loads application settings from an XML file into public fields by reflection, and builds a
 * database connection string from a stored template. AccountantSettings gets its file path from
 * the ApplicationPath setting and passes itself to NSSettings.Load. NSSettings.Load reads each
 * setting element, finds the public field with the same name and converts the value text to that
 * field's type. Field initializers run before the constructor body, so values from the file
 * override the defaults, and fields the file doesn't name keep them. The filled-in connection
 * string is cached in a private field that has to be cleared whenever the template changes.
 */
using System;
using VelviMex.Services.Configuration;

namespace VelviMex.UserInterface
{
    public class AccountantSettings
    {
        #region Fields

        private readonly ISettingService _settingService;

        /// <summary>
        /// Raw template as read from the settings file; the ConnectionString getter fills the
        /// password into it. Assigning this field directly leaves the cache untouched, so
        /// RefreshConnectionString must follow or the old value keeps being returned.
        /// </summary>
        public string connectionstring = string.Empty;
        public string DateFormat = "MM/dd/yyyy";
        public string BackupDefaultPath = string.Empty;
        /// <summary>
        /// Cache of the filled-in connection string, where empty means it must be rebuilt. Being
        /// private, it is never set from the settings file.
        /// </summary>
        private string cnnMod = string.Empty;
        public string SpecialVersion = string.Empty;
        public string POSName = string.Empty;
        public string SetupPath = string.Empty;
        public string SalesReceiptPrinters = string.Empty;
        public string StoreReceiptPrinters = string.Empty;
        public bool PrintSalesReceipt = true;
        public bool PrintStoreReceipt = false;


        #endregion



        #region Ctor

        public AccountantSettings(ISettingService settingService)
        {
            // Must be assigned before the Load call below, because DefaultSavePath reads the
            // ApplicationPath setting through it.
            _settingService = settingService;
            // A missing or unreadable file makes Load return false, which is ignored here, so the
            // defaults above stay in place.
            NSSettings.Load(DefaultSavePath(), typeof(AccountantSettings), this);
        }


        #endregion


        #region Properties


        /// <summary>
        /// -1 marks the value as not yet read; the first PCode access reads the file once and keeps
        /// the number for the rest of the process.
        /// </summary>
        private static int pCode = -1;
        public static int PCode
        {
            get
            {
                if (pCode == -1)
                {
                    // The path is relative, so it resolves against the process's current
                    // directory; a missing file or non-integer content throws out of the getter.
                    System.IO.StreamReader streamReader = new System.IO.StreamReader(@"theme\pcode");
                    string temp = streamReader.ReadToEnd();
                    streamReader.Close();
                    pCode = int.Parse(temp);
                }
                return pCode;
            }
        }

        /// <summary>
        /// To refresh the changes in connection string property
        /// </summary>
        public void RefreshConnectionString()
        {
            // Emptying the cache makes the next ConnectionString read rebuild it from
            // connectionstring.
            cnnMod = string.Empty;
        }

        /// <summary>
        /// Connection string with the database password filled in
        /// </summary>
        public string ConnectionString
        {
            get
            {
                // Rebuilt only when the cache is empty, so later changes to connectionstring are
                // not seen until RefreshConnectionString runs.
                if (cnnMod == string.Empty)
                {
                    String place = "33333";
                    // The marker becomes five percent signs, and every occurrence of it in the
                    // template is replaced by DBPassword, so "Password=%%%%%;" ends up with the
                    // password after the equals sign.
                    place = place.Replace('3', '%');
                    cnnMod = connectionstring.Replace(place, DBPassword);
                }
                return cnnMod;
            }
            set
            {
                connectionstring = value;
                // Storing the new template and clearing the cache makes the next get substitute
                // the password again.
                RefreshConnectionString();
            }
        }

        internal string DBPassword
        {
            get
            {
                return "DB_PASSWORD_PLACEHOLDER";
            }
        }

        #endregion

        #region Method

        public string DefaultSavePath()
        {
            var resultFileName = "AccountantSettings.xml";

            var appPathSetting = _settingService.GetSetting("ApplicationPath");
            var appPath = appPathSetting.Value;

            // GetFullPath turns a relative application path into an absolute one, resolved against
            // the current directory.
            var resultPath = System.IO.Path.Combine(appPath, resultFileName);
            resultPath = System.IO.Path.GetFullPath(resultPath);
            return resultPath;
        }

        /// <param name="filePath"> If It's string.Empty , Default Path Will Be Used</param>
        public bool Load(string filePath)
        {
            // Only the exact empty string selects the default path; null is passed on,
            // File.Exists(null) returns false, and so Load returns false.
            if (filePath == string.Empty)
            {
                filePath = DefaultSavePath();
            }

            return NSSettings.Load(filePath, typeof(AccountantSettings), this);

        }

        #endregion
    }


    /// <summary>
    /// Static helper that fills fields of a settings type from a flat XML file of setting elements
    /// carrying name and value attributes.
    /// </summary>
    public class NSSettings
    {



        /// <summary>
        /// Produces an object of the target type through op and returns whether that worked; any
        /// parse exception becomes false, and types not listed in the switch also return false.
        /// </summary>
        static bool convert(string val, Type type, ref object op)
        {
            try
            {
                // Enums try an exact-case match first and then ignore case, so "bold" still
                // matches Bold; if both fail, the outer catch returns false.
                if (type.IsEnum)
                {
                    try
                    {
                        op = Enum.Parse(type, val, false);
                    }
                    catch (Exception)
                    {
                        op = Enum.Parse(type, val, true);
                    }
                    return true;
                }

                // Matches on the lowercased simple type name, so Int32 becomes "int32"; nullable
                // types and anything else fall to default.
                switch (type.Name.ToLower())
                {
                    case "int32":
                        op = int.Parse(val);
                        break;
                    case "int64":
                        op = long.Parse(val);
                        break;
                    case "string":
                        op = val;
                        break;
                    case "single":
                        op = float.Parse(val);
                        break;
                    case "double":
                        op = double.Parse(val);
                        break;
                    case "boolean":
                        op = bool.Parse(val);
                        break;
                    case "font":
                        // Font text is name^size^style, for example "Tahoma^10^Bold" gives Tahoma
                        // 10pt bold; a missing or non-numeric size falls back to 9.
                        string[] parts = val.Split('^');
                        string fontName = parts.Length > 0 ? parts[0] : "Tahoma";
                        float fontSize = 9;
                        if ((parts.Length < 2) || (!float.TryParse(parts[1], out fontSize)))
                        {
                            fontSize = 9;
                        }
                        System.Drawing.FontStyle fontStyle = System.Drawing.FontStyle.Regular;
                        // With exactly two parts, reading parts[2] throws and the empty catch
                        // keeps Regular, the same as for an unknown style name.
                        if (parts.Length >= 2)
                        {
                            try
                            {
                                fontStyle = (System.Drawing.FontStyle)Enum.Parse(typeof(System.Drawing.FontStyle), parts[2]);
                            }
                            catch (Exception)
                            {
                            }
                        }
                        op = new System.Drawing.Font(fontName, fontSize, fontStyle);
                        break;
                    case "margins":
                        string[] parts2 = val.Split('^');
                        // All four sides are 150 unless there are exactly four parts; any part
                        // that isn't an integer becomes 150, so "10^20^x^40" gives left 10, right
                        // 20, top 150, bottom 40.
                        op = new System.Drawing.Printing.Margins(150, 150, 150, 150);
                        if (parts2.Length == 4)
                        {
                            int[] p = new int[4];
                            for (int i = 0; i < 4; i++)
                            {
                                if (!int.TryParse(parts2[i], out p[i]))
                                {
                                    p[i] = 150;
                                }
                            }
                            op = new System.Drawing.Printing.Margins(p[0], p[1], p[2], p[3]);
                        }
                        break;
                    case "datetime":
                        // Like the float and double cases, this parses with the current culture,
                        // so the same text can read differently under other regional settings.
                        op = DateTime.Parse(val);
                        break;
                    default:
                        return false;
                }

                return true;
            }
            catch (Exception)
            {
                return false;
            }

        }

        #region static functions
        public static bool Load(string fileName, Type settingsType)
        {
            // With no instance, only public static fields are considered.
            return Load(fileName, settingsType, null);
        }
        /// <summary>
        /// Returns false if the file is missing or reading throws, and also if any value fails to
        /// convert, though in that case it keeps going and still sets the other fields. Fields set
        /// before an exception stay set.
        /// </summary>
        public static bool Load(string fileName, Type settingsType, object o)
        {
            bool res = true;
            string name = string.Empty;
            string val = string.Empty;

            if (System.IO.File.Exists(fileName) == false)
            {
                return false;
            }

            try
            {

                System.Xml.XmlTextReader r = new System.Xml.XmlTextReader(fileName);
                r.WhitespaceHandling = System.Xml.WhitespaceHandling.None;
                // Stops the reader from resolving external resources such as a DTD.
                r.XmlResolver = null;


                System.Reflection.FieldInfo[] properties;

                // With an instance, GetFields() with no flags returns every public field, static
                // and instance, so private fields such as cnnMod are never set.
                if (o == null)
                    properties = settingsType.GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static);
                else
                    properties = settingsType.GetFields();

                while (r.Read())
                {
                    // Only elements named setting count, wherever they sit in the file. Names must
                    // match field names exactly, case included; unknown names are skipped, and a
                    // repeated name leaves the last value.
                    if ((r.NodeType == System.Xml.XmlNodeType.Element) && (r.Name == "setting"))
                    {
                        name = r.GetAttribute("name");
                        val = r.GetAttribute("value");

                        for (int i = 0; i < properties.Length; i++)
                        {
                            var fi = properties[i];
                            if (fi.Name == name)
                            {
                                object op = null;

                                // The text ~~~null sets the field to null without converting.
                                if (val == "~~~null")
                                {
                                    fi.SetValue(o, null);
                                    break;
                                }

                                if (!convert(val, fi.FieldType, ref op))
                                {
                                    res = false;
                                    break;
                                }

                                fi.SetValue(o, op);
                                break;
                            }
                        }
                    }
                }

                r.Close();
            }
            catch (Exception)
            {
                return false;
            }
            return res;
        }
        #endregion

    }

}
