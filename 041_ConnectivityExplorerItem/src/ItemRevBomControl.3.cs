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


namespace Connectivity.Explorer.Item
{
    public partial class ItemRevBomControl : UserControl, IExportable, IPropertyEditor, IExplorerControl, ActiveControlObject, IPasteProvider, ICommandPlugin, ICustomExpandAll
    {
        /// <summary>
        /// Routes each BOM data-change notification to the matching targeted update of the tree or
        /// grid. Only SETITEMREV and SETCOMPARETO rebuild the active view; every other kind patches
        /// the existing rows in place. The handled change type is recorded only when no branch
        /// returns early.
        /// </summary>
        private void m_bomUIMgr_DataChangedListener(object sender, DataChangedEventArgs e)
        {
            // Cleared on entry so that only a full rebuild leaves the navigation flag set; every
            // other change type ends with it false.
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
                        // Swaps the leading master key of the focused path for the focused item's
                        // current master key and keeps everything from the first colon on. This
                        // assumes the stored path exists in m_pathToNode and contains a colon.
                        m_focusedNodePath = itemCheck.MasterKey + m_focusedNodePath.Remove(0, m_focusedNodePath.IndexOf(":"));
                    }
                    // A rebuilt tree no longer lines up with the old comparison rows, so both diff
                    // positions go back to -1 in the fields and in the view options.
                    m_treeDiffIndex = -1;
                    m_gridDiffIndex = -1;
                    m_itemsTreeListOptions.DiffIndex = m_treeDiffIndex;
                    m_itemsGridOptions.DiffIndex = m_gridDiffIndex;
                    // If previous tree node process is still in progress, issue worker thread cancel request.
                    if (m_activeView is TreeBomView && m_workerThread != null)
                    {
                        // The cancel request is only issued, not awaited, so Populate may start
                        // while the old worker is still finishing.
                        m_workerThread.CancelAsync();
                    }
                    m_activeView.Populate();
                }
                else if (e.ChangeType == DataChangedEventArgs.DataChangedType.CHANGEQTY)
                {
                    List<ItemUIObject> modifiedItems = e.AddedItems;
                    // Nothing was modified, so the handler returns without marking the control
                    // dirty or recording the change type.
                    if (modifiedItems == null || modifiedItems.Count == 0)
                    {
                        return;
                    }
                    List<TreeListNode> nodes = null;
                    // One master can appear under several parents, so every node registered for
                    // that master key gets the new quantity.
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
                                // Drawing is suspended once for each master key that matches, and
                                // the finally block resumes it even if a SetValue call throws.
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
                    List<ItemUIObject> modifiedItems = e.ModifiedItems;
                    PropertyValue m_sourcePropertyValue = e.PropertyValue;
                    // Without a property value there is no column to write, so the handler returns
                    // without changes.
                    if (modifiedItems == null || modifiedItems.Count == 0 || m_sourcePropertyValue == null)
                    {
                        return;
                    }

                    try
                    {
                        m_itemsTreeListOptions.SuspendDraw();

                        List<TreeListNode> nodes = null;
                        // Several modified items can share one master key; tracking the keys
                        // already handled writes each master's nodes only once.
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
                                            // The property's system name is used as the tree
                                            // column field name.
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
                    // Uses the override node when one is set, otherwise the first selected node.
                    // Its parent's child order, as shown, becomes the reference order for every
                    // other occurrence of that parent.
                    TreeListNode tempNode = m_overrideTreeListNode == null ? m_ItemRevBomTreeList.Selection[0] : m_overrideTreeListNode;
                    TreeListNode parentNode = tempNode.ParentNode;
                    ItemUIObject parentUIObject = parentNode.Tag as ItemUIObject;
                    if (parentUIObject != null)
                    {
                        List<string> modifiedCurrencyKeyOrder = new List<string>();
                        foreach (TreeListNode node in parentNode.Nodes)
                        {
                            ItemUIObject modChildItem = node.Tag as ItemUIObject;
                            // Collects the children's keys in their current display order under
                            // the edited parent.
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
                                        // Add throws if two children under one parent share a key,
                                        // and the indexer below throws if another occurrence lacks
                                        // one of the reference keys.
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
                    // The tree view updates the selected nodes; any other view updates the
                    // selected grid rows by handle.
                    if (m_activeView is TreeBomView)
                    {
                        TreeListMultiSelection multiSelAdd = m_ItemRevBomTreeList.Selection;
                        foreach (TreeListNode node in multiSelAdd)
                        {
                            // Assumes every selected node carries an ItemUIObject; a node without
                            // one throws here.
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
                    List<IExplorerObject> selection = new List<IExplorerObject>();

                    // An override node outside the current selection is deleted by itself;
                    // otherwise the whole selection is deleted.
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

                    List<ItemUIObject> rowsToRemove = new List<ItemUIObject>();
                    // Rows are gathered first and deleted afterwards, so the tree is not changed
                    // while the iterator walks it. Every occurrence that shares a BOM link master
                    // id is removed.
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

                    try
                    {
                        rowsToRemove.ForEach(delegate(ItemUIObject r)
                        {
                            m_itemsTreeListOptions.DeleteObject(r);
                        });
                        // Skipped if a delete throws, so a failed removal leaves the control not
                        // dirty.
                        m_blnDirty = true;
                    }
                    catch (Exception)
                    {
                        // If this results in invalid operation exception which can happen in certain cases of modifying bom order,
                        // Do Nothing.
                    }
                    // Runs even when deletion failed, so the saved order reflects what is left in
                    // the tree.
                    SaveChildIIDsOrder();
                }
                else if (e.ChangeType == DataChangedEventArgs.DataChangedType.ADDITEM)
                {
                    // The first modified item is the target parent. The new node is the first
                    // occurrence of an added item whose parent row has the target's BOM link id.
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
                                    // The break ends only the key loop; the check below ends the
                                    // outer loop once a match is found.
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
                    foreach (ItemUIObject item in e.AddedItems)
                    {
                        List<long> treeKeys = m_itemsTreeListOptions.GetTreeKeysFromExplorerObject(item);
                        foreach (long treeKey in treeKeys)
                        {
                            TreeListNode currNode = m_itemsTreeListOptions.GetTreeNodeFromKey(treeKey);
                            // The new state is written before FilterNodes, so the filter sees the
                            // current included flags.
                            currNode.SetValue("ItemIncluded_BomRow", item.GetIsIncludedInBOM(m_itemDataMgr).ToString());
                        }
                    }
                    // Reapplies the tree filter so rows whose inclusion changed are shown or
                    // hidden.
                    m_ItemRevBomTreeList.FilterNodes();
                    m_blnDirty = true;
                }
                else if (e.ChangeType == DataChangedEventArgs.DataChangedType.ASSIGNCOMPTOITEM)
                {
                    m_blnDirty = true;
                }
                else if (e.ChangeType == DataChangedEventArgs.DataChangedType.REASSIGNITEM)
                {
                    m_blnDirty = true;
                }

                // Recorded for every handled change type, including ones with no matching branch,
                // unless a branch returned early.
                m_dataChangeType = e.ChangeType;
            }
            finally
            {
                // Logged in finally, so the finish message is written on early returns and on
                // exceptions as well.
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
            // A new manager is created only if one existed before. The reorder and dirty state
            // below is reset in either case.
            if (m_bomUIMgr != null)
            {
                m_bomUIMgr = new BomUIMgr(m_itemDataMgr, m_dataModelTree, m_mode);
                m_bomUIMgr.Parent = this;
                // Listening to the new manager is what keeps the view current after the refresh.
                // The old manager's subscription is not removed here.
                m_bomUIMgr.DataChangedListener += new DataChangedEventHandler(m_bomUIMgr_DataChangedListener);

                // Remove read connection
                m_itemDataMgr.RemoveTargetOverrideItemIterationId(OverrideContextName);

                // Force connect again.
                m_itemDataMgr.GetCorrectTargetItemRevision(OverrideContextName, true);

                // Rebuilds the view from the reconnected data before the dirty and reorder flags
                // are cleared.
                Repopulate(true);
            }

            m_isReordered = false;
            // After the refresh the BOM order counts as the saved one, so the view is neither
            // reordered nor dirty.
            m_isRestoredOrder = true;
            m_blnDirty = false;
        }

        protected override void Dispose(bool disposing)
        {
            // Unregisters from the active control manager before the base disposal runs.
            ExplorerApp.Application.ActiveControlManager.RemoveControl(this);

            if (m_itemsTreeListOptions != null)
            {
                // The handlers are detached, and the filter delegate cleared, so the customizer
                // holds no references back to this control.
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
