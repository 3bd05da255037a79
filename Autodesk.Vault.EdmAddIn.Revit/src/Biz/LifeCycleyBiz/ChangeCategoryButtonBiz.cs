/*
 * Defines the ribbon button for the Change Category command by overriding the GenericButtonBiz
 * hooks. LifecycleBiz.UpdateLifecycleButtons refreshes this button, together with the other
 * lifecycle buttons, by calling UpdateButton with the document and active view. The tooltip
 * combines the shared lifecycle tooltip logic with a line naming the file's current vault
 * category.
 */
using System;
using Autodesk.Revit.UI;
using Autodesk.Vault.EdmAddIn.Revit.AddinIOC;
using Autodesk.Vault.EdmAddIn.Revit.Resources;
using Autodesk.Revit.DB;

namespace Autodesk.Vault.EdmAddIn.Revit.Biz.LifecycleyBiz
{
    [ActiveClass(typeof(IChangeCategoryButtonBiz))]
    internal class ChangeCategoryButtonBiz : GenericButtonBiz, IChangeCategoryButtonBiz
    {
        /// <summary>
        /// This is the button's identifier within the Lifecycle panel and must stay distinct from
        /// the Change State and Change Revision button names.
        /// </summary>
        private const string PUSH_BUTTON_NAME = "ChangeCategoryPushButton";

        protected override PushButtonData BuildData(Document document, View activeView, out bool isButtonEnabled)
        {
            // The string names the command class the button runs, and isButtonEnabled is passed
            // straight through from BuildDataInternal.
            return BuildDataInternal(document, activeView,Resources.Resources.ChangeCategoryRibbonBarText,
                "Autodesk.Vault.EdmAddIn.Revit.Commands.ChangeCategory", Resources.Resources.AssignCategory_32,
                Resources.Resources.ChangeCategoryLongDescription, out isButtonEnabled);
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
            return ComputeLCTooltipBase(document, activeView, Resources.Resources.ChangeCategoryToolTip, out isButtonEnabled);
        }

        protected override string ComputeSpecificLCTooltip(ModelLifecycleVaultStatus vs)
        {
            string specificTooltip = string.Empty;

            // GetModelLifecycleVaultStatus leaves Category empty when the file is not in the
            // vault, and then no specific line is added. For a category such as Engineering, that
            // name fills the format resource.
            if (!String.IsNullOrEmpty(vs.Category))
            {
                specificTooltip = string.Format(Resources.Resources.ChangeCategoryTooltipFileInVault, vs.Category);
            }

            return specificTooltip;
        }
    }
}
