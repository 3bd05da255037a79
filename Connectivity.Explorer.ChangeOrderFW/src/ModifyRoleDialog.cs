/*
 * Shows a dialog with two grids, one bound to the full role list and one to the member roles, and
 * lets the user move roles between them with Add and Delete. The second constructor binds the
 * caller's two lists directly to the grids, and the click handlers edit the member list in place
 * and then refresh its grid. Focus and focused-row events on either grid call ConfigureAddButton
 * or ConfigureDeleteButton. These enable one button from the focused role's Addable or Removable
 * flag and turn the other button off. The caller reads MemberRoles after the dialog closes.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Windows.Forms;

using Connectivity.Common;
using Connectivity.Explorer.Framework;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using Connectivity.Services.ChangeOrder;


#endregion

namespace Connectivity.Explorer.ChangeOrderFW
{
	/// <summary>
	/// Summary description for ModifyRoleDialog.
	/// </summary>
	public class ModifyRoleDialog : ExplorerDialog
	{
		#region Constructor and destructor

		/// <summary>
		/// Designer-only constructor: no lists are bound, so the grids stay empty.
		/// </summary>
		public ModifyRoleDialog()
		{
			InitializeComponent();
			this.Text = Resource.IDS_MODIFYROLEDIALOG_TITLE;
		}

        /// <summary>
        /// memberRoles backs the selected grid and is changed by Add and Delete; allRoles backs the
        /// available grid and is only read, so a role stays listed there after it has been added.
        /// </summary>
        public ModifyRoleDialog(System.Collections.Generic.List<RoutingRoleDataForGrid> memberRoles, System.Collections.Generic.List<RoutingRoleDataForGrid> allRoles)
        {
            InitializeComponent();

            // The lists are stored without copying, so every add and delete changes the caller's
            // own lists, and MemberRoles hands back that same list.
            m_memberRolesLocal = memberRoles;
            m_allRolesLocal = allRoles;
            SetDataSource(m_memberRolesLocal, m_allRolesLocal);

            // Both buttons stay off until a grid row gets focus and the matching Configure method
            // decides.
            this.deleteButton.Enabled = false;
            this.addButton.Enabled = false;

            this.Text = Resource.IDS_MODIFYROLEDIALOG_TITLE;

            // Both GotFocus and FocusedRowChanged are hooked, so the buttons update when the user
            // clicks into a grid without moving its focused row, as well as when the focused row
            // moves.
            this.availableRolesGridView.GotFocus += new EventHandler(alvailableRolesGridView_GotFocus);
            this.availableRolesGridView.FocusedRowChanged += new FocusedRowChangedEventHandler(availableRolesGridView_FocusedRowChanged);
            this.selectedRolesGridView.GotFocus += new EventHandler(selectedRolesGridView_GotFocus);
            this.selectedRolesGridView.FocusedRowChanged += new FocusedRowChangedEventHandler(selectedRolesGridView_FocusedRowChanged);
        }

		#endregion

		#region Properties

        /// <summary>
        /// Cancel does not undo changes to this list, so it reflects every Add and Delete made
        /// before the dialog closed, whatever the dialog result.
        /// </summary>
        public System.Collections.Generic.List<RoutingRoleDataForGrid> MemberRoles
		{
			get{return m_memberRolesLocal;}
		}

		#endregion

		#region Overridden methods

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ModifyRoleDialog));
			this.availableRolesLabel = new System.Windows.Forms.Label();
			this.selectedRolesLabel = new System.Windows.Forms.Label();
			this.availableRolesGridControl = new DevExpress.XtraGrid.GridControl();
			this.availableRolesGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.selectedRolesGridControl = new DevExpress.XtraGrid.GridControl();
			this.selectedRolesGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.addButton = new System.Windows.Forms.Button();
			this.deleteButton = new System.Windows.Forms.Button();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.helpButton = new System.Windows.Forms.Button();
			this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
			((System.ComponentModel.ISupportInitialize)(this.availableRolesGridControl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.availableRolesGridView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.selectedRolesGridControl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.selectedRolesGridView)).BeginInit();
			this.SuspendLayout();
			// 
			// availableRolesLabel
			// 
			resources.ApplyResources(this.availableRolesLabel, "availableRolesLabel");
			this.availableRolesLabel.Name = "availableRolesLabel";
			this.m_helpProviderDialog.SetShowHelp(this.availableRolesLabel, ((bool)(resources.GetObject("availableRolesLabel.ShowHelp"))));
			// 
			// selectedRolesLabel
			// 
			resources.ApplyResources(this.selectedRolesLabel, "selectedRolesLabel");
			this.selectedRolesLabel.Name = "selectedRolesLabel";
			this.m_helpProviderDialog.SetShowHelp(this.selectedRolesLabel, ((bool)(resources.GetObject("selectedRolesLabel.ShowHelp"))));
			// 
			// availableRolesGridControl
			// 
			this.availableRolesGridControl.EmbeddedNavigator.Name = "";
			resources.ApplyResources(this.availableRolesGridControl, "availableRolesGridControl");
			this.availableRolesGridControl.MainView = this.availableRolesGridView;
			this.availableRolesGridControl.Name = "availableRolesGridControl";
			this.m_helpProviderDialog.SetShowHelp(this.availableRolesGridControl, ((bool)(resources.GetObject("availableRolesGridControl.ShowHelp"))));
			this.availableRolesGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
																													 this.availableRolesGridView});
			// 
			// availableRolesGridView
			// 
			this.availableRolesGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
																										   this.gridColumn1});
			this.availableRolesGridView.GridControl = this.availableRolesGridControl;
			resources.ApplyResources(this.availableRolesGridView, "availableRolesGridView");
			this.availableRolesGridView.Name = "availableRolesGridView";
			this.availableRolesGridView.OptionsBehavior.Editable = false;
			this.availableRolesGridView.OptionsView.ShowColumnHeaders = false;
			this.availableRolesGridView.OptionsView.ShowGroupPanel = false;
			this.availableRolesGridView.OptionsView.ShowIndicator = false;
			// 
			// selectedRolesGridControl
			// 
			this.selectedRolesGridControl.EmbeddedNavigator.Name = "";
			resources.ApplyResources(this.selectedRolesGridControl, "selectedRolesGridControl");
			this.selectedRolesGridControl.MainView = this.selectedRolesGridView;
			this.selectedRolesGridControl.Name = "selectedRolesGridControl";
			this.m_helpProviderDialog.SetShowHelp(this.selectedRolesGridControl, ((bool)(resources.GetObject("selectedRolesGridControl.ShowHelp"))));
			this.selectedRolesGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
																													this.selectedRolesGridView});
			// 
			// selectedRolesGridView
			// 
			this.selectedRolesGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
																										 this.gridColumn2});
			this.selectedRolesGridView.GridControl = this.selectedRolesGridControl;
			resources.ApplyResources(this.selectedRolesGridView, "selectedRolesGridView");
			this.selectedRolesGridView.Name = "selectedRolesGridView";
			this.selectedRolesGridView.OptionsBehavior.Editable = false;
			this.selectedRolesGridView.OptionsView.ShowColumnHeaders = false;
			this.selectedRolesGridView.OptionsView.ShowGroupPanel = false;
			this.selectedRolesGridView.OptionsView.ShowIndicator = false;
			// 
			// addButton
			// 
			resources.ApplyResources(this.addButton, "addButton");
			this.addButton.Name = "addButton";
			this.m_helpProviderDialog.SetShowHelp(this.addButton, ((bool)(resources.GetObject("addButton.ShowHelp"))));
			this.addButton.Click += new System.EventHandler(this.addButton_Click);
			// 
			// deleteButton
			// 
			resources.ApplyResources(this.deleteButton, "deleteButton");
			this.deleteButton.Name = "deleteButton";
			this.m_helpProviderDialog.SetShowHelp(this.deleteButton, ((bool)(resources.GetObject("deleteButton.ShowHelp"))));
			this.deleteButton.Click += new System.EventHandler(this.deleteButton_Click);
			// 
			// okButton
			// 
			resources.ApplyResources(this.okButton, "okButton");
			this.okButton.Name = "okButton";
			this.m_helpProviderDialog.SetShowHelp(this.okButton, ((bool)(resources.GetObject("okButton.ShowHelp"))));
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.cancelButton, "cancelButton");
			this.cancelButton.Name = "cancelButton";
			this.m_helpProviderDialog.SetShowHelp(this.cancelButton, ((bool)(resources.GetObject("cancelButton.ShowHelp"))));
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// helpButton
			// 
			resources.ApplyResources(this.helpButton, "helpButton");
			this.helpButton.Name = "helpButton";
			this.m_helpProviderDialog.SetShowHelp(this.helpButton, ((bool)(resources.GetObject("helpButton.ShowHelp"))));
			this.helpButton.Click += new System.EventHandler(this.helpButton_Click);
			// 
			// gridColumn1
			// 
			resources.ApplyResources(this.gridColumn1, "gridColumn1");
			this.gridColumn1.FieldName = "RoleName";
			this.gridColumn1.Name = "gridColumn1";
			// 
			// gridColumn2
			// 
			resources.ApplyResources(this.gridColumn2, "gridColumn2");
			this.gridColumn2.FieldName = "RoleName";
			this.gridColumn2.Name = "gridColumn2";
			// 
			// ModifyRoleDialog
			// 
			this.AcceptButton = this.okButton;
			resources.ApplyResources(this, "$this");
			this.CancelButton = this.cancelButton;
			this.Controls.Add(this.availableRolesGridControl);
			this.Controls.Add(this.selectedRolesGridControl);
			this.Controls.Add(this.helpButton);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.deleteButton);
			this.Controls.Add(this.addButton);
			this.Controls.Add(this.selectedRolesLabel);
			this.Controls.Add(this.availableRolesLabel);
			this.m_helpProviderDialog.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.HelpKeyword = "ID_pscomodifyroleref.htm";
			this.m_helpProviderDialog.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
			this.Name = "ModifyRoleDialog";
			this.m_helpProviderDialog.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
			((System.ComponentModel.ISupportInitialize)(this.availableRolesGridControl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.availableRolesGridView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.selectedRolesGridControl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.selectedRolesGridView)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region Event handling code

		/// <summary>
		/// Looks up the focused available role by name in m_allRolesLocal and inserts that entry
		/// into the member list in RoleId order.
		/// </summary>
		private void addButton_Click(object sender, EventArgs e)
		{
			string roleName = string.Empty;
			
            // Works only with a single selected row; the focused row supplies the role name.
            if (this.availableRolesGridView.SelectedRowsCount != 1) return;

            // The name from the focused row is the only key used to find the role in
            // m_allRolesLocal.
            roleName = this.availableRolesGridView.GetRowCellValue(this.availableRolesGridView.FocusedRowHandle, this.availableRolesGridView.Columns["RoleName"]).ToString();

			// Roles are matched by RoleName, so two roles sharing a name count as one.
			foreach(RoutingRoleDataForGrid availableRole in m_allRolesLocal)
			{                
				if(roleName == availableRole.RoleName)
				{
					int i;
					// Inserts before the first member with a larger RoleId, which keeps the list
					// in ascending RoleId order if it already was. Example: ids 2, 5, 9 plus 7
					// gives 2, 5, 7, 9.
					for (i=0; i<m_memberRolesLocal.Count; i++)
					{
						RoutingRoleDataForGrid currRole = m_memberRolesLocal[i];
						if (availableRole.RoleId < currRole.RoleId)
						{
							m_memberRolesLocal.Insert(i, availableRole);
							break;
						}
					}
					// The loop found no larger RoleId, so the role goes at the end; an empty list
					// also lands here.
					if (i == m_memberRolesLocal.Count) m_memberRolesLocal.Add(availableRole);

					// Turned off straight away so the role just added can't be added twice;
					// ConfigureAddButton re-enables it only for a role not yet in the list.
					this.addButton.Enabled = false;
					// A List<T> data source raises no change notifications, so the grid shows the
					// new row only after this refresh.
					this.selectedRolesGridControl.RefreshDataSource();
					// Needed because the list changed and the enumerator would throw on its next
					// step.
					break;
				}

			}
		}

		/// <summary>
		/// Removes the first member whose RoleName equals the focused row's name, then decides the
		/// Delete button's state again from the rows that are left.
		/// </summary>
		private void deleteButton_Click(object sender, EventArgs e)
		{
			string roleName = string.Empty;

			// Same single-row rule as Add: with no selected row, or with several, nothing happens.
			if (this.selectedRolesGridView.SelectedRowsCount != 1) return;

            roleName = this.selectedRolesGridView.GetRowCellValue(this.selectedRolesGridView.FocusedRowHandle, this.selectedRolesGridView.Columns["RoleName"]).ToString();
			
			foreach(RoutingRoleDataForGrid selectedRole in m_memberRolesLocal)
			{                
				if(roleName == selectedRole.RoleName)
				{
					// Removing inside foreach is only valid because of the break that follows.
					m_memberRolesLocal.Remove(selectedRole);
					// Refreshed before RowCount is read below, so that count already excludes the
					// removed role.
					this.selectedRolesGridControl.RefreshDataSource();
					break;
				}
			}
			// Delete stays on only while more than one row is left, so the last selected role
			// can't be removed.
			if (this.selectedRolesGridView.RowCount > 1)
				ConfigureDeleteButton();
			else
				this.deleteButton.Enabled = false;
		}

		/// <summary>
		/// Sets OK before closing so that ShowDialog returns OK; the member list is accepted as it
		/// stands, with no further checks.
		/// </summary>
		private void okButton_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.OK;
			this.Close();	
		}

		/// <summary>
		/// The designer gives cancelButton a DialogResult of Cancel, so closing here returns
		/// Cancel; edits already made to the member list are not rolled back.
		/// </summary>
		private void cancelButton_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		private void helpButton_Click(object sender, System.EventArgs e)
		{
			this.ShowHelp();
		}

        /// <summary>
        /// Moving within the available grid evaluates Add again for the newly focused role.
        /// </summary>
        private void availableRolesGridView_FocusedRowChanged(Object sender, FocusedRowChangedEventArgs e)
        {
            ConfigureAddButton();
        }

        private void selectedRolesGridView_FocusedRowChanged(Object sender, FocusedRowChangedEventArgs e)
        {
            ConfigureDeleteButton();
        }

        private void alvailableRolesGridView_GotFocus(Object sender, EventArgs e)
        {
            ConfigureAddButton();
        }

        private void selectedRolesGridView_GotFocus(Object sender, EventArgs e)
        {
            ConfigureDeleteButton();
        }
		#endregion

		#region Private methods

        /// <summary>
        /// Binds the grids to the lists themselves, so later edits to memberRoles appear once
        /// selectedRolesGridControl is refreshed.
        /// </summary>
        private void SetDataSource(System.Collections.Generic.List<RoutingRoleDataForGrid> memberRoles, System.Collections.Generic.List<RoutingRoleDataForGrid> allRoles)
        {
            selectedRolesGridControl.DataSource = memberRoles;
            availableRolesGridControl.DataSource = allRoles;
        }

        /// <summary>
        /// Add is enabled only when the focused role is Addable and not already a member. Delete is
        /// always turned off, so only the focused grid's button is active. With no rows, Add keeps
        /// its state.
        /// </summary>
        private void ConfigureAddButton()
        {
            // The guard is needed because the focused row's cell value is read below, and an empty
            // grid has no row to read.
            if (availableRolesGridView.RowCount > 0)
            {
                m_enableAdd = true;
                string roleName = availableRolesGridView.GetRowCellValue(availableRolesGridView.FocusedRowHandle, this.availableRolesGridView.Columns["RoleName"]).ToString();
                foreach (RoutingRoleDataForGrid role in m_allRolesLocal)
                {
                    if (roleName == role.RoleName)
                    {
                        // Addable sets the starting value, and the member scan below can only
                        // lower it to false. Example: a role that is Addable but already a member
                        // gives false.
                        m_enableAdd = role.Addable;
                        foreach (RoutingRoleDataForGrid currRole in m_memberRolesLocal)
                        {
                            if (roleName == currRole.RoleName)
                            {
                                m_enableAdd = false;
                                break;
                            }
                        }
                        break;
                    }
                }
                this.addButton.Enabled = m_enableAdd;
            }
            this.deleteButton.Enabled = false;
        }

        /// <summary>
        /// Needs at least two rows, so the list never drops to zero roles. The loop has no break,
        /// so the last member with the focused name decides Removable. Add is always turned off.
        /// </summary>
        private void ConfigureDeleteButton()
        {
            if (selectedRolesGridView.RowCount > 1)
            {
                m_enableDelete = true;
                string roleName = selectedRolesGridView.GetRowCellValue(selectedRolesGridView.FocusedRowHandle, selectedRolesGridView.Columns["RoleName"]).ToString();
                foreach (RoutingRoleDataForGrid role in m_memberRolesLocal)
                {
                    if (roleName == role.RoleName)
                    {
                        m_enableDelete = role.Removable;
                    }
                }
                this.deleteButton.Enabled = m_enableDelete;
            }
            this.addButton.Enabled = false;
        }
		#endregion

		#region Member variables
        /// <summary>
        /// Replaced by the caller's lists in the second constructor; the designer constructor
        /// leaves these empty lists unbound.
        /// </summary>
        private System.Collections.Generic.List<RoutingRoleDataForGrid> m_memberRolesLocal = new System.Collections.Generic.List<RoutingRoleDataForGrid>();
        private System.Collections.Generic.List<RoutingRoleDataForGrid> m_allRolesLocal = new System.Collections.Generic.List<RoutingRoleDataForGrid>();
        /// <summary>
        /// Scratch results for the Configure methods, each of which assigns its flag before reading
        /// it.
        /// </summary>
        private bool m_enableAdd = true;
        private bool m_enableDelete = true;
        private System.Windows.Forms.Button addButton;
        private System.Windows.Forms.Button deleteButton;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button helpButton;
        private System.Windows.Forms.Label availableRolesLabel;
        private System.Windows.Forms.Label selectedRolesLabel;
        private DevExpress.XtraGrid.GridControl availableRolesGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView availableRolesGridView;
		private DevExpress.XtraGrid.GridControl selectedRolesGridControl;
		private DevExpress.XtraGrid.Views.Grid.GridView selectedRolesGridView;

        /// <summary>
        /// Stays null here; Dispose checks for null before disposing it.
        /// </summary>
        private System.ComponentModel.Container components = null;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
		#endregion Member variables
	}
}
