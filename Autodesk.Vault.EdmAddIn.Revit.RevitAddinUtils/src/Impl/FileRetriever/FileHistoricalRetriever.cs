/*
 * Decides where and whether a dependency of a historical (non-latest) file version is downloaded.
 * CalculateTargetPathInfo resolves the target path and records what the vault and Revit report
 * about it. IsDownloadNecessary and IsResolveNecessary then read that PathInfo back through a
 * FileRetrieveInfo, so path calculation has to run first. The class holds no state beyond the
 * three services passed to its constructor.
 */
namespace Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils.Impl.FileRetriever
{
    #region Using Directives

    using global::Connectivity.Services.Document;
    using Autodesk.Vault.EdmAddIn.Revit.AddinIOC;
    using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils;
    using Objects;
    using System.Collections.Generic;

    #endregion

    #region Implementation

    [ActiveClass(typeof(IFileRetriever))]
    public class FileHistoricalRetriever : IFileRetriever
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="vaultMapping"></param>
        /// <param name="vaultFile"></param>
        /// <param name="revitDoc"></param>
        public FileHistoricalRetriever(IVaultMapping vaultMapping,
                                        IVaultFile vaultFile,
                                        IRevitDoc revitDoc)
        {
            _vaultMapping = vaultMapping;
            _vaultFile = vaultFile;
            _revitDoc = revitDoc;


        }

        #region Public methods of Implementation

        /// <summary>
        /// Is latest
        /// </summary>
        public bool IsLatest
        {
            // Always false, while FileLatestRetriever returns true, so callers can tell which kind
            // of retriever they hold.
            get { return false; }
        }

        /// <summary>
        /// Calculate target path info
        /// </summary>
        /// <param name="fileDepItem"></param>
        /// <param name="vaultPath"></param>
        /// <param name="mf2VPMapings"></param>
        /// <param name="wf2VPMappings"></param>
        /// <returns></returns>
        public FileRetrieveInfo.PathInfo CalculateTargetPathInfo(FileVersion.Dependency fileDepItem,
                                                 string vaultPath,
                                                 List<KeyValuePair<string, string>> mf2VPMapings,
                                                 List<KeyValuePair<string, string>> wf2VPMappings)

        {
            // Historical versions never target a mapping folder, so this flag stays false for
            // every path built here.
            var isMappingFolder = false;

            // The path comes from the working-folder mappings alone, and the result goes to every
            // check below without a null or empty test.
            string targetPath = _vaultMapping.GetWorkingFolderByVaultPath(vaultPath, wf2VPMappings);

            // The local-file state is computed for every target, Revit Server paths included,
            // unlike FileLatestRetriever, which skips it for those.
            var fileState = _vaultFile.GetVaultToLocalFileState(fileDepItem.Child, targetPath);

            return new FileRetrieveInfo.PathInfo(targetPath, isMappingFolder)
            {
                IsAccessible = _revitDoc.IsFileAccessible(targetPath),
                IsOpened = _revitDoc.IsFileOpeningInRevit(targetPath),
                IsWorkshared = _revitDoc.IsWorksharedFile(targetPath),
                IsRevitServerPath = _revitDoc.IsRevitServerPath(targetPath),
                LocaLFileState = fileState,

            };



        }

        /// <summary>
        /// Is download necessary
        /// </summary>
        /// <param name="fileItem"></param>
        /// <returns></returns>
        public bool IsDownloadNecessary(FileRetrieveInfo fileItem)
        {
            // Permission is checked first, so a target that may not be downloaded is skipped
            // whatever its local state.
            if (!fileItem.TargetPathInfo.IsDownloadPermit)
            {
                return false;
            }
                
            // HasChanged is the only state that blocks the download, which keeps a locally
            // modified copy. Every other listed state and any unlisted value return true. For
            // example, state Conflict with IsDownloadPermit true gives true.
            switch (fileItem.TargetPathInfo.LocaLFileState)
            {
                case VaultToLocalFileState.NonExist:
                case VaultToLocalFileState.Overwritable:
                    return true;
                case VaultToLocalFileState.Latest:
                    return true;
                case VaultToLocalFileState.HasChanged:
                    return false;

                case VaultToLocalFileState.DoesNotMatch:
                case VaultToLocalFileState.Conflict:
                    return true;
                case VaultToLocalFileState.Unknown:
                    return true;

                default:
                    return true;
            }
        }

        /// <summary>
        /// Is resolve necessary
        /// </summary>
        /// <param name="fileItem"></param>
        /// <returns></returns>
        public bool IsResolveNecessary(FileRetrieveInfo fileItem)
        {
            // Historical dependencies are always resolved, whatever their path info says.
            return true;
        }

        #endregion Public methods of Implementation

        #region private member variables

        private IVaultMapping _vaultMapping;
        private IVaultFile _vaultFile;
        private IRevitDoc _revitDoc;

        #endregion member variables


    }
    #endregion
}
