/*
 * Jumps from an item revision listed on a change order to that item in the item view. OnExecute
 * reloads the selected revision at its tip and builds a shortcut whose navigation context is the
 * item master and whose view context is the revision. It selects that shortcut and then gives
 * focus to the first grid control in the explorer view. OnUpdate shows the command only when items
 * are enabled in ItemCOUIEnablementCache and a selected item revision is found.
 */
using System;
using System.Windows;

using System.Linq;
using Connectivity.Services.ChangeOrder;
using Connectivity.Services.Document;
using Connectivity.Explorer.ChangeOrderObjects;
using Connectivity.Explorer.Framework;
using Autodesk.Connectivity.WebServices;

using Connectivity.Explorer.Document;

using Connectivity.Application.VaultBase;
using Autodesk.DataManagement.Client.Framework.Forms;
using static Autodesk.DataManagement.Client.Framework.Forms.Library;
using System.Windows.Forms;

using Autodesk.DataManagement.Client.Framework.Forms.Interfaces;
using Connectivity.Common.Utils;
using Connectivity.Services.Item;
using Connectivity.Explorer.Item;
using Connectivity.Explorer.Framework.ShortcutMgr;
using Shortcut = Connectivity.Explorer.Framework.ShortcutMgr.Shortcut;

namespace Connectivity.Explorer.ChangeOrderFW
{
	[AssociatedObjectType(Type = typeof(ChangeOrderExplorerObject))]
	public class COGotoItemCommand : ExplorerCommand
	{
		public COGotoItemCommand()
		{ }
		public override void OnExecute(ExplorerCommandContext context)
		{
			PerformanceLoggingUtil.LogPerformanceMessage("COGotoItemCommand_OnExecute_Start");
			using (new CurrentCursorChanger(System.Windows.Forms.Cursors.WaitCursor))
			{
				try
				{

					// Goes through the virtual hook, so a subclass can supply the revision from
					// another source.
					ItemRevision selectedIter = GetSingleSelectedItemRevision(context);
					if (selectedIter != null)
					{
                        // Replaces the selected revision with the tip revision of the same master,
                        // so the view lands on the current revision rather than an older one.
                        selectedIter = ItemServices.Instance.GetTipItemRevision(ConnectionManager.Instance.Connection, selectedIter.MasterID, true);
						LocationContext navContext = new LocationContext(new ItemMaster());
						LocationContext viewContext = new LocationContext(new ItemRevisionExplorerObject(selectedIter));

                        Shortcut shortcut = new Shortcut();
                        shortcut.ViewContext = viewContext;
                        shortcut.NavigationContext = navContext;

                        // Select without navigating
                        shortcut.Select(null, false);
						// Only the view's direct child controls are searched. The first DevExpress
						// GridControl found gets focus and the loop stops; if none is present,
						// nothing is focused.
						foreach(Control con in ExplorerApp.Application.ExplorerForm.ViewControl.Control.Controls)
						{
							if(con is DevExpress.XtraGrid.GridControl)
							{
								con.Focus();
								break;
							}
						}
					}
				}
				catch (Exception ex)
				{
					Library.ShowError(ex);
				}
			}
		}

		public override void OnUpdate(ExplorerCommandContext context, ref CommandState commandState)
		{
			commandState.Visible = false;
			commandState.Enabled = false;
			if (!ItemCOUIEnablementCache.Instance.ItemEnabled)
				return;
			ItemRevision selectedIter = GetSingleSelectedItemRevision(context);
			if (selectedIter == null)
			{
				return;
			}
			commandState.Visible = true;
			commandState.Enabled = true;
		}

        /// <summary>
        /// By default returns the change order's single selected item revision. Both OnExecute and
        /// OnUpdate go through this method, so an override changes both what is opened and when the
        /// command is enabled.
        /// </summary>
        protected virtual ItemRevision GetSingleSelectedItemRevision(ExplorerCommandContext context)
		{
            return COAssociatedRecordUtils.GetSingleSelectedItemRevision(context);
		}
       
	}

}
