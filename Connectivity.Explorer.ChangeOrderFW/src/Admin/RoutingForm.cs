/*
 * Lets an administrator manage change-order routings in two grids, with every routing on the left
 * and the active ones on the right. The routing list is loaded once from ChangeOrderMgr, and
 * RefreshGrid rebuilds both grids from it after each change. Dragging a row between the grids
 * flips its IsActive flag and records the change in m_activateList or m_deactivateList, which are
 * only sent to the manager when Done is clicked. Delete commits straight away, and the Default
 * button changes IsDefault flags in memory. SetButtonState, together with each grid's focus
 * handlers, enables buttons for the focused row of whichever grid last had focus.
 */
using DevExpress.XtraGrid.Views.Base;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.DataManagement.Client.Framework.Forms;

namespace Connectivity.Explorer.ChangeOrderFW.Admin    
{
    public class RoutingForm : Connectivity.Explorer.Framework.XtraExplorerDialog
    {
        private DevExpress.XtraGrid.GridControl m_allRoutingGrid;
        private DevExpress.XtraGrid.Views.Grid.GridView m_allRoutingGridView;
        private DevExpress.XtraGrid.GridControl m_activeRoutingGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView m_activeRoutingGridView;
        private DevExpress.XtraEditors.SimpleButton m_addBtn;
        private DevExpress.XtraEditors.SimpleButton m_defaultBtn;
        private DevExpress.XtraEditors.SimpleButton m_doneBtn;
        private DevExpress.XtraEditors.SimpleButton m_cancelBtn;
        private DevExpress.XtraEditors.SimpleButton m_helpBtn;
        private DevExpress.XtraEditors.SimpleButton m_editBtn;
        private DevExpress.XtraEditors.SimpleButton m_deleteBtn;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ImageList imageListIcon;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Handles all manager calls: loading routings, updating activation, setting the default
        /// and deleting.
        /// </summary>
        private Connectivity.Explorer.ChangeOrderObjects.ChangeOrderMgr m_coMgr;

        /// <summary>
        /// Drag-source flags, set by each grid's MouseMove. A drop is accepted only when the flag
        /// of the other grid is set, so dropping a row back onto its own grid does nothing.
        /// </summary>
        private bool m_allRoutingGridDrag;
        private bool m_activatedRoutingGridDrag;
        /// <summary>
        /// Grid view that last got focus; SetButtonState and the edit and delete handlers read the
        /// focused row from it.
        /// </summary>
        private DevExpress.XtraGrid.Views.Grid.GridView m_focusGridView;
        /// <summary>
        /// In-memory routing objects; IsActive and IsDefault are changed on these objects directly
        /// and the grids are rebuilt from this list.
        /// </summary>
        private List<Connectivity.Services.ChangeOrder.Routing> m_Routings = new List<Connectivity.Services.ChangeOrder.Routing>();
        /// <summary>
        /// Activations and deactivations not yet sent to the manager. A routing moved one way and
        /// then back is taken out of the opposite list rather than added, so it ends up in neither
        /// list.
        /// </summary>
        private List<RoutingIcon> m_deactivateList = new List<RoutingIcon>();
        private List<RoutingIcon> m_activateList = new List<RoutingIcon>();
        /// <summary>
        /// Default routing as loaded, or as last committed by the delete path; it is null when no
        /// routing was flagged default at load.
        /// </summary>
        private Connectivity.Services.ChangeOrder.Routing m_defaultRoutingMemo = null;
        /// <summary>
        /// True when the in-memory default differs from m_defaultRoutingMemo, meaning the server's
        /// default is out of date.
        /// </summary>
        private bool m_defaultRoutingChanged = false;

        public RoutingForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // The check-mark editors and the fixed IsDefault column width in RefreshGrid read from
            // this image list.
            this.imageListIcon.Images.Add(Connectivity.Explorer.Framework.FrameworkImages.GetImage(Connectivity.Explorer.Framework.FrameworkImages.ImageIds16.iconDefault));

            // Must be set before anything calls SetButtonState, which dereferences it.
            m_focusGridView = m_allRoutingGridView;

            m_coMgr = new Connectivity.Explorer.ChangeOrderObjects.ChangeOrderMgr();
            m_Routings = m_coMgr.GetRoutings();

            // Taken before any edit so that later default changes can be compared against the
            // loaded default.
            SaveDefaultRoutingMemo();

            // Initialize
            RefreshGrid(null, null);
            SetGridFocus(m_focusGridView);

            // Apply theme.
            Autodesk.DataManagement.Client.Framework.Forms.SkinUtils.WinFormsTheme.Instance.ApplyThemeToForm(this);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is released; the grids and buttons are disposed through
            // the form's control collection.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RoutingForm));
            this.m_allRoutingGrid = new DevExpress.XtraGrid.GridControl();
            this.m_allRoutingGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.m_activeRoutingGridControl = new DevExpress.XtraGrid.GridControl();
            this.m_activeRoutingGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.m_addBtn = new DevExpress.XtraEditors.SimpleButton();
            this.m_defaultBtn = new DevExpress.XtraEditors.SimpleButton();
            this.m_doneBtn = new DevExpress.XtraEditors.SimpleButton();
            this.m_cancelBtn = new DevExpress.XtraEditors.SimpleButton();
            this.m_helpBtn = new DevExpress.XtraEditors.SimpleButton();
            this.m_editBtn = new DevExpress.XtraEditors.SimpleButton();
            this.m_deleteBtn = new DevExpress.XtraEditors.SimpleButton();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.imageListIcon = new System.Windows.Forms.ImageList(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.m_allRoutingGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_allRoutingGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_activeRoutingGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_activeRoutingGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // m_allRoutingGrid
            // 
            this.m_allRoutingGrid.AllowDrop = true;
            resources.ApplyResources(this.m_allRoutingGrid, "m_allRoutingGrid");
            this.m_allRoutingGrid.EmbeddedNavigator.Name = "";
            this.m_allRoutingGrid.MainView = this.m_allRoutingGridView;
            this.m_allRoutingGrid.Name = "m_allRoutingGrid";
            this.m_helpProviderDialog.SetShowHelp(this.m_allRoutingGrid, ((bool)(resources.GetObject("m_allRoutingGrid.ShowHelp"))));
            this.m_allRoutingGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.m_allRoutingGridView});
            this.m_allRoutingGrid.DragEnter += new System.Windows.Forms.DragEventHandler(this.m_allRoutingGrid_DragEnter);
            this.m_allRoutingGrid.DragDrop += new System.Windows.Forms.DragEventHandler(this.m_allRoutingGrid_DragDrop);
            this.m_allRoutingGrid.MouseMove += new System.Windows.Forms.MouseEventHandler(this.m_allRoutingGrid_MouseMove);
            this.m_allRoutingGrid.GotFocus += new System.EventHandler(this.m_allRoutingGrid_GotFocus);
            this.m_allRoutingGrid.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_allRoutingGrid_MouseDown);
            // 
            // m_allRoutingGridView
            // 
            this.m_allRoutingGridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.m_allRoutingGridView.GridControl = this.m_allRoutingGrid;
            resources.ApplyResources(this.m_allRoutingGridView, "m_allRoutingGridView");
            this.m_allRoutingGridView.Name = "m_allRoutingGridView";
            this.m_allRoutingGridView.OptionsBehavior.Editable = false;
            this.m_allRoutingGridView.OptionsCustomization.AllowFilter = false;
            this.m_allRoutingGridView.OptionsCustomization.AllowGroup = false;
            this.m_allRoutingGridView.OptionsCustomization.AllowSort = false;
            this.m_allRoutingGridView.OptionsMenu.EnableColumnMenu = false;
            this.m_allRoutingGridView.OptionsMenu.EnableFooterMenu = false;
            this.m_allRoutingGridView.OptionsMenu.EnableGroupPanelMenu = false;
            this.m_allRoutingGridView.OptionsNavigation.UseTabKey = false;
            this.m_allRoutingGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.m_allRoutingGridView.OptionsView.ShowGroupedColumns = true;
            this.m_allRoutingGridView.OptionsView.ShowGroupPanel = false;
            this.m_allRoutingGridView.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.m_allRoutingGridView_CustomDrawCell);
            this.m_allRoutingGridView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.m_allRoutingGridView_FocusedRowChanged);
            // 
            // m_activeRoutingGridControl
            // 
            this.m_activeRoutingGridControl.AllowDrop = true;
            resources.ApplyResources(this.m_activeRoutingGridControl, "m_activeRoutingGridControl");
            this.m_activeRoutingGridControl.EmbeddedNavigator.Name = "";
            this.m_activeRoutingGridControl.MainView = this.m_activeRoutingGridView;
            this.m_activeRoutingGridControl.Name = "m_activeRoutingGridControl";
            this.m_helpProviderDialog.SetShowHelp(this.m_activeRoutingGridControl, ((bool)(resources.GetObject("m_activeRoutingGridControl.ShowHelp"))));
            this.m_activeRoutingGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.m_activeRoutingGridView});
            this.m_activeRoutingGridControl.DragEnter += new System.Windows.Forms.DragEventHandler(this.m_activeRoutingGridControl_DragEnter);
            this.m_activeRoutingGridControl.DragDrop += new System.Windows.Forms.DragEventHandler(this.m_activeRoutingGridControl_DragDrop);
            this.m_activeRoutingGridControl.DoubleClick += new System.EventHandler(this.m_activeRoutingGridControl_DoubleClick);
            this.m_activeRoutingGridControl.MouseMove += new System.Windows.Forms.MouseEventHandler(this.m_activeRoutingGridControl_MouseMove);
            this.m_activeRoutingGridControl.GotFocus += new System.EventHandler(this.m_activeRoutingGridControl_GotFocus);
            this.m_activeRoutingGridControl.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_activeRoutingGridControl_MouseDown);
            // 
            // m_activeRoutingGridView
            // 
            this.m_activeRoutingGridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.m_activeRoutingGridView.GridControl = this.m_activeRoutingGridControl;
            resources.ApplyResources(this.m_activeRoutingGridView, "m_activeRoutingGridView");
            this.m_activeRoutingGridView.Name = "m_activeRoutingGridView";
            this.m_activeRoutingGridView.OptionsBehavior.Editable = false;
            this.m_activeRoutingGridView.OptionsCustomization.AllowFilter = false;
            this.m_activeRoutingGridView.OptionsCustomization.AllowGroup = false;
            this.m_activeRoutingGridView.OptionsCustomization.AllowSort = false;
            this.m_activeRoutingGridView.OptionsMenu.EnableColumnMenu = false;
            this.m_activeRoutingGridView.OptionsMenu.EnableFooterMenu = false;
            this.m_activeRoutingGridView.OptionsMenu.EnableGroupPanelMenu = false;
            this.m_activeRoutingGridView.OptionsNavigation.UseTabKey = false;
            this.m_activeRoutingGridView.OptionsView.ShowGroupedColumns = true;
            this.m_activeRoutingGridView.OptionsView.ShowGroupPanel = false;
            this.m_activeRoutingGridView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.m_activeRoutingGridView_FocusedRowChanged);
            // 
            // m_addBtn
            // 
            resources.ApplyResources(this.m_addBtn, "m_addBtn");
            this.m_addBtn.Name = "m_addBtn";
            this.m_helpProviderDialog.SetShowHelp(this.m_addBtn, ((bool)(resources.GetObject("m_addBtn.ShowHelp"))));
            this.m_addBtn.Click += new System.EventHandler(this.m_addBtn_Click);
            // 
            // m_defaultBtn
            // 
            resources.ApplyResources(this.m_defaultBtn, "m_defaultBtn");
            this.m_defaultBtn.Name = "m_defaultBtn";
            this.m_helpProviderDialog.SetShowHelp(this.m_defaultBtn, ((bool)(resources.GetObject("m_defaultBtn.ShowHelp"))));
            this.m_defaultBtn.Click += new System.EventHandler(this.m_defaultBtn_Click);
            // 
            // m_doneBtn
            // 
            resources.ApplyResources(this.m_doneBtn, "m_doneBtn");
            this.m_doneBtn.Name = "m_doneBtn";
            this.m_helpProviderDialog.SetShowHelp(this.m_doneBtn, ((bool)(resources.GetObject("m_doneBtn.ShowHelp"))));
            this.m_doneBtn.Click += new System.EventHandler(this.m_doneBtn_Click);
            // 
            // m_cancelBtn
            // 
            resources.ApplyResources(this.m_cancelBtn, "m_cancelBtn");
            this.m_cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_cancelBtn.Name = "m_cancelBtn";
            this.m_helpProviderDialog.SetShowHelp(this.m_cancelBtn, ((bool)(resources.GetObject("m_cancelBtn.ShowHelp"))));
            this.m_cancelBtn.Click += new System.EventHandler(this.m_cancelBtn_Click);
            // 
            // m_helpBtn
            // 
            resources.ApplyResources(this.m_helpBtn, "m_helpBtn");
            this.m_helpBtn.Name = "m_helpBtn";
            this.m_helpProviderDialog.SetShowHelp(this.m_helpBtn, ((bool)(resources.GetObject("m_helpBtn.ShowHelp"))));
            this.m_helpBtn.Click += new System.EventHandler(this.m_helpBtn_Click);
            // 
            // m_editBtn
            // 
            resources.ApplyResources(this.m_editBtn, "m_editBtn");
            this.m_editBtn.Name = "m_editBtn";
            this.m_helpProviderDialog.SetShowHelp(this.m_editBtn, ((bool)(resources.GetObject("m_editBtn.ShowHelp"))));
            this.m_editBtn.Click += new System.EventHandler(this.m_editBtn_Click);
            // 
            // m_deleteBtn
            // 
            resources.ApplyResources(this.m_deleteBtn, "m_deleteBtn");
            this.m_deleteBtn.Name = "m_deleteBtn";
            this.m_helpProviderDialog.SetShowHelp(this.m_deleteBtn, ((bool)(resources.GetObject("m_deleteBtn.ShowHelp"))));
            this.m_deleteBtn.Click += new System.EventHandler(this.m_deleteBtn_Click);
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
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            this.m_helpProviderDialog.SetShowHelp(this.label3, ((bool)(resources.GetObject("label3.ShowHelp"))));
            // 
            // imageListIcon
            // 
            this.imageListIcon.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            resources.ApplyResources(this.imageListIcon, "imageListIcon");
            this.imageListIcon.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // RoutingForm
            // 
            this.AcceptButton = this.m_doneBtn;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.m_cancelBtn;
            this.Controls.Add(this.m_activeRoutingGridControl);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.m_deleteBtn);
            this.Controls.Add(this.m_editBtn);
            this.Controls.Add(this.m_helpBtn);
            this.Controls.Add(this.m_cancelBtn);
            this.Controls.Add(this.m_doneBtn);
            this.Controls.Add(this.m_defaultBtn);
            this.Controls.Add(this.m_addBtn);
            this.Controls.Add(this.m_allRoutingGrid);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.HelpKeyword = "ID_pscoadminroutingformref.htm";
            this.m_helpProviderDialog.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.m_helpProviderDialog.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "RoutingForm";
            this.PersistLocation = true;
            this.m_helpProviderDialog.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            ((System.ComponentModel.ISupportInitialize)(this.m_allRoutingGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_allRoutingGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_activeRoutingGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_activeRoutingGridView)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Grid row wrapper whose public properties Name and IsDefault become the grid columns.
        /// Equality compares the wrapped Routing with the Routing != operator, so a new RoutingIcon
        /// around the same routing matches an existing one in IndexOf, Contains and Remove.
        /// </summary>
        private class RoutingIcon : IComparable
        {
            Connectivity.Services.ChangeOrder.Routing m_rout;
            public Connectivity.Services.ChangeOrder.Routing Name
            {
                get { return m_rout; }
            }

            public bool IsDefault
            {
                get { return m_rout.IsDefault; }
            }

            public RoutingIcon(Connectivity.Services.ChangeOrder.Routing conRout)
            {
                m_rout = conRout;
            }

            public override bool Equals(object obj)
            {
                if (obj == null)
                    return false;
                if (obj.GetType() != this.GetType())
                    return false;
                RoutingIcon other = (RoutingIcon)obj;
                if (this.Name != other.Name)
                    return false;
                return true;

            }

            public override int GetHashCode()
            {
                return base.GetHashCode();
            }

            public int CompareTo(object obj)
            {
                if (obj is RoutingIcon)
                {
                    // Sorts by the routing's ToString text; any other object type compares as
                    // equal (0).
                    return Name.ToString().CompareTo(((RoutingIcon)obj).Name.ToString());
                }

                return 0;
            }
        }

        #region refresh Grids
        /// <summary>
        /// Moves keyboard focus to the grid control, which fires its GotFocus handler and updates
        /// the buttons.
        /// </summary>
        private void SetGridFocus(DevExpress.XtraGrid.Views.Grid.GridView gridFoucsView)
        {
            gridFoucsView.GridControl.Focus();
        }

        /// <summary>
        /// Rebuilds both row lists from m_Routings, but rebinds only the view passed in, or both
        /// views when it is null. targetRouting, if given, becomes the focused row; otherwise the
        /// old focused row is kept, clamped to the new row count.
        /// </summary>
        private void RefreshGrid(DevExpress.XtraGrid.Views.Grid.GridView gridFoucsView, Connectivity.Services.ChangeOrder.Routing targetRouting)
        {
            List<RoutingIcon> allRoutingIcons = new List<RoutingIcon>();
            List<RoutingIcon> activateRoutingIcons = new List<RoutingIcon>();

            // remember old focused row
            int allRowFocused = this.m_allRoutingGridView.FocusedRowHandle;
            int activeRowFocused = this.m_activeRoutingGridView.FocusedRowHandle;

            // Each routing gets a single icon object that is shared by both lists.
            foreach (Connectivity.Services.ChangeOrder.Routing routing in m_Routings)
            {
                RoutingIcon izRouting = new RoutingIcon(routing);
                allRoutingIcons.Add(izRouting);

                // A default routing is always forced active, so it always appears in the active
                // grid.
                if (routing.IsDefault)
                {
                    routing.IsActive = true;
                }

                if (routing.IsActive)
                {
                    activateRoutingIcons.Add(izRouting);
                }
            }
            // Sorting is turned off in both views, so after this sort a list index is the same as
            // the grid row handle used below.
            allRoutingIcons.Sort();
            activateRoutingIcons.Sort();

            if (gridFoucsView == null || gridFoucsView == m_allRoutingGridView)
            {
                m_allRoutingGrid.DataSource = allRoutingIcons;
                m_allRoutingGrid.RefreshDataSource();

                //  focus allRoutingGrid
                m_allRoutingGrid.Focus();

                // hide column, set caption, show icon
                if (m_allRoutingGridView.Columns.Count > 0)
                {
                    // The all-routings grid hides the IsDefault column (VisibleIndex -1) and shows
                    // only the name.
                    m_allRoutingGridView.Columns["IsDefault"].Caption = string.Empty;
                    m_allRoutingGridView.Columns["IsDefault"].OptionsColumn.ShowCaption = false;
                    m_allRoutingGridView.Columns["IsDefault"].VisibleIndex = -1;
                    m_allRoutingGridView.Columns["IsDefault"].ColumnEdit = Connectivity.Explorer.Foundation.GridColUtils.CreateCheckMarkRepository(this.imageListIcon, this.m_allRoutingGrid);
                    m_allRoutingGridView.Columns["Name"].Caption = Resource.IDS_ROUTINGFORM_ROUTNAME_GRIDCOLUMN_CAPTION;
                }

                // make sure current row is in view:
                if (targetRouting == null)
                {
                    // Keeps the previous row when it still exists. Example: focus was on row 5 and
                    // there are now 3 rows, so RowCount-1 gives row 2.
                    m_allRoutingGridView.FocusedRowHandle = (allRowFocused > m_allRoutingGridView.RowCount - 1) ? m_allRoutingGridView.RowCount - 1 : allRowFocused;
                }
                else
                {
                    // Relies on RoutingIcon.Equals to find the icon that wraps targetRouting; the
                    // result is -1 if it is not present.
                    m_allRoutingGridView.FocusedRowHandle = allRoutingIcons.IndexOf(new RoutingIcon(targetRouting));
                }
            }

            if (gridFoucsView == null || gridFoucsView == m_activeRoutingGridView)
            {
                m_activeRoutingGridControl.DataSource = activateRoutingIcons;
                m_activeRoutingGridControl.RefreshDataSource();

                //  focus active routing Grid
                m_activeRoutingGridControl.Focus();

                // Columns are generated from RoutingIcon's properties when the list is bound; the
                // guard skips setup when none were generated.
                if (m_activeRoutingGridView.Columns.Count > 0)
                {
                    m_activeRoutingGridView.Columns["IsDefault"].Caption = string.Empty;
                    m_activeRoutingGridView.Columns["IsDefault"].OptionsColumn.ShowCaption = false;
                    // The IsDefault column is only as wide as an icon in the image list and is
                    // kept at that width, leaving the rest of the row to the name.
                    m_activeRoutingGridView.Columns["IsDefault"].Width = imageListIcon.Images[0].Width; // set width to the size of the icon
                    m_activeRoutingGridView.Columns["IsDefault"].OptionsColumn.FixedWidth = true;
                    m_activeRoutingGridView.Columns["IsDefault"].ColumnEdit = Connectivity.Explorer.Foundation.GridColUtils.CreateCheckMarkRepository(this.imageListIcon, this.m_activeRoutingGridControl);
                    m_activeRoutingGridView.Columns["IsDefault"].VisibleIndex = 0;
                    m_activeRoutingGridView.Columns["Name"].Caption = Resource.IDS_ROUTINGFORM_ROUTNAME_GRIDCOLUMN_CAPTION;
                    m_activeRoutingGridView.Columns["Name"].VisibleIndex = 1;
                }

                // make sure current row is in view:
                if (targetRouting == null || activateRoutingIcons.IndexOf(new RoutingIcon(targetRouting)) == -1)
                {
                    // Falls back to the clamped old row when there is no target, or when the
                    // target is not active (for example after adding an inactive routing).
                    m_activeRoutingGridView.FocusedRowHandle = (activeRowFocused > m_activeRoutingGridView.RowCount - 1) ? m_activeRoutingGridView.RowCount - 1 : activeRowFocused;
                }
                else
                {
                    m_activeRoutingGridView.FocusedRowHandle = activateRoutingIcons.IndexOf(new RoutingIcon(targetRouting));
                }
            }
        }
        #endregion
        #region drag and drop
        /// <summary>
        /// The effect shown while hovering does not depend on the source; the DragDrop handlers
        /// decide whether a drop is accepted.
        /// </summary>
        private void m_allRoutingGrid_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {
            e.Effect = System.Windows.Forms.DragDropEffects.Move;
        }

        private void m_activeRoutingGridControl_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {
            e.Effect = System.Windows.Forms.DragDropEffects.Copy;
        }

        /// <summary>
        /// Every left-button move starts a drag of the focused row, which MouseDown has already
        /// moved to the row under the cursor. DoDragDrop does not return until the drop completes
        /// or is cancelled.
        /// </summary>
        private void m_allRoutingGrid_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                m_allRoutingGridDrag = true;
                m_activatedRoutingGridDrag = false;

                try
                {
                    DevExpress.XtraGrid.GridControl gridCtrl = sender as DevExpress.XtraGrid.GridControl;
                    if (gridCtrl != null)
                    {
                        System.Windows.Forms.DragDropEffects resultDropEffects = gridCtrl.DoDragDrop(
                        m_allRoutingGridView.GetRow(m_allRoutingGridView.FocusedRowHandle),
                        System.Windows.Forms.DragDropEffects.All);
                    }
                }
                catch (Exception)
                {
                    // If the drag fails, the flag is cleared so that a later drop is not mistaken
                    // for a drag from this grid.
                    m_allRoutingGridDrag = false;
                }
            }
        }

        private void m_activeRoutingGridControl_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                m_activatedRoutingGridDrag = true;
                m_allRoutingGridDrag = false;

                try
                {
                    DevExpress.XtraGrid.GridControl gridCtrl = sender as DevExpress.XtraGrid.GridControl;
                    if (gridCtrl != null)
                    {
                        System.Windows.Forms.DragDropEffects resultDropEffects = gridCtrl.DoDragDrop(
                           m_activeRoutingGridView.GetRow(m_activeRoutingGridView.FocusedRowHandle),
                           System.Windows.Forms.DragDropEffects.All);
                    }
                }
                catch (Exception)
                {
                    m_activatedRoutingGridDrag = false;
                }
            }
        }
        #endregion

        #region Grids Event Handler

        /// <summary>
        /// SetButtonState works on m_focusGridView; while the active grid has focus, Edit and
        /// Delete are turned off again.
        /// </summary>
        private void m_activeRoutingGridView_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            this.SetButtonState();
            if (this.m_activeRoutingGridControl.Focused)
            {
                this.m_editBtn.Enabled = false;
                this.m_deleteBtn.Enabled = false;
            }
        }

        /// <summary>
        /// While the all-routings grid has focus, Default is turned off again, since only the
        /// active grid can set the default.
        /// </summary>
        private void m_allRoutingGridView_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            this.SetButtonState();
            if (this.m_allRoutingGrid.Focused)
            {
                this.m_defaultBtn.Enabled = false;
            }
        }

        private void m_allRoutingGridView_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
        {
            RoutingIcon routingObject = this.m_allRoutingGridView.GetRow(e.RowHandle) as RoutingIcon;
            // Active routings are drawn in italics in the all-routings grid. Setting Handled stops
            // the grid from also drawing the normal text.
            if (routingObject != null && routingObject.Name.IsActive)
            {
                // new font for display
                e.Graphics.DrawString(e.DisplayText, new System.Drawing.Font(e.Appearance.Font,
                System.Drawing.FontStyle.Italic), new System.Drawing.SolidBrush(e.Appearance.ForeColor), e.Bounds.X, e.Bounds.Y);
                e.Handled = true;
            }
        }

        /// <summary>
        /// The button overrides here match those in the FocusedRowChanged handlers, so the state is
        /// the same however the grid got focus.
        /// </summary>
        private void m_allRoutingGrid_GotFocus(object sender, System.EventArgs e)
        {
            this.m_focusGridView = this.m_allRoutingGridView;
            this.SetButtonState();
            this.m_defaultBtn.Enabled = false;
        }

        private void m_activeRoutingGridControl_GotFocus(object sender, System.EventArgs e)
        {
            this.m_focusGridView = this.m_activeRoutingGridView;
            this.SetButtonState();
            this.m_editBtn.Enabled = false;
            this.m_deleteBtn.Enabled = false;
        }

        private void m_allRoutingGrid_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            // Only rows dragged from the active grid are accepted here; both flags are cleared on
            // every exit path.
            if(!m_activatedRoutingGridDrag)
            {
                m_allRoutingGridDrag = false;
                m_activatedRoutingGridDrag = false;
                return;
            }

            RoutingIcon dragObject = (RoutingIcon)e.Data.GetData(typeof(RoutingIcon));
            if (dragObject != null)
            {
                // The default routing cannot be deactivated; the user gets an information message
                // and no state changes.
                if (!dragObject.Name.IsDefault)
                {
                    e.Effect = DragDropEffects.None;

                    // Deactivate routing
                    foreach(Connectivity.Services.ChangeOrder.Routing rout in m_Routings)
                    {
                        if (rout == dragObject.Name)
                        {
                            rout.IsActive = false;
                            break;
                        }
                    }

                    // If the activation was still pending, cancelling it is enough; only routings
                    // that are active on the server are queued for deactivation.
                    if (m_activateList.Contains(dragObject))
                    {
                        m_activateList.Remove(dragObject);
                    }
                    else
                    {
                        m_deactivateList.Add(dragObject);
                    }

                    // refresh Grids
                    RefreshGrid(null, null);
                }
                else
                    MessageBox.Show(Resource.IDS_ROUTINGFORM_DEFAULTCANNOTDEACTIVATED_MESSAGE_INFO, Resource.IDS_ROUTINGFORM_ERROR_MESSAGE_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            m_allRoutingGridDrag = false;
            m_activatedRoutingGridDrag = false;
        }

        private void m_activeRoutingGridControl_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            // Only rows dragged from the all-routings grid are accepted here.
            if (!m_allRoutingGridDrag)
            {
                m_allRoutingGridDrag = false;
                m_activatedRoutingGridDrag = false;
                return;
            }

            RoutingIcon dragObject = (RoutingIcon)e.Data.GetData(typeof(RoutingIcon));
            if (dragObject != null)
            {
                // Duplicate check against the rows currently bound to the active grid; a routing
                // that is already active is rejected with a message.
                List<RoutingIcon> curActiveRoutingList = (List<RoutingIcon>)this.m_activeRoutingGridView.DataSource;
                foreach (RoutingIcon item in curActiveRoutingList)
                {
                    if (item.Name == dragObject.Name)
                    {
                        MessageBox.Show(Resource.IDS_ROUTINGFORM_ROUTINGALREADYACTIVATED_MESSAGE_INFO, Resource.IDS_ROUTINGFORM_ERROR_MESSAGE_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        m_allRoutingGridDrag = false;
                        m_activatedRoutingGridDrag = false;
                        return;
                    }
                }

                dragObject.Name.IsActive = true;
                // The bound list is changed here too, but the RefreshGrid call below rebuilds both
                // lists from m_Routings anyway.
                curActiveRoutingList.Add(new RoutingIcon(dragObject.Name));

                // Mirror of the deactivate case: re-activating a pending deactivation just removes
                // it from that list.
                if (m_deactivateList.Contains(dragObject))
                {
                    m_deactivateList.Remove(dragObject);
                }
                else
                {
                    m_activateList.Add(dragObject);
                }
                // Passing the dropped routing makes it the focused row in both grids.
                RefreshGrid(null, dragObject.Name);
            }

            m_allRoutingGridDrag = false;
            m_activatedRoutingGridDrag = false;
        }

        private void m_activeRoutingGridControl_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Focuses the row under the pointer so the following MouseMove drags that row rather
            // than the one focused earlier.
            this.m_activeRoutingGridView.FocusedRowHandle = this.m_activeRoutingGridView.CalcHitInfo(new System.Drawing.Point(e.X, e.Y)).RowHandle;
        }

        private void m_allRoutingGrid_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            this.m_allRoutingGridView.FocusedRowHandle = this.m_allRoutingGridView.CalcHitInfo(new System.Drawing.Point(e.X, e.Y)).RowHandle;
        }
        #endregion

        /// <summary>
        /// Works on the focused row of m_focusGridView; with no row, all three row buttons are
        /// disabled. Callers then turn off buttons that do not apply to their grid.
        /// </summary>
        private void SetButtonState()
        {
            RoutingIcon focusObject = this.m_focusGridView.GetRow(this.m_focusGridView.FocusedRowHandle) as RoutingIcon;
            if (focusObject == null)
            {
                this.m_defaultBtn.Enabled = false;
                this.m_deleteBtn.Enabled = false;
                this.m_editBtn.Enabled = false;
                return;
            }

            // A routing in use cannot be deleted but can still be edited.
            if (focusObject.Name.IsInUse)
            {
                this.m_deleteBtn.Enabled = false;

                // Make the Edit button enabled even when the selected routing(s) is used by Change Order(s),because it doesn't impact the usage of the routing,the edit will be discarded if users hit Cancel.
                this.m_editBtn.Enabled = true;

                // A routing in use whose activation is still pending cannot yet be made default.
                if (this.m_activateList.Contains(focusObject))
                {
                    this.m_defaultBtn.Enabled = false;
                }
                else
                {
                    this.m_defaultBtn.Enabled = true;
                }
            }
            else
            {
                this.m_deleteBtn.Enabled = true;
                this.m_editBtn.Enabled = true;
            }

            // This last branch sets the Default button for every row, so its value replaces the
            // one chosen in the in-use branch above. The default routing can be edited but not
            // deleted or made default again.
            if (focusObject.Name.IsDefault)
            {
                this.m_deleteBtn.Enabled = false;
                this.m_editBtn.Enabled = true;
                this.m_defaultBtn.Enabled = false;
            }
            else
            {
                this.m_defaultBtn.Enabled = true;
            }
        }

        #region Button Event Handler
        private void m_addBtn_Click(object sender, System.EventArgs e)
        {
            // The wait cursor lasts for the whole add dialog, because the using block ends only
            // after ShowDialog returns.
            using (new Connectivity.Common.Utils.CurrentCursorChanger(Cursors.WaitCursor))
            {
                try
                {
                    Connectivity.Services.ChangeOrder.Routing routing = new Connectivity.Services.ChangeOrder.Routing();
                    AdminEditRoutingForm routingForm = new AdminEditRoutingForm(routing);
                    routingForm.Mode = RoutingMode.ADD_ROUTING_MODE;
                    routingForm.ShowDialog();

                    if (routingForm.DialogResult == DialogResult.OK)
                    {
                        // The new routing is added to the in-memory list only when the dialog
                        // returns OK; on cancel nothing is kept.
                        m_Routings.Add(routing);
                        RefreshGrid(null, null);
                    }
                    else
                    {
                        SetGridFocus(m_focusGridView);
                    }
                }
                catch (Exception ex)
                {
                    Library.ShowError(ex);
                }
            }
        }

        private void m_editBtn_Click(object sender, System.EventArgs e)
        {
            using (new Connectivity.Common.Utils.CurrentCursorChanger(Cursors.WaitCursor))
            {
                try
                {
                    // Edits the focused row of whichever grid last had focus. The dialog works on
                    // the same Routing object that the grid shows.
                    RoutingIcon focusObject = this.m_focusGridView.GetRow(this.m_focusGridView.FocusedRowHandle) as RoutingIcon;
                    if (focusObject != null)
                    {
                        Connectivity.Services.ChangeOrder.Routing routing = focusObject.Name;
                        AdminEditRoutingForm routingForm = new AdminEditRoutingForm(routing);
                        routingForm.Mode = RoutingMode.EDIT_ROUTING_MODE;
                        routingForm.ShowDialog();
                        if (routingForm.DialogResult == DialogResult.OK)
                        {
                            // Rebinds only the grid that had focus.
                            RefreshGrid(this.m_focusGridView, null);
                        }
                        else
                        {
                            SetGridFocus(m_focusGridView);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Library.ShowError(ex);
                }
            }
        }

        private void m_deleteBtn_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Confirmation comes first; the focused row is read only after the user answers
                // Yes.
                DialogResult result = Library.ShowMessage(
                    Resource.IDS_ROUTINGFORM_DELETE_MESSAGE_INFO,
                    Resource.IDS_ROUTINGFORM_DELETE_MESSAGE_TITLE,
                    Autodesk.DataManagement.Client.Framework.Forms.Currency.ButtonConfiguration.YesNo);

                if (result == DialogResult.Yes)
                {
                    RoutingIcon focusObject = this.m_focusGridView.GetRow(this.m_focusGridView.FocusedRowHandle) as RoutingIcon;
                    if (focusObject == null)
                    {
                        return;
                    }
                    Connectivity.Services.ChangeOrder.Routing deleteRouting = focusObject.Name;
                    // If the routing being deleted is the committed default and a different
                    // default is pending, the pending default is committed first, so the server
                    // moves its default off the routing before it is deleted.
                    if (this.m_defaultRoutingChanged && this.m_defaultRoutingMemo.Id == deleteRouting.Id)
                    {
                        // fine an uncommitted default routing rule
                        Connectivity.Services.ChangeOrder.Routing defaultRouting = this.GetUncomittedDefaultRouting();

                        // activate uncommitted default routing if its activation is pending
                        bool isActivateRouting = m_activateList.Exists(tRoutingIcon => tRoutingIcon.Name.Id == defaultRouting.Id);
                        // The new default might only be active in memory, so it is activated on
                        // the server before SetDefaultRouting. It still stays in m_activateList,
                        // so Done will send the same update again.
                        if (isActivateRouting)
                        {
                            // Update
                            this.m_coMgr.UpdateRouting(defaultRouting.Id, defaultRouting.ReqAllApproval, true);
                        }

                        this.m_coMgr.SetDefaultRouting(defaultRouting.Id);
                        // The memo now reflects what has been committed. m_defaultRoutingChanged
                        // keeps its value until the Default button is clicked again.
                        this.m_defaultRoutingMemo = defaultRouting;
                    }

                    // Delete
                    this.m_coMgr.DeleteRouting(deleteRouting.Id);
                    m_Routings.Remove(deleteRouting);

                    // Any pending activation or deactivation of the deleted routing is dropped so
                    // that Done does not update it.
                    if (m_activateList.Contains(focusObject))
                    {
                        m_activateList.Remove(focusObject);
                    }
                    else if (m_deactivateList.Contains(focusObject))
                    {
                        m_deactivateList.Remove(focusObject);
                    }

                    this.RefreshGrid(null, null);
                }
                else
                {
                    SetGridFocus(m_focusGridView);
                }
            }
            catch (Exception ex)
            {
                Library.ShowError(ex);
            }
        }

        private void m_defaultBtn_Click(object sender, System.EventArgs e)
        {
            // Always uses the active grid's focused row, whichever grid has focus, so only an
            // active routing can become the default.
            RoutingIcon focusObject = this.m_activeRoutingGridView.GetRow(this.m_activeRoutingGridView.FocusedRowHandle) as RoutingIcon;
            if (focusObject == null)
            {
                return;
            }

            try
            {
                Connectivity.Services.ChangeOrder.Routing defaultRouting = focusObject.Name;
                // Exactly one routing ends up with IsDefault set; each of the others has it
                // cleared.
                foreach (Connectivity.Services.ChangeOrder.Routing routing in m_Routings)
                {
                    if (routing == defaultRouting)
                    {
                        routing.IsDefault = true;
                    }
                    else
                    {
                        routing.IsDefault = false;
                    }
                }

                // if new default routing has been changed, which difference with default routing's id at the beginning
                // this.m_defaultRoutingMemo == null: no routing in database
                if (this.m_defaultRoutingMemo != null && this.m_defaultRoutingMemo != defaultRouting)
                {
                    this.m_defaultRoutingChanged = true;
                }
                else
                {
                    this.m_defaultRoutingChanged = false;
                }

                RefreshGrid(this.m_focusGridView, null);
            }
            catch (Exception ex)
            {
                Library.ShowError(ex);
            }
        }

        private void m_doneBtn_Click(object sender, System.EventArgs e)
        {
            using (new Connectivity.Common.Utils.CurrentCursorChanger(Cursors.WaitCursor))
            {
                try
                {
                    // Pending activations are sent first, then the default, then deactivations.
                    // The delete path uses the same order, activating a pending default before
                    // setting it.
                    foreach (RoutingIcon routIcon in m_activateList)
                    {
                        m_coMgr.UpdateRouting(routIcon.Name.Id, routIcon.Name.ReqAllApproval, true);
                    }

                    foreach (Connectivity.Services.ChangeOrder.Routing rout in m_Routings)
                    {
                        // Only the first routing with IsDefault set is sent; SetDefaultRouting is
                        // called even when the default did not change.
                        if (rout.IsDefault)
                        {
                            m_coMgr.SetDefaultRouting(rout.Id);
                            break;
                        }
                    }

                    foreach (RoutingIcon routIcon in m_deactivateList)
                    {
                        m_coMgr.UpdateRouting(routIcon.Name.Id, routIcon.Name.ReqAllApproval, false);
                    }
                }
                catch (Exception ex)
                {
                    Library.ShowError(ex);
                }
                finally
                {
                    // The form closes whether or not an update failed; once an error has been
                    // shown, the pending changes are not retried.
                    this.Close();
                }
            }
        }

        private void m_helpBtn_Click(object sender, System.EventArgs e)
        {
            this.ShowHelp();
        }

        private void m_cancelBtn_Click(object sender, System.EventArgs e)
        {
            // Closes without sending the pending activation lists. Deletes already committed, and
            // changes made through the add and edit dialogs, are not rolled back here.
            this.Close();
        }
        
        private void m_activeRoutingGridControl_DoubleClick(object sender, EventArgs e)
        {
            // Double-clicking an active routing makes it the default. The button state is then
            // recalculated for the active grid, which turns off Edit and Delete.
            this.m_defaultBtn_Click(this, e);

            this.SetButtonState();
            this.m_editBtn.Enabled = false;
            this.m_deleteBtn.Enabled = false;
        }

        #endregion

        // Remember the default routing as loaded
        private void SaveDefaultRoutingMemo()
        {
            // Called from the constructor right after the routings are loaded.
            if (m_Routings != null)
            {
                this.m_defaultRoutingMemo = this.GetUncomittedDefaultRouting();
            }
        }

        private Connectivity.Services.ChangeOrder.Routing GetUncomittedDefaultRouting()
        {
            // Returns the first routing flagged IsDefault in memory, or null when none is flagged.
            return this.m_Routings.Find(delegate(Connectivity.Services.ChangeOrder.Routing routing)
            {
                return routing.IsDefault;
            });
        }
    }
}
