/*
 * Maps the vault folders a file reference tree needs and creates them in the vault on demand.
 * CreateVaultFolderTree records, under lowercase keys, the folder containing every node's vault
 * path, without a vault folder yet. GetVaultFolder fills one in by fetching the path and all its
 * ancestors in one GetFolders call. It creates any still missing from the top down and caches each
 * folder the tree knows. Lowercase keys make every lookup case-insensitive.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Vault.EdmAddIn.Revit.AddinIOC;
using Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils.Objects;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils;

namespace Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils.Impl
{
    [ActiveClass(typeof(IVaultFolderTreeManager))]
    public class VaultFolderTreeManager:IVaultFolderTreeManager
    {
        private IVaultPath _vaultPath;
        private IVaultFolder _vaultFolder;

        public VaultFolderTreeManager(IVaultPath vaultPath, IVaultFolder vaultFolder)
        {
            _vaultPath = vaultPath;
            _vaultFolder = vaultFolder;
        }
        public VaultFolderTree CreateVaultFolderTree(FileReferenceTree fileReferenceTree)
        {
            VaultFolderTree vaultTree = new VaultFolderTree();

            FileReferenceTreeNode root = fileReferenceTree.GetRoot();
            _CreateVaultFolderTree(root, vaultTree);
            return vaultTree;
        }

        public global::Connectivity.Services.Document.Folder GetVaultFolder(string vaultPath, VaultFolderTree vault)
        {
            // Paths never registered by CreateVaultFolderTree give null and are not created.
            if (!vault.Folders.ContainsKey(vaultPath.ToLower()))
                return null;
            if (vault.Folders[vaultPath.ToLower()].VaultFolder !=null)
                return vault.Folders[vaultPath.ToLower()].VaultFolder;

            List<string> vaultPathList = _GetSortedVaultPathList(vaultPath);

            Dictionary<string, global::Connectivity.Services.Document.Folder> vaultFoldersDictionary = _GetFoldersDictionary(vaultPathList);

            //create all the folders if we don't have them
            _CreateVaultFolders(vaultPathList, vaultFoldersDictionary);
            //set public property of folder for the root tree
            _SetFoldersToTree(vaultFoldersDictionary, vault);

            // The requested path is present here, either fetched by GetFolders or created above.
            return vaultFoldersDictionary[vaultPath.ToLower()];
        }

        private void _SetFoldersToTree(Dictionary<string, global::Connectivity.Services.Document.Folder> vaultFoldersDictionary, VaultFolderTree vault)
        {
            // Only paths the tree already holds are cached; ancestors fetched or created along the
            // way that no file node needs are not added.
            foreach (string vaultPath in vaultFoldersDictionary.Keys)
            {
                if (vault.Folders.ContainsKey(vaultPath.ToLower()))
                {
                    vault.Folders[vaultPath.ToLower()].VaultFolder = vaultFoldersDictionary[vaultPath];
                }
            }
        }

        private void _CreateVaultFolders(List<string> vaultPathList, Dictionary<string, global::Connectivity.Services.Document.Folder> vaultFoldersDictionary)
        {

            foreach (string currentVaultPath in vaultPathList)
            {
                // The sorted order means a parent's key is present when its child is created,
                // because the parent was fetched or created earlier in this loop.
                if (!vaultFoldersDictionary.ContainsKey(currentVaultPath.ToLower()))
                {
                    string parentVaultPath = _vaultPath.GetVaultFolderPath(currentVaultPath);
                    global::Connectivity.Services.Document.Folder vaultFolder = _vaultFolder.CreateVaultChildFolder(vaultFoldersDictionary[parentVaultPath.ToLower()],  _vaultPath.GetVaultFolderName(currentVaultPath));
                    vaultFoldersDictionary.Add(currentVaultPath.ToLower(), vaultFolder);
                }
            }
        }

        private Dictionary<string, global::Connectivity.Services.Document.Folder> _GetFoldersDictionary(List<string> vaultPathList)
        {
            Dictionary<string, global::Connectivity.Services.Document.Folder> vaultFoldersDictionary = new Dictionary<string, global::Connectivity.Services.Document.Folder>();
            foreach (global::Connectivity.Services.Document.Folder vaultFolder in _vaultFolder.GetFolders(vaultPathList.ToArray()))
            {
                // Null entries stand for paths with no existing folder; they are skipped, so
                // _CreateVaultFolders creates them.
                if (vaultFolder != null)
                {
                    vaultFoldersDictionary.Add(vaultFolder.FullName.ToLower(), vaultFolder);
                }
            }
            return vaultFoldersDictionary;
        }

        private List<string> _GetSortedVaultPathList(string vaultPath)
        {
            List<string> vaultPathList = new List<string>();
            string currentVaultPath = vaultPath;

            // Walks upward by taking the parent path until one of length one or less is reached,
            // then adds the starting path. Sorting by string value puts each path after its
            // ancestors whenever each parent path is a prefix of its child's.
            while (currentVaultPath.Length > 1)
            {
                currentVaultPath = _vaultPath.GetVaultFolderPath(currentVaultPath);
                vaultPathList.Add(currentVaultPath);
            }
            vaultPathList.Add(vaultPath);

            return vaultPathList.OrderBy(v => v).ToList();
        }

        private void _CreateVaultFolderTree(FileReferenceTreeNode parentNode, VaultFolderTree vaultTree)
        {
            // Registers the folder containing each node's file, not the file's own path, and
            // recurses into every child; a folder shared by several files is added once.
            string parentVaultPath = _vaultPath.GetVaultFolderPath(parentNode.VaultPath);

            if (!vaultTree.Folders.ContainsKey(parentVaultPath.ToLower()))
            {
                VaultFolderTreeNode vaultParentNode
                = new VaultFolderTreeNode(parentVaultPath, null);

                vaultTree.Folders.Add(vaultParentNode.VaultPath.ToLower(), vaultParentNode);
            }

            foreach (FileReferenceTreeNode childNode in parentNode.ChildrenFiles)
            {
                _CreateVaultFolderTree(childNode, vaultTree);
            }
        }
    }
}
