using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Vault.EdmAddIn.Revit.AddinIOC;
using Autodesk.Vault.EdmAddIn.Revit.Common;
using Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils;
using Autodesk.Vault.EdmAddIn.Revit.Resources;
using Connectivity.Services.Document;
using File = Connectivity.Services.Document.File;

namespace Autodesk.Vault.EdmAddIn.Revit.Biz.AddFileManager
{
    [ActiveClass(typeof(IAddFileBiz))]
    public class AddFileBiz : IAddFileBiz
    {
        private readonly IAddFileHelper _addFileHelper;
        private IVDF _vdf;
        private IUserDialog _userDialog;
        private ILogger _logger;
        private IAppPreferences _appPreferences;
        /// <summary>
        /// Files that carry any of these attributes are filtered out before files are added.
        /// </summary>
        private const FileAttributes SKIP_FILE_ATTRS = FileAttributes.Hidden | FileAttributes.System | FileAttributes.Temporary;
        public AddFileBiz(IAddFileHelper addFileHelper, IVDF vdf, IUserDialog userDialog, ILogger logger, IAppPreferences appPreferences)
        {
            _addFileHelper = addFileHelper;
            _vdf = vdf;
            _userDialog = userDialog;
            _logger = logger;
            _appPreferences = appPreferences;

        }

        public File AddCurrentFile(UIDocument uiDocument)
        {
            if (uiDocument == null || uiDocument.Document == null)
            {
                return null;
            }
            try
            {
                return _addFileHelper.AddRevitDocumentToVault(uiDocument);
            }
            catch (CommonRevitException ex)
            {
                // In case the exception was 1) CommonRevitException and 2) the document 
                // was not opened as a workshared file, we want to stop all the execution and 
                // make sure that no message (like for example the message that reflects the 
                // successful save) are shown to the user.
                if (uiDocument.Document.IsWorkshared == false)
                {
                    // Workshared documents fail silently; either way null is returned, so no
                    // success message follows.
                    _vdf.ShowError(ex, string.Empty);
                }
                return null;
            }
        }

        public File AddCurrentFile(Document document)
        {
            if (document == null)
            {
                return null;
            }
            try
            {
                return _addFileHelper.AddRevitDocumentToVault(document);
            }
            catch (CommonRevitException ex)
            {
                // In case the exception was 1) CommonRevitException and 2) the document 
                // was not opened as a workshared file, we want to stop all the execution and 
                // make sure that no message (like for example the message that reflects the 
                // successful save) are shown to the user.
                if (document.IsWorkshared == false)
                {
                    // Workshared documents fail silently; either way null is returned, so no
                    // success message follows.
                    _vdf.ShowError(ex, string.Empty);
                }
                return null;
            }
        }

        public bool AddFiles()
        {
            bool retVal = false;
            
            // Gets the path of the main Documents section
            var fn = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);

            // Displays a dialog that enables you to open multiple files.
            List<string> filesToAdd = _userDialog.ShowOpenFileDialog(fn, true);

            // Returns if there are no files selected
            if (filesToAdd.Count == 0)
            {
                // An empty selection, such as a cancelled dialog, returns false without touching
                // the vault.
                return retVal;
            }

            // Filter out the files that should not be added to the vault.
            filesToAdd = _addFileHelper.FilterOutFiles(filesToAdd,
                SKIP_FILE_ATTRS,
                this._appPreferences.ExcludeFilesWithExtensions?this._appPreferences.FileExtensionsToExclude:null
                );
                
            // Add the selected files to the vault.
            try
            {
                retVal = _addFileHelper.AddFiles(filesToAdd);
                return retVal;
            }
            catch (System.Exception exc)
            {
                // Errors are logged and shown, then false is returned instead of the exception
                // being thrown.
                this._logger.Error(exc.ToString());
                this._vdf.ShowError(exc, string.Empty);
            }
            return retVal;
        }

        public bool AddFolder()
        {
            bool retVal = false;
            string pathToAdd = string.Empty;

            // Displays a dialog that enables you to select the folders to open (or add to the vault)
            var browse = new FolderBrowserDialog()
            {
                Description = Resources.Resources.AddFolderDescriptionText,
                RootFolder = System.Environment.SpecialFolder.Desktop,
                ShowNewFolderButton = true
            };

            if (DialogResult.OK == browse.ShowDialog())
            {
                pathToAdd = browse.SelectedPath;
            }
  
            // Returns if there are no files selected
            if (string.IsNullOrEmpty(pathToAdd))
            {
                // A cancelled dialog leaves the path empty, and false is returned.
                return retVal;
            }
            
            // Add the selected files to the vault.
            try
            {
                retVal = _addFileHelper.AddFolder(pathToAdd);
                return retVal;
            }
            catch (System.Exception exc)
            {
                this._logger.Error(exc.ToString());
                this._vdf.ShowError(exc, string.Empty);
            }
            return retVal;
        }
    }
}
