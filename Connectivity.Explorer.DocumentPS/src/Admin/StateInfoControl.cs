/*
 * Shows a list of lifecycle states in a grid and lets the user add, remove, set the default and
 * reorder them through a toolbar, a right-click popup menu and double-clicks. The control never
 * changes the list itself. Each command raises an event carrying the focused state, then refreshes
 * the grid and moves focus based on what the subscriber did. Pending additions and removals are
 * recorded through SetAddition and SetRemoval. Those two lists colour and strike out rows, drive a
 * tooltip and disable commands. Every focus change recomputes which toolbar buttons are enabled,
 * and the popup menu copies those states when it opens. Callers assign StateList, call Populate,
 * and call ClearAddRemoveStatesCache to drop the pending markers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using DevExpress.XtraBars;
using Connectivity.Common.Utils;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Explorer.Framework;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.Utils;
using SkinUtils = Autodesk.DataManagement.Client.Framework.Forms.SkinUtils.WinFormsTheme;
using ThemeState = Autodesk.DataManagement.Client.Framework.Forms.SkinUtils.ThemeState;
using LifeCycleStateUtils = Autodesk.DataManagement.Client.Framework.Vault.Internal.LifeCycleStateUtils;
using Connectivity.Common;

namespace Connectivity.Explorer.DocumentPS.Admin
{

    /// <summary>
    /// Handlers are wired in three places: InitializeComponent wires the toolbar clicks, the
    /// data-source change and the tooltip; Initialize wires the grid mouse, focus and draw events
    /// at runtime; and the constructor wires layout and the reorder buttons in every mode.
    /// </summary>
    public class StateInfoControl : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Every event of the control uses this signature; the args carry the affected state and an
        /// edit flag, and for reordering also the Id of the neighbouring state.
        /// </summary>
        public delegate void StateSelectedEventHandler(object sender, StateSelectedEventArgs args);

        /// <summary>
        /// Occurs when the focus changes on a state info grid view item.
        /// </summary>
        public event StateSelectedEventHandler OnStateFocusedRowChanged;
        /// <summary>
        /// Occurs when the user changes the Default state info grid view item.
        /// </summary>
		public event StateSelectedEventHandler OnDefaultStateChanged;

        /// <summary>
        /// Occurs when the user deletes a state. Previously: Occurs when the Remove command is selected/invoked.
        /// </summary>
        public event StateSelectedEventHandler OnRemoveLCStateEvent;

        /// <summary>
        /// Occurs when the Add command is selected/invoked.
        /// </summary>
        public event StateSelectedEventHandler OnAddLCStateEvent;

        /// <summary>
        /// Raised by the up and down buttons with IdToSwapOrderWith set to the neighbouring row's
        /// state Id; afterwards the control only moves focus to that neighbouring row handle and
        /// does not refresh the grid.
        /// </summary>
        public event StateSelectedEventHandler OnStateReordered;

        /// <summary>
        /// Bound as the grid's data source by Populate. Initialize replaces it with an empty list
        /// so it is non-null before any assignment at runtime.
        /// </summary>
        List<LifecycleState> m_stateList;
        /// <summary>
        /// Defaults to false, so the context menu and the focus-based enabling of remove and
        /// set-default stay off until Enable is set to true.
        /// </summary>
        bool m_editable;

        // Commands context menu
        PopupMenu m_contextMenuStrip;
        /// <summary>
        /// The three popup items are created in InitContextMenuStrip; their Enabled values are
        /// copied from the matching toolbar buttons each time the menu opens over a row.
        /// </summary>
        BarButtonItem m_addStateMenuItem;
        BarButtonItem m_removeStateMenuItem;
        BarButtonItem m_setDefaultMenuItem;
        /// <summary>
        /// Created lazily by SetRemoval. Listed states remain in the grid but are drawn grey with
        /// strikeout and cannot be edited, made default or double-clicked. Membership uses
        /// List.Contains, so it follows LifecycleState's equality.
        /// </summary>
        List<LifecycleState> m_removedStates;
        /// <summary>
        /// Created lazily by SetAddition. A rise in its count during the add event is the only
        /// signal the add command uses to tell that a state was added.
        /// </summary>
        List<LifecycleState> m_addedStates;

        /// <summary>
        /// Gates the DoubleClick handler; the property setter also unsubscribes the right-click
        /// handler when this is turned off.
        /// </summary>
        bool m_enableDblClick = true;

        /// <summary>
        /// A one-shot switch: the DataSourceChanged handler sets it back to true after every
        /// change, so setting it to false suppresses only the next change.
        /// </summary>
        bool m_enableDataSourceChangedEvent = true;

        /// <summary>
        /// While false, the focused-row handler returns at once, including when SetFocusState and
        /// the remove command call it directly, so buttons and subscribers are not updated.
        /// </summary>
        bool m_enableFocusedRowChangedEvent = true;

        private IContainer components;
        private GridControl m_stateInfoGridControl;
        private GridView m_stateInfoGridView;
        private ImageList m_imageList;
        private GridColumn m_defaultColumn;
        private RepositoryItemPictureEdit m_flagRepository;
        private GridColumn m_glyphColumn;
        private GridColumn m_nameColumn;
        private GridColumn m_descriptionColumn;
        private ToolStrip m_stateInfoToolStrip;
        private ToolStripButton m_addToolStripButton;
        private ToolStripButton m_removeToolStripButton;
        private ToolStripButton m_setDefaultToolStripButton;
        private ToolTipController m_toolTipController;
        private ToolStripSeparator m_toolStripSeparator;
        private ToolStripButton m_toolStripButtonUp;
        private ToolStripButton m_toolStripButtonDown;
        private BarManager m_barManager;
        private BarAndDockingController m_barAndDockingController;
        private BarDockControl barDockControlTop;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;

        /// <summary>
        /// Recomputed on every grid layout pass; while any column is header-sorted, row order no
        /// longer follows list order, so both reorder buttons are disabled.
        /// </summary>
        private bool UsingHeaderSorting { get; set; }
        /// <summary>
        /// Assigning a list does not rebind the grid; call Populate afterwards.
        /// </summary>
        public List<LifecycleState> StateList { get { return m_stateList; } set { m_stateList = value; } }

        /// <summary>
        /// EnebleDoubleClickEvent enables state Add/Remove/SetDefault.
        /// </summary>
        public bool EnableDoubleClickEvent
        {
            get { return m_enableDblClick; }
            set
            {
                m_enableDblClick = value;
                // Turning this off also detaches the right-click menu handler. Setting it back to
                // true does not attach that handler again. In design mode the handler was never
                // attached because Initialize does not run.
                if (!DesignMode && value == false)
                {
                    m_stateInfoGridView.MouseUp -= new MouseEventHandler(OnStateInfoGridView_MouseUp);
                }
            }
        }

        /// <summary>
        /// Write-only; see m_enableDataSourceChangedEvent for the one-shot behaviour.
        /// </summary>
        public bool EnableDataSourceChangedEvent
        {
            set
            {
                m_enableDataSourceChangedEvent = value;
            }
        }

        /// <summary>
        /// Write-only; turns the whole focused-row handler on or off until set again.
        /// </summary>
        public bool EnableFocusedRowChangedEvent
        {
            set
            {
                m_enableFocusedRowChangedEvent = value;
            }
        }

        /// <summary>
        /// Besides gating commands through m_editable, this enables or disables the whole toolbar,
        /// including the reorder buttons.
        /// </summary>
        public bool Enable
        {
            get { return m_editable; }
            set
            {
                m_editable = value;
                m_stateInfoToolStrip.Enabled = m_editable;
            }
        }

        public StateInfoControl()
        {

            // Designer components must exist before Initialize touches buttons, the grid view and
            // the bar manager.
            InitializeComponent();
            // Check for design-time mode to avoid any infrastructure/sdk calls
            if ((!DesignMode) && (LicenseManager.UsageMode != LicenseUsageMode.Designtime))
            {
                // Loads images, builds the popup menu and wires the grid handlers; it is skipped
                // in the designer.
                Initialize();
            }

            // Wired in both modes, unlike the handlers attached in Initialize.
            m_stateInfoGridView.Layout += m_stateInfoGridView_Layout;
            m_toolStripButtonUp.Click += m_toolStripButtonUp_Click;
            m_toolStripButtonDown.Click += m_toolStripButtonDown_Click;

            // Themes the bar controller so the popup menu follows the application theme.
            SkinUtils.Instance.ApplyThemeToLookAndFeel(m_barAndDockingController);
        }

        /// <summary>
        /// Rebinds m_stateList from scratch: it clears the data source, reapplies the column images
        /// and binds again. Begin/EndUpdate batch the grid work, and the wait cursor is restored
        /// when the using block ends.
        /// </summary>
        public void Populate()
        {
            using (var cursorChanger = new CurrentCursorChanger(Cursors.WaitCursor))
            {
                m_stateInfoGridView.BeginUpdate();
                m_stateInfoGridControl.DataSource = null;

                //load data
                // the default column is dynamically populated with each LoadData call, which results in repeated column sequences to appear     
                ApplyGridColumn();
                m_stateInfoGridControl.DataSource = m_stateList;

                m_stateInfoGridView.EndUpdate();
            }
        }

        /// <summary>
        /// Rereads the already bound list in place without rebinding, so inserted, removed or
        /// reordered items and changed pending markers become visible; every command ends with
        /// this.
        /// </summary>
        public void RefreshGrid()
        {
            m_stateInfoGridView.BeginUpdate();
            m_stateInfoGridControl.RefreshDataSource();
            m_stateInfoGridView.EndUpdate();
        }

        /// <summary>
        /// Focuses the first row whose state's DisplayName matches. If that row is not focused yet,
        /// assigning FocusedRowHandle makes the grid raise FocusedRowChanged itself. If the row is
        /// already focused, the handler is called directly so the buttons and subscribers still
        /// refresh. Example: rows A, B, C with focus on 0 and name "C" focuses row 2 and returns.
        /// </summary>
        public void SetFocusState(string originalFocusedstateDisplayname)
        {
            bool stateExists = false;
            // iterate all rows

            for (int i = 0; i < m_stateInfoGridView.RowCount; i++)
            {
                var state = m_stateInfoGridView.GetRow(i) as LifecycleState;
                if (state.DisplayName == originalFocusedstateDisplayname)
                {
                    stateExists = true;

                    if (m_stateInfoGridView.FocusedRowHandle != i)
                    {
                        m_stateInfoGridView.FocusedRowHandle = i;
                        return;
                    }

                    //invoke the the action to raise data state changed event to enable the the state command button based on update settings.

                    OnStateInfoGridView_FocusedRowChanged(this, new FocusedRowChangedEventArgs(-1, i));
                    break;
                }
            }

            // No match: rerun the handler for whatever row is currently focused, so button states
            // match it.
            if (!stateExists)
            {
                //set the default column to be focused, just reset the state info tool strip menu.
                OnStateInfoGridView_FocusedRowChanged(this, new FocusedRowChangedEventArgs(-1, m_stateInfoGridView.FocusedRowHandle));
            }
        }

        /// <summary>
        /// Check for state removal. A state may be removed but is still displayed.
        /// </summary>
        /// <param name="removalState">State being removed by command interaction.</param>
        public void SetRemoval(LifecycleState removalState)
        {
            if(m_removedStates == null)
            {
                m_removedStates = new List<LifecycleState>();
            }

            // Duplicates are not checked; a state stays marked until ClearAddRemoveStatesCache
            // runs.
            m_removedStates.Add(removalState);
        }

        /// <summary>
        /// Check for state addition. A state may be added, but is not yet displayed.
        /// </summary>
        /// <param name="additionState">State being added by interactions</param>
        public void SetAddition(LifecycleState additionState)
        {
            if (m_addedStates == null)
            {
                m_addedStates = new List<LifecycleState>();
            }

            m_addedStates.Add(additionState);
        }
        /// <summary>
        /// Check for state addition. A set of states may be added, but they are not yet displayed
        /// </summary>
        /// <param name="additionStates">States being added by interactions</param>
        public void SetAddition(List<LifecycleState> additionStates)
        {
            if (m_addedStates == null)
            {
                m_addedStates = new List<LifecycleState>();
            }

            // A null list makes AddRange throw ArgumentNullException.
            m_addedStates.AddRange(additionStates);
        }

        /// <summary>
        /// Clear additions/removals cache
        /// </summary>
        public void ClearAddRemoveStatesCache()
        {
            // Only empties the lists; the grid keeps its grey or blue rows until RefreshGrid or
            // Populate repaints.
            if (m_addedStates != null)
            {
                m_addedStates.Clear();
            }

            if (m_removedStates != null)
            {
                m_removedStates.Clear();
            }
        }

        /// <summary>
        /// Populate the right click popup menu commands
        /// </summary>
        void InitContextMenuStrip()
        {
            // Create an image list used by the popup menu (this lets the commands have icons)
            ImageList imageList = new ImageList();
            // BarButtonItem.ImageIndex refers into the bar manager's Images, so this list must be
            // assigned before the items take indexes. Each Images.Add returns the new index, so
            // the items get 0, 1 and 2 in creation order.
            m_barManager.Images = imageList;
            m_contextMenuStrip = new PopupMenu(m_barManager);

            // set default
            m_setDefaultMenuItem = new BarButtonItem(m_barManager, Resource.commentTabControl_PopupMenuName);
            m_setDefaultMenuItem.ImageIndex = imageList.Images.Add(FrameworkImages.GetImage(FrameworkImages.ImageIds16.GrantBlue), Color.Transparent);
            m_setDefaultMenuItem.Visibility = BarItemVisibility.Always;
            // Shares its handler with the set-default toolbar button.
            m_setDefaultMenuItem.ItemClick += new ItemClickEventHandler(setDefaultMenuItem_Click);

            // add lifecycle state
            m_addStateMenuItem = new BarButtonItem(m_barManager, Resource.AddStateCommandText);
            m_addStateMenuItem.ImageIndex = imageList.Images.Add(FrameworkImages.GetImage(FrameworkImages.ImageIds16.Add), Color.Transparent);
            m_addStateMenuItem.Visibility = BarItemVisibility.Always;
            // The menu's add and remove items reuse the toolbar buttons' click handlers.
            m_addStateMenuItem.ItemClick += new ItemClickEventHandler(m_addToolStripButton_Click);

            // remove
            m_removeStateMenuItem = new BarButtonItem(m_barManager, Resource.RemoveStateCommandText);
            m_removeStateMenuItem.ImageIndex = imageList.Images.Add(FrameworkImages.GetImage(FrameworkImages.ImageIds16.Delete), Color.Transparent);
            m_removeStateMenuItem.Visibility = BarItemVisibility.Always;
            m_removeStateMenuItem.ItemClick += new ItemClickEventHandler(m_removeToolStripButton_Click);

            // Menu order is add, remove, set default, regardless of creation order.
            m_contextMenuStrip.AddItems(new BarItem[] { m_addStateMenuItem, m_removeStateMenuItem, m_setDefaultMenuItem });
        }

        void Initialize()
        {
            // toolbar
            m_addToolStripButton.Image = FrameworkImages.GetImage(FrameworkImages.ImageIds16.Add);
            m_addToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;

            m_removeToolStripButton.Image = FrameworkImages.GetImage(FrameworkImages.ImageIds16.Delete);
            m_removeToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;

            m_setDefaultToolStripButton.Image = FrameworkImages.GetImage(FrameworkImages.ImageIds16.GrantBlue);
            m_setDefaultToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;

            m_toolStripButtonUp.Image = DocumentPSImages.GetImage(DocumentPSImages.ImageIds16.ArrowUp);
            m_toolStripButtonDown.Image = DocumentPSImages.GetImage(DocumentPSImages.ImageIds16.ArrowDown);

            // Initialize is runtime-only and finishes the UI that the designer cannot build
            // without infrastructure calls.
            m_stateInfoToolStrip.Renderer = new CustomToolStripSystemRenderer();

            //grid
            m_stateList = new List<LifecycleState>();

            // Initialize the context menu
            InitContextMenuStrip();

            // Index 0 of m_imageList is the default-state marker; ApplyGridColumn uses it for the
            // header and CustomDrawCell uses it for the default row.
            m_imageList.Images.Add(FrameworkImages.GetImage(FrameworkImages.ImageIds16.GrantBlue));
            // generic grid delegates
            m_stateInfoGridView.FocusedRowChanged += OnStateInfoGridView_FocusedRowChanged;
            m_stateInfoGridView.MouseUp += new MouseEventHandler(OnStateInfoGridView_MouseUp);
            m_stateInfoGridView.CustomDrawCell += m_stateInfoGridView_CustomDrawCell;
            // MouseUp is the only handler here that EnableDoubleClickEvent can later detach.
            m_stateInfoGridView.DoubleClick += m_stateInfoGridView_DoubleClick;

            ApplyGridColumn();

            // Setup the display fields for the generic columns
            m_nameColumn.FieldName = "DisplayName";
            m_descriptionColumn.FieldName = "Description";

            // Only columns visible at this point have filtering turned off.
            for (int i = 0; i < m_stateInfoGridView.Columns.Count; ++i)
            {
                if (m_stateInfoGridView.Columns[i].Visible)
                {
                    // disable column filtering
                    m_stateInfoGridView.Columns[i].OptionsFilter.AllowFilter = false;
                }
            }
        }

        /// <summary>
        /// Must run after m_imageList has its index 0 image; Initialize adds that image first and
        /// Populate calls this again.
        /// </summary>
        private void ApplyGridColumn()
        {
            m_stateInfoGridView.Images = m_imageList;
            m_defaultColumn.ImageIndex = 0;
        }

        /// <summary>
        /// Only remove and set-default are turned off; add and the reorder buttons are untouched,
        /// and the popup copies the new values the next time it opens.
        /// </summary>
        void SetCommandsEnabledOnDefaultOrRemoval()
        {
            m_removeToolStripButton.Enabled = false;
            m_setDefaultToolStripButton.Enabled = false;
        }

        /// <summary>
        /// False while no removal has been recorded, because the list is null until SetRemoval
        /// runs.
        /// </summary>
        bool IsBeingRemoved(LifecycleState state)
        {
            return (m_removedStates != null && m_removedStates.Contains(state));
        }

        bool IsBeingAdded(LifecycleState state)
        {
            return (m_addedStates != null && m_addedStates.Contains(state));
        }

        /// <summary>
        /// Right-click selects the row under the cursor even when the menu is unavailable. Over a
        /// valid row it focuses the row and shows all items. Over empty grid space it shows only
        /// add. Over headers or other areas nothing appears.
        /// </summary>
        void OnStateInfoGridView_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                Point downPoint = new Point(e.X, e.Y);
                GridHitInfo info = m_stateInfoGridView.CalcHitInfo(downPoint);

                m_stateInfoGridView.SelectRow(info.RowHandle);
                if (m_contextMenuStrip == null || !m_editable)
                {
                    return;
                }

                // Converted to screen coordinates before branching, so both ShowPopup calls
                // receive screen points.
                downPoint = m_stateInfoGridControl.PointToScreen(downPoint);
                if (m_stateInfoGridView.IsValidRowHandle(info.RowHandle))
                {
                    // first focus the row
                    m_stateInfoGridView.FocusedRowHandle = info.RowHandle;

                    // make commands visible
                    m_setDefaultMenuItem.Visibility = BarItemVisibility.Always;
                    m_removeStateMenuItem.Visibility = BarItemVisibility.Always;

                    // and set their enable/disable states based on their corresponding toolstrip command states
                    m_setDefaultMenuItem.Enabled = m_setDefaultToolStripButton.Enabled;
                    m_removeStateMenuItem.Enabled = m_removeToolStripButton.Enabled;

                    m_stateInfoGridControl.Focus();
                    m_contextMenuStrip.ShowPopup(downPoint);
                }
                else if (info.HitTest == GridHitTest.EmptyRow)
                {
                    //make add/setDefault visible but not remove
                    m_setDefaultMenuItem.Visibility = BarItemVisibility.Never;
                    m_removeStateMenuItem.Visibility = BarItemVisibility.Never;

                    m_contextMenuStrip.ShowPopup(downPoint);
                }
            }
        }

        void OnStateInfoGridView_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            // Check whether the event is enabled
            if (!m_enableFocusedRowChangedEvent)
            {
                return;
            }
            // An invalid handle, such as in an empty grid, yields no row. A fresh LifecycleState
            // is used instead, so subscribers always receive a non-null state.
            LifecycleState lifecycle = m_stateInfoGridView.GetRow(e.FocusedRowHandle) as LifecycleState;
            if (lifecycle == null)
            {
                lifecycle = new LifecycleState();
            }

            // Editing requires an editable control, a state not pending removal and a nonzero Id.
            // Example: editable, Id 5, not default and not removed enables both buttons and raises
            // the event with isEdit true.
            bool isEdit = (!IsBeingRemoved(lifecycle) && lifecycle.Id != 0) && m_editable;

            // additional conditions
            if (lifecycle.IsDefault || !isEdit)
            {
                SetCommandsEnabledOnDefaultOrRemoval();
            }
            else
            {
                m_removeToolStripButton.Enabled = true;
                m_setDefaultToolStripButton.Enabled = true;
            }
            if (OnStateFocusedRowChanged != null)
            {
                StateSelectedEventArgs eventArgs = new StateSelectedEventArgs(lifecycle, isEdit);
                OnStateFocusedRowChanged(this, eventArgs);
            }

            // Reorder buttons are recomputed after every focus change, after subscribers have been
            // notified.
            SetStateReorderButtonStates();
        }

        /// <summary>
        /// Compares the focused row handle with StateList.Count rather than the grid's row count.
        /// Example with three states: focus 0 disables up, focus 2 disables down, and focus 1
        /// leaves both enabled. With fewer than two states both are disabled.
        /// </summary>
        private void SetStateReorderButtonStates()
        {
            if (!UsingHeaderSorting)
            {
                m_toolStripButtonUp.Enabled = true;
                m_toolStripButtonDown.Enabled = true;

                if (StateList.Count < 2)
                {
                    m_toolStripButtonUp.Enabled = false;
                    m_toolStripButtonDown.Enabled = false;
                    return;
                }

                if (m_stateInfoGridView.FocusedRowHandle == 0)
                {
                    m_toolStripButtonUp.Enabled = false;
                    return;
                }

                if (m_stateInfoGridView.FocusedRowHandle == StateList.Count - 1)
                {
                    m_toolStripButtonDown.Enabled = false;
                    return;
                }
            }
            else
            {
                m_toolStripButtonUp.Enabled = false;
                m_toolStripButtonDown.Enabled = false;
            }
        }

        /// <summary>
        /// Integer division rounds down. Example: a 40x20 cell and a 16x16 image give offsetX (24 /
        /// 2) + 1 = 13 and offsetY 2, so the image sits one pixel right of centre.
        /// </summary>
        private void DrawImage(CustomDrawEventArgs e, Image image)
        {
            // center image on defaultsColumn cell, to draw it regardless if ImageOptions.Alignment property setting.
            int offsetX = ((e.Bounds.Size.Width - image.Size.Width) / 2) + 1;
            int offsetY = (e.Bounds.Size.Height - image.Size.Height) / 2;
            e.Graphics.DrawImage(image,
                                 new Rectangle(e.Bounds.Left + offsetX,
                                               e.Bounds.Top + offsetY,
                                               image.Size.Width,
                                               image.Size.Height));
        }

        void m_stateInfoGridView_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            LifecycleState lifecycle = m_stateInfoGridView.GetRow(e.RowHandle) as LifecycleState;
            if (lifecycle == null)
            {
                return;
            }

            // Handled is set for every row, so the default column shows nothing except the marker
            // on the default state.
            if (e.Column == m_defaultColumn)
            {
                if (lifecycle.IsDefault)
                {
                    DrawImage(e, m_imageList.Images[0]);
                }
                e.Handled = true;
            }
            if (e.Column == m_glyphColumn)
            {
                // The glyph is chosen from the state's colour as an ARGB integer.
                DrawImage(e, LifeCycleStateUtils.GetStateGlyph(lifecycle.Color.ToArgb()));
                e.Handled = true;
            }

            // if the lifecycle is being removed!
            if(this.IsBeingRemoved(lifecycle))
            {
                e.Appearance.ForeColor = System.Drawing.Color.Gray;

                // The strikeout font is derived from the control's own Font.
                e.Appearance.Font = Connectivity.Common.FontUtils.CreateDerivativeFont(Font, FontStyle.Strikeout);
            }
            // if the state is being added
            if(this.IsBeingAdded(lifecycle))
            {
                // A state in both lists ends up with blue text but keeps the strikeout font.
                e.Appearance.ForeColor = ThemeState.vBlueText;
            }
        }

        /// <summary>
        /// After a rebind, focus handling is replayed for row 0 so button states and subscribers
        /// match the new data.
        /// </summary>
        void m_stateInfoGridControl_DataSourceChanged(object sender, EventArgs e)
        {
            if (m_enableDataSourceChangedEvent)
            {
                FocusedRowChangedEventArgs eventArgs = new FocusedRowChangedEventArgs(-1, 0);
                OnStateInfoGridView_FocusedRowChanged(sender, eventArgs);
            }
            // The flag is restored whether or not the event ran, which makes suppression last for
            // a single change.
            m_enableDataSourceChangedEvent = true;
        }

		/// <summary>
		/// The only gate here is m_enableDblClick. Double-clicking any column focuses the row and
		/// refreshes the grid. Only the default column raises OnDefaultStateChanged, and it also
		/// does so for a state that is already the default.
		/// </summary>
		void m_stateInfoGridView_DoubleClick(object sender, EventArgs e)
        {
            if (!m_enableDblClick)
            {
                return;
            }
            // The grid view passes DXMouseEventArgs for DoubleClick, which supplies the cursor
            // position for hit testing.
            DXMouseEventArgs ea = (DXMouseEventArgs)e;
            GridHitInfo info = m_stateInfoGridView.CalcHitInfo(new Point(ea.X, ea.Y));
            // just return if dbl-clicked on the column header or elsewhere
            if (!m_stateInfoGridView.IsValidRowHandle(info.RowHandle))
            {
                return;
            }

            // focus on the row that was dbl-clicked on
            m_stateInfoGridView.FocusedRowHandle = info.RowHandle;

            LifecycleState lifecycle = m_stateInfoGridView.GetRow(info.RowHandle) as LifecycleState;
            if (lifecycle == null || IsBeingRemoved(lifecycle))
            {
                return;
            }

            if (info.Column == m_defaultColumn)
            {
                if (OnDefaultStateChanged != null)
                {
                    StateSelectedEventArgs eventArgs = new StateSelectedEventArgs(lifecycle, true);
                    OnDefaultStateChanged(this, eventArgs);
                    // change the menu states to false to disallow subsequent edits
                    SetCommandsEnabledOnDefaultOrRemoval();
                }
            }

            // Repaints so the default marker reflects whatever the subscriber changed.
            RefreshGrid();
        }

        /// <summary>
        /// Shared by the set-default toolbar button and the popup item. Rows pending removal raise
        /// no event, but the grid is still refreshed.
        /// </summary>
        private void setDefaultMenuItem_Click(object sender, EventArgs e)
        {
            // get the focused row index
            int rowIndex = m_stateInfoGridView.FocusedRowHandle;

            LifecycleState selectedState = m_stateInfoGridView.GetRow(rowIndex) as LifecycleState;
            if (selectedState == null)
            {
                return;
            }

            if (OnDefaultStateChanged != null)
            {
                if (m_removedStates == null || !m_removedStates.Contains(selectedState))
                {
                    // Don't call SetCommandsEnabledOnDefaultOrRemoval
                    // when a removed state becomes default as the state is still a state
                    // but there's no advantage in keeping the command buttons, so reset them
                    StateSelectedEventArgs eventArgs = new StateSelectedEventArgs(selectedState, true);
                    OnDefaultStateChanged(this, eventArgs);
                    // change the menu states to false to disallow subsequent edits
                    SetCommandsEnabledOnDefaultOrRemoval();
                }
            }

            RefreshGrid();
        }

        /// <summary>
        /// Raises the add event with null args. The handler counts as successful only if
        /// m_addedStates grew, so it has to call SetAddition. Example: two pending adds before and
        /// three after move focus to the last list entry; otherwise the previously focused row is
        /// refocused. Without a subscriber, nothing happens.
        /// </summary>
        private void m_addToolStripButton_Click(object sender, EventArgs e)
        {
            // Count the added states before invoking the add state event
            int addedStateCount = m_addedStates != null ? m_addedStates.Count : 0;
            // get the current focused row index
            int rowIndex = m_stateInfoGridView.FocusedRowHandle;
            LifecycleState selectedState = m_stateInfoGridView.GetRow(rowIndex) as LifecycleState;

            if (OnAddLCStateEvent != null)
            {
                // Call the subscribed add state event
                OnAddLCStateEvent(this, null);
                // Refresh the grid
                RefreshGrid();

                // and scroll the grid to the last row if a state was added, that last row should have the state
                if ((m_addedStates != null ? m_addedStates.Count : 0) > addedStateCount)
                {
                    // GetRowHandle maps the list index to a row handle, so the last item of
                    // m_stateList is focused even when a header sort shows it elsewhere.
                    m_stateInfoGridView.FocusedRowHandle = m_stateInfoGridView.GetRowHandle(m_stateList.Count - 1);
                }
                else
                {
                    // Stay at the same row since a state wasn't added probably b/c user canceled the dialog during editing
                    if (selectedState != null)
                    {
                        m_stateInfoGridView.FocusedRowHandle = rowIndex;
                    }
                }
            }
        }

        /// <summary>
        /// Raises the remove event for the focused state. The pending-addition check runs after the
        /// event. For a pending addition, focus falls back to the row above when the last row went
        /// away; an existing state keeps focus and loses its remove and set-default buttons.
        /// </summary>
        private void m_removeToolStripButton_Click(object sender, EventArgs e)
        {
            // get the focused row index
            int rowIndex = m_stateInfoGridView.FocusedRowHandle;
            LifecycleState selectedState = m_stateInfoGridView.GetRow(rowIndex) as LifecycleState;
            if (selectedState == null)
            {
                return;
            }
            if (OnRemoveLCStateEvent != null)
            {
                StateSelectedEventArgs eventArgs = new StateSelectedEventArgs(selectedState, true);
                OnRemoveLCStateEvent(this, eventArgs);

                // if the state has been added, we need to set the row to the selection above it
                if (IsBeingAdded(selectedState))
                {
                    int targetRow = rowIndex;
                    // Example: rows 0 to 3 with row 3 removed leave RowCount 3, so rowIndex equals
                    // RowCount and focus moves to row 2.
                    if (rowIndex == m_stateInfoGridView.RowCount)
                    {
                        targetRow = rowIndex - 1;
                    }
                    //in case we just removed the last row
                    m_stateInfoGridView.FocusedRowHandle = targetRow;
                    // Called directly because the focused handle may not change, and the grid
                    // would then raise no focus event.
                    OnStateInfoGridView_FocusedRowChanged(this, new FocusedRowChangedEventArgs(-1, targetRow));
                }
                else // remove we don't want to change the focus of the remove if this is a state that already exists, as they may want to add it.
                {
                    SetCommandsEnabledOnDefaultOrRemoval();
                }
                RefreshGrid();
            }
            
        }

        /// <summary>
        /// Up pairs the focused row with rowIndex - 1 and Down with rowIndex + 1. A neighbour
        /// outside the grid yields no row, and nothing is raised. Example: focus 2 and Up sends the
        /// state at row 2 with the Id of the state at row 1, then focuses row 1, which reruns the
        /// button logic.
        /// </summary>
        void OnStateReorder(StateReorderDirection direction)
        {
            // get the focused row index
            int rowIndex = m_stateInfoGridView.FocusedRowHandle;
            LifecycleState selectedState = m_stateInfoGridView.GetRow(rowIndex) as LifecycleState;
            if (selectedState == null)
            {
                return;
            }
            if (OnStateReordered != null)
            {
                int rowIndexToSwap = direction == StateReorderDirection.Up ? rowIndex - 1 : rowIndex + 1;

                // get row to switch order with
                LifecycleState stateToSwapWith = m_stateInfoGridView.GetRow(rowIndexToSwap) as LifecycleState;

                if (stateToSwapWith == null)
                {
                    return;
                }

                StateSelectedEventArgs eventArgs = new StateSelectedEventArgs(selectedState, true);
                eventArgs.IdToSwapOrderWith = stateToSwapWith.Id;
                OnStateReordered(this, eventArgs);

                m_stateInfoGridView.FocusedRowHandle = rowIndexToSwap;
            }
        }

        void m_toolStripButtonDown_Click(object sender, EventArgs e)
        {
            OnStateReorder(StateReorderDirection.Down);
        }


        void m_toolStripButtonUp_Click(object sender, EventArgs e)
        {
            OnStateReorder(StateReorderDirection.Up);
        }

        void m_stateInfoGridView_Layout(object sender, EventArgs e)
        {
            // Header sorting changes the layout, so this keeps UsingHeaderSorting and the reorder
            // buttons current.
            UsingHeaderSorting = m_stateInfoGridView.SortedColumns.Count > 0;
            SetStateReorderButtonStates();
        }

        /// <summary>
        /// Shows the pending-state tooltip only over rows whose state is a pending addition or
        /// removal. The tooltip is keyed by row handle and column, so each cell counts as its own
        /// tooltip object.
        /// </summary>
        private void OnTooltipGetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            var hi = this.m_stateInfoGridView.CalcHitInfo(e.ControlMousePosition);
            if (null != hi && hi.InRow)
            {
                var lifecycle = this.m_stateInfoGridView.GetRow(hi.RowHandle) as LifecycleState;

                if (lifecycle != null)
                {
                    if (this.IsBeingAdded(lifecycle) || this.IsBeingRemoved(lifecycle))
                    {
                        e.Info = new ToolTipControlInfo(new CellToolTipInfo(hi.RowHandle, hi.Column, "Cell"),
                                                        Resource.PendingStateToolTip);
                    }
                }
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The components container owns the tooltip controller, image list, bar manager and
            // bar controller; the base call disposes child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StateInfoControl));
            this.m_stateInfoGridControl = new DevExpress.XtraGrid.GridControl();
            this.m_stateInfoGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.m_defaultColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_flagRepository = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
            this.m_glyphColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_nameColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_descriptionColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_toolTipController = new DevExpress.Utils.ToolTipController(this.components);
            this.m_stateInfoToolStrip = new System.Windows.Forms.ToolStrip();
            this.m_addToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.m_removeToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.m_setDefaultToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.m_toolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.m_toolStripButtonUp = new System.Windows.Forms.ToolStripButton();
            this.m_toolStripButtonDown = new System.Windows.Forms.ToolStripButton();
            this.m_imageList = new System.Windows.Forms.ImageList(this.components);
            this.m_barManager = new DevExpress.XtraBars.BarManager(this.components);
            this.m_barAndDockingController = new DevExpress.XtraBars.BarAndDockingController(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            ((System.ComponentModel.ISupportInitialize)(this.m_stateInfoGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_stateInfoGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_flagRepository)).BeginInit();
            this.m_stateInfoToolStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_barManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_barAndDockingController)).BeginInit();
            this.SuspendLayout();
            // 
            // m_stateInfoGridControl
            // 
            resources.ApplyResources(this.m_stateInfoGridControl, "m_stateInfoGridControl");
            this.m_stateInfoGridControl.EmbeddedNavigator.Margin = ((System.Windows.Forms.Padding)(resources.GetObject("m_stateInfoGridControl.EmbeddedNavigator.Margin")));
            this.m_stateInfoGridControl.MainView = this.m_stateInfoGridView;
            this.m_stateInfoGridControl.Name = "m_stateInfoGridControl";
            this.m_stateInfoGridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.m_flagRepository});
            this.m_stateInfoGridControl.ToolTipController = this.m_toolTipController;
            this.m_stateInfoGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.m_stateInfoGridView});
            this.m_stateInfoGridControl.DataSourceChanged += new System.EventHandler(this.m_stateInfoGridControl_DataSourceChanged);
            // 
            // m_stateInfoGridView
            // 
            this.m_stateInfoGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.m_defaultColumn,
            this.m_glyphColumn,
            this.m_nameColumn,
            this.m_descriptionColumn});
            this.m_stateInfoGridView.GridControl = this.m_stateInfoGridControl;
            this.m_stateInfoGridView.Name = "m_stateInfoGridView";
            this.m_stateInfoGridView.OptionsCustomization.AllowColumnMoving = false;
            this.m_stateInfoGridView.OptionsDetail.EnableMasterViewMode = false;
            this.m_stateInfoGridView.OptionsDetail.ShowDetailTabs = false;
            this.m_stateInfoGridView.OptionsDetail.SmartDetailExpand = false;
            this.m_stateInfoGridView.OptionsMenu.EnableColumnMenu = false;
            this.m_stateInfoGridView.OptionsNavigation.UseTabKey = false;
            this.m_stateInfoGridView.OptionsView.ShowGroupPanel = false;
            this.m_stateInfoGridView.OptionsView.ShowIndicator = false;
            // 
            // m_defaultColumn
            // 
            this.m_defaultColumn.ColumnEdit = this.m_flagRepository;
            this.m_defaultColumn.ImageOptions.Alignment = ((System.Drawing.StringAlignment)(resources.GetObject("m_defaultColumn.ImageOptions.Alignment")));
            this.m_defaultColumn.Name = "m_defaultColumn";
            this.m_defaultColumn.OptionsColumn.AllowEdit = false;
            this.m_defaultColumn.OptionsColumn.AllowFocus = false;
            this.m_defaultColumn.OptionsColumn.AllowMove = false;
            this.m_defaultColumn.OptionsColumn.AllowSize = false;
            this.m_defaultColumn.OptionsColumn.FixedWidth = true;
            this.m_defaultColumn.OptionsColumn.ReadOnly = true;
            resources.ApplyResources(this.m_defaultColumn, "m_defaultColumn");
            // 
            // m_flagRepository
            // 
            this.m_flagRepository.Name = "m_flagRepository";
            this.m_flagRepository.PictureAlignment = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_glyphColumn
            // 
            this.m_glyphColumn.AppearanceHeader.Options.UseTextOptions = true;
            this.m_glyphColumn.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.m_glyphColumn, "m_glyphColumn");
            this.m_glyphColumn.ColumnEdit = this.m_flagRepository;
            this.m_glyphColumn.Name = "m_glyphColumn";
            this.m_glyphColumn.OptionsColumn.AllowEdit = false;
            this.m_glyphColumn.OptionsColumn.AllowFocus = false;
            this.m_glyphColumn.OptionsColumn.AllowMove = false;
            this.m_glyphColumn.OptionsColumn.AllowSize = false;
            this.m_glyphColumn.OptionsColumn.FixedWidth = true;
            // 
            // m_nameColumn
            // 
            resources.ApplyResources(this.m_nameColumn, "m_nameColumn");
            this.m_nameColumn.Name = "m_nameColumn";
            this.m_nameColumn.OptionsColumn.AllowEdit = false;
            this.m_nameColumn.OptionsColumn.AllowFocus = false;
            this.m_nameColumn.OptionsColumn.ReadOnly = true;
            // 
            // m_descriptionColumn
            // 
            resources.ApplyResources(this.m_descriptionColumn, "m_descriptionColumn");
            this.m_descriptionColumn.Name = "m_descriptionColumn";
            this.m_descriptionColumn.OptionsColumn.AllowEdit = false;
            this.m_descriptionColumn.OptionsColumn.AllowFocus = false;
            this.m_descriptionColumn.OptionsColumn.ReadOnly = true;
            // 
            // m_toolTipController
            // 
            this.m_toolTipController.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.OnTooltipGetActiveObjectInfo);
            // 
            // m_stateInfoToolStrip
            // 
            this.m_stateInfoToolStrip.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.m_stateInfoToolStrip, "m_stateInfoToolStrip");
            this.m_stateInfoToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.m_stateInfoToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_addToolStripButton,
            this.m_removeToolStripButton,
            this.m_setDefaultToolStripButton,
            this.m_toolStripSeparator,
            this.m_toolStripButtonUp,
            this.m_toolStripButtonDown});
            this.m_stateInfoToolStrip.Name = "m_stateInfoToolStrip";
            this.m_stateInfoToolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.m_stateInfoToolStrip.Stretch = true;
            // 
            // m_addToolStripButton
            // 
            resources.ApplyResources(this.m_addToolStripButton, "m_addToolStripButton");
            this.m_addToolStripButton.Name = "m_addToolStripButton";
            this.m_addToolStripButton.Click += new System.EventHandler(this.m_addToolStripButton_Click);
            // 
            // m_removeToolStripButton
            // 
            resources.ApplyResources(this.m_removeToolStripButton, "m_removeToolStripButton");
            this.m_removeToolStripButton.Name = "m_removeToolStripButton";
            this.m_removeToolStripButton.Click += new System.EventHandler(this.m_removeToolStripButton_Click);
            // 
            // m_setDefaultToolStripButton
            // 
            resources.ApplyResources(this.m_setDefaultToolStripButton, "m_setDefaultToolStripButton");
            this.m_setDefaultToolStripButton.Name = "m_setDefaultToolStripButton";
            this.m_setDefaultToolStripButton.Click += new System.EventHandler(this.setDefaultMenuItem_Click);
            // 
            // m_toolStripSeparator
            // 
            this.m_toolStripSeparator.Name = "m_toolStripSeparator";
            resources.ApplyResources(this.m_toolStripSeparator, "m_toolStripSeparator");
            // 
            // m_toolStripButtonUp
            // 
            this.m_toolStripButtonUp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.m_toolStripButtonUp.Image = Resource.ArrowUp_16;
            resources.ApplyResources(this.m_toolStripButtonUp, "m_toolStripButtonUp");
            this.m_toolStripButtonUp.Name = "m_toolStripButtonUp";
            // 
            // m_toolStripButtonDown
            // 
            this.m_toolStripButtonDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.m_toolStripButtonDown.Image = Resource.ArrowDown_16;
            resources.ApplyResources(this.m_toolStripButtonDown, "m_toolStripButtonDown");
            this.m_toolStripButtonDown.Name = "m_toolStripButtonDown";
            // 
            // m_imageList
            // 
            this.m_imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            resources.ApplyResources(this.m_imageList, "m_imageList");
            this.m_imageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // m_barManager
            // 
            this.m_barManager.Controller = this.m_barAndDockingController;
            this.m_barManager.DockControls.Add(this.barDockControlTop);
            this.m_barManager.DockControls.Add(this.barDockControlBottom);
            this.m_barManager.DockControls.Add(this.barDockControlLeft);
            this.m_barManager.DockControls.Add(this.barDockControlRight);
            this.m_barManager.Form = this;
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
            // StateInfoControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.m_stateInfoGridControl);
            this.Controls.Add(this.m_stateInfoToolStrip);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            resources.ApplyResources(this, "$this");
            this.Name = "StateInfoControl";
            ((System.ComponentModel.ISupportInitialize)(this.m_stateInfoGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_stateInfoGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_flagRepository)).EndInit();
            this.m_stateInfoToolStrip.ResumeLayout(false);
            this.m_stateInfoToolStrip.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_barManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_barAndDockingController)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
