/*
 * Supplies the item-revision part of a change order's associated records. GetAssociatedRecords
 * either loads revisions from the server by the order's item iteration ids or picks item records
 * out of an already loaded list. AddSelectedObjects turns search results into new item records,
 * pulling in further masters from the server, showing restrictions and skipping items already on
 * the order. RemoveSelectedObjects takes item records off and queues those that were on the order
 * originally for deletion. Both edit the caller's associatedCORecords in place and then write it
 * back to the order through COAssociatedRecordUtils.
 */
using System;
using System.Collections.Generic;
using Connectivity.Services.ChangeOrder;
using Connectivity.Services.Item;
using Connectivity.Explorer.Document;
using Connectivity.Services.Document;
using _Application = Connectivity.Application.VaultBase;
using _Services = Connectivity.Services;
using System.Linq;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.Item;
using Autodesk.DataManagement.Client.Framework.Currency;

namespace Connectivity.Explorer.ChangeOrderFW
{
    /// <summary>
    /// Provide data source for Item Revisions referenced in CO
    /// </summary>
    class COAssociatedRecordItemsViewer : ICOAssociatedRecordViewer
    {
        #region member
        private ItemDataMgr m_itemDataMgr = new ItemDataMgr();
        #endregion
        #region ICOAssociatedRecordDataSourceProvider Members

        public List<ICOAssociatedRecord> GetAssociatedRecords(ChangeOrder currentCO, List<ICOAssociatedRecord> allAssociatedRecords, bool forceRefresh)
        {
            List<ICOAssociatedRecord> associatedRecords = new List<ICOAssociatedRecord>();
            try
            {
                // A refresh asks the server again; otherwise the item records are picked out of
                // allAssociatedRecords, which is left unchanged.
                if (forceRefresh)
                {
                    List<ItemRevision> displayItemRevisions = new List<ItemRevision>();
                    if (currentCO.ItemIterationIds != null && currentCO.ItemIterationIds.Count > 0)
                    {
                        List<ItemRevision> itemRevisions = m_itemDataMgr.BulkGetItemRevisionsByIterationIDs(currentCO.ItemIterationIds);
                        // A cancelled or closed order shows exactly the revisions it recorded; in
                        // any other state the revisions are passed through
                        // BulkGetLatestItemRevisions first.
                        List<ItemRevision> tmpItemRevs = (currentCO.StateName == "Cancelled" || currentCO.StateName == "Closed") ? itemRevisions : m_itemDataMgr.BulkGetLatestItemRevisions(itemRevisions);

                        // Cloaked revisions are dropped from both the records and
                        // AssociatedItemMasterIds.
                        displayItemRevisions.AddRange(tmpItemRevs.Where(i => !i.IsCloaked));
                    }
                    foreach (ItemRevision item in displayItemRevisions)
                    {
                        //701 syncing. keep track of all item masterids added to CO
                        if (!currentCO.AssociatedItemMasterIds.Contains(item.MasterID))
                                currentCO.AssociatedItemMasterIds.Add(item.MasterID);
                            associatedRecords.Add(new COAssociatedRecordItem(item, currentCO.Id));
                        }
                    }
                else
                {
                // Records of every other type are skipped here; the multi viewer gathers those
                // from its other children.
                foreach (ICOAssociatedRecord record in allAssociatedRecords)
                {
                    if (record is COAssociatedRecordItem)
                        {
                        associatedRecords.Add(record);
                    }
                }
            }
            }
            catch (Exception e)
            {
                // The exception is stored, not rethrown, and the records built before the failure
                // are still returned, so a caller must read Excption to tell a partial or empty
                // list from a complete one.
                Excption = e;
            }
            return associatedRecords;
        }

        public void AddCOAssociatedRecordDataSourceProvider(ICOAssociatedRecordViewer provider)
        {
            // This viewer is a leaf; only the multi viewer accepts child viewers.
            throw new NotSupportedException();
        }

        public string Name
        {
            get
            {
                return Resource.COAssoRecordDSItemsProvider;
            }
        }

        public void SetInitialSearchProvider(AdvancedSearchForm searchForm)
        {
            if (searchForm == null)
                return;
            List<PropertyProvider> providers = new List<PropertyProvider>();
            PropertyProvider provider = ExplorerApp.PropertyManager.GetProviderCache(typeof(Item.ItemRevisionExplorerObject));
            searchForm.SetInitialSearchProvider(provider);
        }

        /// <summary>
        /// get itemRevisionExplorerobject from search and add them to CO
        /// </summary>
        public List<ICOAssociatedRecord> AddSelectedObjects(ChangeOrder currentCO, System.Collections.ArrayList selectedObjects, Dictionary<CORecordsTabControl.RecordType, List<ICOAssociatedRecord>> deleteRecords, List<ICOAssociatedRecord> associatedCORecords)
        {
            
            // Nothing is added for an empty selection, a missing order, or a selection that holds
            // no item revisions.
            if (selectedObjects == null || selectedObjects.Count == 0 || currentCO == null)
                return new List<ICOAssociatedRecord>();
            //get all item masters
            List<long> itemMasters = new List<long>();
            //need find out tip
            List<ItemRevisionExplorerObject> itemRevs = new List<ItemRevisionExplorerObject>();
            foreach (IExplorerObject selectedObj in selectedObjects)
            {
                ItemRevisionExplorerObject itemRev = selectedObj as ItemRevisionExplorerObject;
                if (itemRev != null)
                {
                    itemRevs.Add(itemRev);
                    itemMasters.Add(itemRev.ItemRevision.MasterId);
                }
            }
            if (itemMasters.Count == 0)
                return new List<ICOAssociatedRecord>();
            //need filter online
            itemMasters = _Services.ChangeOrder.COServices.Instance.GetUnreleasedChildMasterIDsByItemMasterIDs(_Application.ConnectionManager.Instance.Connection, currentCO.Id, itemMasters, true);
            // The master ids returned for the selected masters and this order replace the list,
            // and their tip revisions are appended to the selection; a null or empty reply adds
            // nothing.
            if (itemMasters != null && itemMasters.Count > 0)
            {
                List<ItemRevision> tipItemRevs = _Services.Item.ItemServices.Instance.GetTipItemRevisionsByMasterIds(_Application.ConnectionManager.Instance.Connection, itemMasters);
                foreach (ItemRevision rev in tipItemRevs)
                {
                    itemRevs.Add(new ItemRevisionExplorerObject(rev));
                }
            }

            //get all items that will be deleted
            List<ItemRevision> deletedItems = new List<ItemRevision>();
            // deleteRecords must hold an Item key, or the indexer throws KeyNotFoundException.
            // Revisions queued for deletion are collected so that re-adding one of them skips the
            // checks below.
            foreach(ICOAssociatedRecord record in deleteRecords[CORecordsTabControl.RecordType.Item])
            {
                COAssociatedRecordItem itemRecord = record as COAssociatedRecordItem;
                if(itemRecord!=null)
                    deletedItems.Add(itemRecord.CurrentItemRev);
            }

            //restriction check
            List<ExceptionRestriction> restrictedObjects = new List<ExceptionRestriction>();
            ExceptionRestriction restriction = null;
            List<ItemRevisionExplorerObject> fileArrayList = new List<ItemRevisionExplorerObject>();
            foreach (ItemRevisionExplorerObject item in itemRevs)
            {
                // A revision already queued for deletion is taken back without a restriction
                // check; any other revision is checked and kept only if it is not
                // ControlledByChangeOrder.
                if (!deletedItems.Contains(item.ItemRevision))
                {
                    restriction = ItemRestrictionUtility.CheckItemRestriction(item.ItemRevision);
                    if (restriction != null)
                    {
                        restrictedObjects.Add(restriction);
                    }
                    if (!item.ItemRevision.ControlledByChangeOrder)
                    {
                        fileArrayList.Add(item);
                    }
                }
                else
                {
                     fileArrayList.Add(item);
                }
            }
            // The dialog only reports restrictions; its result is not read, so a restricted
            // revision that passed the ControlledByChangeOrder test stays in the list.
            if (restrictedObjects.Count > 0)
            {
                //show restrictions, allow user to check out other objects.
                RestrictionsDialog dlg = ItemRestrictionUtility.GenerateRestrictionForm(restrictedObjects, CommandType.AddToCO, true, true);
                dlg.ShowDialog();
            }

            //remove item that already exisit in the CO or already been added
            List<ICOAssociatedRecord> tempAddedItems = new List<ICOAssociatedRecord>();

            //remove exisiting item//
            List<ItemRevisionExplorerObject> deduplicatedItemRevArray = new List<ItemRevisionExplorerObject>();
            if (fileArrayList.Count > 0)
            {
                //and add the rest items directly to the CO for displaying
                foreach (ItemRevisionExplorerObject item in fileArrayList)
                {
                    //check if the item is already in the list of items added
                    bool alreadyAdded = false;
                    // An item counts as present when any item record in associatedCORecords has
                    // the same master id, whatever its revision; selecting revision B of master 42
                    // while revision A is on the order adds nothing.
                    foreach (ICOAssociatedRecord record in associatedCORecords)
                    {
                        COAssociatedRecordItem recordItem = record as COAssociatedRecordItem;
                        if (recordItem != null)
                        {
                            if (recordItem.CurrentItemRev.MasterID == item.ItemRevision.MasterID)
                            {
                                alreadyAdded = true;
                                break;
                            }
                        }
                    }
                    // Contains also skips an explorer object already queued in this pass.
                    if (!alreadyAdded && !deduplicatedItemRevArray.Contains(item))
                    {
                        deduplicatedItemRevArray.Add(item);
                    }
                }

                foreach (ItemRevisionExplorerObject item in deduplicatedItemRevArray)
                {
                    // Each new record is appended to the caller's associatedCORecords, so later
                    // checks and later viewers see it, and it is also returned as part of what was
                    // added.
                    item.ItemRevision.AddToCO = Connectivity.Services.Item.ItemRevision.AddToCOTypes.None;
                    COAssociatedRecordItem tempItem = new COAssociatedRecordItem(item.ItemRevision, currentCO.Id);
                    associatedCORecords.Add(tempItem);
                    tempAddedItems.Add(tempItem);
                }
                // Only the update of currentCO is needed here; the revision and file lists put out
                // by UpdateCurrentCOWithRecords are discarded.
                List<ItemRevision> itemrevs;
                List<FileVersion> filerevs;
                //update current co with list of item and files
                COAssociatedRecordUtils.UpdateCurrentCOWithRecords(currentCO, associatedCORecords, out itemrevs, out filerevs);
            }
            //end of remove existing item//
            return tempAddedItems;
        }

        public void RemoveSelectedObjects(ChangeOrder currentCO, IList<IExplorerObject> removedObjects, Dictionary<CORecordsTabControl.RecordType, List<long>> originalRecordIDs, Dictionary<CORecordsTabControl.RecordType, List<ICOAssociatedRecord>> deleteRecords,List<ICOAssociatedRecord> associatedCORecords)
        {
            //update data source
            foreach (ICOAssociatedRecord removedObj in removedObjects)
            {
                // Every entry of removedObjects must implement ICOAssociatedRecord, since the
                // foreach casts each one, and originalRecordIDs and deleteRecords must both hold
                // an Item key. A record that was on the order originally is queued for deletion
                // once; one added in this session and removed again is just dropped.
                COAssociatedRecordItem recordItem = removedObj as COAssociatedRecordItem;
                if (recordItem != null)
                {
                    //remove from associated Records list
                    foreach (ICOAssociatedRecord record in associatedCORecords)
                    {
                        COAssociatedRecordItem item = record as COAssociatedRecordItem;
                        if (item != null)
                        {
                            if (item.CurrentItemRev.MasterId == recordItem.CurrentItemRev.MasterId)
                            {
                                item.CurrentItemRev.AddToCO = ItemRevision.AddToCOTypes.Remove;
                                // The break right after Remove is needed, because continuing the
                                // foreach over a list just changed would throw
                                // InvalidOperationException; only the first record with a matching
                                // master id is removed.
                                associatedCORecords.Remove(record);
                                break;
                            }
                        }
                    }

                    //add to list of records that should be deleted

                    if (originalRecordIDs[CORecordsTabControl.RecordType.Item].Contains(recordItem.CurrentItemRev.MasterId) && !deleteRecords[CORecordsTabControl.RecordType.Item].Contains(removedObj))
                        deleteRecords[CORecordsTabControl.RecordType.Item].Add(removedObj);
                }
            }
            List<ItemRevision> itemrevs;
            List<FileVersion> fileversion;
            // The order is rewritten from the shortened list even when nothing matched.
            COAssociatedRecordUtils.UpdateCurrentCOWithRecords(currentCO, associatedCORecords, out itemrevs, out fileversion);
        }
        #endregion

        public override string ToString()
        {
            return Name;
        }
        #region ICOAssociatedRecordDataSourceProvider Members


        /// <summary>
        /// Set by a failed GetAssociatedRecords; a later successful call leaves it in place, while
        /// the multi viewer's setter can overwrite it.
        /// </summary>
        public Exception Excption
        {
            get;
            set;
        }
        #endregion
    }
}
