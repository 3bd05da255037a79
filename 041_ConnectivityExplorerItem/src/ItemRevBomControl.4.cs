using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Collections.Generic;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;
using AccessRight = Connectivity.Explorer.Admin.AccessRight;
using Connectivity.Services.Item;
using Connectivity.Services.Item.DocumentationCommon;
using Connectivity.Common.Utils;
using Connectivity.Services.ChangeOrder;
using AccessMode = Connectivity.Request.ChangeOrder.AccessMode;
using ChangeOrderMode = Connectivity.Request.ChangeOrder.ChangeOrderMode;
using AccessControl = Connectivity.Request.ChangeOrder.AccessControl;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraTreeList.ViewInfo;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors.DXErrorProvider;
using Connectivity.Explorer.Document.Objects;
using Connectivity.Application.VaultBase;
using Connectivity.Explorer.Framework.Toasts;

namespace Connectivity.Explorer.Item
{
    public partial class ItemRevBomControl : UserControl, IExportable, IPropertyEditor, IExplorerControl, ActiveControlObject, IPasteProvider , ICommandPlugin, ICustomExpandAll
    {
        #region Private Members

        #region Variables 

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ItemRevBomControl));
            this.m_ImageList = new System.Windows.Forms.ImageList(this.components);
            this.m_structureImageList = new System.Windows.Forms.ImageList(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.m_onOffRowFilterComboBox = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.m_structureComboBox = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.m_styleController = new DevExpress.XtraEditors.StyleController(this.components);
            this.m_datePicker = new DevExpress.XtraEditors.DateEdit();
            this.m_itemRevisionSelectionDropDownControl = new Connectivity.Explorer.Item.ItemRevisionSelectionDropDownControl();
            this.itemRevisionSelectionDropDownControl1View = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.m_statusPanel = new System.Windows.Forms.Panel();
            this.m_statusLabel = new System.Windows.Forms.Label();
            this.m_ItemRevBomGridControl = new DevExpress.XtraGrid.GridControl();
            this.m_ItemRevBomGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.m_ItemRevBomTreeList = new DevExpress.XtraTreeList.TreeList();
            this.m_onOffFilterImageList = new System.Windows.Forms.ImageList(this.components);
            this.imageCollection1 = new DevExpress.Utils.ImageCollection(this.components);
            this.panel1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_onOffRowFilterComboBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_structureComboBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_styleController)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_datePicker.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_datePicker.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_itemRevisionSelectionDropDownControl.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.itemRevisionSelectionDropDownControl1View)).BeginInit();
            this.m_statusPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_ItemRevBomGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_ItemRevBomGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_ItemRevBomTreeList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).BeginInit();
            this.SuspendLayout();
            // 
            // m_ImageList
            // 
            this.m_ImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_ImageList.ImageStream")));
            this.m_ImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.m_ImageList.Images.SetKeyName(0, "");
            // 
            // m_structureImageList
            // 
            this.m_structureImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            resources.ApplyResources(this.m_structureImageList, "m_structureImageList");
            this.m_structureImageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.tableLayoutPanel1);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.m_onOffRowFilterComboBox, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_structureComboBox, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_datePicker, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_itemRevisionSelectionDropDownControl, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // m_onOffRowFilterComboBox
            // 
            resources.ApplyResources(this.m_onOffRowFilterComboBox, "m_onOffRowFilterComboBox");
            this.m_onOffRowFilterComboBox.Name = "m_onOffRowFilterComboBox";
            this.m_onOffRowFilterComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_onOffRowFilterComboBox.Properties.Buttons"))))});
            this.m_onOffRowFilterComboBox.SelectedValueChanged += new System.EventHandler(this.m_onOffRowFilterComboBox_SelectedValueChanged);
            // 
            // m_structureComboBox
            // 
            resources.ApplyResources(this.m_structureComboBox, "m_structureComboBox");
            this.m_structureComboBox.Name = "m_structureComboBox";
            this.m_structureComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_structureComboBox.Properties.Buttons"))))});
            this.m_structureComboBox.StyleController = this.m_styleController;
            this.m_structureComboBox.SelectedIndexChanged += new System.EventHandler(this.m_structureComboBox_SelectedIndexChanged);
            // 
            // m_styleController
            // 
            this.m_styleController.Appearance.ForeColor = System.Drawing.Color.Gray;
            this.m_styleController.Appearance.Options.UseForeColor = true;
            // 
            // m_datePicker
            // 
            resources.ApplyResources(this.m_datePicker, "m_datePicker");
            this.m_datePicker.Name = "m_datePicker";
            this.m_datePicker.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
            this.m_datePicker.Properties.Appearance.Options.UseFont = true;
            this.m_datePicker.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_datePicker.Properties.Buttons"))))});
            this.m_datePicker.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.m_datePicker.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("m_datePicker.Properties.Mask.MaskType")));
            this.m_datePicker.EditValueChanged += new System.EventHandler(this.m_datePicker_EditValueChanged);
            this.m_datePicker.ParseEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.m_datePicker_ParseEditValue);
            this.m_datePicker.Leave += new System.EventHandler(this.m_datePicker_Leave);
            // 
            // m_itemRevisionSelectionDropDownControl
            // 
            this.m_itemRevisionSelectionDropDownControl.DataSource = null;
            resources.ApplyResources(this.m_itemRevisionSelectionDropDownControl, "m_itemRevisionSelectionDropDownControl");
            this.m_itemRevisionSelectionDropDownControl.Name = "m_itemRevisionSelectionDropDownControl";
            this.m_itemRevisionSelectionDropDownControl.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_itemRevisionSelectionDropDownControl.Properties.Buttons"))))});
            this.m_itemRevisionSelectionDropDownControl.Properties.NullText = resources.GetString("m_itemRevisionSelectionDropDownControl.Properties.NullText");
            this.m_itemRevisionSelectionDropDownControl.Properties.PopupFormMinSize = new System.Drawing.Size(150, 120);
            this.m_itemRevisionSelectionDropDownControl.Properties.PopupView = this.itemRevisionSelectionDropDownControl1View;
            // 
            // itemRevisionSelectionDropDownControl1View
            // 
            this.itemRevisionSelectionDropDownControl1View.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.itemRevisionSelectionDropDownControl1View.Name = "itemRevisionSelectionDropDownControl1View";
            this.itemRevisionSelectionDropDownControl1View.OptionsCustomization.AllowColumnMoving = false;
            this.itemRevisionSelectionDropDownControl1View.OptionsCustomization.AllowFilter = false;
            this.itemRevisionSelectionDropDownControl1View.OptionsCustomization.AllowGroup = false;
            this.itemRevisionSelectionDropDownControl1View.OptionsCustomization.AllowSort = false;
            this.itemRevisionSelectionDropDownControl1View.OptionsMenu.EnableColumnMenu = false;
            this.itemRevisionSelectionDropDownControl1View.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.itemRevisionSelectionDropDownControl1View.OptionsView.ShowGroupPanel = false;
            // 
            // m_statusPanel
            // 
            this.m_statusPanel.Controls.Add(this.m_statusLabel);
            resources.ApplyResources(this.m_statusPanel, "m_statusPanel");
            this.m_statusPanel.Name = "m_statusPanel";
            // 
            // m_statusLabel
            // 
            resources.ApplyResources(this.m_statusLabel, "m_statusLabel");
            this.m_statusLabel.Name = "m_statusLabel";
            // 
            // m_ItemRevBomGridControl
            // 
            resources.ApplyResources(this.m_ItemRevBomGridControl, "m_ItemRevBomGridControl");
            this.m_ItemRevBomGridControl.MainView = this.m_ItemRevBomGridView;
            this.m_ItemRevBomGridControl.Name = "m_ItemRevBomGridControl";
            this.m_ItemRevBomGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.m_ItemRevBomGridView});
            // 
            // m_ItemRevBomGridView
            // 
            this.m_ItemRevBomGridView.Appearance.HorzLine.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.m_ItemRevBomGridView.Appearance.HorzLine.Options.UseBackColor = true;
            this.m_ItemRevBomGridView.Appearance.VertLine.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.m_ItemRevBomGridView.Appearance.VertLine.Options.UseBackColor = true;
            this.m_ItemRevBomGridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.m_ItemRevBomGridView.GridControl = this.m_ItemRevBomGridControl;
            this.m_ItemRevBomGridView.Name = "m_ItemRevBomGridView";
            this.m_ItemRevBomGridView.OptionsNavigation.UseTabKey = false;
            this.m_ItemRevBomGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.m_ItemRevBomGridView.OptionsSelection.MultiSelect = true;
            this.m_ItemRevBomGridView.OptionsView.ShowGroupPanel = false;
            // 
            // m_ItemRevBomTreeList
            // 
            this.m_ItemRevBomTreeList.Appearance.HorzLine.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.m_ItemRevBomTreeList.Appearance.HorzLine.Options.UseBackColor = true;
            this.m_ItemRevBomTreeList.Appearance.VertLine.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.m_ItemRevBomTreeList.Appearance.VertLine.Options.UseBackColor = true;
            resources.ApplyResources(this.m_ItemRevBomTreeList, "m_ItemRevBomTreeList");
            this.m_ItemRevBomTreeList.Name = "m_ItemRevBomTreeList";
            this.m_ItemRevBomTreeList.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.m_ItemRevBomTreeList.OptionsSelection.MultiSelect = true;
            this.m_ItemRevBomTreeList.OptionsView.FocusRectStyle = DevExpress.XtraTreeList.DrawFocusRectStyle.None;
            this.m_ItemRevBomTreeList.SelectImageList = this.m_ImageList;
            this.m_ItemRevBomTreeList.UseDisabledStatePainter = false;
            this.m_ItemRevBomTreeList.ColumnChanged += new DevExpress.XtraTreeList.ColumnChangedEventHandler(this.m_ItemRevBomTreeList_ColumnChanged);
            this.m_ItemRevBomTreeList.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.m_ItemRevBomTreeList_FocusedNodeChanged);
            this.m_ItemRevBomTreeList.CustomDrawNodeCell += new DevExpress.XtraTreeList.CustomDrawNodeCellEventHandler(this.m_ItemRevBomTreeList_CustomDrawNodeCell);
            this.m_ItemRevBomTreeList.CellValueChanging += new DevExpress.XtraTreeList.CellValueChangedEventHandler(this.m_propertiesGridView_CellValueChanging);
            // 
            // m_onOffFilterImageList
            // 
            this.m_onOffFilterImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            resources.ApplyResources(this.m_onOffFilterImageList, "m_onOffFilterImageList");
            this.m_onOffFilterImageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // imageCollection1
            // 
            this.imageCollection1.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection1.ImageStream")));
            // 
            // ItemRevBomControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_ItemRevBomTreeList);
            this.Controls.Add(this.m_ItemRevBomGridControl);
            this.Controls.Add(this.m_statusPanel);
            this.Controls.Add(this.panel1);
            this.Name = ITEM_REV_BOM_CONTROL_CATEGORY;
            this.Load += new System.EventHandler(this.ItemRevBomControl_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_onOffRowFilterComboBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_structureComboBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_styleController)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_datePicker.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_datePicker.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_itemRevisionSelectionDropDownControl.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.itemRevisionSelectionDropDownControl1View)).EndInit();
            this.m_statusPanel.ResumeLayout(false);
            this.m_statusPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_ItemRevBomGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_ItemRevBomGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_ItemRevBomTreeList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).EndInit();
            this.ResumeLayout(false);

        }
        private void ItemRevBomControl_Load(object sender, EventArgs e)
        {
            // The designer runs Load too. Skipping it keeps the service and tree setup out of the
            // designer.
            if (DesignMode)
                return;
            m_ItemRevBomGridControl.Visible = false;
            m_ItemRevBomTreeList.Visible = true;
            // Explicitly create New ToolTipController so that it is unaffected if the
            // DevEx properties are altered elsewhere in the shared DevEx super-class code.
            m_customBomToolTipController = new DevExpress.Utils.ToolTipController();
            // Both views share one controller, so tooltips behave the same in tree and grid mode.
            this.m_ItemRevBomGridControl.ToolTipController = m_customBomToolTipController;
            this.m_ItemRevBomTreeList.ToolTipController = m_customBomToolTipController;
            m_customBomToolTipController.AutoPopDelay = 5000;
            m_customBomToolTipController.InitialDelay = 100;
            m_customBomToolTipController.ReshowDelay = 100;
            m_customBomToolTipController.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(m_customBomToolTipController_GetActiveObjectInfo);
            this.m_ItemRevBomTreeList.ValidatingEditor +=
                new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler(this.m_ItemRevBomTreeList_ValidatingEditor);
            this.m_ItemRevBomTreeList.HiddenEditor +=
                new EventHandler(this.m_ItemRevBomTreeList_HiddenEditor);
            m_ItemRevBomTreeList.DragDrop += new DragEventHandler(m_ItemRevBomTreeList_DragDrop);
            m_ItemRevBomTreeList.MouseDown += new MouseEventHandler(m_ItemRevBomTreeList_MouseDown);
            m_ItemRevBomTreeList.GiveFeedback += new GiveFeedbackEventHandler(ItemRevBomTreeList_GiveFeedback);
            this.m_ItemRevBomGridView.CustomRowFilter +=
                new DevExpress.XtraGrid.Views.Base.RowFilterEventHandler(this.m_ItemRevBomGridView_CustomRowFilter);

            m_ItemRevBomTreeList.BeforeExpand +=
                new BeforeExpandEventHandler(this.m_ItemRevBomTreeList_BeforeExpand);
            m_ItemRevBomTreeList.Layout +=
                new LayoutEventHandler(this.m_ItemRevBomTreeList_Layout);
            // Occures on when a Node is shown TreeList, will cause
            // bommgr.FillTreelist to run once for each node that is expanded.
            m_ItemRevBomTreeList.AfterExpand +=
                new NodeEventHandler(this.m_ItemRevBomTreeList_AfterExpand);
            this.m_ItemRevBomTreeList.AfterCollapse +=
                new NodeEventHandler(this.m_ItemRevBomTreeList_AfterCollapse);

            // With KeepSelectedOnClick === false, behavior matches that in the Assembly and
            // Structural views. Activating a cell selects the row and tabs to the next cell without
            // regard to whether or not the selected row has mouse-click focus.
            m_ItemRevBomTreeList.OptionsBehavior.KeepSelectedOnClick = false;

            // The designer list already holds one image at index 0, so these images take indexes 1
            // to 11 in this order. Nodes select their images by these indexes, so the order must
            // not change.
            m_ImageList.Images.Add(VaultImages.GetImage(VaultImages.ImageIds16.IteratioNativeBom));
            m_ImageList.Images.Add(VaultImages.GetImage(VaultImages.ImageIds16.IterationBom));
            m_ImageList.Images.Add(FrameworkImages.GetImage(FrameworkImages.ImageIds16.Error));
            m_ImageList.Images.Add(VaultImages.GetImage(VaultImages.ImageIds16.DocumentChildPurple));  // Added
            m_ImageList.Images.Add(VaultImages.GetImage(VaultImages.ImageIds16.DocumentChildRed));  // Removed
            m_ImageList.Images.Add(VaultImages.GetImage(VaultImages.ImageIds16.DocumentChildGreen));  // Moved
            m_ImageList.Images.Add(VaultImages.GetImage(VaultImages.ImageIds16.Redline_Red)); // redline add
            m_ImageList.Images.Add(VaultImages.GetImage(VaultImages.ImageIds16.Redline_Green)); // redline remove
            m_ImageList.Images.Add(VaultImages.GetImage(VaultImages.ImageIds16.Redline_Blue)); // redline link change
            m_ImageList.Images.Add(VaultImages.GetImage(VaultImages.ImageIds16.Redline_Yellow)); // redline changed
            m_ImageList.Images.Add(VaultImages.GetImage(VaultImages.ImageIds16.Redline_Pink)); // redlined replaced
            
            Initialize();
        }

        private void m_ItemRevBomTreeList_Layout(object sender, LayoutEventArgs e)
        {
            if (m_popupMsgControlSearch == null)
                return;

            DevExpress.XtraTreeList.TreeList treeList = sender as DevExpress.XtraTreeList.TreeList;
            if (treeList == null)
                return;

            // A hidden tree cannot show the search, so the hint is removed.
            if (!treeList.Visible)
            {
                HidePopupMsgControlSearch();
                return;
            }
            
            if (treeList.IsFindPanelVisible)
            {
                if (m_canShowPopup)
                {
                    List<DevExpress.XtraTreeList.Nodes.TreeListNode> parents = new List<DevExpress.XtraTreeList.Nodes.TreeListNode>();
                    IdentifyParentsOfDummyNodesRecursively(treeList.Nodes, parents);
                    if (parents.Any())
                        this.ShowPopupMsgControlSearch();
                    else
                        this.HidePopupMsgControlSearch();
                    // Cleared so the unloaded-level scan runs once per expand, not on every layout
                    // pass.
                    m_canShowPopup = false;
                }
            }
            else
            {
                HidePopupMsgControlSearch();
            }
        }

        private void IdentifyParentsOfDummyNodesRecursively(TreeListNodes nodes, List<DevExpress.XtraTreeList.Nodes.TreeListNode> parents)
        {
            // Only the presence of an unloaded level matters. The scan stops at the first one it
            // finds.
            if (parents.Any())
                return;

            foreach (TreeListNode node in nodes)
            {
                if (node.Nodes.Count == 0)
                    continue;

                // A node whose only child is an unnamed TreeListHeader has children that are not
                // loaded yet.
                if (node.Nodes.Count == 1 && IsPlaceholderHeader(node.FirstNode))
                {
                    parents.Add(node);
                    break;
                }

                IdentifyParentsOfDummyNodesRecursively(node.Nodes, parents);

                if (parents.Any())
                    break;
            }
        }             
        private void m_ItemRevBomTreeList_BeforeExpand(object sender, BeforeExpandEventArgs e)
        {
            if (this.IsDisposed)
                return;

            long nodeKey = m_itemsTreeListOptions.GetTreeKeyFromNode(e.Node);
            // Nodes without a tree key have no lazily loaded children.
            if (nodeKey == -1L)
            {
                return;
            }
            else if (!m_expandedTreeNodesByKey.Contains(nodeKey)
                     && e.Node.Nodes.Count == 1
                     && IsPlaceholderHeader(e.Node.FirstNode)
                )
            {
                // While the tree is being populated the expand is refused. The key is not recorded
                // yet, so expanding the node again later still triggers the load.
                if (m_itemsTreeListOptions.IsPopulating)
                {
                    e.CanExpand = false;
                    return;
                }

                // adding to pending expands here prevents us from executing this code multiple times
                m_expandedTreeNodesByKey.Add(nodeKey);
                m_pendingExpands.Add(nodeKey);

                // The placeholder child is removed before loading so the node opens empty and the
                // real children are added later. BeginInvoke defers the load, so several
                // BeforeExpand events raised in one pass (for example by ExpandAll) collect in
                // m_pendingExpands and are handled by one worker run.
                e.Node.Nodes.RemoveAt(0);
                BeginInvoke(new Action<bool>(InvokeNodeExpanding), m_expandingAll);

            }

            // Allows the Layout handler to re-check, once, whether the search hint should show. A
            // key of -1 returns before this point, so it never re-arms the check.
            m_canShowPopup = true;
        }

        /// <summary>
        /// In order to support the toplevel expanding by context menu/(+) key shortcut
        /// we build the children tree of the node and then expand all of its nodes
        /// </summary>
        public void ExpandAll(object node)
        {
            // The node must be a TreeListNode whose Tag is an ItemUIObject, otherwise these casts
            // throw.
            TreeListNode treeListNode = (TreeListNode)node;
            // The flag stays true while ExpandAll runs. Each BeforeExpand raised by
            // treeListNode.ExpandAll then queues its load with expandAll = true, and the
            // completion handler expands the loaded levels fully as well.
            m_expandingAll = true;
            ItemUIObject uiObj = (ItemUIObject) treeListNode.Tag;
            List<ItemIterationDependency> newLinks = null;
            m_bomUIMgr.CreateChildrenTree(m_itemDataMgr, this.Mode, uiObj, this.CurrentlySelectedBOMDate, this.CurrentlySelectedBOMType, Connectivity.Services.Item.BOMLinkAndRevisions.BOMViewEditOptions.BomViewWithColoredChanges, out newLinks);
            // A null newLinks counts as empty. Union drops links that are already present.
            if (m_bomUIMgr.Links != null)
                this.Links = m_bomUIMgr.Links.Union(newLinks ?? Enumerable.Empty<ItemIterationDependency>()).ToList(); 
            treeListNode.ExpandAll();
            m_expandingAll = false;
        }

        private void InvokeNodeExpanding(bool expandAll)
        {
            // Several queued calls can follow one batch. The first call takes and clears the
            // pending keys, so the later calls find the list empty and stop here.
            if(m_pendingExpands.Count == 0)
                {
                return;
                    }

            // Only one worker is kept. Any older run is asked to cancel before a new one replaces
            // it.
            if(m_workerThread != null)
                m_workerThread.CancelAsync();

            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            // Disabling the tree and detaching the focus handler must stay paired with the
            // re-enable and re-attach at the end of WorkerThread_ExpandNodesCompleted.
            m_ItemRevBomTreeList.Enabled = false;
            m_ItemRevBomTreeList.FocusedNodeChanged -= this.m_ItemRevBomTreeList_FocusedNodeChanged;
            
            // The top visible index is captured here so the scroll position can be restored after
            // the tree reloads.
            ExpandRequestArgs args = new ExpandRequestArgs(m_pendingExpands, expandAll, m_ItemRevBomTreeList.TopVisibleNodeIndex);

            m_pendingExpands.Clear();

            m_workerThread = new BackgroundWorker();
            m_workerThread.WorkerReportsProgress = false;
            m_workerThread.WorkerSupportsCancellation = true;
            m_workerThread.DoWork += WorkerThread_ExpandNodes;
            m_workerThread.RunWorkerCompleted += WorkerThread_ExpandNodesCompleted;
            m_workerThread.RunWorkerAsync(args);
        }

        private void WorkerThread_ExpandNodesCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            ExpandResults results = e.Result as ExpandResults;

            showCloakedWarningBasedOnRowFilter();

            // BUG fix: we expand the nodes only after the BOM tree has been fully populated and just before 
            // enabling the BOM tree, otherwise if the user attempts to expand a node after we expand the nodes,
            // the previously expanded nodes would collapse.
            m_itemsTreeListOptions.Apply();

            // m_treeDiffNodesList runs parallel to m_treeDiffKeysList, and only keys added since
            // the last completion still need their nodes. For example, with 3 nodes and 5 keys,
            // nodes are looked up for keys 3 and 4 only.
            for (int index = m_treeDiffNodesList.Count; index < m_treeDiffKeysList.Count; ++index)
                m_treeDiffNodesList.Add(m_itemsTreeListOptions.GetTreeNodeFromKey(m_treeDiffKeysList[index]));

            if (Mode.IsEditOrNewMode() && !CompareMode)
            {
                SaveChildIIDsOrder();
            }
        
            // are we completely expanding?
            if(results.ExpandAll)
            {
                // BeginUpdate/EndUpdate batch the redraw while many nodes expand.
                m_ItemRevBomTreeList.BeginUpdate();
                foreach (long key in results.NodeToExpandKeys)
                {
                    TreeListNode node = m_itemsTreeListOptions.GetTreeNodeFromKey(key);
                    node.ExpandAll();
                }
                m_ItemRevBomTreeList.EndUpdate();
            }

            m_ItemRevBomTreeList.Enabled = true;
            System.Windows.Forms.Cursor.Current = Cursors.Default;
            m_ItemRevBomTreeList.TopVisibleNodeIndex = results.TopVisibleNodeIndex;
            m_ItemRevBomTreeList.FocusedNodeChanged += this.m_ItemRevBomTreeList_FocusedNodeChanged;
            // The Layout handler ignores its event args, so passing null is enough to re-check the
            // search hint now that new levels exist.
            m_ignoreGridPopulate = true;
            m_ItemRevBomTreeList_Layout(m_ItemRevBomTreeList, null);
        }

        private void WorkerThread_ExpandNodes(object sender, DoWorkEventArgs e)
        {
            ExpandRequestArgs args = e.Argument as ExpandRequestArgs;

            // build the new key/value pairs in a temp dictionary and then add/overwrite the current
            // pairs when the thread completes - this avoids threading issues
            Dictionary<long, ItemUIObject> uiLookups = new Dictionary<long, ItemUIObject>();

            // iterate through the requests and build child trees
            foreach (long nodeKey in args.NodeToExpandKeys)
            {
                // Keys with no entry in the lookup table are skipped and get no children.
                if (m_cookieKeyToItemUIObjLookupTable.ContainsKey(nodeKey))
                {
                    ItemUIObject uiObj = m_cookieKeyToItemUIObjLookupTable[nodeKey];
                    BuildNextLevelTree(nodeKey, uiObj, m_treeDiffKeysList, args.ExpandAll, uiLookups);
                }
            }

            // when the thread completes add/overwrite our cookieKes 
            foreach (var pair in uiLookups)
                m_cookieKeyToItemUIObjLookupTable[pair.Key] = pair.Value;

            e.Result = new ExpandResults(args.NodeToExpandKeys, args.ExpandAll, args.TopVisibleNodeIndex);
        }
        
        private bool IsPlaceholderHeader(TreeListNode node)
        {
            IExplorerObject explorerNode = TreeListDriver.GetExplorerObjectFromNode(node);
            return (
                explorerNode != null
                && explorerNode is TreeListHeader
                && String.IsNullOrEmpty(explorerNode.Name));
        }
        #endregion
        #region Events
        private void m_ItemRevBomTreeList_AfterCollapse(object sender, NodeEventArgs e)
        {
            string nodePath = getNodePath(e.Node);
            // Forgetting the path keeps a collapsed node from being re-expanded when the expanded
            // state is restored.
            m_expandedNodePaths.Remove(nodePath);
        }
        #endregion
        #endregion
    }
}
