using System;

namespace Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils.Impl
{
    using DataManagement.Client.Framework.Currency;
    using DynamoService;
    using Revit.AddinIOC;
    using Revit.RevitCommonUtils;
    using global::Connectivity.Services.Document;
    using global::Connectivity.Common;
    using RevitAddinUtils.Objects;
    using Autodesk.Revit.DB;

    /// <summary>
    /// This class is used to add sheets helper.
    /// </summary>
    [ActiveClass(typeof(IAddSheetHelper))]
    public class AddSheetHelper : IAddSheetHelper
    {
        private IRevitDoc _revitDoc;
        private ISheetsAddor _sheetsAddor;
        private IRevitPath _revitPath;
        private IRevitDynamo _revitDynamo;
        private IFileSystem _fileSystem;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="revitDoc">The instance of IRevitDoc interface.</param>
        /// <param name="sheetsAddor">The instance of ISheetsAddor interface.</param>
        /// <param name="revitPath">The instance of IRevitPath interface.</param>
        /// <param name="revitDynamo">The instance of IRevitDynamo interface.</param>
        /// <param name="fileSystem">The instance of IFileSystem interface.</param>
        public AddSheetHelper(IRevitDoc revitDoc, ISheetsAddor sheetsAddor, IRevitPath revitPath, IRevitDynamo revitDynamo, IFileSystem fileSystem)
        {
            _revitDoc = revitDoc;
            _sheetsAddor = sheetsAddor;
            _revitPath = revitPath;
            _revitDynamo = revitDynamo;
            _fileSystem = fileSystem;           
        }

        #region IAddSheetHelper implement
        /// <summary>
        /// Add sheets helper.
        /// </summary>
        /// <param name="revitDoc">the instance of Document class related with Model file which is selected for the Sheets AddIn.</param>
        /// <param name="fileVersion">the object of FileVersion related with Model file which is selected for the Sheets AddIn.</param>
        /// <param name="sheetSetName">the name the SheetSet which to be exported.</param>
        /// <param name="dwfNamePrefix">The prefix for model name.</param>
        /// <param name="sheetInfos">The SelectedSheetInfo array.</param>
        /// <param name="publishOption">The DynamoService.RevitPublishOption needed when calling dynamo export.</param>
        /// <param name="progressReporter">To handle the progress of Sheets import.</param>
        public void AddSheets(Document revitDoc, FileVersion fileVersion, VaultFilePathAbsolute sheetSetName, string dwfNamePrefix, SelectedSheetInfo[] sheetInfos, RevitPublishOption publishOption, ICommonProgressReporter progressReporter)
        {
            try
            {
                // The temporary folder holds any copied central model and is passed to the
                // exporter, so it has to outlive the AddSheets call.
                using (var scope = new TempFolderScope())
                {
                    var filePath = GetFilePathForAddSheets(revitDoc, scope.Directory.FullName);
                    // Sheets are read from the open document, not from any copied model.
                    var revitSheetDict = _revitDoc.GetSheets(revitDoc);

                    _sheetsAddor.AddSheets(fileVersion, sheetSetName, dwfNamePrefix, sheetInfos, publishOption, scope.Directory, filePath, revitSheetDict, progressReporter);
                }
            }
            catch (DynamoServiceException ex)
            {
                // Only Dynamo service failures are wrapped with the common error text; other
                // exceptions pass through unchanged.
                throw new RevitAddinUtilsException(Resource.AddSheet_CommonError, ex);
            }
        }

        #endregion

        #region private members

        private string GetFilePathForAddSheets(Document revitDoc, string targeFolderPath)
        {
            String filePath = revitDoc.PathName;

            // Only a workshared document that is itself a central file gets copied; every other
            // case uses the document's own path.
            if (revitDoc.IsWorkshared && _revitDoc.IsWorksharedCentralFile(filePath))
            {
                var centralModelPath = _revitPath.GetVisiblePath(revitDoc.GetWorksharingCentralModelPath());
                if (_revitDoc.IsRevitServerPath(centralModelPath))
                {
                    // The folder is checked again after it is created; if it still does not exist,
                    // the original path is used.
                    if (!_fileSystem.FolderExists(targeFolderPath))
                    {
                        _fileSystem.CreateFolder(targeFolderPath);
                    }

                    if (!_fileSystem.FolderExists(targeFolderPath))
                    {
                        return filePath;
                    }

                    var tempModelPath = _fileSystem.CombinePath(targeFolderPath, _fileSystem.GetFileName(filePath));
                    // Revit Server centrals are copied into the temp folder; the final argument is
                    // passed as true.
                    _revitDynamo.CopyModel(centralModelPath, tempModelPath, true);

                    // If the copy did not appear, the method falls back to the document path
                    // instead of failing.
                    if (_fileSystem.FileExists(tempModelPath))
                    {
                        return tempModelPath;
                    }
                }
            }

            return filePath;
        }
        #endregion
    }
}
