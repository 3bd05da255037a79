using System;
using System.Collections.Generic;

namespace JALVIREX.AddIns.FileOperationProviders.MSOffice.FileProperty
{
    public class PropertyUpdateUtils
    {
        //Use this function for formatting Guids!
        public static string FormatGuidString(string inGuid, bool includeBraces)
        {
            // With braces, only the first character is checked, so "abc" becomes "{abc}" and
            // "{abc}" is returned unchanged. Empty or null input throws.
            if (includeBraces)
            {
                return inGuid.Substring(0, 1) != "{"       ?
                       "{" + inGuid + "}"                  : 
                       inGuid;
            }

            // Without braces, a 36-character unbraced string is returned as is and a 38-character
            // string loses its first and last characters. Any other length gives String.Empty.
            return (inGuid.Length == 36 && inGuid[0] != '{' && inGuid[35] != '}') ?
                    inGuid                                                        :
                    (inGuid.Length == 38)                                         ?      
                    inGuid.Substring(1, 36)                                       :                                      
                    String.Empty;
        }

        // Returns true if the proposed name is valid; false if it is unable to be used for naming
        public static bool ValidPropertyName(string propName)
        {
            // A null name throws from Trim rather than returning false.
            bool isValid = false;

            // check for whitespace, return
            if (propName.Trim().Length == 0)
            {
                //whitespace not valid
                return isValid;
            }

            char[] controlChars;
            List<char> chars = new List<char>();

            for (int i = 0; i < 32; i++) // From ASCII char table, first 32 characters are control chars, except 9, 13 and 10 which are whitespace
            {
                if (i != 9 && i != 10 && i != 13)
                {
                    chars.Add(Convert.ToChar(i));
                }
            }
            controlChars = chars.ToArray();

            // Tab, line feed and carriage return may appear inside a name; any other code below 32
            // makes it invalid.
            if (propName.IndexOfAny(controlChars) == -1)
            {
                isValid = true;
            }

            return isValid;
        }
    }
}
