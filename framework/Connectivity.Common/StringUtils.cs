namespace Connectivity.Common
{
    public static partial class StringUtils
    {
        /// <summary>True for null, empty or white-space-only text.</summary>
        public static bool IsNullOrEmpty(string value)
        {
            return string.IsNullOrEmpty(value) || value.Trim().Length == 0;
        }
    }
}
