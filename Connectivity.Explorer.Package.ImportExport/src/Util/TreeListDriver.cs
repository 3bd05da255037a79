/*
 * Fills a DevExpress TreeList from a BOM hierarchy and keeps each BOMItemInfo's Succeed flag in
 * step with the row's check status. Callers set ItemInfoCollection and VirtualRootBom, then call
 * InitializeTree. Each row stores its BOMItemInfo in Tag and shows the title and number, revision,
 * status, change, state and lifecycle, where ItemIndex selects the ItemInfo. changeBomStatus
 * writes a row's status back into its BOM entry, and SelectedItems walks the BOM to collect every
 * item whose entry has Succeed set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Connectivity.Explorer.Package.ImportExport.Server;
using Connectivity.Explorer.Package.ImportExport.Objects;

namespace Connectivity.Explorer.Package.ImportExport.Util
{
    using DevExpress.XtraTreeList;
    using DevExpress.XtraTreeList.Nodes;

    public class TreeListDriver
    {
        /// <summary>
        /// Values stored in each row's status column: CHECKED and HALFCHECKED mean selected,
        /// UNCHECK means the user left it out, and DISABLE blocks selection.
        /// </summary>
        enum exportCheckStatus
        {
            UNCHECK,
            CHECKED,
            HALFCHECKED,
            DISABLE
        };
        enum exportChangeStatus
        {
            CHANGEDBYPARENT,
            UNCHANGED
        };
        List<ItemInfo> m_itemInfoCollection;
        BOMItemInfo m_virtualRootBom;
        List<ItemInfo> m_selectedItems;
        TreeList m_treeList;

        /// <summary>
        /// Depth-first walk that adds each item whose BOM entry has Succeed set and that is not yet
        /// in the list. It descends into every child even when the parent is not selected, so a
        /// selected child under an unselected parent is still collected.
        /// </summary>
        private void GetSelectedItems(BOMItemInfo root, ref List<ItemInfo> selectedItems)
        {
            foreach (BOMItemInfo subNode in root.BOM)
            {
                if (subNode.Succeed && (false == selectedItems.Contains(m_itemInfoCollection[subNode.ItemIndex])))
                {
                    selectedItems.Add(m_itemInfoCollection[subNode.ItemIndex]);
                }
                GetSelectedItems(subNode, ref selectedItems);
            }
        }

        public void GetExportItems()
        {
            m_selectedItems = new List<ItemInfo>();
            GetSelectedItems(m_virtualRootBom, ref m_selectedItems);
        }

        /// <summary>
        /// A null treeList is stored but leaves the tree unbuilt; VirtualRootBom and
        /// ItemInfoCollection must already be set, since the build indexes into both.
        /// </summary>
        public void InitializeTree(TreeList treeList, bool bRestrictState)
        {
            m_treeList = treeList;
            if (null != m_treeList)
            {
                InitialTree(m_virtualRootBom.BOM, bRestrictState);
            }
        }

        /// <summary>
        /// Appends one top-level row for each child of the virtual root and recurses into its BOM.
        /// It then expands every node, all between BeginUpdate and EndUpdate so the control redraws
        /// once.
        /// </summary>
        private void InitialTree(List<BOMItemInfo> rootItems, bool bRestrictState)
        {
            m_treeList.BeginUpdate();

            foreach (BOMItemInfo bomItem in rootItems)
            {
                // Top-level entries are their own RootRow; PopulateTree copies this reference down
                // to every descendant.
                bomItem.RootRow = bomItem;
                ItemInfo rootItem = m_itemInfoCollection[bomItem.ItemIndex];

                string itemTitleAndNumber = string.Empty;
                // Builds "Title:Number", for example "Bracket:100", or just the number when the
                // title is empty.
                if (rootItem.Title != string.Empty)
                {
                    itemTitleAndNumber = itemTitleAndNumber + rootItem.Title + ":";
                }
                itemTitleAndNumber = itemTitleAndNumber + rootItem.Number;

                exportCheckStatus status = exportCheckStatus.UNCHECK;
                exportChangeStatus change = exportChangeStatus.UNCHANGED;

                // Items that are neither Consumable nor Obsolete set the restricted flag on their
                // entry.
                if (false == rootItem.Consumable && false == rootItem.Obsolete)
                {
                    bomItem.TreeContainsRestrictedState = true;
                }

                // The order matters: the restriction is checked before Succeed, so a restricted
                // row is disabled and unselected even if it was marked to succeed.
                if (bRestrictState && bomItem.TreeContainsRestrictedState)
                {
                    status = exportCheckStatus.DISABLE;
                    bomItem.Succeed = false; ;
                }
                else if (bomItem.Succeed)
                {
                    status = exportCheckStatus.CHECKED;
                }
                else if (bomItem.RestrictionStatus == Objects.RestrictionStatus.Ignore)
                {
                    status = exportCheckStatus.UNCHECK;
                }
                else
                {
                    status = exportCheckStatus.DISABLE;
                }

                string revision = rootItem.RevisionNumber;
                string state = m_itemInfoCollection[bomItem.ItemIndex].State;
                string lifecycle = m_itemInfoCollection[bomItem.ItemIndex].LifecycleDefinition;

                TreeListNode subNode = m_treeList.AppendNode(new object[] { itemTitleAndNumber, revision, status, change, state, lifecycle }, null);
                subNode.Tag = bomItem;

                PopulateTree(subNode, bRestrictState);
            }

            m_treeList.ExpandAll();

            m_treeList.EndUpdate();
        }

        /// <summary>
        /// Marks the node and everything under it as DISABLE and clears Succeed on each tagged BOM
        /// entry. It reaches only nodes already appended when it is called.
        /// </summary>
        private void DisableTree(TreeListNode node)
        {
            node.SetValue("status", exportCheckStatus.DISABLE);
            BOMItemInfo currNode = (BOMItemInfo)node.Tag;
            if (null != currNode)
            {
                currNode.Succeed = false;
            }
            foreach (TreeListNode subNode in node.Nodes)
            {
                DisableTree(subNode);
            }
        }

        /// <summary>
        /// Appends a row for each BOM child of the node's entry, then recurses, so the tree mirrors
        /// the BOM depth-first.
        /// </summary>
        private void PopulateTree(TreeListNode node, bool bRestrictState)
        {
            BOMItemInfo currNodeBom = (BOMItemInfo)node.Tag;

            foreach (BOMItemInfo bomItem in currNodeBom.BOM)
            {
                bomItem.RootRow = currNodeBom.RootRow;
                ItemInfo currItem = m_itemInfoCollection[bomItem.ItemIndex];

                string itemTitleAndNumber = string.Empty;
                if (currItem.Title != string.Empty)
                {
                    itemTitleAndNumber = itemTitleAndNumber + currItem.Title + ":";
                }
                itemTitleAndNumber = itemTitleAndNumber + currItem.Number;

                exportCheckStatus status = exportCheckStatus.UNCHECK;
                exportChangeStatus change = exportChangeStatus.UNCHANGED;

                // The first restricted child found, when restriction is on, disables the whole
                // top-level subtree built so far through node.RootNode.
                if (!bomItem.TreeContainsRestrictedState && !currItem.Consumable && !currItem.Obsolete)
                {
                    bomItem.TreeContainsRestrictedState = true;
                    if (bRestrictState)
                    {
                        DisableTree(node.RootNode);
                    }
                }

                if (bRestrictState && bomItem.TreeContainsRestrictedState)
                {
                    status = exportCheckStatus.DISABLE;
                    bomItem.Succeed = false; ;
                }
                else if (bomItem.Succeed)
                {
                    status = exportCheckStatus.CHECKED;
                }
                else
                {
                    status = exportCheckStatus.DISABLE;
                    // A checked parent with a child that did not succeed becomes HALFCHECKED,
                    // showing it is only partly selected.
                    if (exportCheckStatus.CHECKED == (exportCheckStatus)node.GetValue("status"))
                    {
                        node.SetValue("status", exportCheckStatus.HALFCHECKED);
                    }
                }

                string revision = currItem.RevisionNumber;
                string state = currItem.State;
                string lifecycle = currItem.LifecycleDefinition;

                TreeListNode subNode = m_treeList.AppendNode(new object[] { itemTitleAndNumber, revision, status, change, state, lifecycle }, node);
                subNode.Tag = bomItem;

                PopulateTree(subNode, bRestrictState);
            }
        }

        public List<ItemInfo> ItemInfoCollection
        {
            set
            {
                m_itemInfoCollection = value;
            }
            get
            {
                return m_itemInfoCollection;
            }
        }

        public BOMItemInfo VirtualRootBom
        {
            set
            {
                m_virtualRootBom = value;
            }
            get
            {
                return m_virtualRootBom;
            }
        }

        /// <summary>
        /// Copies a row's status into its BOM entry: CHECKED or HALFCHECKED selects it and clears
        /// the restriction, UNCHECK deselects it and marks it Ignore, and DISABLE leaves the entry
        /// unchanged.
        /// </summary>
        public void changeBomStatus(TreeListNode node)
        {
            BOMItemInfo md = (BOMItemInfo)node.Tag;
            if (exportCheckStatus.CHECKED == (exportCheckStatus)node.GetValue("status") || exportCheckStatus.HALFCHECKED == (exportCheckStatus)node.GetValue("status"))
            {
                md.Succeed = true;
                md.RestrictionStatus = RestrictionStatus.None;
            }
            else if (exportCheckStatus.DISABLE != (exportCheckStatus)node.GetValue("status"))
            {
                md.Succeed = false;
                md.RestrictionStatus = RestrictionStatus.Ignore;
            }
        }

        /// <summary>
        /// Rebuilds the list on every read, so it reflects the latest Succeed flags.
        /// </summary>
        public List<ItemInfo> SelectedItems
        {
            get
            {
                GetExportItems();
                return m_selectedItems;
            }
        }
    }
}
