/*
 * Explorer command that queues a job on the job server to pull Vault data for a portal. OnUpdate
 * shows and enables the command only while a connection is open. OnExecute records the command's
 * use and stops with an error if the job queue is off. It then lists the portals that are enabled,
 * allow manual operations and have a drive location. The user picks a portal and items in a
 * dialog, and a manual pull job is created. Any exception is shown to the user.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Autodesk.DataManagement.Client.Framework.Forms;
using Connectivity.Common;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.ConnectedDrive;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Portal.Admin.ViewModel;
using Connectivity.Application.VaultBase;

namespace Connectivity.Explorer.Portal
{
    /// <summary>
    /// Represents the command used to request a manual pull of a Vault folder.
    /// </summary>
    public class FileManualPullCommand : ExplorerCommand
    {
        public FileManualPullCommand()
        { }

        #region ExplorerCommand overrides

        public override void OnUpdate(ExplorerCommandContext context, ref CommandState commandState)
        {
            // Checks the connection for null before reading IsConnected, so the command can update
            // when no connection exists.
            commandState.Visible = ConnectionManager.Instance.Connection != null && ConnectionManager.Instance.Connection.IsConnected;
            commandState.Enabled = commandState.Visible;
        }

        public override void OnExecute(ExplorerCommandContext context)
        {
            try
            {
                CommonApp.Instance.Services.Get<Framework.CIPService>()
                .RecordCommandExecuted("VaultClient.ManualPull", CommandContext.Unknown);
                if (!JobQueueOptionsCache.Instance.JobQueueEnabled)
                {
                    Library.ShowError(Resource.pmJobServerDisabledMessage, Resource.pmJobServerDisabledTitle);
                    return;
                }

                // Get portals
                var portalsViewModel = new AdminPortalViewModel();
                portalsViewModel.PopulateDataSource();
                var portals = portalsViewModel.GetDataSource()
                    .Where(p => p.Enabled && p.ManualOpsEnabled && p.SharedFullPath != Resource.peNoDriveLocationAvailable)
                    .ToList();
                if (portals != null && !portals.Any())
                {
                    Library.ShowError(Resource.pmNoPortalMessage, Resource.pmNoPortalTitle);
                    return;
                }

                SelectPortalToPullDialog dlg = new SelectPortalToPullDialog(portals);
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    // The items to pull come from the dialog, not from the Explorer selection.
                    ServerDataManipulationUtils.CreateManualPullJob(dlg.SelectedPortal, dlg.SelectedItems);
                }
            }
            catch (Exception exception)
            {
                ConnectedDriveUtils.ShowErrorMessage(exception);
            }
        }

        #endregion
    }
}
