/*
 * Wraps a FileVersion so that instances compare and hash by the version id copied at construction.
 * The folders assigned to it are kept in step with the wrapped file's parent folders.
 */
using Connectivity.Proxies.Document.DocumentServiceProxy;

namespace Connectivity.Services.Document
{
    public class FileInstance
    {
        private FileVersion m_fileVersion;

        private Folder[] m_folders;

        private long m_versionId;

        public FileInstance(FileVersion fileVersion)
        {
            m_fileVersion = fileVersion;
            m_folders = null;
            // Equals and GetHashCode read only this copy, so two wrappers of the same version id
            // are equal.
            m_versionId = fileVersion.VersionId;
        }

        public FileVersion FileVersion
        {
            get { return m_fileVersion; }
        }

        public Folder[] Folders
        {
            get { return m_folders; }
            set 
            {
                m_folders = value;
                // Assigns the same array to the wrapped file as well.
                m_fileVersion.File.ParentFolders = value;
            }
        }

        public override bool Equals(object obj)
		{
			if (obj == null || !(obj is FileInstance))
			{
				return false;
			}
			return m_versionId == (obj as FileInstance).m_versionId;
		}

		public override int GetHashCode()
		{
			return m_versionId.GetHashCode();
		}

    }
}
