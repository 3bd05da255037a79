namespace Connectivity.Explorer.Document
{
    /// <summary>
    /// Whether the explorer shows hidden files: File.Attributes.Show (Normal) when it does, None
    /// when hidden files stay out of the lists. Kept for the session.
    /// </summary>
    public static class HiddenFilesVisibility
    {
        private static Connectivity.Services.Document.File.Attributes s_setting = Connectivity.Services.Document.File.Attributes.None;

        public static Connectivity.Services.Document.File.Attributes Setting
        {
            get { return s_setting; }
            set { s_setting = value; }
        }
    }
}
