/*
 * Holds one named custom property as a typed value and converts it between text and objects.
 * castStringValue parses incoming text by CustomInfoType: dates against the Windows user's
 * short-date pattern with an invariant fallback, numbers as int or double, and yes/no words as
 * PropertyYesNoValue. StringValue turns the stored object back into invariant text. The internal
 * Convert methods move name, type and text to and from the interop types by numeric enum value.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;
using CaldeLio.SWDMProvider.Enums;

namespace CaldeLio.SWDMProvider
{
    public class CustomProperty
    {
        /// <summary>
        /// LCType code asking GetLocaleInfoEx for the locale's short-date pattern.
        /// </summary>
        const uint LOCALE_SSHORTDATE = 0x1F;
        [DllImport("kernel32.dll")]
        private static extern uint GetUserDefaultLCID();

        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern int GetLocaleInfoEx(
            string lpLocaleName,
            uint LCType,
            StringBuilder lpLCData,
            int cchData);

        public string Name { get; private set; }

        public CustomInfoType Type { get; private set; }

        public object Value { get; private set; }

        /// <summary>
        /// The dynamic cast lets Convert.ToString pick the overload for the runtime type; invariant
        /// formatting gives "5" for int 5, "2.5" for double 2.5, and month/day/year
        /// hour:minute:second for a date, which the invariant fallback in castStringValue can read
        /// again.
        /// </summary>
        public string StringValue 
        {
            get
            {
                switch (Type)
                {
                    case CustomInfoType.Date:
                        if (Value==null)
                        {
                            return null;
                        }
                        else
                        {
                            return Convert.ToString((dynamic)Value, CultureInfo.InvariantCulture.DateTimeFormat);
                        }
                    case CustomInfoType.Number:
                        if (Value == null)
                        {
                            return null;
                        }
                        else
                        {
                            return Convert.ToString((dynamic)Value, CultureInfo.InvariantCulture.NumberFormat);
                        }
                    default:
                        // Text returns the string itself, and a YesOrNo value prints "Yes" or
                        // "No", which castStringValue accepts again.
                        return Convert.ToString((dynamic)Value);
                }
            }
        }

        public string LinkValue { get; private set; }

        public CustomProperty()
        {
        }

        public CustomProperty(string name, CustomInfoType type, string value)
        {
            Init(name, type, value);
        }

        /// <summary>
        /// A null or empty name throws before anything is assigned; a parse failure throws after
        /// Name and Type are already set.
        /// </summary>
        void Init(string name, CustomInfoType type, string value)
        {
            if (String.IsNullOrEmpty(name))
            {
                throw new ArgumentException($"'name'[{dumpStr(name)}] is incorrect");
            }
            Name = name;
            Type = type;
            Value = castStringValue(type, value);
        }

        /// <summary>
        /// The interop type is mapped by integer value, so a number with no CustomInfoType member
        /// becomes an unnamed value whose text parses to null through the default branch; returns
        /// true whenever it does not throw.
        /// </summary>
        internal bool ConvertToProperties(string name, SolidWorks.Interop.swdocumentmgr.SwDmCustomInfoType type, string value, string linkValue)
        {
            if (String.IsNullOrEmpty(name))
            {
                throw new ArgumentException($"'name'[{dumpStr(name)}] is incorrect");
            }
            Name = name;
            Type = Helpers.EnumToConverter<CustomInfoType>.Convert(type);
            Value = castStringValue(Type, value);
            LinkValue = linkValue;
            return true;
        }

        internal void ConvertFromProperties(out SolidWorks.Interop.swdocumentmgr.SwDmCustomInfoType type, out string value)
        {
            type = Helpers.EnumToConverter<SolidWorks.Interop.swdocumentmgr.SwDmCustomInfoType>.Convert(Type);
            value = StringValue;
        }

        /// <summary>
        /// Null or empty text gives null for Date, Number and YesOrNo, while Text keeps the string
        /// as given; unparsable Date or Number text throws FormatException.
        /// </summary>
        object castStringValue(CustomInfoType type, string value)
        {
            switch (type)
            {
                case CustomInfoType.Date:
                    if (string.IsNullOrEmpty(value))
                    {
                        return null;
                    }
                    else
                    {
                        System.DateTime result;
                        Tuple<CultureInfo, string> dateformat = GetSystemDateFormat();
                        CultureInfo culture = dateformat.Item1;
                        string dateFormat = dateformat.Item2;
                        // The exact match uses the user's short-date pattern, and with
                        // DateTimeStyles.None surrounding spaces make it fail; the invariant
                        // TryParse fallback then accepts forms such as year-month-day or the text
                        // StringValue writes.
                        if (!System.DateTime.TryParseExact(value, dateFormat, culture.DateTimeFormat, DateTimeStyles.None, out result))
                        {
                            if (!System.DateTime.TryParse(value, CultureInfo.InvariantCulture.DateTimeFormat, DateTimeStyles.None, out result))
                            {
                                throw new FormatException($"String \"{value}\" was not recognized as a valid DateTime.");
                            }
                        }
                        return result;
                    }
                case CustomInfoType.Number:
                    if (string.IsNullOrEmpty(value))
                    {
                        return null;
                    }
                    else
                    {
                        int intVal;
                        double dataVal;
                        // int.TryParse uses the current culture and plain integer style, so "42"
                        // gives int 42 while "3.5", "1,000" and "3000000000" fail; the double step
                        // gives 3.5, 1000 and 3e9 because NumberStyles.Any allows separators and
                        // exponents.
                        if (int.TryParse(value, out intVal))
                        {
                            return intVal;
                        }
                        else if (double.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture.NumberFormat, out dataVal))
                        {
                            return dataVal;
                        }
                        else
                        {
                            throw new FormatException($"String \"{value}\" was not recognized as a valid Number.");
                        }

                    }
                case CustomInfoType.Text:
                    return value;
                case CustomInfoType.YesOrNo:
                    if (string.IsNullOrEmpty(value))
                    {
                        return null;
                    }
                    else
                    {
                        // Case is ignored: "yes" and "true" give Yes, and "no" or any other
                        // non-empty text, such as "false" or "1", gives No.
                        if (value.Equals("yes", StringComparison.OrdinalIgnoreCase))
                        {
                            return PropertyYesNoValue.Yes;
                        }
                        else if (value.Equals("no", StringComparison.OrdinalIgnoreCase))
                        {
                            return PropertyYesNoValue.No;
                        }
                        else if (value.Equals("true", StringComparison.OrdinalIgnoreCase))
                        {
                            return PropertyYesNoValue.Yes;
                        }
                        else
                        {
                            return PropertyYesNoValue.No;
                        }
                    }
                default:
                    return null;
            }
        }

        /// <summary>
        /// Passes the culture name because GetLocaleInfoEx takes locale names, and returns the
        /// culture too so parsing uses its month and day names.
        /// </summary>
        private Tuple<CultureInfo, string> GetSystemDateFormat()
        {            
            uint lcid = GetUserDefaultLCID();
            CultureInfo cultureInfo = CultureInfo.GetCultureInfo((int)lcid);
            StringBuilder result = new StringBuilder(500);
            GetLocaleInfoEx(cultureInfo.Name, LOCALE_SSHORTDATE, result, 500);
            return new Tuple<CultureInfo, string>(cultureInfo, result.ToString());
        }

        /// <summary>
        /// Shows null as the word null and other strings in single quotes, so an empty name appears
        /// as ''.
        /// </summary>
        string dumpStr(string str)
        {
            if (str == null)
            {
                return "null";
            }
            else
            {
                return "'" + str + "'";
            }
        }
    }
}
