using System;
using Connectivity.Common.Utils;
using Connectivity.Explorer.Framework;
using Connectivity.Services.Item;
using Connectivity.Explorer.Item;
using Connectivity.Services.ChangeOrder;
using System.Collections.Generic;
using Connectivity.Explorer.Document;

namespace Connectivity.Explorer.ChangeOrderFW
{	 
	/// <summary>
	/// Purpose:  
    /// Updates (checks out) Item Revisions that have already been added to the CO.
    /// This command is run from the Item list toolstrip menu on the Add tab control
    ///
	////////////////////////////////////////////////////////////////////
	/// </summary>

    [AssociatedObjectType(Type = typeof(ChangeOrderObjects.ChangeOrderExplorerObject))]
	public class COUpdateItemCommand : Connectivity.Explorer.Item.UpdateItemCommand
	{
		// This is true when this command is launched from the Select All button
		// and False when it is launched from the Update command or Update toolstrip
		// button.
		bool m_isSelectAllItem;
		/// <summary>
		/// Set while collecting the selection; not read elsewhere in this class.
		/// </summary>
		ChangeOrder m_changeOrder;

        public COUpdateItemCommand(bool isSelectAllItem)
        {
            m_isSelectAllItem = isSelectAllItem;
        }

        /// <summary>
        /// Constructor for string-parameter creation; the text must parse as "True" or "False",
        /// otherwise Boolean.Parse throws.
        /// </summary>
        public COUpdateItemCommand(string param)
        {
			m_isSelectAllItem = Boolean.Parse(param);
        }

        public override void OnExecute(ExplorerCommandContext context)
        {
            using (new CurrentCursorChanger(System.Windows.Forms.Cursors.WaitCursor))
            {
                try
                {
					List<ItemRevision> itemRevisionsList = GetSelectedItemRevs(context, true);
					if ((itemRevisionsList == null) || itemRevisionsList.Count < 1)
					{
						return;
					}

					// The base update command works on m_parentObjects, so it must be set before
					// base.OnExecute runs.
					m_parentObjects = itemRevisionsList;
					base.OnExecute(context);
				}
                catch (System.Exception ex)
                {
                    // Errors go to the item restriction handler rather than a generic error box.
                    ItemRestrictionUtility.HandleException(ex, 3);
                }
            }
        }

        public override void OnUpdate(ExplorerCommandContext context, ref CommandState commandState)
        {
            // Set initial state- order important!
            commandState.Visible = false;
            commandState.Enabled = false;

            // Every early return leaves the command hidden and disabled.
            if (!ItemCOUIEnablementCache.Instance.ItemEnabled)
            {
                return;
            }

            CODetailForm coDetailForm = COAssociatedRecordUtils.GetDetailForm(context);
            if (coDetailForm == null)
            {
                return;
            }

            CORecordsTabControl recordsTabControl =  COAssociatedRecordUtils.GetRecordsTabControl(context);
            if (recordsTabControl == null)
            {
                return;
            }

            // In new mode the command is shown but never enabled.
            if (recordsTabControl.Mode == ComponentMode.NEW_MODE)
            {
                commandState.Visible = true;
                // do not enable during .New mode because the relationships
                // get all messed up and I can't fix them.
                commandState.Enabled = false;
                return;
            }

            if (coDetailForm.Mode == ComponentMode.EDIT_MODE)
            {
                commandState.Visible = true;
                // Update of COs should not be allowed for COs in these states 
                // since they cannot be edited.
                if ((coDetailForm.ChangeOrder.StateName != "Create") &&
                  ItemRevCommandBase.EditAllowedFromCurrentContext(context))
                {
                    List<ItemRevision> selectedItemRevs = COAssociatedRecordUtils.GetMultiSelectedItemRevisions(context);
                    if (selectedItemRevs != null && (selectedItemRevs.Count > 0))
                    {
                        commandState.Enabled = true;
                    }
					else if (m_isSelectAllItem &&
									(recordsTabControl.ItemRevList.Count > 0) &&
									(recordsTabControl.FileVersionList.Count == 0))
					{
						// Select All will select all item revisions on the item tab
						commandState.Enabled = true;
                    }
                }
            }
        }

		/// <summary>
		/// Get the selected item revision(s) from the active ExplorerCommandContext
		/// to be updated.
		/// </summary>
		/// <param name="EnforceLatestRev">Enforce that the returned item revisions
		/// must be the latest revisions.</param>
		/// <returns>List of selected item revisions.</returns>
		private List<ItemRevision> GetSelectedItemRevs(ExplorerCommandContext context,
			bool EnforceLatestRev)
		{
			List<ItemRevision> selectedItemRevs = null;
			if (context.ActiveControl == null)
			{
				return selectedItemRevs;
			}

			// Assumes the active control is the change order detail form; any other control leaves
			// coDetailForm null.
			CODetailForm coDetailForm = context.ActiveControl.Control as CODetailForm;

			if (m_isSelectAllItem)
			{
				CORecordsTabControl recordsTabControl = coDetailForm.TabControl.VisibleControl as CORecordsTabControl;
				// Get the active control back on the records tab control. It's not there
				// because the user chose Select All from the My Work Area window.
				if (recordsTabControl != null)
				{
					recordsTabControl.Parent.Focus();
				}

				// Select All takes every item revision on the records tab, not only the
				// highlighted ones.
				selectedItemRevs = coDetailForm.TabControl.RecordsTabControl.ItemRevList;
			}
			else
			{
				selectedItemRevs = coDetailForm.TabControl.RecordsTabControl.SelectedItemRevs;
			}

			m_changeOrder = coDetailForm.ChangeOrder;

			ItemDataMgr itemDataMgr = new ItemDataMgr();
			// Update must be done on the latest revisions. If any of selected item revisions
			// is not the latest revision, find the latest revision.
			for (int i = 0; i < selectedItemRevs.Count; i++)
			{
				ItemRevision selectedItemRev = selectedItemRevs[i];
				if (EnforceLatestRev && !itemDataMgr.IsLatestRevision(selectedItemRev, true))
				{
					selectedItemRev = Services.Item.ItemServices.Instance.GetTipItemRevision(
						Connectivity.Application.VaultBase.ConnectionManager.Instance.Connection, selectedItemRev.MasterID, true);
					selectedItemRevs[i] = selectedItemRev;
				}
			}
		
			return selectedItemRevs;
		}
	}
}
