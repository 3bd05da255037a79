/*
 * Runs an export wizard for item revisions, shown as a command only when the "enableERP" setting
 * allows it. OnUpdate and OnExecute both run CommonValidate; OnExecute then checks a server role
 * permission, collects the revisions to export and passes their iteration IDs to the wizard model.
 * The revisions come from the active BOM editor when the instance is a BomExportToERPCommand, or
 * otherwise from the explorer selection. Any exception thrown along the way is shown as an error
 * dialog and does not propagate.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Connectivity.Explorer.Framework;
using Connectivity.Application.VaultBase;

using Autodesk.Connectivity.WebServices;

using Connectivity.Explorer.Package.ImportExport.Forms;
using Connectivity.Explorer.Package.ImportExport.Objects;

using System.Windows.Forms;
using Autodesk.DataManagement.Client.Framework.Forms;

namespace Connectivity.Explorer.Item
{
    [AssociatedObjectType(Type = typeof(ItemRevisionExplorerObject))]
    public class ExportToERPCommand : ItemRevCommandBase
    {
        private const int UserLacksPermissionsErrorCode = 303;

        string EnableERP = null;
        public ExportToERPCommand() : base()
        {
            // Read once at construction, so a change to the setting applies only to commands
            // created afterwards.
            EnableERP = System.Configuration.ConfigurationManager.AppSettings["enableERP"];
        }
       
        public override void OnExecute(ExplorerCommandContext context)
        {
            PerformanceLoggingUtil.LogPerformanceMessage("ExportToERPCommand_Execute_Start");
            try
            {
                if (!CommonValidate(context))
                    return;

                // Permission is checked after validation, so the server is asked only when there
                // is something to export.
                if (!CheckPermissions())
                {
                    // Error code 303 gives the standard server message shown when the user lacks
                    // permission.
                    string message = (new Autodesk.DataManagement.Client.Framework.Vault.Internal.VaultServiceErrorExceptionParser()).GetMessage(UserLacksPermissionsErrorCode);
                    Library.ShowError(message);
                    return;
                }

                ItemDataMgr dataMgr = new ItemDataMgr();

                List<ItemRevisionExplorerObject> itemRevsAry = null;
                ExportItemsWizard wizard = new ExportItemsWizard();

                // When run from the BOM view, exports only the revision shown in the BOM editor,
                // together with the BOM tip or date being shown.
                if (this is BomExportToERPCommand)
                {
                    ItemRevBomControl itemRevBomControl = context.ActiveControl as ItemRevBomControl;
                    if (itemRevBomControl == null)
                        return;

                    BomUIMgr bomEditor = itemRevBomControl.BomEditor as BomUIMgr;
                    if (bomEditor == null)
                        return;

                    wizard.BomExport = true;
                    wizard.BomExportTip = itemRevBomControl.TipBomDisplayed;
                    wizard.BomExportDateTime = itemRevBomControl.CurrentlySelectedBOMDate;
                    // The revision comes from the BOM editor's own data manager, not from dataMgr
                    // created above.
                    Connectivity.Services.Item.ItemRevision item = bomEditor.ItemDataMgr.GetCorrectTargetItemRevision(ItemRevBomControl.OverrideContextName, true);
                    itemRevsAry = new List<ItemRevisionExplorerObject>();
                    itemRevsAry.Add(new ItemRevisionExplorerObject(item));
                }
                else
                {
                    itemRevsAry = GetItemRevsFromMultiSel(context, dataMgr, true, false, true, Resource.cmdItemExportText);
                }

                // A null or empty result ends the command silently, before the wizard is set up or
                // shown.
                if (itemRevsAry == null || itemRevsAry.Count < 1)
                {
                    return;
                }

                // The wizard receives iteration IDs rather than explorer objects; for example,
                // three selected revisions give three IDs in selection order.
                List<long> lngItemRevsAry = new List<long>();
                foreach (ItemRevisionExplorerObject obj in itemRevsAry)
                {
                    lngItemRevsAry.Add(obj.ItemRevision.IterationID);
                }

                wizard.UserSelectContent = lngItemRevsAry;

                wizard.WizardSummary = new Summary();
                wizard.WizardSummary.SummaryType = Summary.SummaryTypeEnum.ExportSummary;

                // All four pages share the wizard object as their data model, and the pages are
                // added in the order items, file, attributes, results. The dialog is disposed once
                // it closes, and its result is not used.
                using (ThemedWizardDialog dlg = new ThemedWizardDialog())
                {
                    dlg.HelpKey = "ID_ExportERPGeneral.htm";
                    dlg.DataModel = wizard;
                    dlg.WizardName = Connectivity.Explorer.Package.ImportExport.Resource.WIZARD_Export_Title;
                    dlg.ForceCreateNewPage = false;
                    dlg.AddPage(Connectivity.Explorer.Package.ImportExport.Resource.ExportSpecifyItemsStep, typeof(ExportSpecifyItemsStep));
                    dlg.AddPage(Connectivity.Explorer.Package.ImportExport.Resource.ExportSpecifyFileStep, typeof(ExportSpecifyFileStep));
                    dlg.AddPage(Connectivity.Explorer.Package.ImportExport.Resource.ExportSpecifyAttributsStep, typeof(ExportSpecifyAttributsStep));
                    dlg.AddPage(Connectivity.Explorer.Package.ImportExport.Resource.ViewResultsStep, typeof(ViewExportResultsStep));

                    dlg.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                // Catches failures from validation, permission lookup and the wizard itself, so
                // the command never throws to the explorer.
                Library.ShowError(ex);
            }
        }

        #region Helpers
        private bool CheckPermissions()
        {
            // Each returned flag must be true; because All is true on an empty sequence, an empty
            // result also counts as permitted.
            return 
                Connectivity.Application.VaultBase.ConnectionManager.Instance.Connection.WebServiceManager.PackageService
                .CheckRolePermissions(new string[] { "ExportToPackage" }).All(t => t);
        }

        private bool CommonValidate(ExplorerCommandContext context)
        {
            // This overload is called without a data manager; it only checks that the selection
            // yields at least one revision before the selection sets are checked.
            List<ItemRevisionExplorerObject> itemRevs = GetItemRevsFromMultiSel(context, null, false, false, string.Empty);

            if (itemRevs == null || itemRevs.Count < 1)
            {
                return false;
            }

            bool enableCommand = EnableMultiItemRev(context.CurrentSelectionSet);
            // The |= lets valid revisions in either the current selection or the view selection
            // enable the command.
            enableCommand |= EnableMultiItemRev(context.ViewSelectionSet);
            // Needs valid item revisions in the current or view selection, no advanced find during
            // edit, and no open edit dialog.
            return ((enableCommand && (!IsAdvanceFindDuringEdit(context) && !EditCreateForm.EditModeDialogExists)));
        }
        #endregion

        public override void OnUpdate(ExplorerCommandContext context, ref ExplorerCommand.CommandState commandState)
        {
            commandState.Visible = true;
            // Reset to disabled first, so every early failure below leaves the command
            // unavailable.
            commandState.Enabled = false;
            // Shown always, but enabled only when enableERP is exactly "MSMQ DWF"; the match is
            // case-sensitive, and a missing setting keeps it disabled.
            if (EnableERP == "MSMQ DWF" && CommonValidate(context))
            {
                commandState.Enabled = true;
            }
        }
    }
}
