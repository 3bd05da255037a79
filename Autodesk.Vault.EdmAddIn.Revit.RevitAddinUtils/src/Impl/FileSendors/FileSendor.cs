/*
 * Uploads a local Revit-related file into a vault folder with its dependencies, then asks for a
 * visualization of it. Send merges the context's filtered and original dependencies, adds an RFA
 * configuration dependency for family files, and swaps an RVT that has dependencies for a
 * temporary copy with resolved transmission data. It then adds the file through IVaultFile and
 * hands the result to IVisualManager. NeedToSend, Send and CheckForCancelOperation are virtual and
 * the services are protected, so a subclass such as UpdatedFileSendor can gate or extend the
 * upload.
 */
namespace Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils.Impl.FileSendors
{
    #region Using Directives

    using global::Connectivity.Services.Document;
    using Autodesk.Vault.EdmAddIn.Revit.AddinIOC;
    using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils;
    using System.Collections.Generic;
    using System;

    #endregion


    #region Implementation
    [ActiveClass(typeof(IFileSendor))]
    public class FileSendor : IFileSendor
    {

        #region constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="vaultFolder"></param>
        /// <param name="vaultDependency"></param>
        /// <param name="vaultPath"></param>
        /// <param name="revitApplication"></param>
        /// <param name="fileSystem"></param>
        /// <param name="vaultFile"></param>
        /// <param name="revitDynamo"></param>
        /// <param name="jobProcessor"></param>
        /// <param name="vaultOption"></param>
        /// <param name="revitDoc"></param>
        /// <param name="visualManager"></param>

        public FileSendor(IVaultFolder vaultFolder,
            IVaultDependency vaultDependency,
            IVaultPath vaultPath,
            IRevitApplication revitApplication,
            IFileSystem fileSystem,
            IVaultFile vaultFile,
            IRevitDynamo revitDynamo,
            IJobProcessor jobProcessor,
            IVaultOption vaultOption,
            IRevitDoc revitDoc,
            IVisualManager visualManager)
        {

            _vaultFolder = vaultFolder;
            _vaultDependency = vaultDependency;
            _vaultPath = vaultPath;
            _revitApplication = revitApplication;
            _fileSystem = fileSystem;
            _vaultFile = vaultFile;
            _revitDynamo = revitDynamo;
            _jobProcessor = jobProcessor;
            _vaultOption = vaultOption;
            _revitDoc = revitDoc;
            _visualManager = visualManager;
        }
        #endregion constructor

        #region Public methods of implementation

        /// <summary>
        /// Send file
        /// </summary>
        /// <param name="fileSendorContext"></param>
        /// <param name="dwfGenerateOption"></param>
        /// <param name="checkOutComments"></param>
        /// <param name="checkInComments"></param>
        /// <returns></returns>
        public virtual File Send(FileSendorContext fileSendorContext, DwfGenerateOption dwfGenerateOption, string checkOutComments, string checkInComments)
        {

            // Stays null only if AddFile returns null, and it is still passed to VisualizeFile,
            // which returns false for a null file.
            File file = null;

            // Cancellation is polled once, before any work. A null callback means the send cannot
            // be cancelled, and a true result throws instead of returning.
            if (_isCancelled != null &&
               _isCancelled.Invoke() == true)
            {
                throw new FileSendorCancelException();
            }

            var folder = fileSendorContext.VaultFolder;
            var localFilePath = fileSendorContext.LocalFilePath;

            // The list is a new copy, so appending the originals and any RFA config entry leaves
            // fileSendorContext.Dependencies unchanged. For example, two filtered dependencies
            // plus one original give a list of three.
            var filteredAndOriginalDependencies = new List<FileVersion.Dependency>(fileSendorContext.Dependencies);
            filteredAndOriginalDependencies.AddRange(fileSendorContext.OrignalDependencies);


            //check to see if we need to add rfa_config as dependency
            if (_revitApplication.IsRFAFile(localFilePath))
            {
                _vaultDependency.AddRFAConfigDependency(filteredAndOriginalDependencies, folder, localFilePath);
            }

            using (new TempFolderScope())
            {
                // Only RVT files with at least one dependency are rewritten. The RVT's own vault
                // path, built from the target folder name and the local file name, is passed along
                // with the merged dependencies.
                if (filteredAndOriginalDependencies.Count > 0 && _revitApplication.IsRVTFile(localFilePath))
                {
                    string tempDirPath = null;
                    string rvtVaultPath = _vaultPath.GetVaultPath(folder.FullName, _fileSystem.GetFileName(localFilePath));

                    tempDirPath = _revitDoc.CreateTempFileWithResolvedTransmissionData(localFilePath, rvtVaultPath, filteredAndOriginalDependencies.ToArray());

                    // If no temporary copy is produced, the original local file is uploaded
                    // unchanged.
                    if (string.IsNullOrEmpty(tempDirPath) == false)
                    {
                        localFilePath = tempDirPath;
                    }
                }

                // Uploads whichever path was chosen above, with the full merged dependency array
                // and classification None.
                file = _vaultFile.AddFile(folder,
                                localFilePath,
                                checkOutComments,
                                checkInComments,
                                filteredAndOriginalDependencies.ToArray(),
                                null,
                                Autodesk.Connectivity.WebServices.FileClassification.None,
                                false,
                                true);
            }

            // Visualization is requested as for a root source file with CreateVisualFileForAll
            // off, so VisualManager applies only the DWF option and its own file-type checks. Its
            // boolean result is ignored, and the uploaded file is returned either way.
            var vizOption = new VizOptions() { CreateVisualFileForAll = false, DwfOption = dwfGenerateOption };
            _visualManager.VisualizeFile(folder, file, localFilePath, vizOption, checkInComments, checkInComments, true);

            return file;
        }



        /// <summary>
        /// Need to send
        /// </summary>
        /// <param name="fileSendorContext"></param>
        /// <param name="dwfGenerateOption"></param>
        /// <returns></returns>
        public virtual bool NeedToSend(FileSendorContext fileSendorContext, DwfGenerateOption dwfGenerateOption)
        {
            // The base class always sends, and overrides can return false to skip the upload.
            return true;
        }


        /// <summary>
        /// Check for cancel operation
        /// </summary>
        public virtual Func<bool> CheckForCancelOperation
        {
            // A null value turns off the cancellation check in Send.
            get { return _isCancelled; }
            set { _isCancelled = value; }
        }

        #endregion


        #region Protected methods member variables

        /// <summary>
        /// Protected so that derived senders can query dependencies, checksums and file types
        /// through the same services.
        /// </summary>
        protected IVaultFolder _vaultFolder;
        protected IVaultDependency _vaultDependency;
        protected IVaultPath _vaultPath;
        protected IRevitApplication _revitApplication;
        protected IFileSystem _fileSystem;
        protected IVaultFile _vaultFile;
        protected IRevitDynamo _revitDynamo;
        protected IRevitDoc _revitDoc;
        protected IVaultOption _vaultOption;
        protected IJobProcessor _jobProcessor;
        protected IVisualManager _visualManager;

        /// <summary>
        /// Is cancelled
        /// </summary>
        protected Func<bool> _isCancelled;

        #endregion

        #region constants

        private const string REVITVIZLINKTYPE = "Revit";

        #endregion constants

    }
    #endregion Implementation
}
