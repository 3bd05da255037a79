using System;
using Connectivity.Application.VaultBase;
using Connectivity.Common.Utils;
using Connectivity.Explorer.Foundation;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.Item;
using Connectivity.Services.Item;
using Autodesk.DataManagement.Client.Framework.Forms;

namespace Connectivity.Explorer.ChangeOrderFW
{
	
	/// <summary>
	/// Purpose:  
	/// Opens an item from one of the item tab controls.
	/// This command opens the latest revision of the selected item.
	/// </summary>
	public class COOpenItemCommand : OpenItemCommand
	{
		/// <summary>
		/// Behaves like the base open command except that the item revision comes from the change
		/// order's associated record list.
		/// </summary>
		public COOpenItemCommand()
			: base()
		{
		}

		public override void OnExecute(ExplorerCommandContext context)
		{
			using (new CurrentCursorChanger(System.Windows.Forms.Cursors.WaitCursor))
			{
				try
				{
					ItemRevision itemRev = GetSingleSelectedItemRevision(context);
					if (itemRev == null)
					{
						return;
					}

					// The selected revision may be an older one held by the change order; the tip
					// revision is looked up by master id so the latest is opened.
					itemRev = ItemServices.Instance.GetTipItemRevision(
						ConnectionManager.Instance.Connection, itemRev.MasterID, true);
					ItemDataMgr itemDataMgr = new ItemDataMgr();

					ItemRevisionExplorerObject itemRevExplorerObj = new ItemRevisionExplorerObject(itemRev);
					OpenItem(itemDataMgr, itemRevExplorerObj, context);
				}
				catch (System.Exception ex)
				{
					Library.ShowError(ex, null);
				}
			}
		}

		public override void OnUpdate(ExplorerCommandContext context, ref CommandState commandState)
		{
			//Initialize
			commandState.Visible = false;
			// Hidden and disabled unless exactly one item revision is selected in the associated
			// record list.
			commandState.Enabled = false;

			ItemRevision itemRev = GetSingleSelectedItemRevision(context);

			// Set command visibility.
			commandState.Visible = (itemRev != null);
			// Set command enablement.
			commandState.Enabled = (itemRev != null);
		}

		/// <summary>
		/// Get the single selected item revision.
		/// </summary>
		/// <returns>A single selected item revision.</returns>
		protected virtual ItemRevision GetSingleSelectedItemRevision(ExplorerCommandContext context)
		{
			// Virtual so a subclass can take the selection from another control.
			return COAssociatedRecordUtils.GetSingleSelectedItemRevision(context);
		}
	}
}
