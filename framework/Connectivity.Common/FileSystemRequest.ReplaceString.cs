using System.Text.RegularExpressions;

namespace Connectivity.Common
{
    public static partial class FileSystemRequest
    {
        /// <summary> The text with each occurrence of the old part (any case) replaced by the new one. </summary>
        public static string ReplaceString(string text, string oldValue, string newValue)
        {
            return Regex.Replace(text, Regex.Escape(oldValue), newValue.Replace("$", "$$"), RegexOptions.IgnoreCase);
        }
    }
}
