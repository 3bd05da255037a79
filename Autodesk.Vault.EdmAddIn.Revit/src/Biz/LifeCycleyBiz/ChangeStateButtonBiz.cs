/*
 * Defines the ribbon button for the Change State command by overriding the GenericButtonBiz hooks.
 * LifecycleBiz.UpdateLifecycleButtons refreshes it together with the other lifecycle buttons for
 * the given document and view. The tooltip appends the file's current lifecycle state name, taken
 * from the vault status, to the shared lifecycle tooltip.
 */
using System;
using Autodesk.Revit.UI;
using Autodesk.Vault.EdmAddIn.Revit.AddinIOC;
using Autodesk.Vault.EdmAddIn.Revit.Resources;
using Autodesk.Revit.DB;


namespace Autodesk.Vault.EdmAddIn.Revit.Biz.LifecycleyBiz
{
    [ActiveClass(typeof(IChangeStateButtonBiz))]
    internal class ChangeStateButtonBiz : GenericButtonBiz, IChangeStateButtonBiz
    {
        /// <summary>
        /// This is the button's identifier within the Lifecycle panel and must stay distinct from
        /// the Change Revision and Change Category button names.
        /// </summary>
        private const string PUSH_BUTTON_NAME = "ChangeStatePushButton";

        protected override PushButtonData BuildData(Document document, View activeView, out bool isButtonEnabled)
        {
            // The string names the command class the button runs, and isButtonEnabled is passed
            // through from BuildDataInternal.
            return BuildDataInternal(document,activeView, Resources.Resources.ChangeStateRibbonBarText,
                "Autodesk.Vault.EdmAddIn.Revit.Commands.ChangeState", Resources.Resources.ChangeState_32,
                Resources.Resources.ChangeStateLongDescription,out isButtonEnabled);
        }

        protected override string GetPushButtonName()
        {
            return PUSH_BUTTON_NAME;
        }

        protected override string GetPanelName()
        {
            return Resources.Resources.RibbonPanelLifecycle;
        }

        protected override string ComputeTooltip(Document document, View activeView, out bool isButtonEnabled)
        {
            return ComputeLCTooltipBase(document, activeView, Resources.Resources.ChangeStateToolTip, out isButtonEnabled);
        }

        protected override string ComputeSpecificLCTooltip(ModelLifecycleVaultStatus vs)
        {
            string specificTooltip = string.Empty;

            // State is empty when the vault file has no LifecycleInfo or is not in the vault, and
            // no extra text is then shown. A state such as Released fills the format resource.
            if (!String.IsNullOrEmpty(vs.State))
            {
                specificTooltip = string.Format(Resources.Resources.ChangeStateTooltipFileInVault, vs.State);
            }

            return specificTooltip;
        }
    }
}
