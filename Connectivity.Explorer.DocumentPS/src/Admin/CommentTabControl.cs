/*
 * A user control for viewing, adding, editing and removing a list of comment strings, with one
 * comment marked as the default; each change is reported to the host through events. The host
 * passes the starting list through CommentList, which is copied into a dictionary keyed by
 * integer. That dictionary and the key of the default comment are the state every handler edits,
 * and after each edit a DataTable is rebuilt from them to feed the DevExpress grid. NewCommentList
 * reads the state back with the default comment first, and Enable switches the handlers, buttons
 * and colours between an editable state and a greyed state.
 */
#region Imports

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using Autodesk.DataManagement.Client.Framework.Forms;
using Autodesk.DataManagement.Client.Framework.Forms.SkinUtils;

using Connectivity.Explorer.Document;
using Connectivity.Explorer.DocumentPS;
using Connectivity.Explorer.Framework;
using Connectivity.Common;

using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

using Connectivity.Common.Utils;
#endregion

namespace Connectivity.Explorer.DocumentPS.Admin
{
	/// <summary>
	/// Summary description for CommentTabControl.
	/// </summary>
	public class CommentTabControl : DevExpress.XtraEditors.XtraUserControl
	{
		#region Event Handler
		/// <summary>
		/// Handler types for the change events below; their args are built from the comment text
		/// involved, a list of texts for removals, and for edits the old text, the new text and
		/// whether the comment is the default.
		/// </summary>
		public delegate void AddCommentEventHandler(object sender, AddCommentEventArgs args);
		public delegate void EditCommentEventHandler(object sender, EditCommentEventArgs args);
		public delegate void RemoveCommentsEventHandler(object sender, RemoveCommentEventArgs args);
		public delegate void SetDefaultCommentEventHandler(object sender, SetDefaultCommentEventArgs args);
		#endregion

		#region Index Member
		/// <summary>
		/// Names of the image column and of the hidden key column in the grid's DataTable;
		/// COMMENTS, the visible text column, takes its name from a resource string, so it is a
		/// readonly instance field rather than a const.
		/// </summary>
		private const string FLAG = "Flag";
		private const string ID = "Id";
		private readonly string COMMENTS = Connectivity.Explorer.DocumentPS.Resource.commentTabControl_CommentColumnName;		
		#endregion		

		#region Event Declaration
		public event AddCommentEventHandler OnAddComment;
		public event EditCommentEventHandler OnEditComment;
		public event SetDefaultCommentEventHandler OnSetDefault;
		public event RemoveCommentsEventHandler OnRemoveComments;
		/// <summary>
		/// Raised before the add dialog opens; a subscriber that sets Restricted on the args stops
		/// the add.
		/// </summary>
		public event EventHandler<PreCheckEventArgs> OnAddCommentPreCheck;
		#endregion

		#region Member
		/// <summary>
		/// The grid's bound data source; it is cleared and refilled from m_commentDictionary on
		/// every refresh rather than replaced.
		/// </summary>
		private DataTable m_commentTable = null;
		private PopupMenu m_contextMenu = null;
		private BarButtonItem m_setDefaultBarButtonItem = null;
		/// <summary>
		/// Holds the last list handed in through CommentList; edits go to m_commentDictionary, not
		/// to this list.
		/// </summary>
		private List<string> m_commentList = null;
		private bool m_enable = true;
		/// <summary>
		/// Holds a dictionary key, not a grid row position; once entries are removed the two can
		/// differ.
		/// </summary>
		private int m_defaultCommentIndex = 0;
		private string m_subTitleOfAddCommentDialog = string.Empty;
		private string m_addCommentDlgHelpKeyword = string.Empty;
		/// <summary>
		/// Working set of comments, each under an integer key that stays fixed while the entry
		/// lives; the Id column carries this key so grid rows map back to entries.
		/// </summary>
		private System.Collections.Generic.Dictionary<int, string> m_commentDictionary;
		#endregion

		/// <summary>
		/// The public property access of comment list;
		/// </summary>
		public List<string> CommentList
		{
			// Replaces all working state: keys become 0..n-1 and, for a non-empty list, the
			// default goes back to key 0. This needs Initialize to have run, since the dictionary
			// is created there. The grid shows the new list only after Populate or
			// RefreshCommentGrid is called.
			set
			{
                m_commentList = value;
                DeepCopyList();				
			}
		}

		/// <summary>
		/// The public property access of enable flag;
		/// </summary>
		public bool Enable
		{
			get { return m_enable; }
			// Reapplies handlers, button states and colours at once; the row selection changes
			// only on the next Populate or RefreshCommentGrid.
			set
			{
				m_enable = value;
                SetEnable();			
			}
		}

		/// <summary>
		/// The public property access of the subTitle of add comment dialog.
		/// </summary>
		public string SubTitle
		{
			get { return m_subTitleOfAddCommentDialog; }
			set { m_subTitleOfAddCommentDialog = value; }
		}

		/// <summary>
		/// Returns the latest comment list in grid control.
		/// </summary>
		public List<string> NewCommentList
		{
			// Builds a new list on each read, so callers may change the returned list freely.
			get { return GenerateCommentListByDictionary(); }
		}

		/// <summary>
		/// Set the keyword of the help file for the add comment dialog.
		/// </summary>
		public string AddCommentDlgHelpKeyword
		{
			set { m_addCommentDlgHelpKeyword = value; }
		}

		#region Construction and Destruction
		public CommentTabControl()
		{
			InitializeComponent();
			// DesignMode is not yet set while a constructor runs, so the LicenseManager check is
			// what keeps data setup and image loading out of the designer.
			if (!this.DesignMode && LicenseManager.UsageMode != LicenseUsageMode.Designtime)
			{				
				Initialize(); 
			}
			WinFormsTheme.Instance.ApplyThemeToLookAndFeel(m_barAndDockingController);
		}
		#endregion

		#region Public Methods 
		public void Populate()
		{
			using (new CurrentCursorChanger(Cursors.WaitCursor))
			{
				// BeginUpdate and EndUpdate hold back repaints while the table is refilled and the
				// selection set; SetButtonState runs after the selection change so Remove and Edit
				// match it.
				m_commentGridView.BeginUpdate();
				GenerateDataSource();
					// When enabled, the first row is selected; when disabled, row 0 is left
					// unselected so nothing looks chosen in the greyed grid.
					if (m_enable)
					{
						m_commentGridView.SelectRow(0); 
					}
					else
					{
						m_commentGridView.UnselectRow(0);
					}
					
				SetButtonState();
				m_commentGridView.EndUpdate();
				m_commentGridView.RefreshData();
			}			
		}

		/// <summary>
		/// Works like Populate but keeps an existing selection, selecting row 0 only when no row is
		/// selected, and leaves button states unchanged.
		/// </summary>
		public void RefreshCommentGrid()
		{
			m_commentGridView.BeginUpdate();
			GenerateDataSource();
			m_commentGridControl.RefreshDataSource(); 
				if (m_enable)
				{
					if(m_commentGridView.SelectedRowsCount == 0)
					{
						m_commentGridView.SelectRow(0); 
					}
				}
				else
				{					
						m_commentGridView.UnselectRow(0);					
				}			
			m_commentGridView.EndUpdate();
		}
		#endregion

		#region Private Method
		
		/// <summary>
		/// Null or empty input leaves the dictionary empty and m_defaultCommentIndex unchanged.
		/// Otherwise keys are list positions: ["a","b"] gives 0:"a" and 1:"b", with key 0 as the
		/// default.
		/// </summary>
		private void DeepCopyList()
		{
			m_commentDictionary.Clear();
			if (m_commentList == null || m_commentList.Count == 0)
			{
				return;
			}

		    m_defaultCommentIndex = 0;
			int index = 0;
			foreach (string value in m_commentList)
			{
				m_commentDictionary.Add(index, value);
				index++;
			}
		}

		/// <summary>
		/// Passes m_enable to the overload below.
		/// </summary>
		private void SetViewState()
		{
			if (m_enable)
			{
				SetViewState(true);

			}
			else
			{
				SetViewState(false);
			}
		}

		/// <summary>
		/// When enabling, each handler is removed before it is added, so repeated calls never
		/// attach it twice. Disabling removes the handlers, which turns off the context menu,
		/// button updates on selection change and double-click to set the default. UseForeColor is
		/// true only when disabled, so the grey colour applies then.
		/// </summary>
		private void SetViewState(bool enabled)
		{
			if (enabled)
			{
				m_commentGridView.Appearance.HeaderPanel.ForeColor = System.Drawing.SystemColors.WindowText;
				m_commentGridView.Appearance.Row.ForeColor = System.Drawing.SystemColors.WindowText;
				m_commentGridView.MouseUp -=new MouseEventHandler(OnCommentGridViewMouseUp);
				m_commentGridView.MouseUp +=new MouseEventHandler(OnCommentGridViewMouseUp);
				m_commentGridView.SelectionChanged -=new DevExpress.Data.SelectionChangedEventHandler(OnCommentGridViewSelectionChanged);
				m_commentGridView.SelectionChanged +=new DevExpress.Data.SelectionChangedEventHandler(OnCommentGridViewSelectionChanged);
				m_commentGridView.DoubleClick -=new EventHandler(m_commentGridView_DoubleClick);
				m_commentGridView.DoubleClick +=new EventHandler(m_commentGridView_DoubleClick);								
			}
			else
			{
				m_commentGridView.Appearance.HeaderPanel.ForeColor = System.Drawing.SystemColors.GrayText;
				m_commentGridView.Appearance.Row.ForeColor = System.Drawing.SystemColors.GrayText;
				m_commentGridView.MouseUp -=new MouseEventHandler(OnCommentGridViewMouseUp);
				m_commentGridView.SelectionChanged -=new DevExpress.Data.SelectionChangedEventHandler(OnCommentGridViewSelectionChanged);
				m_commentGridView.DoubleClick -=new EventHandler(m_commentGridView_DoubleClick);
			}
			m_commentGridView.Appearance.HeaderPanel.Options.UseForeColor = !enabled;
			m_commentGridView.Appearance.Row.Options.UseForeColor = !enabled;
			m_commentGridView.OptionsCustomization.AllowColumnResizing = enabled;
			m_commentGridView.OptionsCustomization.AllowSort = enabled;
			m_commentGridView.OptionsCustomization.AllowFilter = enabled;
			m_commentGridView.OptionsMenu.EnableFooterMenu = enabled;
            m_commentGridView.OptionsSelection.EnableAppearanceFocusedRow = enabled;
            m_commentGridView.OptionsHint.ShowCellHints = enabled;
            m_commentGridView.OptionsHint.ShowColumnHeaderHints = enabled;
		}

		#region Initialize And Apply
		/// <summary>
		/// The order matters. The two star images go in the order GenerateDataSource relies on:
		/// index 0 for the default row, index 1 for the others. The data source is bound before
		/// ApplyGridColumn looks up the grid columns that binding creates.
		/// </summary>
		private void Initialize()
		{
			m_commentTable = new DataTable();
			m_commentList = new List<string>();
			m_commentDictionary = new Dictionary<int, string>();

			m_btnAddComment.Image = DocumentPSImages.GetImage(DocumentPSImages.ImageIds16.Add);
			m_btnRemove.Image = DocumentPSImages.GetImage(DocumentPSImages.ImageIds16.Remove);
			m_btnEdit.Image = DocumentPSImages.GetImage(DocumentPSImages.ImageIds16.Edit);
			m_imageList.Images.Add(FrameworkImages.GetImage(FrameworkImages.ImageIds16.X16_Star));
			m_imageList.Images.Add(FrameworkImages.GetImage(FrameworkImages.ImageIds16.Star_Outline));

			m_commentGridControl.DataSource = CreateDataTable();
			ApplyGridColumn();

			m_commentGridView.RowCellStyle += new RowCellStyleEventHandler(OnCommentGridViewRowCellStyle);
			m_btnAddComment.Click += new EventHandler(OnAdd);
			m_btnRemove.Click += new EventHandler(OnRemove);
			m_btnEdit.Click += new EventHandler(OnEdit);

			SetButtonState();
			InitContextMenu();

			m_toolStrip.Renderer = new CustomToolStripSystemRenderer();
		}

		/// <summary>
		/// Add is enabled whenever the control is. Remove needs at least one selected row and Edit
		/// exactly one, matching the checks in OnRemove and OnEdit; with two rows selected, Remove
		/// is on and Edit is off.
		/// </summary>
		private void SetButtonState()
		{			
			if (!m_enable)
			{
				m_btnRemove.Enabled = false;
				m_btnEdit.Enabled = false;
				m_btnAddComment.Enabled = false;
				return;
			}

			m_btnAddComment.Enabled = true;
			int index = m_commentGridView.SelectedRowsCount;
			m_btnRemove.Enabled = (index > 0) ? true : false;
			m_btnEdit.Enabled = (index == 1) ? true : false;
		}
		
		/// <summary>
		/// Columns go onto m_commentTable itself, and DataTable rejects duplicate column names, so
		/// this must run only once; Initialize is its only caller.
		/// </summary>
		private DataTable CreateDataTable()
		{
			DataColumn column = new DataColumn(FLAG, typeof(Image));
			m_commentTable.Columns.Add(column);

			DataColumn keyCol = new DataColumn(ID, typeof(int));
			m_commentTable.Columns.Add(keyCol);

			DataColumn comments = new DataColumn(COMMENTS, typeof(String));
			comments.Caption = COMMENTS;
			m_commentTable.Columns.Add(comments);

			return m_commentTable;
		}

		/// <summary>
		/// Adds one row per entry in dictionary enumeration order; the default key gets image 0 and
		/// every other key gets image 1. OnAdd finds the new row's handle by counting entries in
		/// this same order.
		/// </summary>
		private void GenerateDataSource()
		{
			m_commentTable.Clear();
			if (m_commentDictionary == null || m_commentDictionary.Count == 0)
			{
				return;
			}
			DataRow row = null;
			foreach (int key in m_commentDictionary.Keys)
			{
				row = m_commentTable.NewRow();
				row[FLAG] = (key == m_defaultCommentIndex) ? m_imageList.Images[0] : m_imageList.Images[1];
				row[ID] = key;
				row[COMMENTS] = m_commentDictionary[key];
				m_commentTable.Rows.Add(row);
			}
		}

		/// <summary>
		/// The image column is narrow and fixed, and can't be resized, moved, sorted, filtered or
		/// focused. Id stays in the table but is hidden. The text column is read-only, so comments
		/// change only through the dialog.
		/// </summary>
		private void ApplyGridColumn()
		{
			RepositoryItemPictureEdit piEdit = new RepositoryItemPictureEdit();
			piEdit.CustomHeight = 40;
			piEdit.Name = "picEdit";
			piEdit.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;

			m_commentGridView.Columns[FLAG].ColumnEdit = piEdit;
			m_commentGridView.Columns[FLAG].Width = 27;
			m_commentGridView.Columns[FLAG].VisibleIndex = 0;

			m_commentGridView.Columns[FLAG].Caption = string.Empty;
			m_commentGridView.Columns[FLAG].OptionsColumn.ShowCaption = false;
			m_commentGridView.Columns[FLAG].OptionsColumn.ReadOnly = true;
			m_commentGridView.Columns[FLAG].OptionsColumn.AllowFocus = false;
			m_commentGridView.Columns[FLAG].OptionsColumn.FixedWidth = true;
			m_commentGridView.Columns[FLAG].OptionsColumn.AllowSize = false;
			m_commentGridView.Columns[FLAG].OptionsColumn.AllowMove = false;
			m_commentGridView.Columns[FLAG].OptionsColumn.AllowSort = DefaultBoolean.False;
			m_commentGridView.Columns[FLAG].OptionsFilter.AllowFilter = false;
			m_commentGridView.Images = m_imageList;
			m_commentGridView.Columns[FLAG].ImageIndex = 0;

			m_commentGridView.Columns[ID].VisibleIndex = -1;

			m_commentGridView.Columns[COMMENTS].OptionsColumn.ReadOnly = true;
			m_commentGridView.Columns[COMMENTS].OptionsColumn.AllowFocus = false;
			m_commentGridView.Columns[COMMENTS].OptionsFilter.AllowFilter = false;
		}

		/// <summary>
		/// Builds a one-item popup whose item makes the focused row the default;
		/// OnCommentGridViewMouseUp enables or disables the item and shows the menu.
		/// </summary>
		private void InitContextMenu()
		{
			m_contextMenu = new PopupMenu(m_barManager);
			m_setDefaultBarButtonItem = new BarButtonItem(m_barManager, Connectivity.Explorer.DocumentPS.Resource.commentTabControl_PopupMenuName);
			m_setDefaultBarButtonItem.ItemClick += new ItemClickEventHandler(setDefaultMenuItem_Click);
			m_contextMenu.AddItem(m_setDefaultBarButtonItem);
        }

        /// <summary>
        /// When disabled, every appearance object of the view gets grey text and the grid control's
        /// font; enabling resets the view's appearance.
        /// </summary>
        private void SetEnable()
        {
            SetViewState();
            SetButtonState();
            if (m_enable)
            {
                m_commentGridView.Appearance.Reset();
            }
            else
            {
                DevExpress.Utils.AppearanceObject fontObj = new AppearanceObject();
                fontObj.ForeColor = Color.Gray;
                fontObj.Font = m_commentGridControl.Font;
                foreach (AppearanceObject app in m_commentGridView.Appearance)
                {
                    app.Assign(fontObj);
                }
            }
        }
		#endregion

        /// <summary>
        /// We will return up to date copy of the list.
        /// </summary>
        private List<string> GenerateCommentListByDictionary()
        {
            // Puts the default comment first and keeps the others in enumeration order. For keys
            // 0:"a", 1:"b", 2:"c" with default 1, enumerated in that order, the result is
            // ["b","a","c"]. An empty dictionary gives an empty list.
            List<string> commentList = new List<string>();
            if (m_commentDictionary == null || m_commentDictionary.Count == 0)
            {
                return commentList;
            }
            Dictionary<int, string>.KeyCollection keys = m_commentDictionary.Keys;
            if (keys == null)
            {
                return commentList;
            }

            commentList.Clear();
            foreach (int key in keys)
            {
                if (key == m_defaultCommentIndex)
                {
                    commentList.Insert(0, m_commentDictionary[key]);
                    continue;
                }
                commentList.Add(m_commentDictionary[key]);
            }
            return commentList;
        }

        /// <summary>
        /// If a default omment was deleted, we will set the first comment as a default comment.
        /// </summary>
        private void SetNewDefaultIndex(int currentIndex)
        {
            // Acts only when the removed key was the default. The first remaining key in
            // enumeration order becomes the default, or 0 when no keys remain. It is called after
            // Remove, so the removed key is no longer among the keys.
            if (currentIndex == m_defaultCommentIndex)
            {
                List<int> keys = new List<int>(m_commentDictionary.Keys);
                if (keys.Count > 0)
                {
                    m_defaultCommentIndex = keys[0];
                    return;
                }
                m_defaultCommentIndex = 0;
            }
        }

		/// <summary>
		/// Rebuilds the table from the dictionary and selects the given row handle; every add,
		/// edit, remove and default change ends here.
		/// </summary>
		private void RefreshGrid(int selectedRowHandler)
		{
			m_commentGridView.BeginUpdate();
			GenerateDataSource();
			m_commentGridControl.RefreshDataSource();
			m_commentGridView.RefreshData();
			m_commentGridView.SelectRow(selectedRowHandler);
			m_commentGridView.EndUpdate();
        }		
		#endregion

		#region Event Handler

		private void OnCommentGridViewMouseUp(object sender, MouseEventArgs e)
		{
			// A right-click first moves the selection to the row under the pointer, then shows the
			// menu only if a valid row was hit; any other button hides an open menu.
			if (e.Button == MouseButtons.Right)
			{
				Point point = new Point(e.X, e.Y);
				GridHitInfo ghinfo = m_commentGridView.CalcHitInfo(point);				
				m_commentGridView.ClearSelection();
				m_commentGridView.SelectRow(ghinfo.RowHandle);
                if (m_commentGridView.IsValidRowHandle(ghinfo.RowHandle))
                {
                    m_commentGridView.FocusedRowHandle = ghinfo.RowHandle;

                    if (m_contextMenu == null)
                    {
                        return;
                    }

                    // keyVaue stays -1 when no data row is found, which leaves the menu item
                    // enabled; on the row that is already the default, the item is disabled.
                    DataRow row = m_commentGridView.GetDataRow(ghinfo.RowHandle);
                    int keyVaue = -1;
                    if (row != null)
                    {
                        keyVaue = int.Parse(row[ID].ToString());
                    }
                    m_setDefaultBarButtonItem.Enabled = (m_defaultCommentIndex == keyVaue) ? false : true;
                    // The hit point is in grid coordinates, but ShowPopup takes screen
                    // coordinates.
                    point = m_commentGridControl.PointToScreen(point);
                    m_commentGridControl.Focus();
                    m_contextMenu.ShowPopup(point);
                }
			}
			else
			{
				if (m_contextMenu != null && m_contextMenu.Visible)
				{
					m_contextMenu.HidePopup();
				}
			}
		}		

		private void OnAdd(object sender, EventArgs e)
		{
			// The pre-check runs before the dialog opens, so a subscriber can block an add
			// outright.
			if (OnAddCommentPreCheck != null)
			{
				PreCheckEventArgs args = new PreCheckEventArgs();
				OnAddCommentPreCheck(this, args);
				if (args.Restricted)
				{
					return;
				}
			}
			try
			{
                using (AddCommentDialog dialog = new AddCommentDialog(m_subTitleOfAddCommentDialog, m_addCommentDlgHelpKeyword))
				{
					if (dialog.ShowDialog() == DialogResult.OK)
					{
						// The new key starts at Count and steps past keys in use. After removing
						// key 1 from {0,1,2}, the keys are {0,2} and Count is 2; key 2 is taken,
						// so the new key is 3.
						int index = m_commentDictionary.Count;
						while(m_commentDictionary.ContainsKey(index))
						{
							index++;
						}
						m_commentDictionary.Add(index, dialog.Comment); 

						// Finds the new entry's row handle by its position in enumeration; if the
						// same text already exists earlier, that earlier row is the one selected.
						int selectedRowHandler = 0;
						foreach (string comment in m_commentDictionary.Values)
						{
							if (comment.Equals(dialog.Comment))
							{
								break;
							}
							selectedRowHandler++;
						}
						// Subscribers hear of the add after the dictionary changes but before the
						// grid is rebuilt.
						if (OnAddComment != null)
						{
							AddCommentEventArgs args = new AddCommentEventArgs(dialog.Comment);
							OnAddComment(this, args);
						}
						RefreshGrid(selectedRowHandler);
					}
				}
			}
			catch (Exception ex)
			{
				// Errors from the dialog or from subscribers are shown to the user, not rethrown.
				Library.ShowError(ex);
			}
		}

		private void OnRemove(object sender, EventArgs e)
		{
			try
			{

				// The selected handles are read once before the loop, and each entry is found by
				// its Id, so removals inside the loop don't change which entries are removed.
				if (m_commentGridView.SelectedRowsCount == 0)
				{
					return;
				}

				List<string> arglist = new List<string>();
				int[] rowHandlers = m_commentGridView.GetSelectedRows();
				foreach (int rowHandler in rowHandlers)
				{
					DataRow row = m_commentGridView.GetDataRow(rowHandler);
					int index = int.Parse(row[ID].ToString());
					arglist.Add(m_commentDictionary[index]);
					m_commentDictionary.Remove(index);
					// Repairs the default if this entry was the default.
					SetNewDefaultIndex(index);
				}

				// Subscribers get the texts of all removed comments in a single event.
				if (OnRemoveComments != null)
				{
					RemoveCommentEventArgs args = new RemoveCommentEventArgs(arglist);
					OnRemoveComments(this, args);
				}
				// Selection goes back to the first row after a removal.
				RefreshGrid(0);
				m_commentGridView.RefreshData();
			}
			catch (Exception ex)
			{
				Library.ShowError(ex);
			}
		}

		private void OnEdit(object sender, EventArgs e)
		{
			try
			{
				int[] rowhandlers = m_commentGridView.GetSelectedRows();			
				// Edit acts only when exactly one row is selected, matching SetButtonState.
				if (rowhandlers.Length != 1)
				{
					return;
				}

				DataRow row = m_commentGridView.GetDataRow(rowhandlers[0]);
				string oldComment = row[COMMENTS] as string;
				int oldKeyIndex = int.Parse(row[ID].ToString());

                using (AddCommentDialog dialog = new AddCommentDialog(m_subTitleOfAddCommentDialog, m_addCommentDlgHelpKeyword))
				{
					dialog.Comment = oldComment;
					if (dialog.ShowDialog() == DialogResult.OK)
					{
						// Removing and then adding under the same key keeps the entry's key, so it
						// stays the default if it was one.
						m_commentDictionary.Remove(oldKeyIndex);
						m_commentDictionary.Add(oldKeyIndex, dialog.Comment);

						if (OnEditComment != null)
						{
							// The last argument tells subscribers whether the edited comment is
							// the default.
							EditCommentEventArgs args = new EditCommentEventArgs(oldComment, dialog.Comment, (oldKeyIndex == m_defaultCommentIndex));
							OnEditComment(this, args);
						}
						RefreshGrid(rowhandlers[0]);
					}
				}
			}
			catch (Exception ex)
			{
				Library.ShowError(ex);
			}
		}

		private void OnCommentGridViewSelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
		{
			SetButtonState();
		}

		/// <summary>
		/// Bolds the row whose Id equals the default key; the image in the Flag column marks the
		/// same row.
		/// </summary>
		private void OnCommentGridViewRowCellStyle(object sender, DevExpress.XtraGrid.Views.Grid.RowCellStyleEventArgs e)
		{
			DataRow row = m_commentGridView.GetDataRow(e.RowHandle);
			if (m_defaultCommentIndex == int.Parse(row[ID].ToString()))
			{
				e.Appearance.Font = FontUtils.CreateDerivativeFont(m_commentGridControl.Font, System.Drawing.FontStyle.Bold);
			}
		}

		private void m_commentGridView_DoubleClick(object sender, EventArgs e)
		{
			// The hit test uses the mouse position carried by the DevExpress mouse args; only a
			// double-click on a valid row changes the default.
			DevExpress.Utils.DXMouseEventArgs ee = e as DevExpress.Utils.DXMouseEventArgs;

			GridHitInfo ghinfo = m_commentGridView.CalcHitInfo(new Point(ee.X, ee.Y));
			if (m_commentGridView.IsValidRowHandle(ghinfo.RowHandle))
			{
				m_commentGridView.FocusedRowHandle = ghinfo.RowHandle;
				int rowHandle = ghinfo.RowHandle;
				DataRow row = m_commentGridView.GetDataRow(rowHandle);
				string comment = row[COMMENTS].ToString();
				if (row != null)
				{
					m_defaultCommentIndex = int.Parse(row[ID].ToString());
				}

				// Raised with the new default's text after m_defaultCommentIndex is updated; the
				// grid is then rebuilt so the default star and bold move to that row.
				if (OnSetDefault != null)
				{
					SetDefaultCommentEventArgs args = new SetDefaultCommentEventArgs(comment);
					OnSetDefault(this, args);
				}
				RefreshGrid(rowHandle);
			}
		}		

		private void setDefaultMenuItem_Click(object sender, ItemClickEventArgs e)
		{
			// Uses the focused row, which the right-click handler set to the row under the pointer
			// before it opened the menu.
			int rowHandle = m_commentGridView.FocusedRowHandle;
			DataRow row = m_commentGridView.GetDataRow(rowHandle);
			string comment = row[COMMENTS].ToString();
			if (row != null)
			{
				m_defaultCommentIndex = int.Parse(row[ID].ToString());
			}

			if (OnSetDefault != null)
			{
				SetDefaultCommentEventArgs args = new SetDefaultCommentEventArgs(comment);
				OnSetDefault(this, args);
			}
			RefreshGrid(rowHandle);
		}
		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Disposes the designer-created components, such as the image list and the bar
			// manager, only on an explicit Dispose.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CommentTabControl));
			this.m_commentGridControl = new DevExpress.XtraGrid.GridControl();
			this.m_commentGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.m_imageList = new System.Windows.Forms.ImageList(this.components);
			this.m_toolStrip = new System.Windows.Forms.ToolStrip();
			this.m_btnAddComment = new System.Windows.Forms.ToolStripButton();
			this.m_btnRemove = new System.Windows.Forms.ToolStripButton();
			this.m_btnEdit = new System.Windows.Forms.ToolStripButton();
			this.m_barManager = new DevExpress.XtraBars.BarManager(this.components);
			this.m_barAndDockingController = new DevExpress.XtraBars.BarAndDockingController(this.components);
			this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
			((System.ComponentModel.ISupportInitialize)(this.m_commentGridControl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_commentGridView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
			this.m_toolStrip.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_barManager)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_barAndDockingController)).BeginInit();
			this.SuspendLayout();
			// 
			// m_commentGridControl
			// 
			resources.ApplyResources(this.m_commentGridControl, "m_commentGridControl");
			this.m_commentGridControl.EmbeddedNavigator.Margin = ((System.Windows.Forms.Padding)(resources.GetObject("m_commentGridControl.EmbeddedNavigator.Margin")));
			this.m_commentGridControl.MainView = this.m_commentGridView;
			this.m_commentGridControl.Name = "m_commentGridControl";
			this.m_commentGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.m_commentGridView,
            this.gridView2});
			// 
			// m_commentGridView
			// 
			this.m_commentGridView.GridControl = this.m_commentGridControl;
			this.m_commentGridView.Name = "m_commentGridView";
			this.m_commentGridView.OptionsBehavior.FocusLeaveOnTab = true;
			this.m_commentGridView.OptionsCustomization.AllowColumnMoving = false;
			this.m_commentGridView.OptionsMenu.EnableColumnMenu = false;
			this.m_commentGridView.OptionsSelection.MultiSelect = true;
			this.m_commentGridView.OptionsView.ShowGroupPanel = false;
			this.m_commentGridView.OptionsView.ShowIndicator = false;
			// 
			// gridView2
			// 
			this.gridView2.GridControl = this.m_commentGridControl;
			this.gridView2.Name = "gridView2";
			// 
			// m_imageList
			// 
			this.m_imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			resources.ApplyResources(this.m_imageList, "m_imageList");
			this.m_imageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// m_toolStrip
			// 
			this.m_toolStrip.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.m_toolStrip, "m_toolStrip");
			this.m_toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.m_toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_btnAddComment,
            this.m_btnRemove,
            this.m_btnEdit});
			this.m_toolStrip.Name = "m_toolStrip";
			this.m_toolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
			this.m_toolStrip.Stretch = true;
			// 
			// m_btnAddComment
			// 
			resources.ApplyResources(this.m_btnAddComment, "m_btnAddComment");
			this.m_btnAddComment.Name = "m_btnAddComment";
			// 
			// m_btnRemove
			// 
			resources.ApplyResources(this.m_btnRemove, "m_btnRemove");
			this.m_btnRemove.Name = "m_btnRemove";
			// 
			// m_btnEdit
			// 
			resources.ApplyResources(this.m_btnEdit, "m_btnEdit");
			this.m_btnEdit.Name = "m_btnEdit";
			// 
			// m_barManager
			// 
			this.m_barManager.Controller = this.m_barAndDockingController;
			this.m_barManager.DockControls.Add(this.barDockControlTop);
			this.m_barManager.DockControls.Add(this.barDockControlBottom);
			this.m_barManager.DockControls.Add(this.barDockControlLeft);
			this.m_barManager.DockControls.Add(this.barDockControlRight);
			this.m_barManager.Form = (this);
			// 
			// barDockControlTop
			// 
			this.barDockControlTop.CausesValidation = false;
			resources.ApplyResources(this.barDockControlTop, "barDockControlTop");
			this.barDockControlTop.Manager = this.m_barManager;
			// 
			// barDockControlBottom
			// 
			this.barDockControlBottom.CausesValidation = false;
			resources.ApplyResources(this.barDockControlBottom, "barDockControlBottom");
			this.barDockControlBottom.Manager = this.m_barManager;
			// 
			// barDockControlLeft
			// 
			this.barDockControlLeft.CausesValidation = false;
			resources.ApplyResources(this.barDockControlLeft, "barDockControlLeft");
			this.barDockControlLeft.Manager = this.m_barManager;
			// 
			// barDockControlRight
			// 
			this.barDockControlRight.CausesValidation = false;
			resources.ApplyResources(this.barDockControlRight, "barDockControlRight");
			this.barDockControlRight.Manager = this.m_barManager;
			// 
			// CommentTabControl
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.Controls.Add(this.m_toolStrip);
			this.Controls.Add(this.m_commentGridControl);
			this.Controls.Add(this.barDockControlLeft);
			this.Controls.Add(this.barDockControlRight);
			this.Controls.Add(this.barDockControlBottom);
			this.Controls.Add(this.barDockControlTop);
			resources.ApplyResources(this, "$this");
			this.Name = "CommentTabControl";
			((System.ComponentModel.ISupportInitialize)(this.m_commentGridControl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_commentGridView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
			this.m_toolStrip.ResumeLayout(false);
			this.m_toolStrip.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_barManager)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_barAndDockingController)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
        #endregion

        #endregion

        #region CommentGridView GUI logic and calls control

        /// <summary>
        /// Designer-created controls; gridView2 is in the grid's view collection, but
        /// m_commentGridView is the main view and the only view the code above uses.
        /// </summary>
        private DevExpress.XtraGrid.GridControl m_commentGridControl;
		private DevExpress.XtraGrid.Views.Grid.GridView m_commentGridView;
		private System.Windows.Forms.ImageList m_imageList;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
		private System.Windows.Forms.ToolStrip m_toolStrip;
		private System.Windows.Forms.ToolStripButton m_btnAddComment;
		private System.Windows.Forms.ToolStripButton m_btnRemove;
		private System.Windows.Forms.ToolStripButton m_btnEdit;
		private DevExpress.XtraBars.BarManager m_barManager;
		private DevExpress.XtraBars.BarAndDockingController m_barAndDockingController;
		private DevExpress.XtraBars.BarDockControl barDockControlTop;
		private DevExpress.XtraBars.BarDockControl barDockControlBottom;
		private DevExpress.XtraBars.BarDockControl barDockControlLeft;
		private DevExpress.XtraBars.BarDockControl barDockControlRight;
		#endregion
	}
}
