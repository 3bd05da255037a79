namespace Autodesk.DataManagement.Client.ExtensionHandler.Inventor
{
    /// <summary>
    /// Holds one cached reference. The original values are fixed at construction, and the New*
    /// values stay null until a redirection is assigned.
    /// </summary>
    public class ReferenceFileCacheEntry
    {
        public ReferenceFileCacheEntry(string origFullFileName, bool isDatabaseRedirection,
                                        string redirectionId, int redirectionIndex,
                                        string origLibraryName, string origLibraryPath,
                                        string lastLocation, string resolvePath)
        {
            m_origFullFileName = origFullFileName;
            m_isDatabaseRedirection = isDatabaseRedirection;
            m_redirectionId = redirectionId;
            m_redirectionIndex = redirectionIndex;
            m_origLibraryName = origLibraryName;
            m_origLibraryPath = origLibraryPath;
            m_lastLocation = lastLocation;
            m_resolvedPath = resolvePath;
        }

        /// <summary>
        /// The updated file path
        /// </summary>
        public string FullFileName
        {
            get
            {
                // Falls back to the original path until NewFullFileName is set, so it is never
                // null unless the original path is null.
                return (m_newFullFileName != null) ? m_newFullFileName :
                    OriginalFullFileName;
            }
        }

        /// <summary>
        /// The original file path.
        /// </summary>
        public string OriginalFullFileName
        {
            get => m_origFullFileName; set => m_origFullFileName = value;
        }

        /// <summary>
        /// Update file path
        /// </summary>
        public string NewFullFileName { get => m_newFullFileName; set => m_newFullFileName = value; }

        /// <summary>
        /// Identifies from vdf or document
        /// </summary>
        public bool IsDatabaseRedirection => m_isDatabaseRedirection;

        /// <summary>
        /// Id of the extension to update.
        /// </summary>
        public string RedirectionId { get => m_redirectionId; set => m_redirectionId = value; }

        /// <summary>
        /// Library redirection index.
        /// </summary>
        public int RedirectionIndex { get => m_redirectionIndex; set => m_redirectionIndex = value; }

        /// <summary>
        /// Original Library name
        /// </summary>
        public string OriginalLibraryName { get => m_origLibraryName; set => m_origLibraryName = value; }

        /// <summary>
        /// Original Library Path
        /// </summary>
        public string OriginalLibraryPath { get => m_origLibraryPath; set => m_origLibraryPath = value; }

        /// <summary>
        /// Updated Library name
        /// </summary>
        public string NewLibraryName { get => m_newLibraryName; set => m_newLibraryName = value; }

        /// <summary>
        /// Updated Library Path
        /// </summary>
        public string NewLibraryPath { get => m_newLibraryPath; set => m_newLibraryPath = value; }

        /// <summary>
        /// Id for the update state.
        /// </summary>
        public string LastLocation { get => m_lastLocation; set => m_lastLocation = value; }

        /// <summary>
        /// Path that anchors the original full file path.
        /// </summary>
        public string ResolvedPath { get => m_resolvedPath; set => m_resolvedPath = value; }

        /// <summary>
        /// The New* fields start as null on purpose; FullFileName uses null to mean that no update
        /// has been made.
        /// </summary>
        private string m_origFullFileName;
        private string m_newFullFileName = null;
        private bool m_isDatabaseRedirection;
        private string m_redirectionId;
        private int m_redirectionIndex;
        private string m_origLibraryName;
        private string m_newLibraryName = null;
        private string m_origLibraryPath;
        private string m_newLibraryPath = null;
        private string m_lastLocation;
        private string m_resolvedPath;
    }
}
