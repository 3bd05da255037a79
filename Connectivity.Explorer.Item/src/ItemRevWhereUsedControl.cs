using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Nodes;
using Connectivity.Application.VaultBase;
using Connectivity.Explorer.Framework;
using Connectivity.Services.Item;

namespace Connectivity.Explorer.Item
{
    /// <summary>
    /// The where-used tab of an item: the items whose latest bill of materials uses the item, each
    /// opening to the items that use it in turn.
    /// </summary>
    public class ItemRevWhereUsedControl : UserControl, IExplorerControl
    {
        public const string SERVICE_NAME = "Item WhereUsed Tree";

        private readonly DevExpress.XtraTreeList.TreeList m_treeList = new DevExpress.XtraTreeList.TreeList();
        private readonly ExplorerSelectionContainer m_selectionSet = new ExplorerSelectionContainer();
        private WhereUsedTreeDriver m_driver;
        private ItemRevisionExplorerObject m_itemRevision;
        private ItemRevision m_shownRevision;
        // The revisions listed, by iteration id: kept over refills so the change-order marks
        // (AddToCO) set on them stay.
        private readonly Dictionary<long, ItemRevision> m_revisions = new Dictionary<long, ItemRevision>();

        public ItemRevWhereUsedControl()
        {
            m_treeList.Dock = DockStyle.Fill;
            Controls.Add(m_treeList);
        }

        public DateTime CurrentlySelectedDate { get; set; }

        public BOMLinkAndRevisions.BOMType CurrentlySelectedType { get; set; }

        public bool EnableContextMenu { get; set; }

        public IExplorerDataModel ExplorerDataModel { get; set; }

        public ComponentMode Mode { get; set; }

        public bool IsInDialog { get; set; }

        private WhereUsedTreeDriver Driver
        {
            get
            {
                if (m_driver == null)
                {
                    m_driver = new WhereUsedTreeDriver(m_treeList, SERVICE_NAME, Mode);
                    m_driver.SelectionSet = m_selectionSet;
                }
                return m_driver;
            }
        }

        public ICustomizer Customizer
        {
            get { return Driver.Customizer; }
        }

        public CommandProviderSet DefaultProviderSet
        {
            get { return Driver.DefaultProviderSet; }
        }

        public CommandProviderSet CommandProviders
        {
            get { return Driver.DefaultProviderSet; }
        }

        public ExplorerSelectionSet SelectionSet
        {
            get { return m_selectionSet; }
        }

        public Control Control
        {
            get { return this; }
        }

        public ISelectionProvider SelectionProvider
        {
            get { return m_selectionSet; }
        }

        public void Activate(IExplorerObject activatedObject)
        {
            m_itemRevision = activatedObject as ItemRevisionExplorerObject;
        }

        public void Deactivate()
        {
            m_itemRevision = null;
        }

        public void SetSelection(IExplorerObject selection, SetSelectionCallback callback = null)
        {
            m_selectionSet.Clear();
            if (selection != null)
                m_selectionSet.Add(selection, true);
        }

        /// <summary> The revision whose users are listed. </summary>
        public void PopulateItemRevDropDown(ItemRevision itemRevision)
        {
            m_shownRevision = itemRevision;
        }

        /// <summary> Lists again the items using the revision shown (two levels: its users and theirs). </summary>
        public void Repopulate(bool refresh)
        {
            ItemRevision revision = m_shownRevision ?? (m_itemRevision == null ? null : m_itemRevision.ItemRevision);
            ItemDataMgr dataMgr = ExplorerDataModel as ItemDataMgr;
            if (revision == null && dataMgr != null)
                revision = dataMgr.GetTargetItemRevision(false);
            Driver.ClearObjects();
            if (revision != null)
            {
                foreach (ItemRevision parent in ItemServices.Instance.GetWhereUsedItemRevisions(ConnectionManager.Instance.Connection, revision.MasterID))
                {
                    long key = Driver.AddObject(new ItemRevisionExplorerObject(Listed(parent)), -1);
                    foreach (ItemRevision grandParent in ItemServices.Instance.GetWhereUsedItemRevisions(ConnectionManager.Instance.Connection, parent.MasterID))
                        Driver.AddObject(new ItemRevisionExplorerObject(Listed(grandParent)), key);
                }
            }
            Driver.Apply();
        }

        /// <summary> Lists the users again, keeping the change-order marks made. </summary>
        public void Populate()
        {
            Repopulate(false);
        }

        /// <summary>
        /// The instance to list for a revision: the data manager's (which the change-order dialog
        /// marks too), else the one listed before, else the revision itself.
        /// </summary>
        private ItemRevision Listed(ItemRevision revision)
        {
            ItemDataMgr dataMgr = ExplorerDataModel as ItemDataMgr;
            ItemRevision shared = dataMgr == null ? null : dataMgr.GetTipItemRevisionByMasterID(revision.MasterID);
            if (shared != null && shared.IterationID == revision.IterationID)
                return shared;
            ItemRevision listed;
            if (m_revisions.TryGetValue(revision.IterationID, out listed))
                return listed;
            m_revisions[revision.IterationID] = revision;
            return revision;
        }

        /// <summary> Every item revision listed, each once. </summary>
        public List<ItemRevision> GetFullItemRevisionList()
        {
            List<ItemRevision> result = new List<ItemRevision>();
            foreach (object row in Driver.GetObjects())
            {
                ItemRevisionExplorerObject itemRev = row as ItemRevisionExplorerObject;
                if (itemRev != null && !result.Contains(itemRev.ItemRevision))
                    result.Add(itemRev.ItemRevision);
            }
            return result;
        }

        public IList GetSelectedTreeListNodes()
        {
            return new List<TreeListNode>(m_treeList.Selection);
        }

        /// <summary> Shows the changed check boxes (add-from-change-order mode only). </summary>
        public void UpdateDataSourceAfterChangeCheckType()
        {
            if (Mode != ComponentMode.ADD_FROM_CO_MODE)
                return;
            m_treeList.Selection.Clear();
            Driver.Apply();
        }

        /// <summary> Sets hasChecked or hasUnchecked by the revision's change-order mark (a flag once set stays). </summary>
        public void QueryItemRevExplorerObjectCheckState(IExplorerObject explorerObject, ref bool hasChecked, ref bool hasUnchecked)
        {
            ItemRevisionExplorerObject itemRev = explorerObject as ItemRevisionExplorerObject;
            if (itemRev == null)
                return;
            if (itemRev.ItemRevision.AddToCO == ItemRevision.AddToCOTypes.Consider)
                hasChecked = true;
            else if (itemRev.ItemRevision.AddToCO == ItemRevision.AddToCOTypes.Dont_Consider)
                hasUnchecked = true;
        }

        /// <summary> Marks the revision; false when it is Disallow or already so marked. </summary>
        public bool ChangeItemRevExplorerObjectCheckState(IExplorerObject explorerObject, ItemRevision.AddToCOTypes addToCOType)
        {
            ItemRevisionExplorerObject itemRev = explorerObject as ItemRevisionExplorerObject;
            if (itemRev == null || itemRev.ItemRevision.AddToCO == ItemRevision.AddToCOTypes.Disallow || itemRev.ItemRevision.AddToCO == addToCOType)
                return false;
            itemRev.ItemRevision.AddToCO = addToCOType;
            return true;
        }
    }
}
