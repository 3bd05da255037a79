/*
 * Runs quick checkout on file versions selected among a change order's associated records by
 * delegating to the shared QuickCheckoutCommand. OnExecute picks the versions the same way as the
 * get-checkout command, exact versions on a Cancelled or Closed change order and one latest
 * version per file otherwise, but passes no get-latest flag. OnUpdate applies the same rules,
 * requiring a related change order, a non-empty selection, no cloaked file and, in the office
 * edition, no design document.
 */
using System;
using System.Collections.Generic;
using System.Windows;

using System.Linq;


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
    /// Quick checkout for files on the change order; same version selection as get-checkout.
    /// </summary>
    [AssociatedObjectType(Type = typeof(COAssociatedRecordFile))]
    public class COFileQuickCheckoutCommand : ExplorerCommand
    {
        /// <summary>
        /// Returns silently when nothing is selected or no related change order is found, so the
        /// state test below always has a change order to read.
        /// </summary>
        public override void OnExecute(ExplorerCommandContext context)
        {
            List<FileVersion> entities = null;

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

            // Closed or Cancelled change orders keep the selected versions; open ones use each
            // file's latest version once.
            if (relatedCO.StateName == "Cancelled" || relatedCO.StateName == "Closed")
            {
                entities = selectedEntities;
            }
            else
            {
                entities = COAssociatedRecordUtils.GetLatestFileVersionsWithoutDuplicate(selectedEntities);
            }

            QuickCheckoutCommand checkOutCommand = new QuickCheckoutCommand();
            // The shared command takes a list of IEntity, so the chosen versions are copied with
            // as into a new list of that type.
            checkOutCommand.OnExecute(context, entities.Select(entity => entity as IEntity).ToList());
            
        }
        /// <summary>
        /// Same enablement as get-checkout: no cloaked files, and no design documents in the office
        /// edition.
        /// </summary>
        public override void OnUpdate(ExplorerCommandContext context, ref CommandState commandState)
        {
            commandState.Visible = true;
            // Starts disabled, so each early return leaves the command visible but greyed out.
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
                // One cloaked file disables the whole selection; the loop stops at the first one
                // found.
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
                // The design-document check runs only in the office edition and only when no file
                // was cloaked; a single design document, judged by its name, disables the command.
                if (commandState.Enabled && ExplorerApp.IsVaultOffice)
                {
                    foreach (FileVersion fileInfo in selectedEntities)
                    {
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
