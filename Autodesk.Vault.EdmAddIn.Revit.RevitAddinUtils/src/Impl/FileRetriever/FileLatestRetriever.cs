/*
 * Decides where and whether a dependency of the latest file version is downloaded and resolved.
 * CalculateTargetPathInfo prefers a mapping folder over a working folder and builds the PathInfo
 * that IsDownloadNecessary and IsResolveNecessary later read through a FileRetrieveInfo, so it has
 * to run first. Workshared files are handled apart from the rest: they are never resolved, and in
 * a mapping folder they are never downloaded.
 */
namespace Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils.Impl.FileRetriever
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using Autodesk.Vault.EdmAddIn.Revit.AddinIOC;
    using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils;
    using global::Connectivity.Services.Document;
    using Objects;

    #endregion

    #region Implementation

    [ActiveClass(typeof(IFileRetriever))]
    class FileLatestRetriever : IFileRetriever
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="vaultMapping"></param>
        /// <param name="vaultFile"></param>
        /// <param name="revitDoc"></param>
        public FileLatestRetriever(IVaultMapping vaultMapping,
                                    IVaultFile vaultFile,
                                    IRevitDoc revitDoc)
        {
            _vaultMapping = vaultMapping;
            _vaultFile = vaultFile;
            _revitDoc = revitDoc;

        }

        #region Public methods of implementation

        public bool IsLatest
        {
            // Always true, which marks this as the retriever for latest versions.
            get { return true; }
        }

        public FileRetrieveInfo.PathInfo CalculateTargetPathInfo(FileVersion.Dependency fileDepItem,
                                                 string vaultPath,
                                                 List<KeyValuePair<string, string>> mf2VPMapings,
                                                 List<KeyValuePair<string, string>> wf2VPMappings)

        {

            // The target counts as a mapping folder until the lookup below comes back null or
            // empty.
            var isMappingFolder = true;

            string targetPath = _vaultMapping.GetMappingFolderByVaultPath(vaultPath, mf2VPMapings);

            // For example, if no mapping-folder entry matches vaultPath and the lookup yields an
            // empty string, the path is taken from the working-folder mappings instead.
            // IsMappingFolder then becomes false, which later turns off the workshared download
            // check.
            if (String.IsNullOrEmpty(targetPath))
            {
                isMappingFolder = false;
                targetPath = _vaultMapping.GetWorkingFolderByVaultPath(vaultPath, wf2VPMappings);
            }

            var pathInfo =new FileRetrieveInfo.PathInfo(targetPath, isMappingFolder)
            {
                IsOpened = _revitDoc.IsFileOpeningInRevit(targetPath),
                IsWorkshared = _revitDoc.IsWorksharedFile(targetPath),
                IsRevitServerPath = _revitDoc.IsRevitServerPath(targetPath),
                IsAccessible = _revitDoc.IsFileAccessible(targetPath)
            };

            // Revit Server paths get no local-file state here, so their LocaLFileState keeps
            // whatever value PathInfo starts with.
            if (!pathInfo.IsRevitServerPath)
            {
                pathInfo.LocaLFileState = _vaultFile.GetVaultToLocalFileState(fileDepItem.Child, targetPath);
            }

            return pathInfo;
        }

        public bool IsDownloadNecessary(FileRetrieveInfo fileItem)
        {
            if (!fileItem.TargetPathInfo.IsDownloadPermit)
            {
                return false;
            }
                
            // A workshared file in a mapping folder is never downloaded, even when its local state
            // would allow it. In a working folder, the switch below decides.
            if (fileItem.TargetPathInfo.IsMappingFolder)
            {
                if (fileItem.TargetPathInfo.IsWorkshared)
                    return false;
            }
                
            // Only HasChanged returns false. Every other state, Unknown and any unlisted value
            // included, returns true.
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

        public bool IsResolveNecessary(FileRetrieveInfo fileItem)
        {
            // Workshared targets skip resolution whatever their folder type, and every other
            // target is resolved.
            if (fileItem.TargetPathInfo.IsWorkshared)
            {
                return false;
            }

            return true;
        }
        #endregion Public methods of implementation

        #region Private member variables

        private IVaultMapping _vaultMapping;
        private IVaultFile _vaultFile;
        private IRevitDoc _revitDoc;

        #endregion member variables


    }
    #endregion
}
