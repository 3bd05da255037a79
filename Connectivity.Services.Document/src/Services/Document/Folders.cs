using System;
using System.Collections.Generic;
using System.IO;

using System.Web.Services.Protocols;
using Connectivity.Proxies.Utils;
using Connectivity.Proxies.Document.DocumentServiceProxy;
using Connectivity.Services.Foundation;
using M=Connectivity.Proxies.Document.DocumentServiceMethods;

using DocFolder = Connectivity.Proxies.Document.DocumentServiceProxy.Folder;

namespace Connectivity.Services.Document
{
	/// <summary>
	/// Folders controller.  This class wraps all the calls to the document web
	/// services that deal with configurations (folders).
	/// </summary>
    public partial class Folders
    {
        /// <summary>
        /// Cached after the first successful lookup and never refreshed on this instance; it is
        /// reset only by building a new controller.
        /// </summary>
        private Folder m_rootFolder;
        private CommonProxyInfo m_proxyInfo;

		/// <summary>
		/// Creates a folders controller that uses the given proxy info for its calls.
		/// </summary>
		public Folders(CommonProxyInfo proxyInfo)
		{
			
            this.m_proxyInfo = proxyInfo;
		}

        /// <summary>
        /// Get the root folder of the SecurityContext's Vault.
        /// </summary>
        /// <param name="securityContext">Denotes the active Vault to get the root folder of and the user info
        ///   for that Vault</param>
        /// <returns>A @Folder object for the root folder of the SecurityContext's Vault or null.</returns>
        public Folder GetRootFolder(SecurityContext securityContext)
        {
            // Check for our cached value first.
            if (this.m_rootFolder == null)
            {
                // A null result from the server is not cached, so the next call retries the
                // lookup.
                this.m_proxyInfo.BeginCall(null, System.EventArgs.Empty);
                DocFolder webServiceFolder = M.GetFolderRoot(securityContext);

                // If the webServiceFolder is null, we return null.
                if (webServiceFolder != null)
                {
                    // The cache ignores which securityContext was passed; a later call with a
                    // different context still gets this folder.
                    this.m_rootFolder = new Folder(webServiceFolder);
                }
            }
            return this.m_rootFolder;
        }
        public Folder GetRootFolder()
        {
            return GetRootFolder(this.m_proxyInfo.SecurityContext);
        }

        /// <summary>
        /// Wraps call to Connectivity.Proxies.Document.DocumentServiceMethods.GetFolderById().
        /// Gets a reference to the folder with the Id provided.
        /// </summary>
        /// <param name="folderId">The Id of the folder to get.</param>
        /// <returns>The folder with the Id of folderId.</returns>
        public Folder GetFolder(long folderId)
        {
            this.m_proxyInfo.BeginCall(null, System.EventArgs.Empty);
            DocFolder webServiceFolder = M.GetFolderById(this.m_proxyInfo.SecurityContext, folderId);
            // The result is wrapped without a null check, unlike UpdateFolderName and AddFolder.
            return new Folder(webServiceFolder);
        }

        /// <summary>
        /// Gets all folders directly below the passed folder.
        /// If the recurse flag is true it will include all sub-folders.
        /// Cloaked folders are excluded from the results.
        /// </summary>
        /// <param name="parentFolder">The folder to get the list of its sub-folders.</param>
        /// <param name="recurse">Wether to get sub-folders recursively.</param>
        /// <param name="securityContext">The proxy service call info object</param>
        /// <returns>A list of Folder objects or an empty list.</returns>
        public List<Folder> GetFolders(Folder parentFolder, bool recurse, SecurityContext securityContext)
        {
            this.m_proxyInfo.BeginCall(null, System.EventArgs.Empty);

            List<Folder> results = new List<Folder>();

           
            DocFolder[] configurations = M.GetFoldersByParentId(securityContext, parentFolder.Id, recurse);
            if (configurations != null)
            {
                for (int ii = 0; ii < configurations.Length; ii++)
                {
                    // Cloaked folders are dropped, so the list can be shorter than what the server
                    // returned.
                    if (!configurations[ii].Cloaked)
                    {
                        Folder config = new Folder(configurations[ii]);
                        results.Add(config);
                    } 
                }
            }
            return results;
        }

        /// <summary>
        /// Gets all folders directly below the passed folder.  If the recurse flag is true
        /// it will include all sub-folders.  This call excludes cloaked folder results.
        /// </summary>
        /// <param name="parentFolder">The folder to get the list of its sub-folders.</param>
        /// <param name="recurse">Wether to get sub-folders recursively.</param>
        /// <returns>A list of Folder objects or an empty list.</returns>
        public List<Folder> GetFolders(Folder parentFolder, bool recurse)
        {
            return GetFolders(parentFolder, recurse, this.m_proxyInfo.SecurityContext);
        }

        /// <summary>
        /// Wraps call to Connectivity.Proxies.Document.DocumentServiceMethods.GetLatestFilesByFolderId().
        /// Gets the latest version of all files for the specified folder.
        /// The file attributes indicate wether to return the hidden results (File.Hidden) or
        /// the non-hidden results (File.Normal).
        /// </summary>
        /// <param name="parentFolder">The folder to get the list of its files.</param>
        /// <param name="fileAttribs">Wether the files returned should be hidden or not.</param>
        /// <returns>A list of Files or an empty list.</returns>
        public List< File> GetFiles(Folder parentFolder, File.Attributes fileAttribs)
        {
            return GetFilesFromId(parentFolder.Id, fileAttribs);

        }

        private List< File> GetFilesFromId(long folderId, File.Attributes fileAttribs)
        {
            List< File> results = new List< File>();

            // Ids of zero or below return an empty list with no server call; IsFactoryFolder
            // relies on this when the folder has no valid parent.
            if (folderId <= 0)
            {
                return results;
            }

            this.m_proxyInfo.BeginCall(null, System.EventArgs.Empty);
            

            // Convert the file attributes to the boolean value the proxy service needs.
            bool isHidden = (fileAttribs == File.Attributes.Hidden) ? true : false;
            Proxies.Document.DocumentServiceProxy.File[] files = M.GetLatestFilesByFolderId(this.m_proxyInfo.SecurityContext, folderId, isHidden);
            if (files != null)
            {
                for (int ii = 0;  ii < files.Length; ii++)
                {
                    Proxies.Document.DocumentServiceProxy.File webFile = files[ii];
                    results.Add(new File(webFile));
                }
            }
            return results;
        }

        /// <summary>
        /// Gets the latest files for all provided folders.
        /// The file attributes indicate wether to return the hidden results (File.Hidden) or
        /// the non-hidden results (File.Normal).
        /// </summary>
        /// <param name="folders">The folders to get the list of their latest files.</param>
        /// <param name="fileAttribs">Wether the files returned should be hidden or not.</param>
        /// <returns>A list list of Files or an empty list.</returns>
        public List<List<FileVersion>> GetLatestFileVersions(Folder[] folders, File.Attributes fileAttribs)
        {
            // One server call covers every folder, unlike calling the single-folder overload in a
            // loop.
            this.m_proxyInfo.BeginCall(null, System.EventArgs.Empty);

            long[] folderIds = new long[folders.Length];

            // Build list of folderIds.
            for (int ii = 0; ii < folders.Length; ii++)
            {
                Folder folder = folders[ii];
                folderIds[ii] = folder.Id;
            }

            // Convert the file attributes to the boolean value the proxy service needs.
            bool isHidden = (fileAttribs == File.Attributes.Hidden) ? true : false;

            FileArray[] webFileArray = M.GetLatestFilesByFolderIds(this.m_proxyInfo.SecurityContext, folderIds, isHidden);

            List<List<FileVersion>> files = null;

            if (webFileArray != null)
            {
                // The outer list keeps one entry per server entry in the same order, so index i
                // matches folders[i] when the server returns one array per id; a null inner array
                // becomes an empty list so indexes stay aligned.
                files = new List<List<FileVersion>>(webFileArray.Length);

                foreach (FileArray fileArray in webFileArray)
                {
                    var fileList = new List<FileVersion>();
                    files.Add(fileList);

                    if (fileArray != null && fileArray.Files != null)
                    {
                        foreach (Proxies.Document.DocumentServiceProxy.File webFile in fileArray.Files)
                        {
                            fileList.Add(new FileVersion(webFile));
                        }
                    }
                }
            }
            else
            {
                // A null server result yields an empty outer list, not one empty list per folder.
                files = new List<List<FileVersion>>(0);
            }

            return files;
        }

        /// <summary>
        /// Wraps call to Connectivity.Proxies.Document.DocumentServiceMethods.GetLatestFilesByFolderId().
        /// Gets the latest files for the specified folder.
        /// The file attributes indicate wether to return the hidden results (File.Hidden) or
        /// the non-hidden results (File.Normal).
        /// </summary>
        /// <param name="parentFolder">The folder to get the list of its latest files.</param>
        /// <param name="fileAttribs">Wether the files returned should be hidden or not.</param>
        /// <returns>A list of Files or an empty list.</returns>
        public List<FileVersion> GetLatestFileVersions(Folder parentFolder, File.Attributes fileAttribs)
        {
            // Unlike GetFiles, a folder id of zero or below is still sent to the server.
            this.m_proxyInfo.BeginCall(null, System.EventArgs.Empty);

            // Convert the file attributes to the boolean value the proxy service needs.
            bool isHidden = (fileAttribs == File.Attributes.Hidden) ? true : false;
            Proxies.Document.DocumentServiceProxy.File[] webFileArray = M.GetLatestFilesByFolderId(this.m_proxyInfo.SecurityContext, parentFolder.Id, isHidden);

            List<FileVersion> files = new List<FileVersion>();

            if (webFileArray != null)
            {
                for (int ii = 0; ii < webFileArray.Length; ii++)
                {
                    Proxies.Document.DocumentServiceProxy.File webFile = webFileArray[ii];
                    files.Add(new FileVersion(webFile));
                }
            }

            return files;
        }

        /// <summary>
        /// Wraps call to Connectivity.Proxies.Document.DocumentServiceMethods.UpdateFolderName().
        /// Updates the display name of the folder.
        /// </summary>
        /// <param name="currentFolder">The folder to update.</param>
        /// <param name="folderName">The new name of the folder.</param>
        /// <returns>The updated folder or null.</returns>
        public Folder UpdateFolderName(Folder currentFolder, string folderName)
        {
            this.m_proxyInfo.BeginCall(null, System.EventArgs.Empty);
            Folder resultFolder = null;

            DocFolder folder = M.UpdateFolderName(this.m_proxyInfo.SecurityContext, currentFolder.Id, folderName);
            if (folder != null)
            {
                resultFolder = new Folder(folder);
            }

            return resultFolder;
        }

        /// <summary>
        /// Adds a new "empty" folder with the specified name.
        /// Add the new folder below the folder passed as first parameter.
        /// </summary>
        /// <param name="parentFolder">The parent folder for the new folder.</param>
        /// <param name="name">The name of the folder to add.</param>
        /// <param name="isLib">Is this a library folder or not</param>
        /// <returns>The new folder.</returns>
        public Folder AddFolder(Folder parentFolder, string name, bool isLib)
        {
            this.m_proxyInfo.BeginCall(null, System.EventArgs.Empty);
            Folder resultFolder = null;

            // The isLib flag is passed straight to the server and decides whether the new folder
            // is a library folder.
            DocFolder folder = M.AddFolder(this.m_proxyInfo.SecurityContext, name, parentFolder.Id, isLib);
            if (folder != null)
            {
                resultFolder = new Folder(folder);
            }

            return resultFolder;
        }

        /// <summary>
        /// Deletes the folder specified (wraps call to Connectivity.Proxies.
        /// Document.DocumentServiceMethods.DeleteFolderHierarchy()).
        /// </summary>
        /// <param name="current">The folder to delete.</param>
        public void DeleteFolder(Folder current)
        {
            this.m_proxyInfo.BeginCall(null, System.EventArgs.Empty);
            // Deletes the whole hierarchy below the folder, not just the folder itself.
            M.DeleteFolderHierarchy(this.m_proxyInfo.SecurityContext, current.Id);
        }


        /// <summary>
        /// Deletes the folder specified - even if the folder is Locked (wraps call to Connectivity.Proxies.
        /// Document.DocumentServiceMethods.DeleteFolderHierarchyUnconditional()).
        /// </summary>
        /// <param name="current">The folder to delete.</param>
        public void DeleteFolderUnconditional(Folder current)
        {
            this.m_proxyInfo.BeginCall(null, System.EventArgs.Empty);
            // This variant bypasses the checks that can block DeleteFolder;
            // GetFolderDeleteRestrictions reports those blocks.
            M.DeleteFolderHierarchyUnconditional(this.m_proxyInfo.SecurityContext, current.Id);
        }


        public void DeleteFile(Folder folder, File current)
        {
            this.m_proxyInfo.BeginCall(null, System.EventArgs.Empty);
            // The file is removed from the given folder; the service receives both the file id and
            // the folder id.
            M.DeleteFileFromFolder(this.m_proxyInfo.SecurityContext, current.Id, folder.Id);
        }

        public void DeleteFileUnconditional(Folder folder, File current)
        {
            this.m_proxyInfo.BeginCall(null, System.EventArgs.Empty);
            M.DeleteFileFromFolderUnconditional(this.m_proxyInfo.SecurityContext, current.Id, folder.Id);
        }


        /// <summary>
        /// Get the list of restrictions that prevent the current folder
        /// from being deleted.
        /// </summary>
        /// <returns>A list of DeleteRestriction objects or an empty list.</returns>
        public List<Folder.DeleteRestriction> GetFolderDeleteRestrictions(Folder current)
        {
            this.m_proxyInfo.BeginCall(null, System.EventArgs.Empty);

            FolderDelRestric[] webRestrictions = M.GetFolderDeleteRestrictionsById(this.m_proxyInfo.SecurityContext, current.Id);
            List<Folder.DeleteRestriction> results = new List<Folder.DeleteRestriction>();

            if (webRestrictions != null)
            {
                for (int ii=0; ii < webRestrictions.Length; ii++)
                {
                    results.Add(new Folder.DeleteRestriction(webRestrictions[ii]));
                }
            }
            return results;
        }


        /// <summary>
        /// Find restrictions for renaming this Folder to the newName specified; restrictions are
        /// determined by lifecycle rules (pending states) placed upon the Folder.
        /// </summary>
        /// <param name="current">Folder in which to check rename restrictions</param>
        /// <param name="newName">Name being proposed as the new Folder name</param>
        /// <returns>Restrictions preventing the rename</returns>
        public List<DocumentRestriction> GetFolderRenameRestrictions(Folder current, string newName)
        {
            this.m_proxyInfo.BeginCall(null, System.EventArgs.Empty);

            DocRestric[] webRestrictions = null;

            webRestrictions = M.GetFolderRenameRestrictions(this.m_proxyInfo.SecurityContext, current.Id, newName);

            List<DocumentRestriction> results = new List<DocumentRestriction>();
            if (webRestrictions != null)
            {
                for (int ii = 0; ii < webRestrictions.Length; ii++)
                {
                    // Every restriction is labelled with the folder's current name, not the
                    // proposed new name.
                    results.Add(new DocumentRestriction(current.Name, webRestrictions[ii]));
                }
            }
            return results;
        }

        /// <summary>
        /// Find reasons for a parent folder move operation prevents the move action.  
        /// </summary>
        /// <param name="sourceFolder">Folder to be moved</param>
        /// <param name="newParentFolder">Folder that is to be the new parent folder</param>
        /// <returns>Set of restrictions which prevent the move</returns>
        public List<DocumentRestriction> GetFolderMoveRestrictions(Folder sourceFolder, Folder newParentFolder)
        {
            this.m_proxyInfo.BeginCall(null, System.EventArgs.Empty);

            DocRestric[] webRestrictions = null;

            webRestrictions = M.GetFolderMoveRestrictions(this.m_proxyInfo.SecurityContext, sourceFolder.Id, newParentFolder.Id);

            List<DocumentRestriction> results = new List<DocumentRestriction>();
            if (webRestrictions != null)
            {
                for (int ii = 0; ii < webRestrictions.Length; ii++)
                {
                    // Restrictions are labelled with the moved folder's name rather than the new
                    // parent's.
                    results.Add(new DocumentRestriction(sourceFolder.Name, webRestrictions[ii]));
                }
            }
            return results;
        }
        #region Paths

        /// <summary>
        /// Gets a folder using a path. Throws an exception if the path is not associated
        /// with a folder.
        /// </summary>
        /// <param name="folderPath">The full path of the folder, where each name in the path
        /// is separated by the vault folder path separator character.</param>
        /// <returns>The folder.</returns>
        public Folder GetFolderByPath(string folderPath)
        {
            this.m_proxyInfo.BeginCall(null, System.EventArgs.Empty);
            
            Proxies.Document.DocumentServiceProxy.Folder webFolder = M.GetFolderByPath(this.m_proxyInfo.SecurityContext, folderPath);
            // The result is wrapped without a null check; a missing path surfaces from the service
            // call or the Folder constructor.
            return new Folder(webFolder);
        }

        /// <summary>
        /// Gets a list of folders using a path list. If the path in a list is not associated
        /// with a folder, an exception is thrown.
        /// </summary>
        /// <param name="folderPaths">The list of paths of the folder, where each name in the path
        /// is separated by the vault folder path separator character.</param>
        /// <returns>The list of folders.</returns>
        public List<Folder> GetFoldersByPaths(string[] folderPaths)
        {
            this.m_proxyInfo.BeginCall(null, System.EventArgs.Empty);

            Proxies.Document.DocumentServiceProxy.Folder[] webFolders = M.GetFoldersByPaths(this.m_proxyInfo.SecurityContext, folderPaths);
            List<Folder> folders = new List<Folder>();
            if (webFolders != null)
            {
                for (int ii = 0; ii < webFolders.Length; ii++)
                {
                    folders.Add(new Folder(webFolders[ii]));
                }
            }
            return folders;
        }

        /// <summary>
        /// Gets a list of folders using a path list. If the path in a list is not associated
        /// with a folder, an entry in the list that does not throw an exception is created
        /// containing the value of null.
        /// </summary>
        /// <param name="folderPaths">The list of paths of the folder, where each name in the path
        /// is separated by the vault folder path separator character.</param>
        /// <returns>The list of folders.</returns>
        public List<Folder> FindFoldersByPaths(string[] folderPaths)
        {
            // Unlike the other calls, this passes the controller itself as the BeginCall sender.
            this.m_proxyInfo.BeginCall(this, System.EventArgs.Empty);

            DocFolder[] webFolders = M.FindFoldersByPaths(this.m_proxyInfo.SecurityContext, folderPaths);
            List<Folder> folders = new List<Folder>();
            if (webFolders != null)
            {
                for (int ii = 0; ii < webFolders.Length; ii++)
                {
                    // A null entry or an id of -1 marks a path with no folder; a null is added so
                    // the output index still matches folderPaths.
                    if ((webFolders[ii] == null) || (webFolders[ii].Id == -1))
                    {
                        folders.Add(null);
                    }
                    else
                    {
                        folders.Add(new Folder(webFolders[ii]));
                    }
                }
            }
            return folders;
        }

        public bool FolderPathExists(string folderPath)
        {
            this.m_proxyInfo.BeginCall(null, System.EventArgs.Empty);

            string[] folderPaths = { folderPath };
            DocFolder[] webFolders = M.FindFoldersByPaths(this.m_proxyInfo.SecurityContext, folderPaths);
            // True only for exactly one result that exists, has an id other than -1 and is not
            // cloaked; a cloaked folder counts as absent, matching GetFolders.
            return ((webFolders != null) && (webFolders.Length == 1) && (webFolders[0] != null) && (webFolders[0].Id != -1) && (!webFolders[0].Cloaked));
        }
        #endregion

        /// <summary>
        /// Add the file of the specified filepath to the Vault folder.  Wraps the 
        /// Connectivity.Proxies.Document.DocumentServiceMethods.AddFile().
        /// </summary>
        /// <param name="current">The folder instance where the filepath will be added</param>
        /// <param name="fullPathFileName">The full filename(path+filename) for the local file to add to the folder.</param>
        /// <param name="comment">The comment entered by the user for the new file.</param>
        /// <param name="dependFileIds">Array of dependent file to the file being added to the folder; any array item equal to -1 will be ignored.</param>
        /// <param name="dependSources">A list of SourceType enumeration values which maps parallel to the dependFileIds array</param>
        /// <param name="attachFileIds">Array of attachment file to the file being added to the folder; any array item equal to -1 will be ignored.</param>
        /// <param name="attachSources">A list of SourceType enumeration values which maps parallel to the attachFileIds array</param>
        /// <param name="bomData">The BOMData object; this must be null if no BOMState needs to be supplied.</param>
        /// <returns>The Connectivity.Services.Document.File object for the added file.</returns>
        public File AddFile(Folder current, string fullPathFileName, string comment, long[] dependFileIds, string[] dependSources,
            long[] attachFileIds, string[] attachSources, BOMData bomData, Connectivity.Proxies.Document.DocumentServiceProxy.FileClassification fileClass, bool hidden)
        {
            this.m_proxyInfo.BeginCall(null, System.EventArgs.Empty);

            // Pass the call through to the web service.
            Proxies.Document.DocumentServiceProxy.File file =
                M.AddFile(this.m_proxyInfo.SecurityContext, current.Id,
                fullPathFileName, comment, dependFileIds, dependSources, attachFileIds, attachSources, 
                (bomData != null) ? bomData.ServerState : null, fileClass, hidden);

            // The local file is changed only after the server accepts it: its timestamp is set to
            // the vault creation date and it is made read-only.
            System.IO.FileInfo localFileInfo = new System.IO.FileInfo(fullPathFileName);
            // file is used without a null check, so a null server result ends in an exception
            // here, after the upload call.
            FileUtilities.ApplyDateTimeToLocalFile(localFileInfo, file.CreateDate);
            FileUtilities.SetLocalFileReadOnlyStatus( localFileInfo, true);
           
            return new File(file);
        }

        #region Folder Path wrapper calls

        public bool UpdateFolderUNCPath(Folder current, string uncPath)
        {
            this.m_proxyInfo.BeginCall(null, System.EventArgs.Empty);

            DocFolder folder = M.UpdateFolderUNCPath(this.m_proxyInfo.SecurityContext, current.Id, uncPath);
            
            // folder is used without a null check after the update call.
            string uncOutput = folder.FullUncName;

            // Clearing the path counts as success: an empty request that comes back empty is
            // accepted.
            if (  (uncOutput == String.Empty) && (uncPath == String.Empty) )
            {
                return true;
            }
            
            // Otherwise any non-empty returned path counts as success, even if it differs from the
            // requested one.
            if ((uncOutput != null) && (uncOutput.Length > 0))
            {
                return true;
            }
            // A null result, or an empty one after a non-empty request, is reported as failure.
            return false;

        }

        #endregion

        #region Move Files
        /// <summary>
        /// Move a folder below the new parent folder.
        /// Wraps the DocumentServiceMethods.MoveFolder( childFolderId, newParentFolderId)
        /// </summary>
        /// <param name="childFolder">The folder to move</param>
        /// <param name="newParentFolder">new parent folder to place the folder in</param>
        public void MoveFolder(Folder childFolder, Folder newParentFolder)
        {
            this.m_proxyInfo.BeginCall(null, System.EventArgs.Empty);

            M.MoveFolder(this.m_proxyInfo.SecurityContext, childFolder.Id, newParentFolder.Id);
        }

        #endregion

        /// <summary>
        /// Check to see if the Folder supplied is really a Factory Folder (i.e. it holds 'ConfigurationFactory' files)
        /// or not.
        /// </summary>
        /// <param name="folder">The folder to check</param>
        /// <returns>True if it is a Factory Folder, false if not.</returns>
        public bool IsFactoryFolder(Folder folder)
        {
            // Get the "extra" file that should be hidden
            List< File> files = GetFilesFromId( folder.ParentId, File.Attributes.Hidden );
            
            // A factory folder is recognised by a hidden ConfigurationFactory file in its parent
            // folder whose name, minus extension, matches the folder name case-insensitively; for
            // example, a folder named Part1 matches part1.cfg.
            bool fileFound = false;

            foreach ( File file in files )
            {
                // Only hidden files are scanned because the lookup above asks for
                // File.Attributes.Hidden.
                if ( file.FileVersion.FileClass == Connectivity.Proxies.Document.DocumentServiceProxy.FileClassification.ConfigurationFactory )
                {
                    // Strip confg file extension off factory file name
                    string configName = file.Name.Substring(0, file.Name.LastIndexOf("."));
                    if (String.Compare(configName, folder.Name, true) == 0)
                    {
                        fileFound = true;
                        break;
                    }
                }
            }

            return fileFound;
        }
    }
}
