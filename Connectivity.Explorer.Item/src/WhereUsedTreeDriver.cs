/*
 * Drives the Where Used tree list. In ADD_FROM_CO_MODE it blocks editing of item revisions already
 * controlled by a change order, and it picks each node's image from how that revision is marked
 * for a change order. The constructor hooks the tree's CellValueChanged and GetSelectImage events,
 * and cell edits are raised again through this driver's own CellValueChanged event. In other
 * modes, the base driver decides about editors and node images are left alone.
 */
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;

using Connectivity.Explorer.Item;
using Connectivity.Application.VaultBase;
using Connectivity.Explorer.Framework;
using Connectivity.Services.Item;

namespace Connectivity.Explorer.Item
{
	/// <summary>
	/// Driver for acting on the Where Used tree.
	/// </summary>
	public class WhereUsedTreeDriver : TreeListDriver
	{
		/// <summary>
		/// Read on every editor and image request, so setting Mode takes effect on the next
		/// request.
		/// </summary>
		private ComponentMode m_mode;

		public WhereUsedTreeDriver(DevExpress.XtraTreeList.TreeList treeList, string contextName, ComponentMode mode)
			: base(treeList, contextName)
		{
			m_mode = mode;

			m_treeList.CellValueChanged += new DevExpress.XtraTreeList.CellValueChangedEventHandler(m_treeList_CellValueChanged);
			m_treeList.GetSelectImage += new DevExpress.XtraTreeList.GetSelectImageEventHandler(m_treeList_GetSelectImage);
		}

		public delegate void CellValueChangedHandler(WhereUsedTreeDriver sender, CellValueChangedEventArgs e);
		public event CellValueChangedHandler CellValueChanged;

		public ComponentMode Mode
		{
			set { m_mode = value; }
		}

		/// <summary>
		/// In ADD_FROM_CO_MODE the base handling is skipped, so only the change-order check can
		/// cancel the editor.
		/// </summary>
		protected override void OnShowingEditor(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (m_mode == ComponentMode.ADD_FROM_CO_MODE)
			{
				TreeList tree = sender as TreeList;
				TreeListNode selectedNode = tree.FocusedNode;
				ItemRevisionExplorerObject item = selectedNode.Tag as ItemRevisionExplorerObject;
				if (item != null)
				{
					ItemRevision itemRevision = item.ItemRevision;
					if (itemRevision.ControlledByChangeOrder)
					{
						e.Cancel = true;
					}
				}
			}
			else
				base.OnShowingEditor(sender, e);
		}

		private void m_treeList_CellValueChanged(object sender, CellValueChangedEventArgs e)
		{

			if(CellValueChanged != null)
			{
				CellValueChanged(this, e);
			}
		}


		private void m_treeList_GetSelectImage(object sender, DevExpress.XtraTreeList.GetSelectImageEventArgs e)
		{
			if (m_mode == ComponentMode.ADD_FROM_CO_MODE)
			{
				TreeListNode node = e.Node;
				ItemRevisionExplorerObject item = node.Tag as ItemRevisionExplorerObject;
				if (item != null)
				{
					// Any other AddToCO value leaves the node's image unchanged.
					if (item.ItemRevision.AddToCO == ItemRevision.AddToCOTypes.AddToChange)
					{
						e.NodeImageIndex = m_imageInfoList.GetImageIndex(VaultImages.ImageIds16.ADD_TO_NEW_CHANGE);
						return;
					}
					else if (item.ItemRevision.AddToCO == ItemRevision.AddToCOTypes.AddToRelatedChange)
					{

						e.NodeImageIndex = m_imageInfoList.GetImageIndex(VaultImages.ImageIds16.ADD_TO_RELATED_CHANGE);
						return;
					}
					else if (item.ItemRevision.AddToCO == ItemRevision.AddToCOTypes.RemoveFromChange)
					{
						e.NodeImageIndex = m_imageInfoList.GetImageIndex(VaultImages.ImageIds16.REMOVE_FROM_NEW_CHANGE);
					}
				}

			}

		}

	}
}
