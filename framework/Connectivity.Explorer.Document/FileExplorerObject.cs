/*
 * Wraps a web-service File for the explorer and compares objects by its version Id. The document
 * services' counterpart is fetched on the first read of ContainedObject and then cached.
 * RefreshState drops that cache and swaps File for the latest version of the same master, so the
 * next read fetches the new version.
 */
using Autodesk.Connectivity.WebServices;
using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.Document
{
    /// <summary> A file (its latest version) in the explorer. </summary>
    public partial class FileExplorerObject : IExplorerObject, IServerObjectHolder, IPastable
    {
        private Connectivity.Services.Document.File m_entity;

        public FileExplorerObject(File file)
        {
            File = file;
        }

        public File File { get; private set; }

        public string Name
        {
            get { return File.Name; }
        }

        /// <summary> The document services' file of this version (read once from the server). </summary>
        public object ContainedObject
        {
            get { return m_entity ?? (m_entity = Connectivity.Services.Document.DocServices.Instance.GetFileByVersionId(VaultUtils.Connection, File.Id)); }
        }

        object IServerObjectHolder.ServerObject
        {
            get { return File; }
        }

        public void RefreshState()
        {
            m_entity = null;
            File = VaultUtils.DocumentService.GetLatestFileByMasterId(File.MasterId);
        }

        public override bool Equals(object obj)
        {
            FileExplorerObject other = obj as FileExplorerObject;
            // Two versions of one file are therefore unequal, and the hash changes when
            // RefreshState moves to a newer version.
            return other != null && other.File.Id == File.Id;
        }

        public override int GetHashCode()
        {
            return File.Id.GetHashCode();
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
