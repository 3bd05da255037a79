/*
 * Re-sends a file that already exists in the vault, but only when it can and should be sent. Send
 * requires fileSendorContext.VaultFile to be set. It returns null for a checked-out, cloaked or
 * locked vault file, returns the existing vault file when NeedToSend finds nothing to send, and
 * otherwise defers to the base upload. NeedToSend also copies manually added non-visualization
 * dependencies of the current vault version into OrignalDependencies, which the base Send merges
 * into the upload, so it must run before base.Send.
 */
namespace Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils.Impl.FileSendors
{
    #region Using Directives

    using Autodesk.Vault.EdmAddIn.Revit.AddinIOC;
    using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils;
    using global::Connectivity.Services.Document;

    #endregion


    #region Implementation

    [ActiveClass(typeof(IFileSendor))]
    public class UpdatedFileSendor : FileSendor
    {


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
        public UpdatedFileSendor(IVaultFolder vaultFolder,
           IVaultDependency vaultDependency,
           IVaultPath vaultPath,
           IRevitApplication revitApplication,
           IFileSystem fileSystem,
           IVaultFile vaultFile,
           IRevitDynamo revitDynamo,
           IJobProcessor jobProcessor,
           IVaultOption vaultOption,
           IRevitDoc revitDoc,
           IVisualManager visualManager) : base(vaultFolder,
                                                vaultDependency,
                                                vaultPath,
                                                revitApplication,
                                                fileSystem,
                                                vaultFile,
                                                revitDynamo,
                                                jobProcessor,
                                                vaultOption,
                                                revitDoc,
                                                visualManager)
        {

        }

        #region Public methods overrides
        public override File Send(FileSendorContext fileSendorContext, DwfGenerateOption dwfGenerateOption, string checkOutComments, string checkInComments)
        {
            // Cancellation is checked before any vault query is made, and the base Send checks
            // again before uploading.
            if (_isCancelled != null &&
              _isCancelled.Invoke() == true)
            {
                throw new FileSendorCancelException();
            }


            // Returning null here sets this case apart from the no-change case below, which
            // returns the existing vault file.
            if (fileSendorContext.VaultFile.IsCheckedOutOrCloaked ||
                fileSendorContext.VaultFile.Locked)
            {
                return null;
            }

            // NeedToSend runs before base.Send because it fills OrignalDependencies, which the
            // base merges into the uploaded dependency list.
            if (!NeedToSend(fileSendorContext, dwfGenerateOption))
            {
                return fileSendorContext.VaultFile;
            }
            return base.Send(fileSendorContext, dwfGenerateOption, checkOutComments, checkInComments);

        }

        public override bool NeedToSend(FileSendorContext fileSendorContext, DwfGenerateOption dwfGenerateOption)
        {

            // Dependencies are read from the current vault version with every link type, not from
            // the local file.
            var filteredDependencies = _vaultDependency.GetDependency(fileSendorContext.VaultFile.FileVersion, new VaultDependencyOptions(FileVersion.DependencyRelationEnum.AllLinks));

            bool containManualDependency = false;
            // Only manually added dependencies count. A visualization-class child only sets the
            // flag, while any other class is queued for re-attachment on upload. Each call appends
            // to OrignalDependencies again.
            foreach (var fileDependency in filteredDependencies)
            {
                if (fileDependency.IsManulAdd)
                {
                    if ((Autodesk.Connectivity.WebServices.FileClassification)fileDependency.Child.FileClass == Autodesk.Connectivity.WebServices.FileClassification.DesignVisualization)
                    {
                        // do not track reference revit file manual add dependency.
                        containManualDependency = true;
                    }
                    else
                    {
                        fileSendorContext.OrignalDependencies.Add(fileDependency);

                    }

                }

            }

            // If the file has changed dependency manually and the local file is not RVT/RFA /RTE, then we need send the file back regardless the checksum.
            // If dwfGenerateOption is not None, then we need to generate the viz file locally in this scenario. 
            if (containManualDependency || !_revitApplication.IsExportableRevitFile(fileSendorContext.LocalFilePath) || dwfGenerateOption == DwfGenerateOption.DONTCREATE)
            {
                //check to see if we need to compare the checksum
                long localFileCheckSum = _fileSystem.GetFileCheckSum(fileSendorContext.LocalFilePath);
                // The server checksum comes from the same vault version whose dependencies were
                // read above.
                long serverFileCheckSum = _vaultFile.GetVaultFileVersionChecksum(fileSendorContext.VaultFile.FileVersion);

                // Equal checksums mean the local file matches that version, so nothing is sent and
                // Send returns the existing vault file. For example, a non-exportable attachment
                // with a matching checksum gives false.
                if (localFileCheckSum == serverFileCheckSum)
                {
                    return false;
                }
            }

            // Reached when the checksums differ or the comparison was skipped. An exportable Revit
            // file with no manual visualization link and an option other than DONTCREATE, such as
            // a .rvt with CREATEBYJOB, is always sent.
            return true;
        }

        #endregion Public methods overrides
    }
    #endregion Implementation
}
