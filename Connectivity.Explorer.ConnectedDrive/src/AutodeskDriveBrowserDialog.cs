/*
 * A folder-and-file picker dialog over Connected Drive items, built around a
 * TreeViewDataSourceControl. Each constructor loads root items (the drive roots, given items, or
 * items resolved from workspace paths), stores the DialogInfo, then wires the tree and applies
 * captions. Tree focus changes drive UpdateSelection, which enables OK only for a selectable,
 * non-broken item. OK first asks the tree to validate the focused item, and a failed check keeps
 * the dialog open.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Connectivity.Explorer.ConnectedDrive.Controls;
using Connectivity.Explorer.Framework;
using DevExpress.XtraTreeList;

namespace Connectivity.Explorer.ConnectedDrive
{
	public partial class AutodeskDriveBrowserDialog : XtraExplorerDialog
	{
		#region AutodeskDriveBrowserDialog private members
		/// <summary>
		/// Read by Initialize, UpdateSelection and ApplyDialogInfo, so every constructor assigns it
		/// before calling them.
		/// </summary>
		private readonly DialogInfo m_info;
		#endregion

		#region AutodeskDriveBrowserDialog public members
		/// <summary>
		/// Follows the focused tree node, so in multi-select mode it can differ from SelectedItems.
		/// </summary>
		public Item SelectedItem { get { return m_treeView.SelectedListItem?.Item; } }
		public Item[] SelectedItems
		{
			get
			{
				var nodes = m_treeView.GetSelectedNodes();
				// Maps the tree's current selection to the wrapped Items.
				return nodes?.Select(n => n.Item)?.ToArray();
			}
		}
		#endregion

		public AutodeskDriveBrowserDialog(DialogInfo info, WhiteListType whiteListType)
		{
			InitializeComponent();
			Item[] roots;
			try
			{
				// A failure to fetch roots is reported to the user and the dialog opens with an
				// empty tree instead of throwing.
				roots = ConnectedDriveUtils.GetDriveRoots(whiteListType);
			}
			catch (ConnectedDriveException exc)
			{
				ConnectedDriveUtils.ShowErrorMessage(exc);
				roots = new Item [] {};
			}
			m_treeView.SetDataSource(roots, whiteListType);
			m_info = info;
			// Must follow the m_info assignment: Configure and UpdateSelection both read it.
			Initialize();
			ApplyDialogInfo();
		}

		public AutodeskDriveBrowserDialog(Item[] rootItems, DialogInfo info, WhiteListType whiteListType)
		{
			InitializeComponent();
			m_treeView.SetDataSource(rootItems, whiteListType);
			m_info = info;
			Initialize();
			ApplyDialogInfo();
		}

		public AutodeskDriveBrowserDialog(string[] rootItemPaths, WhiteListType whiteListType)
		{
			InitializeComponent();
			// A null or empty path array falls back to the drive roots.
			SetupDatasource(rootItemPaths, whiteListType);
			m_info = new DialogInfo();
			Initialize();
			ApplyDialogInfo();
		}

		public AutodeskDriveBrowserDialog(string[] rootItemPaths, DialogInfo info, WhiteListType whiteListType)
		{
			InitializeComponent();
			SetupDatasource(rootItemPaths, whiteListType);
			m_info = info;
			Initialize();
			ApplyDialogInfo();
		}

		private void TreeList_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
		{
			var node = e.Node.GetDriveNode();
			UpdateSelection(node);
		}
		
		private void m_btnOK_Click(object sender, EventArgs e)
		{
			// A folder that fails its server probe is marked broken; the dialog stays open and OK
			// is disabled until focus moves to a valid item.
			if (!m_treeView.ValidateSelectedItem() && m_btnOK.Enabled)
			{
				DialogResult = DialogResult.None;
				m_btnOK.Enabled = false;
				return;
			}
			DialogResult = DialogResult.OK;
		}

		private void AutodeskDriveBrowserDialog_Load(object sender, EventArgs e)
		{
			ActiveControl = m_treeView;
		}

		private void Initialize()
		{
			m_treeView.Configure(m_info);
			m_treeView.OnListNodeFocuseChanged += TreeList_FocusedNodeChanged;

			UpdateSelection(m_treeView.SelectedListItem);
		}

		private void UpdateSelection(AutodeskDriveBrowserDialogListNode el)
		{
			// Uses the same rule as the tree's CanBeSelected, plus a null check for when nothing
			// is focused yet.
			m_btnOK.Enabled = el != null && !el.Broken 
			          && ((m_info.AllowSelectFolders && el.Item.Type == ItemType.Project)
			              || (m_info.AllowSelectFiles && el.Item.Type == ItemType.File));
		}

		private void SetupDatasource(string[] workspacePaths, WhiteListType whiteListType)
		{
			Item[] items;
			try
			{
				if (workspacePaths == null || workspacePaths.Length==0)
				{
					items = ConnectedDriveUtils.GetDriveRoots(whiteListType);
				}
				else
				{
					items = ConnectedDriveUtils.GetItemsByWorkspacePaths(workspacePaths);
				}
			}
			catch (ConnectedDriveException exc)
			{
				ConnectedDriveUtils.ShowErrorMessage(exc);
				items = new Item[] { };
			}
			// GetItemsByWorkspacePaths may return nulls, and the tree needs non-null items to read
			// Type and Name.
			items = items.Where(item => item != null).ToArray();
			m_treeView.SetDataSource(items, whiteListType);
		}

		private void ApplyDialogInfo()
		{
			// look in controls
			m_lookInControl.Visible = m_info.ShowLookInControl;

			// open button
			if (!string.IsNullOrEmpty(m_info.AcceptButtonText))
			{
				m_btnOK.Text = m_info.AcceptButtonText;
			}

			// Text box
			if (!string.IsNullOrEmpty(m_info.LookInControlText))
			{
				m_lookInControl.TextBoxText = m_info.LookInControlText;
			}

			if (!string.IsNullOrEmpty(m_info.DialogCaption))
			{
				Text = m_info.DialogCaption;
			}
		}
	}
}
