/*
 * A DevExpress TreeList wrapper that shows Connected Drive items and loads children lazily on
 * first expand, on a background task. Each row's first cell holds an
 * AutodeskDriveBrowserDialogListNode, read back through GetDriveNode. DialogInfo decides which
 * item types can be focused and selected; the BeforeFocusNode, BeforeCollapse and
 * FocusedNodeChanged handlers enforce it, passing one-shot flags between them. Icons are cached in
 * a shared ImageList keyed by drive name, item type or file extension.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Columns;
using System;

namespace Connectivity.Explorer.ConnectedDrive
{
	public partial class TreeViewDataSourceControl : UserControl
	{
		#region TreeViewDataSourceControl private members
		private AutodeskDriveBrowserDialogListNode m_selectedListItem;
		private TreeListNode m_selectedNode;
		private static ImageList m_imageList = null;
		private DialogInfo m_info;
		/// <summary>
		/// One-shot flag set by BeforeCollapse so the next BeforeFocusNode allows focus on an
		/// unselectable node; cleared on every BeforeFocusNode.
		/// </summary>
		private bool m_canBeFocused;
		/// <summary>
		/// One-shot flag that stops RemoveUnavailableSelection pruning the selection after a
		/// collapse moved focus.
		/// </summary>
		private bool m_canBeDeselect;
		private WhiteListType m_whiteListType;
		#endregion

		#region TreeViewDataSourceControl internal members
		internal AutodeskDriveBrowserDialogListNode SelectedListItem { get { return m_selectedListItem; } }
		#endregion

		public TreeViewDataSourceControl()
		{
			InitializeComponent();
			Initialize();
		}

		public void SetDataSource(Item[] items, WhiteListType whiteListType)
		{
			m_whiteListType = whiteListType;
			PopulateTreeView(items);
			SortTreeList();
		}

		public void Configure(DialogInfo info)
		{
			m_info = info;
			m_treeList.OptionsSelection.MultiSelect = m_info.AllowMultiSelect;
		}

		public IEnumerable<AutodeskDriveBrowserDialogListNode> GetSelectedNodes()
		{
			return m_treeList.Selection.Select(n => n.GetDriveNode());
		}

		public event FocusedNodeChangedEventHandler OnListNodeFocuseChanged;

		private void m_treeList_BeforeFocusNode(object sender, BeforeFocusNodeEventArgs e)
		{
			AutodeskDriveBrowserDialogListNode root = e.Node.GetDriveNode();
			// Blocks focus on hubs, drives and broken items unless a collapse is pulling focus up
			// out of its children.
			if (!CanBeSelected(root) && !m_canBeFocused)
				e.CanFocus = false;

			m_canBeFocused = false;
		}

		private void m_treeList_BeforeCollapse(object sender, BeforeCollapseEventArgs e)
		{
			AutodeskDriveBrowserDialogListNode root = e.Node.GetDriveNode();
			if (!CanBeSelected(root) && IsFocusInside(e.Node))
			{
				m_canBeFocused = true;
				m_canBeDeselect = true;
			}
		}

		private bool IsFocusInside(TreeListNode node)
		{
			// Starts at the focused node's parent, so only true descendants count; the collapsing
			// node itself returns false.
			for (TreeListNode n = m_treeList.FocusedNode?.ParentNode; n != null; n = n.ParentNode)
				if (n == node) return true;
			return false;
		}

		private void m_treeView_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
		{
			m_selectedListItem = e.Node.GetDriveNode();
			m_selectedNode = e.Node;

			OnListNodeFocuseChanged?.Invoke(sender, e);

			RemoveUnavailableSelection();
		}

		private async void m_treeView_BeforeExpand(object sender, BeforeExpandEventArgs e)
		{
			TreeListNode node = e.Node;
			AutodeskDriveBrowserDialogListNode treeLeaf = e.Node.GetDriveNode();
			// Expanding a node the user cannot pick drops it from a multi-selection.
			if (!CanBeSelected(treeLeaf))
				m_treeList.Selection.Remove(node);

			// Tag true means children are not loaded yet; it is cleared before the await so a
			// second expand during loading does not fetch again.
			if (!(bool)node.Tag) return;

			UseWaitCursor = true;
			List<Item> items = new List<Item>();

			node.Tag = false;
			try
			{
				items = await GetItemsAsync(treeLeaf);
			}
			catch (ConnectedDriveException exc)
			{
				ConnectedDriveUtils.ShowErrorMessage(exc);
				e.Node.GetDriveNode().Broken = true;
			}
			// On error items is still the empty list, so the node expands with no children and
			// stays broken.
			CreateListNodes(items.Select(i => new AutodeskDriveBrowserDialogListNode(i)), node);
			UseWaitCursor = false;
			Cursor = Cursors.Default;
		}
		
		private Task<List<Item>> GetItemsAsync(AutodeskDriveBrowserDialogListNode el)
		{
			// Runs off the UI thread; files are fetched only when the dialog shows them, otherwise
			// only child folders.
			return Task.Run(() => (m_info.AllowShowFiles? ConnectedDriveUtils.GetAllChildren(el.Id) : ConnectedDriveUtils.GetChildFolders(el.Id)).ToList());
		}

		private void m_treeView_MouseMove(object sender, MouseEventArgs e)
		{
			m_treeList.Cursor = DetermineCursor(m_treeList.CalcHitInfo(e.Location));
		}

		internal bool ValidateSelectedItem()
		{
			if (m_selectedListItem == null) return false;

			// for files we don't need to try another request
			if (m_selectedListItem.Item.Type == ItemType.File) return true;

			if (!TryGetChildren())
			{
				// Marking the node broken makes CanBeSelected false, so the row then shows the No
				// cursor and cannot be refocused.
				m_selectedListItem.Broken = true;
				return false;
			}

			return true;
		}

		private void Initialize()
		{
			m_treeList.OptionsBehavior.AutoChangeParent = false;
			m_treeList.OptionsBehavior.AutoNodeHeight = true;
			m_treeList.OptionsBehavior.Editable = false;
			m_treeList.OptionsBehavior.ShowToolTips = false;
			m_treeList.OptionsBehavior.SmartMouseHover = false;

			m_treeList.OptionsView.FocusRectStyle = DrawFocusRectStyle.None;
			m_treeList.OptionsSelection.MultiSelectMode = TreeListMultiSelectMode.RowSelect;

			m_imageList = new ImageList();
			m_treeList.StateImageList = m_imageList;
			SetColumnsReadOnlyState();

			// A default DialogInfo lets CanBeSelected work before Configure is called.
			m_info = new DialogInfo();
		}

		private void SortTreeList()
		{
			m_treeList.BeginSort();
			// Sorts ascending on the single name column.
			m_treeListColumnName.SortOrder = SortOrder.Ascending;
			m_treeList.EndSort();
		}

		private void PopulateTreeView(Item[] items)
		{
			foreach (Item item in items)
				CreateListNodes(new[] { new AutodeskDriveBrowserDialogListNode(item) }, null);
		}

		private bool TryGetChildren()
		{
			try
			{
				ConnectedDriveUtils.GetChildFolders(m_selectedListItem.Id);
			}
			catch (ConnectedDriveException)
			{
				return false;
			}

			return true;
		}

		private void SetColumnsReadOnlyState()
		{
			foreach (TreeListColumn col in m_treeList.Columns)
			{
				col.OptionsColumn.AllowEdit = false;
				col.OptionsColumn.ReadOnly = true;
			}
		}

		private void CreateListNodes(IEnumerable<AutodeskDriveBrowserDialogListNode> children, TreeListNode pNode)
		{
			m_treeList.BeginUnboundLoad();
			foreach (var child in children)
			{
				// The list node is stored as the value of column 0, which GetDriveNode reads back.
				var node = m_treeList.AppendNode(new object[] { child }, pNode);

				var item = node.GetDriveNode().Item;
				// Non-file rows get an expand arrow before their children are known; Tag true
				// marks them for the first-expand load.
				node.HasChildren = item.Type != ItemType.File;
				node.StateImageIndex = DetermineImageIndex(item);
				node.Tag = true;
			}
			m_treeList.EndUnboundLoad();
		}

		private int DetermineImageIndex(Item item)
		{
			string key;
			switch (item.Type)
			{
				case ItemType.Drive:
					if (item.Icon == null)
					{
						item.Icon = ConnectedDriveUtils.GetDriveIcon(item, m_whiteListType);
					}
					// Drive icons are cached per drive name; hubs and projects share one icon per
					// type; files share one per extension, so "a.dwg" and "b.dwg" both use key
					// ".dwg" and the bitmap is added once.
					key = item.Name;
					// A drive without an icon gets index -1, meaning no state image.
					return item.Icon == null ? -1 : GetImageIndex(key, (Bitmap)new ImageConverter().ConvertFrom(item.Icon));
				case ItemType.Hub:
					key = item.Type.ToString();
					return GetImageIndex(key, Resource.Hub_16);
				case ItemType.Project:
					key = item.Type.ToString();
					return GetImageIndex(key, Resource.FolderIcon_16);
				case ItemType.File:
					key = System.IO.Path.GetExtension(item.Name);
					return GetImageIndex(key, Resource.Default_file_icon_16);
				default:
					throw new ApplicationException("Unexpected item type");
			}
		}

		private int GetImageIndex(string key, Bitmap image)
		{
			if (!ImageExists(key))
				return UpdateImageIndex(key, image);
			return m_imageList.Images.IndexOfKey(key);
		}

		private bool ImageExists(string key)
		{
			return m_imageList.Images.ContainsKey(key);
		}

		private int UpdateImageIndex(string key, Image image)
		{
			// A null image is not cached and yields -1.
			if (image == null) return -1;
			if (!m_imageList.Images.ContainsKey(key))
				m_imageList.Images.Add(key, image);
			return m_imageList.Images.IndexOfKey(key);
		}

		private Cursor DetermineCursor(TreeListHitInfo hitinfo)
		{
			if (hitinfo == null || hitinfo.HitInfoType != HitInfoType.Cell)
				return Cursors.Default;

			var node = hitinfo.Node;
			var treeLeaf = node?.GetDriveNode();
			if (treeLeaf == null)
				return Cursors.Default;

			if (!CanBeSelected(treeLeaf)) return Cursors.No;

			return Cursors.Default;
		}

		private bool CanBeSelected(AutodeskDriveBrowserDialogListNode node)
		{
			return !node.Broken && ((m_info.AllowSelectFolders && node.Item.Type == ItemType.Project) || 
			                        (m_info.AllowSelectFiles && node.Item.Type == ItemType.File));
		}

		private void RemoveUnavailableSelection()
		{
			TreeListSelection selection = m_treeList.Selection;
			// Iterates a copy so nodes can be removed from the live selection during the loop.
			TreeListMultiSelection copySelection = new TreeListMultiSelection(m_treeList);
			copySelection.Add(selection);

			// Pruning applies only to multi-selections and is skipped once after a collapse moved
			// focus.
			if (selection.Count > 1 && !m_canBeDeselect)
			{
				foreach (TreeListNode node in copySelection)
				{
					if (!CanBeSelected(node.GetDriveNode()))
						selection.Remove(node);
				}
			}
			m_canBeDeselect = false;
		}
	}

	internal static class TreeExtensions
	{
		internal static AutodeskDriveBrowserDialogListNode GetDriveNode(this TreeListNode node)
		{
			// Returns null if the cell does not hold a list node.
			return node.GetValue(0) as AutodeskDriveBrowserDialogListNode;
		}
	}
}
