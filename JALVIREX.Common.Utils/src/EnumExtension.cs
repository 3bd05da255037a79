/*
 * Parses strings into values of an enum type, skipping any that fail and adding one warning line
 * per failure to a caller-supplied list.
 */
using System;
using System.Collections.Generic;

namespace JALVIREX.Common.Utils
{
    public static class EnumExtension
    {
        /// <summary>
        /// Convert string list to a list of enums
        /// </summary>
        public static List<T> StringsToEnums<T>(this IEnumerable<string> strList, ref List<string> warningList) where T : struct 
        {
            // A null list is replaced, so the caller always gets a usable list back through ref.
            if (warningList == null)
            {
                warningList = new List<string>();
            }
            // Null input gives an empty list, after the warning list has been created.
            if(strList == null)
            {
                return new List<T>();
            }

            var retList = new List<T>();

            foreach (var str in strList)
            {
                var result = str.StringToEnum<T>(ref warningList);
                if(result.HasValue)
                {
                    retList.Add(result.Value);
                }
            }

            return retList;
        }


        /// <summary>
        /// Convert string to T type enum
        /// </summary>
        public static T? StringToEnum<T>(this string str, ref List<string> warningList) where T : struct
        {
            if (warningList == null)
            {
                warningList = new List<string>();
            }

            T result;
            // Case-insensitive: with an enum member Open, "open" and "OPEN" both give Open.
            if (Enum.TryParse(str, true, out result))
            {
                return result;
            }

            warningList.Add($"Unable to Convert {str} to {typeof(T)} type");

            return null;
        }
    }
}
