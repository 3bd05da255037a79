/*
 * Builds and shows a report for the BOM in the item dialog. ExecuteReport opens the folder report
 * dialog preset with the latest history entry, loads the chosen template, deletes the template
 * file if the dialog made a temporary copy, and finds the BOM control and its BomUIMgr editor. It
 * then records the settings at the top of the history and fills a DataTable through
 * BOMReportTableProvider and ReportGenerationBootstrapper. After adding the effective date and
 * tip-revision flag to the parameters, it shows the result in a modal viewer. OnUpdate enables the
 * command when a BOM control is found whose top-level window is not an EditCreateForm, or is one
 * opened read-only.
 */
using Connectivity.Explorer.DocumentPS.Dialogs;
using Connectivity.Explorer.DocumentPS;
namespace Connectivity.Explorer.Item
{
    using Autodesk.DataManagement.Client.Framework;
    using Autodesk.DataManagement.Client.Framework.Forms;
    using Autodesk.DataManagement.Client.Framework.Vault;
    using Connectivity.Common;
    using Connectivity.Explorer.Document;
    using Connectivity.Explorer.Framework;
    using Connectivity.Explorer.Framework.Util;
    using Connectivity.Explorer.Item.Objects;
    using Connectivity.Services.ChangeOrder;
    using Connectivity.Services.Item;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Windows.Forms;

    /// <summary>
    /// BOM report command.
    /// </summary>
    public class BOMReportCommand : ItemRevCommandBase
    {
        public BOMReportCommand()
            : base()
        {
        }

        /// <summary>
        /// Any failure anywhere in the report flow is shown to the user as an error instead of
        /// propagating.
        /// </summary>
        public override void OnExecute(ExplorerCommandContext context)
        {
            try
            {
                ExecuteReport(context);
            }
            catch (Exception e)
            {
                Library.ShowError(e, string.Empty);
            }
        }

        private void ExecuteReport(ExplorerCommandContext context)
        {
            // Get last item (if any).
            FolderReportItem item = null;
            // Index 0 is the latest report, because settings are added to the top further down.
            // With no history the dialog opens with null.
            if (FolderReportHistory.Instance.Reports.Count > 0)
            {
                item = FolderReportHistory.Instance.Reports[0];
            }

            using (FolderReportDialog dialog = new FolderReportDialog(item, false))
            {
                dialog.Text = Resource.ReportTemplateDlg_OpenDlgTitle;
                dialog.HelpKeyword = "ID_REPORT_BOM.htm";

                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    // The template is loaded before the cleanup below, because a temporary
                    // template file is deleted right afterwards.
                    var xmlDoc = ReportingUtils.Instance.OpenReportTemplate(dialog.PhysicalTemplateName, dialog.LogicalTemplateName, "FolderReport", typeof(IExplorerObject), true);

                    try
                    {
                        // Cleanup if we made the temp local file.
                        if (dialog.IsTemplateTempFile)
                        {
                            // Deletion errors are swallowed, so a leftover temp file does not stop
                            // the report.
                            System.IO.File.Delete(dialog.PhysicalTemplateName);
                        }
                    }
                    catch { }


                    // The report needs the BOM control: the active control, or the BOM tab shown in the
                    // active item dialog; the dialog choice is kept only if there is one.
                    ItemRevBomControl bom = GetItemRevBOMControlFromEditCreateForm(context);
                    if (bom == null) return;
                    BomUIMgr editor = bom.BomEditor as BomUIMgr;
                    if (editor == null) return;

                    // Remember the report settings at the top of the history.
                    FolderReportItem report = dialog.GetFolderReportSettings();
                    // Settings are saved only after the template loads and a BomUIMgr is found, so
                    // a cancelled dialog or a missing BOM editor leaves the history unchanged.
                    FolderReportHistory.Instance.AddReportToTop(report);

                    // Generate Table using Report objects
                    BOMReportTableProvider provider = new BOMReportTableProvider(xmlDoc, editor, bom.IsTreeDisplayed);

                    // Fill ReportDataTable using the table provider.
                    var dataTableFiller = new ReportGenerationBootstrapper(provider);
                    DataTable reportTable = dataTableFiller.DataTable;

                    // A null table ends the command quietly, after the history has already been
                    // updated.
                    if (reportTable == null) return;

                    Dictionary<string, string> reportParams = null;
                    // Parameters describe the target revision that the data manager resolves for
                    // the override context. The BOM view's effective date and its tip-revision
                    // state are then added.
                    var targetItem = editor.ItemDataMgr.GetCorrectTargetItemRevision(ItemRevBomControl.OverrideContextName, true);
                    reportParams = provider.GetReportParams(targetItem);
                    BOMReportTableProvider.SetParamValue("BOMView_EffectiveDate", bom.CurrentlySelectedBOMDate, reportParams);
                    BOMReportTableProvider.SetParamValue("BOMView_IsTipRevision", bom.TipBomDisplayed, reportParams);

                    // Launch Form Viewer
                    using (var viewForm = new ReportViewForm(reportTable, xmlDoc, reportParams))
                    {
                        viewForm.ShowDialog();
                    }

                }
            }
        }

        /// <summary>
        /// Finds the item data model through the explorer's main view, requested by type. Returns
        /// null when the view is not a data provider or the model is not an ItemDataMgr.
        /// </summary>
        private ItemDataMgr GetItemDataMgr()
        {
            ItemDataMgr itemDataMgr = null;

            // Since these are ItemVersion commands, we need to delegate to grab the current dataModel.
            IExplorerDataProvider dp = ExplorerApp.Application.ExplorerForm.ViewControl as IExplorerDataProvider;
            IExplorerDataModel dataModel = null;
            if (dp != null)
            {
                // Type.GetType with a namespace-qualified name and no assembly name resolves only
                // within the calling assembly or mscorlib, and returns null otherwise.
                dataModel = dp.DataModel(Type.GetType("Connectivity.Explorer.Item.ItemDataMgr"));
                itemDataMgr = dataModel as ItemDataMgr;
            }

            return itemDataMgr;
        }

        public override void OnUpdate(ExplorerCommandContext context, ref ExplorerCommand.CommandState commandState)
        {
            commandState.Visible = true;
            commandState.Enabled = false;
            commandState.Checked = false;

            ItemRevBomControl itemRevBomC;
            itemRevBomC = GetItemRevBOMControlFromEditCreateForm(context);

            if (itemRevBomC == null)
                return;
            EditCreateForm itemRevForm = itemRevBomC.TopLevelControl as EditCreateForm;

            // Example: a BOM control in a dialog opened read-only enables the command, while the
            // same control in an edit-mode dialog leaves it disabled.
            if ((itemRevForm == null) || (itemRevForm.Mode == ComponentMode.OPEN_READONLY_MODE))
            {
                commandState.Enabled = true;
            }
        }

    }
}
