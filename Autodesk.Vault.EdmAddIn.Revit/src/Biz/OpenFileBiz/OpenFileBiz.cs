/*
 * Opens a Vault file version in Revit and may check it out afterwards. The retrieve step downloads
 * and prepares the root file and its related files, and returns null when the user cancels. The
 * opener then opens the root file. When the open succeeds with the latest version and the default
 * action, the document-changed helper checks the file out, with several exclusions. A
 * CommonRevitException from any step is reported as an error instead of being thrown.
 */
using Autodesk.Vault.EdmAddIn.Revit.AddinIOC;
using Autodesk.Vault.EdmAddIn.Revit.Common;
using Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils;

namespace Autodesk.Vault.EdmAddIn.Revit.Biz.OpenFileBiz
{
    [ActiveClass(typeof(IOpenFileBiz))]
    public class OpenFileBiz:IOpenFileBiz
    {
        #region Private Fields

        private IDocumentChangedHelper _documentChangedHelper;
        private IRetrieveFileBiz _retrieveFileBiz;
        private IFileOpener _fileOpener;
        private IVDF _vdf;
        private IRevitApplication _revitApp;
        #endregion

        #region Constructor

        public OpenFileBiz(IRetrieveFileBiz retrieveFileBiz,IFileOpener fileOpener,IVDF vdf, 
            IDocumentChangedHelper documentChangedHelper, IRevitApplication revitApp)
        {
            _retrieveFileBiz = retrieveFileBiz;
            _fileOpener = fileOpener;
            _vdf = vdf;
            _documentChangedHelper = documentChangedHelper;
            _revitApp = revitApp;
        }
        #endregion
        #region Public Method

        public void OpenFile(global::Connectivity.Services.Document.FileVersion fileVersion, OpenOption openOption)
        {
            try
            {
                // A null result means the retrieve was stopped, for example because the user
                // declined a prompt, so nothing is opened.
                var rootFileInfo = _retrieveFileBiz.RetrieverVaultFile(fileVersion, openOption.ReleaseBiased, openOption.IsLatest);
                if (rootFileInfo == null)
                    return;
                // Element auto-join stays on for every open action except NoAutoJoinElements.
                rootFileInfo.IsAutoJoinElements = openOption.OpenAction != OpenActions.NoAutoJoinElements;
                var isOpknFile = _fileOpener.OpenFile(rootFileInfo);

                if (!isOpknFile)
                    return;
                // Check-out is tried only for the latest version opened with the default action,
                // on a target that is not workshared and that the helper says can be checked out
                // at its local path.
                if (openOption.IsLatest && openOption.OpenAction == OpenActions.Default && !rootFileInfo.TargetPathInfo.IsWorkshared && _documentChangedHelper.CanCheckOutFile(rootFileInfo.FileVersion.File, false, rootFileInfo.TargetPathInfo.PhysicalPath))
                {
                    // Names ending in ".adsk" in any letter case, and names the Revit application
                    // reports as IFC, are opened but never checked out here.
                    if (fileVersion.EntityName.ToLower().EndsWith(".adsk"))
                        return;
                    if (_revitApp.IsIFCFile(fileVersion.EntityName))
                        return;
                    _documentChangedHelper.CheckOutFile(rootFileInfo.FileVersion.File, rootFileInfo.TargetPathInfo.PhysicalPath);
                }
            }
            catch(CommonRevitException ex)
            {
                // Only CommonRevitException is caught here and shown with an empty second
                // argument, so other exceptions reach the caller.
                _vdf.ShowError(ex, string.Empty);
            }
        }
        #endregion
    }
}
