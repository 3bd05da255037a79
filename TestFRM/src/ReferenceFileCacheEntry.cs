/*
 * Holds what is known about one referenced file. The constructor sets the original-side values,
 * the redirection identity and the cloud details. The new file name and the new library name and
 * path start out null and change only through their setters. FullFileName gives the new file name
 * once one is assigned and otherwise the original, and the console listing prints that value.
 * Every field except the database-redirection flag can be changed after construction.
 */
namespace TestFRM
{
    public class ReferenceFileCacheEntry
    {
        private string m_originalFullFileName;
        /// <summary>
        /// Stays null until NewFullFileName is assigned; FullFileName's null check depends on that.
        /// </summary>
        private string m_newFullFileName;
        /// <summary>
        /// Assigned only in the constructor, because IsDatabaseRedirection has no setter, so the
        /// flag cannot change for the life of the entry.
        /// </summary>
        private bool m_isDatabaseRedirection;
        /// <summary>
        /// The string id is what the console listing prints as "Index"; the int index kept next to
        /// it is never printed there.
        /// </summary>
        private string m_redirectionId;
        private int m_redirectionIndex;
        private string m_originalLibraryName;
        /// <summary>
        /// The new library name and path are not constructor parameters, so they stay null until
        /// their setters are called.
        /// </summary>
        private string m_newLibraryName;
        private string m_origLibraryPath;
        private string m_newLibraryPath;
        private string m_lastLocation;
        /// <summary>
        /// Set from the constructor's resolvePath parameter.
        /// </summary>
        private string m_resolvedPath;  // Path from resolved redirection that file used to load
        private string m_storedPath;    // Path from xref or imageSourceName
        private bool m_isCloudFile;
        private string m_permanentDriveId;

        /// <summary>
        /// Parameters map one-to-one onto the original-side fields. A fresh entry has no new file
        /// name, so its FullFileName equals originalFullFileName.
        /// </summary>
        public ReferenceFileCacheEntry(
            string originalFullFileName,
            bool isDatabaseRedirection,
            string redirectionId,
            int redirectionIndex,
            string originalLibraryName,
            string originalLibraryPath,
            string lastLocation,
            string resolvePath,
            string storedPath,
            bool isCloudFile,
            string permanentDriveId)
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

        #region Properties

        public string FullFileName
        {
            get
            {
                // For original "a.ipt" with no new name this returns "a.ipt"; after
                // NewFullFileName = "b.ipt" it returns "b.ipt". Setting NewFullFileName back to
                // null restores "a.ipt". An empty string is not null, so assigning "" makes
                // FullFileName return "".
                if (m_newFullFileName != null)
                    return m_newFullFileName;
                else
                    return OriginalFullFileName;
            }
        }

        public string OriginalFullFileName
        {
            get
            {
                return m_originalFullFileName;
            }
            set
            {
                m_originalFullFileName = value;
            }
        }

        /// <summary>
        /// Assigning this switches what FullFileName reports; OriginalFullFileName itself stays
        /// untouched.
        /// </summary>
        public string NewFullFileName
        {
            get
            {
                return m_newFullFileName;
            }
            set
            {
                m_newFullFileName = value;
            }
        }

        public bool IsDatabaseRedirection
        {
            get
            {
                return m_isDatabaseRedirection;
            }
        }

        public string RedirectionId
        {
            get
            {
                return m_redirectionId;
            }
            set
            {
                m_redirectionId = value;
            }
        }

        /// <summary>
        /// Set by the constructor and changeable later; the console listing does not show it.
        /// </summary>
        public int RedirectionIndex
        {
            get
            {
                return m_redirectionIndex;
            }
            set
            {
                m_redirectionIndex = value;
            }
        }


        public string OriginalLibraryName
        {
            get
            {
                return m_originalLibraryName;
            }
            set
            {
                m_originalLibraryName = value;
            }
        }

        /// <summary>
        /// This is the value the console listing labels "Lib Name", not OriginalLibraryName.
        /// </summary>
        public string OriginalLibraryPath
        {
            get
            {
                return m_origLibraryPath;
            }
            set
            {
                m_origLibraryPath = value;
            }
        }

        public string NewLibraryName
        {
            get
            {
                return m_newLibraryName;
            }
            set
            {
                m_newLibraryName = value;
            }
        }

        public string NewLibraryPath
        {
            get
            {
                return m_newLibraryPath;
            }
            set
            {
                m_newLibraryPath = value;
            }
        }

        public string LastLocation
        {
            get
            {
                return m_lastLocation;
            }
            set
            {
                m_lastLocation = value;
            }
        }

        /// <summary>
        /// Printed as "Resolved File Name"; nothing here keeps it in step with StoredPath.
        /// </summary>
        public string ResolvedPath
        {
            get
            {
                return m_resolvedPath;
            }
            set
            {
                m_resolvedPath = value;
            }
        }

        public string StoredPath
        {
            get
            {
                return m_storedPath;
            }
            set
            {
                m_storedPath = value;
            }
        }

        public bool IsCloudFile
        {
            get
            {
                return m_isCloudFile;
            }
            set
            {
                m_isCloudFile = value;
            }
        }

        /// <summary>
        /// Printed as "Drive Token" in the console listing, with no check of its contents.
        /// </summary>
        public string PermanentDriveId
        {
            get
            {
                return m_permanentDriveId;
            }
            set
            {
                m_permanentDriveId = value;
            }
        }

        #endregion // Properties
    }

}
