namespace Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties
{
    /// <summary> The state of a link from an item to a file version: whether it points to the file's latest version. </summary>
    public static class FileLinkState
    {
        public const string Current = "Current";
        public const string OutOfDate = "OutOfDate";

        /// <summary> The text a link state value is shown by. </summary>
        public static string GetDisplayValue(object value)
        {
            if (value is bool)
                return (bool)value ? Current : OutOfDate;
            return value == null ? string.Empty : value.ToString();
        }
    }
}
