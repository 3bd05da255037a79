using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Vault.EdmAddIn.Revit.AddinIOC;

namespace Autodesk.Vault.EdmAddIn.Revit.Biz
{
    /// <summary> The ribbon button that saves the active model to the vault. </summary>
    internal interface ISaveFileButtonBiz : IGenericButtonBiz
    {
    }
}

namespace Autodesk.Vault.EdmAddIn.Revit.Biz.SaveFileBiz
{
    /// <summary>
    /// Builds and refreshes the button that saves the active model to the vault (the SaveFile
    /// command). A model not yet in the vault is added, so the button is enabled whenever a model
    /// is open.
    /// </summary>
    [ActiveClass(typeof(ISaveFileButtonBiz))]
    internal class SaveFileButtonBiz : GenericButtonBiz, ISaveFileButtonBiz
    {
        private const string PUSH_BUTTON_NAME = "SaveFileToVaultPushButton";

        protected override PushButtonData BuildData(Document document, View activeView, out bool isButtonEnabled)
        {
            return BuildDataInternal(document, activeView, Resources.Resources.SaveCurrentFileToVaultRibbonBarText,
                "Autodesk.Vault.EdmAddIn.Revit.Commands.SaveFile", Resources.Resources.SaveToVault_32,
                Resources.Resources.AddCurrentFileLongDescription, out isButtonEnabled);
        }

        protected override string GetPushButtonName()
        {
            return PUSH_BUTTON_NAME;
        }

        protected override string GetPanelName()
        {
            return Resources.Resources.RibbonPanelAccess;
        }

        protected override string ComputeTooltip(Document document, View activeView, out bool isButtonEnabled)
        {
            isButtonEnabled = document != null;
            return Resources.Resources.AddCurrentFileToVaultToolTip;
        }
    }
}
