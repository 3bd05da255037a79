/*
 * Serves IRevitDynamo by passing Revit model work to the Dynamo server, which the injected service
 * manager supplies again on each call: sheets, link lists, link updates, DWF export and model
 * copy. Server results are turned into the add-in's own RevitSheet and FileReference objects. Link
 * errors reported by the server are logged as warnings rather than thrown. The injected file
 * system and Revit application are used only by CreateVizFile, which checks the file can be
 * exported and then exports it into a temp folder scope.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils.Objects;
using Connectivity.Application.VaultBase;
using DynamoService;
using Autodesk.Vault.EdmAddIn.Revit.AddinIOC;
using DataManagement.Common.Logging;

namespace Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils.Impl {
    [ActiveClass(typeof(IRevitDynamo))]
    public class RevitDynamo : IRevitDynamo {
        private IDynamoServiceManager _dynamoServiceManager;
        private IRevitApplication _revitApplication;
        private IFileSystem _fileSystem;

        #region Constructor

        public RevitDynamo(
            IDynamoServiceManager dynamoServiceManager,
            IFileSystem fileSystem,
            IRevitApplication revitApplication) {
            this._dynamoServiceManager = dynamoServiceManager;
            this._fileSystem = fileSystem;
            this._revitApplication = revitApplication;
        }

        #endregion

        /// <summary>
        /// Sheets are keyed by their element Id. Dictionary.Add throws if the server returns two
        /// sheets with the same Id.
        /// </summary>
        public Dictionary<long, RevitSheet> GetSheets(string revitFilePath) {
            var elements = new Dictionary<long, RevitSheet>();

            var dynSheets = _dynamoServiceManager.GetDynamoServer().GetSheets(revitFilePath);

            foreach (var sheet in dynSheets) {
                elements.Add(sheet.Id, new RevitSheet() {Id = sheet.Id, Name = sheet.Name, SheetNumber = sheet.SheetNumber});
            }

            return elements;
        }

        /// <summary>
        /// Asks the server for the existing links only. Item1 of the returned pair holds the links
        /// and Item2 holds the links that failed to resolve.
        /// </summary>
        public List<FileReference> GetExistingLinks(string revitFilePath) {
            List<FileReference> fileReferences = new List<FileReference>();

            var links = _dynamoServiceManager.GetDynamoServer().GetExistingLinks(revitFilePath);
            var allLinks = links.Item1;
            List<RevitLinkError> linkErrors = links.Item2;

            foreach (var link in allLinks) {
                // The server link's reference type, path type and workshared flag go into the
                // constructor. Id and paths are copied afterwards.
                FileReference tmp = new FileReference(link.ReferenceType, link.PathType, link.IsWorkShared, false);
                tmp.ReferenceId = link.ReferenceId;
                tmp.FilePath = link.FilePath;
                tmp.LinkPath = link.LinkPath;
                fileReferences.Add(tmp);
            }

            // Links that failed to resolve don't fail the call. They are logged and left out of
            // the returned list.
            LogLinkErrors(revitFilePath, linkErrors);

            return fileReferences;
        }

        /// <summary>
        /// Works the same way as GetExistingLinks but calls the server's GetAllLinks.
        /// </summary>
        public List<FileReference> GetAllLinks(string revitFilePath) {
            List<FileReference> fileReferences = new List<FileReference>();

            var links = _dynamoServiceManager.GetDynamoServer().GetAllLinks(revitFilePath);
            var allLinks = links.Item1;
            List<RevitLinkError> linkErrors = links.Item2;

            foreach (var link in allLinks) {
                var tmp = new FileReference(link.ReferenceType, link.PathType, link.IsWorkShared, false);
                tmp.ReferenceId = link.ReferenceId;
                tmp.FilePath = link.FilePath;
                tmp.LinkPath = link.LinkPath;
                fileReferences.Add(tmp);
            }

            LogLinkErrors(revitFilePath, linkErrors);

            return fileReferences;
        }

        /// <summary>
        /// Writes one warning for each failed link. The message names only the file name, and the
        /// properties carry the error code, the link details and the exception.
        /// </summary>
        private void LogLinkErrors(string revitFilePath, List<RevitLinkError> linkErrors) {
            foreach (var linkError in linkErrors) {
                var message =
                    $"Could not resolve link for ReferenceId '{linkError.LinkInfo.ReferenceId}' in file '{System.IO.Path.GetFileName(revitFilePath)}'";

                var properties = new Dictionary<string, object>();
                properties.Add("ErrorCode", linkError.ErrorCode.ToString());
                properties.Add("FilePath", linkError.LinkInfo.FilePath);
                properties.Add("LinkPath", linkError.LinkInfo.LinkPath);
                properties.Add("ReferenceType", linkError.LinkInfo.ReferenceType);
                properties.Add("PathType", linkError.LinkInfo.PathType);
                properties.Add("IsWorkshared", linkError.LinkInfo.IsWorkShared);

                properties.Add("Exception", linkError.Exception);
                global::DataManagement.Common.Logging.Logger.LogWarning(message, properties);
            }
        }

        public bool UpdateLinks(string revitFilePath, List<FileReference> resolvedFileReferences) {
            // Each reference's ResolvedPath is put into the map under its ReferenceId. The
            // server's answer is returned as the result of the update.
            RevitResolveInfo resolveInfo = new RevitResolveInfo();
            foreach (FileReference reference in resolvedFileReferences) {
                RevitResolveInfo.PathAndLinkType pathAndRefType = new RevitResolveInfo.PathAndLinkType();
                pathAndRefType.Path = reference.ResolvedPath;
                resolveInfo.RefMap.Add(reference.ReferenceId, pathAndRefType);
            }

            return _dynamoServiceManager.GetDynamoServer().UpdateLinks(revitFilePath, resolveInfo);
        }

        //
        // return the dwf file path
        //
        public string CreateVizFile(string localRevitFilePath, RevitPublishOption revitPublishOption) {
            // Returns null when the file can't be exported, when the export produced no file, or
            // when the Dynamo service throws its own exception. Other exceptions propagate.
            string dwfFilePath = null;

            if (!_revitApplication.IsExportableRevitFile(localRevitFilePath)) {
                return dwfFilePath;
            }

            string revitFileName = _fileSystem.GetFileName(localRevitFilePath);

            try {
                using (TempFolderScope myTempFolder = new TempFolderScope()) {
                    string folderPath = myTempFolder.Directory.FullName;
                    string dwfFileName = null;

                    // A DwfType of 1 selects ".dwf"; any other value selects ".dwfx". The
                    // extension is appended to the full Revit name, so "model.rvt" becomes
                    // "model.rvt.dwf".
                    if (revitPublishOption.DwfType == 1) {
                        dwfFileName = revitFileName + ".dwf";
                    }
                    else {
                        dwfFileName = revitFileName + ".dwfx";
                    }

                    string exportedFilePath = System.IO.Path.Combine(folderPath, dwfFileName);
                    _dynamoServiceManager.GetDynamoServer()
                        .CreateDWF(localRevitFilePath, exportedFilePath, revitPublishOption);
                    // The export is trusted only if the expected file exists afterwards.
                    if (_fileSystem.FileExists(exportedFilePath)) {
                        dwfFilePath = exportedFilePath;
                    }
                    else {
                        dwfFilePath = null;
                    }
                }
            }
            catch (DynamoService.DynamoServiceException) {
                dwfFilePath = null;
            }

            return dwfFilePath;
        }

        public void CopyModel(string sourceFileLocalPath, string destFileLocalPath, bool overwrite) {
            _dynamoServiceManager.GetDynamoServer().CopyModel(sourceFileLocalPath, destFileLocalPath, overwrite);
        }
    }
}
