/*
 * Lets the user add files related to the single file version selected on a change order's records
 * tab. It opens AddRelatedFilesForm over a data model built from that version and the tab's
 * current file versions, then passes any newly added versions to the tab. OnUpdate shows the
 * command only when a file version is selected on an open change order that has a records tab. It
 * enables the command only in new or edit mode, and not in the states that block editing.
 */
using System;
using Connectivity.Explorer.Framework;
using Connectivity.Services.Document;

namespace Connectivity.Explorer.ChangeOrderFW
{
    [AssociatedObjectType(Type = typeof(COAssociatedRecordFile))]
    public class COAddRelatedFileCommand : ExplorerCommand
    {
        public override void OnExecute(ExplorerCommandContext context)
        {
            CORecordsTabControl recordTabCtrl = COAssociatedRecordUtils.GetRecordsTabControl(context);
            if (recordTabCtrl == null) return;

            FileVersion curSelectedFileVer = COAssociatedRecordUtils.GetSingleSelectedFileVersion(context);
            if (curSelectedFileVer == null) return;

            // The model gets both the selected version and the tab's current list, and the dialog
            // fills NewAddedFileVersions on it.
            var dataModel = new AddRelatedFilesDataModel(curSelectedFileVer, recordTabCtrl.FileVersionList);
            var dlg = new AddRelatedFilesForm(dataModel);
            // Any result other than OK discards whatever was picked in the dialog.
            if (dlg.ShowDialog() != System.Windows.Forms.DialogResult.OK) return;

            // The tab is changed only when at least one version was added.
            if (dataModel.NewAddedFileVersions != null && dataModel.NewAddedFileVersions.Count > 0)
            {
                recordTabCtrl.ExternallyAddFile(dataModel.NewAddedFileVersions);
            }
        }

        public override void OnUpdate(ExplorerCommandContext context, ref ExplorerCommand.CommandState commandState)
        {
            commandState.Visible = false;
            commandState.Enabled = false;

            FileVersion curSelectedFileVer = COAssociatedRecordUtils.GetSingleSelectedFileVersion(context);
            if (curSelectedFileVer == null) return;

            var curCODetailForm = COAssociatedRecordUtils.GetDetailForm(context);
            if (curCODetailForm == null) return;
            var curChangeOrder = curCODetailForm.ChangeOrder;
            if (curChangeOrder == null) return;

            CORecordsTabControl recordTabCtrl = COAssociatedRecordUtils.GetRecordsTabControl(context);
            if (recordTabCtrl == null) return;

            // Only NEW_MODE and EDIT_MODE count as editable, and any other form mode keeps the
            // command disabled.
            bool isCOFormInEditMode = false;
            if (curCODetailForm != null)
            {
                switch (curCODetailForm.Mode)
                {
                    case ComponentMode.NEW_MODE:
                    case ComponentMode.EDIT_MODE:
                        isCOFormInEditMode = true;
                        break;
                    default:
                        isCOFormInEditMode = false;
                        break;
                }
            }

            commandState.Visible = true;

            // Since && binds tighter than ||, this reads (Approved and not allowed) or Closed or
            // Cancelled, then negated. For example, Approved with
            // IsEditAllowedInApprovedECOForCurrentUser true gives false inside, so the command is
            // enabled in edit mode, while Closed always disables it.
            commandState.Enabled = curSelectedFileVer != null && isCOFormInEditMode &&
                                    // Axiom: CO file tab -> Add Related File -> command should be inactive in Approved & Closed & Cancelled state
                                    (curChangeOrder.StateName == "Approved" &&
                                     // Axiom: ECO - allow add edit in approved state for file that does not affect related item change
                                     !recordTabCtrl.IsEditAllowedInApprovedECOForCurrentUser ||
                                     curChangeOrder.StateName == "Closed" ||
                                     curChangeOrder.StateName == "Cancelled") == false;

        }
    }
}
