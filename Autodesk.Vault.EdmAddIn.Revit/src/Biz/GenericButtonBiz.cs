using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Vault.EdmAddIn.Revit.Commands;
using Autodesk.Vault.EdmAddInSDK.Resources.Utils;

namespace Autodesk.Vault.EdmAddIn.Revit.Biz
{
    /// <summary>
    /// A lifecycle ribbon button whose tooltip and enabled state follow the active model's vault
    /// status: the button is enabled only for a model that is in the vault.
    /// </summary>
    internal abstract class GenericButtonBiz : IGenericButtonBiz
    {
        public PushButtonData BuildData(Document document = null, View activeView = null)
        {
            bool isButtonEnabled;
            return BuildData(document, activeView, out isButtonEnabled);
        }

        /// <summary> Finds the button on its panel of the add-in's tab and refreshes its tooltip and enabled state. </summary>
        public void UpdateButton(Document document, View activeView = null)
        {
            UIApplication application = VaultCommand.RevitContextApplication;
            if (application == null)
                return;
            RibbonPanel panel = application.GetRibbonPanels(Autodesk.Vault.EdmAddInSDK.Resources.Resources.RibbonTabName)
                .FirstOrDefault(p => p.Name == GetPanelName());
            RibbonItem button = panel == null ? null : panel.GetItems().FirstOrDefault(i => i.Name == GetPushButtonName());
            if (button == null)
                return;
            bool isButtonEnabled;
            button.ToolTip = ComputeTooltip(document, activeView, out isButtonEnabled);
            button.Enabled = isButtonEnabled;
        }

        protected abstract PushButtonData BuildData(Document document, View activeView, out bool isButtonEnabled);

        protected abstract string GetPushButtonName();

        protected abstract string GetPanelName();

        protected abstract string ComputeTooltip(Document document, View activeView, out bool isButtonEnabled);

        /// <summary> The part of the tooltip that tells the model's own status; none by default. </summary>
        protected virtual string ComputeSpecificLCTooltip(ModelLifecycleVaultStatus vs)
        {
            return string.Empty;
        }

        /// <summary> The button of the command class, with its text, image, description and the tooltip for the model. </summary>
        protected PushButtonData BuildDataInternal(Document document, View activeView, string text, string className, Bitmap largeImage,
            string longDescription, out bool isButtonEnabled)
        {
            PushButtonData data = new PushButtonData(GetPushButtonName(), text, Assembly.GetExecutingAssembly().Location, className);
            // The command class also serves as its own availability class.
            data.AvailabilityClassName = className;
            data.LargeImage = ImageUtils.CreateBitmapSourceFromBitmap(largeImage);
            data.LongDescription = longDescription;
            data.ToolTip = ComputeTooltip(document, activeView, out isButtonEnabled);
            return data;
        }

        /// <summary>
        /// The button's own tooltip, followed by the model's status when the model is in the vault;
        /// without a model, or for one not in the vault, the button is disabled.
        /// </summary>
        protected string ComputeLCTooltipBase(Document document, View activeView, string tooltip, out bool isButtonEnabled)
        {
            isButtonEnabled = false;
            if (document == null)
                return tooltip;
            ModelLifecycleVaultStatus status = ClassFactory.Resolve<ILifecycleBiz>().GetModelLifecycleVaultStatus(document, activeView);
            isButtonEnabled = !string.IsNullOrEmpty(status.VaultPath);
            string specific = isButtonEnabled ? ComputeSpecificLCTooltip(status) : string.Empty;
            return string.IsNullOrEmpty(specific) ? tooltip : tooltip + Environment.NewLine + specific;
        }
    }

    /// <summary> The vault status of the active model that the lifecycle buttons show. </summary>
    public class ModelLifecycleVaultStatus
    {
        public ModelLifecycleVaultStatus(string category, string state, string revision, string vaultPath, string folderMapping)
        {
            Category = category;
            State = state;
            Revision = revision;
            VaultPath = vaultPath;
            FolderMapping = folderMapping;
        }

        public string Category { get; private set; }
        public string State { get; private set; }
        public string Revision { get; private set; }
        public string VaultPath { get; private set; }
        public string FolderMapping { get; private set; }
    }

    internal interface IChangeCategoryButtonBiz : IGenericButtonBiz
    {
    }

    internal interface IChangeStateButtonBiz : IGenericButtonBiz
    {
    }

    internal interface IChangeRevisionButtonBiz : IGenericButtonBiz
    {
    }
}
