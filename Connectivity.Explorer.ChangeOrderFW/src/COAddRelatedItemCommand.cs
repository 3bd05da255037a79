/*
 * Adds related items to a change order from its records tab. OnExecute finds the change order
 * detail form and the records tab control from the command context, reloads the single selected
 * item revision at its tip, and shows AddRelatedItemsForm in relation mode. Any revisions the
 * dialog reports as added are pushed into the records tab. OnUpdate shows the command only while
 * the detail form is in new or edit mode, and enables it for one selected item revision with no
 * file selected, depending on the change order's state.
 */
using System;
using System.Collections.Generic;
using System.Windows;

using Connectivity.Services.ChangeOrder;
using Connectivity.Services.Item;
using Connectivity.Explorer.ChangeOrderObjects;
using Connectivity.Explorer.Framework;
using Autodesk.Connectivity.WebServices;
using Connectivity.Explorer.Item;

using Connectivity.Explorer.Document;

using Connectivity.Application.VaultBase;
using Autodesk.DataManagement.Client.Framework.Forms;
using static Autodesk.DataManagement.Client.Framework.Forms.Library;
using System.Windows.Forms;

using Autodesk.DataManagement.Client.Framework.Forms.Interfaces;
using Connectivity.Common.Utils;

namespace Connectivity.Explorer.ChangeOrderFW
{
	[AssociatedObjectType(Type = typeof(ChangeOrderExplorerObject))]
	public class COAddRelatedItemCommand : ExplorerCommand
	{
		public override void OnExecute(ExplorerCommandContext context)
		{
			using (new CurrentCursorChanger(System.Windows.Forms.Cursors.WaitCursor))
			{
				// Both the detail form and the records tab are needed; without either the command
				// does nothing, which matches OnUpdate keeping it hidden in that case.
				CODetailForm parent = COAssociatedRecordUtils.GetDetailForm(context);
				if (parent == null)
				{
					return;
				}
				CORecordsTabControl _recordsTabControl = COAssociatedRecordUtils.GetRecordsTabControl(context);
				if (_recordsTabControl == null)
				{
					return;
				}
				try
				{
					ChangeOrder cObject = parent.ChangeOrder;
					ItemRevision selectedIter = COAssociatedRecordUtils.GetSingleSelectedItemRevision(context);
					if (selectedIter == null)
					{
						return;
					}
					ItemDataMgr itemDataMgr = new ItemDataMgr();
					// The selection may be an older revision, so it is replaced by the tip
					// revision of the same master before relations are edited.
					selectedIter = ItemServices.Instance.GetTipItemRevision(ConnectionManager.Instance.Connection, selectedIter.MasterID, true);
					List<ItemRevision> addedRevisions = this.AddRelatedItems(cObject, selectedIter, itemDataMgr);
					if (addedRevisions != null && addedRevisions.Count > 0)
					{
						_recordsTabControl.ExternallyAddItem(addedRevisions);
					}
				}
				catch (Exception ex)
				{
					Library.ShowError(ex);
				}
			}
		}
		/// <summary>
		/// Returns null when no revision is given or the dialog is not closed with OK; the caller
		/// treats null and an empty list the same way.
		/// </summary>
		protected List<ItemRevision> AddRelatedItems(ChangeOrder co,
			  ItemRevision itemRev, ItemDataMgr itemDataMgr)
		{
			List<ItemRevision> addedRevisions = null;
			if (itemRev == null)
			{
				return addedRevisions;
			}
			AddRelatedItemsForm setChildrenForm = new AddRelatedItemsForm(co,
				itemRev, ComponentMode.RELATIONMODE, itemDataMgr);
			setChildrenForm.ShowDialog();
            if (setChildrenForm.DialogResult == System.Windows.Forms.DialogResult.OK)
            {
                addedRevisions = setChildrenForm.GetAddedItemRevisions();
            }
			return addedRevisions;
		}

		public override void OnUpdate(ExplorerCommandContext context, ref CommandState commandState)
		{
			commandState.Visible = false;
			commandState.Enabled = false;
			CODetailForm parent = COAssociatedRecordUtils.GetDetailForm(context);
			CORecordsTabControl _recordsTabControl = COAssociatedRecordUtils.GetRecordsTabControl(context);
			if (_recordsTabControl != null && parent != null)
			{
				ChangeOrder cObject = parent.ChangeOrder;
				if (parent != null)
				{
					switch (parent.Mode)
					{
						case ComponentMode.NEW_MODE:
						case ComponentMode.EDIT_MODE:

							break;
						default:
							return;
					}
				}
				commandState.Visible = true;
				// Enabled only for exactly one item revision and no files. An Approved order also
				// needs the records tab's per-user permission to edit approved orders, and Closed
				// or Cancelled orders never enable it.
				commandState.Enabled = (_recordsTabControl.SelectedItemRevs.Count == 1 && ItemRevCommandBase.EditAllowedFromCurrentContext(context) && _recordsTabControl.SelectedFileRevs.Count == 0
					 && (cObject.StateName != "Approved" || (cObject.StateName == "Approved" && _recordsTabControl.IsEditAllowedInApprovedECOForCurrentUser))
					 && cObject.StateName != "Closed" && cObject.StateName != "Cancelled");
			}
		}
	}
}
