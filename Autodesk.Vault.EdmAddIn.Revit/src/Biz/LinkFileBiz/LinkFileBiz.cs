/*
 * Links or imports a server file version into the current model. The retriever downloads the file
 * and its references, and its root entry is handed to the linker. The three collaborators come in
 * through the constructor.
 */
using Autodesk.Vault.EdmAddIn.Revit.AddinIOC;
using Autodesk.Vault.EdmAddIn.Revit.Common;
using Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils;

namespace Autodesk.Vault.EdmAddIn.Revit.Biz.LinkFileBiz
{
    [ActiveClass(typeof(ILinkFileBiz))]
    public class LinkFileBiz : ILinkFileBiz
    {
        #region Private Fields

        private IRetrieveFileBiz _retrieveFileBiz;
        private IFileLinker _fileLinker;
        private IVDF _vdf;
        #endregion

        #region Constructor

        public LinkFileBiz(IRetrieveFileBiz retrieveFileBiz, IFileLinker fileLinker, IVDF vdf)
        {
            _retrieveFileBiz = retrieveFileBiz;
            _fileLinker = fileLinker;
            _vdf = vdf;
        }
        #endregion

        #region Public Method

        /// <summary>
        /// Always retrieves release-biased latest versions. A null root means the retrieve was
        /// cancelled, and in that case nothing is linked.
        /// </summary>
        public void LinkOrImportFile(global::Connectivity.Services.Document.FileVersion linkFileVesion, LinkOption linkOption)
        {
            try
            {
                // The two true arguments ask for release-biased and latest versions, where
                // OpenFileBiz takes both from its OpenOption.
                var rootFileInfo = _retrieveFileBiz.RetrieverVaultFile(linkFileVesion, true, true);
                if (rootFileInfo == null)
                    return;
                _fileLinker.LinkOrImportFile(rootFileInfo, linkOption);
            }
            catch (CommonRevitException ex)
            {
                // Only CommonRevitException is caught, so other exceptions from retrieving or
                // linking reach the caller.
                _vdf.ShowError(ex, string.Empty);
            }
        }
        #endregion
    }
}
