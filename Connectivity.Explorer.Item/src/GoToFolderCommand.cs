/*
 * Shows the folders of files linked to the single selected item revision. OnUpdate enables the
 * command only for a single selected item revision that is not uncommitted, using the base helper.
 * OnExecute reads the revision from the selection and calls HasCompositionFiles, which fetches the
 * reference and thumbnail associations and stores their file versions in m_fileVersions. It then
 * opens ShowFoldersDialog with that list, or shows a message that no files are assigned.
 * HasCompositionFiles must run before the dialog reads the field, because the field holds whatever
 * the last fetch stored.
 */
using System;
using System.Collections.Generic;
using Connectivity.Explorer.Framework;
using Connectivity.Services.Document;
using Connectivity.Services.Item;
using Autodesk.Connectivity.WebServices;
using Connectivity.Application.VaultBase;
using Connectivity.Explorer.Document;
using Autodesk.DataManagement.Client.Framework.Forms;

namespace Connectivity.Explorer.Item
{
    public class GoToFolderCommand : ItemRevCommandBase
    {
		/// <summary>
		/// Filled by HasCompositionFiles and read by OnExecute; the list from a previous run stays
		/// until the next fetch replaces it.
		/// </summary>
		private List<FileVersion> m_fileVersions = new List<FileVersion> ();

		public GoToFolderCommand()
          : base()
        {
        }
        
        public override void OnExecute(ExplorerCommandContext context)
        {
            ItemRevision itemRevision = GetItemRevision(context);
            if (itemRevision != null)
            {
                // HasCompositionFiles is evaluated first because it refreshes m_fileVersions,
                // which the next two checks read.
                if (HasCompositionFiles(itemRevision) &&
                  m_fileVersions != null && m_fileVersions.Count > 0)
                {
                    using (ShowFoldersDialog frm = new ShowFoldersDialog(m_fileVersions))
                    {
                        frm.ShowDialog();
                    }     
                }
                else
                {
					// The same resource string serves as both the message and the caption.
					Library.ShowMessage (Connectivity.Explorer.Item.Resource.ItemHasNoAssignedFiles, Resource.ItemHasNoAssignedFiles,Autodesk.DataManagement.Client.Framework.Forms.Currency.ButtonConfiguration.OK);
                }
            }
        }

        public override void OnUpdate(ExplorerCommandContext context, ref ExplorerCommand.CommandState commandState)
        {
            commandState.Visible = true;
            ExplorerSelectionSet selectionSet = context.CurrentSelectionSet;

            commandState.Enabled = ItemRevCommandBase.IsSingleSelectedItemRev_NotUncommitted(selectionSet);
        }


        /// <summary>
        /// Returns null unless exactly one object is selected. An ItemUIObject is unwrapped through
        /// its ItemRevision property, an ItemRevisionExplorerObject is read directly, and any other
        /// type gives null.
        /// </summary>
        private ItemRevision GetItemRevision(ExplorerCommandContext context)
        {
            ItemRevision item = null;

            ExplorerSelectionSet selSet = context.CurrentSelectionSet;
            if (selSet == null || selSet.Objects.Count != 1)
                return item;

            // Get selected Item
            IExplorerObject selObj = selSet.GetSingleSelection();
            if (selObj is ItemUIObject)
            {
                if (((ItemUIObject)selObj).ItemRevision != null)
                    item = ((ItemUIObject)selObj).ItemRevision.ItemRevision;
            }
            else if (selObj is ItemRevisionExplorerObject)
            {
                item = ((ItemRevisionExplorerObject)selObj).ItemRevision;
            }
            return item;
        }

		// Check if Item rev has Compositional files.
		private bool HasCompositionFiles(ItemRevision itemRev)
		{
			try
			{
				// Check for Compositional files
				List<FileAssociation> fileAssocs = itemRev.GetFileAssociations (ConnectionManager.Instance.Connection, FileAssociation.AssociationType.Reference);
				// Only reference and thumbnail links are collected; primary and attachment links
				// do not count here.
				fileAssocs.AddRange (itemRev.GetFileAssociations (ConnectionManager.Instance.Connection, FileAssociation.AssociationType.Thumbnail));

				if (fileAssocs.Count > 0)
				{
					List<long> iterations = new List<long> (fileAssocs.Count);
					foreach (FileAssociation fileAssoc in fileAssocs)
					{
						iterations.Add (fileAssoc.FileIterationID);
					}
					// Iteration IDs are resolved to file versions in one call; the result replaces
					// m_fileVersions even when it is empty.
					m_fileVersions = FileAssociationManager.Instance.GetFileVersionsByIDs (ConnectionManager.Instance.Connection, iterations);

					if (m_fileVersions.Count > 0)
					{
						return true;
					}
					else
					{
						return false;
					}
				}
				else
				{
					// No Compositional Files found.
					return false;
				}
			}
			catch
			{
				// Any exception during the lookup counts as having no files, so OnExecute shows
				// the no-files message instead of an error.
				return false;
			}
		}
		/// <summary>
		/// Finds the item BOM control either as the active control itself, whose parent must be an
		/// ItemPreviewTabControl, or as the visible control of a preview tab inside the active
		/// ExplorerPanel. It reports whether that control is in preview mode, and any missing link
		/// in the chain gives false.
		/// </summary>
		private bool IsPreviewMode (ExplorerCommandContext context)
		{
			ItemPreviewTabControl itemPreviewControl = null;
			ItemRevBomControl control = context.ActiveControl as ItemRevBomControl;
			if (control == null)
			{
				ExplorerPanel explorerPanel = context.ActiveControl as ExplorerPanel;
				if (explorerPanel == null)
					return false;

				itemPreviewControl = explorerPanel.ExplorerControl as ItemPreviewTabControl;
				if (itemPreviewControl == null)
					return false;

				control = itemPreviewControl.VisibleControl as ItemRevBomControl;
			}
			else
			{
				// things are docked properly 
				// so there is no other control selected.   
				itemPreviewControl = control.Parent as ItemPreviewTabControl;
				if (itemPreviewControl == null)
					return false;
			}

			if (control == null)
			{
				return false;
			}

			return control.Mode == ComponentMode.PREVIEW_MODE;
		}

    }
}
