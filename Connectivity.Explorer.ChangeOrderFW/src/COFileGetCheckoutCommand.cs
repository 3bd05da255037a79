/*
 * Runs get-and-check-out on file versions selected among a change order's associated records by
 * handing them to the shared GetCheckoutCommand. OnExecute reads the multi-selection and the
 * related change order, then picks the versions to pass, either the exact selection or one latest
 * version per file, together with a get-latest flag tied to that choice. OnUpdate keeps the
 * command visible and enables it only when a related change order exists, something is selected,
 * no selected file is cloaked and, in the office edition, no selected file is a design document.
 */
using System;
using System.Collections.Generic;
using System.Windows;



using Connectivity.Explorer.ChangeOrderObjects;
using Connectivity.Explorer.Framework;
using Autodesk.Connectivity.WebServices;
using Connectivity.Services.ChangeOrder;
using Connectivity.Services.Document;
using System.Windows.Forms;

using Connectivity.Application.VaultBase;
using Connectivity.Request.ChangeOrder;
using Autodesk.DataManagement.Client.Framework.Forms;
using static Autodesk.DataManagement.Client.Framework.Forms.Library;
using Connectivity.Common.Utils;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Services.Item;
using Connectivity.Explorer.DocumentPS;
using Connectivity.Explorer.Document;
using Connectivity.Explorer;

namespace Connectivity.Explorer.ChangeOrderFW
{
    /// <summary>
    /// Get-and-check-out for files on the change order.
    /// </summary>
    [AssociatedObjectType(Type = typeof(COAssociatedRecordFile))]
    public class COFileGetCheckoutCommand : ExplorerCommand
    {
        /// <summary>
        /// Returns silently when nothing is selected or no related change order is found, so the
        /// state test below always has a change order to read.
        /// </summary>
        public override void OnExecute(ExplorerCommandContext context)
        {
            List<FileVersion> entities = null;
            // Each branch below sets this again, so the initial true never reaches the call.
            bool mustGetLatest = true;

            List<FileVersion> selectedEntities = COAssociatedRecordUtils.GetMultiSelectedFileVersions(context);
            if (selectedEntities == null || selectedEntities.Count == 0)
            {
                return;
            }
            var relatedCO = COAssociatedRecordUtils.GetRelatedChangeOrder(context);
            if (relatedCO == null)
            {
                return;
            }

            // On a Cancelled or Closed change order the exact selected versions are used and
            // latest is not fetched, keeping the versions recorded there; otherwise latest
            // versions without duplicates are used.
            if (relatedCO.StateName == "Cancelled" || relatedCO.StateName == "Closed")
            {
                entities = selectedEntities;
                mustGetLatest = false;
            }
            else
            {
                entities = COAssociatedRecordUtils.GetLatestFileVersionsWithoutDuplicate(selectedEntities);
                mustGetLatest = true;
            }

            GetCheckoutCommand checkOutCommand = new GetCheckoutCommand();
            // The flag passed is the inverse of mustGetLatest.
            checkOutCommand.Execute(context, !mustGetLatest, entities);
        }
        /// <summary>
        /// Disabled if any selected file is cloaked, and in the office edition also if any is a
        /// design document.
        /// </summary>
        public override void OnUpdate(ExplorerCommandContext context, ref CommandState commandState)
        {
            commandState.Visible = true;
            // Starts disabled, so every early return below leaves the command visible but greyed
            // out.
            commandState.Enabled = false;
            var relatedCO = COAssociatedRecordUtils.GetRelatedChangeOrder(context);
            if (relatedCO == null)
            {
                return;
            }
            List<FileVersion> selectedEntities = COAssociatedRecordUtils.GetMultiSelectedFileVersions(context);
            if (selectedEntities == null || selectedEntities.Count == 0)
            {
                return;
            }
            else
            {
                // A single cloaked file disables the command for the whole selection; for example,
                // with three files where the second is cloaked, the loop stops at the second and
                // the third is not checked.
                bool isCloaked = false;
                foreach (FileVersion fileInfo in selectedEntities)
                {
                    if (fileInfo.File.Cloaked)
                    {
                        isCloaked = true;
                        break;
                    }
                }

                commandState.Enabled = !isCloaked;
                // The design-document scan runs only when the cloak check passed and the
                // application reports the office edition; in other editions design documents do
                // not affect enablement.
                if (commandState.Enabled && ExplorerApp.IsVaultOffice)
                {
                    foreach (FileVersion fileInfo in selectedEntities)
                    {
                        // Only the file name is passed to the test, so the decision is made from
                        // the name alone.
                        if (ExplorerApp.IsDesiginDocument(fileInfo.Name))
                        {
                            commandState.Enabled = false;
                            break;
                        }
                    }
                }
            }
        }
    }
}
