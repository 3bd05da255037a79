namespace FRMWrapperUtils
{
    public class ReferenceFileCacheEntry
    {
        /// <summary>
        /// FullFileName depends on this field, so compare against OriginalFullFileName, not
        /// FullFileName, when checking whether the entry has to be rebuilt.
        /// </summary>
        private string m_originalFullFileName; 		// Helps decide if the ReferenceFileCacheEntry has changed and must be re-computed.
        private string m_newFullFileName; 		// Filled after redirection, if any needed.

        private bool m_isDatabaseRedirection;
        /// <summary>
        /// Read-only: fixed at construction, unlike the other redirection fields.
        /// </summary>
        public bool IsDatabaseRedirection { get { return m_isDatabaseRedirection; } }

        private string m_redirectionId;
        public string RedirectionId { get { return m_redirectionId; } set { m_redirectionId = value; } }

        private int m_redirectionIndex;
        public int RedirectionIndex { get { return m_redirectionIndex; } set { m_redirectionIndex = value; } }

        private string m_originalLibraryName;
        public string OriginalLibraryName { get { return m_originalLibraryName; } set { m_originalLibraryName = value; } }

		private string m_newLibraryName;
		public string NewLibraryName {  get { return m_newLibraryName; } set {  m_newLibraryName = value; } }

		private string m_origLibraryPath;
		public string OriginalLibraryPath {  get { return m_origLibraryPath; } set {  m_origLibraryPath = value; } }

		private string m_newLibraryPath;
		public string NewLibraryPath { get { return m_newLibraryPath; } set { m_newLibraryPath = value; } }

		// Last location in terms of drive letter, full path of the directory where this ref file is; maybe "";
		// "{Docs}/Folder/ABC{3_0}.fm"
		//   ->  LastLocation = {Docs} ==> may be different for each machine/config, but stable over time on a given machine
		// "{3_0}\Folder/ABC{3_0}.fm"
		//   ->  LastLocation = {3_0} ==> may be different for each machine/config, and may not be stable over time on a given machine
		// "\\Network\Share\xyz.fm"
		//   ->  LastLocation = "" ==> may be different for each machine/config, and may not be stable over time on a given machine
		// "C:/Folder/abc.fm"
		//   ->  LastLocation = "C:" ==> may be different for each machine/config, and may not be stable over time on a given machine
		private string m_lastLocation;
		public string LastLocation { get { return m_lastLocation; } set { m_lastLocation = value; } }	// FDK_{Doc}/{3_0}/ABC{3_0}.fm  ->  LastLocation = FDK_{Doc}

		private string m_resolvedPath;
		public string ResolvedPath { get { return m_resolvedPath; } set { m_resolvedPath = value; } } 	// "{Docs}/Folder/ABC{3_0}.fm", "{3_0}/Folder/ABC{3_0}.fm", "\\Network\Share\xyz.fm", "C:/Folder/abc.fm"

		private string m_storedPath;
		public string StoredPath { get { return m_storedPath; } set { m_storedPath = value; } }		// FDK_{Doc}/{3_0}/{Doc}/ABC.fm   (could eventually contains softlinks)

		/// <summary>
		/// The redirected name wins whenever it is non-null, even if it is an empty string; set
		/// NewFullFileName back to null to fall back to the original.
		/// </summary>
		public string FullFileName		// final value
		{
			get
			{
				// Take the new/redirected fullFileName, if set
				if (m_newFullFileName != null)
					return m_newFullFileName;

				// Otherwise, take the original fullFileName
				return OriginalFullFileName;
			}
		}
		
		public string OriginalFullFileName {get { return m_originalFullFileName; } set { m_originalFullFileName = value; } }
		public string NewFullFileName {	get { return m_newFullFileName; } set { m_newFullFileName = value; }	}

        /// <summary>
        /// Only the original location is set here; the new file name, new library name and new
        /// library path stay null until a redirection is applied, so FullFileName falls back to
        /// OriginalFullFileName.
        /// </summary>
        public ReferenceFileCacheEntry(string originalFullFileName, bool isDatabaseRedirection, string redirectionId, int redirectionIndex,
            string originalLibraryName, string originalLibraryPath,
            string lastLocation, string resolvePath, string storedPath, bool isCloudFile, string permanentDriveId)
        {
            m_originalFullFileName = originalFullFileName;
            m_isDatabaseRedirection = isDatabaseRedirection;
            m_redirectionId = redirectionId;
            m_redirectionIndex = redirectionIndex;
            m_originalLibraryName = originalLibraryName;
            m_origLibraryPath = originalLibraryPath;
            m_lastLocation = lastLocation;
            m_resolvedPath = resolvePath;
            m_storedPath = storedPath;
            m_isCloudFile = isCloudFile;
            m_permanentDriveId = permanentDriveId;
        }

        /// <summary>
        /// These fields come after the constructor but are set by it, so the constructor needs them
        /// declared in the same class.
        /// </summary>
        private bool m_isCloudFile;
        public bool IsCloudFile { get { return m_isCloudFile; } set { m_isCloudFile = value; } }

        private string m_permanentDriveId;
        public string PermanentDriveId { get { return m_permanentDriveId; } set { m_permanentDriveId = value; } }
    }
}
