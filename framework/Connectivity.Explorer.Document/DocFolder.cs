using System.Collections;
using Autodesk.Connectivity.WebServices;
using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.Document
{
    /// <summary> A folder of the vault in the explorer: a tree node whose contents are its folders and files. </summary>
    public partial class DocFolder : IExplorerTreenode, IServerObjectHolder
    {
        private Connectivity.Services.Document.Folder m_entity;

        public DocFolder(Folder folder)
        {
            Folder = folder;
        }

        public Folder Folder { get; private set; }

        public string Name
        {
            get { return Folder.Name; }
        }

        public string DisplayName
        {
            get { return Folder.Name; }
        }

        /// <summary> The document services' folder (read once from the server). </summary>
        public object ContainedObject
        {
            get { return m_entity ?? (m_entity = Connectivity.Services.Document.FolderServices.Instance.GetFolder(VaultUtils.Connection, Folder.Id)); }
        }

        object IServerObjectHolder.ServerObject
        {
            get { return Folder; }
        }

        public bool HasChildren
        {
            get { return Folder.NumClds > 0; }
        }

        /// <summary> Reads the folder again from the server. </summary>
        public void RefreshState()
        {
            m_entity = null;
            Folder = VaultUtils.DocumentService.GetFolderById(Folder.Id);
        }

        public IExplorerTreenode GetParent()
        {
            return Folder.ParId == -1 ? null : new DocFolder(VaultUtils.DocumentService.GetFolderById(Folder.ParId));
        }

        public ArrayList GetChildren()
        {
            ArrayList children = new ArrayList();
            foreach (Folder folder in VaultUtils.DocumentService.GetFoldersByParentId(Folder.Id, false))
                children.Add(new DocFolder(folder));
            return children;
        }

        /// <summary> The folder's sub-folders, then its files (latest versions, hidden files left out), then the files it links (reached through the link). </summary>
        public ArrayList GetContainedObjects()
        {
            ArrayList contents = GetChildren();
            foreach (File file in VaultUtils.DocumentService.GetLatestFilesByFolderId(Folder.Id, false))
                contents.Add(new FileExplorerObject(file));
            foreach (Link link in VaultUtils.DocumentService.GetLinksByParentIds(new[] { Folder.Id }, new[] { "FILE" }))
            {
                FileExplorerObject linked = new FileExplorerObject(VaultUtils.DocumentService.GetLatestFileByMasterId(link.ToEntId));
                ((Connectivity.Services.Document.File)linked.ContainedObject).LinkInfo = new Connectivity.Request.Foundation.Currency.LinkInfo { Parent = (Connectivity.Services.Document.Folder)ContainedObject };
                contents.Add(linked);
            }
            return contents;
        }

        public override bool Equals(object obj)
        {
            DocFolder other = obj as DocFolder;
            return other != null && other.Folder.Id == Folder.Id;
        }

        public override int GetHashCode()
        {
            return Folder.Id.GetHashCode();
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
