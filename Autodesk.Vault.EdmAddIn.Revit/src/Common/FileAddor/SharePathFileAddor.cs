using System.Linq;
using Autodesk.DataManagement.Client.Framework.Forms.Currency;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.Revit.DB;
using Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils;
using Autodesk.Vault.EdmAddIn.Revit.Resources;
using Connectivity.Services.Document;

namespace Autodesk.Vault.EdmAddIn.Revit.Common.FileAddor
{
    /// <summary>
    /// A <see cref="IFileAddor" /> implementation to add project files to ADMS.
    /// </summary>
    public class SharePathFileAddor : IFileAddor
    {
        IFileSystem _fileSystem;
        IVaultFolder _vaultFolder;
        IVDF _vdf;
        ILogger _logger;
        IVaultFile _vaultFile;
        IFileAddorManager _addFileAddorManager;
        IRevitDoc _revitDoc;
        IRevitPath _revitPath;
        IRevitDynamo _revitDynamo;
        IFileSendorManager _fileSendorManager;
        IAppPreferences _appPreferences;

        public SharePathFileAddor(IFileAddorManager addFileAddorManager, ILogger logger, IFileSystem fileSystem
            , IVaultFolder vaultFolder, IVDF vdf, IVaultFile vaultFile, IRevitDoc revitDoc, IRevitPath revitPath
            , IRevitDynamo revitDynamo, IFileSendorManager fileSendorManager, IAppPreferences appPreferences)
        {
            _logger = logger;
            _fileSystem = fileSystem;
            _vaultFolder = vaultFolder;
            _vdf = vdf;
            _vaultFile = vaultFile;
            _addFileAddorManager = addFileAddorManager;
            _revitDoc = revitDoc;
            _revitPath = revitPath;
            _revitDynamo = revitDynamo;
            _fileSendorManager = fileSendorManager;
            _appPreferences = appPreferences;
        }

        public int GetAddorPriority()
        {
            return 2;
        }

        public string GetFileAddorName()
        {
            return "SharePathFileAddor";
        }

        /// <summary>
        /// Add current model to vault.
        /// </summary>
        /// <param name="document"></param>
        /// <returns></returns>
        public File AddFile(Document document)
        {
            // Only workshared models have a central model; any other document yields null, so the
            // caller can move on to another addor.
            if (null == document || false == document.IsWorkshared)
                return null;

            var sharedPath = document.GetWorksharingCentralModelPath();
            // The central model path is turned into a user-visible path so it can be matched
            // against a vault folder mapping.
            string localRevitPath = _revitPath.GetVisiblePath(sharedPath);
            string currentFileName = document.PathName;

            // find parent folder in vault by local path.
            var parentFolderForCheckIn = _vaultFolder.GetVaultFolderByLocalFilePath(localRevitPath, true);

            // no share path mapped found.
            if (null == parentFolderForCheckIn)
            {
                // The message names the open document's path, not the central path, because that
                // is the file the user recognises.
                string msg = string.Format(Resources.Resources.AddCurrentFileNoSharePathMapping, currentFileName);

                // Answering No cancels the whole add and returns null. Answering Yes falls back to
                // the default addor, which uses the document's own folder or a folder picker.
                if (System.Windows.Forms.DialogResult.No == _vdf.ShowMessage(msg, Resources.Resources.AddCurrentFileToVaultRibbonBarText, ButtonConfiguration.YesNo))
                    return null;

                // user choose continue, then try saving using default way.
                return _addFileAddorManager.GetDefaultAddor().AddFile(document);
            }

            // From here on, parentFolderForCheckIn is never null.
            _logger.Information("parentFolderForCheckIn = " + parentFolderForCheckIn.FullName);

            // save file from share location to a temp folder, then add temp file to the parent folder we found.using temp folder and file.

            using (TempFolderScope tempFolderScope = new TempFolderScope())
            {
                // The temp copy keeps the central model's file name, so the vault file has the
                // same name as the shared model.
                string fileName = _fileSystem.GetFileName(localRevitPath);
                string tempFilePath = _fileSystem.CombinePath(tempFolderScope.Directory.FullName, fileName);

                // Any stale file with the same name is cleared first so the copy starts from an
                // empty target.
                _fileSystem.DeleteFile(tempFilePath);

                //  current document may be printing, so we copy file from share location to local and send local one to vault.
                _revitDynamo.CopyModel(localRevitPath, tempFilePath, true);

                // send the temp file to vault folder.
                var dependencyList = _revitDoc.GetRevitFileDependency(tempFilePath);

                // The temp copy is sent while the using block is still open; the scope disposes
                // the temp folder only after SendFile returns.
                return _fileSendorManager.SendFile(parentFolderForCheckIn
                    , tempFilePath
                    , dependencyList
                    , _appPreferences.VisualizationAttachmentStatus
                    , Resources.Resources.CheckedOutFromRevitSynchOperation
                    , Resources.Resources.CheckedInFromRevitSynchOperation
                    , null);
            }
        }
        /// <summary>
        /// This Addor can only be used for saving a workshared file.
        /// </summary>
        /// <param name="document"></param>
        /// <returns></returns>
        public bool IsSupport(Document document)
        {
            // this is for new model creatation.
            if (null == document)
                return false;

            // must be work-shared model.
            if (false == document.IsWorkshared)
                return false;

            // This must resolve to the same visible path that AddFile computes, or the two methods
            // would disagree about which models this addor handles.
            string localRevitPath = _revitPath.GetVisiblePath(document.GetWorksharingCentralModelPath());
            // The comparison below ignores case, so paths that differ only in letter case count as
            // the central file itself.
            string curDocPath = document.PathName;

            // current file is the central file , can noet be supported.
            if (0 == string.Compare(localRevitPath, curDocPath, true))
                return false;

            // current file is local copy, local copy can not be saved to share path.
            // so we don't need this addor.
            if (_fileSystem.IsMatchNetWorkMappingFolder(localRevitPath, curDocPath))
                return false;

            // Only a workshared document that is neither the central file nor a mapped local copy
            // reaches this point.
            return true;
        }
    }
}
