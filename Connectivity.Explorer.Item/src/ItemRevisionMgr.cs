using System;
using System.Collections.Generic;
using System.Linq;

using Connectivity.Application.VaultBase;
using Connectivity.Services.Item;
using Connectivity.Request.Foundation.Currency;

namespace Connectivity.Explorer.Item
{
    //##ModelId=4BCD807F0036
    public class ItemRevisionMgr
    {
        /// <summary> The master id that marks the synthetic root of an occurrence tree and heads its paths; no real row has it. </summary>
        public enum OccurrencePathFlag : long
        {
            ROOT_NODE = -1,
        }

        /// <summary> The parent occurrence id of a top-level occurrence, which has none (an unset id). </summary>
        public enum OccurrenceParentFlag : long
        {
            HIGHEST_PARENT = 0,
        }

        //##ModelId=4BCD807F0047
        private Dictionary<long, ItemRevision> m_itemRevisionList =
            new Dictionary<long, ItemRevision>();

        //##ModelId=4BCD807F005B
        private Dictionary<long, ItemRevision> m_tipItemRevisionList =
        new Dictionary<long, ItemRevision>();

        //##ModelId=4BCD807F005C
        private Dictionary<long, List<ItemRevision>> m_itemRevisionHistoryList =
            new Dictionary<long, List<ItemRevision>>();

        //##ModelId=4BCD807F0065
        public ItemRevisionMgr()
        {
        }

        internal void Clear()
        {
            m_itemRevisionList.Clear();
            m_tipItemRevisionList.Clear();
            m_itemRevisionHistoryList.Clear();
        }

        internal bool Exists(long itemIterationId)
        {
            return m_itemRevisionList.ContainsKey(itemIterationId);
        }

        internal void Add(ItemRevision itemRevision, bool replace)
        {
            // Any existing history is captured before Remove, which drops the history entry when
            // replace is true.
            List<ItemRevision> itemHistory =new List<ItemRevision>();

            if (m_itemRevisionHistoryList.ContainsKey(itemRevision.MasterId))
            {
                itemHistory = m_itemRevisionHistoryList[itemRevision.MasterId];
            }

            if (replace)
            {
                Remove(itemRevision);
            }

            // Without replace, an iteration already cached is kept as it is and the tip map is not
            // touched.
            if (!m_itemRevisionList.ContainsKey(itemRevision.IterationID))
            {
                m_itemRevisionList.Add(itemRevision.IterationID, itemRevision);
                UpdateTipItemRevisions(itemRevision);
            }

            // History is put back only when it was removed by replace and held entries; the new
            // revision is then added to it by UpdateItemRevisionHistory.
            if (!m_itemRevisionHistoryList.ContainsKey(itemRevision.MasterId)
                && itemHistory.Count > 0)
            {
                m_itemRevisionHistoryList.Add(itemRevision.MasterId, itemHistory);
                UpdateItemRevisionHistory(itemRevision);
            }
        }

        internal void Add(IEnumerable<ItemRevision> itemRevisionList, bool replace)
        {
            foreach (ItemRevision itemRevision in itemRevisionList)
            {
                Add(itemRevision, replace);
            }
        }

        internal void Remove(List<ItemRevision> itemRevisionList)
        {
            foreach (ItemRevision itemRevision in itemRevisionList)
            {
                Remove(itemRevision);
            }
        }

        internal void Remove(ItemRevision itemRevision)
        {
            m_itemRevisionList.Remove(itemRevision.IterationID);
            // Removing one iteration drops the whole history and the tip entry for its master, so
            // both are rebuilt on the next request.
            m_itemRevisionHistoryList.Remove(itemRevision.MasterID);
            m_tipItemRevisionList.Remove(itemRevision.MasterID);
        }

        internal ItemRevision Get(long itemIterationId)
        {
            ItemRevision itemRev = null;
            m_itemRevisionList.TryGetValue(itemIterationId, out itemRev);

            return itemRev;
        }

        private void PopulateTipItemRevisionList()
        {
            // The tip map is loaded from the server only while it is empty; once it holds any
            // entry, later calls return the cache.
            if (m_tipItemRevisionList.Count == 0)
            {
                // Passing true makes server results replace any cached iteration with the same ID.
                List<ItemRevision> itemRevisionList = AcquireItemRevisions(ItemServices.Instance.GetTipItemRevisions(ConnectionManager.Instance.Connection), true);
                foreach (ItemRevision rev in itemRevisionList)
                {
                    m_tipItemRevisionList.Add(rev.MasterID, rev);
                }
            }
        }

        internal Dictionary<long, ItemRevision> GetTipItemRevisionMap()
        {
            PopulateTipItemRevisionList();

            //Note this return the local map and therefore should not be modified
            return m_tipItemRevisionList;
        }

        internal List<ItemRevision> GetTipItemRevisionList()
        {
            PopulateTipItemRevisionList();
            return new List<ItemRevision>(m_tipItemRevisionList.Values);
        }

        internal List<ItemRevision> GetAllItemRevisionList()
        {
            if (m_itemRevisionList != null)
            {
                return new List<ItemRevision>(m_itemRevisionList.Values);
            }

            return null;
        }

        internal void SetTipItemRevisionList(List<ItemRevision> tipItemRevisionList)
        {
            Add(tipItemRevisionList, false);
        }


        internal ItemRevision GetTipItemRevision(long masterId, bool refresh = false)
        {
            ItemRevision itemRevision = null;

            // With refresh, or on a cache miss, the server is asked; a cached tip is returned only
            // when refresh is false.
            if (!refresh && m_tipItemRevisionList.ContainsKey(masterId))
            {
                itemRevision = m_tipItemRevisionList[masterId];
            }
            else
            {
                try
                {
                    itemRevision = ItemServices.Instance.GetTipItemRevision(ConnectionManager.Instance.Connection, masterId, false);
                }
                catch (Exception e)
                {
                    // On a server failure a stale tip for this master is dropped before the
                    // exception is re-thrown, so the next call goes to the server.
                    if (m_tipItemRevisionList.ContainsKey(masterId))
                        this.Remove(m_tipItemRevisionList[masterId]);
                    throw e;
                }
                if (itemRevision != null)
                {
                    // Add with replace = refresh replaces the cached iteration when refreshing;
                    // the tip map then keeps the higher iteration ID.
                    this.Add(itemRevision, refresh);
                }
            }

            return itemRevision;

        }

        internal List<ItemRevision> GetTipItemRevisions(IEnumerable<long> masterIds, bool refresh = false)
        {
            HashSet<long> masterIdsToQueryFrom = new HashSet<long>();

            //Find what item revisions are already cached
            Dictionary<long, ItemRevision> itemRevisionDict = new Dictionary<long, ItemRevision>();
            foreach (long mId in masterIds)
            {
                if (!refresh && m_tipItemRevisionList.ContainsKey(mId))
                {
                    itemRevisionDict[mId] = m_tipItemRevisionList[mId];
                }
                else
                {
                    // Duplicate IDs in masterIds are asked for once, as the HashSet keeps one
                    // copy.
                    masterIdsToQueryFrom.Add(mId);
                }
            }

            //Go to the server for any not in the cache
            if (masterIdsToQueryFrom != null && masterIdsToQueryFrom.Count > 0)
            {
                List<ItemRevision> itemRevisionList = ItemServices.Instance.GetTipItemRevisions(ConnectionManager.Instance.Connection, masterIdsToQueryFrom.ToList<long>(), false);

                if (itemRevisionList != null)
                {
                    //Cache those retrieved items
                    foreach (ItemRevision itemRev in itemRevisionList)
                    {
                        itemRevisionDict[itemRev.MasterId] = itemRev;
                        this.Add(itemRev, refresh);
                    }
                }
            }

            //Re-Map the items retrieved to the requested order
            List<ItemRevision> itemRevisions = new List<ItemRevision>();
            // Results follow the order of masterIds, with duplicates repeated; IDs the server did
            // not return are left out, so the list can be shorter.
            foreach (long mId in masterIds)
            {
                if (itemRevisionDict.ContainsKey(mId))
                {
                    itemRevisions.Add(itemRevisionDict[mId]);
                }

            }

            return itemRevisions;
        }

        internal void SyncTipItemRevisions()
        {
            if (m_tipItemRevisionList.Count == 0) return;
            ItemRevision tipItemRevision = null;
            foreach (ItemRevision itemRevision in m_itemRevisionList.Values)
            {
                if (m_tipItemRevisionList.ContainsKey(itemRevision.MasterID))
                {
                    tipItemRevision = m_tipItemRevisionList[itemRevision.MasterID];
                    // The tip for each master is the iteration with the highest IterationID; e.g.
                    // a cached tip of 120 is replaced by a cached iteration 130.
                    if (tipItemRevision.IterationID < itemRevision.IterationID)
                    {
                        m_tipItemRevisionList.Remove(itemRevision.MasterID);
                    }
                    else
                    {
                        continue;
                    }
                }

                m_tipItemRevisionList.Add(itemRevision.MasterID, itemRevision);
            }
        }

        internal List<ItemRevision> GetItemRevisionHistory(ItemRevision itemRevision)
        {
            return GetItemRevisionHistory(itemRevision, false);
        }

        internal List<ItemRevision> GetItemRevisionHistory(ItemRevision itemRevision, bool forceQueryServer)
        {
            List<ItemRevision> itemRevisionList = null;

            bool masterIdExists = m_itemRevisionHistoryList.ContainsKey(itemRevision.MasterID);
            bool iterationIdExists = false;
            if (masterIdExists)
            {
                List<ItemRevision> imHistoryTemp = m_itemRevisionHistoryList[itemRevision.MasterID];
                ItemRevision irTemp = imHistoryTemp.FirstOrDefault(x=> x.EntityIterationId==itemRevision.EntityIterationId);
                iterationIdExists = irTemp != null;
            }

            // The server is asked when forced, when no history is cached for the master, or when
            // the cached history lacks this iteration.
            if (forceQueryServer || (!masterIdExists || !iterationIdExists))
            {
                itemRevisionList = AcquireItemRevisions(ItemServices.Instance.GetItemRevisionHistory(ConnectionManager.Instance.Connection, itemRevision), forceQueryServer);

                if (m_itemRevisionHistoryList.ContainsKey(itemRevision.MasterID))
                {
                    m_itemRevisionHistoryList.Remove(itemRevision.MasterID);
                }

                // The caller's LinkInfo is copied onto the matching iteration in the fresh
                // history, as the server result does not keep it.
                if (itemRevision.LinkInfo != null)
                {
                    foreach (ItemRevision item in itemRevisionList)
                    {
                        if (item.IterationID == itemRevision.IterationID)
                        {
                            item.LinkInfo = itemRevision.LinkInfo;
                        }
                    }
                }

                m_itemRevisionHistoryList.Add(itemRevision.MasterID, itemRevisionList);
            }


            // A copy is returned so callers cannot change the cached history list.
            return new List<ItemRevision>(m_itemRevisionHistoryList[itemRevision.MasterID]);
        }

        internal List<ItemRevision> GetItemIterationHistory(ItemRevision itemRevision)
        {
            List<ItemRevision> itemRevList = new List<ItemRevision>();

            // Only iterations already in the local cache are scanned; no server call is made.
            foreach(ItemRevision item in m_itemRevisionList.Values){
                if (itemRevision.MasterID == item.MasterID)
                {
                    itemRevList.Add(item);
                }
            }
            return itemRevList;
        }

        internal void SetItemRevisionHistory(ItemRevision itemRevision, List<ItemRevision> history)
        {
            // The history entries are cached first; that can start a new history for this master,
            // which the lines below replace with the given list.
            Add(history, false);

            m_itemRevisionHistoryList.Remove(itemRevision.MasterID);
            m_itemRevisionHistoryList.Add(itemRevision.MasterID, history);
        }

        internal void UpdateTipItemRevisions(ItemRevision itemRevision)
        {
            if (m_tipItemRevisionList.ContainsKey(itemRevision.MasterID))
            {
                ItemRevision tipItemRevision = m_tipItemRevisionList[itemRevision.MasterID];
                // Only a strictly higher iteration ID replaces the tip; an equal or lower one is
                // ignored.
                if (itemRevision.IterationID > tipItemRevision.IterationID)
                {
                    m_tipItemRevisionList.Remove(itemRevision.MasterID);
                }
                else
                {
                    return;
                }
            }

            m_tipItemRevisionList.Add(itemRevision.MasterID, itemRevision);
        }

        internal void UpdateItemRevisionHistory(ItemRevision newItem)
        {
            if (m_itemRevisionHistoryList.ContainsKey(newItem.MasterID))
            {
                List<ItemRevision> itemHistory = m_itemRevisionHistoryList[newItem.MasterID];

                if (itemHistory.Count > 0)
                {
                    //Avoid duplicates
                    ItemRevision lastItemRev = itemHistory[itemHistory.Count - 1];
                    // If the last entry has the same RevisionID it is swapped for the new one, so
                    // one revision keeps only its newest iteration.
                    if (newItem.RevisionID == lastItemRev.RevisionID)
                        itemHistory.Remove(lastItemRev);
                }

                itemHistory.Add(newItem);
            }
        }

        internal List<ItemRevision> AcquireItemRevisions(List<ItemRevision> itemRevisions,bool replaceExisting)
        {
            List<ItemRevision> acquiredRevisions = new List<ItemRevision>();

            foreach(ItemRevision itemRevision in itemRevisions){

                if (replaceExisting || !m_itemRevisionList.ContainsKey(itemRevision.EntityIterationId))
                {
                    // EntityIterationId is the cache key here while other methods use IterationID,
                    // so both must hold the same value.
                    m_itemRevisionList[itemRevision.EntityIterationId] = itemRevision;
                    acquiredRevisions.Add(itemRevision);
                }
                else
                {
                    acquiredRevisions.Add(m_itemRevisionList[itemRevision.EntityIterationId]);
                }
            }

            return acquiredRevisions;
        }

        internal ItemRevision AcquireItemRevision(ItemRevision itemRevision)
        {
            // An iteration that is already cached wins, so callers get the one shared instance
            // rather than the one they passed in.
            if (m_itemRevisionList.ContainsKey(itemRevision.IterationID))
            {
                return m_itemRevisionList[itemRevision.IterationID];
            }

            m_itemRevisionList.Add(itemRevision.IterationID, itemRevision);
            return itemRevision;
        }
    }

    public class Metric
    {
        public Metric(){}

        public Metric(long id, string name)
        {
            this.m_id = id;
            this.m_name = name;
        }

        private long m_id;
        public long Id
        {
            get { return m_id; }
        }

        private string m_name;
        public string Name
        {
            get { return m_name; }
        }



    }
}
