/*
 * Updates revision blocks for the selected file versions and reports those that cannot be
 * processed. OnExecute refreshes and deduplicates the selection and stops if any selected file
 * fails the check-out check. It then collects the file versions and hands them to a view model
 * whose background operation refreshes the revision block. Restrictions gathered by the view model
 * are shown in one dialog, and each updated file is pushed to the change list. OnUpdate always
 * hides and disables the command.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Autodesk.Connectivity.WebServices;
using Connectivity.Explorer.Document;
using Connectivity.Request.Common.Currency;
using Connectivity.Request.Foundation.Currency;
using Autodesk.DataManagement.Client.Framework.Forms;
using Connectivity.Explorer.Framework;
using ExplorerFoundation = Connectivity.Explorer.Foundation;
using Connectivity.Request.Document;
using FileVersion = Connectivity.Services.Document.FileVersion;

namespace Connectivity.Explorer.DocumentPS
{
    [AssociatedObjectType(Type = typeof(FileExplorerObject))]
    [AssociatedObjectType(Type = typeof(FileVersionExplorerObject))]
    public class UpdateRevisionBlockCommand : ExplorerCommand
    {
        /// <summary>
        /// Chooses between using every selected file version and using only the single selected
        /// one; true selects the multi-file path.
        /// </summary>
        private static bool SUPPORTMULTIFILES = true;
        /// <summary>
        /// Versions being processed, set by OnExecute or the private constructors; ShowRestrictions
        /// reads its count to decide whether the dialog lists items.
        /// </summary>
        private List<Connectivity.Services.Document.FileVersion>
            m_selectedFileVersions;

        /// <summary>
        /// No parameter constructor to comply with ExplorerCommand
        /// </summary>
        public UpdateRevisionBlockCommand()
        {
        }

        /// <summary>
        /// Unit Test constructor.
        /// </summary>
        /// <param name="fileVersion">file version.</param>
        private UpdateRevisionBlockCommand(Connectivity.Services.Document.FileVersion fileVersion)
            : this()
        {
            m_selectedFileVersions = new List<Connectivity.Services.Document.FileVersion> { fileVersion };
        }

        private UpdateRevisionBlockCommand(List<Connectivity.Services.Document.FileVersion> fileVersions)
            : this()
        {
            this.m_selectedFileVersions = new List<FileVersion>();
            this.m_selectedFileVersions.AddRange(fileVersions);
        }

        public override void OnExecute(ExplorerCommandContext context)
        {
            // The change list cached the first file object instance, it is not same with the currentSelectionSet.
            CommandUtils.RefreshFileVersionListFromSelectionSet(context.CurrentSelectionSet);
            // Refresh comes before deduplication and validation so both work on current file
            // objects rather than the instances the change list cached.
            CommandUtils.RemoveDuplicateFileMastersFromFileVersionSelectionSet(context.CurrentSelectionSet);
            // A single invalid object stops the whole command, so nothing is processed for the
            // rest of the selection.
            if (CommandUtils.HasInvalidObjsInSelectionList(context, Document.EEntitiesToCheck.File, ECheckType.IsCheckOut))
            {
                return;
            }

            if (SUPPORTMULTIFILES)
            {
                m_selectedFileVersions = CommandUtils.GetFileVersionList(context.CurrentSelectionSet);
            }
            else
            {
                m_selectedFileVersions =
                    new List<FileVersion>() { CommandUtils.GetSingleSelectedFileVersion(context, true) };
            }
            // An empty or missing list ends the command before any view model is built.
            if (m_selectedFileVersions == null || m_selectedFileVersions.Count <= 0)
                return;
            try
            {
                var urbViewModel = new Document.ViewModel.UpdateRevisionBlock(m_selectedFileVersions, true);
                // The view model takes whatever sync provider VaultUtils holds at this moment.
                urbViewModel.MultiSiteSyncProvider = VaultUtils.CommandMultiSiteSyncProvider;
                var urbBGOperations = new Document.ViewModel.UpdateRevisionBlockBG(urbViewModel);
                // Restrictions and updated versions are read after this refresh, so they reflect
                // what this run found.
                urbBGOperations.RefreshRevisionBlock();

                ShowRestrictions(urbViewModel);

                // Each updated version's file is wrapped and reported so the explorer view
                // refreshes it.
                if (urbViewModel.UpdatedFileversions != null)
                {
                    //Refresh updated file versions
                    foreach(FileVersion fileVersion in urbViewModel.UpdatedFileversions)
                    {
                        FileExplorerObject explorerObject = new FileExplorerObject(fileVersion.File);
                        context.ChangeList.OnUpdate(explorerObject, true);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure in the update or the restrictions dialog is shown to the user and
                // ends the command, and updated files are then not reported to the change list.
                Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(ex);
            }
        }

        public override void OnUpdate(ExplorerCommandContext context, ref ExplorerCommand.CommandState commandState)
        {
            /// Hide the Update Revision Block
            commandState.Visible = false;
            commandState.Enabled = false;
        }

        /// <summary>
        /// If the FileVersions cannot pass check in client side, we will show the restrictions dialog 
        /// </summary>
        /// <param name="urbViewModel">UpdateRevisionBlock view model</param>
        private void ShowRestrictions(Document.ViewModel.UpdateRevisionBlock urbViewModel)
        {
            // Collects view model restrictions first, then inner restrictions, converted to the
            // dialog's pair type; for example, two restrictions and one inner restriction give
            // three rows, and the first restriction fills the primary message.
            ArrayList restrictions = new ArrayList();
            if (urbViewModel.Restrictions != null && urbViewModel.Restrictions.Count > 0)
            {
                foreach (RestrictionReasonPair pair in urbViewModel.Restrictions)
                {
                    Explorer.Framework.RestrictionsDialog.RestrictionReasonPair newRRP =
                        new Explorer.Framework.RestrictionsDialog.RestrictionReasonPair(pair.Restriction, pair.Reason);
                    restrictions.Add(newRRP);
                }
            }

            if (urbViewModel.InnerRestrictions != null && urbViewModel.InnerRestrictions.Count > 0)
            {
                foreach (RestrictionReasonPair pair in urbViewModel.InnerRestrictions)
                {
                    Explorer.Framework.RestrictionsDialog.RestrictionReasonPair newRRP =
                        new Explorer.Framework.RestrictionsDialog.RestrictionReasonPair(pair.Restriction, pair.Reason);
                    restrictions.Add(newRRP);
                }
            }

            // No restrictions of either kind means no dialog.
            if (restrictions.Count <= 0)
                return;

            string title = Resource.IDS_UPDATERT_RESTRICTIONDLG_TITLE;
            // Only the first entry's restriction text goes into the primary message, so the
            // collection order above decides which one appears.
            string primaryInfoText = String.Format(Resource.IDS_UPDATERTQ_RESTRICTIONDLG_INFOTEXTS, ((Explorer.Framework.RestrictionsDialog.RestrictionReasonPair)restrictions[0]).Restriction);
            string secondaryInfoText = Resource.IDS_UPDATERTQ_RESTRICTIONDLG_INFOTEXTP;
            string informationSign = string.Empty;
            string listText = Resource.IDS_UPDATERT_RESTRICTIONDLG_LISTTEXT;

            Explorer.Framework.RestrictionsDialog restrictionsDlg =
                RestrictionUtil.BuildRestrictionsForm(restrictions, title, primaryInfoText, secondaryInfoText, informationSign, listText);
            // Item display is turned on only when more than one file version was selected.
            restrictionsDlg.ItemsDisplay = (m_selectedFileVersions.Count > 1);
            restrictionsDlg.ShowDialog();
        }
    }
}
