using Autodesk.Revit.UI;
using Autodesk.Vault.EdmAddIn.Revit.AddinIOC;
using Autodesk.Vault.EdmAddIn.Revit.Common;
using Connectivity.Services.Document;

namespace Autodesk.Vault.EdmAddIn.Revit.Biz.SaveFileBiz
{
    /// <summary>
    /// Saves the active model to the vault through the common save handler; the model is checked
    /// in (a non-workshared model is not kept checked out).
    /// </summary>
    [ActiveClass(typeof(ISaveFileBiz))]
    public class SaveFileBiz : ISaveFileBiz
    {
        private readonly ICommonFileSaveHelper _commonFileSaveHelper;

        public SaveFileBiz(ICommonFileSaveHelper commonFileSaveHelper)
        {
            _commonFileSaveHelper = commonFileSaveHelper;
        }

        public File SaveFile(UIDocument uiDocument)
        {
            return _commonFileSaveHelper.SaveFileToVault(uiDocument, false);
        }
    }
}
