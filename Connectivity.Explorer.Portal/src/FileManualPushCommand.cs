/*
 * Explorer command, attached to file and file-version objects, that queues a manual push of the
 * selected Vault files to a portal. OnUpdate enables the command only when the selection yields at
 * least one file. OnExecute records the command's use, checks that the job queue is on and loads
 * the portals. It keeps only the portals that suit every selected file. After the user picks one
 * of them in a dialog, it creates the push job. Exceptions are shown to the user.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.DataManagement.Client.Framework.Forms;
using Connectivity.Common;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.ConnectedDrive;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Portal.Admin.ViewModel;
using Connectivity.Services.Document;

namespace Connectivity.Explorer.Portal
{
    /// <summary>
    /// Represents the command used to request a manual push of a Vault object.
    /// </summary>
    [AssociatedObjectType(Type = typeof(FileExplorerObject))]
    [AssociatedObjectType(Type = typeof(FileVersionExplorerObject))]
    public class FileManualPushCommand : PortalCommandBase
    {
        public FileManualPushCommand()
        { }

        #region ExplorerCommand overrides

        public override void OnUpdate(ExplorerCommandContext context, ref CommandState commandState)
        {
            commandState.Visible = true;
            commandState.Enabled = true;
            // GetSelectedFiles returns an empty list, never null, when nothing usable is selected.
            if (!GetSelectedFiles(context).Any())
            {
                commandState.Enabled = false;
            }
        }

        public override void OnExecute(ExplorerCommandContext context)
        {
            try
            {
                CommonApp.Instance.Services.Get<Framework.CIPService>()
                .RecordCommandExecuted("VaultClient.ManualPush", CommandContext.Unknown);
                if (!JobQueueOptionsCache.Instance.JobQueueEnabled)
                {
                    Library.ShowError(Resource.pmJobServerDisabledMessage, Resource.pmJobServerDisabledTitle);
                    return;
                }

                var selectedItems = GetSelectedFiles(context);
                // An empty selection ends the command silently, without the error dialogs used for
                // the portal checks below.
                if (!selectedItems.Any())
                {
                    return;
                }

                // Get portals
                var portalsViewModel = new AdminPortalViewModel();
                portalsViewModel.PopulateDataSource();
                var portals = portalsViewModel.GetDataSource();
                // This error means no portals are defined at all. The check below shows the same
                // message when portals exist but none fits every selected file.
                if (!portals.Any())
                {
                    Library.ShowError(Resource.pmNoPortalMessage, Resource.pmNoPortalTitle);
                    return;
                }

                var validPortals = GetEnabledPortalsForAllFiles(portals, selectedItems);
                if (!validPortals.Any())
                {
                    Library.ShowError(Resource.pmNoPortalMessage, Resource.pmNoPortalTitle);
                    return;
                }

                SelectPortalToPushDialog dlg = new SelectPortalToPushDialog(validPortals);
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    // The push uses the files from the Explorer selection, not items picked in the
                    // dialog.
                    ServerDataManipulationUtils.CreateManualPushJob(dlg.SelectedPortal, selectedItems);
                }
            }
            catch (Exception exception)
            {
                ConnectedDriveUtils.ShowErrorMessage(exception);
            }
        }

        #endregion

        /// <summary>
        /// Collects the File behind each selected object. A FileExplorerObject supplies its File
        /// directly, and a FileVersionExplorerObject supplies its version's File. Other object
        /// types are skipped. A null selection returns an empty list. Duplicates are kept, so two
        /// versions of one file add two entries.
        /// </summary>
        private List<File> GetSelectedFiles(ExplorerCommandContext context)
        {
            var selectionSet = new List<File>();
            var selection = context.CurrentSelectionSet;
            if (selection == null)
            {
                return selectionSet;
            }

            foreach (var item in selection.Objects)
            {
                File file = null;
                if (item is FileExplorerObject)
                {
                    file = (item as FileExplorerObject).File;
                }
                else if (item is FileVersionExplorerObject)
                {
                    file = (item as FileVersionExplorerObject).FileVersion.File;
                }
                if (file != null)
                {
                    selectionSet.Add(file);
                }
            }
            return selectionSet;
        }

        /// <summary>
        /// Keeps each enabled portal that allows manual operations when, for every file, the
        /// FullName of the file's first parent folder contains the portal's VaultPath. For example,
        /// VaultPath "$/Projects/A" matches a file in "$/Projects/A/Drawings". With an empty file
        /// list, All is true, so every such portal would qualify.
        /// </summary>
        private List<PortalDefinition> GetEnabledPortalsForAllFiles(List<PortalDefinition> portals, List<File> files)
        {
            var restrictedPortals = new List<PortalDefinition>();
            foreach (var portal in portals.Where(p => p.Enabled && p.ManualOpsEnabled))
            {
                if (files.All(f => RequestWrapper.GetParentFolders(f)[0].FullName.Contains(portal.VaultPath)))
                {
                    restrictedPortals.Add(portal);
                }
            }
            return restrictedPortals;
        }
    }
}
