namespace Connectivity.Explorer.Item
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Linq;
    using System.Windows.Forms;
    using Autodesk.DataManagement.Client.Framework.Forms;
    using Connectivity.Application.VaultBase;
    using Connectivity.Common;
    using Connectivity.Explorer.Framework;
    using Connectivity.Services.Item;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraTreeList.Columns;
    using DevExpress.XtraTreeList.Nodes;
    using static Connectivity.Services.Item.BOMLinkAndRevisions;

    public delegate void BomSelectionEventHandler(object sender, BomSelectionEventArgs e);
    public delegate void BomSelectionChangedEventHandler(object sender, BomSelectionChangedEventArgs e);
    public delegate void BomNavigationSetupEventHandler(object sender, BomNavigationSetupArgs e);
    public delegate void BomNavigationMessageEventHandler(object sender, BomNavigationMessageArgs e);
    public delegate void ViewSelectionEventHandler(object sender, ViewSelectionEventArgs e);

    /// <summary>
    /// The BOM view's state: the views it offers (multi-level tree, single-level list, parts
    /// list), the item revision it shows and the mode it shows it in, the compare target, the
    /// lookup tables the tree and grid handlers share, and the settings its hosts (the item
    /// preview tabs, the edit dialog, the change order's related-items dialog) set and read.
    /// </summary>
    public partial class ItemRevBomControl
    {
        public const string ITEM_REV_BOM_CONTROL_CATEGORY = "ItemRevBomControl";
        private const string ON_OFF_FILTER_VALUE_PREFERENCE = "OnOffRowFilter";
        private const string BOM_TREE = "Tree";
        private const string BOM_GREED = "Grid";
        public const string MECHANICAL_BOM_TREE_SERVICE_NAME = "Item Mechanical BOM Tree";
        public const string MECHANICAL_BOM_GRID_SERVICE_NAME = "Item Mechanical BOM Grid";
        public const string MECHANICAL_PARTSONLY_BOM_TREE_SERVICE_NAME = "Item Mechanical PartsOnly BOM Tree";
        public const string MECHANICAL_PARTSONLY_BOM_GRID_SERVICE_NAME = "Item Mechanical PartsOnly BOM Grid";
        // The server's error code for "no BOM effective at the requested date".
        private const string NO_EFFCTIVE_EXCEPTION_CODE = "1409";

        private BomTreeDriver m_itemsTreeListOptions;
        private BomGridDriver m_itemsGridOptions;
        private ItemDataMgr m_itemDataMgr;
        private BomUIMgr m_bomUIMgr;
        private ItemBomObjectType m_dataModelTree;
        private ItemBomObjectType m_dataModelGrid;
        private ComponentMode m_mode = ComponentMode.PREVIEW_MODE;
        private ItemRevision m_itemRevision;
        private bool m_isEditableVersion;

        private List<BaseBomView> m_bomViews = new List<BaseBomView>();
        private BaseBomView m_activeView;
        private BomDropHandler m_bomDropHandler;
        private ExplorerSelectionContainer m_itemSelectionSet = new ExplorerSelectionContainer();
        private CommandProviderSet m_treeCommandProviders;
        private CommandProviderSet m_gridCommandProviders;
        private IContextMenuProvider m_contextMenuProvider;
        private string m_bomContextMenu = "Item.BomContextMenu";
        private DevExpress.Utils.ToolTipController m_customBomToolTipController;
        private PopupMessageBarThemed m_popupMsgControlSearch;
        private BackgroundWorker m_workerThread;

        private BomSelectionContext m_bomSelectionContext;
        private IExplorerObject m_prevSelection;
        private TreeListNode m_overrideTreeListNode;
        private TreeListColumn m_currTreeColumn;
        private GridColumn m_currGridColumn;
        private string m_focusedNodePath;

        // Tree lookups: master key to the nodes that show it, node path to node, tree cookie to
        // row object, and the cookies and nodes of the compare differences.
        private Dictionary<long, List<TreeListNode>> m_treeNodeLookupTable = new Dictionary<long, List<TreeListNode>>();
        private Dictionary<string, TreeListNode> m_pathToNode = new Dictionary<string, TreeListNode>();
        private Dictionary<long, ItemUIObject> m_cookieKeyToItemUIObjLookupTable = new Dictionary<long, ItemUIObject>();
        private List<long> m_treeDiffKeysList = new List<long>();
        private List<TreeListNode> m_treeDiffNodesList = new List<TreeListNode>();
        private HashSet<long> m_expandedTreeNodesByKey = new HashSet<long>();
        private HashSet<string> m_expandedNodePaths = new HashSet<string>();
        private List<long> m_pendingExpands = new List<long>();
        private List<long> m_savedChildIIDsOrder = new List<long>();
        // Grid lookups, taken from the grid driver after each population.
        private Dictionary<DataRow, IExplorerObject> m_rowToItemUIObjLookupTable = new Dictionary<DataRow, IExplorerObject>();
        private Dictionary<IExplorerObject, DataRow> m_itemUIObjToRowLookupTable = new Dictionary<IExplorerObject, DataRow>();

        private int m_treeDiffIndex = -1;
        private int m_gridDiffIndex = -1;
        private bool m_compareMode;
        private DateTime m_compareDate = DateTime.Now;
        private BOMType m_compareType = BOMType.SpecificEffectivityType;
        private long m_currentCompareToItemIterationId = -1;
        private DataChangedEventArgs.DataChangedType m_dataChangeType;

        private ItemRevision m_prevSelectedItemRevision;
        private BOMEffectiveRevision m_prevSelectedBomEffRev;
        private DateTime m_bomDate = DateTime.Now;
        private BOMType m_bomType = BOMType.SpecificEffectivityType;
        private DateTime m_currentSelectedValidatedDate = DateTime.Now;

        private bool m_showRefDes;
        private bool m_blnDirty;
        private bool m_bEditError;
        private bool m_isReordered;
        private bool m_isRestoredOrder;
        private bool m_isBomNavigationSetUp;
        private bool m_hasCloakedOffRows;
        private bool m_hasCloakedOnRows;
        private bool m_bTreeCellChanging;
        private bool m_expandingAll;
        private bool m_datePickerBeingSet;
        private bool m_canShowPopup;
        private bool m_ignoreMouseUp;
        private bool m_ignoreClearOccurrence;
        private bool m_ignoreGridPopulate;
        private bool m_displayStatus;
        private bool m_lockBomViewFilterToOnRows;
        // The view style chosen in the edit dialog (its tree context and the matching grid one);
        // null for the mechanical default.
        private ViewStyleManager.ViewStyleDefinition m_bomTreeViewStyle;
        private ViewStyleManager.ViewStyleDefinition m_bomGridViewStyle;

        public ItemRevBomControl()
        {
            InitializeComponent();
        }

        #region Events

        public event BomSelectionEventHandler BomSelection;
        public event BomSelectionChangedEventHandler BomSelectionChanged;
        public event BomNavigationSetupEventHandler BomNavigationSetup;
        public event BomNavigationMessageEventHandler BomNavigationMessage;
        public event ViewSelectionEventHandler ViewSelection;
        public event EventHandler<SelectedRevisionChangedEventArgs> SelectedRevisionChanged;

        #endregion Events

        #region Properties

        /// <summary> The data manager of the item shown (the host's explorer data model). </summary>
        public IExplorerDataModel ExplorerDataModel
        {
            get { return m_itemDataMgr; }
            set { m_itemDataMgr = value as ItemDataMgr; }
        }

        public ComponentMode Mode
        {
            get { return m_mode; }
            set
            {
                m_mode = value;
                if (m_bomUIMgr != null)
                    m_bomUIMgr.Mode = value;
            }
        }

        /// <summary> The item revision whose BOM is shown. </summary>
        public ItemRevision ItemRevision
        {
            get { return m_itemRevision; }
        }

        public bool CompareMode
        {
            get { return m_compareMode; }
            set { m_compareMode = value; }
        }

        public IBomEditor BomEditor
        {
            get { return m_bomUIMgr; }
        }

        /// <summary> The selection context of the one selected row; null for none or several. </summary>
        public BomSelectionContext Context
        {
            get { return m_bomSelectionContext; }
            set { m_bomSelectionContext = value; }
        }

        /// <summary> A selection context for each selected row of the view shown. </summary>
        public List<BomSelectionContext> BomSelectionSet
        {
            get
            {
                List<BomSelectionContext> contexts = new List<BomSelectionContext>();
                if (m_activeView is TreeBomView)
                {
                    foreach (TreeListNode node in m_ItemRevBomTreeList.Selection)
                    {
                        ItemUIObject uiObj = node.Tag as ItemUIObject;
                        if (uiObj == null)
                            continue;
                        BomSelectionContext context = new BomSelectionContext();
                        context.SelectedItemUIObj = uiObj;
                        context.SelectionParent = node.ParentNode != null ? node.ParentNode.Tag as ItemUIObject : null;
                        context.Root = node.RootNode != null ? node.RootNode.Tag as ItemUIObject : null;
                        context.SelectionIndex = node.ParentNode != null ? node.ParentNode.Nodes.IndexOf(node) : 0;
                        contexts.Add(context);
                    }
                }
                else if (m_itemsGridOptions != null)
                {
                    foreach (int rowHandle in m_ItemRevBomGridView.GetSelectedRows())
                    {
                        ItemUIObject uiObj = m_itemsGridOptions.GetRowExplorerObject(rowHandle) as ItemUIObject;
                        if (uiObj == null)
                            continue;
                        BomSelectionContext context = new BomSelectionContext();
                        context.SelectedItemUIObj = uiObj;
                        context.SelectionParent = uiObj.Parent;
                        context.SelectionIndex = -1;
                        contexts.Add(context);
                    }
                }
                return contexts;
            }
        }

        public bool IsDirty
        {
            get { return m_blnDirty; }
            set { m_blnDirty = value; }
        }

        public bool EditError
        {
            get { return m_bEditError; }
            set { m_bEditError = value; }
        }

        public bool IsReordered
        {
            get { return m_isReordered; }
            set { m_isReordered = value; }
        }

        public bool IsRestoredOrder
        {
            get { return m_isRestoredOrder; }
            set { m_isRestoredOrder = value; }
        }

        public bool IsTreeDisplayed
        {
            get { return m_activeView is TreeBomView; }
        }

        public bool IsEditableVersionDisplayed
        {
            get { return m_isEditableVersion; }
        }

        /// <summary> Set when the control sits in a dialog; it then follows data changes only in read-only mode. </summary>
        public bool IsInDialog { get; set; }

        /// <summary> The item preview that holds the control (set by it); the control stays in its own place in the layout. </summary>
        public new Control Parent { get; set; }

        public bool DisplayStatus
        {
            get { return m_displayStatus; }
            set
            {
                m_displayStatus = value;
                m_statusPanel.Visible = value;
            }
        }

        public bool ShowDateControls
        {
            get { return m_datePicker.Visible; }
            set { m_datePicker.Visible = value; }
        }

        public bool ShowItemRevSelectionControls
        {
            get { return m_itemRevisionSelectionDropDownControl.Visible; }
            set { m_itemRevisionSelectionDropDownControl.Visible = value; }
        }

        /// <summary> When set (parts list), the on/off filter shows only the rows that are on and cannot be changed. </summary>
        public bool LockBomViewFilterToOnRows
        {
            get { return m_lockBomViewFilterToOnRows; }
            set
            {
                m_lockBomViewFilterToOnRows = value;
                if (value)
                    SelectOnOffFilter(OnOffRowFilterBehavior.ShowOnOnly);
                SetOnOffRowFilterComboBoxEnable();
            }
        }

        public IContextMenuProvider ContextMenuProvider
        {
            get { return m_contextMenuProvider; }
            set { m_contextMenuProvider = value; }
        }

        public bool TipBomDisplayed { get; set; }

        public DateTime DateOfInterest { get; set; }

        public DateTime CurrentlySelectedBOMDate
        {
            get { return m_bomDate; }
            set { m_bomDate = value; }
        }

        public BOMType CurrentlySelectedBOMType
        {
            get { return m_bomType; }
            set { m_bomType = value; }
        }

        public DateTime CurrentlySelectedCompareDate
        {
            get { return m_compareDate; }
        }

        public BOMType CurrentlySelectedCompareType
        {
            get { return m_compareType; }
        }

        /// <summary> The BOM links the manager built the views from (also those added while expanding). </summary>
        public List<ItemIterationDependency> Links
        {
            get { return m_bomUIMgr != null ? m_bomUIMgr.Links : null; }
            set
            {
                if (m_bomUIMgr != null)
                    m_bomUIMgr.Links = value;
            }
        }

        public DevExpress.XtraTreeList.TreeList TreeList
        {
            get { return m_ItemRevBomTreeList; }
        }

        /// <summary> The column layout of the view shown. </summary>
        public GridState State
        {
            get
            {
                BaseDriver driver = m_activeView is ListBomView ? (BaseDriver)m_itemsGridOptions : m_itemsTreeListOptions;
                return driver != null ? driver.Customizer.State : null;
            }
        }

        public CommandProviderSet DefaultProviderSet
        {
            get { return CommandProviders; }
        }

        /// <summary> Grid-state context of the tree, from the chosen view style or the mechanical default. </summary>
        private string PersistentKeyTree
        {
            get { return m_itemsTreeListOptions.Customizer.Context ?? MECHANICAL_BOM_TREE_SERVICE_NAME; }
        }

        private string PersistentKeyGrid
        {
            get { return m_itemsGridOptions.Customizer.Context ?? MECHANICAL_BOM_GRID_SERVICE_NAME; }
        }

        public ViewStyleManager.ViewStyleDefinition BomTreeViewStyle
        {
            get { return m_bomTreeViewStyle; }
        }

        #endregion Properties

        /// <summary>
        /// Shows the BOM in the view style chosen (null, or a style just deleted: the mechanical
        /// default); the grid uses the style's context with its tree word turned to grid.
        /// </summary>
        public void OnViewStyleChanged(ViewStyleChangedEventArgs e, ViewStyleManager.ViewStyleDefinition style)
        {
            if (style != null && e != null && e.ChangedViewStyles[style] is ChangeViewType
                && (ChangeViewType)e.ChangedViewStyles[style] == ChangeViewType.Deleted)
            {
                style = null;
            }
            m_bomTreeViewStyle = style;
            m_bomGridViewStyle = style == null ? null : new ViewStyleManager.ViewStyleDefinition
            {
                ContextName = style.ContextName.Replace(BOM_TREE, BOM_GREED),
                DisplayName = style.DisplayName,
            };
            if (m_itemsTreeListOptions == null)
                return;
            UpdateCustomizer();
            if (m_activeView != null && m_activeView.IsActivated)
            {
                m_activeView.Reset();
                m_activeView.Activate();
            }
        }

        #region Setup

        /// <summary>
        /// Runs once the control is loaded: drives the tree and the grid, offers the three views and
        /// the on/off row filter, and follows the data manager's changes.
        /// </summary>
        private void Initialize()
        {
            m_itemsTreeListOptions = new BomTreeDriver(m_ItemRevBomTreeList, MECHANICAL_BOM_TREE_SERVICE_NAME, m_mode);
            m_itemsTreeListOptions.SelectionSet = m_itemSelectionSet;
            m_itemsTreeListOptions.EnableExplorerObjectMenus = false;
            m_itemsTreeListOptions.SelectionChanged += m_itemsTreeListOptions_SelectionChanged;
            m_itemsTreeListOptions.CellValueChanged += m_itemsTreeListOptions_CellValueChanged;
            m_itemsTreeListOptions.MouseUp += m_itemsTreeListOptions_MouseUp;
            m_itemsTreeListOptions.PopulateComplete += m_itemsTreeListOptions_PopulateComplete;
            BomTreeCustomizer treeCustomizer = m_itemsTreeListOptions.Customizer as BomTreeCustomizer;
            if (treeCustomizer != null)
            {
                treeCustomizer.PreCustomizerApplied += customizer_PreCustomizerApplied;
                treeCustomizer.CustomizerApplied += customizer_CustomizerApplied;
                treeCustomizer.ShouldFilterNodeHandler = customizer_ShouldFilterNode;
            }

            m_itemsGridOptions = new BomGridDriver(m_ItemRevBomGridControl, MECHANICAL_BOM_GRID_SERVICE_NAME, m_mode);
            m_itemsGridOptions.SelectionSet = m_itemSelectionSet;
            m_itemsGridOptions.EnableExplorerObjectMenus = false;
            m_itemsGridOptions.SelectionChanged += m_itemsGridOptions_SelectionChanged;
            m_itemsGridOptions.CellValueChanged += m_itemsGridOptions_CellValueChanged;
            m_itemsGridOptions.MouseDown += m_itemsGridOptions_MouseDown;
            m_itemsGridOptions.MouseUp += m_itemsGridOptions_MouseUp;
            m_itemsGridOptions.PopulateComplete += m_itemsGridOptions_PopulateComplete;

            m_bomDropHandler = new BomDropHandler(this);
            m_itemRevisionSelectionDropDownControl.SelectionChanged += m_itemRevisionSelectionDropDownControl_SelectionChanged;

            m_bomViews.Clear();
            m_bomViews.Add(new TreeBomView(this) { Image = VaultImages.GetImage(VaultImages.ImageIds16.IterationBom) });
            m_bomViews.Add(new SingleListBomView(this) { Image = VaultImages.GetImage(VaultImages.ImageIds16.IteratioNativeBom) });
            m_bomViews.Add(new PartsOnlyListBomView(this) { Image = VaultImages.GetImage(VaultImages.ImageIds16.IteratioNativeBom) });
            m_activeView = m_bomViews[0];

            m_onOffRowFilterComboBox.Properties.Items.Clear();
            m_onOffRowFilterComboBox.Properties.Items.Add(new ImageComboBoxItem(Resource.IDS_BOM_ROW_FILTER_SHOW_ALL, OnOffRowFilterBehavior.ShowAll));
            m_onOffRowFilterComboBox.Properties.Items.Add(new ImageComboBoxItem(Resource.IDS_BOM_ROW_FILTER_SHOW_ON, OnOffRowFilterBehavior.ShowOnOnly));
            m_onOffRowFilterComboBox.Properties.Items.Add(new ImageComboBoxItem(Resource.IDS_BOM_ROW_FILTER_SHOW_OFF, OnOffRowFilterBehavior.ShowOffOnly));
            loadOnOffFilterPreference();

            SetFormFont();
            UpdateCustomizer();
            UpdateBomViewCombo();
            SetOnOffRowFilterComboBoxEnable();
        }

        /// <summary> Selects the on/off row filter last chosen (the application preference); all rows by default. </summary>
        private void loadOnOffFilterPreference()
        {
            string value = Library.ApplicationPreferences.Get(ITEM_REV_BOM_CONTROL_CATEGORY, ON_OFF_FILTER_VALUE_PREFERENCE, OnOffRowFilterBehavior.ShowAll.ToString());
            OnOffRowFilterBehavior behavior;
            if (!Enum.TryParse(value, out behavior))
                behavior = OnOffRowFilterBehavior.ShowAll;
            SelectOnOffFilter(behavior);
        }

        private void SelectOnOffFilter(OnOffRowFilterBehavior behavior)
        {
            foreach (ImageComboBoxItem item in m_onOffRowFilterComboBox.Properties.Items)
            {
                if (item.Value is OnOffRowFilterBehavior && (OnOffRowFilterBehavior)item.Value == behavior)
                {
                    m_onOffRowFilterComboBox.SelectedItem = item;
                    return;
                }
            }
        }

        /// <summary> The on/off filter can be changed unless the view locks it to the rows that are on. </summary>
        private void SetOnOffRowFilterComboBoxEnable()
        {
            m_onOffRowFilterComboBox.Enabled = !m_lockBomViewFilterToOnRows;
        }

        /// <summary> Tells the explorer that this control's selection and commands changed. </summary>
        private void UpdateState()
        {
            OnViewSelect(new ViewSelectionEventArgs(m_activeView is TreeBomView
                ? ViewSelectionEventArgs.ViewSelectType.TreeView : ViewSelectionEventArgs.ViewSelectType.ListView));
        }

        #endregion Setup

        #region Population

        /// <summary>
        /// Shows the BOM of an item revision: the tab control and the dialogs call this when the
        /// BOM tab is shown or the item changes.
        /// </summary>
        public void Populate(IExplorerDataModel dataModel, ComponentMode mode, ItemRevision itemRevision, bool itemMasterChanged)
        {
            m_itemDataMgr = dataModel as ItemDataMgr;
            m_mode = mode;
            m_itemRevision = itemRevision;
            if (itemMasterChanged)
            {
                m_prevSelectedItemRevision = null;
                m_prevSelectedBomEffRev = null;
                m_expandedNodePaths.Clear();
                m_focusedNodePath = null;
            }

            if (itemRevision != null && ShowItemRevSelectionControls)
            {
                m_itemRevisionSelectionDropDownControl.SelectionChanged -= m_itemRevisionSelectionDropDownControl_SelectionChanged;
                m_itemRevisionSelectionDropDownControl.ItemRevision = itemRevision;
                m_itemRevisionSelectionDropDownControl.SelectionChanged += m_itemRevisionSelectionDropDownControl_SelectionChanged;
            }
            Repopulate(itemMasterChanged);
        }

        public void Repopulate(bool selectionChanged)
        {
            Repopulate(selectionChanged, false);
        }

        /// <summary>
        /// Rebuilds the BOM of the data manager's target revision (or the revision picked in the
        /// revision drop-down) in the view chosen.
        /// </summary>
        public void Repopulate(bool selectionChanged, bool keepOccurrences)
        {
            if (m_itemDataMgr == null || m_itemsTreeListOptions == null)
                return;

            ItemRevision target = m_itemDataMgr.GetCorrectTargetItemRevision(OverrideContextName, false);
            if (target == null)
                target = m_itemRevision;
            if (target == null)
            {
                ClearContents();
                return;
            }
            m_itemRevision = target;
            m_isEditableVersion = target.IsEditableVersion;

            if (m_bomUIMgr == null || selectionChanged)
            {
                if (m_bomUIMgr != null)
                    m_bomUIMgr.DataChangedListener -= m_bomUIMgr_DataChangedListener;
                m_dataModelTree = ExplorerApp.Application.ExplorerTypeManager[typeof(ItemUIObject)] as ItemBomObjectType;
                // The rows' cells are read from this BOM's data manager.
                m_dataModelTree.SetDataMgr(m_itemDataMgr);
                m_bomUIMgr = new BomUIMgr(m_itemDataMgr, m_dataModelTree, m_mode);
                m_bomUIMgr.Parent = this;
                m_bomUIMgr.DataChangedListener += m_bomUIMgr_DataChangedListener;
            }
            if (!keepOccurrences)
                m_ignoreClearOccurrence = false;

            foreach (BaseBomView view in m_bomViews)
                view.Reset();
            m_bomUIMgr.SetRootItemRevisionList(new List<ItemRevision>() { target }, m_activeView is TreeBomView, false);
            SelectActiveView();
            UpdateStatus();
        }

        /// <summary> Shows the BOM again for the revisions the data manager holds now (after another tab changed them). </summary>
        public void Synchronize()
        {
            if (m_activeView != null)
            {
                m_activeView.Reset();
                m_activeView.Activate();
            }
        }

        private void ClearGrid()
        {
            m_itemsGridOptions.ClearObjects();
            m_itemsGridOptions.Apply();
            m_rowToItemUIObjLookupTable = new Dictionary<DataRow, IExplorerObject>();
            m_itemUIObjToRowLookupTable = new Dictionary<IExplorerObject, DataRow>();
        }

        /// <summary>
        /// Compares the BOM shown with that of another revision (null ends the compare): rows are
        /// marked added, removed or changed, and the diff navigator steps through them.
        /// </summary>
        public void SetCompareToItemRev(ItemRevision compareToRev, DateTime compareDate, BOMType compareType)
        {
            m_compareDate = compareDate;
            m_compareType = compareType;
            m_compareMode = compareToRev != null;
            m_currentCompareToItemIterationId = compareToRev != null ? compareToRev.IterationID : -1;
            m_treeDiffIndex = -1;
            m_gridDiffIndex = -1;
            if (m_bomUIMgr == null)
                return;

            List<long> propDefIds = new List<long>();
            GridState state = State;
            if (state != null)
            {
                // The columns' ids as the BOM object type gives them (those the compare keys its
                // differences by): the BOM row's own columns (quantity, included, ...) have negative ones.
                foreach (GridState.GridColumnData column in state.Columns)
                {
                    long id = ItemBomObjectType.GetIDForKey(column.PropertyKey);
                    if (id != 0 && id != -1)
                        propDefIds.Add(id);
                }
            }
            m_bomUIMgr.SetCompareToItemRev(compareToRev, compareDate, compareType, propDefIds, m_activeView is TreeBomView);
        }

        /// <summary> The revisions and usages of the rows checked for the change order. </summary>
        public List<ItemRevisionAndUsage> GetFinalIRUList()
        {
            if (m_bomUIMgr == null)
                return new List<ItemRevisionAndUsage>();
            return m_bomUIMgr.GetChildItemRevsAndUsages()
                .Where(iru => iru.ItemRevision != null && iru.ItemRevision.AddToCO != ItemRevision.AddToCOTypes.Dont_Consider)
                .ToList();
        }

        /// <summary> Every item revision the BOM shows, the root first. </summary>
        public List<ItemRevision> GetFullItemRevisionList()
        {
            if (m_bomUIMgr == null)
                return null;
            List<ItemRevision> result = new List<ItemRevision>();
            foreach (ItemUIObject root in m_bomUIMgr.GetTreeData())
                CollectItemRevisions(root, result);
            return result;
        }

        private static void CollectItemRevisions(ItemUIObject uiObj, List<ItemRevision> result)
        {
            if (uiObj.IsItemRevision && !result.Contains(uiObj.ItemRevision.ItemRevision))
                result.Add(uiObj.ItemRevision.ItemRevision);
            List<ItemUIObject> children = uiObj.GetChildren();
            if (children != null)
            {
                foreach (ItemUIObject child in children)
                    CollectItemRevisions(child, result);
            }
        }

        /// <summary> Whether rows can be dropped or pasted here: only into an editable revision opened for edit, not while comparing. </summary>
        public bool AllowDropOrPaste(bool localDrop)
        {
            if (localDrop)
                return CanEditRows && m_activeView is TreeBomView;
            return CanEditRows;
        }

        /// <summary> Shows again the warning about rows the user may not see (cloaked) for the filter chosen. </summary>
        public void ActualizePopupMessageControl()
        {
            if (m_onOffRowFilterComboBox.SelectedItem != null)
                showCloakedWarningBasedOnRowFilter();
        }

        private void ShowPopupMsgControlSearch()
        {
            if (m_popupMsgControlSearch != null && !m_popupMsgControlSearch.Visible)
                m_popupMsgControlSearch.Show();
        }

        private void HidePopupMsgControlSearch()
        {
            if (m_popupMsgControlSearch != null && m_popupMsgControlSearch.Visible)
                m_popupMsgControlSearch.Hide();
        }

        #endregion Population
    }
}
