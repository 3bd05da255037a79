/*
 * Lets a user build or edit a change-order routing by moving participants between a candidate grid
 * (left) and a routing grid (right), giving each routed user a set of roles. SetRoutingData loads
 * the role definitions and fills both grids, and in edit mode it also records the loaded members
 * and their roles as a baseline. The Add, Remove and Edit Roles buttons move the same
 * RoutingDataForGrid objects between m_coList and m_routingList and change their RoleData through
 * RoutingRoleForm. Selection, focused-row and focus events on each grid recompute which buttons
 * are enabled. The caller sets Mode before SetRoutingData and calls UpdateMembersAndRoles
 * afterwards to compare the routing list with the baseline and fill AddMembers and DeleteMembers.
 */
namespace Connectivity.Explorer.ChangeOrderFW
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;

    using Autodesk.DataManagement.Client.Framework.Forms.Controls;
    using Autodesk.DataManagement.Client.Framework.Forms.Controls.Utils;

    using Connectivity.Explorer.ChangeOrderFW.Admin;
    using Connectivity.Explorer.ChangeOrderObjects;
    using Connectivity.Services.ChangeOrder;

    using DevExpress.Data;
    using DevExpress.Utils;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.ViewInfo;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraGrid.Views.Grid;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Base;

    /// <summary>
    /// User control with two grids and a button column between them; the grids are read-only and
    /// multi-select, and changes happen only through the buttons.
    /// </summary>
    public class EditRoutingControl : System.Windows.Forms.UserControl
    {
        #region Routing Control
        private DevExpress.XtraGrid.Views.Grid.GridView m_routingParticipantsGridView;
        private DevExpress.XtraGrid.GridControl m_routingParticipantsGrid;
        private DevExpress.XtraEditors.SimpleButton m_editRoles;
        System.Windows.Forms.Label label3;
        private DevExpress.XtraEditors.SimpleButton m_removeBtn;
        private DevExpress.XtraGrid.Views.Grid.GridView m_coParticipantsGridView;
        private DevExpress.XtraGrid.GridControl m_coParticipantsGrid;
        private System.Windows.Forms.Label label2;
        private DevExpress.XtraEditors.SimpleButton m_addBtn;
        private System.ComponentModel.Container components;

        /// <summary>
        /// Shared manager instance; in add mode it supplies the role definitions.
        /// </summary>
        Connectivity.Explorer.ChangeOrderObjects.ChangeOrderMgr m_coMgr;
        /// <summary>
        /// Rows in the routing grid. The rows are the same objects as in m_coList, moved between
        /// the two lists rather than copied.
        /// </summary>
        System.Collections.Generic.List<RoutingDataForGrid> m_routingList;
        /// <summary>
        /// Rows in the candidate grid: participants not currently in the routing, each with an
        /// empty role list until added.
        /// </summary>
        System.Collections.Generic.List<RoutingDataForGrid> m_coList;
        /// <summary>
        /// Role definitions with Addable and Removable flags, filled once by the first
        /// SetRoutingData call; they decide which roles the role form offers and which buttons are
        /// enabled.
        /// </summary>
        System.Collections.Generic.List<RoutingRoleDataForGrid> m_RoutingRoleDefGrid;

        /// <summary>
        /// Filled only by UpdateMembersAndRoles, keyed by user id: new members, or existing members
        /// with only the roles they gained.
        /// </summary>
        System.Collections.Generic.Dictionary<long, RoutingDataForGrid> m_addMembers;
        /// <summary>
        /// Filled only by UpdateMembersAndRoles, keyed by user id: removed members, or existing
        /// members with only the roles they lost.
        /// </summary>
        System.Collections.Generic.Dictionary<long, RoutingDataForGrid> m_deleteMembers;
        /// <summary>
        /// Baseline of members and roles, stored on the first ConfigureRoutingGridUI call only;
        /// these entries are separate objects from the rows in m_routingList.
        /// </summary>
        System.Collections.Generic.Dictionary<long, RoutingDataForGrid> m_orgRoleMap;
        /// <summary>
        /// Participant list supplied by the caller. ConfigureChangeOrderGridUI removes routed users
        /// from this same list object.
        /// </summary>
        System.Collections.Generic.List<ChangeOrderParticipant> m_userList;
        private TableLayoutPanel m_tableLayoutPanel;
        private Panel m_buttonsPanel;

        private DevExpress.XtraGrid.Columns.GridColumn m_userNameGridColumn;
        private DevExpress.XtraGrid.Columns.GridColumn m_routingUserNameGridColumn;
        private DevExpress.XtraGrid.Columns.GridColumn m_roleNamesGridColumn;
        private RoutingMode m_addOrEdit;
        /// <summary>
        /// Chooses where SetRoutingData reads role definitions and whether the routing grid is
        /// filled from RoutingMembers, so it must be set before that call.
        /// </summary>
        public RoutingMode Mode
        {
            get { return m_addOrEdit; }
            set { m_addOrEdit = value; }
        }
        /// <summary>
        /// User ids of members loaded from the existing routing; SetRoutingButtonState uses them to
        /// block removing those members in its fallback check.
        /// </summary>
        private System.Collections.Generic.List<long> m_originalMemberIds = new System.Collections.Generic.List<long>();

        /// <summary>
        /// Creates every working list and map up front so that Clear, the event handlers and the
        /// properties work before any data is set.
        /// </summary>
        public EditRoutingControl()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            m_coMgr = ChangeOrderMgr.Instance;
            m_coList = new System.Collections.Generic.List<RoutingDataForGrid>();
            m_routingList = new System.Collections.Generic.List<RoutingDataForGrid>();
            m_RoutingRoleDefGrid = new System.Collections.Generic.List<RoutingRoleDataForGrid>();

            m_addMembers = new System.Collections.Generic.Dictionary<long, RoutingDataForGrid>();
            m_deleteMembers = new System.Collections.Generic.Dictionary<long, RoutingDataForGrid>();
            m_orgRoleMap = new System.Collections.Generic.Dictionary<long, RoutingDataForGrid>();

            m_userList = new System.Collections.Generic.List<ChangeOrderParticipant>();
        }


        private RoutingMembers m_routingMembers;
        /// <summary>
        /// Existing routing passed in by the caller; in edit mode it supplies both the members and
        /// the role definitions.
        /// </summary>
        public RoutingMembers RoutingMembers
        {
            get { return m_routingMembers; }
            set { m_routingMembers = value; }
        }

        /// <summary>
        /// Empty until UpdateMembersAndRoles runs, and rebuilt by each call to it.
        /// </summary>
        public System.Collections.Generic.Dictionary<long, RoutingDataForGrid> AddMembers
        {
            get { return m_addMembers; }
        }

        public System.Collections.Generic.Dictionary<long, RoutingDataForGrid> DeleteMembers
        {
            get { return m_deleteMembers; }
        }

        public System.Collections.Generic.List<RoutingDataForGrid> RoutingList
        {
            get { return m_routingList; }
        }

        /// <summary>
        /// Replacing the list here does not rebuild the candidate grid; only SetRoutingData does
        /// that.
        /// </summary>
        public System.Collections.Generic.List<ChangeOrderParticipant> COParticipants
        {
            get { return m_userList; }
            set { m_userList = value; }
        }
        /// <summary>
        /// Order matters: the role definitions come first, then the routing grid in edit mode, then
        /// the candidate grid, because the candidate step removes users already present in
        /// m_routingList.
        /// </summary>
        public void SetRoutingData(System.Collections.Generic.List<ChangeOrderParticipant> userList, RoutingMembers members)
        {
            m_userList = userList;
            m_routingMembers = members;
            System.Collections.Generic.List<RoutingRoleDef> rolesDef = new System.Collections.Generic.List<RoutingRoleDef>();
            if (m_addOrEdit == RoutingMode.ADD_ROUTING_MODE)
            {
                rolesDef = m_coMgr.GetRoutingRoleDefs();
            }
            else
            {
                foreach (RoutingRoleDef roleDef in m_routingMembers.RoleDefs)
                {
                    rolesDef.Add(roleDef);
                }
            }
            // Role definitions are loaded only when the list is empty, so a later call keeps the
            // first set even if RoutingMembers changes.
            if (m_RoutingRoleDefGrid.Count == 0)
            {
                foreach (RoutingRoleDef roleDef in rolesDef)
                {
                    RoutingRoleDataForGrid roleDataGrid = new RoutingRoleDataForGrid(roleDef.RoleName, roleDef.RoleId, roleDef.EnableAdd, roleDef.EnableDelete);
                    m_RoutingRoleDefGrid.Add(roleDataGrid);
                }
            }
            // Runs before ConfigureChangeOrderGridUI so that routed users are already in
            // m_routingList when candidates are filtered.
            if (m_addOrEdit == RoutingMode.EDIT_ROUTING_MODE)
            {
                ConfigureRoutingGridUI();
            }
            ConfigureChangeOrderGridUI();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Empties the working lists and the output maps and refreshes only the candidate view.
        /// Role definitions, the baseline map and m_originalMemberIds are kept, so a later
        /// SetRoutingData does not store a new baseline.
        /// </summary>
        public void Clear()
        {
            m_coList.Clear();
            m_routingList.Clear();
            m_addMembers.Clear();
            m_deleteMembers.Clear();
            m_userList.Clear();
            m_coList.Clear();
            m_coParticipantsGridView.RefreshData();
        }

        /// <summary>
        /// Moves keyboard focus to the grid control that owns the given view.
        /// </summary>
        private void SetGridFocus(DevExpress.XtraGrid.Views.Grid.GridView gridFoucsView)
        {
            gridFoucsView.GridControl.Focus();
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditRoutingControl));
            this.m_routingParticipantsGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.m_routingUserNameGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_roleNamesGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_routingParticipantsGrid = new DevExpress.XtraGrid.GridControl();
            this.m_editRoles = new DevExpress.XtraEditors.SimpleButton();
            this.label3 = new System.Windows.Forms.Label();
            this.m_removeBtn = new DevExpress.XtraEditors.SimpleButton();
            this.m_coParticipantsGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.m_userNameGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_coParticipantsGrid = new DevExpress.XtraGrid.GridControl();
            this.label2 = new System.Windows.Forms.Label();
            this.m_addBtn = new DevExpress.XtraEditors.SimpleButton();
            this.m_tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.m_buttonsPanel = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.m_routingParticipantsGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_routingParticipantsGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_coParticipantsGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_coParticipantsGrid)).BeginInit();
            this.m_tableLayoutPanel.SuspendLayout();
            this.m_buttonsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_routingParticipantsGridView
            // 
            this.m_routingParticipantsGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.m_routingUserNameGridColumn,
            this.m_roleNamesGridColumn});
            this.m_routingParticipantsGridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.m_routingParticipantsGridView.GridControl = this.m_routingParticipantsGrid;
            resources.ApplyResources(this.m_routingParticipantsGridView, "m_routingParticipantsGridView");
            this.m_routingParticipantsGridView.Name = "m_routingParticipantsGridView";
            this.m_routingParticipantsGridView.OptionsBehavior.Editable = false;
            this.m_routingParticipantsGridView.OptionsCustomization.AllowColumnMoving = false;
            this.m_routingParticipantsGridView.OptionsCustomization.AllowFilter = false;
            this.m_routingParticipantsGridView.OptionsCustomization.AllowGroup = false;
            this.m_routingParticipantsGridView.OptionsCustomization.AllowSort = false;
            this.m_routingParticipantsGridView.OptionsDetail.EnableMasterViewMode = false;
            this.m_routingParticipantsGridView.OptionsMenu.EnableColumnMenu = false;
            this.m_routingParticipantsGridView.OptionsMenu.EnableFooterMenu = false;
            this.m_routingParticipantsGridView.OptionsMenu.EnableGroupPanelMenu = false;
            this.m_routingParticipantsGridView.OptionsNavigation.UseTabKey = false;
            this.m_routingParticipantsGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.m_routingParticipantsGridView.OptionsSelection.MultiSelect = true;
            this.m_routingParticipantsGridView.OptionsView.ShowDetailButtons = false;
            this.m_routingParticipantsGridView.OptionsView.ShowGroupedColumns = true;
            this.m_routingParticipantsGridView.OptionsView.ShowGroupPanel = false;
            this.m_routingParticipantsGridView.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.m_routingParticipantsGridView_SelectionChanged);
            this.m_routingParticipantsGridView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.m_routingParticipantsGridView_FocusedRowChanged);
            // 
            // m_routingUserNameGridColumn
            // 
            resources.ApplyResources(this.m_routingUserNameGridColumn, "m_routingUserNameGridColumn");
            this.m_routingUserNameGridColumn.FieldName = "UserName";
            this.m_routingUserNameGridColumn.Name = "m_routingUserNameGridColumn";
            // 
            // m_roleNamesGridColumn
            // 
            resources.ApplyResources(this.m_roleNamesGridColumn, "m_roleNamesGridColumn");
            this.m_roleNamesGridColumn.FieldName = "RoleNames";
            this.m_roleNamesGridColumn.Name = "m_roleNamesGridColumn";
            // 
            // m_routingParticipantsGrid
            // 
            resources.ApplyResources(this.m_routingParticipantsGrid, "m_routingParticipantsGrid");
            this.m_routingParticipantsGrid.MainView = this.m_routingParticipantsGridView;
            this.m_routingParticipantsGrid.Name = "m_routingParticipantsGrid";
            this.m_routingParticipantsGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.m_routingParticipantsGridView});
            this.m_routingParticipantsGrid.GotFocus += new System.EventHandler(this.m_routingParticipantsGrid_GotFocus);
            // 
            // m_editRoles
            // 
            resources.ApplyResources(this.m_editRoles, "m_editRoles");
            this.m_editRoles.Name = "m_editRoles";
            this.m_editRoles.Click += new System.EventHandler(this.m_editRoles_Click);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // m_removeBtn
            // 
            resources.ApplyResources(this.m_removeBtn, "m_removeBtn");
            this.m_removeBtn.Name = "m_removeBtn";
            this.m_removeBtn.Click += new System.EventHandler(this.m_removeBtn_Click);
            // 
            // m_coParticipantsGridView
            // 
            this.m_coParticipantsGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.m_userNameGridColumn});
            this.m_coParticipantsGridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.m_coParticipantsGridView.GridControl = this.m_coParticipantsGrid;
            resources.ApplyResources(this.m_coParticipantsGridView, "m_coParticipantsGridView");
            this.m_coParticipantsGridView.Name = "m_coParticipantsGridView";
            this.m_coParticipantsGridView.OptionsBehavior.Editable = false;
            this.m_coParticipantsGridView.OptionsCustomization.AllowColumnMoving = false;
            this.m_coParticipantsGridView.OptionsCustomization.AllowFilter = false;
            this.m_coParticipantsGridView.OptionsCustomization.AllowGroup = false;
            this.m_coParticipantsGridView.OptionsCustomization.AllowSort = false;
            this.m_coParticipantsGridView.OptionsDetail.EnableMasterViewMode = false;
            this.m_coParticipantsGridView.OptionsMenu.EnableColumnMenu = false;
            this.m_coParticipantsGridView.OptionsMenu.EnableFooterMenu = false;
            this.m_coParticipantsGridView.OptionsMenu.EnableGroupPanelMenu = false;
            this.m_coParticipantsGridView.OptionsNavigation.UseTabKey = false;
            this.m_coParticipantsGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.m_coParticipantsGridView.OptionsSelection.MultiSelect = true;
            this.m_coParticipantsGridView.OptionsView.ShowDetailButtons = false;
            this.m_coParticipantsGridView.OptionsView.ShowGroupedColumns = true;
            this.m_coParticipantsGridView.OptionsView.ShowGroupPanel = false;
            this.m_coParticipantsGridView.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.m_coParticipantsGridView_SelectionChanged);
            this.m_coParticipantsGridView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.m_coParticipantsGridView_FocusedRowChanged);
            // 
            // m_userNameGridColumn
            // 
            resources.ApplyResources(this.m_userNameGridColumn, "m_userNameGridColumn");
            this.m_userNameGridColumn.FieldName = "UserName";
            this.m_userNameGridColumn.Name = "m_userNameGridColumn";
            // 
            // m_coParticipantsGrid
            // 
            resources.ApplyResources(this.m_coParticipantsGrid, "m_coParticipantsGrid");
            this.m_coParticipantsGrid.MainView = this.m_coParticipantsGridView;
            this.m_coParticipantsGrid.Name = "m_coParticipantsGrid";
            this.m_coParticipantsGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.m_coParticipantsGridView});
            this.m_coParticipantsGrid.GotFocus += new System.EventHandler(this.m_coParticipantsGrid_GotFocus);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // m_addBtn
            // 
            resources.ApplyResources(this.m_addBtn, "m_addBtn");
            this.m_addBtn.Name = "m_addBtn";
            this.m_addBtn.Click += new System.EventHandler(this.m_addBtn_Click);
            // 
            // m_tableLayoutPanel
            // 
            resources.ApplyResources(this.m_tableLayoutPanel, "m_tableLayoutPanel");
            this.m_tableLayoutPanel.Controls.Add(this.label2, 0, 0);
            this.m_tableLayoutPanel.Controls.Add(this.m_routingParticipantsGrid, 2, 1);
            this.m_tableLayoutPanel.Controls.Add(this.label3, 2, 0);
            this.m_tableLayoutPanel.Controls.Add(this.m_coParticipantsGrid, 0, 1);
            this.m_tableLayoutPanel.Controls.Add(this.m_buttonsPanel, 1, 0);
            this.m_tableLayoutPanel.Name = "m_tableLayoutPanel";
            // 
            // m_buttonsPanel
            // 
            this.m_buttonsPanel.Controls.Add(this.m_addBtn);
            this.m_buttonsPanel.Controls.Add(this.m_editRoles);
            this.m_buttonsPanel.Controls.Add(this.m_removeBtn);
            resources.ApplyResources(this.m_buttonsPanel, "m_buttonsPanel");
            this.m_buttonsPanel.Name = "m_buttonsPanel";
            this.m_tableLayoutPanel.SetRowSpan(this.m_buttonsPanel, 2);
            // 
            // EditRoutingControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_tableLayoutPanel);
            this.Name = "EditRoutingControl";
            this.Load += new System.EventHandler(this.EditRoutingControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.m_routingParticipantsGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_routingParticipantsGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_coParticipantsGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_coParticipantsGrid)).EndInit();
            this.m_tableLayoutPanel.ResumeLayout(false);
            this.m_buttonsPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        #region Routing Control UI and Support Methods
        /// <summary>
        /// Builds the candidate rows from m_userList after removing anyone already routed. Example:
        /// users with ids 1, 2 and 3 and a routing member with id 2 leave rows for 1 and 3.
        /// </summary>
        private void ConfigureChangeOrderGridUI()
        {
            System.Collections.Generic.List<RoutingRoleDef> routingRoleDefs;
            // For each routed user, the first participant with the same id is removed. The inner
            // loop breaks right after Remove because the list it is enumerating has changed.
            foreach (RoutingDataForGrid steward in m_routingList)
            {
                foreach (ChangeOrderParticipant user in m_userList)
                {
                    if (user.Id == steward.UserId)
                    {
                        m_userList.Remove(user);
                        break;
                    }
                }
            }

            if (m_routingMembers != null)
            {
                routingRoleDefs = new System.Collections.Generic.List<RoutingRoleDef>(
                    m_routingMembers.RoleDefs);
            }
            else
            {
                routingRoleDefs = m_coMgr.GetRoutingRoleDefs();
            }
            // Every remaining participant becomes a row with its own empty role list; roles are
            // assigned only when the row is added to the routing.
            foreach (ChangeOrderParticipant user in m_userList)
            {
                System.Collections.Generic.List<RoutingRoleDataForGrid> roleData =
                new System.Collections.Generic.List<RoutingRoleDataForGrid>();

                RoutingDataForGrid userData = new RoutingDataForGrid(user.Name, user.Id, roleData);

                m_coList.Add(userData);
            }

            // The grid is bound only when there is at least one candidate; with none, the grid
            // keeps its previous data source.
            if (m_coList.Count > 0)
            {
                m_coList.Sort();
                m_coParticipantsGrid.DataSource = m_coList;
                m_coParticipantsGrid.RefreshDataSource();
            }
        }
        /// <summary>
        /// Turns each routing member into a grid row, resolving its role ids against RoleDefs.
        /// Members whose RoleIds is null are skipped completely, and a role id with no matching
        /// definition is dropped.
        /// </summary>
        private void ConfigureRoutingGridUI()
        {
            if (m_routingMembers != null)
            {
                bool storeOriginalMemberRoleMap = false;
                // The baseline is captured only while the map is empty, so later calls add rows
                // but never change what UpdateMembersAndRoles compares against.
                if (m_orgRoleMap.Count == 0) // this is the first time store it
                {
                    storeOriginalMemberRoleMap = true;
                }

                foreach(RoutingMember member in m_routingMembers.Members)
                {
                    if (member.RoleIds != null)
                    {
                        System.Collections.Generic.List<RoutingRoleDataForGrid> roleData = new System.Collections.Generic.List<RoutingRoleDataForGrid>();
                        foreach (long roleId in member.RoleIds)
                        {
                            foreach (RoutingRoleDef roleDef in m_routingMembers.RoleDefs)
                            {
                                if (roleDef.RoleId == roleId)
                                {
                                    RoutingRoleDataForGrid roleDataGrid = new RoutingRoleDataForGrid(roleDef.RoleName, roleDef.RoleId, roleDef.EnableAdd, roleDef.EnableDelete);
                                    roleData.Add(roleDataGrid);
                                    break;
                                }
                            }
                        }

                        RoutingDataForGrid data = new RoutingDataForGrid(member.UserName, member.UserId, roleData);
                        m_routingList.Add(data);
                        // Every loaded member is recorded here, including on later calls.
                        m_originalMemberIds.Add(member.UserId);
                        if (storeOriginalMemberRoleMap)
                        {
                            // The snapshot gets its own copy of the role list, so edits made to
                            // the row's RoleData through the role form do not change the baseline.
                            // A duplicate UserId in Members makes Dictionary.Add throw here.
                            RoutingDataForGrid originalData = new RoutingDataForGrid(member.UserName, member.UserId, new System.Collections.Generic.List<RoutingRoleDataForGrid>(roleData));
                            m_orgRoleMap.Add(originalData.UserId, originalData);
                        }
                    }
                }

                RefreshRoutingGrid();
            }
        }
        /// <summary>
        /// List.Sort uses the default comparer of RoutingDataForGrid. The list is then rebound and
        /// refreshed so that row handles follow list order, which m_addBtn_Click relies on when it
        /// focuses the new row.
        /// </summary>
        private void RefreshRoutingGrid()
        {
            m_routingList.Sort();
            m_routingParticipantsGrid.DataSource = m_routingList;
            m_routingParticipantsGrid.RefreshDataSource();
        }
        /// <summary>
        /// Same sort, rebind and refresh as RefreshRoutingGrid, for the candidate list.
        /// </summary>
        private void RefreshCOParticipantsGrid()
        {
            m_coList.Sort();
            m_coParticipantsGrid.DataSource = m_coList;
            m_coParticipantsGrid.RefreshDataSource();
        }
        //Support method get selected results
        private System.Collections.Generic.List<RoutingDataForGrid> GetSelectedMembersFromGridView(DevExpress.XtraGrid.Views.Grid.GridView selectedGridView)
        {
            // Returns the selected rows, or only the focused row when nothing is selected. A
            // handle that does not resolve to a RoutingDataForGrid (for example no focused row) is
            // skipped, so the result can be empty but is never null.
            System.Collections.Generic.List<RoutingDataForGrid> members = new System.Collections.Generic.List<RoutingDataForGrid>();
            RoutingDataForGrid member = null;
            int[] selectedRows = selectedGridView.GetSelectedRows();
            if (selectedRows == null || selectedRows.Length == 0)
            {
                member = selectedGridView.GetRow(selectedGridView.FocusedRowHandle) as RoutingDataForGrid;
                if (member != null)
                {
                    members.Add(member);
                }
            }
            else
            {
                for (int i = 0; i < selectedRows.Length; i++)
                {
                    member = selectedGridView.GetRow(selectedRows[i]) as RoutingDataForGrid;
                    if (member != null)
                    {
                        members.Add(member);
                    }
                }
            }

            return members;
        }

        #endregion

        #region Routing Control UI Events
        /// <summary>
        /// Starts with focus on the candidate grid, so its GotFocus handler sets the initial button
        /// state.
        /// </summary>
        private void EditRoutingControl_Load(object sender, System.EventArgs e)
        {
            SetGridFocus(m_coParticipantsGridView);
            ControlsUtils.AdjustButtonHeight(m_editRoles, " ");
        }

        /// <summary>
        /// Adds the selected candidates to the routing with roles chosen in RoutingRoleForm. Only
        /// Addable roles are offered, and cancelling the dialog changes nothing.
        /// </summary>
        private void m_addBtn_Click(object sender, System.EventArgs e)
        {
            System.Collections.Generic.List<RoutingDataForGrid> selectedUsers = GetSelectedMembersFromGridView(m_coParticipantsGridView);

            if (selectedUsers == null || selectedUsers.Count <= 0)
            {
                return;
            }

            System.Collections.Generic.List<RoutingRoleDataForGrid> rolesForAdd = new System.Collections.Generic.List<RoutingRoleDataForGrid>();

            foreach (RoutingRoleDataForGrid routingRoleDef in this.m_RoutingRoleDefGrid)
            {
                if (routingRoleDef.Addable)
                {
                    rolesForAdd.Add(routingRoleDef);
                }
            }


            // Passed empty to the form and read after OK as the chosen roles.
            System.Collections.Generic.List<RoutingRoleDataForGrid> roleList = new System.Collections.Generic.List<RoutingRoleDataForGrid>();
            RoutingRoleForm roleForm = new RoutingRoleForm(selectedUsers, rolesForAdd, roleList);

            roleForm.ShowDialog();
            if (roleForm.DialogResult != DialogResult.OK)
            {
                return;
            }
            // Each user gets a new list holding the chosen roles, so a later role edit on one user
            // does not change the others.
            foreach (RoutingDataForGrid selectedUser in selectedUsers)
            {
                selectedUser.RoleData = new System.Collections.Generic.List<RoutingRoleDataForGrid>();
                selectedUser.RoleData.AddRange(roleList);
                selectedUser.updateRoleName();
            }

            // Update Lists
            RoutingDataForGrid aSelectedUser = null;
            // The same row objects are moved, so they keep identity when they come back to the
            // candidate list.
            foreach (RoutingDataForGrid selectedUser in selectedUsers)
            {
                m_routingList.Add(selectedUser);      // add to the routing list
                if (aSelectedUser == null)
                {
                    aSelectedUser = selectedUser;   // save the first one
                }
                m_coList.Remove(selectedUser);    // remove from COs
            }
            // Refresh Both Grids
            RefreshRoutingGrid();
            RefreshCOParticipantsGrid();

            // select appropriate row in grids
            m_routingParticipantsGrid.Select();  // give control focus so that control button gets enabled

            // Selections are cleared on both views before the first added user is focused and
            // selected in the routing grid.
            m_coParticipantsGridView.ClearSelection();
            m_routingParticipantsGridView.ClearSelection();
            // Found after RefreshRoutingGrid has sorted the list. Sorting, grouping and filtering
            // are off in the view, so the list index is used as the row handle. Example: if the
            // first added user sorts to index 1, handle 1 is focused.
            int addedIndex = m_routingList.IndexOf(aSelectedUser);
            m_routingParticipantsGridView.FocusedRowHandle = addedIndex;
            m_routingParticipantsGridView.SelectRow(m_routingParticipantsGridView.FocusedRowHandle);
        }
        /// <summary>
        /// Moves the selected routing rows back to the candidates. Their roles are cleared first,
        /// so adding them again starts from an empty selection.
        /// </summary>
        private void m_removeBtn_Click(object sender, System.EventArgs e)
        {
            int[] removeRowIndices = m_routingParticipantsGridView.GetSelectedRows();
            // build list of selected users
            System.Collections.Generic.List<RoutingDataForGrid> removeUsers = new System.Collections.Generic.List<RoutingDataForGrid>();
            foreach (int removeRow in removeRowIndices)
            {
                RoutingDataForGrid user = m_routingParticipantsGridView.GetRow(removeRow) as RoutingDataForGrid;
                if (user != null)
                {
                    user.RoleData.Clear();
                    removeUsers.Add(user);
                }
            }

            foreach (RoutingDataForGrid removeUser in removeUsers )
            {
                // Only rows still in the routing list are moved, so a candidate cannot be added
                // twice.
                if (m_routingList.Contains(removeUser))
                {
                    m_routingList.Remove(removeUser);
                    m_coList.Add(removeUser);
                }
            }
   
            // Refresh Both Grids
            RefreshRoutingGrid();
            RefreshCOParticipantsGrid();

            // select appropriate row in grids
            m_coParticipantsGrid.Select();  // give control focus so that control button gets enabled

            m_coParticipantsGridView.ClearSelection();
            m_routingParticipantsGridView.ClearSelection();
            // Reselects whatever row the candidate grid keeps focused after it is rebound.
            m_coParticipantsGridView.SelectRow(m_coParticipantsGridView.FocusedRowHandle);

        }
        /// <summary>
        /// Button state while the candidate grid is active: Remove and Edit Roles are off, and Add
        /// is on only when candidates exist, at least one is selected, and at least one role is
        /// Addable. Example: roles with Addable false, then true give false, then true, and the
        /// loop stops.
        /// </summary>
        private void SetParticipantsButtonState()
        {

            m_addBtn.Enabled = false;
            if (m_coList.Count > 0 && m_coParticipantsGridView.SelectedRowsCount > 0)
            {
                foreach (RoutingRoleDataForGrid roleDef in m_RoutingRoleDefGrid)
                {
                    m_addBtn.Enabled = roleDef.Addable ;

                    if (m_addBtn.Enabled)
                    {
                        break;
                    }
                }
            }
            else
            {
                m_addBtn.Enabled = false;
            }
            m_removeBtn.Enabled = false;
            m_editRoles.Enabled = false;
        }
        private void m_coParticipantsGridView_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            SetParticipantsButtonState();
        }
        private void m_coParticipantsGridView_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            SetParticipantsButtonState();
        }
        private void m_routingParticipantsGridView_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            SetRoutingButtonState();
        }
        /// <summary>
        /// Moving focus between grids switches the buttons, so only the actions for the focused
        /// grid are available.
        /// </summary>
        private void m_routingParticipantsGrid_GotFocus(object sender, System.EventArgs e)
        {
            SetRoutingButtonState();
        }

        private void m_coParticipantsGrid_GotFocus(object sender, System.EventArgs e)
        {
            SetParticipantsButtonState();
        }

        /// <summary>
        /// Edits the roles of the first selected routing row. Its RoleData list is handed to the
        /// form directly, so the form's changes apply to that list.
        /// </summary>
        private void m_editRoles_Click(object sender, System.EventArgs e)
        {
            // Get Currently Select User
            int[] rows = m_routingParticipantsGridView.GetSelectedRows();
            RoutingDataForGrid participant = m_routingParticipantsGridView.GetRow(rows[0]) as RoutingDataForGrid;

            System.Collections.Generic.List<RoutingRoleDataForGrid> routingRoleDefs =
                new System.Collections.Generic.List<RoutingRoleDataForGrid>();

            // Only Addable roles are offered, as in m_addBtn_Click.
            foreach (RoutingRoleDataForGrid routingRoleDef in this.m_RoutingRoleDefGrid)
            {
                if (routingRoleDef.Addable)
                {
                    routingRoleDefs.Add(routingRoleDef);
                }
            }

            System.Collections.Generic.List<RoutingDataForGrid> selectedParticipants =
                new System.Collections.Generic.List<RoutingDataForGrid>();
            selectedParticipants.Add(participant);

            // Pass that user into the RoleForm as the only item in the list
            // open the RoleForm with the current user Roles autochecked
            RoutingRoleForm roleForm = new RoutingRoleForm(selectedParticipants, routingRoleDefs, participant.RoleData);
            roleForm.ShowDialog();

            //Determine if anything changed
            if (roleForm.DialogResult == DialogResult.OK)
            {
                // The role-name text is rebuilt from the possibly changed RoleData, and the grid
                // is refreshed only when that text differs from the earlier value.
                string origVal = participant.RoleNames;
                participant.updateRoleName();
                if (!origVal.Equals(participant.RoleNames))
                {
                    RefreshRoutingGrid();
                }
            }
        }


        /// <summary>
        /// Compares the current routing list with the baseline. Example: a member whose roles went
        /// from {R1, R2} to {R2, R3} gets R3 in AddMembers and R1 in DeleteMembers. A member not in
        /// the baseline goes to AddMembers with all its roles.
        /// </summary>
        public void UpdateMembersAndRoles()
        {
            // Cleared first so repeated calls rebuild the results and do not hit duplicate-key
            // errors.
            m_addMembers.Clear();
            m_deleteMembers.Clear();
            
            foreach (RoutingDataForGrid member in m_routingList)
            {
                if (m_orgRoleMap.ContainsKey(member.UserId))
                {
                    RoutingDataForGrid data = m_orgRoleMap[member.UserId];
                    System.Collections.Generic.List<RoutingRoleDataForGrid> addList = new System.Collections.Generic.List<RoutingRoleDataForGrid>();
                    System.Collections.Generic.List<RoutingRoleDataForGrid> deleteList = new System.Collections.Generic.List<RoutingRoleDataForGrid>();
                    // Role matching uses the Contains equality of RoutingRoleDataForGrid, in both
                    // directions.
                    foreach(RoutingRoleDataForGrid role in member.RoleData)
                    {
                        if (data.RoleData.Contains(role) == false)
                        {
                            addList.Add(role);
                        }
                    }
                    if (addList.Count > 0)
                    {
                        RoutingDataForGrid addData = new RoutingDataForGrid(member.UserName, member.UserId, addList);
                        m_addMembers.Add(member.UserId, addData);
                    }
                    foreach (RoutingRoleDataForGrid role in data.RoleData)
                    {
                        if (member.RoleData.Contains(role) == false)
                        {
                            deleteList.Add(role);
                        }
                    }
                    if (deleteList.Count > 0)
                    {
                        RoutingDataForGrid deleteData = new RoutingDataForGrid(member.UserName, member.UserId, deleteList);
                        m_deleteMembers.Add(member.UserId, deleteData);
                    }
                }
                else
                {
                    // New members need to be added
                    m_addMembers.Add(member.UserId, member);
                }
            }

            // lets determine who we should remove
            foreach (long memberId in m_orgRoleMap.Keys)
            {
                if (m_routingList.Contains(m_orgRoleMap[memberId]) == false)
                {
                    m_deleteMembers.Add(memberId, m_orgRoleMap[memberId]);
                }
            }
        }
        /// <summary>
        /// Button state while the routing grid is active. Edit Roles needs exactly one selected row
        /// and at least one Addable role. Remove needs a selection that is not every row and all
        /// defined roles Removable. If Remove ends up disabled, a fallback turns it back on when
        /// the selection has no originally loaded member. Add is always off here.
        /// </summary>
        private void SetRoutingButtonState()
        {
            if (m_routingList.Count > 0)
            {
                m_removeBtn.Enabled = true;
                // Starts from false so the loop below can OR in each role's Addable flag.
                m_editRoles.Enabled = false; // easier to flip bit than test
                // for single seclection they want to edit
                if (m_routingParticipantsGridView.SelectedRowsCount != 1)
                {
                    m_editRoles.Enabled = false;
                }
                else
                {
                    foreach (RoutingRoleDataForGrid roleDef in m_RoutingRoleDefGrid)
                    {
                        m_editRoles.Enabled = roleDef.Addable || m_editRoles.Enabled;
                    }
                }

                // lets get to the tough stuff (approve/reject) remvoe; keep in mind that no selection will
                // also mean they cannot edit roles (i.e. button will be greyed out)
                if (m_routingParticipantsGridView.SelectedRowsCount == 0)
                {
                    // if we don't have anything selected then we can't do anything
                    m_removeBtn.Enabled = false;
                }
                else if (m_routingParticipantsGridView.SelectedRowsCount == m_routingParticipantsGridView.RowCount)
                {
                    // this is an invalid case; but let's warn against the most extreme case which is all selected
                    m_removeBtn.Enabled = false;
                } else if (m_routingParticipantsGridView.FocusedRowHandle >= 0)
                {
                    // user has selected a line (i.e. cursor), but no check mark
                    int[] rows = m_routingParticipantsGridView.GetSelectedRows();
                    m_removeBtn.Enabled = false;
                    if (rows != null && rows.Length > 0)
                    {
                        m_removeBtn.Enabled = true;
                        foreach (int row in rows)
                        {
                            // A selected handle past the last row turns Remove off and stops the
                            // check.
                            if (row >= m_routingParticipantsGridView.RowCount)
                            {
                                m_removeBtn.Enabled = false;
                                break;
                            }
                            System.Collections.Generic.List<RoutingRoleDataForGrid> roleData
                                = new System.Collections.Generic.List<RoutingRoleDataForGrid>();
                            // m_RoutingRoleDefGrid is created in the constructor, so here the
                            // Removable flags of the defined roles decide. One role with Removable
                            // false turns Remove off for any selection.
                            if (m_RoutingRoleDefGrid != null)
                            {
                                roleData = m_RoutingRoleDefGrid;
                            }
                            else
                            {
                                RoutingDataForGrid member = m_routingParticipantsGridView.GetRow(row) as RoutingDataForGrid;
                                if (member != null && member.RoleData != null)
                                {
                                    roleData = member.RoleData;
                                }
                            }
                            if (roleData.Count > 0)
                            {
                                foreach (RoutingRoleDataForGrid roleDefents in roleData)
                                {
                                    m_removeBtn.Enabled = m_removeBtn.Enabled && roleDefents.Removable;
                                }
                            }
                            else
                            {
                                m_removeBtn.Enabled = false;
                            }
                            
                        }
                    }


                }
            }
            else
            {
                m_removeBtn.Enabled = false;
                m_editRoles.Enabled = false;
            }

            // Remove members that are originally part of the routing are not allowed to be removed
            if (m_removeBtn.Enabled == false)
            {
                System.Collections.Generic.List<RoutingDataForGrid> selectedMembers =
                    GetSelectedMembersFromGridView(m_routingParticipantsGridView);
                if (selectedMembers != null && selectedMembers.Count > 0)
                {
                    m_removeBtn.Enabled = true;
                    foreach (RoutingDataForGrid member in selectedMembers)
                    {
                        if (m_originalMemberIds.Contains(member.UserId))
                        {
                            m_removeBtn.Enabled = false;
                            break;
                        }
                    }
                }
            }
            // Adding only makes sense from the candidate grid, so Add is off while the routing
            // grid is active.
            m_addBtn.Enabled = false;
        }
        private void m_routingParticipantsGridView_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            SetRoutingButtonState();
        }
        #endregion
    }
}
