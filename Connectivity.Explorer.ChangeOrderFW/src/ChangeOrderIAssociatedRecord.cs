using Autodesk.Connectivity.WebServices;
using Connectivity.Explorer.Framework;
using Connectivity.Services.ChangeOrder;
using Connectivity.Explorer.ChangeOrderFW;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Connectivity.Explorer.ChangeOrderFW
{
    /// <summary>
    /// A record associated with a change order: an item or file that belongs to it and can be
    /// viewed or removed; the CO item record and the CO file record implement it. Only the change
    /// order id can be set.
    /// </summary>
    public interface ICOAssociatedRecord : IExplorerObject
    {
        long ChangeOrderID { get; set; }
        /// <summary>
        /// Iteration ID names one exact revision or version, while master ID is shared by all of
        /// them; duplicate and removal checks compare master IDs.
        /// </summary>
        long RecordIterationId { get;}
        long RecordMasterId { get;}
    }

    /// <summary>
    /// Supplies, adds and removes the records of one kind associated with a change order.
    /// </summary>
    interface ICOAssociatedRecordViewer
    {
        List<ICOAssociatedRecord> GetAssociatedRecords(ChangeOrder currentCO, List<ICOAssociatedRecord> allAssociatedRecords, bool forceRefresh);
        void AddCOAssociatedRecordDataSourceProvider(ICOAssociatedRecordViewer provider);
        void SetInitialSearchProvider(AdvancedSearchForm searchForm);
        /// <summary>
        /// Deletion bookkeeping is passed in per record type, along with the current associated
        /// records.
        /// </summary>
        List<ICOAssociatedRecord> AddSelectedObjects(ChangeOrder currentCO, ArrayList selectedObjects, Dictionary<CORecordsTabControl.RecordType, List<ICOAssociatedRecord>> deleteRecords, List<ICOAssociatedRecord> associatedCORecords);
        /// <summary>
        /// originalRecordIDs holds the record ids per record type, next to the pending deletions.
        /// </summary>
        void RemoveSelectedObjects(ChangeOrder currentCO, IList<IExplorerObject> removedObjects,
            Dictionary<CORecordsTabControl.RecordType, List<long>> originalRecordIDs,
            Dictionary<CORecordsTabControl.RecordType, List<ICOAssociatedRecord>> deleteRecords, List<ICOAssociatedRecord> associatedCORecords);
        
        string Name { get; }
        Exception Excption { get; set; }
    }
}
