using BulkUpload.Model;
using BulkUpload.Server;
using BulkUpload.Upload;
using BulkUpload.Utils;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using ACSDK = Autodesk.Connectivity.WebServices;
using AcWfForms = Autodesk.DataManagement.Client.Framework.Forms;
using AcVltLibF = Autodesk.DataManagement.Client.Framework.Library;
using AcWfVault = Autodesk.DataManagement.Client.Framework.Vault;
namespace BulkUpload
{
    /// <summary>
    /// Add files to vault
    /// </summary>
    public class ImportUtil
    {
        /// <summary>
        /// readonly HashSet
        /// </summary>
        public readonly HashSet<string> m_pendingFiles = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// HashSet with unique files to ipload
        /// </summary>
        public readonly HashSet<string> m_uniqueFilesForUpload = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        readonly List<string> m_allUploadedFilePaths = new List<string>();
        private Dictionary<SourceFile, HashSet<ChildDependency>> m_circularFilesToUpdate = new Dictionary<SourceFile, HashSet<ChildDependency>>();
        private Dictionary<SourceFile, HashSet<SourceFile>> m_childToParentCirculars = new Dictionary<SourceFile, HashSet<SourceFile>>();
        /// <summary>
        /// class for C# apprentice COM object
        /// </summary>
        private Inventor.ApprenticeServerComponent m_objApprentice;
        /// <summary>
        /// data store circular dependencies files to update
        /// key is circular file
        /// value is the collection of child dependency refering to its child which are circular
        /// NOTE: it will be stored per circular file for which child dependency is circular
        /// </summary>
        public Dictionary<SourceFile, HashSet<ChildDependency>> CircularFilesToUpdate => m_circularFilesToUpdate;
        /// <summary>
        /// data store circular dependencies files to update
        /// data store circular dependencies files to update
        /// NOTE: it will be stored per child for which circular files point to it.
        /// </summary>
        public Dictionary<SourceFile, HashSet<SourceFile>> ChildToParentCirculars => m_childToParentCirculars;

        /// <summary>
        /// all the uploaded file paths
        /// </summary>
        public List<string> AllUploadedFilePaths
        {
            get { return m_allUploadedFilePaths; }
        }
        /// <summary>
        /// delegate for updating status
        /// </summary>
        public event EventHandler<UploadFileInfo> OnComponentResponded;
        /// <summary>
        /// component number
        /// </summary>
        public int m_filesToUploadCount = 0;
        /// <summary>
        /// component number
        /// </summary>
        public int m_uploadingFileNumber = 0;

        /// <summary>
        /// Destructor of ImportUtil. Release the com object.
        /// </summary>
        ~ImportUtil()
        {
            if (m_objApprentice != null)
            {
                ReleaseComObject(m_objApprentice);
                m_objApprentice = null;
            }
        }

        /// <summary>
        /// update vaulted file that has circular references
        /// </summary>
        /// <param name="file">circular reference Sourcefile</param>
#if XDEBUG
        [System.Diagnostics.DebuggerNonUserCode()]
#endif
        /// <summary>Releases an Apprentice object when it is a COM object.</summary>
        private static void ReleaseComObject(object comObject)
        {
            if (System.Runtime.InteropServices.Marshal.IsComObject(comObject))
                System.Runtime.InteropServices.Marshal.ReleaseComObject(comObject);
        }

        public void UpdateFileWithCircuralRefs(SourceFile file)
        {
            //---if files still not exist, don't import it
            if (!System.IO.File.Exists(file.FullPath))
            {
                DoCallBackAndSetUpdateStatus(file, FileUploadResult.FileNotFoundError);
                return;
            }

            if (false == file.IsUploaded)
                return;
            List<SourceFile> childFiles = null;
            var fileDepData = BApp.BApplication.Instance.DataCenter.GetDependencyData(file);
            if (fileDepData != null)
            {
                childFiles = fileDepData.Dependencies.GetImmediateChildrenFile(file);
                this.UpdateExistingVaultFile(file, childFiles);
            }

        }

        /// <summary>
        /// Add unique files for upload
        /// </summary>
        /// <param name="rootFile"></param>
#if XDEBUG
        [System.Diagnostics.DebuggerNonUserCode()]
#endif
        public void AppendUqniqueFilesForUpload(SourceFile rootFile)
        {
            if (!this.m_uniqueFilesForUpload.Add(rootFile.FullPath))
            {
                return;
            }

            List<SourceFile> childFiles = null;
            var fileDepData = BApp.BApplication.Instance.DataCenter.GetDependencyData(rootFile);
            if (fileDepData != null)
            {
                childFiles = fileDepData.Dependencies.GetImmediateChildrenFile(rootFile);
                if (null != childFiles)
                {
                    foreach (var child in childFiles)
                    {
                        AppendUqniqueFilesForUpload(child);
                    }
                }
            }

        }

        /// <summary>
        /// Upload file from local disk to vault.
        /// </summary>
        /// <param name="rootFile">Root file</param>
#if XDEBUG
        [System.Diagnostics.DebuggerNonUserCode()]
#endif
        public void ImportTopFile(SourceFile rootFile)
        {
            try
            {
                this.m_pendingFiles.Add(rootFile.FullPath);
                List<SourceFile> childFiles = null;
                var fileDepData = BApp.BApplication.Instance.DataCenter.GetDependencyData(rootFile);
                if (fileDepData != null)
                {
                    var rootDependencies = fileDepData.Dependencies;
                    childFiles = rootDependencies.GetImmediateChildrenFile(rootFile);
                    if (0 < childFiles.Count && !ImportDependents(childFiles, rootDependencies))
                    {
                        if (!CheckContinueWithChildrenFailure(childFiles))
                        {
                            SetUploadResultAndStatus(rootFile, FileUploadResult.ChildCannotCheckIn);
                            DoCallBack(rootFile);
                            return;
                        }
                    }
                }

                SynchronizeWithVault(rootFile, childFiles);
                m_pendingFiles.Remove(rootFile.FullPath);

                GC.Collect();
            }
            finally
            {
                if (m_objApprentice != null)
                {
                    ReleaseComObject(m_objApprentice);
                    m_objApprentice = null;
                }
            }
        }

#if XDEBUG
        //---Check the children
        //---True: result is normal.
        //---False: children only contain check out files and located in vault by user.
        [System.Diagnostics.DebuggerNonUserCode()]
#endif
        private bool CheckContinueWithChildrenFailure(List<SourceFile> children)
        {
            if (GlobalSettings.Instance.IgnoreVaultedChildren)
            {
                foreach (var child in children)
                {
                    if ((FileUploadResult.UploadSuccessful == child.FileUploadResult)
                        || (FileUploadResult.UnknownResult == child.FileUploadResult)
                        || (FileUploadResult.VaultVersionConflict == child.FileUploadResult))
                        continue;
                    else
                    {
                        return false;
                    }
                }

                return true;
            }
            return false;
        }

        /// <summary>
        /// import dependents
        /// </summary>
#if XDEBUG
        [System.Diagnostics.DebuggerNonUserCode()]
#endif
        private bool ImportDependents(ICollection<SourceFile> files, Dependencies rootDependencies)
        {
            bool success = true;
            if (0 < files.Count)
            {
                foreach (var file in files)
                {
                    if (this.m_pendingFiles.Contains(file.FullPath)) continue;
                    //--- if the file has already been checked in, it is not necessary
                    //--- to import it again.
                    this.m_pendingFiles.Add(file.FullPath);
                    var childFiles = rootDependencies.GetImmediateChildrenFile(file);
                    if (childFiles != null && 0 < childFiles.Count)
                    {
                        if (!ImportDependents(childFiles, rootDependencies))
                        {
                            if (!CheckContinueWithChildrenFailure(childFiles))
                            {
                                this.m_pendingFiles.Remove(file.FullPath);
                                SetUploadResultAndStatus(file, FileUploadResult.ChildCannotCheckIn);
                                DoCallBack(file);
                                success = false;
                                continue;
                            }
                        }
                    }

                    if (!SynchronizeWithVault(file, childFiles))
                    {
                        success = false;
                    }
                    this.m_pendingFiles.Remove(file.FullPath);
                }
            }
            return success;
        }

        /// <summary>
        /// Synchronize with vault
        /// </summary>
        /// <param name="file">file need be synchronized</param>
        /// <param name="childrenFiles">childfiles</param>
#if XDEBUG
        [System.Diagnostics.DebuggerNonUserCode()]
#endif
        private bool SynchronizeWithVault(SourceFile file, IEnumerable<SourceFile> childrenFiles)
        {
            if (false == System.IO.File.Exists(file.FullPath))
            {
                SetUploadResultAndStatus(file, FileUploadResult.FileNotFoundError);
                DoCallBack(file);
                return false;
            }

            if (file.IsUploaded)
                return true;

            SetUploadResultAndStatus(file, FileUploadResult.InProgress);
            DoCallBack(file);
            //--- check whether the parent folder exists or not.
            //--- If it does not exist, create it.
            string parentVaultPath = file.VaultMappingPath.Substring(0, file.VaultMappingPath.LastIndexOf("/"));
            SvrFolder parentFolder = null;
            try
            {
                parentFolder = GetFolder(parentVaultPath);
            }
            catch (Exception)
            {
            }

            if (null == parentFolder)
            {
                SetUploadResultAndStatus(file, FileUploadResult.ServerError);
                DoCallBack(file);
                return false;
            }

            ICollection<ACSDK.FileAssocParam> fileAssociations = null;
            if (childrenFiles != null)
            {
                fileAssociations = CreateVaultFileAssociates(file, childrenFiles, parentVaultPath);
            }

            if (file.IsForUpload)
            {
                SvrFile vaultedFile;
                ACSDK.FileClassification fileClass = ACSDK.FileClassification.None;
                if (file.Type == BulkUpload.Model.SourceFile.DocumentType.EnumTypeInventorDrawing || file.Type == BulkUpload.Model.SourceFile.DocumentType.EnumTypeEverestDwg)
                    fileClass = ACSDK.FileClassification.DesignDocument;
                else if (file.Type == BulkUpload.Model.SourceFile.DocumentType.EnumTypeInventorPresentation)
                    fileClass = ACSDK.FileClassification.DesignRepresentation;
                else if (SourceFile.DocumentType.EnumTypeDWFATTACHMENT == file.Type)
                    fileClass = ACSDK.FileClassification.DesignVisualization;
                else if ((SourceFile.DocumentType.EnumTypeInventorPart == file.Type && file.IsSubstitute))
                    fileClass = ACSDK.FileClassification.DesignSubstitute;
                else if ((SourceFile.DocumentType.EnumTypeInventorPart == file.Type && SourceFile.FactoryType.PartFactoryObject == file.FileFactoryType)
                    || (SourceFile.DocumentType.EnumTypeInventorAssembly == file.Type && SourceFile.FactoryType.AssemblyFactoryObject == file.FileFactoryType))
                    fileClass = ACSDK.FileClassification.ConfigurationFactory;
                else if ((SourceFile.DocumentType.EnumTypeInventorPart == file.Type && SourceFile.FactoryType.PartMemeberObject == file.FileFactoryType)
                    || (SourceFile.DocumentType.EnumTypeInventorAssembly == file.Type && SourceFile.FactoryType.AssemblyMemberObject == file.FileFactoryType))
                    fileClass = ACSDK.FileClassification.ConfigurationMember;
                try
                {
                    string comment = GeneralUtils.ResourceUtil.GetString("IDS_AUTOLOADERTOVAULT");
                    bool createDwf = file.Type == SourceFile.DocumentType.EnumTypeDWFATTACHMENT;
                    ACSDK.BOM bom = LoadEngines.Instance.GetBOM(file);
                    vaultedFile = SvrFile.AddFile(parentFolder.Id, file.FullPath, comment, fileAssociations, bom, createDwf, fileClass);
                }
                catch (Exception e)
                {
                    if (e is ACSDK.VaultServiceErrorException &&
                            Autodesk.DataManagement.Client.Framework.Library.ExceptionParser.GetErrorCode(e) == "1008")
                    {
                        CheckConflict(file);
                        DoCallBack(file);
                        return file.FileUploadResult == FileUploadResult.FileIdentical;
                    }
                    else
                    {
                        SetUploadResultAndStatus(file, FileUploadResult.ServerError);
                        BApp.BApplication.Instance.LogFile.Log("upload error:", e);
                        DoCallBack(file);
                        return false;
                    }
                }

                if (null != vaultedFile)
                {
                    file.Id = vaultedFile.Id;
                    SetUploadResultAndStatus(file, FileUploadResult.UploadSuccessful);

                    //---Submit publish dwf job
                    var bapp = BApp.BApplication.Instance;
                    if (bapp.IsCreateDWFAttachmentEnabled && bapp.IsUsingJobServerPublishDwf)
                    {
                        if (file.SupportDWFPublish)
                        {
                            var publishJobResult = new JobSubmitResult();
                            try
                            {
                                ACSDK.Job addedJob = CyleRiaervicesGateway.AddJob(vaultedFile.Id, vaultedFile.Name);
                                publishJobResult.Job = addedJob;
                            }
                            catch (Exception e)
                            {
                                publishJobResult.Error = e;
                            }
                            finally
                            {
                                UploadProgressControl.DwfPublishJobMap.Add(file.FullPath, publishJobResult);
                            }
                        }
                    }

                    DoCallBack(file);
                }
            }
            return true;
        }

        /// <summary>
        /// Check Vault file conflict with local file.
        /// </summary>
        /// <param name="sourceFile">Source file</param>
#if XDEBUG
        [System.Diagnostics.DebuggerNonUserCode()]
#endif
        private void CheckConflict(SourceFile sourceFile)
        {
            string[] paths = { sourceFile.VaultMappingPath };
            try
            {
                ACSDK.File[] files = VaultDocServicesGateWay.FindLatestFilesByPaths(paths);
                sourceFile.Id = files[0].Id;
                bool result = false;
                if (sourceFile.Type == BulkUpload.Model.SourceFile.DocumentType.EnumTypeInventorAssembly
                    || sourceFile.Type == BulkUpload.Model.SourceFile.DocumentType.EnumTypeInventorDrawing
                    || sourceFile.Type == BulkUpload.Model.SourceFile.DocumentType.EnumTypeInventorPart
                    || sourceFile.Type == BulkUpload.Model.SourceFile.DocumentType.EnumTypeInventorPresentation)
                {
                    Inventor.ApprenticeServerDocument apprenticeFile = null;
                    try
                    {
                        string localDir = BApp.BApplication.TempPath + "TempDownload";
                        DirectoryInfo dirInfo = new DirectoryInfo(localDir);
                        if (!dirInfo.Exists)
                            dirInfo.Create();
                        string downloadFilePath = sourceFile.VaultMappingPath.Replace("$", localDir);
                        downloadFilePath = downloadFilePath.Replace("/", "\\");
                        SvrFile.DownloadFile(files[0].Id, downloadFilePath);
                        if (null == m_objApprentice)
                        {
                            m_objApprentice = new Inventor.ApprenticeServerComponentClass();
                        }

                        apprenticeFile = m_objApprentice.Open(downloadFilePath);
                        string revisionId, lastSavedLocation;
                        object indices, oldPaths, currentPaths;
                        apprenticeFile._GetReferenceInfo(out revisionId, out lastSavedLocation, out indices, out oldPaths, out currentPaths);
                        result = (revisionId == sourceFile.RevisionId && apprenticeFile.InternalName == sourceFile.InternalName) ? true : false;
                    }
                    catch (Exception exception)
                    {
                        BApp.BApplication.Instance.LogFile.Log(exception);
                    }
                    finally
                    {
                        if (apprenticeFile != null)
                            ReleaseComObject(apprenticeFile);
                    }
                }
                else
                {
                    if (files[0].Cksum == Connectivity.Common.FileSystemRequest.CalcChecksum(sourceFile.FullPath))
                        result = true;
                    else
                        result = false;
                }

                if (result)
                {
                    SetUploadResultAndStatus(sourceFile, FileUploadResult.FileIdentical);
                }
                else
                {
                    SetUploadResultAndStatus(sourceFile, FileUploadResult.VaultVersionConflict);
                }
            }
            catch (Exception)
            {
                SetUploadResultAndStatus(sourceFile, FileUploadResult.UnknownResult);
            }
        }

        /// <summary>
        /// do callback
        /// </summary>
        /// <param name="sourceFile">file</param>
        /// <param name="isUpdate">is the calling for update</param>
#if XDEBUG
        [System.Diagnostics.DebuggerNonUserCode()]
#endif
        private void DoCallBack(SourceFile sourceFile, bool isUpdate = false)
        {
            if (SourceFile.DocumentType.EnumTypeDWFATTACHMENT == sourceFile.Type)
                return;
            BApp.BApplication.Instance.DataCenter.ProgressCallback.DoCallback(sourceFile, sourceFile.FileUploadResult, 1);
            //---add the call back interface to update the list and item status.
            if (!isUpdate && m_allUploadedFilePaths.Contains(sourceFile.FullPath.ToLower()))
                return;//---if file already is in list of all uploaded file paths then dont add it and return
            if (sourceFile.IsUploaded)
                m_allUploadedFilePaths.Add(sourceFile.FullPath.ToLower());
            // ignore the intermediate status call back, because circular file upload, there are 2 check-ins,
            // the first one is showing up circular ref. error, because the file checked in is a very simple version.
            if (!isUpdate)
            {
                if (m_circularFilesToUpdate.ContainsKey(sourceFile))
                {
                    if (sourceFile.FileUploadResult == FileUploadResult.UploadSuccessful ||
                       sourceFile.FileUploadResult == FileUploadResult.InProgress)
                        return;
                }
            }

            if (sourceFile.FileUploadResult == FileUploadResult.InProgress)
            {
                ++m_uploadingFileNumber;
            }

            if (null != OnComponentResponded)
            {
                UploadFileInfo info = new UploadFileInfo()
                {
                    FileName = sourceFile.Name,
                    UploadLocation = sourceFile.VaultMappingPath,
                    Result = sourceFile.FileUploadResult,
                    FullPath = sourceFile.FullPath
                };
                OnComponentResponded(this, info);
            }
        }

        /// <summary>
        /// Get Vault file association
        /// </summary>
        /// <param name="parentFile">Source file parent</param>
        /// <param name="files">Files</param>
        /// <param name="virtualFolderFullPath">Virtual floder path</param>
        /// <returns>Collection of vault file association</returns>
#if XDEBUG
        [System.Diagnostics.DebuggerNonUserCode()]
#endif
        private ICollection<ACSDK.FileAssocParam> CreateVaultFileAssociates(SourceFile parentFile, IEnumerable<SourceFile> files, string virtualFolderFullPath)
        {
            List<ACSDK.FileAssocParam> fileAssociations = new List<ACSDK.FileAssocParam>();
            if (files != null)
            {
                string source = string.Empty;

                var depData = BApp.BApplication.Instance.DataCenter.GetDependencyData(parentFile);
                foreach (var file in files)
                {
                    if (this.m_pendingFiles.Contains(file.FullPath))
                    {
                        continue;
                    }

                    ACSDK.FileAssocParam fileAssociation = new ACSDK.FileAssocParam();
                    fileAssociation.CldFileId = file.Id;
                    depData.GetRefIdByChildPath(file.FullPath, out string refId);
                    fileAssociation.RefId = refId == null ? string.Empty : refId;
                    fileAssociation.ExpectedVaultPath = file.VaultMappingPath;

                    if (parentFile.Type == BulkUpload.Model.SourceFile.DocumentType.EnumTypeEverestDwg
                        || parentFile.Type == BulkUpload.Model.SourceFile.DocumentType.EnumTypeNormalDwg
                        || parentFile.Type == BulkUpload.Model.SourceFile.DocumentType.EnumTypeACADDWS
                        || parentFile.Type == BulkUpload.Model.SourceFile.DocumentType.EnumTypeACADDWT
                        || parentFile.Type == BulkUpload.Model.SourceFile.DocumentType.EnumTypeACADDXF
                        || parentFile.Type == BulkUpload.Model.SourceFile.DocumentType.EnumTypeACADDGN)
                    {
                        if (SourceFile.DocumentType.EnumTypeDWFATTACHMENT != file.Type)
                        {
                            fileAssociation.Typ = ACSDK.AssociationType.Dependency;
                            if (parentFile.IsInventorFile)
                            {
                                fileAssociation.Source = "INVENTOR";
                            }
                            else
                            {
                                fileAssociation.Source = "AutoCAD";
                                fileAssociation.ExpectedVaultPath = string.Empty;
                            }
                            fileAssociations.Add(fileAssociation);
                            continue;
                        }
                    }
                    if (SourceFile.DocumentType.EnumTypeDWFATTACHMENT == file.Type)
                    {
                        fileAssociation.Typ = ACSDK.AssociationType.Attachment;
                        fileAssociation.Source = source;
                    }
                    else
                    {
                        fileAssociation.Typ = ACSDK.AssociationType.Dependency;
                        fileAssociation.Source = "INVENTOR";
                    }

                    fileAssociations.Add(fileAssociation);
                }
            }
            return fileAssociations;
        }

        /// <summary>
        /// Update an existing vault file.
        /// </summary>
        /// <param name="file">Source file</param>
        /// <param name="childrenFiles">Children files</param>
        /// <returns>Perform successfully</returns>
#if XDEBUG
        [System.Diagnostics.DebuggerNonUserCode()]
#endif
        private bool UpdateExistingVaultFile(SourceFile file, IEnumerable<SourceFile> childrenFiles)
        {
            bool result = false;

            SetUploadResultAndStatus(file, FileUploadResult.InProgress);
            //---do the call back to indicate that the progress control start to upload file
            DoCallBack(file, true);

            //---update file asscociation
            try
            {
                SvrFile vaultFile = SvrFile.FindLatestFilesByPaths(new string[] { file.VaultMappingPath })[0];
                if (vaultFile.Id == -1)
                {
                    DoCallBackAndSetUpdateStatus(file, FileUploadResult.ServerError, true);
                    return result;
                }

                var parentVaultPath = file.VaultMappingPath.Substring(0, file.VaultMappingPath.LastIndexOf("/"));

                //---checkout the file from vault
                if (!vaultFile.CheckedOut)
                {
                    var folder = SvrFolder.GetFolderByPath(parentVaultPath);
                    if (folder.Id == -1)
                    {
                        DoCallBackAndSetUpdateStatus(file, FileUploadResult.ServerError, true);
                        return result;
                    }
                    vaultFile = SvrFile.CheckoutFile(folder.Id, vaultFile.MasterId, System.Environment.MachineName,
                            System.IO.Path.GetDirectoryName(file.FullPath), string.Empty, false);
                }

                //---checkin the file to vault.
                if (vaultFile.CheckedOut)
                {
                    ACSDK.FileAssocParam[] fileAssociations = null;
                    if (childrenFiles != null)
                    {
                        var fileAssociationsList = CreateVaultFileAssociates(file, childrenFiles, parentVaultPath);
                        fileAssociations = new ACSDK.FileAssocParam[fileAssociationsList.Count];
                        fileAssociationsList.CopyTo(fileAssociations, 0);
                    }

                    //NOTE: getting the BOM info during checkin to track the master-member relationship, impacting the performance
                    ACSDK.BOM bom = LoadEngines.Instance.GetBOM(file);
                    string comment = GeneralUtils.ResourceUtil.GetString("IDS_AUTOLOADERTOVAULT");

                    vaultFile = SvrFile.CheckinFile(vaultFile.MasterId, comment, false, file.FullPath, fileAssociations, bom, vaultFile.Name, false);
                    result = !vaultFile.CheckedOut;
                }
            }
            catch (System.Exception e)
            {
                BApp.BApplication.Instance.LogFile.Log("Update error:", e);
                DoCallBackAndSetUpdateStatus(file, FileUploadResult.ServerError, true);
                return false;
            }
            DoCallBackAndSetUpdateStatus(file, FileUploadResult.CircuralUpdatedSuccessful, true);
            return result;
        }

        /// <summary>
        /// Do call back and update status
        /// </summary>
        /// <param name="file">Source file</param>
        /// <param name="updateStatus">Update status</param>
        /// <param name="isUpdate">is the calling for update.</param>
#if XDEBUG
        [System.Diagnostics.DebuggerNonUserCode()]
#endif
        private void DoCallBackAndSetUpdateStatus(SourceFile file, FileUploadResult updateStatus, bool isUpdate = false)
        {
            SetUploadResultAndStatus(file, updateStatus);
            DoCallBack(file, isUpdate);
        }

        /// <summary>
        /// Get the folder.
        /// </summary>
        /// <param name="virtualFolderFullPath">Virtual floder path</param>
        /// <returns>The folder</returns>
#if XDEBUG
        [System.Diagnostics.DebuggerNonUserCode()]
#endif
        private static SvrFolder GetFolder(string virtualFolderFullPath)
        {
            SvrFolder rootFolder = null;
            try
            {
                rootFolder = SvrFolder.GetFolderRoot();
            }
            catch (System.Exception)
            {
                return rootFolder;
            }

            SvrFolder folder = null;
            try
            {
                folder = SvrFolder.GetFolderByPath(virtualFolderFullPath);
            }
            catch
            {
            }
            if (null == folder)
            {
                if (null != rootFolder)
                {
                    folder = rootFolder;
                    var subFolders = virtualFolderFullPath.Split(char.Parse("/"));
                    string path = "$";
                    for (int i = 0; i < subFolders.Length; i++)
                    {
                        if (!string.IsNullOrEmpty(subFolders[i]) && "$" != subFolders[i])
                        {
                            path += "/" + subFolders[i];
                            SvrFolder subFolder = null;
                            try
                            {
                                subFolder = SvrFolder.GetFolderByPath(path);
                            }
                            catch (System.Exception)
                            {
                            }

                            if (null != subFolder)
                            {
                                folder = subFolder;
                            }
                            else
                            {
                                folder = SvrFolder.AddFolder(subFolders[i], folder.Id, IsLib(virtualFolderFullPath));
                            }
                        }
                    }
                }
            }
            return folder;
        }

        private static bool IsLib(string vaultPath)
        {
            bool result = false;
            try
            {
                List<string> foenLibPaths = new List<string>();
                var folders = SvrFolder.GetFoldersByParentId(SvrFolder.GetFolderRoot().Id);
                foreach (var folder in folders)
                {
                    if (folder.IsLib)
                        foenLibPaths.Add(folder.FullName.ToLower());
                }

                string tempVaultPath = vaultPath.ToLower();
                foreach (var libPath in foenLibPaths)
                {
                    if (tempVaultPath.StartsWith(libPath))
                    {
                        result = true;
                        break;
                    }
                }
            }
            catch (Exception exception)
            {
                BApp.BApplication.Instance.LogFile.Log(exception);
            }

            return result;
        }

        /// <summary>
        /// Set the upload result for source file. Error means it is not uploaded, all other states mean it is uploaded.
        /// </summary>
        /// <param name="sourceFile">file</param>
        /// <param name="status">state of uploading file </param>
#if XDEBUG
        [System.Diagnostics.DebuggerNonUserCode()]
#endif
        private static void SetUploadResultAndStatus(SourceFile sourceFile, FileUploadResult status)
        {
            sourceFile.FileUploadResult = status;
            if (status == FileUploadResult.FileNotFoundError
                || status == FileUploadResult.ServerError
                || status == FileUploadResult.ChildCannotCheckIn
                || status == FileUploadResult.VaultVersionConflict
                || status == FileUploadResult.UnknownResult
                || status == FileUploadResult.InProgress)
            {
                sourceFile.IsUploaded = false;
            }
            else
            {
                sourceFile.IsUploaded = true;
            }
        }

        /// <summary>
        /// Add files to collections of files to be updated later ("CircularFilesToUpdate")
        /// Please check the defined structure and the data population in the comment block above
        /// </summary>
        public void StoreFilesWithCircularRefs()
        {
            Dictionary<SourceFile, Dictionary<SourceFile, List<ChildDependency>>> circleFile2ParentDepDic = BApp.BApplication.Instance.DataCenter.BackUpForCircle;
            if (circleFile2ParentDepDic.Count == 0)
                return;

            foreach (var circleFile in circleFile2ParentDepDic.Keys)
            {
                Dictionary<SourceFile, List<ChildDependency>> childDep2ParentDic = circleFile2ParentDepDic[circleFile];
                if (childDep2ParentDic == null)
                    continue;

                //---after first checkin sorting, only those files that are effected by accelerator sorting and have circular dependencies must be rechecked in
                foreach (var parentofChildDep in childDep2ParentDic.Keys)
                {
                    if (parentofChildDep.Extension.ToLower().Equals(".dgn"))
                    {
                        HashSet<ChildDependency> childDeps;
                        if (CircularFilesToUpdate.TryGetValue(parentofChildDep, out childDeps))
                        {
                            childDep2ParentDic[parentofChildDep].ToList()
                                .ForEach(childDep => childDeps.Add(childDep));
                        }
                        else
                        {
                            childDeps = new HashSet<ChildDependency>(childDep2ParentDic[parentofChildDep]);
                            CircularFilesToUpdate.Add(parentofChildDep, childDeps);
                        }

                        //now store the circular files per child
                        foreach (var childofCircleFile in (childDep2ParentDic[parentofChildDep].Select(childDep => childDep.DependentFile).Distinct()))
                        {
                            HashSet<SourceFile> parentOfCircularFiles = null;
                            if (ChildToParentCirculars.TryGetValue(childofCircleFile, out parentOfCircularFiles))
                            {
                                parentOfCircularFiles.Add(parentofChildDep);
                            }
                            else
                            {
                                parentOfCircularFiles = new HashSet<SourceFile>() { parentofChildDep };
                                ChildToParentCirculars.Add(childofCircleFile, parentOfCircularFiles);
                            }

                        }
                    }
                }
            }

        }

        /// <summary>
        /// Update the children for the files with circular references after the first checkin
        /// </summary>
        public void UpdateChildrenForFilesWithCircularRefs()
        {
            foreach (var parentFile in CircularFilesToUpdate.Keys)
            {
                var dependentChildDepData = BApp.BApplication.Instance.DataCenter.GetDependencyData(parentFile);
                CircularFilesToUpdate[parentFile].ToList()
                    .ForEach(childDep => dependentChildDepData.Dependencies.AddDependency(parentFile, childDep));
            }

            // add circular referenced children to their parent list which aren't it's parent
            
            foreach(var circularChild in ChildToParentCirculars.Keys)
            {
                Dictionary<SourceFile, List<SourceFile>> fileToParent = BApp.BApplication.Instance.DataCenter.FileToParentFiles;
                if (fileToParent.TryGetValue(circularChild, out var parents)){
                    ChildToParentCirculars[circularChild].Where(f => !parents.Contains(f)).ToList().ForEach(p => parents.Add(p));
                }
                else
                {
                    parents = new List<SourceFile>(ChildToParentCirculars[circularChild]);
                    fileToParent.Add(circularChild, parents);
                }
            }
        }
    }

}
