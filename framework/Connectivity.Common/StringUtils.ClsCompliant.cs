using System.Text;

namespace Connectivity.Common
{
    public static partial class StringUtils
    {
        /// <summary>
        /// Turns text into a CLS-compliant identifier: letters, digits and '_' stay, any other
        /// character becomes "_xHHHH_" (its UTF-16 code), and a name that does not start with a
        /// letter gets the prefix "F_".
        /// </summary>
        public static string EncodeClsCompliantName(string name)
        {
            StringBuilder encoded = new StringBuilder();
            foreach (char c in name ?? string.Empty)
            {
                if (char.IsLetterOrDigit(c) || c == '_')
                    encoded.Append(c);
                else
                    encoded.AppendFormat("_x{0:X4}_", (int)c);
            }
            if (encoded.Length == 0 || !char.IsLetter(encoded[0]))
                encoded.Insert(0, "F_");
            return encoded.ToString();
        }
    }
}
