using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Connectivity.AutoCAD.Forms {
	/// <summary>
	/// Flat list with one checkable row per distinct file id, built from the owner's model tree.
	/// </summary>
	public class HierarchyListView : NodeControl {

		#region Inner Class

		/// <summary>
		/// Sorts rows by the text of one column. It always sorts ascending, so clicking the same
		/// column again does not reverse the order.
		/// </summary>
		internal class ListViewSorter : IComparer {
			int m_columnToSortOn;

			public ListViewSorter(int columnToSortOn) {
				m_columnToSortOn = columnToSortOn;
			}

			public int Compare(object x, object y) {
				ListViewItem xLVI = x as ListViewItem;
				ListViewItem yLVI = y as ListViewItem;

				// Culture-sensitive, case-sensitive comparison. Each item must have a sub-item at
				// the sorted column.
				return String.Compare( xLVI.SubItems[m_columnToSortOn].Text,
					yLVI.SubItems[m_columnToSortOn].Text );
			}
		}

		#endregion

		#region Windows Designer Generated Code

		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.ListView m_listView;

		private System.Windows.Forms.ColumnHeader fileNameColumnHeader;

		private System.Windows.Forms.ColumnHeader vaultFolderColumnHeader;

		private System.Windows.Forms.ColumnHeader workingFolderColumnHeader;

		private System.Windows.Forms.ToolTip m_toolTip;

		#region MyRegion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion MyRegion

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HierarchyListView));
            this.m_listView = new System.Windows.Forms.ListView();
            this.fileNameColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.vaultFolderColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.workingFolderColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.m_toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // m_listView
            // 
            this.m_listView.CheckBoxes = true;
            this.m_listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.fileNameColumnHeader,
            this.vaultFolderColumnHeader,
            this.workingFolderColumnHeader});
            resources.ApplyResources(this.m_listView, "m_listView");
            this.m_listView.Name = "m_listView";
            this.m_listView.UseCompatibleStateImageBehavior = false;
            this.m_listView.View = System.Windows.Forms.View.Details;
            this.m_listView.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.m_listView_ItemCheck_1);
            this.m_listView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.m_listView_ColumnClick);
            // 
            // fileNameColumnHeader
            // 
            resources.ApplyResources(this.fileNameColumnHeader, "fileNameColumnHeader");
            // 
            // vaultFolderColumnHeader
            // 
            resources.ApplyResources(this.vaultFolderColumnHeader, "vaultFolderColumnHeader");
            // 
            // workingFolderColumnHeader
            // 
            resources.ApplyResources(this.workingFolderColumnHeader, "workingFolderColumnHeader");
            // 
            // HierarchyListView
            // 
            this.Controls.Add(this.m_listView);
            this.Name = "HierarchyListView";
            resources.ApplyResources(this, "$this");
            this.Load += new System.EventHandler(this.HierarchyListView_Load);
            this.ResumeLayout(false);
            SetWindowTheme(m_listView.Handle, "explorer", null);
        }
        
        /// <summary>
        /// Use this method to set the visual theme a window
        /// uses when drawing its items.
        /// </summary>
        /// <param name="hWnd">Handle of the window.</param>
        /// <param name="pszSubAppName">The name of the application theme to use.
        /// Ex: explorer</param>
        /// <param name="pszSubIdList">Semicolon-separated list of class identifiers, or null.</param>
        [DllImport("uxtheme.dll", CharSet = CharSet.Unicode)]
        public static extern int SetWindowTheme(IntPtr hWnd, [MarshalAs(UnmanagedType.LPWStr)] string pszSubAppName, [MarshalAs(UnmanagedType.LPWStr)] string pszSubIdList);

		#endregion

		private int m_lastListViewCol = -1;
		private ListViewItem m_lastListViewItem;

		private HierarchyViewControl m_owner;

		/// <summary>
		/// Initializes a new instance of HierarchyListView
		/// </summary>
		/// <param name="owner">the owner of the list view control</param>
		public HierarchyListView( HierarchyViewControl owner ) {
			m_owner = owner;

			// Required for designer support
			InitializeComponent();

			// Load column text from resource file
			System.Resources.ResourceManager res =
				new System.Resources.ResourceManager( typeof(HierarchyListView) );

			// Keys must follow the column order set in InitializeComponent. A column added without
			// a key here makes resString[i] throw.
			string[] resString = { "fileNameColumnHeader.Text", "vaultFolderColumnHeader.Text", "workingFolderColumnHeader.Text" };

			for( int i = 0; i < m_listView.Columns.Count; i++ ){				
				ColumnHeader header = m_listView.Columns[i];
				header.Text =  res.GetString(resString[i]);
			}

			// Share image list on the 'Files' tab with the parent dialog
			m_listView.SmallImageList = m_owner.ImageList;
		}

		private void HierarchyListView_Load(object sender, System.EventArgs e){
            // Skipped in the designer, where there is no real owner model.
            if (!DesignMode){
                m_listView.LargeImageList = new ImageList();
                AdjustColumnWidth();
            }
		}

		private void m_listView_MouseMove(object sender, MouseEventArgs e){
			string tooltip = string.Empty;
			int listViewCol = -1;
			ListViewItem listViewItem = m_listView.GetItemAt(e.X, e.Y);

			if (listViewItem!=null){
				int colWidth = 0;

				// Finds the column by summing widths left to right. With widths 100, 100, 100,
				// X=150 falls in column 1. Past the last column, the column stays -1 and the
				// tooltip is empty.
				foreach (ColumnHeader col in m_listView.Columns){
					colWidth+=col.Width;
					if (e.X <= colWidth){
						listViewCol = col.Index;				
						tooltip = listViewItem.SubItems[listViewCol].Text;
						break;
					}
				}
			}

			// The tooltip is reset only when the hovered item or column changes, not on every
			// mouse move.
			if ((m_lastListViewItem!=listViewItem) || (m_lastListViewCol!=listViewCol)){
				m_toolTip.SetToolTip(m_listView, tooltip);
			}

			m_lastListViewItem = listViewItem;
			m_lastListViewCol = listViewCol;
		}

		private void m_listView_ColumnClick(object sender, ColumnClickEventArgs e) {
			// Assigning a new sorter re-sorts the list immediately.
			m_listView.ListViewItemSorter = new ListViewSorter(e.Column);
		}

		/// <summary>
		/// Populates the ListView control with data from the model.
		/// </summary>
		protected override void PopulateViewModel() {
			m_listView.BeginUpdate();
			// Rows are built only on the first call. Later calls just refresh checkboxes, so rows
			// are never added or removed afterwards.
			if (m_listView.Items.Count == 0) {
				// Retrieve model
				IModel model = m_owner.Model;
				// Remove event handlers from listview to avoid fire off checked events when we populate 
				// the listview with unchecked items.
				m_listView.ItemCheck -= new ItemCheckEventHandler(m_listView_ItemCheck_1);

				Hashtable fileIdToIModelsMap = new Hashtable();
				CreateFileIdToIModelsMap(model, ref fileIdToIModelsMap);
				
				// Deliver the model to the nodes for display
				PopulateView( fileIdToIModelsMap);
				// Add listviewhandler back.
				m_listView.ItemCheck += new ItemCheckEventHandler(m_listView_ItemCheck_1);
			} else {
				UpdateView();
			}
			m_listView.EndUpdate();
		}

		/// <summary>
		/// Each map entry lists every model that shares one file id. The first model supplies the
		/// row's text and enabled state. Hashtable order is unspecified, so the initial row order
		/// is too.
		/// </summary>
		void PopulateView(Hashtable fileIdToIModelsMap) {
			foreach( List<IModel> listModel in fileIdToIModelsMap.Values ) {
				// Never empty, because a list is created only together with its first model.
				IModel model = listModel[0];

				Stack path = new Stack();
				ExtractFilePathName( model, ref path );
				// Parent names come first. A root "A" with a child "B.dwg" gives "A/B.dwg".
				string fileNameString = CreateFileName( path );

				// Create a New ListViewItem
				string[] itemArray = { model.FileName, fileNameString, model.WorkingFolder };

				// Create the ListViewItems
				ListViewItem item = new ListViewItem( itemArray, 0 );
				item.ImageIndex = HierarchyViewControl.GetImageIndex( NodeType.File );
				item.Tag = listModel;
				// sets the checked state only we are populating the list view with items.
				item.Checked = IsItemChecked(listModel);
				// Disabled rows are only greyed here. Their checkbox is locked in the ItemCheck
				// handler.
				if( !model.Enabled ){
					item.ForeColor = DisabledForeColor;
					item.Focused = false;
				}
				m_listView.Items.Add( item );
			}
		}

		/// <summary>
		/// A row counts as checked if any model sharing its file is checked. An empty list gives
		/// false.
		/// </summary>
		bool IsItemChecked(List<IModel> listIModel) {
			bool checkedState = false;
    	
			foreach(IModel model in listIModel) {
				if (model.Checked) {
					checkedState = true;
					break;
				}
			}
			return checkedState;
		}

		/// <summary>
		/// The ItemCheck handler stays attached here, unlike during first population, so changes
		/// made here can raise OnNodeStateChanged.
		/// </summary>
		void UpdateView() {
			foreach( ListViewItem item in m_listView.Items ) {
				item.Checked = IsItemChecked( (List<IModel>)(item.Tag));
			}
		}

		private void m_listView_SelectedIndexChanged( object sender, EventArgs e ) {
			// If any of the selected items are disabled, disallow the operation
			ListView.SelectedListViewItemCollection selectedItems = m_listView.SelectedItems;
			foreach( ListViewItem item in selectedItems ) {
				if( !((IModel)item.Tag).Enabled ) {
					m_listView.SelectedItems.Clear();
					break;
				}
			}
		}

		/// <summary>
		/// Pushes the model first and its ancestors after it, so enumerating the stack yields the
		/// root first.
		/// </summary>
		private void ExtractFilePathName( IModel model, ref Stack paths ) {
			paths.Push( model.FileName );
			if( model.Parent != null ) {
				ExtractFilePathName( model.Parent, ref paths );
			}
		}

		/// <summary>
		/// Here the sequence always has at least one name. An empty one would make Remove(-1, 1)
		/// throw.
		/// </summary>
		private string CreateFileName( IEnumerable paths ) {
			StringBuilder names = new StringBuilder();
			IEnumerator enumPaths = paths.GetEnumerator();
			while( enumPaths.MoveNext() ) {
				names.Append( (string)enumPaths.Current );
				names.Append( '/' );
			}
			names.Remove( names.Length - 1, 1 );
			return names.ToString();
		}

		/// <summary>
		/// Populates the list view from the model and then activates the control.
		/// </summary>
		public override void ActivateView() {
			PopulateViewModel();
			base.ActivateView();
		}

		/// <summary>
		/// Only the first model decides whether the row is enabled, and only it is reported.
		/// NewValue is reset before the event is raised, so a disabled row reports its unchanged
		/// state.
		/// </summary>
		private void m_listView_ItemCheck_1(object sender, ItemCheckEventArgs e) {
			List<IModel> lstmodel = m_listView.Items[e.Index].Tag as List<IModel>;
			
			if (lstmodel != null)  {
				IModel model = (IModel)lstmodel[0];
				if( !model.Enabled ) {
					// The model is disabled -> don't allow its checked state to be changed
					e.NewValue = e.CurrentValue;
				}
				OnNodeStateChanged( this, new NodeStateChangedEventArgs( model, e.NewValue == CheckState.Checked ) );
			}
		}

		private void AdjustColumnWidth() {
		    ListView.ColumnHeaderCollection cols = m_listView.Columns;
		    foreach(ColumnHeader col in cols)
				col.Width = 100; // Max it out
		}

		private void ExtractCheckedItemFileId( IModel model, ref Hashtable listFileId ) {
			// The table is used as a set: keys are file ids and values are null, so duplicate ids
			// collapse.
			if(model.Checked) listFileId[((IModel)model).Identifier.File] = null;
		
			IEnumerator children = model.ChildrenIterator;
			while( children.MoveNext() ) {
				IModel child = (IModel)children.Current;
				ExtractCheckedItemFileId( child, ref listFileId );
			}
		}

		/// <summary>
		/// Folders get no entry, but their children are still visited. A file that appears in
		/// several places is grouped under one id, in pre-order.
		/// </summary>
		private void CreateFileIdToIModelsMap( IModel model, ref Hashtable fileIdToIModelsMap ) {
		
			if( model.Type != NodeType.Folder ) {
				List<IModel> listIModels;
				ulong fileId = model.Identifier.File;
				if( fileIdToIModelsMap.Contains( fileId ) ) {
					listIModels = (List<IModel>)fileIdToIModelsMap[ fileId ];
				} else {
					listIModels = new List<IModel>();
					fileIdToIModelsMap.Add( fileId, listIModels );
				}
				listIModels.Add( model );
			}	
			IEnumerator children = model.ChildrenIterator;
			while( children.MoveNext() ) {
				IModel child = (IModel)children.Current;
				CreateFileIdToIModelsMap( child, ref fileIdToIModelsMap );
			}
		}
	}
}
