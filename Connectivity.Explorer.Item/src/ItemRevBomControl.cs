namespace Connectivity.Explorer.Item
{
    using Autodesk.Connectivity.WebServices;
    using Connectivity.Application.VaultBase;
    using Connectivity.Common;
    using Connectivity.Common.Windows;
    using Connectivity.Explorer.Admin;
    using Connectivity.Explorer.Document;
    using Connectivity.Explorer.Document.Objects;
    using Connectivity.Explorer.Framework;
    using Connectivity.Explorer.Package.ImportExport;
    using Connectivity.Request.Foundation;
    using Connectivity.Services.ChangeOrder;
    using Connectivity.Services.Item;
    using static Connectivity.Services.Item.BOMLinkAndRevisions;
    using DevExpress.XtraBars;
    using DevExpress.XtraEditors;
    using DevExpress.XtraGrid;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Base;
    using DevExpress.XtraGrid.Views.Grid;
    using DevExpress.XtraGrid.Views.Grid.ViewInfo;
    using DevExpress.XtraPrinting;
    using DevExpress.XtraTreeList;
    using DevExpress.XtraTreeList.Columns;
    using DevExpress.XtraTreeList.Nodes;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Drawing;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows.Forms;
    using System.Xml.Serialization;
    using SelectionChangedEventArgs = Connectivity.Explorer.Framework.GridDriver.SelectionChangedEventArgs;

    public partial class ItemRevBomControl : UserControl, IExportable, IPropertyEditor, IExplorerControl, ActiveControlObject, IPasteProvider, ICommandPlugin, ICustomExpandAll
    {
        #region BOMViewRegion

        /// <summary>
        /// Rebuilds the structure combo from m_bomViews, one BomViewImageComboBoxItem per view,
        /// appending each view's image to m_structureImageList in the same pass so item and image
        /// positions line up. While reference designators are shown the tree view is left out.
        /// Worked example with views ordered tree, single, parts and m_showRefDes on: tree is
        /// skipped, single gets image 0 and ImageIndex 1 - 1 = 0, and parts gets image 1 and
        /// ImageIndex 2 - 1 = 1. With m_showRefDes off every view is added and ImageIndex equals i.
        /// </summary>
        protected void UpdateBomViewCombo()
        {
            // Clears the activated flag on every view first, so SelectActiveView afterwards
            // activates whichever view ends up selected instead of treating it as already current.
            ResetViews();
            m_structureComboBox.Properties.Items.Clear();
            m_structureImageList.Images.Clear();
            for (int i = 0; i < m_bomViews.Count; i++)
            {
                BaseBomView curView = m_bomViews[i];
                // A tree cannot show reference designator rows, so TreeBomView gets no entry while
                // they are on; SelectActiveView then falls back to the first combo entry if the
                // tree was the active view.
                if (m_showRefDes && curView is TreeBomView)
                {
                    continue;
                }
                BomViewImageComboBoxItem item = new BomViewImageComboBoxItem(curView);
                m_structureImageList.Images.Add(curView.Image);
                if (m_showRefDes)
                {
                    item.ImageIndex = i - 1;
                }
                else
                {
                    item.ImageIndex = i;
                }

                m_structureComboBox.Properties.Items.Add(item);
            }
        }

        /// <summary>
        /// Sets IsActivated to false on each view. Populate sets the flag back to true, and
        /// SelectActiveView calls Activate only on a view whose flag is false.
        /// </summary>
        protected void ResetViews()
        {
            foreach (BaseBomView v in m_bomViews)
            {
                v.Reset();
            }
        }

        /// <summary>
        /// Writes the total, added and removed item counts into the status label, and does nothing
        /// unless m_displayStatus is set. The counts come from BomUIMgr.GetItemCounts, which is
        /// told whether the tree view is active, and they are passed to the format string in the
        /// order total, added, removed.
        /// </summary>
        private void UpdateStatus()
        {
            if (!m_displayStatus) { return; }

            int totalItems = 0;
            int addedItems = 0;
            int removedItems = 0;
            m_bomUIMgr.GetItemCounts(m_activeView is TreeBomView, out addedItems, out removedItems, out totalItems);
            string itemStatus = Resource.IDS_ASSIGN_UPDATE_ITEM_STATUS;
            m_statusLabel.Text = string.Format(itemStatus, totalItems, addedItems, removedItems);
        }

        #endregion BOMViewRegion

        /// <summary>
        /// Applies the system icon-title font to m_styleController for both the editor text and its
        /// drop-down; the structure combo takes its appearance from this controller.
        /// </summary>
        private void SetFormFont()
        {
            Font myFont = Connectivity.Common.SystemFonts.IconTitleFont;
            m_styleController.Appearance.Font = myFont;
            m_styleController.AppearanceDropDown.Font = myFont;
        }

        /// <summary>
        /// Copies the grid driver's customizer state onto the tree driver so the tree takes over
        /// the grid's layout; UpdateStateFromTree does the reverse copy.
        /// </summary>
        private void UpdateStateFromGrid()
        {
            m_itemsTreeListOptions.Customizer.State = m_itemsGridOptions.Customizer.State;
        }

        #region DiffRegion

        /// <summary>
        /// Moves the grid to the difference the navigator asks for. The index arrives 1-based and
        /// is stored 0-based in m_gridDiffIndex and on the driver: index 3 becomes 2, and index 0
        /// becomes -1, which skips the search and only refreshes. The loop walks the data rows in
        /// displayed order, focuses the first item whose DiffIndex matches and that is in
        /// BomUIMgr.DiffRowList, and raises BomNavigationMessage with that item's diff state. The
        /// two refresh calls at the end redraw the rows with the new highlight index.
        /// </summary>
        private void SetGridDiffIndex(int index)
        {
            m_gridDiffIndex = index - 1;
            m_itemsGridOptions.DiffIndex = m_gridDiffIndex;

            if (m_gridDiffIndex >= 0)
            {
                List<ItemUIObject> diffRowsList = m_bomUIMgr.DiffRowList;
                // When the navigator asks for more differences than DiffRowList holds, the method
                // leaves without focusing or refreshing, although the driver's DiffIndex has
                // already been changed above.
                if (diffRowsList.Count < index)
                {
                    return;
                }

                for (int i = 0; i < m_ItemRevBomGridView.DataRowCount; i++)
                {
                    DataRowView row = m_ItemRevBomGridView.GetRow(i) as DataRowView;
                    // m_rowToItemUIObjLookupTable is the driver's row-to-object map captured in
                    // ListBomView.ApplyOptions, so it reflects the rows of the last grid
                    // population.
                    ItemUIObject item = m_rowToItemUIObjLookupTable[row.Row] as ItemUIObject;
                    if (item.DiffIndex == m_gridDiffIndex && diffRowsList.Contains(item))
                    {
                        m_itemsGridOptions.SetFocus(item);
                        if (item != null && BomNavigationMessage != null)
                        {
                            ItemUIObject.ItemUIDiffStates diffState = item.DiffState;
                            BomNavigationMessage(this, new BomNavigationMessageArgs(diffState));
                        }
                        break;
                    }
                }
            }
            m_ItemRevBomGridControl.Refresh();
            m_ItemRevBomGridControl.RefreshDataSource();
        }

        //This function will rebuild the list of items which are diffs, based on the latest list of diff item numbers
        public void RebuildDiffHandleList()
        {
            // Numbers the differing rows in the order the grid currently shows them, so the
            // navigator walks top to bottom after any sort. Example: rows A, B, C, D where B and D
            // have keys in DiffItemNumList give B DiffIndex 0 and D DiffIndex 1, and DiffRowList
            // becomes B then D. Rows whose key is not in the list keep whatever DiffIndex they
            // had. m_itemsGridOptions_PopulateComplete calls this after a SETCOMPARETO change,
            // once the rows exist.
            int diffidx = 0;
            List<ItemUIObject> DiffRowList = new List<ItemUIObject>();
            List<String> diffItemNumList = m_bomUIMgr.DiffItemNumList;

            for (int i = 0; i < m_ItemRevBomGridView.DataRowCount; i++)
            {
                DataRowView row = m_ItemRevBomGridView.GetRow(i) as DataRowView;
                ItemUIObject item = m_rowToItemUIObjLookupTable[row.Row] as ItemUIObject;
                String itemKey = item.Key;
                if (diffItemNumList.Contains(itemKey))
                {
                    item.DiffIndex = diffidx;
                    DiffRowList.Add(item);
                    diffidx++;
                }
            }
            // The new list replaces the old one on BomUIMgr; SetGridDiffIndex and the navigator
            // setup read its count and contents.
            m_bomUIMgr.DiffRowList = DiffRowList;
        }

        // rebuilds the tree nodes list which are to be diff
        public void RebuildDiffNodesList()
        {
            // Renumbers the tree's difference nodes in traversal order. NodeCount gives the number
            // of descendants under the first root; the cursor starts at MoveFirst and each
            // MoveNext visits the next node before the test, so the first node itself is not
            // tested. A visited node that was already in m_treeDiffNodesList gets the next
            // DiffIndex and goes into the new list; nodes not in the old list are not added, and
            // an empty old list yields an empty new list.
            int diffIndex = 0;
            List<TreeListNode> treeDiffNodesList = new List<TreeListNode>();
            int prevNodesCount = 0;

            if (m_ItemRevBomTreeList.Nodes.Count > 0)
            {
                // prevNodesCount sets how many MoveNext steps the loop below takes.
                NodeCount(m_ItemRevBomTreeList.Nodes[0], ref prevNodesCount);
                TreeListNode curNode = m_ItemRevBomTreeList.MoveFirst();
                if (m_treeDiffNodesList.Count > 0)
                {
                    for (int i = 0; i < prevNodesCount; i++)
                    {
                        curNode = m_ItemRevBomTreeList.MoveNext();
                        if (m_treeDiffNodesList.Contains(curNode))
                        {
                            ItemUIObject diffitem = curNode.Tag as ItemUIObject;
                            diffitem.DiffIndex = diffIndex;
                            treeDiffNodesList.Add(curNode);
                            diffIndex++;
                        }
                    }
                }
            }
            m_treeDiffNodesList = treeDiffNodesList;
        }

        /// <summary>
        /// Adds to nodeCount the number of descendants of node, not counting node itself; the
        /// caller supplies the starting value. Example: a root with two children, the first of
        /// which has three children, adds 3 during the recursive call and then 2 for the root's own
        /// children, for a total of 5.
        /// </summary>
        private void NodeCount(TreeListNode node, ref int nodeCount)
        {
            foreach (TreeListNode childnode in node.Nodes)
            {
                if (childnode.Nodes.Count > 0)
                {
                    NodeCount(childnode, ref nodeCount);
                }
            }
            nodeCount = nodeCount + node.Nodes.Count;
        }

        #endregion DiffRegion

        /// <summary>
        /// Builds m_bomSelectionContext from the grid's focused object. It does so only when that
        /// object has an item revision and compare mode is off; otherwise the previous context is
        /// left untouched. Because the grid is flat, Root is set to null and SelectionIndex to -1,
        /// and the parent comes from the object's own Parent link rather than from a tree node. The
        /// quantity is read through GetQuantity with the data manager.
        /// </summary>
        private void BuildSelectionContextFromGrid()
        {
            ItemUIObject selected = m_itemsGridOptions.GetFocusedObject() as ItemUIObject;
            if (selected != null && selected.ItemRevision != null && CompareMode == false)
            {
                // An ItemUIObject that is neither kind stops the build with an exception, thrown
                // out to the selection-changed handler that called this method.
                if (!selected.IsBOMComponent && !selected.IsItemRevision)
                {
                    throw new Exception("ItemUIObject does not contain either ItemRevision or BomComponent");
                }

                m_bomSelectionContext = new BomSelectionContext();
                m_bomSelectionContext.SelectedItemUIObj = selected;

                if (selected.Parent != null)
                {
                    m_bomSelectionContext.SelectionParent = selected.Parent;
                }
                m_bomSelectionContext.Root = null;
                m_bomSelectionContext.SelectionIndex = -1;

                m_bomSelectionContext.SelectedItemQty = selected.GetQuantity(m_itemDataMgr);
            }
        }

        /// <summary>
        /// Recomputes the selection context on every grid selection change and tells listeners. The
        /// context is cleared in compare mode, for a non-editable version in edit mode, and
        /// whenever the grid does not have exactly one selected row, so multi-selection commands
        /// see no single context. BomSelection receives the single context, possibly null, and
        /// BomSelectionChanged receives the whole BomSelectionSet; both are raised after the
        /// context is settled.
        /// </summary>
        private void m_itemsGridOptions_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            int[] selIndex = m_ItemRevBomGridView.GetSelectedRows();
            if (CompareMode == true || ((!m_isEditableVersion && m_mode == ComponentMode.EDIT_MODE) || selIndex == null || selIndex.Length != 1))
                m_bomSelectionContext = null;
            else
                BuildSelectionContextFromGrid();

            if (BomSelection != null)
            {
                BomSelection(this, new BomSelectionEventArgs(m_bomSelectionContext));
            }

            if (BomSelectionChanged != null)
            {
                BomSelectionChanged(this, new BomSelectionChangedEventArgs(BomSelectionSet));
            }
        }

        private void m_itemsGridOptions_CellValueChanged(BomGridDriver sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            ItemUIObject item = m_itemsGridOptions.GetRowExplorerObject(e.RowHandle) as ItemUIObject;

            string componentId = e.Column.FieldName;
        }

        /// <summary>
        /// Records whether the press landed on a group column or the group panel; MouseUp then
        /// ignores the release, so dragging a column to group by it does not also open a row menu
        /// or toggle a row.
        /// </summary>
        private void m_itemsGridOptions_MouseDown(object sender, MouseEventArgs e)
        {
            Point p = new Point(e.X, e.Y);
            GridHitInfo hitInfo = m_ItemRevBomGridView.CalcHitInfo(p);
            m_ignoreMouseUp = hitInfo.InGroupColumn || hitInfo.InGroupPanel;
        }

        private void m_itemsGridOptions_MouseUp(object sender, MouseEventArgs e)
        {
            if (m_ignoreMouseUp)
            {
                return;
            }

            Point p = new Point(e.X, e.Y);
            GridHitInfo hitInfo = null;

            hitInfo = m_ItemRevBomGridView.CalcHitInfo(p);

            // to render the add to co for item
            if (Mode == ComponentMode.ADD_FROM_CO_MODE && e.Button == MouseButtons.Left && hitInfo.Column != null && hitInfo.Column.FieldName.Equals("EntityIcon"))
            {
                // In add-from-change-order mode a left click on the EntityIcon column flips the
                // focused row's AddToCO between Add and Remove; rows in any other AddToCO state
                // are left as they are. ReplaceObject with the same object followed by Apply makes
                // the driver redraw the row so the new icon shows.
                ItemUIObject currItemUIObjf = m_itemsGridOptions.GetRowExplorerObject(m_ItemRevBomGridView.FocusedRowHandle) as ItemUIObject;

                if (currItemUIObjf != null)
                {
                    if (currItemUIObjf.ItemRevision.ItemRevision.AddToCO == ItemRevision.AddToCOTypes.Add)
                    {
                        currItemUIObjf.ItemRevision.ItemRevision.AddToCO = ItemRevision.AddToCOTypes.Remove;
                    }
                    else if (currItemUIObjf.ItemRevision.ItemRevision.AddToCO == ItemRevision.AddToCOTypes.Remove)
                    {
                        currItemUIObjf.ItemRevision.ItemRevision.AddToCO = ItemRevision.AddToCOTypes.Add;
                    }

                    m_itemsGridOptions.ReplaceObject(currItemUIObjf, currItemUIObjf, false);
                    m_itemsGridOptions.Apply();
                }
            }

            else
                if (e.Button == MouseButtons.Right)
                {
                    p = m_ItemRevBomGridControl.PointToScreen(p);

                    // A right click on a column header or the group panel outside compare mode is
                    // left to the grid's own column menu: the grid gets focus, the command state
                    // is refreshed and the column is remembered in m_currGridColumn. In compare
                    // mode such a click falls through to the row check below.
                    if (hitInfo.InColumn || hitInfo.HitTest == GridHitTest.GroupPanel)
                    {
                        if (!CompareMode)
                        {
                            m_ItemRevBomGridControl.Focus();
                            UpdateState();
                            m_currGridColumn = hitInfo.Column;
                            return; // don't handle context menu for columns
                        }
                    }
                    if (hitInfo.InRow)
                    {
                        // Menu choice: with no context-menu provider and reference designators
                        // shown, the go-to-folder menu used by the BOM assignment form; with a
                        // provider and a selection context, m_bomContextMenu but only when the
                        // provider is an EditCreateForm; otherwise m_bomContextMenu unless in
                        // add-from-change-order mode. If nothing was picked in that mode, the
                        // change-order grid menu is used instead.
                        ExplorerContextMenu menu = null;

                        // Handling the go to folder from the BOM Assignment form in Admin module
                        if (m_contextMenuProvider == null && ShowRefDesignators)
                        {
                            menu = CommandManager.CreateContextMenu(this, ExplorerApp.Application.CommandConfiguration, "Item.GoToFolderContextMenu");
                        }
                        else if (m_contextMenuProvider != null && m_bomSelectionContext != null)
                        {
                            if (m_contextMenuProvider is EditCreateForm)
                            {
                                menu = CommandManager.CreateContextMenu(this, ExplorerApp.Application.CommandConfiguration, m_bomContextMenu);
                            }
                        }
                        else
                            if (Mode != ComponentMode.ADD_FROM_CO_MODE)
                        {
                            menu = CommandManager.CreateContextMenu(this, ExplorerApp.Application.CommandConfiguration, m_bomContextMenu);
                        }

                        if (menu == null && Mode == ComponentMode.ADD_FROM_CO_MODE)
                        {
                            menu = CommandManager.CreateContextMenu(this, ExplorerApp.Application.CommandConfiguration, "ItemForCO.AddRelatedItemGridViewMenu");
                        }

                        // After the popup is shown the CloseUp handler is attached, so closing the
                        // menu clears the focus and selection overrides the menu commands used.
                        if (menu != null)
                        {
                            menu.ShowPopup(Cursor.Position);
                            menu.CloseUp += new EventHandler(GridViewMenu_CloseUp);
                            menu.Dispose();
                        }
                    }
                }
        }

        /// <summary>
        /// Undoes the overrides the menu commands worked on: Int32.MinValue is written as the
        /// focus-row override to clear it and the selection override is set back to null, so later
        /// commands see the grid's real focus and selection.
        /// </summary>
        private void GridViewMenu_CloseUp(object sender, EventArgs e)
        {
            //these steps are for showing the context menu commands on whole treelist/grid view instead of column gridview
            m_itemsGridOptions.OverrideFocusRowHandle = Int32.MinValue;
            if (m_itemsGridOptions.SelectionSet != null)
            {
                m_itemsGridOptions.SelectionSet.OverrideSelection = null;
            }
        }

        private void m_itemsGridOptions_PopulateComplete(object sender, EventArgs e)
        {
            // In compare mode, after a SETCOMPARETO change, the differing rows are renumbered now
            // that the grid holds the new rows.
            if (CompareMode && m_dataChangeType == DataChangedEventArgs.DataChangedType.SETCOMPARETO)
            {
                RebuildDiffHandleList();
            }

            // m_prevSelection, saved by OnDataChange before it reactivates the view, wins once and
            // is then cleared; without it the currently focused object is selected again.
            IExplorerObject topLeftObject = null;
            if (m_prevSelection != null)
            {
                topLeftObject = m_prevSelection;
                m_prevSelection = null;
            }
            else
            {
                topLeftObject = m_itemsGridOptions.GetFocusedObject();
            }

            // don't try to select a bad guy
            if (topLeftObject != null)
            {
                // Callback handles refreshing the
                // associated property grid when SelectionChanged
                // gets called.  Simply call SetSelection.
                m_itemsGridOptions.SetSelection(topLeftObject, null);
            }

            // The navigator is set up with the grid's difference count, and -1 as the current
            // difference, when m_bomUIMgr_DataChangedListener has set m_isBomNavigationSetUp,
            // which it does for SETITEMREV and SETCOMPARETO changes.
            if (BomNavigationSetup != null && m_isBomNavigationSetUp == true)
            {
                BomNavigationSetup(this, new BomNavigationSetupArgs(m_bomUIMgr.DiffRowList.Count, -1));
            }
        }

        /// <summary>
        /// Copies the tree driver's customizer state onto the grid driver, the reverse of
        /// UpdateStateFromGrid.
        /// </summary>
        private void UpdateStateFromTree()
        {
            this.m_itemsGridOptions.Customizer.State = this.m_itemsTreeListOptions.Customizer.State;
        }

        /// <summary>
        /// Rebuilds the whole tree from BomUIMgr.GetTreeData. Only root nodes are added here, each
        /// with an unnamed header child that IsPlaceholderHeader recognises, so BeforeExpand loads
        /// children lazily. The FocusedNodeChanged handler is detached for the rebuild so clearing
        /// and re-adding nodes does not overwrite m_focusedNodePath, and the top visible index is
        /// saved and restored so the scroll position survives. The lookup tables are replaced with
        /// new instances and m_expandedTreeNodesByKey is cleared, so every node's placeholder can
        /// be expanded again.
        /// </summary>
        private void PopulateTree()
        {
            m_ItemRevBomTreeList.FocusedNodeChanged -= new FocusedNodeChangedEventHandler(m_ItemRevBomTreeList_FocusedNodeChanged);
            int topVisibleNodeIndex = m_ItemRevBomTreeList.TopVisibleNodeIndex;
            m_itemsTreeListOptions.ClearObjects();
            m_treeNodeLookupTable = new Dictionary<long, List<TreeListNode>>();
            m_pathToNode = new Dictionary<string, TreeListNode>();
            m_cookieKeyToItemUIObjLookupTable = new Dictionary<long, ItemUIObject>();
            m_expandedTreeNodesByKey.Clear();

            List<ItemUIObject> rootUIObjList = m_bomUIMgr.GetTreeData();
            m_dataModelTree =
                ExplorerApp.Application.ExplorerTypeManager[typeof(ItemUIObject)] as ItemBomObjectType;

            // The type's Context is set to PersistentKeyTree before its PropertyProvider is handed
            // to the tree driver by SetContext.
            m_dataModelTree.Context = PersistentKeyTree;

            m_itemsTreeListOptions.SetContext(m_dataModelTree.PropertyProvider, null, true);
            long firstRootCookie = -1;
            // Diff cookies are collected from scratch for this population; BuildNextLevelTree
            // appends to this list on the worker thread as levels load.
            m_treeDiffKeysList.Clear();
            foreach (ItemUIObject rootUIObject in rootUIObjList)
            {
                // The cookie returned by AddObject identifies the node from here on: it keys
                // m_cookieKeyToItemUIObjLookupTable, the expand queue and GetTreeNodeFromKey.
                long cookie = m_itemsTreeListOptions.AddObject(rootUIObject, -1, rootUIObject.GetImageInfo(m_itemDataMgr));
                m_itemsTreeListOptions.AddHeader(cookie, string.Empty, FrameworkImages.GetImageInfo(FrameworkImages.ImageIds16.redo));
                m_cookieKeyToItemUIObjLookupTable.Add(cookie, rootUIObject);
                if (firstRootCookie == -1)
                {
                    firstRootCookie = cookie;
                }
                // No child level exists yet, so both cloaked-row flags are cleared and the warning
                // is evaluated against an empty tree; BuildNextLevelTree raises the flags and the
                // expand completion evaluates the warning again.
                m_hasCloakedOffRows = false;
                m_hasCloakedOnRows = false;
                showCloakedWarningBasedOnRowFilter();
            }

            if (m_itemsTreeListOptions != null)
            {
                m_itemsTreeListOptions.Apply();
            }

            // Turns the diff cookies gathered so far into nodes; WorkerThread_ExpandNodesCompleted
            // later appends the ones found by each expansion, starting from this list's count, so
            // the key list and node list stay aligned by position.
            m_treeDiffNodesList = new List<TreeListNode>();
            for (int i = 0; i < m_treeDiffKeysList.Count; i++)
            {
                m_treeDiffNodesList.Add(m_itemsTreeListOptions.GetTreeNodeFromKey(m_treeDiffKeysList[i]));
            }

            // In edit or new mode outside compare the direct children's order is saved, for the
            // reorder check made when rows are deleted.
            if (ComponentModeExtensionMethods.IsEditOrNewMode(Mode) && !CompareMode)
            {
                SaveChildIIDsOrder();
            }

            // Expand the first root node
            if (firstRootCookie != -1)
            {
                TreeListNode firstNode = m_itemsTreeListOptions.GetTreeNodeFromKey(firstRootCookie);
                // ExpandNodeWhenTreeReady is async void and returns at its first await, so the
                // rest of this method, including reattaching the focus handler, runs before the
                // first root is expanded.
                ExpandNodeWhenTreeReady(firstNode);
            }
            m_ItemRevBomTreeList.TopVisibleNodeIndex = topVisibleNodeIndex;
            m_ItemRevBomTreeList.FocusedNodeChanged += new FocusedNodeChangedEventHandler(m_ItemRevBomTreeList_FocusedNodeChanged);
        }

        /// <summary>
        /// Empties the tree and grid and disables the revision drop-down, date picker, structure
        /// combo and on/off filter; Activate enables those four again. The grid is cleared only
        /// when its data source is a DataTable.
        /// </summary>
        public void ClearContents()
        {
            m_itemsTreeListOptions.ClearObjects();
            m_expandedTreeNodesByKey.Clear();
            DataTable dt = m_ItemRevBomGridControl.DataSource as DataTable;
            if (dt != null)
            {
                ClearGrid();
            }
            m_itemRevisionSelectionDropDownControl.Enabled = false;
            m_datePicker.Enabled = false;
            m_structureComboBox.Enabled = false;
            m_onOffRowFilterComboBox.Enabled = false;
        }

        /// <summary>
        /// Expands rootNode once the driver has finished populating, which raises BeforeExpand and
        /// the lazy load of its children. ConfigureAwait(true) resumes on the UI thread that owns
        /// the tree, and the IsDisposed check covers a control closed while waiting. A null node
        /// does nothing.
        /// </summary>
        private async void ExpandNodeWhenTreeReady(TreeListNode rootNode)
        {
            if (rootNode == null)
            {
                return;
            }
            await WaitUntilTreePopulated().ConfigureAwait(true);
            if(!IsDisposed)
            {
                rootNode.Expanded = true;
            }            
        }

        /// <summary>
        /// Waits on a thread-pool thread while the tree driver reports IsPopulating, for at most
        /// 1000 milliseconds; after the timeout the task completes anyway, so the caller goes on
        /// even if population is still running.
        /// </summary>
        private Task WaitUntilTreePopulated()
        {
            return Task.Run(() =>
                            {
                                if (m_itemsTreeListOptions.IsPopulating)
                                {
                                    System.Threading.SpinWait.SpinUntil(() => { return !m_itemsTreeListOptions.IsPopulating; }, 1000);
                                }
                            });
        }

        /// <summary>
        /// Adds currItem's children under the node with the given cookie. It runs on the
        /// BackgroundWorker started by InvokeNodeExpanding and checks CancellationPending before
        /// the level and before each child. Cloaked children are not added; they only raise
        /// m_hasCloakedOnRows or m_hasCloakedOffRows. When expandAll or compare mode is set the
        /// method recurses, so the whole subtree is built in one pass; otherwise each child that
        /// has children gets an unnamed header placeholder so it can be expanded later. New
        /// cookie-to-object pairs go into the caller's temporary dictionary, not the shared table.
        /// </summary>
        private void BuildNextLevelTree(long cookie, ItemUIObject currItem, List<long> treeDiffKeysList, bool expandAll, Dictionary<long, ItemUIObject> cookieKeyToItemUIObjLookupTable)
        {
            if (currItem == null)
            {
                return;
            }

            if (m_workerThread.CancellationPending)
            {
                return;
            }
            List<ItemUIObject> childList = currItem.GetChildren();
            // find children as get first level children has been called instead of from some where else
            if (!expandAll)
            {
                // For a lazy expand, an empty child list although the BOM row says there are
                // children means this level has not been fetched; BomUIMgr.CreateChildrenTree
                // fetches the first level only, hiding revision-controlled rows, and its links are
                // merged into Links with Union, which drops duplicates. With expandAll, ExpandAll
                // has already built the subtree before the tree expands.
                if (childList == null || !childList.Any())
                {
                    if (currItem.BomRow.CldHasCldren)
                    {
                        List<ItemIterationDependency> currentLinks = null;
                        BOMViewEditOptions currentEditOption = BOMViewEditOptions.GetFirstLevel | BOMViewEditOptions.GetHideRevControlledRows;
                        m_bomUIMgr.CreateChildrenTree(m_itemDataMgr, Mode, currItem, CurrentlySelectedBOMDate, CurrentlySelectedBOMType, currentEditOption, out currentLinks);
                        if (m_bomUIMgr.Links != null)
                        {
                            this.Links = m_bomUIMgr.Links.Union(currentLinks ?? Enumerable.Empty<ItemIterationDependency>()).ToList();
                        }
                        childList = currItem.GetChildren();
                    }
                }
            }
            // A leaf, or a node whose fetch returned nothing, adds no nodes.
            if (childList == null || !childList.Any())
            {
                return;
            }
            foreach (ItemUIObject child in childList)
            {
                if (m_workerThread.CancellationPending)
                {
                    // On cancellation the temporary dictionary is emptied, so
                    // WorkerThread_ExpandNodes merges no cookies from this run; the caller's loop
                    // and each recursion level see the same pending flag and return too.
                    cookieKeyToItemUIObjLookupTable.Clear();
                    return;
                }

                //Item is item rev type and item rev is cloaked
                if (child.IsItemRevision && child.ItemRevision.ItemRevision.IsCloaked)
                {
                    // A cloaked item revision is counted as an on or off row by its inclusion in
                    // the BOM, while a cloaked BOM component below is counted as off regardless.
                    if (child.GetIsIncludedInBOM(m_itemDataMgr))
                    {
                        m_hasCloakedOnRows = true;
                    }
                    else
                    {
                        m_hasCloakedOffRows = true;
                    }
                }
                //Item is a BOM component and component is cloaked
                else if (!child.IsItemRevision && child.BOMComponent.BOMComponent.IsCloaked)
                {
                    m_hasCloakedOffRows = true;
                }
                //Show the item in the tree if it is not cloaked
                else
                {
                    // Only non-cloaked children get a node; the cookie and child are recorded for
                    // WorkerThread_ExpandNodes to merge into m_cookieKeyToItemUIObjLookupTable.
                    long childCookie = m_itemsTreeListOptions.AddObject(child, cookie, child.GetImageInfo(m_itemDataMgr));
                    cookieKeyToItemUIObjLookupTable[childCookie] = child;
                    if (!expandAll && child.BomRow.CldHasCldren && !CompareMode)
                    {
                        m_itemsTreeListOptions.AddHeader(childCookie, string.Empty, FrameworkImages.GetImageInfo(FrameworkImages.ImageIds16.redo));
                    }
                    // In compare mode each differing child's cookie is recorded for the navigator.
                    // The cookie is appended when the list is no longer than the child's DiffIndex
                    // or when that slot holds -1. Example: with two cookies stored, a child with
                    // DiffIndex 3 is appended as the third entry, while a child with DiffIndex 1
                    // is appended only if slot 1 holds -1.
                    if (CompareMode && child.DiffIndex >= 0)
                    {
                    if (treeDiffKeysList.Count <= child.DiffIndex || treeDiffKeysList[child.DiffIndex] == -1)
                        treeDiffKeysList.Add(childCookie);
                    }

                    // Recursion builds the next level right away, passing the same temporary
                    // dictionary and diff list down.
                    if (expandAll || CompareMode)
                    {
                    BuildNextLevelTree(childCookie, child, treeDiffKeysList, expandAll, cookieKeyToItemUIObjLookupTable);
                    }
                }
            }
        }

        /// <summary>
        /// Puts the tree back in the state the user had after a repopulation. Nodes are new objects
        /// after each rebuild, so state is kept as paths of colon-joined master keys from
        /// getNodePath. The path tables are rebuilt first, then every path in m_expandedNodePaths
        /// that still resolves is expanded, which for a placeholder node starts a lazy load, and
        /// finally the node at m_focusedNodePath, if it still exists, becomes the focused node with
        /// the selection cleared.
        /// </summary>
        private void RestoreTreeNodesSettings()
        {
            //Add to the Node Path Registry the newly created nodes
            SaveAllBomRowsToLookupTables();

            // Expand nodes
            foreach (string expandedPath in m_expandedNodePaths)
            {
                TreeListNode expandedNode;
                if (m_pathToNode.TryGetValue(expandedPath, out expandedNode) && !expandedNode.Expanded)
                {
                    expandedNode.Expanded = true;
                }
            }

            // Focus node
            TreeListNode focusedNode;
            if (!string.IsNullOrEmpty(m_focusedNodePath)
                && m_pathToNode.TryGetValue(m_focusedNodePath, out focusedNode))
            {
                m_ItemRevBomTreeList.ClearSelection();
                m_ItemRevBomTreeList.SetFocusedNode(focusedNode);
            }
        }

        /// <summary>
        /// Rebuilds m_treeNodeLookupTable and fills m_pathToNode from every cookie in
        /// m_cookieKeyToItemUIObjLookupTable, so both cover the roots and every node loaded so far.
        /// The master-key table is cleared first; m_pathToNode is only overwritten entry by entry
        /// here, while CustomizerApplied clears it before calling this.
        /// </summary>
        private void SaveAllBomRowsToLookupTables()
        {
            if (m_cookieKeyToItemUIObjLookupTable != null)
            {
                ClearLookupTables();
                foreach (KeyValuePair<long, ItemUIObject> pair in m_cookieKeyToItemUIObjLookupTable)
                {
                    long cookie = pair.Key;
                    ItemUIObject item = pair.Value;
                    // MasterKey is cast to long for the master-key table; the same value forms the
                    // path segments built by getNodePath.
                    long masterkey = (long)item.MasterKey;
                    TreeListNode rootTreeListNode = m_itemsTreeListOptions.GetTreeNodeFromKey(cookie);
                    string path = getNodePath(rootTreeListNode);
                    AddNodeToLookupTables(rootTreeListNode, masterkey, path);
                }
            }
        }

        /// <summary>
        /// Registers a node under its path and its master key. A path maps to one node and a
        /// repeated path overwrites it; a master key maps to a list, because one item can appear at
        /// several places in a BOM. Example: master key 42 used under two parents ends with a
        /// two-node list, and a quantity change on 42 then updates both cells.
        /// </summary>
        private void AddNodeToLookupTables(TreeListNode node, long masterKey, string nodePath)
        {
            m_pathToNode[nodePath] = node;
            if (m_treeNodeLookupTable.ContainsKey(masterKey))
            {
                List<TreeListNode> nodes = m_treeNodeLookupTable[masterKey];
                nodes.Add(node);
            }
            else
            {
                List<TreeListNode> nodes = new List<TreeListNode>();
                nodes.Add(node);
                m_treeNodeLookupTable.Add(masterKey, nodes);
            }
        }

        /// <summary>
        /// Only the master-key table is emptied; m_pathToNode is left for its callers to clear or
        /// overwrite.
        /// </summary>
        private void ClearLookupTables()
        {
            m_treeNodeLookupTable.Clear();
        }

        private bool IsValidQty(string qtyString)
        {
            if (string.IsNullOrEmpty(qtyString))
            {
                return false;
            }
            double qty = -1;
            try
            {
                qty = Convert.ToDouble(qtyString);
            }
            catch
            {
                return false;
            }
            if (qty < 0)
            {
                return false;
            }
            return true;
        }

        #region DiffRegion

        /// <summary>
        /// Focuses the tree difference the navigator asks for. The index arrives 1-based and
        /// m_treeDiffIndex holds it 0-based, used as a position in m_treeDiffNodesList, which
        /// RebuildDiffNodesList and the expand completion keep in navigation order. The driver's
        /// DiffIndex is then set from the node's own DiffIndex and BomNavigationMessage carries the
        /// node's diff state. Index 0 gives -1, which clears the highlight and only refreshes.
        /// </summary>
        private void SetTreeDiffIndex(int index)
        {
            m_treeDiffIndex = index - 1;
            m_itemsTreeListOptions.DiffIndex = m_treeDiffIndex;

            if (m_treeDiffIndex >= 0)
            {
                TreeListNode curNode = m_treeDiffNodesList[m_treeDiffIndex];
                if (curNode != null)
                {
                    m_itemsTreeListOptions.SetFocus(curNode);
                    ItemUIObject diffitem = curNode.Tag as ItemUIObject;
                    m_itemsTreeListOptions.DiffIndex = diffitem.DiffIndex;
                    if (diffitem != null && BomNavigationMessage != null)
                    {
                        ItemUIObject.ItemUIDiffStates diffState = diffitem.DiffState;
                        BomNavigationMessage(this, new BomNavigationMessageArgs(diffState));
                    }
                }
            }
            m_ItemRevBomTreeList.Refresh();
        }

        #endregion DiffRegion

        /// <summary>
        /// Builds m_bomSelectionContext from the tree. The node is the right-clicked
        /// m_overrideTreeListNode when set, otherwise the first selected node. Unlike the grid
        /// version it records the tree position: the parent node's object, the root node's object
        /// and the node's index among its siblings, with 0 for a root. Nothing is built when no
        /// node is found or its tag is not an ItemUIObject.
        /// </summary>
        private void BuildSelectionContextFromTree()
        {
            TreeListNode selectedNode = null;

            if (m_overrideTreeListNode == null)
            {
                TreeListMultiSelection multiSelect = m_ItemRevBomTreeList.Selection;
                selectedNode = multiSelect[0];
            }
            else
            {
                selectedNode = m_overrideTreeListNode;
            }

            if (selectedNode == null)
            {
                return;
            }

            ItemUIObject selectedItem = selectedNode.Tag as ItemUIObject;
            if (selectedItem == null)
            {
                return;
            }

            ItemRevision itemRev = selectedItem.ItemRevision != null ? selectedItem.ItemRevision.ItemRevision : null;

            TreeListNode parentNode = selectedNode.ParentNode;
            TreeListNode root = selectedNode.RootNode;
            int index = 0;
            if (parentNode != null)
            {
                TreeListNodes childrens = parentNode.Nodes;
                index = childrens.IndexOf(selectedNode);
            }

            // A tagged object that is neither an item revision nor a BOM component stops with an
            // exception before the context is replaced.
            if (!selectedItem.IsItemRevision && !selectedItem.IsBOMComponent)
            {
                throw new Exception("ItemUIObject does not contain either ItemRevision or BomComponent");
            }

            m_bomSelectionContext = new BomSelectionContext();
            m_bomSelectionContext.SelectedItemUIObj = selectedItem;
            m_bomSelectionContext.SelectionParent = parentNode != null ? (ItemUIObject)parentNode.Tag : null;
            m_bomSelectionContext.Root = root != null ? (ItemUIObject)root.Tag : null;
            m_bomSelectionContext.SelectionIndex = index;

            // The quantity is turned into its string form and then parsed with Double.Parse in the
            // current culture; a quantity of 2 goes through as "2" and comes back as 2.0.
            object qty = selectedItem.GetQuantity(m_itemDataMgr).ToString();
            if (qty == null)
            {
                return;
            }
            if (qty.GetType() == Type.GetType("System.Double"))
            {
                m_bomSelectionContext.SelectedItemQty = (double)qty;
            }
            else
            {
                m_bomSelectionContext.SelectedItemQty = Double.Parse(qty.ToString());
            }
        }

        /// <summary>
        /// Handles clicks that must act before the tree's own selection logic. In
        /// add-from-change-order mode a left click on a node image flips its AddToCO between Add
        /// and Remove and clears the selection. In edit or new mode a plain left click on a header
        /// or cell while several nodes are selected clears the selection, unless Ctrl alone is held
        /// or the click is on the ItemIncluded_BomRow cell; keeping the selection for that cell
        /// lets MouseUp apply the on/off toggle to every selected row.
        /// </summary>
        private void m_ItemRevBomTreeList_MouseDown(object sender, MouseEventArgs e)
        {
            Point p = new Point(e.X, e.Y);
            TreeListHitInfo hitInfo = null;

            hitInfo = m_ItemRevBomTreeList.CalcHitInfo(p);

            //add to co columsn button change
            if (Mode == ComponentMode.ADD_FROM_CO_MODE)
            {
                // Handle when user clicks the image to toggle the AddToCO checkbox column.
                if (e.Button == MouseButtons.Left && hitInfo.HitInfoType == HitInfoType.Image)
                {
                    TreeListNode ClickedNode = hitInfo.Node;

                    if (ClickedNode != null)
                    {
                        ItemUIObject currItemUIObjf = ClickedNode.Tag as ItemUIObject;

                        if (currItemUIObjf != null)
                        {
                            if (currItemUIObjf.ItemRevision.ItemRevision.AddToCO == ItemRevision.AddToCOTypes.Add)
                            {
                                currItemUIObjf.ItemRevision.ItemRevision.AddToCO = ItemRevision.AddToCOTypes.Remove;
                            }
                            else if (currItemUIObjf.ItemRevision.ItemRevision.AddToCO == ItemRevision.AddToCOTypes.Remove)
                            {
                                currItemUIObjf.ItemRevision.ItemRevision.AddToCO = ItemRevision.AddToCOTypes.Add;
                            }

                            m_ItemRevBomTreeList.Selection.Clear();
                        }
                    }
                }
            }
            //no need to clear the selection for other column apart active check box.
            else if (ComponentModeExtensionMethods.IsEditOrNewMode(m_mode))
            {
                if (!(hitInfo.HitInfoType == HitInfoType.Cell && hitInfo.Column.FieldName.Equals("ItemIncluded_BomRow")))
                {
                    var treeSelection = m_ItemRevBomTreeList.Selection;
                    if ((treeSelection.Count > 1) && ModifierKeys != Keys.Control && e.Button == MouseButtons.Left)
                    {
                        if (hitInfo.HitInfoType == HitInfoType.Column || hitInfo.HitInfoType == HitInfoType.Cell)
                            m_ItemRevBomTreeList.Selection.Clear();
                    }
                }
            }
        }

        /// <summary>
        /// Same rules as the grid handler: the context is cleared in compare mode, for a
        /// non-editable version in edit mode and unless exactly one node is selected; otherwise it
        /// is rebuilt from the tree before BomSelection and BomSelectionChanged are raised.
        /// </summary>
        private void m_itemsTreeListOptions_SelectionChanged(object sender, EventArgs e)
        {
            var treeSelection = m_ItemRevBomTreeList.Selection;
            if (CompareMode == true || ((!m_isEditableVersion && m_mode == ComponentMode.EDIT_MODE) || treeSelection == null || treeSelection.Count != 1))
                m_bomSelectionContext = null;
            else
                BuildSelectionContextFromTree();

            if (BomSelection != null)
            {
                BomSelection(this, new BomSelectionEventArgs(m_bomSelectionContext));
            }

            if (BomSelectionChanged != null)
            {
                BomSelectionChanged(this, new BomSelectionChangedEventArgs(BomSelectionSet));
            }
        }

        /// <summary>
        /// Turns off the default drag-and-drop cursors while a node is dragged over the tree; no
        /// cursor is set in this handler.
        /// </summary>
        private void ItemRevBomTreeList_GiveFeedback(object sender, GiveFeedbackEventArgs e)
        {
            e.UseDefaultCursors = false;
        }
    }
}

namespace Connectivity.Explorer.Item
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using DevExpress.Data;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraGrid;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Grid;
    using DevExpress.XtraGrid.Views.Grid.ViewInfo;
    using DevExpress.XtraTreeList;
    using DevExpress.XtraTreeList.Nodes;
    using DevExpress.XtraTreeList.Columns;
    using Autodesk.Connectivity.WebServices;
    using CurrencyTypes = Connectivity.Request.Foundation.Currency;
    using Connectivity.Request.Foundation;
    using Connectivity.Explorer.Item;
    using Connectivity.Explorer.Foundation;
    using Connectivity.Request.Common;
    using Connectivity.Common;
    using Connectivity.Common.Windows;
    using Connectivity.Explorer.Framework;
    using ECOService = Connectivity.Services.ChangeOrder;
    using ItemService = Connectivity.Services.Item;
    using BomLink = Connectivity.Services.Item.BOMLinkAndRevisions;
    using Autodesk.DataManagement.Client.Framework.Forms;
    using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
    using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
    using Connectivity.Request.Foundation.Shared;
    using Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties;
    using Connectivity.Request.Foundation.Requests;

    public partial class ItemRevBomControl : UserControl, Connectivity.Explorer.Document.IExportable, IPropertyEditor,
        IExplorerControl, ActiveControlObject, IPasteProvider, ICommandPlugin, ICustomExpandAll
    {
        /// <summary>
        /// Reorders a child within its parent when a node is dropped on another node inside this
        /// tree; drops that are not local do nothing here. The dragged node is read from the drop
        /// data under TreeListNode's full type name. A drop onto the dragged node itself, a dragged
        /// node without an ItemUIObject, and a dragged node whose parent is not an item revision
        /// are ignored.
        /// </summary>
        private void m_ItemRevBomTreeList_DragDrop(object sender, DragEventArgs e)
        {
            Point posInTreeList = m_ItemRevBomTreeList.PointToClient(new Point(e.X, e.Y));
            TreeListHitInfo hitInfo = m_ItemRevBomTreeList.CalcHitInfo(posInTreeList);

            if (m_bomDropHandler.LocalDrop)
            {
                IDataObject dataObj = e.Data;
                TreeListNode sourceNode = (TreeListNode)dataObj.GetData(typeof(TreeListNode).FullName);
                TreeListNode dropNode = hitInfo.Node;

                if (sourceNode.Equals(dropNode))
                    return;  // can't drop on itself

                // if it gets to here then the drag-n-drop is within this treelist and the drop
                // has occured on a folder or directly on a server item
                ItemUIObject draggedUIObject = sourceNode.Tag as ItemUIObject;
                if (draggedUIObject == null)
                    return;  // only allow dragging of team represenations

                ItemUIObject parentUIObject = draggedUIObject.Parent;
                if (parentUIObject == null || !parentUIObject.IsItemRevision)
                    return;

                TreeListColumn sortColumn = m_ItemRevBomTreeList.GetSortColumn(0);

                // Check if we are using the BOM Reader and the Sort Column is ItemBomOrder_BomRow. BOM
                // view reordering is only allowed a) in the normal BOM mode; and b) when the sort column
                // for the TreeList is the item order (ItemBomOrder_BomRow).  The set BOM Order function is
                // setup to operate only on the order prop def and a sort is required on the treelist to
                // restore the order to the tree so it aligns with the grid.
                if (sortColumn == null || sortColumn.FieldName != "ItemBomOrder_BomRow")
                {
                    Library.ShowError(String.Format(Resource.SortColumnRequiredToPerformReorderError,
                        ItemService.ItemPropertyDefinitionIdentifiers.PROP_ITEM_BOMORDER_NAME), null);
                    return;
                }

                bool unreservedParent = false;

                // Ok, we don't want to reserve something that is already reserved or has already failed
                // reservation
                if (m_itemDataMgr.ItemFailedReserve(parentUIObject.ItemRevision.ItemRevision.EntityMasterId))
                {
                    // this parent node can not be edited and has been reverted back to before any changes
                    // were made.  Users have been informed of this, return
                    return;
                }

                // An unreserved parent is reserved as a whole before the order changes;
                // ReserveItemUIObj's result is kept in unreservedParent and passed on to
                // SetBOMOrder. A reservation error is reported through
                // ItemRestrictionUtility.HandleException and the drop is abandoned.
                if (!m_itemDataMgr.IsReserved(parentUIObject.ItemRevision.ItemRevision))
                {
                    // Need to reserve this row. Reserve the entire parent node, not just specific
                    // child node.
                    try
                    {
                        unreservedParent = m_bomUIMgr.ReserveItemUIObj(parentUIObject, false, true);
                    }
                    catch (Exception ex)
                    {
                        ItemRestrictionUtility.HandleException(ex, 14);
                        return;
                    }
                }

                parentUIObject.HasUnsavedChildOrder = true;   // use for optimization of save order

                // GetNodeIndex gives each node's position among its siblings as displayed. With a
                // descending sort the positions are mirrored so they count in ascending BOM order:
                // with 5 children, dropping on the top displayed node, index 0, gives 5 - 0 - 1 =
                // 4, and SetBOMOrder receives 4 + 1 = 5, a 1-based order.
                int sourceIndex = TreeList.GetNodeIndex(sourceNode);
                int targetIndex = TreeList.GetNodeIndex(dropNode);
                int childrenCount = sourceNode.ParentNode.Nodes.Count;

                // save info about which part is going up vs. down, and where it is to be dropped
                // based on the sort order of the column, we might have to flip it
                if (sortColumn.SortOrder == SortOrder.Descending)
                {
                    sourceIndex = childrenCount - sourceIndex - 1;
                    targetIndex = childrenCount - targetIndex - 1;
                }

                // Marks the BOM as reordered and no longer in its restored order, the same pair of
                // flags set when a tree column header is clicked and reset by RefreshData.
                m_isReordered = true;
                m_isRestoredOrder = false;

                try
                {
                    // Drag-and-drop passes true as the second argument, while the
                    // ItemBomOrder_BomRow cell edit passes false; errors from SetBOMOrder are
                    // reported and the tree is left as it is.
                    m_bomUIMgr.SetBOMOrder(draggedUIObject, true, targetIndex + 1, unreservedParent);
                }
                catch (Exception ex)
                {
                    ItemRestrictionUtility.HandleException(ex, 14);
                }
            }
        }

        // returns a boolean indicating the result of the conversion and a possible error message
        private bool ConvertValueToProperDataType(CurrencyTypes.PropertyDefinition propDef, object originalPropVal,
            ref object value, out string errorMessage)
        {
            // Converts value to the CLR type matching propDef.DataType and reports a message on
            // failure; the return value is true exactly when no message was set. DBNull and null
            // pass through as null. Strings become strings; Boolean and Date values are parsed
            // from text, with an empty string becoming null; data types not listed are left
            // unchanged. Parsing uses the current culture.
            errorMessage = String.Empty;

            if (value == DBNull.Value)
                value = null;

            if (value != null)
            {
                string strVal = value.ToString();
                switch (propDef.DataType)   // validate data types
                {
                    case CurrencyTypes.PropertyDefinition.EDataType.kBDT_String:
                        if (!(value is string))
                            value = strVal;
                        break;

                    case CurrencyTypes.PropertyDefinition.EDataType.kBDT_Boolean:
                        if (!(value is bool))
                        {
                            try
                            {
                                if (string.IsNullOrEmpty(strVal))
                                    value = null;
                                else
                                    value = bool.Parse(strVal);
                            }
                            catch
                            {
                                errorMessage = String.Format(Resource.InvalidBoolean);
                            }
                        }
                        break;

                    case CurrencyTypes.PropertyDefinition.EDataType.kBDT_Date:
                        if (!(value is DateTime))
                        {
                            try
                            {
                                if (string.IsNullOrEmpty(strVal))
                                    value = null;
                                else
                                    value = DateTime.Parse(strVal);
                            }
                            catch
                            {
                                errorMessage = String.Format(Resource.InvalidDate);
                            }
                        }
                        break;

                    // Number properties keep the original value's kind: when the stored value is
                    // an int the new one is parsed as int, otherwise as double. Examples with an
                    // int original: "7" gives 7, "7.5" fails with the invalid-number message and
                    // "99999999999" fails with the range message. With a double or null original,
                    // "7.5" gives 7.5. A double value is kept as it is only when the original is
                    // not an int; with an int original it is reparsed from its text, so 7.0
                    // written as "7" becomes 7.
                    case CurrencyTypes.PropertyDefinition.EDataType.kBDT_Number:
                        // check the original value, since sometimes the new value will already
                        // be a double, even though the datatype is an int (i.e. ITEM_REF_QTY)
                        if ((originalPropVal is int) && !(value is int))
                        {
                            try
                            {
                                if (string.IsNullOrEmpty(strVal))
                                    value = null;
                                else
                                    value = int.Parse(strVal);
                            }
                            catch (OverflowException)
                            {
                                errorMessage = String.Format(Resource.InvalidNumberRange, int.MinValue, int.MaxValue);
                            }
                            catch
                            {
                                errorMessage = String.Format(Resource.InvalidNumber);
                            }
                        }
                        else if (!(value is double))
                        {
                            try
                            {
                                if (string.IsNullOrEmpty(strVal))
                                    value = null;
                                else
                                    value = double.Parse(strVal);
                            }
                            catch (OverflowException)
                            {
                                errorMessage = String.Format(
                                    Resource.InvalidNumberRange, double.MinValue, double.MaxValue);
                            }
                            catch
                            {
                                errorMessage = String.Format(Resource.InvalidNumber);
                            }
                        }
                        break;
                }
            }

            return string.IsNullOrEmpty(errorMessage);
        }

        // just tests to see if this new value will cause a constraint violation, if the test passes,
        // it just sets propVal to to unmodified value.  There are other checks to make sure the value
        // is of the right datatype, that's a different test
        private bool TestForConstraintViolation(CurrencyTypes.PropertyDefinition propDef,
            ItemUIObject itemUIObj, ref object propVal, out string errorMessage)
        {
            // Runs the TestForConstraintViolation request for propVal against the item's category
            // through RequestRuntimeManager's executor and reads its result. BOM row properties
            // and objects that are not item revisions are not tested and pass. An EnumeratedValue
            // is unwrapped before the test. When the test passes and returns a ChangedValue, that
            // value replaces propVal or the EnumeratedValue's inner value, so the caller uses the
            // adjusted value. A failing test returns false with the restriction message; a missing
            // category or property definition returns false with an empty message.
            errorMessage = String.Empty;

            if ( (PropertyUtils.IsBOMRowPropDef(propDef)) || (!itemUIObj.IsItemRevision) )
                return (true);   // can't test BOM rows for constraint violations

            EntityCategory itemCat =
                    Connectivity.Explorer.Foundation.FoundationRequestWrapper.GetCategoryFromId(itemUIObj.ItemRevision.ItemRevision.CategoryId);

            bool canEdit = false;

            if (propDef != null && itemCat != null)
            {
                object value = propVal;

                if (propVal is CurrencyTypes.PropertyDefinition.EnumeratedValue)
                    value = (propVal as CurrencyTypes.PropertyDefinition.EnumeratedValue).Value;

                Connectivity.Request.Foundation.Requests.TestForConstraintViolation testForViolation =
                        new Connectivity.Request.Foundation.Requests.TestForConstraintViolation(propDef, itemCat, value, true);
                RequestRuntimeManager.Instance.RequestExecutor.Execute(testForViolation);
                if (testForViolation.Result.Result)
                {
                    // now handle the changed value,  EnumeratedValue
                    if (testForViolation.Result.ChangedValue != null)
                    {
                        if (propVal is CurrencyTypes.PropertyDefinition.EnumeratedValue)
                            (propVal as CurrencyTypes.PropertyDefinition.EnumeratedValue).Value =
                                testForViolation.Result.ChangedValue;
                        else
                            propVal = testForViolation.Result.ChangedValue;
                    }

                    canEdit = true;
                }
                else
                {
                    errorMessage = testForViolation.Result.RestrictionMessage;

                    canEdit = false;
                }
            }

            return canEdit;
        }

        /// <summary>
        /// Wired to the tree's CellValueChanging, so any cell edit marks the control dirty as soon
        /// as the value starts changing, before CellValueChanged validates it.
        /// </summary>
        void m_propertiesGridView_CellValueChanging(object sender, CellValueChangedEventArgs e)
        {
            m_blnDirty = true;
        }

        /// <summary>
        /// Commits a finished tree cell edit. m_bTreeCellChanging guards against re-entry, because
        /// the row.SetValue calls below raise CellValueChanged again; the finally block clears it
        /// on every exit, including the early returns. Four branches follow: general item or BOM
        /// row properties, quantity, position number and BOM order.
        /// </summary>
        private void m_itemsTreeListOptions_CellValueChanged(BomTreeDriver sender, DevExpress.XtraTreeList.CellValueChangedEventArgs e)
        {
            try
            {
                if (m_bTreeCellChanging == true)
                    return;

                m_bTreeCellChanging = true;

                TreeListNode row = (TreeListNode) e.Node;
                string prop = e.Column.FieldName;
                object value = row.GetValue(prop);

                ItemUIObject itemUIObj = row.Tag as ItemUIObject;

                if (itemUIObj == null)
                    return;

                // General property branch. The property definition comes from the column's field
                // name; the entity edited is the item revision for item properties and the BOM row
                // for BOM row properties. The value goes through the constraint test and type
                // conversion, is reverted on failure, and otherwise triggers a reservation, an
                // uncommitted-change record and a SetPropertyValue call.
                if (!prop.Equals("ItemQty_BomRow") && !prop.Equals("ItemBomOrder_BomRow") &&
                    !prop.Equals("PositionNumber_BomRow"))
                {
                    CurrencyTypes.PropertyDefinition propDef =
                            Connectivity.Explorer.Foundation.FoundationRequestWrapper.GetPropertyDefinition(prop);

                    if (propDef == null)
                        return;

                    // ok we found an update value for this
                    CurrencyTypes.IEntity entity;
                    if (!PropertyUtils.IsBOMRowPropDef(propDef))
                        entity = itemUIObj.ItemRevision.ItemRevision;
                    else
                        entity = itemUIObj.BomRow;

                    string errorMessage = null;

                    // Example for the date step below: a date entered with a time of 14:30 is
                    // tested, stored and shown as 00:00 of the same day.
                    object value0 = value;

                    // date values can contain becomes the time portion of the date.  If left
                    // on a BOM, after being set to valid date has no time portion, the the time
                    // portion is added back, we could have a time to invalid dates.  This is
                    // a problem.  To avoid this, just ignore the time portion at this time
                    if (value0 is DateTime)
                        value0 = ((DateTime)value0).Date;

                    // get old property value from the property value set (if not found in
                    // uncommited changes) this needs to be done here since some of the changed orperties
                    // are actually set into the properties in the ComplexName, etc. below,
                    // so we need the old properties
                    CurrencyTypes.PropertyValues oldProps = Connectivity.Explorer.Foundation.FoundationRequestWrapper.GetPropertyValues(
                            new List<CurrencyTypes.IEntity>() { entity },
                            new List<CurrencyTypes.PropertyDefinition>() { propDef });
                    // originalPropVal decides the numeric target type in
                    // ConvertValueToProperDataType and is compared with the new value further down
                    // to decide whether an uncommitted change is recorded.
                    object originalPropVal = oldProps.GetValue(entity, propDef);

                    // Do a check to see if we are being asked to perform an edit we know will fail
                    bool hasChanged = TestForConstraintViolation(propDef, itemUIObj, ref value0, out errorMessage);

                    // if we couldn't succesfully get a new value, and we don't have an
                    // old property value, and the new value is null, then we want to allow this.
                    // (see NIW-1386)
                    if ((hasChanged == false) && (value0 == null) && (originalPropVal == null))
                        hasChanged = true;

                    // before redoing our change, we need to convert the value to the appropriate type
                    if (hasChanged)
                        hasChanged = ConvertValueToProperDataType(propDef, originalPropVal, ref value0, out errorMessage);

                    // now check and change the value back to the original property value and return.
                    // we can't keep this edit because we got an error
                    if (!hasChanged)
                    {
                        // Revert path: the cell gets back the uncommitted value already pending
                        // for this object and property, or the stored original when none is
                        // pending, and the edit stops without any reservation.
                        if (!m_itemDataMgr.TryGetUncommittedPropValueChange(itemUIObj, propDef, out value))
                            value = originalPropVal;

                        row.SetValue(prop, value);

                        return;
                    }

                    // Reservation happens only after the value has passed validation, so a
                    // rejected edit reserves nothing. Further down, a value equal to the original,
                    // or null where the original is null, clears any pending uncommitted change
                    // instead of recording one; editing A to B and back to A therefore leaves
                    // nothing pending.
                    bool unreservedParent = false;

                    // if this is a BOM attribute, we need to reserve the parent so we can edit the child
                    if (PropertyUtils.IsBOMRowPropDef(propDef))
                    {
                        unreservedParent = m_bomUIMgr.ReserveParentUIObj(ref itemUIObj, false);
                        // BOMRow could have changed
                    }
                    else  // otherwise we need to reserve the item/file
                        unreservedParent = m_bomUIMgr.ReserveItemUIObj(itemUIObj, false, true);

                    if (unreservedParent)
                    {
                        // our item is now checked in, get our new item master, from that we will get the
                        // new revision, properties, and item
                        if (!PropertyUtils.IsBOMRowPropDef(propDef))
                            entity = itemUIObj.ItemRevision.ItemRevision;
                        else
                            entity = itemUIObj.BomRow;
                    }

                    // always store this value so we can later check it
                    // If this value changed the old value (validate above) and the old value were both null, we don't want
                    // to store this value.
                    if ((value0 == null && originalPropVal == null) ||
                        (value0 != null && originalPropVal != null && value0.Equals(originalPropVal)))
                        m_itemDataMgr.ClearUncommittedPropValueChange(itemUIObj, propDef);
                    else
                    {
                        // this ok for if unreservedParent = true or false.
                        m_itemDataMgr.AddUncommittedPropValueChange(itemUIObj, propDef, value0);
                    }

                    // always store the new value if it is the root revision
                    // this needs to be done so we can display the correct value in the properties
                    // grid.  Since we don't allow edits on roots, we use the itemDataMgr cache
                    // and can then get the old value back and display it
                    if (itemUIObj.Parent == null)
                        m_itemDataMgr.ChangedPropValues.SetValue(
                         itemUIObj.ItemRevision.ItemRevision, propDef, value0);

                    // The property value is built for the entity, which may have been re-read
                    // after the reservation, and carries the converted value0.
                    CurrencyTypes.PropertyValue propValue = new CurrencyTypes.PropertyValue(entity, propDef, value0);

                    // before sending this update (which will validate things like filename), add
                    // a change to the itemUIObj, for things like Description on the Item.  This
                    // means that we won't get an extraneous dialog from the service, in the case
                    // of the item version acquisiton dialog.  This should be more of a safety itemUIObj
                    m_bomUIMgr.SetPropertyValue(itemUIObj, propValue, unreservedParent);

                    // don't need to call Repopulate() since async workers will ensure correct update
                    // but need to do this to refresh in-cell.
                    row.SetValue(prop, value0);
                }
                else if (prop.Equals("ItemQty_BomRow"))
                {
                    // Quantity branch. The current quantity is taken in string form and the new
                    // cell text is validated with IsValidQty. An invalid value sets m_bEditError
                    // and puts the previous quantity back; a value whose text differs from the
                    // current one is parsed and sent to BomUIMgr.SetQuantity for this one object,
                    // and the cell gets the parsed double. Example: current "2" and new "2" does
                    // nothing, new "3" calls SetQuantity with 3.0. The comparison is on text, so
                    // "2.0" against "2" counts as a change.
                    string qty = String.Empty;
                    object prevQty = ((ItemUIObject)itemUIObj).GetQuantity(m_itemDataMgr).ToString();
                    if (prevQty != null)
                        qty = prevQty.ToString();

                    // validate value
                    bool bValidVal = IsValidQty((string)value);
                    // force a cell change here since we are outside the cell.
                    if (!bValidVal)
                    {
                        m_bEditError = true;
                        row.SetValue(prop, prevQty);
                    }
                    // Update only changed item qty
                    else if (!value.Equals(qty))
                    {
                        // Call perform remove update function with the new item
                        double newQty = double.Parse(value.ToString());
                        m_bomUIMgr.SetQuantity(new List<ItemUIObject>() { itemUIObj }, newQty);

                        row.SetValue(prop, newQty);
                    }
                }
                else if (prop.Equals("PositionNumber_BomRow"))
                {
                    // Position-number branch: any text that differs from the current position
                    // number's string form goes to BomUIMgr.SetPositionNumber and back into the
                    // cell unchanged; no format check is made on it.
                    string qty = String.Empty;
                    object prevVal = ((ItemUIObject)itemUIObj).GetPositionNumber(m_itemDataMgr);
                    if (prevVal != null)
                        qty = prevVal.ToString();

                    // validate value
                    bool bValidVal = true;
                    // force a cell change here since we are outside the cell.
                    if (!bValidVal)
                    {
                        m_bEditError = true;
                        row.SetValue(prop, prevVal);
                    }
                    // Update only changed item qty
                    else if (!value.Equals(qty))
                    {
                        string newVal = value.ToString();
                        m_bomUIMgr.SetPositionNumber(itemUIObj, newVal);
                        row.SetValue(prop, newVal);
                    }
                }
                else if (prop.Equals("ItemBomOrder_BomRow"))
                {
                    // BOM-order branch. The parent must be an item revision that has not failed an
                    // earlier reservation; an unreserved parent is reserved as a whole, and a
                    // reservation error is reported and ends the edit.
                    ItemUIObject parentUIObject = itemUIObj.Parent;
                    if (parentUIObject == null || !parentUIObject.IsItemRevision)
                        return;

                    bool unreservedParent = false;

                    // Ok, we don't want to reserve something that is already reserved or has already failed
                    // reservation
                    if (m_itemDataMgr.ItemFailedReserve(parentUIObject.ItemRevision.ItemRevision.EntityMasterId))
                    {
                        // this parent node can not be edited and has been reverted back to before any changes
                        // were made.  Users have been informed of this, return
                        return;
                    }

                    if (!m_itemDataMgr.IsReserved(parentUIObject.ItemRevision.ItemRevision))
                    {
                        // Need to reserve this row. Reserve the entire parent node, not just specific
                        // child node.
                        try
                        {
                            unreservedParent = m_bomUIMgr.ReserveItemUIObj(parentUIObject, false, true);
                        }
                        catch (Exception ex)
                        {
                            ItemRestrictionUtility.HandleException(ex, 14);
                            return;
                        }
                    }

                    // Text that does not parse as an int falls back to the current order, so "abc"
                    // sends the unchanged order to SetBOMOrder; this path passes false as the
                    // second argument where drag-and-drop passes true.
                    int currentVal = itemUIObj.GetBomOrder(m_itemDataMgr);
                    int val;
                    try
                    {
                        val = int.Parse((string)value);
                    }
                    catch
                    {
                        val = currentVal;
                    }

                    m_bomUIMgr.SetBOMOrder(itemUIObj, false, val, unreservedParent);
                }

                m_bTreeCellChanging = false;
            }
            finally
            {
                m_bTreeCellChanging = false;
            }

            return;
        }

        /// <summary>
        /// Handles clicks on the tree after the tree has processed them. When the driver shows its
        /// own explorer-object menus nothing is done here. Otherwise the selection context is
        /// rebuilt first, so the menus and commands below see the current node. Right clicks open a
        /// context menu; a left click on a header marks the BOM as reordered, and a left click on
        /// the ItemIncluded_BomRow cell toggles BOM inclusion.
        /// </summary>
        private void m_itemsTreeListOptions_MouseUp(object sender, MouseEventArgs e)
        {
            if (m_itemsTreeListOptions.EnableExplorerObjectMenus)
                return;

            BuildSelectionContextFromTree();

            Point location = new Point(e.X, e.Y);
            TreeListHitInfo hitInfo = m_ItemRevBomTreeList.CalcHitInfo(location);

            if (e.Button == MouseButtons.Right)
            {
                location = m_ItemRevBomTreeList.PointToScreen(location);

                // A right click on a header, behind the headers or on empty space is left to the
                // tree's own menu outside compare mode: the column, if any, is remembered in
                // m_currTreeColumn and the command state is refreshed. In compare mode it falls
                // through to the row test.
                if (hitInfo.HitInfoType == HitInfoType.Column ||
                        hitInfo.HitInfoType == HitInfoType.BehindColumn ||
                        hitInfo.HitInfoType == HitInfoType.Empty)
                {
                    if (!CompareMode)
                    {
                        if (hitInfo.HitInfoType == HitInfoType.Column)
                            m_currTreeColumn = hitInfo.Column;
                        else
                            m_currTreeColumn = null;

                        UpdateState();
                        return;
                    }
                }

                if (hitInfo.HitInfoType == HitInfoType.Row ||
                        hitInfo.HitInfoType == HitInfoType.Cell ||
                        hitInfo.HitInfoType == HitInfoType.RowIndicator)
                {
                    // Check for special cases like editing a quantity, etc.
                    // to update the context menu to reflect the expanded/collapsed state

                    ExplorerContextMenu expContextMenu = null;
                    // Menu choice: a quantity cell of a non-root node in an editable
                    // EditCreateForm in edit or new mode gets the quantity menu; otherwise the
                    // same choice the grid makes between m_bomContextMenu and the change-order
                    // tree menu. TreeContextMenuUtils.UpdateDynamicContext then adjusts the chosen
                    // menu for the clicked node.
                    TreeListColumn column = hitInfo.Column;

                    // test to check for edit within a quantity column
                    if (hitInfo.HitInfoType == HitInfoType.Cell &&
                        m_mode.IsEditOrNewMode() && column.FieldName.Equals("ItemQty_BomRow")
                        && m_contextMenuProvider != null && m_contextMenuProvider is EditCreateForm
                        && m_isEditableVersion && hitInfo.Node.ParentNode != null)
                    {
                        expContextMenu = CommandManager.CreateContextMenu(this,
                                ExplorerApp.Application.CommandConfiguration, "Item.BomQuantityContextMenu");
                    }
                    else if (m_bomSelectionContext != null && m_contextMenuProvider != null)
                    {
                        if (m_contextMenuProvider is EditCreateForm)
                        {
                            //  edit menu is for Copy and Cut Commands
                            expContextMenu = CommandManager.CreateContextMenu(this,
                                    ExplorerApp.Application.CommandConfiguration, m_bomContextMenu);
                        }
                    }
                    else if (this.Mode != ComponentMode.ADD_FROM_CO_MODE)
                    {
                        expContextMenu = CommandManager.CreateContextMenu(this,
                                ExplorerApp.Application.CommandConfiguration, m_bomContextMenu);
                    }

                    if (expContextMenu == null && Mode == ComponentMode.ADD_FROM_CO_MODE)
                        expContextMenu = CommandManager.CreateContextMenu(this,
                               ExplorerApp.Application.CommandConfiguration, "ItemForCO.AddRelatedItemTreeViewMenu");

                    expContextMenu = TreeContextMenuUtils.UpdateDynamicContext(hitInfo.Node, m_ItemRevBomTreeList, expContextMenu);

                    // For an editable version the clicked node is stored as
                    // m_overrideTreeListNode, which BuildSelectionContextFromTree,
                    // GetSelectedTreeListNodes and the delete and order handlers use in place of
                    // the selection while the menu is open; TreeViewMenu_CloseUp clears it again.
                    if (expContextMenu != null)
                    {
                        // store node in an act variable, not a selection set
                        // since load construction just happened, and
                        // dynamic context just updated
                        if (m_isEditableVersion)
                            m_overrideTreeListNode = hitInfo.Node;

                        expContextMenu.ShowPopup(Cursor.Position);
                        expContextMenu.CloseUp += TreeViewMenu_CloseUp;
                        expContextMenu.Dispose();
                    }
                }
            }
            else
            {
                // A left click on a header can change the sort and with it the displayed order, so
                // the BOM is marked reordered and not restored.
                if (hitInfo.HitInfoType == HitInfoType.Column)
                {
                    m_isReordered = true;
                    m_isRestoredOrder = false;
                    return;
                }

                // Clicking the on/off cell of an editable version in edit or new mode, outside
                // compare mode, sets inclusion for the whole SelectionSet to the opposite of the
                // clicked cell's value: a cell showing True turns every selected row off.
                if (!CompareMode && m_isEditableVersion && m_mode.IsEditOrNewMode() &&
                        hitInfo.HitInfoType == HitInfoType.Cell && hitInfo.Column.FieldName == "ItemIncluded_BomRow")
                {
                    bool included = !Convert.ToBoolean(hitInfo.Node.GetValue(hitInfo.Column));

                    try
                    {
                        m_bomUIMgr.SetIncluded((ExplorerSelectionContainer)SelectionSet, included);
                    }
                    catch (ItemUIObjectToMultiSelectionOperationFailuresException ex)
                    {
                        ItemRestrictionUtility.HandleItemUIObjectToMultiSelectionOperationFailuresException(ex,
                                Resource.CommitFailureDialogTitleSingular,
                                Resource.CommitFailureSingleInfoText, Resource.CommitFailureDialogTitlePlural,
                                Resource.CommitFailureMultipleInfoText, Resource.CommitFailureInfo2Text,
                                Resource.CommitFailureListHeaderText);

                        // This loop is to look through the errors and determine if the failure to reserve is actually
                        // a circular reference error.  It is not possible to commit an item if there is a circular
                        // reference, so we will disallow a save until the error is resolved
                        foreach (Exception exValue in ex.ExceptionsDictionary.Values)
                        {
                            if (exValue.Message == Resource.ErrorCircularReferenceDetected)
                            {
                                // It is possible that the exception is not coming from the BOM Control and then save
                                // could still be called.  Check this and disable the save functionality as a part of
                                // handling this error
                                EditCreateForm form = null;
                                // Walks up the parent chain: the step clause first tests the
                                // current control as an EditCreateForm and then moves to its
                                // parent, ending at the first form found or at the top of the
                                // chain. The first circular-reference error found is the one
                                // stored on that form.
                                for (Control c = this; c != null && form == null; form = c as EditCreateForm, c = c.Parent);
                                if (form != null)
                                {
                                    form.SaveDisabledError = exValue;
                                    break;
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        ItemRestrictionUtility.HandleException(ex, 14);
                    }
                }
            }
        }

        /// <summary>
        /// Runs when a tree context menu closes. For an editable version the right-click override
        /// is dropped and the selection context rebuilt from the real selection; the driver's focus
        /// and selection overrides are then cleared for every version.
        /// </summary>
        void TreeViewMenu_CloseUp(object sender, EventArgs e)
        {
            if (m_isEditableVersion)
            {
                m_overrideTreeListNode = null;
                BuildSelectionContextFromTree();
            }

            m_itemsTreeListOptions.OverrideFocusedNode = null;
            if (m_itemsTreeListOptions.SelectionSet != null)
                ((ExplorerSelectionContainer)m_itemsTreeListOptions.SelectionSet).OverrideSelection = null;
        }

        /// <summary>
        /// Reselects an object after the tree is populated: m_prevSelection once if set, otherwise
        /// the driver's focused object, at the node of its first tree key. RestoreTreeNodesSettings
        /// runs afterwards and may move focus to the saved path. The navigator is set up with the
        /// tree difference count when m_isBomNavigationSetUp has been set by a SETITEMREV or
        /// SETCOMPARETO change.
        /// </summary>
        private void m_itemsTreeListOptions_PopulateComplete(object sender, EventArgs e)
        {
            IExplorerObject prevSelectedObj = null;

            if (m_prevSelection != null)
            {
                prevSelectedObj = m_prevSelection;
                m_prevSelection = null;
            }
            else
                prevSelectedObj = m_itemsTreeListOptions.GetFocusedObject() as IExplorerObject;

            // if IExplorerObject is null there is no reason to search for it, also if the SelectionSet member is null then we
            // can not focus on the correct object because it is not set type, thus result in a crash, instead just bypass
            // the focus search test
            if (prevSelectedObj != null)
            {
                var keys = m_itemsTreeListOptions.GetTreeKeysFromExplorerObject(prevSelectedObj);
                if (keys != null && keys.Count > 0)
                {
                    TreeListNode node = m_itemsTreeListOptions.GetTreeNodeFromKey(keys[0]);
                    m_ItemRevBomTreeList.Selection.Clear();
                    m_ItemRevBomTreeList.Selection.Add(node);
                    m_ItemRevBomTreeList.FocusedNode = node;
                }
            }
            RestoreTreeNodesSettings();
            if (BomNavigationSetup != null && m_isBomNavigationSetUp)
                BomNavigationSetup(this, new BomNavigationSetupArgs(m_treeDiffNodesList.Count, -1));
        }

        /// <summary>
        /// Switches the BOM to the revision chosen in the drop-down. GetDataRowInfo resolves the
        /// row into an effective revision, an item revision and whether the tip BOM is shown; if
        /// either revision is missing nothing changes. The selection counts as changed unless the
        /// master id and revision id match the previous choice, and that flag is passed to
        /// Repopulate. The revision's creation date becomes the date of interest and, for a non-tip
        /// revision, also the earliest date the picker accepts. The data manager's override for
        /// OverrideContextName is pointed at the new iteration before repopulating.
        /// </summary>
        private void m_itemRevisionSelectionDropDownControl_SelectionChanged(object sender, EventArgs e)
        {
            PerformanceLoggingUtil.LogPerformanceMessage("ItemRevBomControl_ItemRevisionSelectionDropDownControlSelectionChanged_Start");

            ItemRevisionSelectionDropDownControl.IDataRow dataRow =
                    m_itemRevisionSelectionDropDownControl.GetSelectedDataRow() as
                        ItemRevisionSelectionDropDownControl.IDataRow;

            ItemService.BOMEffectiveRevision bomEffectiveRev;
            ItemService.ItemRevision itemRev;
            bool tipBomDisplayed;
            ItemRevisionSelectionDropDownControl.GetDataRowInfo(dataRow, m_itemDataMgr,
                    out bomEffectiveRev, out itemRev, out tipBomDisplayed);

            if (bomEffectiveRev == null || itemRev == null)
                return;

            bool selectionChanged = true;

            if (this.m_prevSelectedItemRevision != null &&
                    this.m_prevSelectedItemRevision.EntityMasterId == itemRev.EntityMasterId &&
                    this.m_prevSelectedItemRevision.RevisionID == itemRev.RevisionID)
            {
                selectionChanged = false;
            }

            this.m_prevSelectedBomEffRev = bomEffectiveRev;
            this.m_prevSelectedItemRevision = itemRev;
            this.TipBomDisplayed = tipBomDisplayed;

            this.DateOfInterest = itemRev.CreateDate;
            this.CurrentlySelectedBOMDate = itemRev.CreateDate;

            if (!tipBomDisplayed)
                m_datePicker.Properties.MinValue = itemRev.CreateDate;

            // Make sure to ONLY set the BOM Type to Range Inclusive if new view is the tip view
            if (tipBomDisplayed)
                this.CurrentlySelectedBOMType = BomLink.BOMType.Eff_Inclusive_Non;
            else
                this.CurrentlySelectedBOMType = BomLink.BOMType.Eff_Non_Inclusive;

            // Setup data manager messaging for the new overridden item revision
            m_itemDataMgr.SetTargetOverrideItemIterationId(OverrideContextName,
                    itemRev.EntityIterationId);

            this.Repopulate(selectionChanged, true);

            // SelectedRevisionChanged is raised after Repopulate, with the effective revision
            // chosen.
            if (SelectedRevisionChanged != null)
                SelectedRevisionChanged(this, new SelectedRevisionChangedEventArgs(bomEffectiveRev));
        }

        /// <summary>
        /// Switches the active BOM view when the structure combo changes. m_ignoreClearOccurrence
        /// is a one-shot flag: when set, this change skips ClearOccurrences and the flag is
        /// cleared. When a different view is chosen, the old one is reset if it was activated, the
        /// new one becomes m_activeView, and command state and customizer context are updated
        /// before Activate, so the new view is built with the matching layout context.
        /// </summary>
        protected virtual void m_structureComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                ImageComboBoxItem viewItem = m_structureComboBox.SelectedItem as ImageComboBoxItem;
                if (viewItem == null)
                    return;
                if (m_ignoreClearOccurrence)
                {
                    m_ignoreClearOccurrence = false;
                }
                else
                {
                    m_itemDataMgr.ClearOccurrences();
                }
                if (viewItem.Value != null && m_activeView != viewItem.Value)
                {
                    if (m_activeView.IsActivated)
                    {
                        m_activeView.Reset();
                    }

                    m_activeView = viewItem.Value as BaseBomView;
                    UpdateState();
                    UpdateCustomizer();
                    m_activeView.Activate();
                }
            }
            catch (VaultServiceErrorException ex)
            {
                // A service error while activating ends compare mode: the compare revision is
                // cleared on this control and on the parent ItemPreviewTabControl's navigator,
                // which is then hidden. If clearing compare mode fails with another service error,
                // the control is emptied through ClearContents.
                ItemRestrictionUtility.HandleException(ex, 21);
                try
                {
                    SetCompareToItemRev(null, m_compareDate, m_compareType);
                    ItemPreviewTabControl tabCtrl = Parent as ItemPreviewTabControl;
                    if (tabCtrl != null)
                    {
                        tabCtrl.BomDiffNavigator.SetCompareToItemRev(null);
                        tabCtrl.SetBomDiffNavVisibility(false);
                    }
                }
                catch (VaultServiceErrorException) // ignore exception, just avoid a crash
                {
                    this.ClearContents();
                }
            }
            catch (Exception ex)
            {
                ItemRestrictionUtility.HandleException(ex, 14);
            }
        }

        /// <summary>
        /// Makes the combo show m_activeView and activates it if needed, returning true when
        /// Activate ran so the caller can rebuild the customizer. The index is the active view's
        /// position in the combo. If the view is missing, for example the tree while reference
        /// designators are on, the first entry becomes active and is reset so it gets activated.
        /// </summary>
        protected virtual bool SelectActiveView()
        {
            bool rebuildCustomizer = false;
            int index = -1;
            bool found = false;

            if (m_activeView != null)
            {
                foreach (ImageComboBoxItem item in m_structureComboBox.Properties.Items)
                {
                    ++index;
                    if (item.Value == m_activeView)
                    {
                        found = true;
                        break;
                    }
                }
            }

            // When the active view is not in the combo, the first entry is used, and the combo
            // stays on it.
            if (!found && m_structureComboBox.Properties.Items.Count > 0)
            {
                index = 0;
                m_structureComboBox.SelectedIndex = 0;
                m_activeView = m_structureComboBox.Properties.Items[0].Value as BaseBomView;
                m_activeView.Reset();
            }

            // Setting SelectedIndex raises m_structureComboBox_SelectedIndexChanged; because
            // m_activeView already equals the selected item's value, that handler does not switch
            // views again.
            m_structureComboBox.SelectedIndex = index;

            if (!m_activeView.IsActivated)
            {
                m_activeView.Activate();
                rebuildCustomizer = true;
            }

            return rebuildCustomizer;
        }

        /// <summary>
        /// Reapplies the current reference designator setting in order: customizer context, combo
        /// contents, active view, command state, filter enablement. The customizer goes first
        /// because its context name depends on m_showRefDes and the view.
        /// </summary>
        private void m_showRefDesCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            UpdateCustomizer();
            UpdateBomViewCombo();
            SelectActiveView();
            UpdateState();
            SetOnOffRowFilterComboBoxEnable();
        }

        /// <summary>
        /// Set by the views: TreeBomView sets it false and list views take it from the data
        /// manager's RefDesAvailable.
        /// </summary>
        public bool CanShowRefDesignators { get; private set; }
        /// <summary>
        /// Setting only stores the flag and updates the on/off filter combo's enabled state;
        /// EnableRefDesignators also rebuilds the customizer, the combo and the active view.
        /// </summary>
        public bool ShowRefDesignators
        {
            get { return m_showRefDes; }
            set
            {
                m_showRefDes = value;
                SetOnOffRowFilterComboBoxEnable();
            }
        }

        /// <summary>
        /// Turns reference designators on or off and rebuilds everything that depends on them, in
        /// the same order as the checkbox handler; returns SelectActiveView's result, true when a
        /// view had to be activated.
        /// </summary>
        public bool EnableRefDesignators(bool bShow)
        {
            bool rebuildCustomizer = false;
            m_showRefDes = bShow;
            UpdateCustomizer();
            UpdateBomViewCombo();
            rebuildCustomizer = SelectActiveView();
            UpdateState();
            SetOnOffRowFilterComboBoxEnable();

            return rebuildCustomizer;
        }

        /// <summary>
        /// Derives the customizer context name from the tree style's context name. The tree suffix
        /// BOM_TREE and any ShowRefDes or PartsOnly markers are removed, then markers for the
        /// current view are added and BOM_TREE or BOM_GREED is appended. PartsOnlyListBomView is
        /// also a ListBomView, so with reference designators on it gets both markers: base,
        /// PartsOnly, ShowRefDes, BOM_GREED. Returns null when either style is missing.
        /// </summary>
        private string ViewModeToContext()
        {
            if (m_bomGridViewStyle == null || m_bomTreeViewStyle == null)
                return null;

            string newContext = m_bomTreeViewStyle.ContextName.Replace(BOM_TREE, String.Empty);
            newContext = newContext.Replace("ShowRefDes", String.Empty);
            newContext = newContext.Replace("PartsOnly", String.Empty);

            if (m_activeView is PartsOnlyListBomView)
                newContext += "PartsOnly";
            if (m_activeView is ListBomView && m_showRefDes)
                newContext += "ShowRefDes";
            newContext += (m_activeView is TreeBomView) ? BOM_TREE : BOM_GREED;

            return newContext;
        }

        /// <summary>
        /// Points both drivers at the layout context for the active view. With both styles present
        /// the grid context is the derived name with Tree replaced by Grid and the tree context is
        /// the grid's with Grid replaced by Tree, so the two differ only in that word. Without
        /// styles one of two fixed pairs is used, parts-only or full.
        /// </summary>
        private void UpdateCustomizer()
        {
            if (m_bomGridViewStyle != null && m_bomTreeViewStyle != null)
            {
                m_itemsGridOptions.Customizer.Context = ViewModeToContext().Replace(
                        "Tree", "Grid");
                m_itemsTreeListOptions.Customizer.Context = m_itemsGridOptions.Customizer.Context.Replace(
                        "Grid", "Tree");
            }
            else
            {
                if ((m_activeView is PartsOnlyListBomView))
                {
                    // Parts Only BOM
                    m_itemsGridOptions.Customizer.Context = MECHANICAL_PARTSONLY_BOM_GRID_SERVICE_NAME;
                    m_itemsTreeListOptions.Customizer.Context = MECHANICAL_PARTSONLY_BOM_TREE_SERVICE_NAME;
                }
                else
                {
                    // Full Mechanical BOM
                    m_itemsGridOptions.Customizer.Context = MECHANICAL_BOM_GRID_SERVICE_NAME;
                    m_itemsTreeListOptions.Customizer.Context = MECHANICAL_BOM_TREE_SERVICE_NAME;
                }
            }
        }

        /// <summary>
        /// Raises ViewSelection with the given arguments when a handler is attached.
        /// </summary>
        protected virtual void OnViewSelect(ViewSelectionEventArgs e)
        {
            if (ViewSelection != null)
                ViewSelection(this, e);
        }


        /// <summary>
        /// Records the iteration IDs of the item-revision children directly under the node at
        /// visible index 0, in displayed order, replacing the previous record. The DELETEITEM
        /// handler checks deleted rows against this list to decide whether removing them changes
        /// the order. BOM components are not recorded.
        /// </summary>
        private void SaveChildIIDsOrder()
        {
            if (m_ItemRevBomTreeList != null)
            {
                m_savedChildIIDsOrder.Clear();   // clear last one
                TreeListNode rootNode = m_ItemRevBomTreeList.GetNodeByVisibleIndex(0);
                if (rootNode == null)
                    return;
                TreeListNodes childRows = rootNode.Nodes;
                if (childRows == null)
                    return;
                foreach (TreeListNode child in childRows)
                {
                    ItemUIObject uiobj = child.Tag as ItemUIObject;
                    if (uiobj != null && uiobj.IsItemRevision)
                    {
                        m_savedChildIIDsOrder.Add(uiobj.ItemRevision.ItemRevision.IterationID);
                    }
                }
            }
        }
    }
}

namespace Connectivity.Explorer.Item
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Windows.Forms;
    using DevExpress.XtraTreeList;
    using DevExpress.XtraTreeList.Nodes;
    using Connectivity.Explorer.Document;
    using Connectivity.Explorer.Framework;
    using Connectivity.Request.Foundation.Currency;
    using Connectivity.Services.Item;

    public partial class ItemRevBomControl : UserControl, IExportable, IPropertyEditor, IExplorerControl, ActiveControlObject, IPasteProvider, ICommandPlugin, ICustomExpandAll
    {
        /// <summary>
        /// Applies BomUIMgr data changes to the tree or grid. SETITEMREV and SETCOMPARETO
        /// repopulate the active view; the other change types patch cells in place through
        /// m_treeNodeLookupTable, which maps a master key to all its nodes, and most of them mark
        /// the control dirty. m_isBomNavigationSetUp is set true for the two repopulating types and
        /// false for the rest, so the PopulateComplete handlers set up the navigator only after
        /// those. The change type is stored at the end for the grid's PopulateComplete, except when
        /// a branch returns early.
        /// </summary>
        private void m_bomUIMgr_DataChangedListener(object sender, DataChangedEventArgs e)
        {
            m_isBomNavigationSetUp = false;
            try
            {
                if (e.ChangeType == DataChangedEventArgs.DataChangedType.SETITEMREV
                    || e.ChangeType == DataChangedEventArgs.DataChangedType.SETCOMPARETO)
                {
                    m_isBomNavigationSetUp = true;
                    // BOM changes, need to render whole tree list
                    if (e.ReplacementItems != null && e.ReplacementItems.Any() && !string.IsNullOrEmpty(m_focusedNodePath))
                    {
                        // Modify m_focusedNodePath base on ReplacementItems
                        var nodeCheck = m_pathToNode[m_focusedNodePath];
                        ItemUIObject itemCheck = nodeCheck.Tag as ItemUIObject;
                        m_focusedNodePath = itemCheck.MasterKey + m_focusedNodePath.Remove(0, m_focusedNodePath.IndexOf(":"));
                    }
                    // Difference positions from the previous data no longer apply, so both views
                    // drop their current difference.
                    m_treeDiffIndex = -1;
                    m_gridDiffIndex = -1;
                    m_itemsTreeListOptions.DiffIndex = m_treeDiffIndex;
                    m_itemsGridOptions.DiffIndex = m_gridDiffIndex;
                    // If previous tree node process is still in progress, issue worker thread cancel request.
                    if (m_activeView is TreeBomView && m_workerThread != null)
                    {
                        m_workerThread.CancelAsync();
                    }
                    m_activeView.Populate();
                }
                else if (e.ChangeType == DataChangedEventArgs.DataChangedType.CHANGEQTY)
                {
                    // Quantity change: every node sharing a changed item's master key shows the
                    // new quantity as a string, because the same item can sit at several places in
                    // the tree.
                    List<ItemUIObject> modifiedItems = e.AddedItems;
                    if (modifiedItems == null || modifiedItems.Count == 0)
                    {
                        return;
                    }
                    List<TreeListNode> nodes = null;
                    foreach (ItemUIObject modItem in modifiedItems)
                    {
                        // Find matching Master id
                        if (m_treeNodeLookupTable.TryGetValue(modItem.MasterKey, out nodes))
                        {
                            foreach (TreeListNode treeNode in nodes)
                            {
                                // Modify the data in all matching nodes
                                ItemUIObject currItem = treeNode.Tag as ItemUIObject;
                                if (currItem != null)
                                {
                                    // and update the item qty value
                                    object tempQty = currItem.GetQuantity(m_itemDataMgr).ToString();
                                    treeNode.SetValue("ItemQty_BomRow", tempQty);
                                }
                            }
                        }
                    }
                    this.m_blnDirty = true;
                }
                else if (e.ChangeType == DataChangedEventArgs.DataChangedType.CHANGEPOSITIONNUMBER)
                {
                    // Position-number change: same lookup as quantity, with drawing suspended
                    // around each item's node updates and resumed in finally.
                    List<ItemUIObject> modifiedItems = e.AddedItems;
                    if (modifiedItems == null || modifiedItems.Count == 0)
                    {
                        return;
                    }
                    List<TreeListNode> nodes = null;
                    foreach (ItemUIObject modItem in modifiedItems)
                    {
                        if (m_treeNodeLookupTable.TryGetValue(modItem.MasterKey, out nodes))
                        {
                            try
                            {
                                m_itemsTreeListOptions.SuspendDraw();
                                // Modify the data in all matching nodes
                                foreach (TreeListNode treeNode in nodes)
                                {
                                    ItemUIObject currItem = treeNode.Tag as ItemUIObject;
                                    if (currItem != null)
                                    {
                                        // and update the PN value
                                        object tempPN = currItem.GetPositionNumber(m_itemDataMgr);
                                        treeNode.SetValue("PositionNumber_BomRow", tempPN);
                                    }
                                }
                            }
                            finally
                            {
                                m_itemsTreeListOptions.ResumeDraw();
                            }
                        }
                    }
                    this.m_blnDirty = true;
                }
                else if (e.ChangeType == DataChangedEventArgs.DataChangedType.CHANGEPROPERTYVALUE)
                {
                    // Property change: one PropertyValue is written to the column named by its
                    // definition's SystemName on all nodes of each modified master key.
                    // allreadyModifiedIds keeps a master key from being processed twice when
                    // several modified objects share it.
                    List<ItemUIObject> modifiedItems = e.ModifiedItems;
                    PropertyValue m_sourcePropertyValue = e.PropertyValue;
                    if (modifiedItems == null || modifiedItems.Count == 0 || m_sourcePropertyValue == null)
                    {
                        return;
                    }

                    try
                    {
                        m_itemsTreeListOptions.SuspendDraw();

                        List<TreeListNode> nodes = null;
                        List<long> allreadyModifiedIds = new List<long>();
                        foreach (ItemUIObject modItem in modifiedItems)
                        {
                            if (!allreadyModifiedIds.Contains(modItem.MasterKey))
                            {
                                if (m_treeNodeLookupTable.TryGetValue(modItem.MasterKey, out nodes))
                                {
                                    // Modify the data in all matching nodes
                                    foreach (TreeListNode treeNode in nodes)
                                    {
                                        ItemUIObject currItem = treeNode.Tag as ItemUIObject;
                                        if (currItem != null)
                                        {
                                            treeNode.SetValue(m_sourcePropertyValue.PropertyDefinition.SystemName, m_sourcePropertyValue.Value);
                                        }
                                    }
                                }
                                allreadyModifiedIds.Add(modItem.MasterKey);
                            }
                        }
                    }
                    finally
                    {
                        m_itemsTreeListOptions.ResumeDraw();
                    }
                    this.m_blnDirty = true;
                }
                else if (e.ChangeType == DataChangedEventArgs.DataChangedType.CHANGEBOMORDER)
                {
                    // BOM-order change: the parent comes from the right-clicked override node or
                    // else the first selected node. The children's keys are read in the parent's
                    // current node order; then, for each node of the parent's master key, which
                    // covers the parent shown elsewhere, the matching children get their pending
                    // uncommitted order or, without one, their original order.
                    TreeListNode tempNode = m_overrideTreeListNode == null ? m_ItemRevBomTreeList.Selection[0] : m_overrideTreeListNode;
                    TreeListNode parentNode = tempNode.ParentNode;
                    ItemUIObject parentUIObject = parentNode.Tag as ItemUIObject;
                    if (parentUIObject != null)
                    {
                        List<string> modifiedCurrencyKeyOrder = new List<string>();
                        foreach (TreeListNode node in parentNode.Nodes)
                        {
                            ItemUIObject modChildItem = node.Tag as ItemUIObject;
                            modifiedCurrencyKeyOrder.Add(modChildItem.Key);
                        }

                        List<TreeListNode> nodes = null;
                        if (m_treeNodeLookupTable.TryGetValue(parentUIObject.MasterKey, out nodes))
                        {
                            // Modify the data in all matching nodes
                            try
                            {
                                m_itemsTreeListOptions.SuspendDraw();
                                foreach (TreeListNode treeNode in nodes)
                                {
                                    Dictionary<string, TreeListNode> allParentChildNodes = new Dictionary<string, TreeListNode>();
                                    foreach (TreeListNode childNode in treeNode.Nodes)
                                    {
                                        ItemUIObject currChildItem = childNode.Tag as ItemUIObject;
                                        allParentChildNodes.Add(currChildItem.Key, childNode);
                                    }

                                    foreach (string item in modifiedCurrencyKeyOrder)
                                    {
                                        TreeListNode cNode = allParentChildNodes[item];

                                        ItemUIObject currChildItem = cNode.Tag as ItemUIObject;
                                        if (currChildItem != null && currChildItem.Parent != null)
                                        {
                                            int newOrder;
                                            // Check to see if this item is currently in the uncommitted orders container
                                            if (m_itemDataMgr.TryGetUncommittedOrderChange(currChildItem, out newOrder))
                                            {
                                                cNode.SetValue("ItemBomOrder_BomRow", newOrder.ToString());
                                            }
                                            else
                                            {
                                                cNode.SetValue("ItemBomOrder_BomRow", currChildItem.OriginalBOMOrder.ToString());
                                            }
                                        }
                                    }
                                }
                            }
                            finally
                            {
                                m_itemsTreeListOptions.ResumeDraw();
                            }
                        }
                    }
                    this.m_blnDirty = true;
                }
                else if (e.ChangeType == DataChangedEventArgs.DataChangedType.RESETBOMORDER)
                {
                    // Order reset: pending order changes are discarded and every node's order cell
                    // is set from GetBomOrder called without a data manager. This branch does not
                    // mark the control dirty.
                    try
                    {
                        m_itemsTreeListOptions.SuspendDraw();
                        // Remove all uncommitted order changes
                        m_itemDataMgr.ClearUncommittedOrderChanges();
                        this.TreeList.NodesIterator.DoOperation(delegate(TreeListNode node)
                        {
                            ItemUIObject currChildItem = node.Tag as ItemUIObject;
                            if (currChildItem != null)
                            {
                                node.SetValue("ItemBomOrder_BomRow", currChildItem.GetBomOrder(null).ToString());
                            }
                        });
                    }
                    finally
                    {
                        m_itemsTreeListOptions.ResumeDraw();
                    }
                }
                else if (e.ChangeType == DataChangedEventArgs.DataChangedType.CHANGEITEMNUM)
                {
                    // Item number change: only the selected rows are updated, tree nodes when the
                    // tree is active and grid rows otherwise, with the number read from each row's
                    // item revision.
                    if (m_activeView is TreeBomView)
                    {
                        TreeListMultiSelection multiSelAdd = m_ItemRevBomTreeList.Selection;
                        foreach (TreeListNode node in multiSelAdd)
                        {
                            node.SetValue("Number", (node.Tag as ItemUIObject).ItemRevision.ItemRevision.ItemNumber);
                        }
                    }
                    else
                    {
                        int[] indexes = m_ItemRevBomGridView.GetSelectedRows();
                        for (int i = 0; i < indexes.Length; i++)
                        {
                            DataRow changeRow = m_ItemRevBomGridView.GetDataRow(indexes[i]);
                            if (changeRow != null)
                            {
                                string rowType = changeRow.ItemArray[1] as string;
                                ItemUIObject rowItemObject = m_itemsGridOptions.GetRowExplorerObject(indexes[i]) as ItemUIObject;
                                if ((rowItemObject != null))
                                {
                                    m_ItemRevBomGridView.SetRowCellValue(indexes[i], m_ItemRevBomGridView.Columns["Number"], rowItemObject.ItemRevision.ItemRevision.ItemNumber);
                                }
                            }
                        }
                    }
                }
                else if (e.ChangeType == DataChangedEventArgs.DataChangedType.DELETEITEM)
                {
                    // Delete: the rows to remove are the right-clicked override node when it is
                    // outside the selection, otherwise the whole tree selection.
                    List<IExplorerObject> selection = new List<IExplorerObject>();

                    if (m_overrideTreeListNode != null && !m_ItemRevBomTreeList.Selection.Contains(m_overrideTreeListNode))
                    {
                        selection.Add(m_overrideTreeListNode.Tag as IExplorerObject);
                    }
                    else
                    {
                        foreach (TreeListNode eachNode in m_ItemRevBomTreeList.Selection)
                        {
                            selection.Add(eachNode.Tag as IExplorerObject);
                        }
                    }

                    // A deleted child that was in the saved child order and whose original BOM
                    // order differs from the number of saved children was not last, so removing it
                    // shifts later positions and the BOM is marked reordered. Example: with 4
                    // saved children, deleting the one with original order 4 leaves the flags
                    // alone, while deleting the one with order 2 sets them.
                    foreach (IExplorerObject eachSelection in selection)
                    {
                        ItemUIObject childComp = eachSelection as ItemUIObject;
                        if (m_savedChildIIDsOrder.Contains(childComp.ItemRevision.ItemRevision.IterationID)
                            && m_savedChildIIDsOrder.Count != childComp.OriginalBOMOrder)
                        {
                            m_isReordered = true;
                            m_isRestoredOrder = false;
                            break;
                        }
                    }

                    // Every node whose BOM link master id matches a deleted row is collected, so
                    // the link is removed wherever it appears in the tree; the walk over all nodes
                    // ends before the first deletion.
                    List<ItemUIObject> rowsToRemove = new List<ItemUIObject>();
                    this.TreeList.NodesIterator.DoOperation(delegate(TreeListNode node)
                    {
                        ItemUIObject curNode = node.Tag as ItemUIObject;

                        foreach (IExplorerObject eachSelection in selection)
                        {
                            ItemUIObject childComp = eachSelection as ItemUIObject;
                            if (childComp != null && curNode != null)
                            {
                                // Find all unique bom link ids from the items in the selection.
                                // Save those nodes in order to remove them from the tree at the end.
                                if (curNode.ItemBOMLinkMasterId == childComp.ItemBOMLinkMasterId)
                                {
                                    rowsToRemove.Add(curNode);
                                }
                            }
                        }
                    });

                    // Exceptions from DeleteObject are caught and ignored; the saved child order
                    // is taken again afterwards from the tree as it now stands.
                    try
                    {
                        rowsToRemove.ForEach(delegate(ItemUIObject r)
                        {
                            m_itemsTreeListOptions.DeleteObject(r);
                        });
                        m_blnDirty = true;
                    }
                    catch (Exception)
                    {
                        // If this results in invalid operation exception which can happen in certain cases of modifying bom order,
                        // Do Nothing.
                    }
                    SaveChildIIDsOrder();
                }
                else if (e.ChangeType == DataChangedEventArgs.DataChangedType.ADDITEM)
                {
                    // Add: the first modified item is the parent that received the new rows. Among
                    // the nodes of each added item, the first whose parent's BOM link id equals
                    // that target's is focused, picking the copy just added under the right parent
                    // when the item appears in several places.
                    ItemUIObject targetItem = e.ModifiedItems.First();
                    TreeListNode newNode = null;
                    foreach (ItemUIObject addItem in e.AddedItems)
                    {
                        List<long> treeKeys = m_itemsTreeListOptions.GetTreeKeysFromExplorerObject(addItem);
                        foreach (long treeKey in treeKeys)
                        {
                            TreeListNode currNode = m_itemsTreeListOptions.GetTreeNodeFromKey(treeKey);
                            if (currNode.ParentNode != null)
                            {
                                ItemUIObject childSearch = currNode.ParentNode.Tag as ItemUIObject;
                                if (targetItem.ItemBOMLinkId == childSearch.ItemBOMLinkId)
                                {
                                    newNode = currNode;
                                    break;
                                }
                            }
                        }
                        if (newNode != null)
                        {
                            break;
                        }
                    }
                    if (newNode != null)
                    {
                        m_ItemRevBomTreeList.FocusedNode = newNode;
                    }
                    m_blnDirty = true;
                }
                else if (e.ChangeType == DataChangedEventArgs.DataChangedType.CHANGEINCLUDED)
                {
                    // Inclusion change: all nodes of each changed item get the new on/off text,
                    // then FilterNodes reapplies the on/off filter so rows that no longer match
                    // are hidden.
                    foreach (ItemUIObject item in e.AddedItems)
                    {
                        List<long> treeKeys = m_itemsTreeListOptions.GetTreeKeysFromExplorerObject(item);
                        foreach (long treeKey in treeKeys)
                        {
                            TreeListNode currNode = m_itemsTreeListOptions.GetTreeNodeFromKey(treeKey);
                            currNode.SetValue("ItemIncluded_BomRow", item.GetIsIncludedInBOM(m_itemDataMgr).ToString());
                        }
                    }
                    m_ItemRevBomTreeList.FilterNodes();
                    m_blnDirty = true;
                }
                else if (e.ChangeType == DataChangedEventArgs.DataChangedType.ASSIGNCOMPTOITEM)
                {
                    // Assignment changes only mark the control dirty; no node is touched here.
                    m_blnDirty = true;
                }
                else if (e.ChangeType == DataChangedEventArgs.DataChangedType.REASSIGNITEM)
                {
                    m_blnDirty = true;
                }

                m_dataChangeType = e.ChangeType;
            }
            finally
            {
                // The finish message is logged even when a branch returns early or throws.
                PerformanceLoggingUtil.LogPerformanceMessage("ItemRevBomControl_DataChangedListener(" + e.ChangeType.ToString() + ")_Finished");
            }
        }

        /// <summary>
        /// Handles refreshing the control for the new iteration of an underlyingobject being promoted.
        /// </summary>
        /// <param name="ir">The iteration of the underlying object that was
        /// promoted.</param>
        public void RefreshData(ItemRevision ir)
        {
            // Only when a BomUIMgr already exists: it is replaced by a new one built from the
            // current data manager, model type and mode, the data-change listener is attached to
            // the new one, and the data manager's override for OverrideContextName is removed and
            // re-established before repopulating. The reorder and dirty flags are reset in any
            // case.
            if (m_bomUIMgr != null)
            {
                m_bomUIMgr = new BomUIMgr(m_itemDataMgr, m_dataModelTree, m_mode);
                m_bomUIMgr.Parent = this;
                m_bomUIMgr.DataChangedListener += new DataChangedEventHandler(m_bomUIMgr_DataChangedListener);

                // Remove read connection
                m_itemDataMgr.RemoveTargetOverrideItemIterationId(OverrideContextName);

                // Force connect again.
                m_itemDataMgr.GetCorrectTargetItemRevision(OverrideContextName, true);

                Repopulate(true);
            }

            m_isReordered = false;
            m_isRestoredOrder = true;
            m_blnDirty = false;
        }

        /// <summary>
        /// Unregisters from the active control manager and detaches the customizer events and node
        /// filter callback that point at this control's methods, then lets the base class dispose
        /// its child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            ExplorerApp.Application.ActiveControlManager.RemoveControl(this);

            if (m_itemsTreeListOptions != null)
            {
                if (m_itemsTreeListOptions.Customizer is BomTreeCustomizer m_BomTreeCustomizer)
                {
                    m_BomTreeCustomizer.PreCustomizerApplied -= customizer_PreCustomizerApplied;
                    m_BomTreeCustomizer.CustomizerApplied -= customizer_CustomizerApplied;
                    m_BomTreeCustomizer.ShouldFilterNodeHandler = null;
                }
            }
            base.Dispose(disposing);
        }
    }
}

namespace Connectivity.Explorer.Item
{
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
    using Connectivity.Services.Item;
    using Connectivity.Common.Utils;
    using Connectivity.Services.ChangeOrder;
    using DevExpress.XtraTreeList.Nodes;
    using DevExpress.XtraTreeList;
    using DevExpress.XtraTreeList.Columns;
    using DevExpress.XtraGrid;
    using DevExpress.XtraGrid.Views.Grid.ViewInfo;
    using DevExpress.XtraTreeList.ViewInfo;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Grid;
    using Connectivity.Explorer.Document.Objects;
    using Connectivity.Application.VaultBase;

    public partial class ItemRevBomControl : UserControl, IExportable, IPropertyEditor, IExplorerControl, ActiveControlObject, IPasteProvider , ICommandPlugin, ICustomExpandAll
    {
        #region Private Members

        #region Variables 

        /// <summary>
        /// Builds the child controls and their layout. The header row is a table with the revision
        /// drop-down, date picker, structure combo and on/off filter in columns 0 to 3; below it
        /// sit the status panel, the grid and the tree, added tree first and header panel last,
        /// which sets their z-order. Layout is suspended and each DevExpress component wrapped in
        /// BeginInit and EndInit while its properties are set. The control's Name is
        /// ITEM_REV_BOM_CONTROL_CATEGORY, the same constant used as the preference category for the
        /// on/off filter.
        /// </summary>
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
        /// <summary>
        /// Finishes setup at load time and does nothing in design mode. The tree starts visible and
        /// the grid hidden. One new tooltip controller serves both, so the difference and edit
        /// tooltips from GetActiveObjectInfo apply to each. Editing, drag, filter, expand and
        /// layout handlers are attached here, and the status images are appended to m_ImageList,
        /// the tree's select image list, so their order fixes their indexes. Initialize runs last,
        /// after the handlers are in place.
        /// </summary>
        private void ItemRevBomControl_Load(object sender, EventArgs e)
        {
            if (DesignMode)
                return;
            ExplorerApp.Application.ActiveControlManager.AddControl(this);
            m_ItemRevBomGridControl.Visible = false;
            m_ItemRevBomTreeList.Visible = true;
            // Explicitly create New ToolTipController so that it is unaffected if the
            // DevEx properties are altered elsewhere in the shared DevEx super-class code.
            m_customBomToolTipController = new DevExpress.Utils.ToolTipController();
            this.m_ItemRevBomGridControl.ToolTipController = m_customBomToolTipController;
            this.m_ItemRevBomTreeList.ToolTipController = m_customBomToolTipController;
            // The tooltip stays up 5000 ms and appears or reappears after 100 ms.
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

        /// <summary>
        /// Shows or hides the search popup for the find panel. Nothing happens before the popup
        /// exists. A hidden tree or a closed find panel hides it. With the panel open, the check
        /// runs only after BeforeExpand has set m_canShowPopup: the popup is shown while some node
        /// still has only its placeholder child, and the flag is then cleared so later layout
        /// passes leave the popup alone until the next expand.
        /// </summary>
        private void m_ItemRevBomTreeList_Layout(object sender, LayoutEventArgs e)
        {
            if (m_popupMsgControlSearch == null)
                return;

            DevExpress.XtraTreeList.TreeList treeList = sender as DevExpress.XtraTreeList.TreeList;
            if (treeList == null)
                return;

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
                    m_canShowPopup = false;
                }
            }
            else
            {
                HidePopupMsgControlSearch();
            }
        }

        /// <summary>
        /// Depth-first search that stops at the first node whose single child is a placeholder
        /// header; parents therefore ends with at most one entry and is used only as a yes-or-no
        /// answer.
        /// </summary>
        private void IdentifyParentsOfDummyNodesRecursively(TreeListNodes nodes, List<DevExpress.XtraTreeList.Nodes.TreeListNode> parents)
        {
            if (parents.Any())
                return;

            foreach (TreeListNode node in nodes)
            {
                if (node.Nodes.Count == 0)
                    continue;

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
        /// <summary>
        /// Loads a node's children on its first expansion. A node unknown to the driver, key -1, is
        /// left to the tree. A node not yet expanded whose only child is the placeholder has that
        /// placeholder removed and its key queued; InvokeNodeExpanding is posted with BeginInvoke
        /// so the worker starts after this event, and expansions raised in the same pass, such as
        /// ExpandAll cascading down, join one batch. While the driver is still populating the
        /// expansion is refused and the user can expand again later.
        /// </summary>
        private void m_ItemRevBomTreeList_BeforeExpand(object sender, BeforeExpandEventArgs e)
        {
            if (this.IsDisposed)
                return;

            long nodeKey = m_itemsTreeListOptions.GetTreeKeyFromNode(e.Node);
            if (nodeKey == -1L)
            {
                return;
            }
            else if (!m_expandedTreeNodesByKey.Contains(nodeKey)
                     && e.Node.Nodes.Count == 1
                     && IsPlaceholderHeader(e.Node.FirstNode)
                )
            {
                if (m_itemsTreeListOptions.IsPopulating)
                {
                    e.CanExpand = false;
                    return;
                }

                // adding to pending expands here prevents us from executing this code multiple times
                m_expandedTreeNodesByKey.Add(nodeKey);
                m_pendingExpands.Add(nodeKey);

                e.Node.Nodes.RemoveAt(0);
                BeginInvoke(new Action<bool>(InvokeNodeExpanding), m_expandingAll);

            }

            m_canShowPopup = true;
        }

        /// <summary>
        /// In order to support the toplevel expanding by context menu/(+) key shortcut
        /// we build the children tree of the node and then expand all of its nodes
        /// </summary>
        public void ExpandAll(object node)
        {
            // ExpandAll builds the node's whole subtree with BomUIMgr on the UI thread, merges the
            // new links and then expands every level. m_expandingAll is true during
            // treeListNode.ExpandAll, so each BeginInvoke posted by BeforeExpand captures true and
            // the worker builds full subtrees without placeholders. The flag is reset right after,
            // which does not affect calls already posted.
            TreeListNode treeListNode = (TreeListNode)node;
            m_expandingAll = true;
            ItemUIObject uiObj = (ItemUIObject) treeListNode.Tag;
            List<ItemIterationDependency> newLinks = null;
            m_bomUIMgr.CreateChildrenTree(m_itemDataMgr, this.Mode, uiObj, this.CurrentlySelectedBOMDate, this.CurrentlySelectedBOMType, Connectivity.Services.Item.BOMLinkAndRevisions.BOMViewEditOptions.BomViewWithColoredChanges, out newLinks);
            if (m_bomUIMgr.Links != null)
                this.Links = m_bomUIMgr.Links.Union(newLinks ?? Enumerable.Empty<ItemIterationDependency>()).ToList(); 
            treeListNode.ExpandAll();
            m_expandingAll = false;
        }

        /// <summary>
        /// Starts one background build for all queued node keys. A later posted call from the same
        /// batch finds the queue empty and returns. A running worker is asked to cancel; the tree
        /// is disabled, the wait cursor shown and the focus handler detached until the completion
        /// handler restores them. ExpandRequestArgs copies the queue before it is cleared, so the
        /// worker's list does not change under it.
        /// </summary>
        private void InvokeNodeExpanding(bool expandAll)
        {
            if(m_pendingExpands.Count == 0)
                {
                return;
                    }

            if(m_workerThread != null)
                m_workerThread.CancelAsync();

            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            m_ItemRevBomTreeList.Enabled = false;
            m_ItemRevBomTreeList.FocusedNodeChanged -= this.m_ItemRevBomTreeList_FocusedNodeChanged;
            
            ExpandRequestArgs args = new ExpandRequestArgs(m_pendingExpands, expandAll, m_ItemRevBomTreeList.TopVisibleNodeIndex);

            m_pendingExpands.Clear();

            m_workerThread = new BackgroundWorker();
            m_workerThread.WorkerReportsProgress = false;
            m_workerThread.WorkerSupportsCancellation = true;
            m_workerThread.DoWork += WorkerThread_ExpandNodes;
            m_workerThread.RunWorkerCompleted += WorkerThread_ExpandNodesCompleted;
            m_workerThread.RunWorkerAsync(args);
        }

        /// <summary>
        /// Finishes a background build on the UI thread. Because WorkerThread_ExpandNodes never
        /// sets Cancel, a cancelled build also arrives here with a result. The cloaked-row warning,
        /// driver Apply and diff node list come first; diff nodes are appended from the current
        /// list length, matching the cookies the worker added to m_treeDiffKeysList. For an
        /// expand-all request the requested nodes are then expanded fully between BeginUpdate and
        /// EndUpdate. Finally the tree is enabled, the scroll position and focus handler restored,
        /// and the layout handler run directly to update the search popup.
        /// </summary>
        private void WorkerThread_ExpandNodesCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // A build that threw leaves no result: the tree, cursor and focus handler are restored
            // before reading the result rethrows its error.
            if (e.Error != null)
            {
                m_ItemRevBomTreeList.Enabled = true;
                System.Windows.Forms.Cursor.Current = Cursors.Default;
                m_ItemRevBomTreeList.FocusedNodeChanged += this.m_ItemRevBomTreeList_FocusedNodeChanged;
            }
            ExpandResults results = e.Result as ExpandResults;

            showCloakedWarningBasedOnRowFilter();

            // BUG fix: we expand the nodes only after the BOM tree has been fully populated and just before 
            // enabling the BOM tree, otherwise if the user attempts to expand a node after we expand the nodes,
            // the previously expanded nodes would collapse.
            m_itemsTreeListOptions.Apply();

            for (int index = m_treeDiffNodesList.Count; index < m_treeDiffKeysList.Count; ++index)
                m_treeDiffNodesList.Add(m_itemsTreeListOptions.GetTreeNodeFromKey(m_treeDiffKeysList[index]));

            if (Mode.IsEditOrNewMode() && !CompareMode)
            {
                SaveChildIIDsOrder();
            }
        
            // are we completely expanding?
            if(results.ExpandAll)
            {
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
            m_ignoreGridPopulate = true;
            m_ItemRevBomTreeList_Layout(m_ItemRevBomTreeList, null);
        }

        /// <summary>
        /// Worker-thread body. For each queued key that has an object in the cookie table,
        /// BuildNextLevelTree adds the next level, or the whole subtree for expand-all, collecting
        /// new cookie-to-object pairs in uiLookups. The pairs are merged into
        /// m_cookieKeyToItemUIObjLookupTable at the end, overwriting existing keys, and the result
        /// echoes the request for the completion handler. Keys without an object are skipped.
        /// </summary>
        private void WorkerThread_ExpandNodes(object sender, DoWorkEventArgs e)
        {
            ExpandRequestArgs args = e.Argument as ExpandRequestArgs;

            // build the new key/value pairs in a temp dictionary and then add/overwrite the current
            // pairs when the thread completes - this avoids threading issues
            Dictionary<long, ItemUIObject> uiLookups = new Dictionary<long, ItemUIObject>();

            // iterate through the requests and build child trees
            foreach (long nodeKey in args.NodeToExpandKeys)
            {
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
        
        /// <summary>
        /// True for the unnamed TreeListHeader nodes that PopulateTree and BuildNextLevelTree add
        /// as lazy-load placeholders with an empty name; a named header is not a placeholder.
        /// </summary>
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
            // Drops the collapsed node's path so RestoreTreeNodesSettings does not expand it again
            // after a rebuild.
            string nodePath = getNodePath(e.Node);
            m_expandedNodePaths.Remove(nodePath);
        }
        #endregion
        #endregion
    }
}

namespace Connectivity.Explorer.Item
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Windows.Forms;
    using System.Linq;
    using DevExpress.XtraTreeList;
    using DevExpress.XtraGrid.Views.Grid;
    using DevExpress.XtraGrid.Views.Grid.ViewInfo;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraTreeList.Columns;
    using DevExpress.XtraTreeList.Nodes;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using Connectivity.Explorer.Document;
    using Connectivity.Explorer.Document.Objects;
    using Connectivity.Explorer.Framework;
    using Connectivity.Services.Item;
    using Connectivity.Request.Foundation.Currency;
    using Connectivity.Request.Foundation.Shared;
    using Connectivity.Explorer.Foundation;
    using Connectivity.Explorer.ChangeOrderObjects;
    using Autodesk.Connectivity.WebServices;
    using System.IO;
    using System.Xml.Serialization;
    using PropertyDefinition = Connectivity.Request.Foundation.Currency.PropertyDefinition;

    public partial class ItemRevBomControl : UserControl, Connectivity.Explorer.Document.IExportable,
    IPropertyEditor, IExplorerControl, ActiveControlObject, IPasteProvider, ICommandPlugin, ICustomExpandAll
    {

        #region Implementation
        #region EventHandlers

        /// <summary>
        /// AfterExpand event handler of the tree list.
        /// </summary>
        /// <param name="sender">sender object.</param>
        /// <param name="e">event listened.</param>
        private void m_ItemRevBomTreeList_AfterExpand(object sender, NodeEventArgs e)
        {
            // Records the expanded node's path for RestoreTreeNodesSettings.
            string name = getNodePath(e.Node);
            m_expandedNodePaths.Add(name);
        }

        /// <summary>
        /// Builds the path used to find a node again after a rebuild: master keys from the node up
        /// to its root, joined with colons, node first. Example: a node with master key 30 under 20
        /// under root 10 gives "30:20:10". Nodes whose tag is not an ItemUIObject add no segment,
        /// and a null node gives an empty string.
        /// </summary>
        private string getNodePath(TreeListNode node)
        {
            List<long> names = new List<long>();
            for (TreeListNode current = node; current != null; current = current.ParentNode)
            {
                ItemUIObject itemObj = current.Tag as ItemUIObject;
                if (itemObj != null)
                {
                    names.Add(itemObj.MasterKey);
                }
            }
            return String.Join(":", names.ToArray());
        }


        /// <summary>
        /// Applies the on/off filter to grid rows. The list-source row is mapped to its data row
        /// and then to its ItemUIObject. Handled is set only when the row is hidden, so a row that
        /// passes the on/off test still goes through the grid's own filter.
        /// </summary>
        private void m_ItemRevBomGridView_CustomRowFilter(object sender, DevExpress.XtraGrid.Views.Base.RowFilterEventArgs e)
        {
            var row = m_ItemRevBomGridView.GetRow(m_ItemRevBomGridView.GetRowHandle(e.ListSourceRow)) as DataRowView;
            DataRow dataRow = row.Row;
            ItemUIObject itemUIObj = m_rowToItemUIObjLookupTable[dataRow] as ItemUIObject;
            e.Visible = !shouldFilterItem(itemUIObj);
            e.Handled = !e.Visible;
        }

        /// <summary>
        /// Returns true when a row should be hidden by the on/off filter. A missing object or
        /// missing filter choice hides it; roots and ShowAll keep it; ShowOffOnly hides rows
        /// included in the BOM and ShowOnOnly hides rows left out. Example: with ShowOnOnly a child
        /// whose GetIsIncludedInBOM is false is hidden, while the root stays.
        /// </summary>
        private bool shouldFilterItem(ItemUIObject itemUIObj)
        {
            ImageComboBoxItem comboItem = m_onOffRowFilterComboBox.SelectedItem as ImageComboBoxItem;
            if (itemUIObj == null || comboItem == null)
            {
                return true;
            }
            OnOffRowFilterBehavior onOffBehavior = (OnOffRowFilterBehavior)comboItem.Value;

            if (onOffBehavior == OnOffRowFilterBehavior.ShowAll || itemUIObj.IsRootObject)
            {
                return false;
            }

            if (onOffBehavior == OnOffRowFilterBehavior.ShowOffOnly && itemUIObj.GetIsIncludedInBOM(m_itemDataMgr)) //BOM OFF
            {
                return true;
            }
            if (onOffBehavior == OnOffRowFilterBehavior.ShowOnOnly && !itemUIObj.GetIsIncludedInBOM(m_itemDataMgr)) //ON
            {
                return true;
            }
            return false;

        }

        /// <summary>
        /// Supply missing info for ItemRevision.DisplayVersionNumber
        /// </summary>
        private void SupplyItemRevisonDisplayVersion(ItemRevision itemRev)
        {
            // Fills a missing display version: when DisplayVersionNumber is 0 it becomes the tip
            // committed iteration's version number plus one, looked up through the edit-mode data
            // manager, so a tip at version 4 gives 5. The passed revision is changed in place; a
            // tip that cannot be found leaves the 0.
            if (itemRev.DisplayVersionNumber == 0)
            {
                ItemRevision tipRev = ItemDataMgr.EditModeInstance.GetItemRevisionByIterationID(itemRev.TipCommittedIterationId);
                if (tipRev != null)
                {
                    itemRev.DisplayVersionNumber = tipRev.VersionNumber + 1;
                }
            }
        }

        /// <summary>
        /// Populates a tooltip message for the BOM differences row highlighted
        /// </summary>
        public string GetBomDiffMessage(ItemUIObject.ItemUIDiffStates state, ItemRevision compareToItemRev, ItemRevision baseItemRev, ItemUIObject itemUIObj)
        {
            // Builds the difference tooltip for a row. Missing revisions return null. ADDED and
            // DELETED use the same structural message with the two revisions swapped: base then
            // compare-to for ADDED, compare-to then base for DELETED. PROPCHANGED lists, one per
            // line, each column with a DataDifference for this object as property name followed by
            // base and compare values; a null object gets the generic data message. Other states
            // return an empty string, and callers treat null and empty alike.
            string bomDiffTooltip = null;
            try
            {
                if (compareToItemRev == null || compareToItemRev.Equals(string.Empty))
                    return bomDiffTooltip;

                if (baseItemRev == null || baseItemRev.Equals(string.Empty))
                    return bomDiffTooltip;

                if (state == ItemUIObject.ItemUIDiffStates.ADDED)
                {
                    SupplyItemRevisonDisplayVersion(compareToItemRev);
                    SupplyItemRevisonDisplayVersion(baseItemRev);
                    bomDiffTooltip = String.Format(Resource.IDS_BOMDIFF_STRUCTURAL, baseItemRev.Revision, baseItemRev.DisplayVersionNumber, baseItemRev.ItemNumber, compareToItemRev.Revision, compareToItemRev.DisplayVersionNumber, compareToItemRev.ItemNumber);
                }
                else if (state == ItemUIObject.ItemUIDiffStates.DELETED)
                {
                    SupplyItemRevisonDisplayVersion(compareToItemRev);
                    SupplyItemRevisonDisplayVersion(baseItemRev);
                    bomDiffTooltip = String.Format(Resource.IDS_BOMDIFF_STRUCTURAL, compareToItemRev.Revision, compareToItemRev.DisplayVersionNumber, compareToItemRev.ItemNumber, baseItemRev.Revision, baseItemRev.DisplayVersionNumber, baseItemRev.ItemNumber);
                }
                else if (state == ItemUIObject.ItemUIDiffStates.PROPCHANGED)
                {
                    //this function will be called if the base & compare item revisions are different, so check if row has diff state.
                    if (itemUIObj == null)
                    {
                        bomDiffTooltip = Resource.IDS_BOMDIFF_DATA;
                        return bomDiffTooltip;
                    }

                    bomDiffTooltip = string.Empty;
                    bool isShowMessage = false;

                    // Only layout columns with a non-negative Index are checked and the icon
                    // column is skipped; a column without a property definition is skipped as
                    // well.
                    foreach (GridState.GridColumnData column in State.Columns)
                    {
                        if (column.Index < 0 || column.PropertyKey == "EntityIcon")
                            continue;

                        var diffValue = itemUIObj.GetCompareToValue(column.PropertyKey) as DataDifference;
                        if (diffValue == null)
                            continue;

                        PropertyDefinition propDefn = m_dataModelTree.PropertyProvider.Definitions[column.PropertyKey];
                        if (propDefn == null)
                            continue;

                        string propDisplayName = string.Format(Resource.IDS_DIFF_FOR_PROPERTY_MSG, propDefn.DisplayName);

                        string baseValueText = null;
                        if (diffValue.Val1 != null)
                        {
                            baseValueText = diffValue.Val1.ToString();
                        }

                        string compareValueText = null;
                        if (diffValue.Val2 != null)
                        {
                            compareValueText = diffValue.Val2.ToString();
                        }

                        string diffInfo = String.Format(Resource.IDS_COMPARED_TO_STRING, baseValueText, compareValueText);
                        if (isShowMessage)
                        {
                            bomDiffTooltip = bomDiffTooltip + '\n' + propDisplayName + ' ' + diffInfo;
                        }
                        else
                        {
                            bomDiffTooltip = propDisplayName + ' ' + diffInfo;
                        }
                        isShowMessage = true;
                    }
                }
                else
                {
                    bomDiffTooltip = string.Empty;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return bomDiffTooltip;
        }

        /// <summary>
        /// Feeds tooltips in compare mode and in edit or new mode; other modes return at once. No
        /// ToolTipControlInfo is built: e.Info is set to null in each finally block, and the text
        /// goes to the driver's ToolTip property instead. In compare mode the base revision is the
        /// selection context's root or, without one, the first root of the tree data.
        /// </summary>
        private void m_customBomToolTipController_GetActiveObjectInfo(object sender, DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            if (!CompareMode && !Mode.IsEditOrNewMode())
                return;

            //initialize the passed tooltip to blank in this event handler
            DevExpress.Utils.ToolTipControlInfo retInfo = null;

            if (CompareMode)
            {
                if (e.SelectedControl == m_ItemRevBomGridControl)
                {
                    try
                    {
                        GridView view = m_ItemRevBomGridControl.GetViewAt(e.ControlMousePosition) as GridView;
                        if (view == null) return;
                        GridHitInfo info = view.CalcHitInfo(e.ControlMousePosition);
                        if (info != null && info.InRow)
                        {
                            int rowHandle = info.RowHandle;

                            var compareToItemRev = m_bomUIMgr.GetCompareToItemRev();
                            ItemRevision baseItemRev = null;

                            // take the base item revision as the root item revision of the selection context
                            if (m_bomSelectionContext == null || m_bomSelectionContext.Root == null)
                            {
                                List<ItemUIObject> modelledTreeData = m_bomUIMgr.GetTreeData();
                                baseItemRev = modelledTreeData[0].ItemRevision.ItemRevision;
                            }
                            else
                                baseItemRev = m_bomSelectionContext.Root.ItemRevision.ItemRevision; //take the selection context since its recreated when user chooses tip

                            string bomDiffTooltip = null;
                            DataRowView rowView = view.GetRow(rowHandle) as DataRowView;
                            if (rowView != null)
                            {
                                ItemUIObject itemUIObj = m_rowToItemUIObjLookupTable[rowView.Row] as ItemUIObject;

                                if (itemUIObj != null && compareToItemRev != null && baseItemRev != null)
                                {
                                    ItemUIObject.ItemUIDiffStates state = itemUIObj.DiffState;

                                    bomDiffTooltip = GetBomDiffMessage(state, compareToItemRev, baseItemRev, itemUIObj);

                                    // A non-empty message is handed to the grid driver and the
                                    // handler returns; an empty one clears the driver's tooltip.
                                    if (bomDiffTooltip != null && !bomDiffTooltip.Equals(string.Empty))
                                    {
                                        m_itemsGridOptions.ToolTip = bomDiffTooltip;
                                        return;
                                    }
                                    else
                                    {
                                        m_itemsGridOptions.ToolTip = null;
                                    }
                                }
                            }
                        }
                    }
                    finally
                    {
                        e.Info = retInfo;
                    }
                }
                else
                {
                    string bomDiffTooltip = null;
                    try
                    {
                        // Tree branch: header and cell hits look up the hit node's difference
                        // message; whatever the outcome, the finally block sets the tree driver's
                        // tooltip to that message or clears it.
                        TreeListHitInfo hitInfo = m_ItemRevBomTreeList.CalcHitInfo(e.ControlMousePosition);

                        if (hitInfo != null && (hitInfo.HitInfoType == HitInfoType.Column || hitInfo.HitInfoType == HitInfoType.Cell))
                        {
                            var compareToItemRev = m_bomUIMgr.GetCompareToItemRev();
                            ItemRevision baseItemRev = null;

                            // take the base item revision as the root item revision of the selection context
                            if (m_bomSelectionContext == null || m_bomSelectionContext.Root == null)
                            {
                                List<ItemUIObject> modelledTreeData = m_bomUIMgr.GetTreeData();
                                if (modelledTreeData.Count > 0)
                                    baseItemRev = modelledTreeData[0].ItemRevision.ItemRevision;
                            }
                            else
                                baseItemRev = m_bomSelectionContext.Root.ItemRevision.ItemRevision; //take the selection context since its recreated when user chooses tip

                            TreeListNode node = hitInfo.Node;
                            if (node == null)
                                return;

                            ItemUIObject obj = node.Tag as ItemUIObject;
                            if (obj != null && compareToItemRev != null && baseItemRev != null)
                            {
                                bomDiffTooltip = GetBomDiffMessage(obj.DiffState, compareToItemRev, baseItemRev, obj);
                            }
                        }
                    }
                    finally
                    {
                        e.Info = retInfo;
                        if (bomDiffTooltip != null && !bomDiffTooltip.Equals(string.Empty))
                        {
                            m_itemsTreeListOptions.ToolTip = bomDiffTooltip;
                        }
                        else
                        {
                            m_itemsTreeListOptions.ToolTip = null;
                        }
                    }
                }
            }
            else if (Mode.IsEditOrNewMode() && e.SelectedControl == m_ItemRevBomTreeList)
            {
                // Edit branch: the on/off cell explains the row's current inclusion except on
                // roots, the Number cell explains unassignable BOM components, and data columns
                // other than the listed icon, glyph, thumbnail and status columns show the data
                // manager's edit error for that cell, if any.
                string bomTooltip = null;
                try
                {
                    TreeListHitInfo hitInfo = m_ItemRevBomTreeList.CalcHitInfo(e.ControlMousePosition);

                    if (hitInfo != null && (hitInfo.HitInfoType == HitInfoType.Cell))
                    {
                        ItemUIObject itemUIObject = hitInfo.Node.Tag as ItemUIObject;
                        if (hitInfo.Column.FieldName == "ItemIncluded_BomRow" || hitInfo.Column.FieldName == "Number")
                        {
                            if (hitInfo.Column.FieldName == "ItemIncluded_BomRow")
                            {
                                if (itemUIObject.IsRootObject)
                                {
                                    bomTooltip = null;
                                    return;
                                }
                                else
                                {
                                    if (itemUIObject.GetIsIncludedInBOM(m_itemDataMgr))
                                    {
                                        bomTooltip = Resource.IDS_BOM_ON_ROW_EDIT_TOOLTIP;
                                    }
                                    else
                                    {
                                        bomTooltip = Resource.IDS_BOM_OFF_ROW_EDIT_TOOLTIP;
                                    }
                                    return;
                                }
                            }
                            if (hitInfo.Column.FieldName == "Number")
                            {

                                if (itemUIObject.IsBOMComponent && itemUIObject.BOMComponent.BOMComponent.IsUnassignable)
                                {
                                    bomTooltip = Resource.unassignableComponentReason;
                                    return;
                                }
                            }
                        }
                        else if (hitInfo.Column.FieldName != "Number" && hitInfo.Column.FieldName != "Thumbnail" &&
                                  hitInfo.Column.FieldName != "EntityIcon" && hitInfo.Column.FieldName != "CategoryGlyph" && hitInfo.Column.FieldName != "CategoryGlyph(Ver)" &&
                                  hitInfo.Column.FieldName != "StateGlyph" && hitInfo.Column.FieldName != "StateGlyph(Ver)" && hitInfo.Column.FieldName != "File!VaultStatus")
                        {
                            bomTooltip = m_itemDataMgr.GetEditErrorToolTip(itemUIObject, hitInfo.Column.FieldName);
                        }
                    }

                }
                finally
                {
                    e.Info = retInfo;
                    if (!string.IsNullOrEmpty(bomTooltip))
                        m_itemsTreeListOptions.ToolTip = bomTooltip;
                    else
                        m_itemsTreeListOptions.ToolTip = null;
                }
            }
        }

        /// <summary>
        /// Checks an edit before the tree accepts it. Nothing is checked without a focused node or
        /// a data connection. Quantity must pass IsValidQty and BOM order must convert to Int32;
        /// the on/off and position number columns are not checked. Other columns run the same
        /// constraint test and type conversion as CellValueChanged, accepting null where the stored
        /// value is null, but the converted value is discarded here and the commit repeats the
        /// work. A failure rejects the editor with the message and sets both error flags; a pass or
        /// an unchanged value clears them.
        /// </summary>
        private void m_ItemRevBomTreeList_ValidatingEditor(object sender, DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventArgs e)
        {
            TreeListNode node = m_ItemRevBomTreeList.FocusedNode;
            if (node == null || ExplorerApp.Application.GetVdfConnection() == null)
                return;

            string fieldToBeChanged = m_ItemRevBomTreeList.FocusedColumn.FieldName;
            if (fieldToBeChanged == null)
            {
                return;
            }

            // Example: quantity "-2" fails with the invalid-quantity message, while an unchanged
            // quantity clears the flags without checking.
            if (string.Compare(fieldToBeChanged, "ItemQty_BomRow") == 0)
            {
                object oldValue = node.GetValue("ItemQty_BomRow");

                if (oldValue == null)
                {
                    return;
                }

                if (!oldValue.Equals(e.Value))
                {
                    bool valid = IsValidQty((string)e.Value);
                    if (!valid)
                    {
                        e.Valid = false;
                        e.ErrorText = Resource.IDS_INVALID_BOM_QTY_MSG;
                        m_itemsTreeListOptions.HasValidateError = true;
                        m_bEditError = true;
                        return;
                    }
                    else
                    {
                        m_itemsTreeListOptions.HasValidateError = false;
                        m_bEditError = false;
                    }
                    return;
                }
                else
                {
                    m_itemsTreeListOptions.HasValidateError = false;
                    m_bEditError = false;
                    return;
                }
            }
            else if (string.Compare(fieldToBeChanged, "ItemBomOrder_BomRow") == 0)
            {
                object oldValue = node.GetValue("ItemBomOrder_BomRow");

                if (oldValue == null)
                {
                    return;
                }

                if (!oldValue.Equals(e.Value))
                {
                    // Convert.ToInt32 on the text decides validity only; "3" passes and "3.5" or
                    // "abc" fail.
                    bool valid = true;
                    try
                    {
                        int displayValueInt = System.Convert.ToInt32((string)e.Value);
                    }
                    catch
                    {
                        valid = false;
                    }

                    if (!valid)
                    {
                        e.Valid = false;
                        e.ErrorText = Resource.IDS_INVALID_BOM_ORDER_MSG;
                        m_itemsTreeListOptions.HasValidateError = true;
                        m_bEditError = true;
                        return;
                    }
                    else
                    {
                        m_itemsTreeListOptions.HasValidateError = false;
                        m_bEditError = false;
                    }

                    return;
                }
                else
                {
                    m_itemsTreeListOptions.HasValidateError = false;
                    m_bEditError = false;
                    return;
                }
            }
            else if (string.Compare(fieldToBeChanged, "ItemIncluded_BomRow") == 0
                || string.Compare(fieldToBeChanged, "PositionNumber_BomRow") == 0)
            {
                return; // These property is not DBProperty, So shouldn't be check it by below logic.
            }
            else
            {
                object oldValue = node.GetValue(fieldToBeChanged);

                if ((oldValue == null && e.Value == null) || (oldValue != null && oldValue.Equals(e.Value)))
                {
                    m_itemsTreeListOptions.HasValidateError = false;
                    m_bEditError = false;
                    return;
                }
                PropertyDefinition propDef = Connectivity.Explorer.Foundation.FoundationRequestWrapper.GetPropertyDefinition(fieldToBeChanged);
                ItemUIObject itemUIObject = node.Tag as ItemUIObject;

                if (propDef == null || itemUIObject == null)
                {
                    m_itemsTreeListOptions.HasValidateError = false;
                    m_bEditError = false;
                    return;
                }

                object newValue = e.Value;

                string message;
                bool allowed = TestForConstraintViolation(propDef, itemUIObject, ref newValue, out message);

                IEntity entity = !PropertyUtils.IsBOMRowPropDef(propDef) ? itemUIObject.ItemRevision.ItemRevision : (IEntity)itemUIObject.BomRow;
                PropertyValues values = Connectivity.Explorer.Foundation.FoundationRequestWrapper.GetPropertyValues(new List<IEntity>() { entity }, new List<PropertyDefinition>() { propDef });
                object oldPropertyVal = values.GetValue(entity, propDef);

                if (!allowed)
                {
                    if (newValue == null && oldPropertyVal == null)
                        allowed = true;
                }

                if (allowed)
                {
                    //converting data to the required data type
                    allowed = ConvertValueToProperDataType(propDef, oldPropertyVal, ref newValue, out message);

                }

                if (!allowed)
                {
                    e.Valid = false;
                    e.ErrorText = message;
                    m_itemsTreeListOptions.HasValidateError = true;
                    m_bEditError = true;
                    return;
                }
                else
                {
                    m_itemsTreeListOptions.HasValidateError = false;
                    m_bEditError = false;
                }
            }
        }

        private void m_ItemRevBomTreeList_HiddenEditor(object sender, EventArgs e)
        {
            // reset it; previous value not valid anymore with the ActiveEditor; let save pass through if nothing changed.
            m_itemsTreeListOptions.HasValidateError = false;
            m_bEditError = false;
        }

        /// <summary>
        /// DataChange event handler.
        /// </summary>
        /// <param name="sender">sender object.</param>
        /// <param name="args">DataChangeEventArgs listened.</param>
        public void OnDataChange(object sender, DataChangeEventArgs args)
        {
            // Refreshes the BOM when the application reports changes to item revisions it shows.
            // While the tip BOM is displayed the date of interest moves to now. Only an editable
            // version reacts. Objects from the active driver are indexed by master ID, the first
            // one per ID winning. Each updated revision with a shown master ID replaces that
            // object's revision, is added to the data manager's cache and requests a refresh;
            // replaced root revisions are collected.
            if (TipBomDisplayed)
            {
                //Update the DataTime if user choose to view the specific BOM.
                DateOfInterest = DateTime.Now;
            }
            bool refreshChild = false;

            var replacedItemRevs = new List<ItemRevision>();

            if (m_isEditableVersion)
            {
                Dictionary<long, ItemUIObject> getMasterId = new Dictionary<long, ItemUIObject>();
                ICollection tempList = null;
                if (m_activeView is ListBomView)
                {
                    tempList = m_itemsGridOptions.GetObjects();
                }
                else
                {
                    tempList = m_itemsTreeListOptions.GetObjects();
                }
                foreach (ItemUIObject itemObj in tempList)
                {
                    if (itemObj.ItemRevision != null && !getMasterId.ContainsKey(itemObj.ItemRevision.ItemRevision.MasterID))
                    {
                        getMasterId.Add(itemObj.ItemRevision.ItemRevision.MasterID, itemObj);
                    }
                }

                foreach (ExplorerChangeList.UpdateContext update in args.ChangeList.Updates)
                {
                    ItemRevisionExplorerObject item = update.Object as ItemRevisionExplorerObject;

                    if (item != null)
                    {

                        if (item != null && getMasterId.ContainsKey(item.ItemRevision.MasterID))
                        {
                            ItemUIObject sameObj = getMasterId[item.ItemRevision.MasterID];
                            sameObj.ItemRevision = item;
                            List<ItemRevision> replacedRevs = new List<ItemRevision>(1);
                            replacedRevs.Add(item.ItemRevision);

                            //if ItemDataMgr is getting created, we need the check the below condition as ItemDataMgr's cacher would be empty
                            //Otherwise, we need to add this item revision to ItemDataMgr, as it would be used n the Bom refresh for fetching object
                            if (m_itemDataMgr != null)
                                m_itemDataMgr.AddItemRevisionsToCache(replacedRevs, true);

                            refreshChild = true;

                            if (sameObj.IsRootObject)
                            {
                                replacedItemRevs.Add(sameObj.ItemRevision.ItemRevision);
                            }
                        }
                    }
                }

                // Removals are checked after updates and can cancel a refresh the updates asked
                // for: removing a shown root tree object or a shown non-tree object stops the loop
                // with no refresh, while removing a shown non-root tree object requests one.
                // Example: an update plus removal of the root leaves the view as it is.
                foreach (ExplorerChangeList.RemoveContext remove in args.ChangeList.Removals)
                {
                    ItemRevisionExplorerObject item = remove.Object as ItemRevisionExplorerObject;

                    if (item != null && getMasterId.ContainsKey(item.ItemRevision.MasterID))
                    {
                        ItemUIObject deleteObj = getMasterId[item.ItemRevision.MasterID];
                        if ((deleteObj.IsTreeObject && deleteObj.IsRootObject) || (!deleteObj.IsTreeObject))
                        {
                            refreshChild = false;
                            break;
                        }
                        else
                        {
                            refreshChild = true;
                        }
                    }
                }

                // A refresh switches to the design BOM, remembers the current selection in
                // m_prevSelection for the PopulateComplete handler, hands replaced root revisions
                // to BomUIMgr with true as the second argument for the tree and false for the
                // grid, reactivates the view and rebuilds the selection context.
                if (refreshChild)
                {
                    CurrentlySelectedBOMType = BOMLinkAndRevisions.BOMType.DesignBOM;

                    if (m_activeView is ListBomView)
                    {
                        m_prevSelection = m_itemsGridOptions.GetFocusedObject() as ItemUIObject;
                        if (m_bomUIMgr != null && replacedItemRevs.Count > 0)
                        {
                            m_bomUIMgr.SetRootItemRevisionList(replacedItemRevs, false, true);
                        }
                    }
                    else
                    {
                        TreeListMultiSelection selection = m_ItemRevBomTreeList.Selection;
                        if (selection != null && selection.Count > 0)
                            m_prevSelection = selection[0].Tag as IExplorerObject;
                        if (m_bomUIMgr != null && replacedItemRevs.Count > 0)
                        {
                            m_bomUIMgr.SetRootItemRevisionList(replacedItemRevs, true, true);
                        }
                    }

                    m_activeView.Activate();
                    if (m_activeView is ListBomView)
                    {
                        BuildSelectionContextFromGrid();
                    }
                    else
                    {
                        BuildSelectionContextFromTree();
                    }
                }
            }
        }

        #endregion EventHandlers

        #region ComponentMode
        /// <summary>
        /// Gets all selected nodes on tree list control
        /// </summary>
        /// <returns></returns>
        public IList GetSelectedTreeListNodes()
        {
            // Returns null for list views. In the tree, the right-clicked override node alone is
            // returned while it is set, otherwise the selected nodes.
            if (m_activeView is TreeBomView)
            {
                if (m_overrideTreeListNode != null)
                {
                    var overrideTreeList = new List<TreeListNode>();
                    overrideTreeList.Add(m_overrideTreeListNode);
                    return overrideTreeList;
                }

                return m_ItemRevBomTreeList.Selection.ToList();
            }
            return null;
        }

        /// <summary>
        /// Called by DocumentRequestExtension on change of AddToCO
        /// Repopulates tree/list view to refresh the checkboxes
        /// </summary>
        /// <param name="updatedExplorerObjects">objects that AddToCO state is changed for</param>
        public void UpdateDataSourceAfterChangeCheckType(IList<IExplorerObject> updatedExplorerObjects)
        {
            // Refreshes checkboxes after AddToCO changes, in add-from-change-order mode only. The
            // tree clears its selection and reapplies the driver; the grid replaces each changed
            // ItemUIObject with itself and applies once if at least one was replaced.
            if (Mode != ComponentMode.ADD_FROM_CO_MODE)
                return;

            if (m_activeView is TreeBomView)
            {
                //Deselect all rows
                m_ItemRevBomTreeList.Selection.Clear();

                //Refresh on tree list view
                m_itemsTreeListOptions.Apply();

            }
            else if (updatedExplorerObjects != null)
            {
                bool refreshView = false;
                foreach (var obj in updatedExplorerObjects)
                {
                    if (obj is ItemUIObject)
                    {
                        ItemUIObject item = obj as ItemUIObject;
                        m_itemsGridOptions.ReplaceObject(item, item, false);
                        refreshView = true;
                    }
                }

                //Refresh on list view
                if (refreshView)
                {
                    m_itemsGridOptions.Apply();
                }
            }
        }

        /// <summary>
        /// Called by DocumentRequestExtension when check box is checked/unchecked
        /// Checks if any of the selected objects has check box checked/unchecked
        /// based on the hasChecked, hasUnchecked flags
        /// </summary>
        /// <param name="explorerObject">The object to query AddToCO state from</param>
        /// <param name="hasChecked">has set to true, if the last item in the list is checked</param>
        /// <param name="hasUnchecked">has set to true, if the last item in the list is unchecked</param>
        public void QueryItemUIObjectCheckState(IExplorerObject explorerObject, ref bool hasChecked, ref bool hasUnchecked)
        {
            // Both flags are only set to true here, never reset, so calling this for every object
            // in a selection leaves hasChecked true if any object is Consider and hasUnchecked
            // true if any is Dont_Consider. Objects in other states change neither flag.
            if (explorerObject is ItemUIObject)
            {
                ItemUIObject item = explorerObject as ItemUIObject;
                if (item.ItemRevision.ItemRevision.AddToCO == ItemRevision.AddToCOTypes.Consider)
                {
                    hasChecked = true;
                    return;
                }
                if (item.ItemRevision.ItemRevision.AddToCO == ItemRevision.AddToCOTypes.Dont_Consider)
                {
                    hasUnchecked = true;
                    return;
                }
            }
        }

        /// <summary>
        /// Called by DocumentRequestExtension when check box is checked
        /// Changes the AddToCO state of the object to addToCOType
        /// </summary>
        /// <param name="explorerObject">object to change the AddToCO state of</param>
        /// <param name="addToCOType">AddToCO state to set</param>
        /// <returns>true if the state was changed, false otherwise.</returns>
        public bool ChangeItemUIObjectCheckState(IExplorerObject explorerObject, ItemRevision.AddToCOTypes addToCOType)
        {
            // Sets AddToCO unless the object is Disallow or already has the requested type;
            // returns true only when the value changed. Objects that are not ItemUIObject return
            // false.
            if (explorerObject is ItemUIObject)
            {
                ItemUIObject item = explorerObject as ItemUIObject;

                if (item.ItemRevision.ItemRevision.AddToCO != ItemRevision.AddToCOTypes.Disallow
                   && item.ItemRevision.ItemRevision.AddToCO != addToCOType)
                {
                    item.ItemRevision.ItemRevision.AddToCO = addToCOType;
                    return true;
                }
            }
            return false;
        }

        #endregion ComponentMode

        #region IExplorerControl Members


        public Connectivity.Explorer.Framework.ExplorerSelectionSet SelectionSet
        {
            // The grid driver's selection when a list view is active, otherwise the tree driver's,
            // which also covers an unset active view.
            get
            {
                if (m_activeView is ListBomView)
                {
                    if (m_itemsGridOptions != null)
                        return m_itemsGridOptions.SelectionSet;
                    return null;
                }

                if (m_itemsTreeListOptions != null)
                    return m_itemsTreeListOptions.SelectionSet;
                return null;
            }
        }

        public System.Windows.Forms.Control Control
        {
            get { return this; }
        }

        /// <summary>
        /// Only list views support selecting an object from outside; for the tree the callback is
        /// told false right away.
        /// </summary>
        public void SetSelection(IExplorerObject selection, SetSelectionCallback callback)
        {
            if (m_activeView is ListBomView)   // use list view rather than bom tree
            {
                m_itemsGridOptions.SetSelection(selection, callback);
            }
            else
            {
                if (callback != null) callback(false);
            }
        }

        public virtual void Deactivate()
        {
            // Drops the data manager reference and stops listening to application data changes;
            // Activate subscribes again.
            m_itemDataMgr = null;

            ExplorerApp.Application.DataChange -= this.OnDataChange;
        }

        public ISelectionProvider SelectionProvider
        {
            get { return m_itemSelectionSet; }
        }


        public virtual void Activate(IExplorerObject activatedObject)
        {
            // Unsubscribes first so repeated activation does not add the handler twice. The
            // control listens for application data changes unless it sits in a dialog, except that
            // read-only mode listens even in a dialog. The four header controls are enabled again
            // after ClearContents disabled them.
            ExplorerApp.Application.DataChange -= this.OnDataChange;

            if (!IsInDialog || m_mode == ComponentMode.OPEN_READONLY_MODE)
            {
                ExplorerApp.Application.DataChange += this.OnDataChange;
            }

            m_itemRevisionSelectionDropDownControl.Enabled = true;
            m_datePicker.Enabled = true;
            m_structureComboBox.Enabled = true;
            m_onOffRowFilterComboBox.Enabled = true;
        }

        /// <summary>
        /// The explicit IExplorerControl.Refresh does nothing; the control updates through its data
        /// change handlers instead.
        /// </summary>
        void Connectivity.Explorer.Framework.IExplorerControl.Refresh()
        {
        }
        #endregion

        #region ICommandPlugin Members

        /// <summary>
        /// Returns the command providers for the active kind of view, taking the driver's default
        /// set the first time and caching it per kind with this control as paste provider, so later
        /// calls return the same set.
        /// </summary>
        public Connectivity.Explorer.Framework.CommandProviderSet CommandProviders
        {
            get
            {
                if (m_activeView is ListBomView)
                {
                    if (m_gridCommandProviders == null)
                    {
                        m_gridCommandProviders = m_itemsGridOptions.DefaultProviderSet;
                        m_gridCommandProviders.PasteProvider = this;
                    }
                    return m_gridCommandProviders;
                }
                else
                {
                    if (m_treeCommandProviders == null)
                    {
                        m_treeCommandProviders = m_itemsTreeListOptions.DefaultProviderSet;
                        m_treeCommandProviders.PasteProvider = this;
                    }
                    return m_treeCommandProviders;
                }
            }
        }
        #endregion

        #region ICustomExpandAll

        /// <summary>
        /// Before a layout is applied, the customizer's state is attached to the customizer when
        /// both exist.
        /// </summary>
        private void customizer_PreCustomizerApplied(object sender, EventArgs e)
        {
            if (m_itemsTreeListOptions.Customizer != null && m_itemsTreeListOptions.Customizer.State != null)
            {
                m_itemsTreeListOptions.Customizer.State.OnGridAttached(m_itemsTreeListOptions.Customizer);
            }
        }

        /// <summary>
        /// After a layout is applied the path table is cleared and both lookup tables rebuilt from
        /// the cookie table, and every tree column has its filter button turned off and shows its
        /// button only while being edited.
        /// </summary>
        private void customizer_CustomizerApplied(object sender, EventArgs e)
        {
            m_pathToNode.Clear();

            //Save all of the rows to the lookup table
            SaveAllBomRowsToLookupTables();

            foreach (TreeListColumn column in TreeList.Columns)
            {
                column.OptionsFilter.AllowFilter = false;
                column.ShowButtonMode = DevExpress.XtraTreeList.ShowButtonModeEnum.ShowOnlyInEditor;
            }


        }
        #endregion

        #region ICustomFilter

        /// <summary>
        /// Node filter used by the tree customizer; true hides the node and handled tells the
        /// customizer the decision is final. A null or already handled node is not hidden. Without
        /// a filter choice, or for a node without an ItemUIObject, the node keeps its current
        /// visibility. Roots are shown and marked handled; ShowAll shows everything without
        /// marking. Otherwise shouldFilterItem decides, and handled is set only when the node is
        /// hidden. Example: ShowOnOnly and a child excluded from the BOM returns true with handled
        /// true.
        /// </summary>
        private bool customizer_ShouldFilterNode(TreeListNode node, ref bool handled)
        {
            if (node == null || handled)
            {
                return false;
            }

            ImageComboBoxItem comboItem = m_onOffRowFilterComboBox.SelectedItem as ImageComboBoxItem;
            if (comboItem == null)
            {
                return !node.Visible;
            }

            ItemUIObject itemUIObj = node.Tag as ItemUIObject;
            if (itemUIObj == null)
            {
                return !node.Visible;
            }
            if (itemUIObj.IsRootObject)
            {
                handled = true;
                return false;
            }

            OnOffRowFilterBehavior onOffBehavior = (OnOffRowFilterBehavior)comboItem.Value;
            if (onOffBehavior == OnOffRowFilterBehavior.ShowAll)
                return false;

            var shouldFilter = shouldFilterItem(itemUIObj);
            handled = shouldFilter;
            return shouldFilter;
        }

        #endregion ICustomFilter

        #region Private methods

        /// <summary>
        /// cell value changed event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_ItemRevBomTreeList_ColumnChanged(object sender, ColumnChangedEventArgs e)
        {
            //make sure that the first column, "Number" that has the expand/collapse button is visible
            foreach (TreeListColumn column in m_ItemRevBomTreeList.Columns)
            {
                // This runs on every column change, so moving another column in front of Number is
                // undone at once.
                if (column.FieldName.Equals("Number"))
                {
                    if (column.VisibleIndex != 0)
                        column.VisibleIndex = 0;
                }
            }

        }


        /// <summary>
        /// Set the date picker and suppress the (event) handler
        /// </summary>
        /// <param name="dt"></param>
        private void SetDatePicker_SuppressEvent(DateTime dt)
        {
            // m_datePickerBeingSet is raised only around the assignment, so
            // m_datePicker_EditValueChanged returns early for this programmatic change instead of
            // reactivating the view.
            m_datePickerBeingSet = true;
            m_datePicker.DateTime = dt;
            m_datePickerBeingSet = false;
        }

        /// <summary>
        /// Date picker will not contain any timing info,
        /// so take that DatePicker value (always midnight) and
        /// adjust it to the last moment in the day.
        /// </summary>
        private void AdjustDatePickerValueToEndOfDay()
        {
            if (IsDatePickerSetToToday())
                return;

            // Example: 00:00 on a chosen day becomes 23:59:59.9999999 on that day, since Date
            // drops any time, AddDays(1) goes to the next midnight and AddTicks(-1) steps back one
            // tick.
            var dateTime = m_datePicker.DateTime;

            // date picker value goes to midnight, so the bom that's displayed is the
            // bom that was present at the beginning of the day.
            // we adjust the dateOfInterest to include the entire day to display a
            // useful result.
            DateTime endOfDay = dateTime.Date.AddDays(1).AddTicks(-1);

            SetDatePicker_SuppressEvent(endOfDay);
        }

        /// <summary>
        /// When the typed text is the localized today value, Handled stops the editor from
        /// converting it to a date, so the text stays and IsDatePickerSetToToday recognises it
        /// later.
        /// </summary>
        private void m_datePicker_ParseEditValue(object sender, DevExpress.XtraEditors.Controls.ConvertEditValueEventArgs e)
        {
            //Preserve the "Effective at Latest Change" value only
            var strValue = e.Value.ToString();
            if (IsValueToday(strValue))
            {
                e.Handled = true;
                return;
            }
        }

        /// <summary>
        /// Reactivates the view for a date picked by the user; programmatic sets return early. The
        /// value is first moved to the end of its day, then the view is activated, and only after
        /// success is it stored as the last validated date. An error whose code equals
        /// NO_EFFCTIVE_EXCEPTION_CODE is shown and the picker reset to the last validated date
        /// without another activation; any other error is rethrown.
        /// </summary>
        private void m_datePicker_EditValueChanged(object sender, EventArgs e)
        {
            if (m_datePickerBeingSet)
                return;

            try
            {
                AdjustDatePickerValueToEndOfDay();
                m_activeView.Activate();

                //store the current validated date.
                m_currentSelectedValidatedDate = m_datePicker.DateTime;
            }
            catch (Exception ex)
            {
                // trap error about latest bom effective
                // restore date back to what it was before an error was thrown
                if (Autodesk.DataManagement.Client.Framework.Library.ExceptionParser.GetErrorCode(ex).Trim().Equals(NO_EFFCTIVE_EXCEPTION_CODE))
                {
                    //This is a GetRevisionsAndBOM specific error, so move it here.
                    Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(ex, null);

                    SetDatePicker_SuppressEvent(m_currentSelectedValidatedDate);

                }
                else
                    throw;
            }

            return;
        }
        #endregion Private methods
        #endregion Implementation
    }
}

namespace Connectivity.Explorer.Item
{
    using Autodesk.Connectivity.WebServices;
    using Autodesk.DataManagement.Client.Framework;
    using Autodesk.DataManagement.Client.Framework.Forms;
    using Connectivity.Common;
    using Connectivity.Common.Utils;
    using Connectivity.Explorer.Document;
    using Connectivity.Explorer.Foundation;
    using Connectivity.Explorer.Framework;
    using Connectivity.Services.Item;
    using DevExpress.XtraBars;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Grid;
    using DevExpress.XtraPrinting;
    using DevExpress.XtraTreeList;
    using DevExpress.XtraTreeList.ViewInfo;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

	public partial class ItemRevBomControl : UserControl, IExportable, Connectivity.Explorer.Framework.IPropertyEditor, IExplorerControl, ActiveControlObject, IPasteProvider, ICommandPlugin, ICustomExpandAll
	{
		/// <summary>
		/// Context name under which this control registers its target item iteration override with
		/// the data manager; the revision drop-down sets it and RefreshData removes and reconnects
		/// it.
		/// </summary>
		public static string OverrideContextName = "BomControl";

		#region BomActionArgs Class

		/// <summary>
		/// Event data for SelectedRevisionChanged, carrying the effective revision picked in the
		/// revision drop-down.
		/// </summary>
		public class SelectedRevisionChangedEventArgs : EventArgs
		{
			public SelectedRevisionChangedEventArgs(BOMEffectiveRevision effRev)
			{
				BOMEffectiveRevision = effRev;
			}

			public BOMEffectiveRevision BOMEffectiveRevision { get; private set; }
		}

		#endregion // BomActionArgs Class

		#region Expand Class

		/// <summary>
		/// Store data needed to set the tree state after refresh
		/// </summary>
		private class ExpandRequestArgs
		{
			/// <summary>
			/// The key list is copied because InvokeNodeExpanding clears m_pendingExpands right
			/// after building this object, while the worker still reads the keys.
			/// </summary>
			public ExpandRequestArgs(List<long> nodeToExpandKeys, bool expandAll, int topVisibleNodeIndex)
			{
				NodeToExpandKeys = new List<long>(nodeToExpandKeys);
				ExpandAll = expandAll;
				TopVisibleNodeIndex = topVisibleNodeIndex;
			}

			public List<long> NodeToExpandKeys { get; private set; }

			public int TopVisibleNodeIndex { get; private set; }

			public bool ExpandAll { get; private set; }
		}

		private class ExpandResults
		{
			/// <summary>
			/// Carries the request's key list, expand-all flag and scroll position from the worker
			/// to the completion handler; the list is the request's own copy, passed on without
			/// another copy.
			/// </summary>
			public ExpandResults(List<long> nodeToExpandKeys, bool expandAll, int topVisibleNodeIndex)
			{
				NodeToExpandKeys = nodeToExpandKeys;
				ExpandAll = expandAll;
				TopVisibleNodeIndex = topVisibleNodeIndex;
			}

			public List<long> NodeToExpandKeys { get; private set; }

			public bool ExpandAll { get; private set; }

			public int TopVisibleNodeIndex { get; private set; }
		}

		#endregion // Expand Class

		#region BomView Classes

		/// <summary>
		/// Abstract base class for BomViews
		/// </summary>
		protected abstract class BaseBomView
		{
			/// <summary>
			/// Back reference to the owning control; the views read and write its private fields
			/// directly.
			/// </summary>
			protected ItemRevBomControl m_control;

			private string m_displayName;
			/// <summary>
			/// Set by Populate and cleared by Reset; SelectActiveView activates a view only while
			/// this is false.
			/// </summary>
			private bool m_activated;
			private Image m_image;

			public BaseBomView(ItemRevBomControl control)
			{
				m_control = control;
				m_displayName = string.Empty;
			}

			/// <summary>
			/// Name value used for UI
			/// </summary>
			public string DisplayName
			{
				get { return m_displayName; }
				set { m_displayName = value; }
			}

			/// <summary>
			/// The BomUIMgr for the underlying driving control
			/// </summary>
			public BomUIMgr BomUIMgr
			{
				// Read from the control on each call, so after RefreshData replaces the manager
				// the views use the new one.
				get
				{
					if (m_control == null)
						return null;

					return m_control.m_bomUIMgr;
				}
			}

			/// <summary>
			/// Indicates whether this view has been activated by the driving control
			/// </summary>
			public bool IsActivated
			{
				get { return m_activated; }
			}

			public override string ToString()
			{
				return DisplayName;
			}

			/// <summary>
			/// Base implementation guards against impropper activation of this view.
			/// Sub-classes should implement DoActivate() for all their activation logic.
			/// </summary>
			public void Activate()
			{
				// Runs the view's DoActivate under a wait cursor and, in compare mode, re-sends
				// the cached compare revision with its date and type to SetCompareToItemRev for
				// the newly generated data. Activate does not set IsActivated; Populate does.
				if (m_control == null)
					return;

				using (new CurrentCursorChanger(Cursors.WaitCursor))
				{
					DoActivate();

					if (m_control.CompareMode)
					{
						ItemRevision itemRev = m_control.m_itemDataMgr.GetItemRevisionByIterationID(m_control.m_currentCompareToItemIterationId);
						m_control.SetCompareToItemRev(itemRev, m_control.m_compareDate, m_control.m_compareType);
					}
				}
			}

			/// <summary>
			/// Base implementation guards against impropper population of this view.  Sub-classes should
			/// also call this methd to ensure they the proper sate it set.
			/// Sub-classes should implement DoActivate() for all their activation logic.
			/// </summary>
			public void Populate()
			{
				// Marks the view activated before filling it, then sets drag-and-drop: off with
				// reference designators or in read-only, preview or compare mode, on in edit or
				// new mode, and unchanged in other modes. m_bomUIMgr_DataChangedListener calls
				// this after a new revision or compare target is set.
				m_activated = true;

				DoPopulate();

				if (m_control.m_showRefDes || m_control.m_mode == ComponentMode.OPEN_READONLY_MODE ||
					m_control.m_mode == ComponentMode.PREVIEW_MODE || m_control.CompareMode)
				{
					m_control.m_itemsTreeListOptions.DisableDragDrop();
				}
				else if (m_control.m_mode.IsEditOrNewMode())
				{
					m_control.m_itemsTreeListOptions.EnableDragDrop();
				}
			}

			/// <summary>
			/// Virtual call to sub-classes to perform view specific population
			/// </summary>
			protected virtual void DoPopulate()
			{
			}

			/// <summary>
			/// Indicates to the base implementation that this view has been deactivated,
			/// allowing activation to be performed again if necessary.
			/// </summary>
			public void Reset()
			{
				m_activated = false;
			}

			/// <summary>
			/// Used to perform any neccessary activation in sub classes
			/// </summary>
			protected virtual void DoActivate()
			{
			}

			/// <summary>
			/// Image to display in comboBox
			/// </summary>
			public Image Image
			{
				get { return m_image; }
				set { m_image = value; }
			}
		}

		/// <summary>
		/// Concrete implementation of a TreeView
		/// </summary>
		protected class TreeBomView : BaseBomView
		{
			public TreeBomView(ItemRevBomControl control)
			 :  base(control)
			{
				DisplayName = Resource.IDS_MULTI_LEVEL_NAME;
			}

			protected override void DoActivate()
			{
				// Generates the tree data with reference designators off, unlocks the on/off
				// filter and loads the saved filter preference.
				if (m_control == null || BomUIMgr == null)
					return;

				BomUIMgr.ShowRefDes = false;
				BomUIMgr.GenerateTree(true);
				m_control.LockBomViewFilterToOnRows = false;
				m_control.loadOnOffFilterPreference();
			}

			/// <summary>
			/// Concrete implementation of the population of the TreeList
			/// </summary>
			protected override void DoPopulate()
			{
				// Fills the tree through PopulateTree and then switches visibility from the grid
				// to the tree.
				if (m_control != null && BomUIMgr != null)
					m_control.PopulateTree();

				UpdateUI();
			}

			/// <summary>
			/// Performs any necessary UI updates when TreeBomView is activated
			/// </summary>
			private void UpdateUI()
			{
				// Need to toggle visible before enabled to get the treelist enabled state
				// when we activate.
				m_control.TreeList.Visible = false;
				m_control.TreeList.Visible = true;
				m_control.TreeList.Enabled = true;

				m_control.m_ItemRevBomGridControl.Visible = false;
				m_control.m_ItemRevBomGridControl.Enabled = false;

				m_control.CanShowRefDesignators = false; // Not supported by tree view
				m_control.ShowRefDesignators = false; // Not supported by tree view
			}
		}

		/// <summary>
		/// Abstract base concrete implementation of a GridList
		/// </summary>
		protected class ListBomView : BaseBomView
		{
			public ListBomView(ItemRevBomControl control)
				: base(control)
			{
			}

			protected List<IExplorerObject> GetGridDataSource()
			{
				// Flattens BomUIMgr's grid data, a dictionary of lists keyed by string, into one
				// list by appending the lists in the dictionary's enumeration order.
				Dictionary<string, List<IExplorerObject>> indentedDataUIObjList = null;

				if (m_control != null && BomUIMgr != null)
					indentedDataUIObjList = BomUIMgr.GetGridDataSource(false);

				// Get a copy of the list so we can manipulate it without affecting the master copy
				List<IExplorerObject> itemsList = new List<IExplorerObject>(indentedDataUIObjList.Count);

				foreach (List<IExplorerObject> levelItemsList in indentedDataUIObjList.Values)
				{
					itemsList.AddRange(levelItemsList);
				}
				return itemsList;
			}


			/// <summary>
			/// Applies options for grid; allows overriding of PropertyProvider.
			/// </summary>
			/// <param name="provider">Specifies a specific PropertyProvider to use instead of the Data Model's.</param>
			protected void ApplyOptions(PropertyProvider provider = null)
			{
				// Fills the grid. The provider defaults to the data model grid's PropertyProvider;
				// the parts-only view passes its own. Cloaked rows are removed from the list,
				// setting the cloaked-on or cloaked-off flag as the tree does, and the warning is
				// updated before the driver is refilled. The driver's row-to-object maps are
				// captured afterwards for the grid handlers that look rows up, and the grid is
				// made visible last.
				BomGridDriver dataProvider = m_control.m_itemsGridOptions;
				if (provider == null)
				{
					provider = m_control.m_dataModelGrid.PropertyProvider;
				}

				if (dataProvider != null && provider != null)
				{
					dataProvider.SetContext(provider, null, true);

					List<IExplorerObject> itemsList = GetGridDataSource();

					List<IExplorerObject> portionsToCloak = new List<IExplorerObject>();
					m_control.m_hasCloakedOffRows = false;
					m_control.m_hasCloakedOnRows = false;
					foreach (IExplorerObject item in itemsList)
					{
						ItemUIObject itemObject = item as ItemUIObject;
						if (itemObject.IsItemRevision)
						{
							if (itemObject.ItemRevision.ItemRevision.IsCloaked)
							{
								portionsToCloak.Add(item);
								if (itemObject.GetIsIncludedInBOM(m_control.m_itemDataMgr))
								{
									m_control.m_hasCloakedOnRows = true;
								}
								else
								{
									m_control.m_hasCloakedOffRows = true;
								}
							}
						}
						else if (itemObject.BOMComponent.BOMComponent.IsCloaked)
						{
							portionsToCloak.Add(item);
							m_control.m_hasCloakedOffRows = true;
						}
					}

					// Removal happens after the scan so the list is not changed while it is being
					// enumerated.
					portionsToCloak.ForEach(item => itemsList.Remove(item));

					m_control.showCloakedWarningBasedOnRowFilter();

					dataProvider.ClearObjects();
					dataProvider.AddObjects(itemsList);
					m_control.m_rowToItemUIObjLookupTable = dataProvider.RowsToExplorerObjects;
					m_control.m_itemUIObjToRowLookupTable = dataProvider.ExplorerObjectsToRows;

					dataProvider.Apply();
				}

				UpdateUI();
			}

			/// <summary>
			/// Performs any necessary UI updates when ListBomView is activated
			/// </summary>
			private void UpdateUI()
			{
				// Reference designators are offered only when the data manager has them, and
				// without them the flag is turned off. The tree is hidden and disabled and the
				// grid shown and enabled.
				if (m_control.m_itemDataMgr != null)
				{
					m_control.CanShowRefDesignators = m_control.m_itemDataMgr.RefDesAvailable;

					if (!m_control.m_itemDataMgr.RefDesAvailable)
						m_control.ShowRefDesignators = false;
				}

				m_control.TreeList.Visible = false;
				m_control.TreeList.Enabled = false;

				m_control.m_ItemRevBomGridControl.Visible = true;
				m_control.m_ItemRevBomGridControl.Enabled = true;
			}
		}

		/// <summary>
		/// Concrete implementation of a GridList that shows single (file) level bom data
		/// </summary>
		protected class SingleListBomView : ListBomView
		{
			public SingleListBomView(ItemRevBomControl control)
				: base(control)
			{
				DisplayName = Resource.IDS_SINGLE_LEVEL_NAME;
			}

			/// <summary>
			/// Performs any necessary prework to activate this view
			/// </summary>
			protected override void DoActivate()
			{
				// Single-level view: flat list with single level on, the current reference
				// designator setting, the filter unlocked and the saved preference loaded.
				if (m_control == null || BomUIMgr == null)
					return;

				BomUIMgr.ShowRefDes = m_control.ShowRefDesignators;
				BomUIMgr.ShowSingleLevel = true;
				BomUIMgr.GenerateFlatlist();
				m_control.LockBomViewFilterToOnRows = false;
				m_control.loadOnOffFilterPreference();
			}

			/// <summary>
			/// Concrete implementation of the population of the GridList with all data
			/// </summary>
			protected override void DoPopulate()
			{
				// The grid model takes PersistentKeyGrid as context and its default provider is
				// used.
				m_control.m_dataModelGrid = ExplorerApp.Application.ExplorerTypeManager[typeof(ItemUIObject)] as ItemBomObjectType;
				m_control.m_dataModelGrid.Context = m_control.PersistentKeyGrid;
				ApplyOptions();
			}
		}

		/// <summary>
		/// Concrete implementation of a GridList that shows only items
		/// </summary>
		protected class PartsOnlyListBomView : ListBomView
		{
			public PartsOnlyListBomView(ItemRevBomControl control)
				: base(control)
			{
				DisplayName = Resource.IDS_PARTS_LIST_NAME;
			}

			/// <summary>
			/// Performs any necessary prework to activate this view
			/// </summary>
			protected override void DoActivate()
			{
				// Parts-only view: flat list across levels, filter locked to on rows and the saved
				// preference not loaded.
				if (m_control == null || BomUIMgr == null)
					return;

				BomUIMgr.ShowRefDes = m_control.ShowRefDesignators;
				BomUIMgr.ShowSingleLevel = false;
				BomUIMgr.GenerateFlatlist();
				m_control.LockBomViewFilterToOnRows = true;
			}

			/// <summary>
			/// Concrete implementation of the population of the GridList with only items
			/// </summary>
			protected override void DoPopulate()
			{
				// Uses the model's PartsOnlyPropertyProvider instead of the default provider.
				m_control.m_dataModelGrid = ExplorerApp.Application.ExplorerTypeManager[typeof(ItemUIObject)] as ItemBomObjectType;
				m_control.m_dataModelGrid.Context = m_control.PersistentKeyGrid;
				ApplyOptions(m_control.m_dataModelGrid.PartsOnlyPropertyProvider);
			}
		}
		#endregion // BomView Classes

		#region Enums

		/// <summary>
		/// Identifies supported BomViews so we can use it in a single grid view dropdown.
		/// </summary>
		protected enum BomViewType
		{
			AllItems = 0,
			NewItems = 1,
			UpdatedItems = 2,
		}

		/// <summary>
		/// Which rows the on/off filter shows.
		/// </summary>
		private enum OnOffRowFilterBehavior
		{
			/// <summary>
			/// The names, not the numbers, are stored as the user preference, through ToString in
			/// m_onOffRowFilterComboBox_SelectedValueChanged.
			/// </summary>
			ShowAll = 0,
			ShowOnOnly = 1,
			ShowOffOnly = 2,
		}
		#endregion // Enums

		private class BomViewImageComboBoxItem : ImageComboBoxItem
		{
			/// <summary>
			/// Value holds the view object itself; SelectActiveView and the combo handler compare
			/// it by reference with m_activeView. This constructor sets the image index; the other
			/// leaves it to UpdateBomViewCombo.
			/// </summary>
			public BomViewImageComboBoxItem(BaseBomView bomView, int imageIndex)
			{
				this.Value = bomView;
				this.Description = bomView.DisplayName;
				this.ImageIndex = imageIndex;
			}

			public BomViewImageComboBoxItem(BaseBomView bomView)
			{
				this.Value = bomView;
				this.Description = bomView.DisplayName;
			}
		}

		#region Methodss

		/// <summary>
		/// Makes sure value entered by user is valid date; if not set back to current date (last valid date)
		/// </summary>
		private void m_datePicker_Leave(object sender, EventArgs e)
		{
			// On leaving with an unparsable date the error is shown and the last validated date
			// restored; this assignment is not suppressed, so EditValueChanged runs and activates
			// the view with that date.
			if (!IsValidDate())
			{
				string csTitle = Resource.IDS_INVALID_DATE;
				string csMessage = Resource.IDS_INVALID_DATE_MESSAGE;
				Library.ShowError(csMessage, csTitle);
				m_datePicker.DateTime = m_currentSelectedValidatedDate;
			}
		}

		private bool IsDatePickerSetToToday()
		{
			// Compares the picker's displayed text, not its value, with the today text.
			string dateValue = m_datePicker.Text;
			return IsValueToday(dateValue);
		}

		private bool IsValueToday(string value)
		{
			// Ignores surrounding spaces and letter case.
			return (value.Trim().ToUpper() == Resource.IDS_BOM_DATE_TODAY.ToUpper());
		}

		private bool IsValidDate()
		{
			// The today text counts as valid; otherwise EditValue must convert with
			// Convert.ToDateTime. A null EditValue converts to DateTime.MinValue and so counts as
			// valid.
			try
			{
				//if date picker value is "Today" no need to parse it as date since .Today is valid
				if (IsDatePickerSetToToday())
				{
					return true;
				}
				else
				{
					DateTime date = Convert.ToDateTime(m_datePicker.EditValue);
					return true;
				}
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Shut off custom drawing methods from the tree list and
		/// grid view. The name is a bit deceptive. Turn off.
		/// Likely turned off to enhance performance as bulk set of
		/// values will occur before turning back on
		/// </summary>
		public void SuppressDrawing()
		{
			// Only the tree driver's custom draw handlers are disconnected; ResumeDrawing
			// reconnects them and can invalidate to repaint.
			if (m_itemsTreeListOptions != null)
				m_itemsTreeListOptions.DisconnectCustomDrawEvents();
		}

		/// <summary>
		/// Turn back on previously suppressed drawing functions
		/// </summary>
		/// <param name="invalidate"></param>
		public void ResumeDrawing(bool invalidate)
		{
			if (m_itemsTreeListOptions != null)
				m_itemsTreeListOptions.ReconnectCustomDrawEvents(invalidate);
		}
		#endregion

		#region Events
		protected virtual void m_onOffRowFilterComboBox_SelectedValueChanged(object sender, EventArgs e)
		{
			// Saves the chosen filter as the user preference, except while the parts-only view is
			// active, since that view locks the filter to on rows. Then it refilters tree nodes
			// and grid rows and updates the cloaked warning.
			ImageComboBoxItem item = m_onOffRowFilterComboBox.SelectedItem as ImageComboBoxItem;
			OnOffRowFilterBehavior filterValue = (OnOffRowFilterBehavior)(item.Value);
			if (!(m_activeView is PartsOnlyListBomView))
			{
				Library.ApplicationPreferences.Set(ITEM_REV_BOM_CONTROL_CATEGORY, ON_OFF_FILTER_VALUE_PREFERENCE, filterValue.ToString());
			}
			m_ItemRevBomTreeList.FilterNodes();
			m_ItemRevBomGridView.RefreshData();
			showCloakedWarningBasedOnRowFilter();
		}

		private void showCloakedWarningBasedOnRowFilter()
		{
			// Shows the parent ItemPreviewTabControl's popup message when cloaked rows exist that
			// the current filter would otherwise show: any cloaked row for ShowAll, cloaked off
			// rows for ShowOffOnly, cloaked on rows for ShowOnOnly. Example: ShowOnOnly with only
			// cloaked off rows hides the message. Hosted in any other parent, the method does
			// nothing.
			ImageComboBoxItem item = m_onOffRowFilterComboBox.SelectedItem as ImageComboBoxItem;
			OnOffRowFilterBehavior filterValue = (OnOffRowFilterBehavior)(item.Value);
			ItemPreviewTabControl itemPreviewTabControl = Parent as ItemPreviewTabControl;
			if (itemPreviewTabControl == null)
				return;
			switch (filterValue)
			{
				case OnOffRowFilterBehavior.ShowAll:
					if (m_hasCloakedOffRows || m_hasCloakedOnRows)
					{
						itemPreviewTabControl.ShowPopupMsgControl();
					}
					else
					{
						itemPreviewTabControl.HidePopupMsgControl();
					}
					break;
				case OnOffRowFilterBehavior.ShowOffOnly:
					if (m_hasCloakedOffRows)
					{
						itemPreviewTabControl.ShowPopupMsgControl();
					}
					else
					{
						itemPreviewTabControl.HidePopupMsgControl();
					}
					break;
				case OnOffRowFilterBehavior.ShowOnOnly:
					if (m_hasCloakedOnRows)
					{
						itemPreviewTabControl.ShowPopupMsgControl();
					}
					else
					{
						itemPreviewTabControl.HidePopupMsgControl();
					}
					break;
				default:
					//This shouldn't happen...
					break;
			}
		}

		/// <summary>
		/// PopulateTree and InvokeNodeExpanding detach this handler while they rebuild, so
		/// rebuilding does not overwrite the saved path.
		/// </summary>
		private void m_ItemRevBomTreeList_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
		{
			// save path for later use; this node is deleted when edit occurs and results saved
			// (java utility does an open and close)
			m_focusedNodePath = getNodePath(e.Node);
		}
		#endregion

		private void m_ItemRevBomTreeList_CustomDrawNodeCell(object sender, CustomDrawNodeCellEventArgs e)
		{
			// Greys cell text while the tree is disabled, as during a background expansion.
			if (!m_ItemRevBomTreeList.Enabled)
				e.Appearance.ForeColor = SystemColors.GrayText;
		}
	}

	/// <summary>
	/// Event data for ViewSelection, naming the kind of view selected.
	/// </summary>
	public class ViewSelectionEventArgs : EventArgs
	{
		private ViewSelectType m_activeViewType;

		public ViewSelectionEventArgs(ViewSelectType viewType)
		{
			m_activeViewType = viewType;
		}

		public ViewSelectType ViewSelectionType
		{
			get { return m_activeViewType; }
		}

		public enum ViewSelectType
		{
			/// <summary>
			/// Starts at 1, so the default value 0 matches no kind.
			/// </summary>
			TreeView = 1,
			ListView = 2,
		}
	}

	/// <summary>
	/// Event data for BomSelection; Context may be null when no single row is selected or in
	/// compare mode.
	/// </summary>
	public class BomSelectionEventArgs : EventArgs
	{
		private BomSelectionContext m_context;

		public BomSelectionEventArgs(BomSelectionContext context)
		{
			m_context = context;
		}

		public BomSelectionContext Context
		{
			get { return m_context; }
		}
	}

	/// <summary>
	/// Event data for BomSelectionChanged, carrying the control's BomSelectionSet list.
	/// </summary>
	public class BomSelectionChangedEventArgs : EventArgs
	{
		private List<BomSelectionContext> m_selection;

		public BomSelectionChangedEventArgs(List<BomSelectionContext> selection)
		{
			m_selection = selection;
		}

		public List<BomSelectionContext> Selection
		{
			get { return m_selection; }
		}
	}

	/// <summary>
	/// Setup data for the difference navigator: the number of differences and the current one; the
	/// control passes -1 as current after each population.
	/// </summary>
	public class BomNavigationSetupArgs : EventArgs
	{
		private int m_numDiffs;
		private int m_currDiff;

		public BomNavigationSetupArgs(int numDiffs, int currDiff)
		{
			m_numDiffs = numDiffs;
			m_currDiff = currDiff;
		}

		public int NumDiffs
		{
			get { return m_numDiffs; }
		}

		public int CurrDiff
		{
			get { return m_currDiff; }
		}
	}

	/// <summary>
	/// Carries the diff state of the difference just focused by SetGridDiffIndex or
	/// SetTreeDiffIndex.
	/// </summary>
	public class BomNavigationMessageArgs : EventArgs
	{
		private ItemUIObject.ItemUIDiffStates m_state;

		public BomNavigationMessageArgs(ItemUIObject.ItemUIDiffStates state)
		{
			m_state = state;
		}

		public ItemUIObject.ItemUIDiffStates State
		{
			get { return m_state; }
		}
	}

	#region Sizing helpers

	/// <summary>
	/// A dropdown used in the item revision tab.
	/// This class adds sizing functionality and additional properties.
	/// </summary>
	/// <typeparam name="TDataRow">Data row used to populate the drop down.</typeparam>
	public class ItemRevisionGridDropDownControl<TDataRow> : GridLookUpEdit
	{
		/// <summary>
		/// A indicator to provide initial form sizing rather than always being the default value.
		/// </summary>
		private Boolean IsInitialCalcPopupFormSize = true;
		/// <summary>
		/// Tooltip controller created for this control alone; OnEditValueChanged puts the selected
		/// row's text in its tooltip.
		/// </summary>
		DevExpress.Utils.ToolTipController m_toolTip;
		/// <summary>
		/// The default width of the dropdown on popup.
		/// </summary>
		private int m_popupDefaultWidth = 350;

		/// <summary>
		/// The default constructor.
		/// </summary>
		public ItemRevisionGridDropDownControl()
		{
			//remove the gridview specific column layout persistence in a dropdown.
			Properties.NullText = string.Empty;
			// Column moving, filtering, grouping, sorting and the column menu are turned off in
			// the popup grid.
			Properties.View.OptionsCustomization.AllowColumnMoving = false;
			Properties.View.OptionsCustomization.AllowFilter = false;
			Properties.View.OptionsCustomization.AllowGroup = false;
			Properties.View.OptionsCustomization.AllowSort = false;
			Properties.View.OptionsMenu.EnableColumnMenu = false;

			//Add tooltiip
			m_toolTip = new DevExpress.Utils.ToolTipController();
			m_toolTip.AddClientControl(this);
			this.ToolTipController = m_toolTip;
		}


		/// <summary>
		/// Calcluate popup form size.
		/// Does the initial form size calculations.
		/// </summary>
		/// <returns>form size</returns>
		protected override Size CalcPopupFormSize()
		{
			// Sizes the popup. While IsInitialCalcPopupFormSize is true and the default width is
			// positive, each call sets the popup to that width and the current minimum height; the
			// flag is cleared only in the branch for a non-positive width. Example: a control
			// resized to 200 pixels wide sets the minimum to 200 by 120, and the popup opens at
			// 350 by 120.
			if (PopupForm != null)
			{
				if (IsInitialCalcPopupFormSize)
				{
					if (m_popupDefaultWidth > 0)
					{
						//use the user setting
						PopupForm.Size = new Size(m_popupDefaultWidth, Properties.PopupFormMinSize.Height);
					}
					else
					{
						//use the auto setting width from the grid.
						PopupForm.Size = Properties.PopupFormMinSize;
						IsInitialCalcPopupFormSize = false;
					}
				}
				return PopupForm.Size;
			}
			else
			{
				return base.CalcPopupFormSize();
			}
		}

		/// <summary>
		/// Occurs when the control size changes. Does nothing it also recalc popup form size and set it
		/// correctly in CalcPopupFormSize.
		/// </summary>
		/// <param name="e">The event id.</param>
		protected override void OnSizeChanged(EventArgs e)
		{
			// The minimum popup size follows the control's width with a height of 120.
			base.OnSizeChanged(e);

			// recalc popup form size
			Properties.PopupFormMinSize = new Size(this.Width, 120);
		}

		/// <summary>
		/// Occurs when the edit value changes.
		/// </summary>
		protected override void OnEditValueChanged()
		{
			// After the base update, the tooltip shows the selected row's ToString, or is empty
			// with no selection, and SelectionChanged is raised with null event arguments.
			base.OnEditValueChanged();
			this.ToolTip = (this.EditValue == null) ? string.Empty : SelectedDataSource.ToString();
			//notify subscribers of SelectionChanged
			SelectionChanged?.Invoke(this, null);
		}

		/// <summary>
		/// Selection changed event.
		/// </summary>
		public event EventHandler SelectionChanged;

		/// <summary>
		/// Gets or sets the datasource for the dropdown.
		/// </summary>
		new public List<TDataRow> DataSource
		{
			// Hides the base DataSource; returns null when the editor's source is not a List of
			// TDataRow.
			get { return (this.Properties.DataSource == null) ? null : (this.Properties.DataSource as List<TDataRow>); }
			set { this.Properties.DataSource = value; }
		}

		/// <summary>
		/// Selects an object in the datasource and makes it the selected value.
		/// </summary>
		/// <param name="idx">Index o the object in the data source.</param>
		public void SelectDataSourceByIndex(int idx)
		{
			// Ignores negative or out-of-range indexes, so with three rows index 3 does nothing.
			// Setting EditValue raises OnEditValueChanged and with it SelectionChanged.
			if (idx < 0)
				return;

			List<TDataRow> ds = this.DataSource;

			if (ds == null || ds.Count <= idx)
				return;

			this.EditValue = ds[idx];
		}

		/// <summary>
		/// Gets the selected value as per the edit value.
		/// </summary>
		public TDataRow SelectedDataSource
		{
			// The default of TDataRow when nothing is selected, otherwise EditValue cast to
			// TDataRow.
			get { return (this.EditValue == null) ? default(TDataRow) : (TDataRow)this.EditValue; }
		}
	}

	#endregion
}
