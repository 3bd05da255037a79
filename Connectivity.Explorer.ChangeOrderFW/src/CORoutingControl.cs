/*
 * Shows a set of routings in a combo box and the members of the chosen routing, with their roles,
 * in a read-only grid, and turns member edits into lists of roles to add and remove. Routings come
 * in through GetAllRoutings or SelectedRouting, and members come in through
 * GetRoutingMembersByRoutingId or GetChangeOrderMembersById. m_allMembers is the shared member
 * model: the edit dialog, combo changes and member loads replace it, the grid is rebuilt from it,
 * and Save compares it with the stored members. Save fills the maps that AddMemberMap and
 * DeleteMemberMap return, and a dirty flag marks unsaved member edits until RoutingHasSaved or
 * Clear resets it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraEditors;

using Connectivity.ClientShared.Doc.Presentation.API;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.ChangeOrderObjects;
using Connectivity.Services.ChangeOrder;
using Connectivity.Application.VaultBase;

namespace Connectivity.Explorer.ChangeOrderFW
{
    public class CORoutingControl : UserControl
    {
        private System.Windows.Forms.Label routingLabel;
        private System.Windows.Forms.Label routingParticipantsLabel;
        private System.Windows.Forms.Panel routingMemberPanel;
        private System.Windows.Forms.Panel allRoutingPanel;
        private DevExpress.XtraGrid.GridControl routingMemberGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView routingMemberGridView;
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Current routing; null until GetAllRoutings picks one, SelectedRouting is set, or the
        /// combo selection matches a routing name.
        /// </summary>
        private Routing m_selectedRouting = null;
        /// <summary>
        /// Holds the caller's list by reference after GetAllRoutings, so sorting it or clearing it
        /// also changes the caller's list.
        /// </summary>
        private List<Routing> m_allRoutings = new List<Routing>();

        private List<Connectivity.Services.ChangeOrder.ChangeOrderParticipant> m_allUsers = new List<Connectivity.Services.ChangeOrder.ChangeOrderParticipant>();
        private long m_workFlowID;
        private string m_workFlowState;

        /// <summary>
        /// Row snapshot used only by the sort handlers to restore focus to the same row after a
        /// re-sort.
        /// </summary>
        private List<RoutingDataForGrid> m_routingList = new List<RoutingDataForGrid>();
        /// <summary>
        /// True until the first sort; that first StartSorting only records the rows and does not
        /// try to restore focus.
        /// </summary>
        private bool m_initRouting = true;

        private const int MarginRight = 16;
        private const int ImageSize = 16;

        private bool m_blnDirty = false;

        private ChangeOrderMgr m_CODataMgr;

        /// <summary>
        /// Replaced by new lists on every Save, so a list read through AddMemberMap or
        /// DeleteMemberMap before a Save keeps its old contents.
        /// </summary>
        private List<RoutingRoleMap> m_addMap = new List<RoutingRoleMap>();
        private List<RoutingRoleMap> m_delMap = new List<RoutingRoleMap>();

        /// <summary>
        /// Row focused when a sort starts; EndSorting looks for it again and then resets this to
        /// null.
        /// </summary>
        private RoutingDataForGrid m_focusRow = null;

        private SimpleButton m_editBtn;

        /// <summary>
        /// Makes Populate reset the dirty flag only on its first call.
        /// </summary>
        private bool m_isInitial = false;

        // control mode
        private RoutingMembers m_allMembers;

        private ComponentMode m_mode; 

        private System.Windows.Forms.Label m_unamLabel;
        private System.Windows.Forms.PictureBox m_unamIcon;
        private DevExpress.XtraEditors.ComboBoxEdit m_routingComboBox;

        /// <summary>
        /// CustomDrawCell is wired here and not in InitializeComponent. The combo box and edit
        /// button start disabled until EnableSelectRouting or the Mode setter turns them on.
        /// </summary>
        public CORoutingControl()
        {
            InitializeComponent();
            this.routingMemberGridView.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.routingMemberGridView_CustomDrawCell);
            
            this.m_routingComboBox.Enabled = false;
            this.m_editBtn.Enabled = false;

            m_CODataMgr = ChangeOrderMgr.Instance; 
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the two panels and their child controls, with most sizes, texts and positions
        /// read from the resource file. The grid is set up as read-only, with focus on the whole
        /// row and its menus turned off, and the sort handlers are hooked here.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CORoutingControl));
            this.allRoutingPanel = new System.Windows.Forms.Panel();
            this.m_routingComboBox = new DevExpress.XtraEditors.ComboBoxEdit();
            this.m_unamIcon = new System.Windows.Forms.PictureBox();
            this.m_unamLabel = new System.Windows.Forms.Label();
            this.routingLabel = new System.Windows.Forms.Label();
            this.routingMemberPanel = new System.Windows.Forms.Panel();
            this.m_editBtn = new DevExpress.XtraEditors.SimpleButton();
            this.routingMemberGridControl = new DevExpress.XtraGrid.GridControl();
            this.routingMemberGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.routingParticipantsLabel = new System.Windows.Forms.Label();
            this.allRoutingPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_unamIcon)).BeginInit();
            this.routingMemberPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.routingMemberGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.routingMemberGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // allRoutingPanel
            // 
            this.allRoutingPanel.Controls.Add(this.m_routingComboBox);
            this.allRoutingPanel.Controls.Add(this.m_unamIcon);
            this.allRoutingPanel.Controls.Add(this.m_unamLabel);
            this.allRoutingPanel.Controls.Add(this.routingLabel);
            resources.ApplyResources(this.allRoutingPanel, "allRoutingPanel");
            this.allRoutingPanel.Name = "allRoutingPanel";
            // 
            // m_routingComboBox
            // 
            resources.ApplyResources(this.m_routingComboBox, "m_routingComboBox");
            this.m_routingComboBox.Name = "m_routingComboBox";
            this.m_routingComboBox.SelectedIndexChanged += new System.EventHandler(this.m_routingComboBox_SelectedIndexChanged);
            // 
            // m_unamIcon
            // 
            resources.ApplyResources(this.m_unamIcon, "m_unamIcon");
            this.m_unamIcon.Name = "m_unamIcon";
            this.m_unamIcon.TabStop = false;
            // 
            // m_unamLabel
            // 
            resources.ApplyResources(this.m_unamLabel, "m_unamLabel");
            this.m_unamLabel.BackColor = System.Drawing.SystemColors.Control;
            this.m_unamLabel.Name = "m_unamLabel";
            // 
            // routingLabel
            // 
            resources.ApplyResources(this.routingLabel, "routingLabel");
            this.routingLabel.Name = "routingLabel";
            // 
            // routingMemberPanel
            // 
            this.routingMemberPanel.Controls.Add(this.m_editBtn);
            this.routingMemberPanel.Controls.Add(this.routingMemberGridControl);
            this.routingMemberPanel.Controls.Add(this.routingParticipantsLabel);
            resources.ApplyResources(this.routingMemberPanel, "routingMemberPanel");
            this.routingMemberPanel.Name = "routingMemberPanel";
            // 
            // m_editBtn
            // 
            resources.ApplyResources(this.m_editBtn, "m_editBtn");
            this.m_editBtn.Name = "m_editBtn";
            this.m_editBtn.Click += new System.EventHandler(this.m_editBtn_Click);
            // 
            // routingMemberGridControl
            // 
            resources.ApplyResources(this.routingMemberGridControl, "routingMemberGridControl");
            this.routingMemberGridControl.EmbeddedNavigator.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("routingMemberGridControl.EmbeddedNavigator.Anchor")));
            this.routingMemberGridControl.EmbeddedNavigator.Enabled = ((bool)(resources.GetObject("routingMemberGridControl.EmbeddedNavigator.Enabled")));
            this.routingMemberGridControl.EmbeddedNavigator.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("routingMemberGridControl.EmbeddedNavigator.ImeMode")));
            this.routingMemberGridControl.MainView = this.routingMemberGridView;
            this.routingMemberGridControl.Name = "routingMemberGridControl";
            this.routingMemberGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.routingMemberGridView});
            // 
            // routingMemberGridView
            // 
            this.routingMemberGridView.Appearance.FocusedCell.BackColor = System.Drawing.SystemColors.Highlight;
            this.routingMemberGridView.Appearance.FocusedCell.BackColor2 = ((System.Drawing.Color)(resources.GetObject("routingMemberGridView.Appearance.FocusedCell.BackColor2")));
            this.routingMemberGridView.Appearance.FocusedCell.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.routingMemberGridView.Appearance.FocusedCell.Options.UseBackColor = true;
            this.routingMemberGridView.Appearance.FocusedCell.Options.UseForeColor = true;
            this.routingMemberGridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.routingMemberGridView.GridControl = this.routingMemberGridControl;
            resources.ApplyResources(this.routingMemberGridView, "routingMemberGridView");
            this.routingMemberGridView.Name = "routingMemberGridView";
            this.routingMemberGridView.OptionsBehavior.Editable = false;
            this.routingMemberGridView.OptionsCustomization.AllowColumnMoving = false;
            this.routingMemberGridView.OptionsDetail.EnableMasterViewMode = false;
            this.routingMemberGridView.OptionsMenu.EnableColumnMenu = false;
            this.routingMemberGridView.OptionsMenu.EnableFooterMenu = false;
            this.routingMemberGridView.OptionsMenu.EnableGroupPanelMenu = false;
            this.routingMemberGridView.OptionsNavigation.AutoFocusNewRow = true;
            this.routingMemberGridView.OptionsNavigation.UseTabKey = false;
            this.routingMemberGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.routingMemberGridView.OptionsView.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowForFocusedRow;
            this.routingMemberGridView.OptionsView.ShowDetailButtons = false;
            this.routingMemberGridView.OptionsView.ShowGroupPanel = false;
            this.routingMemberGridView.StartSorting += new System.EventHandler(this.routingMemberGridView_StartSorting);
            this.routingMemberGridView.EndSorting += new System.EventHandler(this.routingMemberGridView_EndSorting);
            // 
            // routingParticipantsLabel
            // 
            resources.ApplyResources(this.routingParticipantsLabel, "routingParticipantsLabel");
            this.routingParticipantsLabel.Name = "routingParticipantsLabel";
            // 
            // CORoutingControl
            // 
            this.Controls.Add(this.routingMemberPanel);
            this.Controls.Add(this.allRoutingPanel);
            this.Name = "CORoutingControl";
            resources.ApplyResources(this, "$this");
            this.allRoutingPanel.ResumeLayout(false);
            this.allRoutingPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_unamIcon)).EndInit();
            this.routingMemberPanel.ResumeLayout(false);
            this.routingMemberPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.routingMemberGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.routingMemberGridView)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Only the first call clears the dirty flag; every call logs the performance message.
        /// </summary>
        public void Populate()
        {
            if (!this.m_isInitial)
            {
                this.m_isInitial = true;
                this.m_blnDirty = false;
            }

            PerformanceLoggingUtil.LogPerformanceMessage("CORoutingControl_Populate_Finished");
        }

        public bool IsDirty()
        {
            // Same flag as the Dirty property. It is set by a confirmed edit dialog and cleared by
            // the first Populate, Clear and RoutingHasSaved.
            return m_blnDirty;
        }

        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public RoutingMembers AllMembers
        {
            get { return m_allMembers; }
            set { m_allMembers = value; }
        }

        public ComponentMode Mode
        {
            get { return m_mode; }
            // The edit button is enabled only in EDIT_MODE and only when the hosting form is a
            // CODetailForm; other modes leave the button as it was, which is disabled from the
            // constructor unless changed.
            set
            {
                m_mode = value;

                if (m_mode == ComponentMode.EDIT_MODE)
                {
                    this.m_editBtn.Enabled = this.ParentForm is CODetailForm;
                }
            }
        }

        public List<RoutingRoleMap> AddMemberMap
        {
            get { return m_addMap; }
        }

        public List<RoutingRoleMap> DeleteMemberMap
        {
            get { return m_delMap; }
        }

        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<Connectivity.Services.ChangeOrder.ChangeOrderParticipant> AllUsers
        {
            get { return m_allUsers; }
            set { m_allUsers = value; }
        }

        /// <summary>
        /// Write-only. The value must not be null, because its Name is read at once.
        /// </summary>
        public Routing SelectedRouting
        {
            set
            {
                this.m_selectedRouting = value;
                this.m_routingComboBox.Tag = this.m_selectedRouting;
                // The combo is cut down to this single routing's name. If selecting it raises
                // SelectedIndexChanged, the handler returns at once because the name now matches
                // m_selectedRouting, so no members are loaded here.
                this.m_routingComboBox.Properties.Items.Clear();
                this.m_routingComboBox.Properties.Items.Add(this.m_selectedRouting.Name);
                this.m_routingComboBox.SelectedItem = this.m_routingComboBox.Properties.Items[0];


                SetUnanimousApprovalWidgets(this.m_selectedRouting.ReqAllApproval);
            }
        }

        public long WorkFlowID
        {
            get { return m_workFlowID; }
            set { m_workFlowID = value; }
        }

        public string WorkFlowState
        {
            get { return m_workFlowState; }
            set { m_workFlowState = value; }
        }

        /// <summary>
        /// Returns -1 when no routing is selected.
        /// </summary>
        public long RoutingID
        {
            get
            {
                if (this.m_selectedRouting != null)
                {
                    return this.m_selectedRouting.Id;
                }

                return -1;
            }
        }

        public bool Dirty
        {
            get { return m_blnDirty; }
            set
            {
                m_blnDirty = value;
            }
        }

        public void EnableSelectRouting(bool bEnable)
        {
            m_routingComboBox.Enabled = bEnable;
        }

        /// <summary>
        /// Expects the grid to have columns with the field names UserName, RoleNames and UserId. It
        /// shows user then roles, and hides UserId from both the view and the customization form.
        /// </summary>
        private void ConfigureGrid(DevExpress.XtraGrid.Views.Grid.GridView targetGridView)
        {
			// set the caption of the column headers
			targetGridView.Columns["UserName"].Caption = Resource.IDS_COROUTINGCONTROL_ROUTINGMEMBERGRIDVIEW_USERCOLUMNHEADER;
			// set the column visible indexes
			targetGridView.Columns["UserName"].VisibleIndex = 0;
			targetGridView.Columns["RoleNames"].Caption = Resource.IDS_COROUTINGCONTROL_ROUTINGMEMBERGRIDVIEW_ROLECOLUMNHEAD;
			targetGridView.Columns["RoleNames"].VisibleIndex = 1;
			// hide the column headers which we don't want to show
			targetGridView.Columns["UserId"].VisibleIndex = -1;
			targetGridView.Columns["UserId"].OptionsColumn.ShowInCustomizationForm = false;
		}

        private void routingMemberGridView_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
        {
            try
            {
				// Only cells of a column named Icon get the 16 by 16 user-group image at their
				// top-left corner; any drawing exception is swallowed so a paint failure does not
				// escape the grid.
				if (e.Column.FieldName == "Icon")
                {
                    e.Graphics.DrawImage(FrameworkImages.GetImage(FrameworkImages.ImageIds16.UserGroup), e.Bounds.Left, e.Bounds.Top, CORoutingControl.ImageSize, CORoutingControl.ImageSize);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The first sort only snapshots the current rows. Later sorts start a selection batch,
        /// remember the focused row object and empty the snapshot so EndSorting can refill it in
        /// the new order.
        /// </summary>
        void routingMemberGridView_StartSorting(object sender, EventArgs e)
        {
            if (this.m_initRouting)
            {
                for (int i = 0; i < this.routingMemberGridView.RowCount; i++)
                {
                    this.m_routingList.Add(this.routingMemberGridView.GetRow(i) as RoutingDataForGrid);
                }
                this.m_initRouting = false;
            }
            else
            {
                this.routingMemberGridView.BeginSelection();

                int num = this.routingMemberGridView.FocusedRowHandle;
                if (num >= 0)
                {
                    // The lookup goes to the grid directly because the focused handle and the rows
                    // still follow the old order at this point.
                    this.m_focusRow = this.routingMemberGridView.GetRow(num) as RoutingDataForGrid;
                }
                // Emptying the list here lets EndSorting's index into it line up with the new row
                // handles.
                this.m_routingList.Clear();
            }
        }

        /// <summary>
        /// Example: if the focused row moves from handle 0 to handle 3 after sorting, the refilled
        /// list has that object at index 3, so focus is set to 3. Nothing is done when no row was
        /// focused at the start of the sort.
        /// </summary>
        void routingMemberGridView_EndSorting(object sender, EventArgs e)
        {
            if (this.m_focusRow != null)
            {
                for (int i = 0; i < this.routingMemberGridView.RowCount; i++)
                {
                    this.m_routingList.Add(this.routingMemberGridView.GetRow(i) as RoutingDataForGrid);
                }

                for (int i = 0; i < this.routingMemberGridView.RowCount; i++)
                {
                    if (this.m_routingList[i] == this.m_focusRow)
                    {
                        this.routingMemberGridView.FocusedRowHandle = i;
                        break;
                    }
                }

                this.routingMemberGridView.EndSelection();
                this.m_focusRow = null;
            }
            
        }

        /// <summary>
        /// Opens the edit dialog for the current routing, so m_selectedRouting and m_allMembers
        /// must both be set before the button is clicked.
        /// </summary>
        private void m_editBtn_Click(object sender, EventArgs e)
        {
            EditRoutingForm f = new EditRoutingForm();
            f.ChangeOrderID = -1;
            f.WorkflowID = m_workFlowID;
            f.AllMembers = m_allMembers;
            f.RoutingID = m_selectedRouting.Id;
            if (f.ShowDialog() == DialogResult.OK)
            {
                // Only an OK result marks the control dirty and replaces the member model; a
                // cancel leaves everything unchanged.
                this.m_blnDirty = true;

                // Each dialog row becomes a RoutingMember with its role ids in row order. For
                // example, a row for user 12 with roles 3 and 7 gives UserId 12 and RoleIds {3,
                // 7}.
                List<RoutingMember> members = new List<RoutingMember>(f.RoutingList.Count);
                for (int index = 0; index < f.RoutingList.Count; index++)
                {
                    RoutingDataForGrid rd = f.RoutingList[index];
                    RoutingMember m = new RoutingMember();
                    m.UserName = rd.UserName;
                    m.UserId = rd.UserId;
                    long[] roleIds = new long[rd.RoleData.Count];
                    for (int roleIndex = 0; roleIndex < rd.RoleData.Count; roleIndex++)
                    {
                        roleIds[roleIndex] = rd.RoleData[roleIndex].RoleId;
                    }
                    m.RoleIds = roleIds;

                    members.Add(m);
                }

                RoutingMembers allMembers = new RoutingMembers();
                allMembers.Members = members;
                // The role definitions are carried over from the previous model because the dialog
                // returns only member rows.
                allMembers.RoleDefs = m_allMembers.RoleDefs;
                m_allMembers = allMembers;

                // When the dialog switched routing, the matching routing is chosen through the
                // SelectedRouting setter. There is no break, so if several routings share that id
                // the last one wins.
                if (m_selectedRouting.Id != f.RoutingID)
                {
                    foreach (Routing r in m_allRoutings)
                    {
                        if (r.Id == f.RoutingID)
                        {
                            SelectedRouting = r;
                        }
                    }
                }

                // Rebuilds the grid from the new model, skipping role ids with no definition.
                RefreshData(m_allMembers);

            }
        }

        private void m_routingComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // With no current selection, the picked routing is looked up below.
            if (m_selectedRouting != null && m_selectedRouting.Name == m_routingComboBox.Text)
            {
                return;
            }

            // Every routing whose name equals the combo text triggers a member fetch, so the last
            // match stays selected when names repeat.
            for (int i = 0; i < m_allRoutings.Count; i++)
            {
                Routing r = m_allRoutings[i];
                if (this.m_routingComboBox.Text == r.Name)
                {
                    m_selectedRouting = r;
                    GetRoutingMembersByRoutingId(r.Id);
                    SetUnanimousApprovalWidgets(r.ReqAllApproval);
                }
            }
        }

        /// <summary>
        /// Shows a check mark with the "required" text when every approver must approve, and the
        /// other image with the "not required" text otherwise.
        /// </summary>
        private void SetUnanimousApprovalWidgets(bool reqAllApproval)
        {
            if (reqAllApproval)
            {
                m_unamIcon.Image = VaultImages.GetImage(VaultImages.ImageIds16.CheckMark);
                m_unamLabel.Text = Resource.IDS_ROUTING_UNAM_REQ;
            }
            else
            {
                m_unamIcon.Image = VaultImages.GetImage(VaultImages.ImageIds16.DocManUngroup);
                m_unamLabel.Text = Resource.IDS_ROUTING_UNAM_NOT_REQ;
            }
        }

        /// <summary>
        /// Builds one grid row per member with at least one role and binds the rows to the grid. A
        /// role id with no definition throws KeyNotFoundException, and a repeated RoleId in
        /// routingRoles makes the dictionary Add throw. When no member has a role, the grid keeps
        /// its previous data source.
        /// </summary>
        private void GetRoutingMembersById(List<RoutingMember> routingMembers, List<RoutingRoleDef> routingRoles)
        {
            bool noContent = true;
            List<RoutingDataForGrid> dataList = new List<RoutingDataForGrid>();
            Dictionary<long, RoutingRoleDef> roleDict = new Dictionary<long, RoutingRoleDef>();
            foreach (RoutingRoleDef role in routingRoles)
            {
                roleDict.Add(role.RoleId, role);
            }

            foreach (RoutingMember member in routingMembers)
            {
                if (member.RoleIds != null && member.RoleIds.Length >= 1)
                {
                    List<RoutingRoleDataForGrid> parentList = new List<RoutingRoleDataForGrid>();
                    for (int j = 0; j < member.RoleIds.Length; j++)
                    {
                        RoutingRoleDef roleDef = roleDict[member.RoleIds[j]];
                        RoutingRoleDataForGrid roleData = new RoutingRoleDataForGrid(roleDef.RoleName, roleDef.RoleId, roleDef.EnableAdd, roleDef.EnableDelete);
                        parentList.Add(roleData);
                    }
                    RoutingDataForGrid data = new RoutingDataForGrid(member.UserName, member.UserId, parentList);
                    dataList.Add(data);
                    noContent = false;
                }
            }

            if (!noContent)
            {
                this.routingMemberGridControl.DataSource = dataList;
                ConfigureGrid(this.routingMemberGridView);
            }
        }

        void RefreshData(RoutingMembers members)
        {
            // Uses the lenient builder, so unknown role ids are skipped instead of throwing.
            GetChangeOrderMembersById(members.Members, members.RoleDefs);
        }

        #region Methods
        /// <summary>
        /// Resets the routing list, selection, combo items and dirty flag. The grid, m_allMembers
        /// and the add/delete maps are left as they are. Because m_allRoutings may be the caller's
        /// list, this empties that list too.
        /// </summary>
        public void Clear()
        {
            m_allRoutings.Clear();

            m_selectedRouting = null;

            this.m_routingComboBox.Tag = null;

            this.m_routingComboBox.Properties.Items.Clear();

            this.m_blnDirty = false;
        }

        /// <summary>
        /// Only active or default routings go into the combo, sorted by name without regard to
        /// case. curIndex counts only added items, so it matches the combo index. An existing
        /// selection is kept by id; otherwise currentRoutingId is picked, or the first default
        /// routing when it is -1. Example: sorted A inactive, B active, C default, currentRoutingId
        /// -1 and nothing selected gives items B and C, and C is selected at index 1.
        /// </summary>
        public void GetAllRoutings(List<Routing> routingList, long currentRoutingId)
        {
            int selectedIndex = -1;
            m_allRoutings = routingList;
            this.m_routingComboBox.Properties.Items.Clear();

            // Attach the routing list from the combo edit widget
            this.m_routingComboBox.Tag = m_allRoutings;

            int curIndex = -1;

            // sort the routings 
            routingList.Sort(delegate(Routing x, Routing y) { return string.Compare(x.Name, y.Name, true, System.Globalization.CultureInfo.InvariantCulture); });

            foreach (Routing routing in routingList)
            {
                if (routing.IsActive || routing.IsDefault)
                {
                    this.m_routingComboBox.Properties.Items.Add(routing.Name);
                    curIndex++;

                    if (selectedIndex == -1)
                    {
                        if (this.m_selectedRouting != null && this.m_selectedRouting.Id == routing.Id)
                        {
                            selectedIndex = curIndex;
                            SetUnanimousApprovalWidgets(routing.ReqAllApproval);
                        }
                        else if (this.m_selectedRouting == null)
                        {
                            if (currentRoutingId == routing.Id || (currentRoutingId == -1 && routing.IsDefault))
                            {
                                selectedIndex = curIndex;
                                SetUnanimousApprovalWidgets(routing.ReqAllApproval);
                                this.m_selectedRouting = routing;
                            }
                        }    
                    }
                } // isActive == true
            }

            // If the selected routing is neither active nor default, no item is selected and the
            // combo shows nothing.
            if (selectedIndex != -1)
            {
                this.m_routingComboBox.SelectedItem = this.m_routingComboBox.Properties.Items[selectedIndex];
            }
        }
        
        /// <summary>
        /// Loads members from the change order manager. It builds the grid strictly first, so an
        /// unknown role id throws before m_allMembers is replaced, and then builds it again from
        /// the stored model.
        /// </summary>
        public void GetRoutingMembersByRoutingId(long routingId)
        {
            RoutingMembers allMembers = m_CODataMgr.GetRoutingMembersByRoutingId(routingId);
            
            GetRoutingMembersById(allMembers.Members, allMembers.RoleDefs);

            m_allMembers = allMembers;

            RefreshData(m_allMembers);
        }

        /// <summary>
        /// Always replaces the grid data source, even with an empty list. Members with null or
        /// empty RoleIds get no row, and role ids not found in routingRoles are dropped from the
        /// row. A repeated RoleId in routingRoles throws.
        /// </summary>
        public void GetChangeOrderMembersById(List<RoutingMember> changeOrderMembers, List<RoutingRoleDef> routingRoles)
        {
            List<RoutingDataForGrid> dataList = new List<RoutingDataForGrid>();
            Dictionary<long, RoutingRoleDef> roleDict = new Dictionary<long, RoutingRoleDef>();
            foreach (RoutingRoleDef role in routingRoles)
            {
                roleDict.Add(role.RoleId, role);
            }

            foreach (RoutingMember member in changeOrderMembers)
            {
                if (member.RoleIds != null && member.RoleIds.Length >= 1)
                {
                    List<RoutingRoleDataForGrid> parentList = new List<RoutingRoleDataForGrid>();
                    for (int j = 0; j < member.RoleIds.Length; j++)
                    {
                        long id = member.RoleIds[j];
                        RoutingRoleDef roleDef = null;
                        if (roleDict.TryGetValue(id, out roleDef))
                        {
                            RoutingRoleDataForGrid roleData = new RoutingRoleDataForGrid(roleDef.RoleName, roleDef.RoleId, roleDef.EnableAdd, roleDef.EnableDelete);
                            parentList.Add(roleData);
                        }
                    }
                    RoutingDataForGrid data = new RoutingDataForGrid(member.UserName, member.UserId, parentList);
                    dataList.Add(data);
                }
            }

            this.routingMemberGridControl.DataSource = dataList;
            ConfigureGrid(this.routingMemberGridView);
        }
        #endregion

        /// <summary>
        /// Compares the stored members of change order co with m_allMembers by UserId and fills the
        /// add and delete maps. It does nothing when no member model is loaded, and it does not
        /// change the dirty flag.
        /// </summary>
        public void Save(ChangeOrder co)
        {
            if (m_allMembers == null)
            {
                return;
            }

            RoutingMembers oldMemberRolesList = m_CODataMgr.GetRoutingMembersByChangeOrderId(co.Id);
            List<RoutingMember> oldMemberRoles = new List<RoutingMember>(oldMemberRolesList.Members);
            // Example: stored user 5 has roles {1,2}; the current model has user 5 with {2,3} and
            // new user 9 with {4}. The result is addMap {5:[3]}, {9:[4]} and delMap {5:[1]}.
            List<RoutingMember> newMemberRoles = new List<RoutingMember>(m_allMembers.Members);

            List<RoutingRoleMap> addMap = new List<RoutingRoleMap>();
            List<RoutingRoleMap> delMap = new List<RoutingRoleMap>();

            foreach (RoutingMember oldMember in oldMemberRoles)
            {
                bool bMemberFound = false;

                // roleIdsToDelete gathers roles present only in the current member and is written
                // to addMap; roleIdsToAdd gathers roles present only in the stored member and is
                // written to delMap.
                List<long> roleIdsToDelete = new List<long>();
                List<long> roleIdsToAdd = new List<long>();
                foreach (RoutingMember newMember in newMemberRoles)
                {
                    if (newMember.UserId == oldMember.UserId)
                    {
                        bMemberFound = true;
                        if (oldMember.RoleIds != null)
                        {
                            foreach (long id in oldMember.RoleIds)
                            {
                                bool bFound = false;
                                if (newMember.RoleIds != null)
                                {
                                    foreach (long newRoleId in newMember.RoleIds)
                                    {
                                        if (id == newRoleId)
                                        {
                                            bFound = true;
                                            break;
                                        }
                                    }
                                }
                                if (!bFound)
                                {
                                    roleIdsToAdd.Add(id);
                                }
                            }
                        }
                        if (newMember.RoleIds != null)
                        {
                            foreach (long id in newMember.RoleIds)
                            {
                                bool bFound = false;
                                if (oldMember.RoleIds != null)
                                {
                                    foreach (long oldRoleId in oldMember.RoleIds)
                                    {
                                        if (id == oldRoleId)
                                        {
                                            bFound = true;
                                            break;
                                        }
                                    }
                                }
                                if (!bFound)
                                {
                                    roleIdsToDelete.Add(id);
                                }
                            }
                        }
                    }
                }
                // A stored member missing from the current model has all of its stored roles put
                // in the delete map.
                if (!bMemberFound)
                {
                    // all roles has been removed
                    if (oldMember.RoleIds != null)
                    {
                        roleIdsToAdd.AddRange(oldMember.RoleIds);
                    }
                }
                if (roleIdsToDelete.Count > 0)
                {
                    RoutingRoleMap roleMap = new RoutingRoleMap();
                    roleMap.UserId = oldMember.UserId;
                    roleMap.RoleIds = roleIdsToDelete.ToArray();
                    addMap.Add(roleMap);
                }
                if (roleIdsToAdd.Count > 0)
                {
                    RoutingRoleMap roleMap = new RoutingRoleMap();
                    roleMap.UserId = oldMember.UserId;
                    roleMap.RoleIds = roleIdsToAdd.ToArray();
                    delMap.Add(roleMap);
                }
            }
            // find any newly added
            foreach (RoutingMember newMember in newMemberRoles)
            {
                bool bMemberFound = false;
                foreach (RoutingMember oldMember in oldMemberRoles)
                {
                    if (newMember.UserId == oldMember.UserId)
                    {
                        bMemberFound = true;
                        break;
                    }
                }
                if (!bMemberFound)
                {
                    RoutingRoleMap roleMap = new RoutingRoleMap();
                    roleMap.UserId = newMember.UserId;
                    roleMap.RoleIds = newMember.RoleIds;
                    addMap.Add(roleMap);
                }
            }
            this.m_addMap = addMap;
            this.m_delMap = delMap;
           
        }

        /// <summary>
        /// Clears only the dirty flag; the add and delete maps keep what the last Save produced.
        /// </summary>
        public void RoutingHasSaved()
        {
            // clear 
            this.m_blnDirty = false;
        }
    }
}
