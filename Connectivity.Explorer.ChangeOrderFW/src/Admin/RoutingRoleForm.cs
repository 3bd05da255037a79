/*
 * Lets the user edit the routing roles of one or more members by moving roles between a grid of
 * available roles and a grid of assigned roles. The constructor takes the caller's lists, sorts
 * them in place and keeps a copy of the assigned list. Add and Remove change the assigned list
 * directly, and RefreshSelectedRolesGrid re-sorts, rebinds and updates OK. Selection and focus
 * events run ConfigUI to enable Add and Remove, then turn off the button of the other grid.
 * Closing with any result other than OK puts the copy back into the caller's list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Connectivity.Services.ChangeOrder;
using DevExpress.Data;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Connectivity.Common;
using Connectivity.Explorer.Framework;
using Autodesk.DataManagement.Client.Framework.Forms;

namespace Connectivity.Explorer.ChangeOrderFW.Admin
{
	/// <summary>
	/// Derives from XtraExplorerDialog, which supplies the m_helpProviderDialog and ShowHelp used
	/// here, since neither is declared in this class.
	/// </summary>
	public class RoutingRoleForm : XtraExplorerDialog
	{
		private DevExpress.XtraGrid.GridControl m_availableRoleGrid;
		private DevExpress.XtraGrid.Views.Grid.GridView m_availableRoleGridView;
		private DevExpress.XtraGrid.GridControl m_selectedRoleGrid;
		private DevExpress.XtraGrid.Views.Grid.GridView m_selectedRoleGridView;
		private DevExpress.XtraEditors.SimpleButton m_ok;
		private DevExpress.XtraEditors.SimpleButton m_cancel;
		private DevExpress.XtraEditors.SimpleButton m_help;
		private DevExpress.XtraEditors.SimpleButton m_addBtn;
		private DevExpress.XtraEditors.SimpleButton m_removeBtn;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Replaced by the caller's userRoles in the constructor, so add, remove and restore all
        /// change the caller's own list object.
        /// </summary>
        List<RoutingRoleDataForGrid> m_currentRoles = new List<RoutingRoleDataForGrid>();
        /// <summary>
        /// Read by both m_cancel_Click and the FormClosing handler to undo every change.
        /// </summary>
        List<RoutingRoleDataForGrid> m_bakupRoles = new List<RoutingRoleDataForGrid>();
        /// <summary>
        /// Both columns bind to the RoleName property of the role objects.
        /// </summary>
        DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
        DevExpress.XtraGrid.Columns.GridColumn gridColumn2;

        /// <summary>
        /// Bound to the left grid and only read after the constructor sorts it, which also reorders
        /// the caller's list.
        /// </summary>
        List<RoutingRoleDataForGrid> m_availableRoles = new List<RoutingRoleDataForGrid>();

        /// <summary>
        /// Edits the caller's userRoles list in place: it is sorted here and grows and shrinks as
        /// roles are added or removed. Cancel puts its contents back, so the caller can read the
        /// list after either result.
        /// </summary>
        public RoutingRoleForm(List<RoutingDataForGrid> selectedmembers, List<RoutingRoleDataForGrid> availableRoles, List<RoutingRoleDataForGrid> userRoles)
        {
            InitializeComponent();

            // Exactly one member puts that user's name in the title; zero or several members use
            // the generic text.
            this.Text = selectedmembers.Count == 1 ? string.Format(Resource.EditRolesSingleUser, selectedmembers[0].UserName) :
                    Resource.EditRolesMultipleUsers;

            m_availableRoles = availableRoles;
            m_currentRoles = userRoles;
            // List.Sort uses the role type's default comparison and reorders the caller's lists
            // themselves.
            m_availableRoles.Sort();
            m_currentRoles.Sort();

            // Snapshot taken after sorting, so Cancel restores the same entries in sorted order.
            m_bakupRoles = new List<RoutingRoleDataForGrid>(m_currentRoles);
            // Runs on every close, including the title-bar close button, so only an OK result
            // keeps the edits.
            this.FormClosing += delegate(object sender, FormClosingEventArgs e)
            {
                if (this.DialogResult != DialogResult.OK)
                {
                    m_currentRoles.Clear();
                    m_currentRoles.AddRange(m_bakupRoles);
                }
            };
            Autodesk.DataManagement.Client.Framework.Forms.SkinUtils.WinFormsTheme.Instance.ApplyThemeToForm(this);
        }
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RoutingRoleForm));
            this.m_availableRoleGrid = new DevExpress.XtraGrid.GridControl();
            this.m_availableRoleGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_selectedRoleGrid = new DevExpress.XtraGrid.GridControl();
            this.m_selectedRoleGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_ok = new DevExpress.XtraEditors.SimpleButton();
            this.m_cancel = new DevExpress.XtraEditors.SimpleButton();
            this.m_help = new DevExpress.XtraEditors.SimpleButton();
            this.m_addBtn = new DevExpress.XtraEditors.SimpleButton();
            this.m_removeBtn = new DevExpress.XtraEditors.SimpleButton();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.m_availableRoleGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_availableRoleGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_selectedRoleGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_selectedRoleGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // m_availableRoleGrid
            // 
            this.m_availableRoleGrid.AllowDrop = true;
            resources.ApplyResources(this.m_availableRoleGrid, "m_availableRoleGrid");
            this.m_availableRoleGrid.MainView = this.m_availableRoleGridView;
            this.m_availableRoleGrid.Name = "m_availableRoleGrid";
            this.m_helpProviderDialog.SetShowHelp(this.m_availableRoleGrid, ((bool)(resources.GetObject("m_availableRoleGrid.ShowHelp"))));
            this.m_availableRoleGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.m_availableRoleGridView});
            this.m_availableRoleGrid.GotFocus += new System.EventHandler(this.m_availableRoleGrid_GotFocus);
            // 
            // m_availableRoleGridView
            // 
            this.m_availableRoleGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn1});
            this.m_availableRoleGridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.m_availableRoleGridView.GridControl = this.m_availableRoleGrid;
            resources.ApplyResources(this.m_availableRoleGridView, "m_availableRoleGridView");
            this.m_availableRoleGridView.Name = "m_availableRoleGridView";
            this.m_availableRoleGridView.OptionsBehavior.Editable = false;
            this.m_availableRoleGridView.OptionsCustomization.AllowColumnMoving = false;
            this.m_availableRoleGridView.OptionsCustomization.AllowFilter = false;
            this.m_availableRoleGridView.OptionsCustomization.AllowGroup = false;
            this.m_availableRoleGridView.OptionsCustomization.AllowSort = false;
            this.m_availableRoleGridView.OptionsMenu.EnableColumnMenu = false;
            this.m_availableRoleGridView.OptionsMenu.EnableFooterMenu = false;
            this.m_availableRoleGridView.OptionsMenu.EnableGroupPanelMenu = false;
            this.m_availableRoleGridView.OptionsNavigation.UseTabKey = false;
            this.m_availableRoleGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.m_availableRoleGridView.OptionsSelection.MultiSelect = true;
            this.m_availableRoleGridView.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.m_availableRoleGridView.OptionsView.ShowGroupPanel = false;
            this.m_availableRoleGridView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.m_availableRoleGridView_FocusedRowChanged);
            this.m_availableRoleGridView.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.m_availableRoleGridView_SelectionChanged);
            // 
            // gridColumn1
            // 
            resources.ApplyResources(this.gridColumn1, "gridColumn1");
            this.gridColumn1.FieldName = "RoleName";
            this.gridColumn1.Name = "gridColumn1";
            // 
            // m_selectedRoleGrid
            // 
            this.m_selectedRoleGrid.AllowDrop = true;
            resources.ApplyResources(this.m_selectedRoleGrid, "m_selectedRoleGrid");
            this.m_selectedRoleGrid.MainView = this.m_selectedRoleGridView;
            this.m_selectedRoleGrid.Name = "m_selectedRoleGrid";
            this.m_helpProviderDialog.SetShowHelp(this.m_selectedRoleGrid, ((bool)(resources.GetObject("m_selectedRoleGrid.ShowHelp"))));
            this.m_selectedRoleGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.m_selectedRoleGridView});
            this.m_selectedRoleGrid.GotFocus += new System.EventHandler(this.m_selectedRoleGrid_GotFocus);
            // 
            // m_selectedRoleGridView
            // 
            this.m_selectedRoleGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn2});
            this.m_selectedRoleGridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.m_selectedRoleGridView.GridControl = this.m_selectedRoleGrid;
            resources.ApplyResources(this.m_selectedRoleGridView, "m_selectedRoleGridView");
            this.m_selectedRoleGridView.Name = "m_selectedRoleGridView";
            this.m_selectedRoleGridView.OptionsBehavior.Editable = false;
            this.m_selectedRoleGridView.OptionsCustomization.AllowColumnMoving = false;
            this.m_selectedRoleGridView.OptionsCustomization.AllowFilter = false;
            this.m_selectedRoleGridView.OptionsCustomization.AllowGroup = false;
            this.m_selectedRoleGridView.OptionsCustomization.AllowRowSizing = true;
            this.m_selectedRoleGridView.OptionsCustomization.AllowSort = false;
            this.m_selectedRoleGridView.OptionsMenu.EnableColumnMenu = false;
            this.m_selectedRoleGridView.OptionsMenu.EnableFooterMenu = false;
            this.m_selectedRoleGridView.OptionsMenu.EnableGroupPanelMenu = false;
            this.m_selectedRoleGridView.OptionsNavigation.UseTabKey = false;
            this.m_selectedRoleGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.m_selectedRoleGridView.OptionsSelection.MultiSelect = true;
            this.m_selectedRoleGridView.OptionsView.ShowGroupedColumns = true;
            this.m_selectedRoleGridView.OptionsView.ShowGroupPanel = false;
            this.m_selectedRoleGridView.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.m_selectedRoleGridView_SelectionChanged);
            // 
            // gridColumn2
            // 
            resources.ApplyResources(this.gridColumn2, "gridColumn2");
            this.gridColumn2.FieldName = "RoleName";
            this.gridColumn2.Name = "gridColumn2";
            // 
            // m_ok
            // 
            resources.ApplyResources(this.m_ok, "m_ok");
            this.m_ok.Name = "m_ok";
            this.m_helpProviderDialog.SetShowHelp(this.m_ok, ((bool)(resources.GetObject("m_ok.ShowHelp"))));
            this.m_ok.Click += new System.EventHandler(this.m_ok_Click);
            // 
            // m_cancel
            // 
            this.m_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.m_cancel, "m_cancel");
            this.m_cancel.Name = "m_cancel";
            this.m_helpProviderDialog.SetShowHelp(this.m_cancel, ((bool)(resources.GetObject("m_cancel.ShowHelp"))));
            this.m_cancel.Click += new System.EventHandler(this.m_cancel_Click);
            // 
            // m_help
            // 
            resources.ApplyResources(this.m_help, "m_help");
            this.m_help.Name = "m_help";
            this.m_helpProviderDialog.SetShowHelp(this.m_help, ((bool)(resources.GetObject("m_help.ShowHelp"))));
            this.m_help.Click += new System.EventHandler(this.m_help_Click);
            // 
            // m_addBtn
            // 
            resources.ApplyResources(this.m_addBtn, "m_addBtn");
            this.m_addBtn.Name = "m_addBtn";
            this.m_helpProviderDialog.SetShowHelp(this.m_addBtn, ((bool)(resources.GetObject("m_addBtn.ShowHelp"))));
            this.m_addBtn.Click += new System.EventHandler(this.m_addBtn_Click);
            // 
            // m_removeBtn
            // 
            resources.ApplyResources(this.m_removeBtn, "m_removeBtn");
            this.m_removeBtn.Name = "m_removeBtn";
            this.m_helpProviderDialog.SetShowHelp(this.m_removeBtn, ((bool)(resources.GetObject("m_removeBtn.ShowHelp"))));
            this.m_removeBtn.Click += new System.EventHandler(this.m_removeBtn_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            this.m_helpProviderDialog.SetShowHelp(this.label1, ((bool)(resources.GetObject("label1.ShowHelp"))));
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            this.m_helpProviderDialog.SetShowHelp(this.label2, ((bool)(resources.GetObject("label2.ShowHelp"))));
            // 
            // RoutingRoleForm
            // 
            this.AcceptButton = this.m_ok;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.m_cancel;
            this.Controls.Add(this.m_selectedRoleGrid);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.m_removeBtn);
            this.Controls.Add(this.m_addBtn);
            this.Controls.Add(this.m_help);
            this.Controls.Add(this.m_cancel);
            this.Controls.Add(this.m_ok);
            this.Controls.Add(this.m_availableRoleGrid);
            this.HelpKeyword = "ID_pscoadmineditrolesref.htm";
            this.m_helpProviderDialog.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.m_helpProviderDialog.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "RoutingRoleForm";
            this.m_helpProviderDialog.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.Load += new System.EventHandler(this.RoutingRoleForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.m_availableRoleGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_availableRoleGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_selectedRoleGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_selectedRoleGridView)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

        private void m_addBtn_Click(object sender, EventArgs e)
        {
            // Contains skips roles already assigned, so adding the same role twice does not create
            // a duplicate.
            foreach (int row in m_availableRoleGridView.GetSelectedRows())
            {
                // Whether a role counts as already assigned depends on the role type's Equals, as
                // List.Contains uses default equality.
                RoutingRoleDataForGrid roleGrid = m_availableRoleGridView.GetRow(row) as RoutingRoleDataForGrid;
                if (!m_currentRoles.Contains(roleGrid))
                {
                    m_currentRoles.Add(roleGrid);
                }
            }

            RefreshSelectedRolesGrid();

            // Moving focus to the assigned grid raises its GotFocus handler, which reconfigures
            // Remove and turns Add off.
            m_selectedRoleGrid.Select();
        }

        private void m_removeBtn_Click(object sender, EventArgs e)
        {
            // With nothing selected the lists, grid and buttons stay as they are.
            if (m_selectedRoleGridView.SelectedRowsCount == 0)
            {
                return;
            }
            // Row handles are read into a separate list first because removing from the bound list
            // while walking the selected rows would shift the remaining handles.
            List<RoutingRoleDataForGrid> selectedRoles = new List<RoutingRoleDataForGrid>();
            foreach (int row in m_selectedRoleGridView.GetSelectedRows())
            {
                RoutingRoleDataForGrid roleGrid = m_selectedRoleGridView.GetRow(row) as RoutingRoleDataForGrid;
                selectedRoles.Add(roleGrid);
            }

            foreach (RoutingRoleDataForGrid selectedRolGrid in selectedRoles)
            {
                if (m_currentRoles.Contains(selectedRolGrid))
                {
                    m_currentRoles.Remove(selectedRolGrid);
                }
            }

            // Re-sorting and rebinding also reruns SetOKButtonState.
            RefreshSelectedRolesGrid();

            // A routing member must keep at least one role, so removal stops once a single role
            // remains.
            if (m_currentRoles.Count == 1)
            {
                m_removeBtn.Enabled = false;
            }

            // Focus returns to the available grid, whose GotFocus handler recomputes Add and turns
            // Remove off.
            m_availableRoleGrid.Select();
        }

        private void RoutingRoleForm_Load(object sender, EventArgs e)
        {
            // The grid shows the same objects that Add later reads back through GetRow.
            m_availableRoleGrid.DataSource = m_availableRoles;
            // With no roles assigned the assigned grid ends up unbound; RefreshSelectedRolesGrid
            // binds m_currentRoles on the first Add.
            if (m_currentRoles.Count == 0)
            {
                m_selectedRoleGrid.DataSource = m_availableRoles;
                m_selectedRoleGrid.DataSource = null;
            }
            else
            {
                m_selectedRoleGrid.DataSource = m_currentRoles;
            }

            SetOKButtonState();
        }

        private void RefreshSelectedRolesGrid()
        {
            // Sorting keeps the assigned list in the same order as the snapshot that Cancel
            // restores.
            m_currentRoles.Sort();
            m_selectedRoleGrid.DataSource = m_currentRoles;
            // The list object is the one already bound, so RefreshDataSource makes the grid reread
            // its changed contents.
            m_selectedRoleGrid.RefreshDataSource();
            SetOKButtonState();
        }

        private void m_ok_Click(object sender, EventArgs e)
        {
            // m_ok carries no DialogResult of its own, so it is set here before closing.
            this.DialogResult = DialogResult.OK;
            // Close raises FormClosing, which sees OK and keeps the edited list.
            Close();
        }

        /// <summary>
        /// Add and Remove act on only one grid at a time, so the button belonging to the other grid
        /// is turned off after ConfigUI.
        /// </summary>
        private void m_availableRoleGrid_GotFocus(object sender, EventArgs e)
        {
            ConfigUI();
            m_removeBtn.Enabled = false;
        }

        private void m_selectedRoleGrid_GotFocus(object sender, EventArgs e)
        {
            ConfigUI();
            m_addBtn.Enabled = false;
        }

        private void m_availableRoleGridView_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            // Moving the focused row in the available grid is treated the same as focusing that
            // grid.
            ConfigUI();
            m_removeBtn.Enabled = false;
        }

        /// <summary>
        /// Esc also ends up here because this button is the form's CancelButton.
        /// </summary>
        private void m_cancel_Click(object sender, EventArgs e)
        {
            // FormClosing restores the snapshot again after this, which leaves the same contents.
            m_currentRoles.Clear();
            m_currentRoles.AddRange(m_bakupRoles);
            this.DialogResult = DialogResult.Cancel;
            Close();
        }

        private void m_help_Click(object sender, System.EventArgs e)
        {
            // The help topic comes from the help keyword and navigator set on the form in
            // InitializeComponent.
            ShowHelp();
        }

        private void m_selectedRoleGridView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Changing the selection in the assigned grid makes Remove the only possible action.
            ConfigUI();
            m_addBtn.Enabled = false;
        }

        private void m_availableRoleGridView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ConfigUI();
            // Changing the selection in the available grid makes Add the only possible action.
            m_removeBtn.Enabled = false;
        }

        /// <summary>
        /// Enables Add only if some selected available role is not yet assigned. Enables Remove
        /// only if every selected assigned role is Removable and at least one role would remain.
        /// Example: with 3 assigned roles, selecting 2 removable ones enables Remove, and selecting
        /// all 3 disables it.
        /// </summary>
        private void ConfigUI()
        {
            {
                // Starts true, so an empty selection leaves Add disabled. Example: selecting
                // assigned role A and unassigned role B clears the flag at B, and Add is enabled.
                bool allAvailableSelectedAreSelected = true;

                foreach (int row in m_availableRoleGridView.GetSelectedRows())
                {
                    RoutingRoleDataForGrid roleGrid = m_availableRoleGridView.GetRow(row) as RoutingRoleDataForGrid;
                    // Rows that yield no role object are skipped rather than counted as
                    // unassigned.
                    if (roleGrid != null && !m_currentRoles.Contains(roleGrid))
                    {
                        allAvailableSelectedAreSelected = false;
                        break;
                    }
                }
                this.m_addBtn.Enabled = !allAvailableSelectedAreSelected;
            }
            {
                // Starts true and is ANDed with each selected role's Removable. Example: selecting
                // removable R1 and non-removable R2 gives false, so Remove stays off.
                bool selectedSelectedRoleCanRemove = true;
                int[] selectedRows = this.m_selectedRoleGridView.GetSelectedRows();
                if (selectedRows != null)
                {
                    foreach (int row in selectedRows)
                    {
                        RoutingRoleDataForGrid roleGrid = m_selectedRoleGridView.GetRow(row) as RoutingRoleDataForGrid;
                        if (roleGrid != null)
                        {
                            selectedSelectedRoleCanRemove = selectedSelectedRoleCanRemove && roleGrid.Removable;
                        }
                    }
                }
                // SelectedRowsCount at least the role count means the whole list is selected, and
                // removing it would leave no role.
                if (m_currentRoles.Count <= 1 || m_currentRoles.Count <= m_selectedRoleGridView.SelectedRowsCount)
                {
                    m_removeBtn.Enabled = false;
                }
                else
                {
                    // Even when enough roles would remain, an empty selection keeps Remove off.
                    if (selectedRows != null && selectedRows.Length > 0 && selectedSelectedRoleCanRemove)
                    {
                        m_removeBtn.Enabled = true;
                    }
                    else
                    {
                        m_removeBtn.Enabled = false;
                    }
                }
            }
        }

        private void SetOKButtonState()
        {
            // OK stays disabled while no role is assigned, which covers the empty list handed in
            // on Load.
            if (m_currentRoles == null || m_currentRoles.Count <= 0)
            {
                m_ok.Enabled = false;
            }
            else
            {
                // Any assigned role is enough for OK, whether or not the list changed.
                m_ok.Enabled = true;
            }
        }
    }
}
