/*
 * Uploads a tree of Revit files and their referenced files into the vault, recording each
 * reference as a vault dependency. UploadFile builds the vault folder tree, then walks the
 * reference tree twice through _UploadFile, sharing one node-to-vault-file dictionary and one
 * deferred check-out list. Each walk uploads children before their parent, so a parent can cite
 * its children's file versions. The dictionary keeps a node from being uploaded twice and supplies
 * the files that the second walk cites for ChildrenParentFiles. Files checked out by another user
 * are not uploaded over, and queued check-outs run only when the root is reached.
 */
using System;
using System.Collections.Generic;
using Autodesk.Vault.EdmAddIn.Revit.AddinIOC;
using Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils.Objects;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils.Objects;
using DataManagement.Common.Logging;
using Connectivity.Application.VaultBase;
using Autodesk.Connectivity.WebServices;


namespace Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils.Impl
{
    [ActiveClass(typeof(IFileUploader))]
    public class FileUploader : IFileUploader
    {
        private IVaultFolderTreeManager _vaultFolderTreeManager;
        private IFileReferenceHandlerManager _fileReferenceHandlerManager;
        private IVaultPath _vaultPath;
        private IVaultDependency _vaultDependency;
        private IFileSystem _fileSystem;
        private IVaultFile _vaultFile;
        private IVisualManager _visualManager;
        private IRevitDoc _revitDoc;
        private IFileReferenceManager _fileReferenceManager;
        private IVaultApplication _vaultApp;
        private IRevitApplication _revitApp;

        public FileUploader(IVaultFolderTreeManager vaultFolderTreeManager, 
            IFileReferenceHandlerManager fileReferenceHandlerManager, 
            IVaultPath vaultPath,
            IVaultDependency vaultDependency,
            IFileSystem fileSystem, 
            IVaultFile vaultFile,
            IVisualManager visualManager, IRevitDoc revitDoc,
            IFileReferenceManager fileReferenceManager, IVaultApplication vaultApp, IRevitApplication revitApp)
        {
            _vaultFolderTreeManager = vaultFolderTreeManager;
            _fileReferenceHandlerManager = fileReferenceHandlerManager;
            _vaultPath = vaultPath;
            _vaultDependency = vaultDependency;
            _fileSystem = fileSystem;
            _vaultFile = vaultFile;
            _visualManager = visualManager;
            _revitDoc = revitDoc;
            _fileReferenceManager = fileReferenceManager;
            _vaultApp = vaultApp;
            _revitApp = revitApp;
        }
        public global::Connectivity.Services.Document.File UploadFile(FileReferenceTree fileTree
, bool keepNonWorksharedRootFileCheckOut
, string tempFolderPathForRS
, string checkOutComments
, string checkInComments, VizOptions vizOptions, Action<int, string> updateProgressBarStatus, bool keepDWFLinksCheckedOut)
        {
            VaultFolderTree vaultTree = _vaultFolderTreeManager.CreateVaultFolderTree(fileTree);

            // Both passes must share these objects: the first pass fills the dictionary that the
            // second reads, and ckList gathers deferred check-outs across both calls.
            var processNode2VaultFileDict = new Dictionary<FileReferenceTreeNode, global::Connectivity.Services.Document.File>();
            var ckList = new List<CheckOutData>();
            // First pass (secondpass false): every node reached is uploaded once and recorded, and
            // no dependencies on ChildrenParentFiles are built yet.
            _UploadFile(vaultTree, fileTree.GetRoot(), keepNonWorksharedRootFileCheckOut, tempFolderPathForRS, checkOutComments, checkInComments, vizOptions, true, processNode2VaultFileDict, updateProgressBarStatus, ckList, keepDWFLinksCheckedOut, false);
            // Second pass: a recorded node with no ChildrenParentFiles returns its recorded file
            // without uploading. A node with ChildrenParentFiles is added again, now with
            // dependencies on those nodes' first-pass vault files. This pass's root result is what
            // UploadFile returns.
            return _UploadFile(vaultTree, fileTree.GetRoot(), keepNonWorksharedRootFileCheckOut, tempFolderPathForRS, checkOutComments, checkInComments, vizOptions, true, processNode2VaultFileDict, updateProgressBarStatus, ckList, keepDWFLinksCheckedOut, true);
        }

        /// <summary>
        /// Recurses into children before handling fileNode and returns the vault file that stands
        /// for it; isRootSourceFile is true only for the two calls from UploadFile, because every
        /// recursive call passes false.
        /// </summary>
        public global::Connectivity.Services.Document.File _UploadFile(VaultFolderTree folderTree, FileReferenceTreeNode fileNode
, bool keepNonWorksharedRootFileCheckOut
, string tempFolderPathForRS
, string checkOutComments
, string checkInComments, VizOptions vizOptions, bool isRootSourceFile, Dictionary<FileReferenceTreeNode, global::Connectivity.Services.Document.File> processNode2VaultFileDict, Action<int, string> updateProgressBarStatus, List<CheckOutData> ckList, bool keepDWFLinksCheckedOut, bool secondpass)
        {
            var vaultDependenciesList = new List<global::Connectivity.Services.Document.FileVersion.Dependency>();

            var fileExtension = string.Empty;
            IFileReferenceHandler fileReferenceHandler;
            // The handler's GetName value becomes the fourth argument of every Dependency built in
            // this call; it stays empty when no handler matches the path.
            fileReferenceHandler = _fileReferenceHandlerManager.GetFileReferenceHandler(fileNode.FilePath);

            if (fileReferenceHandler != null)
            {
                fileExtension = fileReferenceHandler.GetName();
            }
           

            if (fileNode.ChildrenFiles != null && fileNode.ChildrenFiles.Count > 0)
            {

                foreach (FileReferenceTreeNode childFile in fileNode.ChildrenFiles)
                {
                    global::Connectivity.Services.Document.File actualVaultFileForChild = _vaultPath.GetVaultFileByVaultPath(childFile.VaultPath);
                    // A child that already exists in the vault and is checked out by someone other
                    // than this user is registered up front. On the first pass the recursive call
                    // then returns that existing file instead of uploading it, and the parent
                    // still depends on it.
                    if (actualVaultFileForChild != null && actualVaultFileForChild.CheckedOut && !ClassFactory.Resolve<IVaultFile>().IsCheckedOutByMe(actualVaultFileForChild, childFile.FilePath) && !processNode2VaultFileDict.ContainsKey(childFile))
                    {
                        processNode2VaultFileDict.Add(childFile, actualVaultFileForChild);
                    }
                    var childVaultFile = _UploadFile(folderTree, childFile
                    , keepNonWorksharedRootFileCheckOut
                    , tempFolderPathForRS
                    , checkOutComments
                    , checkInComments, vizOptions, false, processNode2VaultFileDict, updateProgressBarStatus, ckList, keepDWFLinksCheckedOut, secondpass);
                    // Only the first FileReference from this node to the child supplies the
                    // ReferenceId; FileReferences must hold an entry for every child.
                    FileReference fileReferenceForFile = fileNode.FileReferences[childFile][0];
                    vaultDependenciesList.Add(new global::Connectivity.Services.Document.FileVersion.Dependency(
                    null
                    , childVaultFile.FileVersion
                    , false
                    , fileExtension
                    , fileReferenceForFile.ReferenceId
                    , false, childFile.VaultPath));
                }
            }

            // Both branches return a recorded node early, except that on the second pass a node
            // with ChildrenParentFiles falls through and is uploaded again with the extra
            // dependencies built here.
            if (secondpass)
            {
                if (fileNode.ChildrenParentFiles != null && fileNode.ChildrenParentFiles.Count > 0)
                {
                    foreach (FileReferenceTreeNode fileNodeParent in fileNode.ChildrenParentFiles)
                    {
                        global::Connectivity.Services.Document.File parentFile = null;
                        if (processNode2VaultFileDict.ContainsKey(fileNodeParent))
                        {
                            parentFile = processNode2VaultFileDict[fileNodeParent];
                        }
                        FileReference fileReferenceForParent = fileNode.FileReferences[fileNodeParent][0];
                        if (parentFile != null)
                        {
                            global::Connectivity.Services.Document.FileVersion fileVersionForDependency = null;
                            // A checked-out parent is cited at its highest checked-in version,
                            // fetched through the current connection; otherwise its own
                            // FileVersion is used.
                            if (parentFile.CheckedOut)
                            {
                                fileVersionForDependency = parentFile.GetFileVersion(ConnectionManager.Instance.Connection, parentFile.MaxCheckedInVersionNumber);
                            }
                            else
                            {
                                fileVersionForDependency = parentFile.FileVersion;
                            }
                            vaultDependenciesList.Add(new global::Connectivity.Services.Document.FileVersion.Dependency(
                            null
                            , fileVersionForDependency
                            , false
                            , fileExtension
                            , fileReferenceForParent.ReferenceId
                            , false, fileNodeParent.VaultPath));
                        }
                    }
                }
                else
                {
                    if (processNode2VaultFileDict.ContainsKey(fileNode))
                    {
                        return processNode2VaultFileDict[fileNode];
                    }
                }
            }
            else
            {
                if (processNode2VaultFileDict.ContainsKey(fileNode))
                {
                    return processNode2VaultFileDict[fileNode];
                }
            }

            // Called once per file that reaches upload; nodes returned early above report nothing.
            if (updateProgressBarStatus != null)
            {
                updateProgressBarStatus(1, string.Format(Resource.AddFileToVault, _fileSystem.GetFileName(fileNode.FilePath)));
            }

            // The file goes into the folder holding its vault path; GetVaultFolder creates that
            // folder and any missing ancestors on first use and caches them in folderTree.
            string vaultFolderPath = _vaultPath.GetVaultFolderPath(fileNode.VaultPath);
            global::Connectivity.Services.Document.Folder vaultFolder = _vaultFolderTreeManager.GetVaultFolder(vaultFolderPath,folderTree);

            try
            {
                string nodeData;
                bool isROOTInMapping = false;
                // Missing or unparsable NodeData values leave these flags false, since
                // bool.TryParse writes false on failure.
                if (fileNode.NodeData.TryGetValue("ROOTInMapping", out nodeData))
                    bool.TryParse(nodeData, out isROOTInMapping);
                bool isWorkshared = false;
                if (fileNode.NodeData.TryGetValue("IsWorkShared", out nodeData))
                    bool.TryParse(nodeData, out isWorkshared);
                // True only when the caller asked for it and the node is the root source file,
                // marked ROOTInMapping and not workshared; a workshared root always gets false.
                bool keepNonWorksharedRootFileCheckedOutFinal = !isRootSourceFile || !isROOTInMapping || isWorkshared ? false : keepNonWorksharedRootFileCheckOut;

                bool excludeLinkedFiles = ClassFactory.Resolve<IAppPreferences>().ExcludeLinkedFiles;

                Autodesk.Connectivity.WebServices.ByteArray revitServerUploadFile = null;
                //checkout logic
                if (isWorkshared)
                {
                    // A workshared model on a Revit Server path needs a server-side upload or a
                    // local copy before it can be added. The root is always handled; linked files
                    // only when ExcludeLinkedFiles is off.
                    if (_revitDoc.IsRevitServerPath(fileNode.FilePath))
                    {
                        if (isRootSourceFile || excludeLinkedFiles == false)
                        {

                            
                            if (_vaultApp.IsRevitExternalUploaderSupported())
                            {
                                // The server-side upload is skipped when DWFs are created now,
                                // unless the file is a non-root file and CreateVisualFileForAll is
                                // off. Any exception is logged and swallowed, leaving
                                // revitServerUploadFile null so the client-side copy below runs.
                                if (vizOptions.DwfOption != DwfGenerateOption.CREATENOW || (vizOptions.DwfOption == DwfGenerateOption.CREATENOW && !vizOptions.CreateVisualFileForAll && !isRootSourceFile))
                                {
                                    try
                                    {
                                        Logger.LogInformation("Trying to call UploadExternalfile for RS_VS integration(Vault Server side CopyModel)");
                                        revitServerUploadFile = _vaultFile.UploadExternalFile(fileNode.FilePath);
                                        Logger.LogInformation("UploadExternalfile for RS_VS integration(Vault Server side CopyModel) successful.");

                                    }
                                    catch
                                    {
                                        Logger.LogError("UploadExternalfile failed.");
                                        Logger.LogInformation("UploadExternalfile failed so client side CopyModel called.");
                                        revitServerUploadFile = null;
                                    }
                                }


                            }

                            if (revitServerUploadFile == null)
                            {
                                Logger.LogInformation("Client side CopyModel called.");
                                _fileReferenceManager.CopyModelForRSFile(tempFolderPathForRS, fileNode);
                                               
                            }
                         
                        }
                    }
                }


                //upload logic
                var localFilePath = String.IsNullOrEmpty(fileNode.CopyModelForRS) ? fileNode.FilePath : fileNode.CopyModelForRS;
                // The local path sent is the node's CopyModelForRS when non-empty, otherwise its
                // FilePath. The original FilePath goes alongside it, and any server-side upload
                // result is the last argument.
                global::Connectivity.Services.Document.File fileConnectivity = _vaultFile.SmartAddFile(
                fileNode.VaultPath, vaultFolder,
                fileNode.FilePath, localFilePath, checkOutComments, checkInComments,
                    vaultDependenciesList, null, FileClassification.None, false, true, isRootSourceFile, excludeLinkedFiles, keepNonWorksharedRootFileCheckedOutFinal, revitServerUploadFile);
                _visualManager.VisualizeFile(vaultFolder, fileConnectivity,
                localFilePath, vizOptions, checkOutComments, checkInComments, isRootSourceFile);

                // At the end, need to checkout what we want. containing checked-out flag is true.  all non-source files after upload process.
                if (isRootSourceFile)
                {
                    // Checks the root out only if it must stay checked out and SmartAddFile
                    // returned it checked in.
                    if (keepNonWorksharedRootFileCheckedOutFinal && !fileConnectivity.CheckedOut)
                    { 
                        fileConnectivity = _vaultFile.CheckOutLastVersionFile(vaultFolder, fileConnectivity, Environment.MachineName, localFilePath, checkOutComments);
                    }

                    // Children are uploaded before their parent, so the root is the last file of
                    // its pass, and these queued check-outs run after every other upload in that
                    // pass.
                    foreach (var checkout in ckList)
                    {
                        _vaultFile.CheckOutLastVersionFile(checkout.CkFolder, checkout.CkFile, Environment.MachineName, checkout.CkLocalFilePath, checkout.CkComment);
                    }                        
                }
                else
                {
                    // Qualifying link files are only queued here, and only when
                    // keepDWFLinksCheckedOut is set; the root call checks each queued entry out.
                    if (doesNeedtoCheckOut(fileNode.FilePath, isWorkshared) && keepDWFLinksCheckedOut)
                    {
                        ckList.Add(new CheckOutData { CkFolder = vaultFolder, CkFile = fileConnectivity, CkLocalFilePath = localFilePath, CkComment = checkOutComments });
                    }
                }

                // For non-workshared local files (non-root files, or a root marked ROOTInMapping),
                // the read-only attribute follows check-out state: writable only when checked out
                // by this user.
                if ((!isRootSourceFile || isROOTInMapping) && !isWorkshared && !_revitDoc.IsFileSharedPath(fileNode.FilePath) && !_revitDoc.IsRevitServerPath(fileNode.FilePath))
                {
                    if (_vaultFile.IsCheckedOutByMe(fileConnectivity, fileNode.FilePath))
                    {
                        _fileSystem.SetFileReadonly(fileNode.FilePath, false);
                    }
                    else
                    {
                        _fileSystem.SetFileReadonly(fileNode.FilePath, true);
                    }
                }
                else if (isWorkshared)
                {
                    // For workshared files on a shared or Revit Server path, the local file that
                    // was sent is made writable unless it is itself a Revit Server path.
                    if (_revitDoc.IsFileSharedPath(fileNode.FilePath) || _revitDoc.IsRevitServerPath(fileNode.FilePath))
                    {
                        if (!_revitDoc.IsRevitServerPath(localFilePath))
                        {
                            _fileSystem.SetFileReadonly(localFilePath, false);
                        }
                    }   
                }

                // On the second pass this overwrites the first-pass entry with the re-added file.
                if (!processNode2VaultFileDict.ContainsKey(fileNode))
                {
                    processNode2VaultFileDict.Add(fileNode, fileConnectivity);
                }
                else 
                {
                    processNode2VaultFileDict[fileNode] = fileConnectivity;
                }
                 
                return fileConnectivity;
            }
            catch (RevitCommonUtilsException ex)
            {
                // Only RevitCommonUtilsException is wrapped, keeping the original as inner
                // exception; other exceptions propagate unchanged.
                throw new RevitAddinUtilsException(ex.Message, ex);
            }
        }

      
        private Boolean doesNeedtoCheckOut(string filePath, bool isWorkshared)
        {
            // This is needed due to the fact that DWFLinks and IFCLinks are generated new every time RevitCheckIn is triggered hence they are readonly and needs to be checked-out
            // The other case is IFC Shared Paramter file, these are not workshared but always client side fairly fairly small size file hence keep check-out state to save on client side check-out state determination speed.
            return (_revitApp.IsDWFLink(filePath) && !isWorkshared) || _revitApp.IsIFCLink(filePath) || _revitApp.IsIFCSharedParametersFile(filePath);

        }

        /// <summary>
        /// Arguments saved for one deferred CheckOutLastVersionFile call, replayed when the root
        /// source file is processed.
        /// </summary>
        public class CheckOutData
        {
            public global::Connectivity.Services.Document.Folder CkFolder { get;set;}
            public global::Connectivity.Services.Document.File CkFile { get; set; }
            public String CkLocalFilePath { get; set; }
            public String CkComment { get; set; }
        }
    }
}
