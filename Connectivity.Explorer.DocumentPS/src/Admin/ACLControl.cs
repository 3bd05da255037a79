/*
 * Shows an access control list as a grid with one row per user or group and Read, Modify, Delete
 * and Download cells edited through a shared combo box. Setting OriginalACL builds AceWrapper rows
 * from a DeepCopy of the list, keeping only entries whose GroupUserId matches a loaded user or
 * group, and Populate or RefreshControls binds those rows to the grid. Add reconciles the rows
 * with a picker dialog's choice, Remove drops the selected rows, and a cell edit reports the
 * selected entries; each raises its own event with the affected Ace objects. ChangedACL reads the
 * current rows back.
 */
using Autodesk.DataManagement.Client.Framework.Forms;
using Connectivity.Common.Utils;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.User;
using Connectivity.Explorer.User.Admin;
using Connectivity.Explorer.User.ViewModel;
using Connectivity.Request.Foundation.Currency;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SkinUtils = Autodesk.DataManagement.Client.Framework.Forms.SkinUtils;

namespace Connectivity.Explorer.DocumentPS.Admin
{
	public partial class ACLControl : XtraUserControl
	{
		/// <summary>
		/// InitializeComponent must run first because Initialize configures the grid columns and
		/// buttons it creates; runtime setup is skipped when DesignMode reports true.
		/// </summary>
		public ACLControl()
		{
			InitializeComponent();

			if (!DesignMode)
			{
				Initialize();
			}
		}

		/// <summary>
		/// Raised by the Add button only when the dialog changed something; its args carry both the
		/// added and the removed Ace lists.
		/// </summary>
		public event StateACEAddedEventHandler OnStateACEAdded;
		public event StateACERemovedEventHandler OnStateACERemoved;
		public event StateACEEditEventHandler OnStateACEEdit;
		
        public delegate void StateACEAddedEventHandler(object sender, StateACEAddEventArgs args);

        public delegate void StateACERemovedEventHandler(object sender, StateACERemoveEventArgs args);

        public delegate void StateACEEditEventHandler(object sender, StateACEEditedEventArgs args);

        /// <summary>
        /// Static, so one view model is shared by every ACLControl instance; it is created on first
        /// need and cleared for all instances by ResetAdminDataMgr.
        /// </summary>
        static AdminViewModel m_adminViewModel;
        /// <summary>
        /// Keyed by IAccessObject.Id, with users and groups in one map. If a user and a group
        /// share an Id, the first one loaded (the user) is kept.
        /// </summary>
        Dictionary<long, IAccessObject> m_allAccessObjects;
        List<IAccessObject> m_selectedGroupsUsers;
        /// <summary>
        /// Kept as assigned; rows are built from the result of DeepCopy, not from these Ace objects
        /// directly.
        /// </summary>
        List<Ace> m_orginalACL;
		/// <summary>
		/// This same list object is the grid's DataSource, so changes to it appear after
		/// RefreshDataSource.
		/// </summary>
		List<AceWrapper> m_aceWrapperList = new List<AceWrapper>();
		List<AceWrapper> m_selectedAceWrapper;
        /// <summary>
        /// Starts false, so both toolbar buttons stay disabled and permission cells stay read-only
        /// until Enable is set to true.
        /// </summary>
        bool m_bEnabled;
        RepositoryItemComboBox m_riACLEditor;

		/// <summary>
		/// The setter rebuilds the rows at once but does not touch the grid; call Populate or
		/// RefreshControls afterwards. Null is accepted and gives no rows.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public List<Ace> OriginalACL
		{
			get { return m_orginalACL; }
			set
			{
				m_orginalACL = value;
				GenerateDataSource();
			}
		}

		// ACLControl Public Methods
		public List<Ace> ChangedACL
		{
			// Builds a new list on each read, holding the AceValue of every row in current row
			// order; it is empty, never null, when there are no rows.
			get
			{
				List<Ace> aceList = new List<Ace>();

				if (m_aceWrapperList == null || m_aceWrapperList.Count == 0)
				{
					return aceList;
				}

				foreach (AceWrapper aceWrapper in m_aceWrapperList)
				{
					aceList.Add(aceWrapper.AceValue);
				}

				return aceList;
			}
		}

		/// <summary>
		/// Binding happens inside BeginUpdate/EndUpdate under a wait cursor; RefreshDataSource then
		/// makes the grid reread the list, which matters when the same list instance was already
		/// bound.
		/// </summary>
		public void Populate()
		{
			using (new CurrentCursorChanger(Cursors.WaitCursor))
			{
				m_securityGridView.BeginUpdate();

				m_securityGridControl.DataSource = m_aceWrapperList;

				SetButtonState();

				m_securityGridView.EndUpdate();
				m_securityGridControl.RefreshDataSource();
			}
		}

		/// <summary>
		/// Same rebinding as Populate without the wait cursor or update batching; used after rows
		/// are added or removed.
		/// </summary>
		public void RefreshControls()
		{
			m_securityGridControl.DataSource = m_aceWrapperList;
			m_securityGridControl.RefreshDataSource();

			SetButtonState();
		}

		public void ResetAdminDataMgr()
		{
			m_adminViewModel = null;
		}

		// End ACLControl Public Methods

		private void SetViewState()
		{
			// Enabled uses the theme's window text color; disabled uses gray text and, for a
			// top-level view only, paints the empty area with the grid control's back color.
			if (m_bEnabled)
			{
				m_securityGridView.Appearance.HeaderPanel.ForeColor = SkinUtils.ThemeState.WindowTextColor;
				m_securityGridView.Appearance.Row.ForeColor = SkinUtils.ThemeState.WindowTextColor;
				m_securityGridView.Appearance.Empty.BackColor = m_securityGridView.Appearance.Row.BackColor;
			}
			else
			{
				m_securityGridView.Appearance.HeaderPanel.ForeColor = SkinUtils.ThemeState.GrayTextColor;
				m_securityGridView.Appearance.Row.ForeColor = SkinUtils.ThemeState.GrayTextColor;
				if (m_securityGridView.ParentView == null)
				{
					m_securityGridView.Appearance.Empty.BackColor = m_securityGridControl.BackColor;
				}
			}

			if (m_securityGridView.Columns.Count == 0)
			{
				return;
			}

			// ForeColor overrides are honored only while disabled, so the enabled state falls back
			// to the skin's own colors.
			m_securityGridView.Appearance.HeaderPanel.Options.UseForeColor = !m_bEnabled;
			m_securityGridView.Appearance.Row.Options.UseForeColor = !m_bEnabled;

			m_securityGridView.OptionsHint.ShowCellHints = m_bEnabled;
			m_securityGridView.OptionsHint.ShowColumnHeaderHints = m_bEnabled;
			m_securityGridView.OptionsCustomization.AllowSort = m_bEnabled;

			// columns
			m_groupUserName.OptionsColumn.AllowEdit = false;
			m_groupUserName.OptionsColumn.AllowFocus = false;
			m_ColumnRead.OptionsColumn.AllowEdit = m_bEnabled;
			m_ColumnRead.OptionsColumn.AllowFocus = m_bEnabled;
			m_ColumnModify.OptionsColumn.AllowEdit = m_bEnabled;
			m_ColumnModify.OptionsColumn.AllowFocus = m_bEnabled;
			m_ColumnDelete.OptionsColumn.AllowEdit = m_bEnabled;
			m_ColumnDelete.OptionsColumn.AllowFocus = m_bEnabled;
			m_ColumnDownload.OptionsColumn.AllowEdit = m_bEnabled;
			m_ColumnDownload.OptionsColumn.AllowFocus = m_bEnabled;
		}

		/// <summary>
		/// Column FieldName values bind to properties of the AceWrapper rows by name, so they must
		/// match those property names exactly.
		/// </summary>
		private void Initialize()
		{
			m_allAccessObjects = new Dictionary<long, IAccessObject>();
			m_selectedGroupsUsers = new List<IAccessObject>();
			m_orginalACL = new List<Ace>();
			//views
			m_securityGridView.SelectionChanged += OnSecurityGridViewSelectionChanged;
			m_securityGridView.RowCellStyle += OnSecurityGridView_RowCellStyle;

			//columns
			m_groupUserIcon.FieldName = "ImageToUse";
            m_groupUserName.FieldName = "Name";
			m_groupUserName.Caption = Resource.SecurityTab_Name_Caption;
            m_ColumnRead.FieldName = "Read";
			m_ColumnRead.Caption = Resource.ACE_Read;
            m_ColumnModify.FieldName = "Modify";
			m_ColumnModify.Caption = Resource.ACE_Modify;
            m_ColumnDelete.FieldName = "Delete";
			m_ColumnDelete.Caption = Resource.ACE_Delete;
            m_ColumnDownload.FieldName = "Download";
			m_ColumnDownload.Caption = Resource.ACE_Download;

			// Security ACL Editor
			m_riACLEditor = new RepositoryItemComboBox();
			m_riACLEditor.TextEditStyle = TextEditStyles.HideTextEditor;
			// Item order matters: index 2 is the blank choice that OnEditorDropdownDrawItem draws
			// in italics; DropDownRows of 3 shows all three without scrolling.
			m_riACLEditor.Items.AddRange(new string[] { Resource.Transition_ACE_Allow, Resource.Transition_ACE_Deny, Resource.Transition_ACE_Blank });
			m_riACLEditor.DropDownRows = 3;
			m_riACLEditor.HotTrackItems = true;
			m_riACLEditor.AllowNullInput = DefaultBoolean.True;

			m_securityGridControl.RepositoryItems.Add(m_riACLEditor);
			m_ColumnRead.ColumnEdit = m_riACLEditor;
			m_ColumnModify.ColumnEdit = m_riACLEditor;
			m_ColumnDelete.ColumnEdit = m_riACLEditor;
			m_ColumnDownload.ColumnEdit = m_riACLEditor;

			m_securityGridView.SelectionChanged += OnSecurityGridViewSelectionChanged;
			m_riACLEditor.EditValueChanged += OnEditValueChanged;
			m_riACLEditor.DrawItem += OnEditorDropdownDrawItem;

			// At runtime these images replace the ones assigned in InitializeComponent.
			if (LicenseManager.UsageMode == LicenseUsageMode.Runtime)
			{
				m_btnAdd.Image = DocumentPSImages.GetImage(DocumentPSImages.ImageIds16.Add);
				m_btnRemove.Image = DocumentPSImages.GetImage(DocumentPSImages.ImageIds16.Remove);
			}

			// Runs while m_bEnabled is still false, so both buttons start disabled.
			SetButtonState();
			m_toolStrip.Renderer = new CustomToolStripSystemRenderer();
            m_securityGridView.CustomDrawEmptyForeground += m_securityGridView_CustomDrawEmptyForeground;
		}

        /// <summary>
        /// Centers the message horizontally, 5 pixels below the top of the empty area, wrapping at
        /// its width; for example, bounds 400 wide and text measured 199 wide become 200, so x =
        /// Left + (400 - 200) / 2 = Left + 100. Setting Handled stops the grid's default painting.
        /// </summary>
        void m_securityGridView_CustomDrawEmptyForeground(object sender, CustomDrawEventArgs e)
        {           
            // Draw a custom empty area message
            string message = Resource.UserAndGroupControlEmptyGridMessage;

            // Choose a brush to draw the string
            Font f = m_securityGridControl.Parent.Font;
            Brush br = new SolidBrush(SkinUtils.ThemeState.BrowserTextColor);

            // Calculate text coordinates
            Size sz = e.Graphics.MeasureString(message, f, e.Bounds.Width).ToSize();
            sz.Width += 1;
            int x = e.Bounds.Left + (e.Bounds.Width - sz.Width) / 2;
            int y = e.Bounds.Top + 5;

            // Draw the string
            Rectangle textR = new Rectangle(new Point(x, y), sz);
            e.Graphics.DrawString(message, f, br, textR);

            // The empty area has been painted
            e.Handled = true; 
        }

        /// <summary>
        /// Enabling resets every view appearance to default; disabling assigns gray text and the
        /// grid font to each one. SetViewState runs after this so its colors and column options
        /// take effect on top.
        /// </summary>
        public bool Enable
		{
			get { return m_bEnabled; }
			set
			{
				this.m_bEnabled = value;
				if (m_bEnabled)
				{
					m_securityGridView.Appearance.Reset();
				}
				else
				{
					AppearanceObject appearance = new AppearanceObject();
					appearance.ForeColor = Color.Gray;
					appearance.Font = m_securityGridControl.Font;

					foreach (AppearanceObject obj in m_securityGridView.Appearance)
					{
						obj.Assign(appearance);
					}
				}

				SetButtonState();
				SetViewState();
			}
		}

		/// <summary>
		/// Remove needs both the enabled state and at least one selected row; Add needs only the
		/// enabled state.
		/// </summary>
		private void SetButtonState()
		{
			this.m_btnAdd.Enabled = m_bEnabled;
			this.m_btnRemove.Enabled = m_bEnabled && m_securityGridView.SelectedRowsCount > 0;
		}

		/// <summary>
		/// Loads once per instance: while the map holds entries it returns at once. If no users or
		/// groups come back, the map stays empty and the next call tries again.
		/// </summary>
		private void GetAllGroupsAndUsers()
		{
			if (m_allAccessObjects != null && m_allAccessObjects.Count > 0)
			{
				return;
			}

			if (m_adminViewModel == null)
			{
				m_adminViewModel = new AdminViewModel();
			}

			List<IAccessObject> objects = new List<IAccessObject>();
			List<Connectivity.Request.Vault.Currency.User> users = m_adminViewModel.GetAllUsers();
			if (users != null && users.Count > 0)
			{
				objects = UserAccessObject.ToAccessObjects(users);
			}

			List<Connectivity.Request.Vault.Currency.Group> groups = m_adminViewModel.GetAllGroups(true);
			if (groups != null && groups.Count > 0)
			{
				objects.AddRange(GroupAccessObject.ToAccessObjects(groups));
			}

			if (objects.Count == 0)
			{
				return;
			}

			m_allAccessObjects.Clear();
			foreach (IAccessObject accessObject in objects)
			{
				if (!m_allAccessObjects.ContainsKey(accessObject.Id))
				{
					m_allAccessObjects.Add(accessObject.Id, accessObject);
				}
			}
		}

		/// <summary>
		/// Rows are cleared first so a null or empty ACL, or design mode, leaves no rows. ACEs
		/// whose GroupUserId is not loaded are dropped; for ids 5 and 9 with only 5 known, one row
		/// results and ChangedACL omits 9.
		/// </summary>
		private void GenerateDataSource()
		{
			m_selectedGroupsUsers.Clear();
			m_aceWrapperList.Clear();

			if (m_orginalACL == null || m_orginalACL.Count == 0)
			{
			    return;
			}

			// Design time early exit
			if (DesignMode)
			{
				return;
			}

			GetAllGroupsAndUsers();

			// Create a copy of m_originalACL
			List<Ace> workingACL = m_orginalACL.DeepCopy();

			workingACL.ForEach(a =>
			{
				if (m_allAccessObjects.ContainsKey(a.GroupUserId))
				{
					m_aceWrapperList.Add(new AceWrapper(a, m_allAccessObjects[a.GroupUserId]));
				}
			});
		}

		/// <summary>
		/// Reconciles rows with the chosen set. With rows for ids 1 and 2 and a choice of 2 and 3,
		/// id 3 gets a new Ace with default permissions, id 1's row is removed, addList holds the
		/// Ace for 3, removedList the Ace for 1, and rows end as 2, 3.
		/// </summary>
		private void UpdateAceList(List<IAccessObject> groupUsers, out List<Ace> addList, out List<Ace> removedList)
		{
			addList = new List<Ace>();
			removedList = new List<Ace>();

			List<AceWrapper> newAceWrapperList = new List<AceWrapper>();
			List<AceWrapper> removedAceWrapperList = new List<AceWrapper>();

			foreach (IAccessObject wrapper in groupUsers)
			{
				if (m_aceWrapperList.Find(aw => aw.GroupUserValue.Id == wrapper.Id) == null)
				{
					Ace ace = new Ace();
					ace.GroupUserId = wrapper.Id;
					ace.AccessPermissions = AceWrapper.GetDefaultAccessPermission();

					AceWrapper newAceWrapper = new AceWrapper(ace, wrapper);
					addList.Add(ace);
					newAceWrapperList.Add(newAceWrapper);
				}
			}

			foreach (AceWrapper aceWrapper in m_aceWrapperList)
			{
				AceWrapper aceW = aceWrapper;
				if (!groupUsers.Exists(user => aceW.GroupUserValue.Id == user.Id))
				{
					removedList.Add(aceWrapper.AceValue);
					removedAceWrapperList.Add(aceWrapper);
				}
			}

			m_aceWrapperList.AddRange(newAceWrapperList);
			foreach (AceWrapper removedAceWrapper in removedAceWrapperList)
			{
				m_aceWrapperList.Remove(removedAceWrapper);
			}

			RefreshControls();
		}

		/// <summary>
		/// Maps each selected row handle to its AceWrapper; handles whose row is not an AceWrapper
		/// are skipped. Returns an empty list when nothing is selected.
		/// </summary>
		private List<AceWrapper> GetSelectedAce()
		{
			AceWrapper aceWrapper = null;
			List<AceWrapper> selectedValue = new List<AceWrapper>();

			if (m_securityGridView.SelectedRowsCount != 0)
			{
				int[] selectedRows = m_securityGridView.GetSelectedRows();
				if (selectedRows.Length != 0)
				{
					for (int i = 0; i < selectedRows.Length; i++)
					{
						aceWrapper = m_securityGridView.GetRow(selectedRows[i]) as AceWrapper;
						if (aceWrapper != null)
						{
							selectedValue.Add(aceWrapper);
						}
					}
				}
			}

			return selectedValue;
		}

		// Event Handler

		private void OnSecurityAdd(object sender, EventArgs e)
		{
			// The dialog starts with the current rows' users and groups preselected; on OK its
			// selection replaces them. Errors are shown through Library.ShowError instead of
			// propagating.
			try
			{
				if (m_adminViewModel == null)
				{
					m_adminViewModel = new AdminViewModel();
				}

				GetAllGroupsAndUsers();

				using (AddUsersForm addUser = new AddUsersForm(m_adminViewModel))
				{
					List<IAccessObject> list = new List<IAccessObject>();
					foreach (AceWrapper wrapper in m_aceWrapperList)
					{
						list.Add(wrapper.GroupUserValue);
					}

					addUser.SelectedGroupUsers = list;
					if (addUser.ShowDialog() == DialogResult.OK)
					{
						List<Ace> addList = null;
						List<Ace> removedList = null;

						// Update ACE and Action list based on select list
						UpdateAceList(addUser.SelectedGroupUsers, out addList, out removedList);

						if (addList.Count > 0 || removedList.Count > 0)
						{

							// Raise ACLControl changed event
							if (OnStateACEAdded != null)
							{
								StateACEAddEventArgs stateACEAdded = new StateACEAddEventArgs(addList, removedList);
								OnStateACEAdded(this, stateACEAdded);
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				Library.ShowError(ex, null);
			}
		}

		/// <summary>
		/// Keeps the lowest selected row index, removes the selected rows, then clamps that index
		/// to the new last row and selects it. With rows 0 to 4 and rows 3 and 4 selected, three
		/// rows remain and row 2 is selected.
		/// </summary>
		private void OnSecurityRemove(object sender, EventArgs e)
		{
			try
			{
				if (m_securityGridView.SelectedRowsCount == 0)
				{
					return;
				}

				List<AceWrapper> selAceWrappers = GetSelectedAce();
				List<int> iRows = new List<int>();
                iRows.AddRange(m_securityGridView.GetSelectedRows());
				iRows.Sort();
				int firstselIndex = iRows[0];

				List<Ace> removedACLList = new List<Ace>();

				if (selAceWrappers != null)
				{
					foreach (AceWrapper selAceWrapper in selAceWrappers)
					{
						// Remove ACE from the Binding list.
						m_aceWrapperList.Remove(selAceWrapper);
						removedACLList.Add(selAceWrapper.AceValue);
					}
					RefreshControls();

					if (firstselIndex > m_securityGridView.RowCount - 1)
						firstselIndex = m_securityGridView.RowCount - 1;

					m_securityGridView.FocusedRowHandle = firstselIndex;
					m_securityGridView.ClearSelection();
					m_securityGridView.SelectRow(firstselIndex);
				}

				// Raise ACLControl changed event
				if (removedACLList.Count > 0 && OnStateACERemoved != null)
				{
					StateACERemoveEventArgs stateACERemoved = new StateACERemoveEventArgs(removedACLList);
					OnStateACERemoved(this, stateACERemoved);
				}
			}
			catch (Exception ex)
			{
				Library.ShowError(ex, null);
			}
		}

		/// <summary>
		/// Keeps the Remove button in step with the selection.
		/// </summary>
		private void OnSecurityGridViewSelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
		{
			SetButtonState();
		}

		/// <summary>
		/// Only in the default theme, selected rows get white text for contrast; invalid handles
		/// and other themes keep their styling.
		/// </summary>
		private void OnSecurityGridView_RowCellStyle(object sender, RowCellStyleEventArgs e)
		{
			//Avoid messing up a group row styles.
			if (e.RowHandle == DevExpress.XtraGrid.GridControl.InvalidRowHandle || !SkinUtils.WinFormsTheme.Instance.IsDefault)
			{
				return;
			}

			//Provide contrast between selected and non selected items
			foreach (int iRow in m_securityGridView.GetSelectedRows())
			{
				if (iRow == e.RowHandle)
				{
					e.Appearance.ForeColor = Color.White;
					return;
				}
			}
		}

		/// <summary>
		/// CloseEditor commits the combo value into the row before the selection is read. The event
		/// reports every selected row's Ace, not just the edited cell's row, and is skipped when
		/// nothing is subscribed or nothing is selected.
		/// </summary>
		private void OnEditValueChanged(object sender, EventArgs e)
		{
			// commit a control changed
			m_securityGridView.CloseEditor();

			// Raise Ace edited event
			if (OnStateACEEdit == null)
			{
				return;
			}

			m_selectedAceWrapper = GetSelectedAce();
			if (m_selectedAceWrapper.Count < 1)
			{
				return;
			}

			List<Ace> selectedAceValues = new List<Ace>();
			foreach(AceWrapper aceWrapper in m_selectedAceWrapper)
			{
				selectedAceValues.Add(aceWrapper.AceValue);
			}

			StateACEEditedEventArgs stateACEEdited = new StateACEEditedEventArgs(selectedAceValues);
			OnStateACEEdit(this, stateACEEdited);
		}

		/// <summary>
		/// Index 2 is the third combo item added in Initialize, the blank choice, which is drawn in
		/// italics.
		/// </summary>
		private void OnEditorDropdownDrawItem(object sender, ListBoxDrawItemEventArgs e)
		{
			if (e.Index == 2)
			{
				e.Appearance.Font = new Font(e.Appearance.Font, FontStyle.Italic);
			}
		}
	}
}
