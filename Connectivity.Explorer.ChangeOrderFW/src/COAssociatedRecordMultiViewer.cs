/*
 * Combines several record viewers into one by forwarding each call to every registered child in
 * the order the children were added, merging what they return. Loading, adding and removing pass
 * the same shared lists to each child, so changes made by one child are visible to the next. The
 * error property reads the first error any child holds and writes to all children.
 */
using System;
using System.Collections.Generic;
using Connectivity.Services.ChangeOrder;
using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.ChangeOrderFW
{
    /// <summary>
    /// Get Data from multiple sources
    /// </summary>
    class COAssociatedRecordMultiViewer : ICOAssociatedRecordViewer
    {
        #region member

        /// <summary>
        /// Filled through AddCOAssociatedRecordDataSourceProvider; with no children, every call
        /// returns an empty list or does nothing.
        /// </summary>
        List<ICOAssociatedRecordViewer> m_providers = new List<ICOAssociatedRecordViewer>();
        #endregion
        #region ICOAssociatedRecordDataSourceProvider Members

        public List<ICOAssociatedRecord> GetAssociatedRecords(ChangeOrder currentCO, List<ICOAssociatedRecord> allAssociatedRecords,bool forceRefresh)
        {
            List<ICOAssociatedRecord> associatedRecords = new List<ICOAssociatedRecord>();
            foreach (ICOAssociatedRecordViewer provider in m_providers)
            {
                associatedRecords.AddRange(provider.GetAssociatedRecords(currentCO, allAssociatedRecords,forceRefresh));
            }
            // On a refresh the shared list is replaced only after every child has run, so a later
            // call without refresh filters each child's records from this merged result.
            if (forceRefresh)
            {
                allAssociatedRecords.Clear();
                allAssociatedRecords.AddRange(associatedRecords);
            }
            return associatedRecords;
        }

        public void AddCOAssociatedRecordDataSourceProvider(ICOAssociatedRecordViewer provider)
        {
            m_providers.Add(provider);
        }

        public string Name
        {
            get
            {
                return Resource.COAssoRecordDSMultiProvider;
            }
        }

        public void SetInitialSearchProvider(AdvancedSearchForm searchForm)
        {
            if (searchForm == null)
                return;
            // The search form starts with both the file and the item revision property providers.
            List<PropertyProvider> providers = new List<PropertyProvider>();
            PropertyProvider provider = ExplorerApp.PropertyManager.GetProviderCache(typeof(Document.FileExplorerObject));
            providers.Add(provider);
            provider = ExplorerApp.PropertyManager.GetProviderCache(typeof(Item.ItemRevisionExplorerObject));
            providers.Add(provider);
            searchForm.SetInitialSearchProviders(providers);
        }

        public List<ICOAssociatedRecord> AddSelectedObjects(ChangeOrder currentCO, System.Collections.ArrayList selectedObjects, Dictionary<CORecordsTabControl.RecordType, List<ICOAssociatedRecord>> deleteRecords, List<ICOAssociatedRecord> associatedCORecords)
        {
            // An empty selection returns an empty list without calling any child.
            if (selectedObjects == null || selectedObjects.Count == 0)
                return new List<ICOAssociatedRecord>();
            List<ICOAssociatedRecord> addedRecords = new List<ICOAssociatedRecord>();
            //cycle through all providers to add files/items
            foreach (ICOAssociatedRecordViewer provider in m_providers)
            {
                // Each child receives the whole selection and picks out the objects it handles;
                // results are concatenated in child order.
                addedRecords.AddRange(provider.AddSelectedObjects(currentCO, selectedObjects, deleteRecords, associatedCORecords));
            }
            return addedRecords;
        }

        public void RemoveSelectedObjects(ChangeOrder currentCO, IList<IExplorerObject> removedObjects, Dictionary<CORecordsTabControl.RecordType, List<long>> originalRecordIDs, Dictionary<CORecordsTabControl.RecordType, List<ICOAssociatedRecord>> deleteRecords, List<ICOAssociatedRecord> associatedCORecords)
        {
            // A null or empty list returns before any child is called.
            if (removedObjects == null || removedObjects.Count == 0)
                return;

            foreach (ICOAssociatedRecordViewer provider in m_providers)
            {
                provider.RemoveSelectedObjects(currentCO, removedObjects, originalRecordIDs, deleteRecords, associatedCORecords);
            }
            
        }
        #endregion

        public override string ToString()
        {
            return Name;
        }
        #region ICOAssociatedRecordDataSourceProvider Members


        public Exception Excption
        {
            get
            {
                // The first non-null error in registration order wins; errors held by later
                // children are hidden.
                foreach (ICOAssociatedRecordViewer provider in m_providers)
                {
                    if (provider.Excption != null)
                        return provider.Excption;
                }
                return null;
            }
            set
            {
                // Assigning null here clears the error of every child at once.
                foreach (ICOAssociatedRecordViewer provider in m_providers)
                {
                     provider.Excption = value;
                }
            }
        }
        #endregion
    }
}
