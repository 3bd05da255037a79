/*
 * Wraps Vault web-service Folder records in SvrFolder objects. Static methods pass root, child,
 * path, add, rename, delete and existence requests to VaultDocServicesGateWay and wrap the
 * returned Folder. Each instance holds one Folder from its constructor, and its properties read
 * that object directly; FullName is the only writable one. AllowWrite and HasChildren derive
 * simple flags from the lock state and the child count.
 */
using System.Collections.Generic;
using Autodesk.Connectivity.WebServices;


namespace BulkUpload.Server
{
    /// <summary>
    /// This is a wrapper of the Autodesk.Connectivity.WebServices.Folder class
    /// </summary>

    public class SvrFolder
    {
        // member field
        private Folder m_vaultFolder;

        public SvrFolder( Folder vaultFolder )
        {
            m_vaultFolder = vaultFolder;
        }

        public static SvrFolder GetFolderRoot()
        {
            // return root folder
            return new SvrFolder(VaultDocServicesGateWay.GetFolderRoot());
        }

        public static List<SvrFolder> GetFoldersByParentId(long parentId)
        {
            // This never returns null: a null gateway array gives an empty list. Cloaked folders
            // are dropped, so three children with one cloaked give a list of two, in the gateway's
            // order.
            Folder[] folders = VaultDocServicesGateWay.GetFoldersByParentId(parentId);

            if (folders != null)
            {
                List<SvrFolder> subFors = new List<SvrFolder>();
                // Only user visible folders are added.
                foreach (Folder folder in folders)
                {
                    if (!folder.Cloaked)
                    {
                        SvrFolder subFor = new SvrFolder(folder);
                        subFors.Add(subFor);
                    }
                }
                return subFors;
            }
            else
                return new List<SvrFolder>();
        }

        public static SvrFolder AddFolder(string name,
            long parentId,
            bool isLibrary)
        {
            return new SvrFolder(VaultDocServicesGateWay.AddFolder(name,
                parentId,
                isLibrary));
        }

        public static SvrFolder GetFolderByPath(string path)
        {
            return new SvrFolder(VaultDocServicesGateWay.GetFolderByPath(path));
        }

        public static void DeleteFolderHierarchy(long folderId)
        {
            VaultDocServicesGateWay.DeleteFolderHierarchy(folderId);
        }

        public static bool IsSubFolderExists(long parentId, string subFolderName)
        {
            return VaultDocServicesGateWay.IsSubFolderExists(parentId, subFolderName);
        }

        public static SvrFolder UpdateFolderName(long folderId, string folderName)
        {
            // A new wrapper is built from the gateway's result instead of changing an existing
            // SvrFolder, so earlier wrappers keep the old name.
            return new SvrFolder(VaultDocServicesGateWay.UpdateFolderName(folderId, folderName));
        }

        public static bool AllowWrite(SvrFolder folder)
        {
            // Writing is allowed exactly when the folder is not locked; a null folder throws
            // NullReferenceException.
            return !folder.Locked;
        }

        // properties
        public string FullUncName
        {
            get { return m_vaultFolder.FullUncName; }
        }

        public long Id
        {
            get { return m_vaultFolder.Id; }
        }

        public string FullName
        {
            get { return m_vaultFolder.FullName; }
            // This updates only the wrapped Folder in memory; no gateway call is made.
            set { m_vaultFolder.FullName = value; }
        }

        public string Name
        {
            get { return m_vaultFolder.Name; }
        }

        public bool IsLib
        {
            get { return m_vaultFolder.IsLib; }
        }

        public bool HasChildren
        {
            // True when the record's child count NumClds is 1 or more; 0 gives false.
            get { return m_vaultFolder.NumClds > 0; }
        }

        public bool Locked
        {
            get { return m_vaultFolder.Locked; }
        }
    }//class
}//namespace
