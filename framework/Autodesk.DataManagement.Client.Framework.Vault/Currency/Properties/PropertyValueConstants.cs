namespace Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties
{
    /// <summary> The fixed values some properties take. </summary>
    public static class PropertyValueConstants
    {
        /// <summary> The values of a file link's state (see FileLinkState); NotAvailable where the link has none. </summary>
        public static class FileLinkStateStrings
        {
            public const string Current = FileLinkState.Current;
            public const string OutOfDate = FileLinkState.OutOfDate;
            public const string NotAvailable = "NotAvailable";
        }
    }
}
