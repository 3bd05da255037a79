/*
 * Lists Revit Server hosts, folders and files, and builds a full folder tree, by asking the
 * injected request manager for a request URI and then calling RequestRevitServerRestfulService
 * with that URI and a lambda that maps the service's response into the caller's type. Child paths
 * are formed by appending a slash and the item name to the parent path. GetFolderTreefromRoot
 * starts at a server's root and recurses through GetOneLevelFolderContentsFromFolderpath, one
 * request per folder that has contents. The request manager is the only state the methods share.
 */
using Autodesk.Vault.EdmAddIn.Revit.AddinIOC;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils.Objects;
using System;
using System.Collections.Generic;


namespace Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils.Impl
{
    [ActiveClassAttribute(typeof(IRevitServerManager))]
    public class RevitServerManager : IRevitServerManager
    {
        private IServiceRequestManager _serviceRequestManager;
        private const string SERVER_PATH_SEPARATOR = "/";
        /// <summary>
        /// Prefix that IsRevitServerPath looks for at the start of a path.
        /// </summary>
        private const string SERVER_PATH_HEADER = "RSN:";

        public RevitServerManager(IServiceRequestManager serviceRequestManager)
        {
            _serviceRequestManager = serviceRequestManager;
        }

        /// <summary>
        /// Returns one entry per host, in input order, so duplicate hosts give duplicate entries;
        /// each host gets its own properties request.
        /// </summary>
        public List<RevitServer> GetRevitServers(List<string> revitServerHosts)
        {
            List<RevitServer> RSList = new List<RevitServer>();
			foreach(string revitServerHost in revitServerHosts)
            {
                RevitServer RS = new RevitServer
                {
                    Name = revitServerHost,
                    BaseUri = _serviceRequestManager.GetRequestBasicURI(revitServerHost),
                    IsConnected = false
                };

                string RSpropertyrequestUri = _serviceRequestManager.GetRSPropertiesRequestURI(revitServerHost);

                // The lambda counts a server as connected only when the response carries a
                // non-empty MachineName; an empty or null name yields false.
                bool isConnected = _serviceRequestManager.RequestRevitServerRestfulService<bool>(RSpropertyrequestUri, x =>
                {
                    if(!String.IsNullOrEmpty(x.MachineName))
                    {
                        return true;
                    }

                    return false;
                });

                RS.IsConnected = isConnected;
                RSList.Add(RS);
            }

            return RSList;
        }

        /// <summary>
        /// Returns folders only, not models. Each child path is the parent path plus "/" plus the
        /// folder name, so parent "a/b" with folder "c" gives "a/b/c".
        /// </summary>
        public List<RevitServerFolder> GetDirectSubFolders(string parentFolderRevitServerPath)
        {
            string requestUri = _serviceRequestManager.GetFolderContentsRequestURI(parentFolderRevitServerPath);

            return _serviceRequestManager.RequestRevitServerRestfulService<List<RevitServerFolder>>(requestUri, x =>
            {

                List<RevitServerFolder> folderList = new List<RevitServerFolder>();

                for (int i = 0; i < x.Folders.Count; i++)
                {

                    folderList.Add(new RevitServerFolder()
                    {
                        Name = x.Folders[i].Name,
                        RevitServerPath = parentFolderRevitServerPath + "/" + x.Folders[i].Name,
                        HasChildren = x.Folders[i].HasContents
                    });


                }

                return folderList;
            });

        }

        /// <summary>
        /// Fetches model info for one file; the name comes from the service's path, while
        /// RevitServerPath keeps the caller's argument unchanged.
        /// </summary>
        public RevitServerFile GetFile(string revitServerFilePath)
        {
            string requestUri = _serviceRequestManager.GetFileModelInfoRequestURI(revitServerFilePath);

            return _serviceRequestManager.RequestRevitServerRestfulService<RevitServerFile>(requestUri, obj =>
            {
                var file = new RevitServerFile();

                String path = obj.Path;
                int lastSeparatorPosition = path.LastIndexOf('\\');

                // Takes the text after the last backslash, so "Proj\Sub\Model.rvt" gives
                // "Model.rvt"; a path with no backslash is used whole.
                string name = (lastSeparatorPosition == -1) ? path : path.Substring(lastSeparatorPosition + 1);

                file.Name = name;
                file.RevitServerPath = revitServerFilePath;
                file.DateCreated = obj.DateCreated;
                file.DateModified = obj.DateModified;
                file.LastModifiedBy = obj.LastModifiedBy;
                file.ModelSize = obj.ModelSize;
                file.SupportSize = obj.SupportSize;

                return file;
            });
       }

        /// <summary>
        /// Builds the whole tree eagerly, so a deep server costs one request per non-empty folder
        /// before this returns.
        /// </summary>
        public RevitServerTreeNode GetFolderTreefromRoot(string revitServerHost)
        {
            // The root node has no parent; its path is the server plus "/" as formatted by
            // RevitServerPath.ToString.
            RevitServerTreeNode root = new RevitServerTreeNode(null, TreeNodeType.Root);
            root.Name = revitServerHost;

            var itemPath = new RevitServerPath { RevitServer = revitServerHost, Path = SERVER_PATH_SEPARATOR };

            root.Path = itemPath.ToString() ;
            ProcessNode(root);

            return root;
        }

        /// <summary>
        /// Fills the parent's children depth-first: all folders first, then all files. Each
        /// subfolder's subtree is completed before that folder is attached to its parent.
        /// </summary>
        private void ProcessNode(RevitServerTreeNode parent)
        {
            var itemPath = parent.Path;

            RevitServerFolderContent Folder = GetOneLevelFolderContentsFromFolderpath(itemPath);

            foreach(var folder in Folder.FolderDataList)
            {
                RevitServerTreeNode node = new RevitServerTreeNode(parent, TreeNodeType.Folder);
                node.Name = folder.Name;
                node.Size = folder.Size;
                node.Path = folder.RevitServerPath;
                
                // Folders that report no contents are not requested, which saves a round trip per
                // empty folder.
                if (folder.HasChildren)
                {
                    ProcessNode(node);
                }
                parent.Children.Add(node);

            }
            foreach(var file in Folder.FileList)
            {
                RevitServerTreeNode node = new RevitServerTreeNode(parent, TreeNodeType.File);
                node.Name = file.Name;
                node.Size = file.ModelSize;
                node.Path = file.RevitServerPath;
                parent.Children.Add(node);

            }
        }

        /// <summary>
        /// Returns a single level of a folder's contents, both models and subfolders. Name holds
        /// the full path that was passed in, not a short name.
        /// </summary>
        public RevitServerFolderContent GetOneLevelFolderContentsFromFolderpath(string parentFolderRevitServerPath)
        {
            var folder = new RevitServerFolderContent();

            folder.Name = parentFolderRevitServerPath;

            string requestUri = _serviceRequestManager.GetFolderContentsRequestURI(parentFolderRevitServerPath);

            // The lists are filled as a side effect inside the lambda; its bool result is
            // discarded, and the folder object is returned whether or not the lambda added
            // anything.
            _serviceRequestManager.RequestRevitServerRestfulService<bool>(requestUri, obj =>
            {
                for(int i = 0; i < obj.Models.Count; i++)
                {
                    RevitServerModel file = new RevitServerModel();
                    file.Name = obj.Models[i].Name;
                    file.ModelSize = obj.Models[i].ModelSize;
                    file.SupportSize = obj.Models[i].SupportSize;
                    // Uses a char slash, which concatenates the same as the "/" string used
                    // elsewhere.
                    file.RevitServerPath = parentFolderRevitServerPath + '/' + obj.Models[i].Name;
                    
                    folder.FileList.Add(file);
                }
                for (int i = 0; i < obj.Folders.Count; i++)
                {
                    RevitServerFolder subfolder = new RevitServerFolder();
                    subfolder.Name = obj.Folders[i].Name;
                    subfolder.Size = obj.Folders[i].Size;
                    subfolder.HasChildren = obj.Folders[i].HasContents;
                    subfolder.RevitServerPath = parentFolderRevitServerPath + '/' + obj.Folders[i].Name;
               
                    folder.FolderDataList.Add(subfolder);
                }
                return true;
            });

            return folder;
        }
        public bool IsRevitServerPath(string physicalPath)
        {
            // Leading whitespace is trimmed and case is ignored under the current culture, so "
            // rsn:x" counts as a server path.
            return physicalPath.Trim().StartsWith(SERVER_PATH_HEADER, StringComparison.CurrentCultureIgnoreCase);
        }
    }
}
