using Autodesk.Connectivity.WebServices;
using Connectivity.Application.VaultBase;
using Connectivity.Common;
using Connectivity.Common.Windows;
using Connectivity.Explorer.Admin;
using Connectivity.Explorer.Document.Objects;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.Framework.GridDriver;
using Connectivity.Explorer.Framework.TreelistDriver;
using Connectivity.Explorer.Package.ImportExport;
using Connectivity.Request.Foundation;
using Connectivity.Services.ChangeOrder;
using Connectivity.Services.Item;
using Connectivity.Services.Item.BOMLinkAndRevisions;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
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

namespace Connectivity.Explorer.Item
{
    public partial class ItemRevBomControl : UserControl, IExportable, IPropertyEditor, IExplorerControl, ActiveControlObject, IPasteProvider, ICommandPlugin, ICustomExpandAll
    {
        #region BOMViewRegion

        protected void UpdateBomViewCombo()
        {
            // Views are reset before the combo is rebuilt so that no view keeps state from the
            // data it showed before.
            ResetViews();
            m_structureComboBox.Properties.Items.Clear();
            m_structureImageList.Images.Clear();
            for (int i = 0; i < m_bomViews.Count; i++)
            {
                BaseBomView curView = m_bomViews[i];
                if (m_showRefDes && curView is TreeBomView)
                {
                    continue;
                }
                BomViewImageComboBoxItem item = new BomViewImageComboBoxItem(curView);
                m_structureImageList.Images.Add(curView.Image);
                if (m_showRefDes)
                {
                    // TreeBomView is skipped when m_showRefDes is set, so the image list has one
                    // image fewer than m_bomViews. Subtracting one keeps the indexes aligned, but
                    // only if that skipped view is at position 0. For example, with views [Tree,
                    // Grid] the Grid item gets index 0.
                    item.ImageIndex = i - 1;
                }
                else
                {
                    item.ImageIndex = i;
                }

                m_structureComboBox.Properties.Items.Add(item);
            }
        }

        protected void ResetViews()
        {
            foreach (BaseBomView v in m_bomViews)
            {
                v.Reset();
            }
        }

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

        private void SetFormFont()
        {
            Font myFont = Connectivity.Common.SystemFonts.IconTitleFont;
            m_styleController.Appearance.Font = myFont;
            m_styleController.AppearanceDropDown.Font = myFont;
        }

        private void UpdateStateFromGrid()
        {
            m_itemsTreeListOptions.Customizer.State = m_itemsGridOptions.Customizer.State;
        }

        #region DiffRegion

        private void SetGridDiffIndex(int index)
        {
            // Callers pass a 1-based position, while diff indexes are 0-based; a value of 0 or
            // less means no diff is selected. For example, index 3 focuses the item with DiffIndex
            // 2.
            m_gridDiffIndex = index - 1;
            m_itemsGridOptions.DiffIndex = m_gridDiffIndex;

            if (m_gridDiffIndex >= 0)
            {
                List<ItemUIObject> diffRowsList = m_bomUIMgr.DiffRowList;
                // The method returns before the refresh when the requested position is past the
                // end of the diff list, so the grid keeps its old look.
                if (diffRowsList.Count < index)
                {
                    return;
                }

                for (int i = 0; i < m_ItemRevBomGridView.DataRowCount; i++)
                {
                    DataRowView row = m_ItemRevBomGridView.GetRow(i) as DataRowView;
                    ItemUIObject item = m_rowToItemUIObjLookupTable[row.Row] as ItemUIObject;
                    // The item must match the diff index and also still be in the current diff
                    // list, because DiffIndex values set by an earlier rebuild can remain on other
                    // rows.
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
            // The refresh runs even when nothing is focused, so that a change in the diff
            // highlight index is redrawn.
            m_ItemRevBomGridControl.Refresh();
            m_ItemRevBomGridControl.RefreshDataSource();
        }

        //This function will rebuild the list of items which are diffs, based on the latest list of diff item numbers
        public void RebuildDiffHandleList()
        {
            // Diff indexes follow the grid's current row order, including sorting and filtering.
            // After the view is re-sorted, this must run again for next and previous to walk the
            // rows in order.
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
            m_bomUIMgr.DiffRowList = DiffRowList;
        }

        // rebuilds the tree nodes list which are to be diff
        public void RebuildDiffNodesList()
        {
            int diffIndex = 0;
            List<TreeListNode> treeDiffNodesList = new List<TreeListNode>();
            int prevNodesCount = 0;

            if (m_ItemRevBomTreeList.Nodes.Count > 0)
            {
                // NodeCount counts every descendant of the first root only, not the root itself.
                // Nodes under any other root are not walked.
                NodeCount(m_ItemRevBomTreeList.Nodes[0], ref prevNodesCount);
                TreeListNode curNode = m_ItemRevBomTreeList.MoveFirst();
                if (m_treeDiffNodesList.Count > 0)
                {
                    // The walk starts with MoveNext, so the first node is never tested. Visiting
                    // the nodes in display order numbers the diffs top to bottom from 0.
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
            // When the tree is empty, or there was no earlier diff list, this leaves an empty list
            // and every diff index is dropped.
            m_treeDiffNodesList = treeDiffNodesList;
        }

        private void NodeCount(TreeListNode node, ref int nodeCount)
        {
            foreach (TreeListNode childnode in node.Nodes)
            {
                if (childnode.Nodes.Count > 0)
                {
                    NodeCount(childnode, ref nodeCount);
                }
            }
            // Every child adds one, and the recursion adds the grandchildren. For a root with 2
            // children, one of which has 3 children, the count is 5.
            nodeCount = nodeCount + node.Nodes.Count;
        }

        #endregion DiffRegion

        private void BuildSelectionContextFromGrid()
        {
            ItemUIObject selected = m_itemsGridOptions.GetFocusedObject() as ItemUIObject;
            if (selected != null && selected.ItemRevision != null && CompareMode == false)
            {
                if (!selected.IsBOMComponent && !selected.IsItemRevision)
                {
                    // A focused row must wrap an item revision or a BOM component, because the
                    // selection context commands need one of the two.
                    throw new Exception("ItemUIObject does not contain either ItemRevision or BomComponent");
                }

                m_bomSelectionContext = new BomSelectionContext();
                m_bomSelectionContext.SelectedItemUIObj = selected;

                if (selected.Parent != null)
                {
                    m_bomSelectionContext.SelectionParent = selected.Parent;
                }
                // The grid has no hierarchy to give, so Root stays null and SelectionIndex is -1,
                // unlike the values taken from the tree.
                m_bomSelectionContext.Root = null;
                m_bomSelectionContext.SelectionIndex = -1;

                m_bomSelectionContext.SelectedItemQty = selected.GetQuantity(m_itemDataMgr);
            }
        }

        private void m_itemsGridOptions_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            int[] selIndex = m_ItemRevBomGridView.GetSelectedRows();
            // The selection context is built only for exactly one selected row, outside compare
            // mode, and never for a read-only version in edit mode. Listeners receive null
            // otherwise.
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

        private void m_itemsGridOptions_MouseDown(object sender, MouseEventArgs e)
        {
            Point p = new Point(e.X, e.Y);
            GridHitInfo hitInfo = m_ItemRevBomGridView.CalcHitInfo(p);
            // A press on the group panel or a group column starts a drag or regroup, so the
            // release that follows must not open a menu or toggle AddToCO.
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
                ItemUIObject currItemUIObjf = m_itemsGridOptions.GetRowExplorerObject(m_ItemRevBomGridView.FocusedRowHandle) as ItemUIObject;

                if (currItemUIObjf != null)
                {
                    // Only Add and Remove swap with each other; any other AddToCO value is left as
                    // it is. The object is then replaced and applied so the icon column redraws.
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

                    if (hitInfo.InColumn || hitInfo.HitTest == GridHitTest.GroupPanel)
                    {
                        if (!CompareMode)
                        {
                            m_ItemRevBomGridControl.Focus();
                            UpdateState();
                            m_currGridColumn = hitInfo.Column;
                            // In normal mode a right click on a header or the group panel only
                            // focuses the grid and remembers the column. In compare mode it falls
                            // through to the row check below.
                            return; // don't handle context menu for columns
                        }
                    }
                    if (hitInfo.InRow)
                    {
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

                        // In ADD_FROM_CO_MODE none of the branches above creates a menu, except
                        // the go-to-folder case, so this supplies the related-item menu.
                        if (menu == null && Mode == ComponentMode.ADD_FROM_CO_MODE)
                        {
                            menu = CommandManager.CreateContextMenu(this, ExplorerApp.Application.CommandConfiguration, "ItemForCO.AddRelatedItemGridViewMenu");
                        }

                        if (menu != null)
                        {
                            // ShowPopup is followed by a CloseUp subscription and then Dispose.
                            // The handler is attached after the popup has been shown.
                            menu.ShowPopup(Cursor.Position);
                            menu.CloseUp += new EventHandler(GridViewMenu_CloseUp);
                            menu.Dispose();
                        }
                    }
                }
        }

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
            if (CompareMode && m_dataChangeType == DataChangedEventArgs.DataChangedType.SETCOMPARETO)
            {
                // Diff handles are rebuilt only after a compare target has been set. Other data
                // changes keep the existing indexes.
                RebuildDiffHandleList();
            }

            IExplorerObject topLeftObject = null;
            // A selection saved before the refresh wins over the current focus, and it is used
            // only once.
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

            if (BomNavigationSetup != null && m_isBomNavigationSetUp == true)
            {
                BomNavigationSetup(this, new BomNavigationSetupArgs(m_bomUIMgr.DiffRowList.Count, -1));
            }
        }

        private void UpdateStateFromTree()
        {
            this.m_itemsGridOptions.Customizer.State = this.m_itemsTreeListOptions.Customizer.State;
        }

        private void PopulateTree()
        {
            // The handler is detached while nodes are cleared and added, so focus changes caused
            // by the rebuild do not fire selection logic. It is attached again at the end.
            m_ItemRevBomTreeList.FocusedNodeChanged -= new FocusedNodeChangedEventHandler(m_ItemRevBomTreeList_FocusedNodeChanged);
            // The scroll position is saved before clearing and restored after rebuilding, so the
            // view does not jump to the top.
            int topVisibleNodeIndex = m_ItemRevBomTreeList.TopVisibleNodeIndex;
            m_itemsTreeListOptions.ClearObjects();
            m_treeNodeLookupTable = new Dictionary<long, List<TreeListNode>>();
            m_pathToNode = new Dictionary<string, TreeListNode>();
            m_cookieKeyToItemUIObjLookupTable = new Dictionary<long, ItemUIObject>();
            m_expandedTreeNodesByKey.Clear();

            List<ItemUIObject> rootUIObjList = m_bomUIMgr.GetTreeData();
            m_dataModelTree =
                ExplorerApp.Application.ExplorerTypeManager[typeof(ItemUIObject)] as ItemBomObjectType;

            m_dataModelTree.Context = PersistentKeyTree;

            m_itemsTreeListOptions.SetContext(m_dataModelTree.PropertyProvider, null, true);
            long firstRootCookie = -1;
            m_treeDiffKeysList.Clear();
            foreach (ItemUIObject rootUIObject in rootUIObjList)
            {
                long cookie = m_itemsTreeListOptions.AddObject(rootUIObject, -1, rootUIObject.GetImageInfo(m_itemDataMgr));
                // Each root gets a placeholder header, which gives it an expand button before its
                // children are loaded.
                m_itemsTreeListOptions.AddHeader(cookie, string.Empty, FrameworkImages.GetImageInfo(FrameworkImages.ImageIds16.redo));
                m_cookieKeyToItemUIObjLookupTable.Add(cookie, rootUIObject);
                if (firstRootCookie == -1)
                {
                    firstRootCookie = cookie;
                }
                // The cloaked flags are reset for each root before the warning is evaluated, so
                // the warning reflects the last root and not flags left over from an earlier
                // population.
                m_hasCloakedOffRows = false;
                m_hasCloakedOnRows = false;
                showCloakedWarningBasedOnRowFilter();
            }

            if (m_itemsTreeListOptions != null)
            {
                m_itemsTreeListOptions.Apply();
            }

            m_treeDiffNodesList = new List<TreeListNode>();
            for (int i = 0; i < m_treeDiffKeysList.Count; i++)
            {
                // Cookies are mapped to nodes only after Apply, because the nodes exist only from
                // then on.
                m_treeDiffNodesList.Add(m_itemsTreeListOptions.GetTreeNodeFromKey(m_treeDiffKeysList[i]));
            }

            if (ComponentModeExtensionMethods.IsEditOrNewMode(Mode) && !CompareMode)
            {
                // The child order is recorded only for editable, non-compare views, so that
                // reordering can later be compared with it.
                SaveChildIIDsOrder();
            }

            // Expand the first root node
            if (firstRootCookie != -1)
            {
                TreeListNode firstNode = m_itemsTreeListOptions.GetTreeNodeFromKey(firstRootCookie);
                ExpandNodeWhenTreeReady(firstNode);
            }
            m_ItemRevBomTreeList.TopVisibleNodeIndex = topVisibleNodeIndex;
            m_ItemRevBomTreeList.FocusedNodeChanged += new FocusedNodeChangedEventHandler(m_ItemRevBomTreeList_FocusedNodeChanged);
        }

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
            // The tree, date picker, structure and row-filter combos stay disabled until something
            // enables them again; only the checked-out tree and grid data are cleared here.
            m_datePicker.Enabled = false;
            m_structureComboBox.Enabled = false;
            m_onOffRowFilterComboBox.Enabled = false;
        }

        /// <summary>
        /// This is async void, so callers are not told when the node gets expanded, and nothing
        /// catches exceptions thrown after the await.
        /// </summary>
        private async void ExpandNodeWhenTreeReady(TreeListNode rootNode)
        {
            if (rootNode == null)
            {
                return;
            }
            // ConfigureAwait(true) brings the code back to the UI thread, because the TreeListNode
            // must only be touched there.
            await WaitUntilTreePopulated().ConfigureAwait(true);
            // The control can be closed while the wait runs. Expanding a node of a disposed tree
            // would throw, so the step is skipped.
            if(!IsDisposed)
            {
                rootNode.Expanded = true;
            }            
        }

        private Task WaitUntilTreePopulated()
        {
            // The wait runs on a pool thread so the UI thread is not blocked. SpinUntil gives up
            // after 1000 ms, so the node may be expanded while population is still running.
            return Task.Run(() =>
                            {
                                if (m_itemsTreeListOptions.IsPopulating)
                                {
                                    System.Threading.SpinWait.SpinUntil(() => { return !m_itemsTreeListOptions.IsPopulating; }, 1000);
                                }
                            });
        }

        private void BuildNextLevelTree(long cookie, ItemUIObject currItem, List<long> treeDiffKeysList, bool expandAll, Dictionary<long, ItemUIObject> cookieKeyToItemUIObjLookupTable)
        {
            if (currItem == null)
            {
                return;
            }

            // Cancellation is checked before the possibly slow child fetch and again for each
            // child, so that a cancelled worker stops quickly.
            if (m_workerThread.CancellationPending)
            {
                return;
            }
            List<ItemUIObject> childList = currItem.GetChildren();
            // find children as get first level children has been called instead of from some where else
            if (!expandAll)
            {
                // When the children are missing and the row reports that it has some, only the
                // first level is fetched here. The new links are merged into Links without
                // duplicates.
                if (childList == null || !childList.Any())
                {
                    if (currItem.BomRow.CldHasCldren)
                    {
                        List<ItemIterationDependency> currentLinks = null;
                        BOMViewEditOptions currentEditOption = BOMViewEditOptions.GetFirstLevel | BOMViewEditOptions.GetHideRevControlledRows;
                        m_bomUIMgr.CreateChildrenTree(m_itemDataMgr, Mode, currItem, CurrentlySelectedBOMDate, CurrentlySelectedBOMType, currentEditOption, out currentLinks);
                        if (m_bomUIMgr.Links != null)
                        {
                            // currentLinks may be null, so an empty sequence stands in for it
                            // during the union.
                            this.Links = m_bomUIMgr.Links.Union(currentLinks ?? Enumerable.Empty<ItemIterationDependency>()).ToList();
                        }
                        childList = currItem.GetChildren();
                    }
                }
            }
            if (childList == null || !childList.Any())
            {
                return;
            }
            foreach (ItemUIObject child in childList)
            {
                if (m_workerThread.CancellationPending)
                {
                    // The partial cookie map is dropped on cancel so that a half-built lookup is
                    // never used.
                    cookieKeyToItemUIObjLookupTable.Clear();
                    return;
                }

                //Item is item rev type and item rev is cloaked
                if (child.IsItemRevision && child.ItemRevision.ItemRevision.IsCloaked)
                {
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
                    // A cloaked BOM component is always counted as excluded (off), whatever its
                    // inclusion state is.
                    m_hasCloakedOffRows = true;
                }
                //Show the item in the tree if it is not cloaked
                else
                {
                    long childCookie = m_itemsTreeListOptions.AddObject(child, cookie, child.GetImageInfo(m_itemDataMgr));
                    cookieKeyToItemUIObjLookupTable[childCookie] = child;
                    if (!expandAll && child.BomRow.CldHasCldren && !CompareMode)
                    {
                        // A placeholder header lets a node with children that are not loaded yet
                        // show an expander. Compare mode loads everything, so it needs none.
                        m_itemsTreeListOptions.AddHeader(childCookie, string.Empty, FrameworkImages.GetImageInfo(FrameworkImages.ImageIds16.redo));
                    }
                    if (CompareMode && child.DiffIndex >= 0)
                    {
                    // A cookie is appended only when the slot for this DiffIndex is missing or
                    // holds -1. An existing entry is never overwritten, so the first node with a
                    // given diff wins.
                    if (treeDiffKeysList.Count <= child.DiffIndex || treeDiffKeysList[child.DiffIndex] == -1)
                        treeDiffKeysList.Add(childCookie);
                    }

                    // Recursion happens only when expanding everything or comparing; otherwise
                    // children load lazily on expand.
                    if (expandAll || CompareMode)
                    {
                    BuildNextLevelTree(childCookie, child, treeDiffKeysList, expandAll, cookieKeyToItemUIObjLookupTable);
                    }
                }
            }
        }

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

        private void SaveAllBomRowsToLookupTables()
        {
            if (m_cookieKeyToItemUIObjLookupTable != null)
            {
                // The master key table is rebuilt from the cookie map, because tree nodes are new
                // after every population. Path entries are overwritten by key rather than cleared.
                ClearLookupTables();
                foreach (KeyValuePair<long, ItemUIObject> pair in m_cookieKeyToItemUIObjLookupTable)
                {
                    long cookie = pair.Key;
                    ItemUIObject item = pair.Value;
                    long masterkey = (long)item.MasterKey;
                    TreeListNode rootTreeListNode = m_itemsTreeListOptions.GetTreeNodeFromKey(cookie);
                    string path = getNodePath(rootTreeListNode);
                    AddNodeToLookupTables(rootTreeListNode, masterkey, path);
                }
            }
        }

        private void AddNodeToLookupTables(TreeListNode node, long masterKey, string nodePath)
        {
            m_pathToNode[nodePath] = node;
            // One master key can map to several nodes, because the same item can occur under
            // different parents.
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
            // A value is valid only if it is non-empty, parses under the current culture, and is
            // zero or more. Zero is accepted.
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

        private void SetTreeDiffIndex(int index)
        {
            m_treeDiffIndex = index - 1;
            m_itemsTreeListOptions.DiffIndex = m_treeDiffIndex;

            if (m_treeDiffIndex >= 0)
            {
                // There is no bounds check. The 1-based index must not exceed
                // m_treeDiffNodesList.Count, or this throws.
                TreeListNode curNode = m_treeDiffNodesList[m_treeDiffIndex];
                if (curNode != null)
                {
                    m_itemsTreeListOptions.SetFocus(curNode);
                    ItemUIObject diffitem = curNode.Tag as ItemUIObject;
                    // DiffIndex is read before the null check on diffitem, so a node whose Tag is
                    // not an ItemUIObject throws here.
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

        private void BuildSelectionContextFromTree()
        {
            TreeListNode selectedNode = null;

            if (m_overrideTreeListNode == null)
            {
                TreeListMultiSelection multiSelect = m_ItemRevBomTreeList.Selection;
                // Without an override node, the first node of the tree selection is used.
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
            // A root node has no parent, so its SelectionIndex stays 0.
            if (parentNode != null)
            {
                TreeListNodes childrens = parentNode.Nodes;
                index = childrens.IndexOf(selectedNode);
            }

            if (!selectedItem.IsItemRevision && !selectedItem.IsBOMComponent)
            {
                throw new Exception("ItemUIObject does not contain either ItemRevision or BomComponent");
            }

            m_bomSelectionContext = new BomSelectionContext();
            m_bomSelectionContext.SelectedItemUIObj = selectedItem;
            m_bomSelectionContext.SelectionParent = parentNode != null ? (ItemUIObject)parentNode.Tag : null;
            m_bomSelectionContext.Root = root != null ? (ItemUIObject)root.Tag : null;
            m_bomSelectionContext.SelectionIndex = index;

            // GetQuantity is converted to a string, so the Double branch never runs and the value
            // is always parsed back with Double.Parse in the current culture.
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
                // A click in the ItemIncluded_BomRow check column keeps a multiple selection, so
                // the checkbox can act on all selected rows.
                if (!(hitInfo.HitInfoType == HitInfoType.Cell && hitInfo.Column.FieldName.Equals("ItemIncluded_BomRow")))
                {
                    var treeSelection = m_ItemRevBomTreeList.Selection;
                    // A plain left click on a cell or column while several rows are selected
                    // collapses the selection, which Control+click does not do.
                    if ((treeSelection.Count > 1) && ModifierKeys != Keys.Control && e.Button == MouseButtons.Left)
                    {
                        if (hitInfo.HitInfoType == HitInfoType.Column || hitInfo.HitInfoType == HitInfoType.Cell)
                            m_ItemRevBomTreeList.Selection.Clear();
                    }
                }
            }
        }

        private void m_itemsTreeListOptions_SelectionChanged(object sender, EventArgs e)
        {
            var treeSelection = m_ItemRevBomTreeList.Selection;
            // The same rule applies as for the grid: a context is built only for one selected node
            // outside compare mode and never for a read-only version in edit mode.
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

        private void ItemRevBomTreeList_GiveFeedback(object sender, GiveFeedbackEventArgs e)
        {
            // Default drag cursors are turned off here, so cursor feedback while dragging is left
            // to other handlers.
            e.UseDefaultCursors = false;
        }
    }
}
