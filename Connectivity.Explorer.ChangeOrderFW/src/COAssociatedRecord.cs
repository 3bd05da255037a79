/*
 * Wraps an item revision or a file version as an explorer object that also records the ID of the
 * change order it belongs to. Both wrappers expose the same three values through
 * ICOAssociatedRecord, a master ID, an iteration ID and the change order ID, so code can hold
 * items and files in one list. The two type classes map each wrapper to its own explorer object
 * type by returning its Type.
 */
using System;
using Connectivity.Explorer.Item;
using Connectivity.Services.Item;
using Connectivity.Explorer.Document;
using Connectivity.Services.Document;
using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.ChangeOrderFW
{
    public class COAssociatedRecordItem : ItemRevisionExplorerObject, ICOAssociatedRecord
    {
        public COAssociatedRecordItem(ItemRevision itemRevision, long changeOrderId)
            : base(itemRevision)
        {
            // Keeps the owning change order's ID so that a record can be traced back to it once it
            // is mixed into a shared list.
            this.ChangeOrderID = changeOrderId;
        }

        public ItemRevision CurrentItemRev
        {
            get
            {
                return this.ItemRevision;
            }
        }

        #region ICOAssociatedRecord Members

        public long RecordIterationId
        {
            get 
            {
                return this.CurrentItemRev.IterationID;
            }
        }

        public long RecordMasterId
        {
            get 
            {
                 return this.CurrentItemRev.MasterId;      
            }
        }

        /// <summary>
        /// An auto-property with a public setter, so besides the constructor any holder of the
        /// record can reassign the owning change order.
        /// </summary>
        public long ChangeOrderID
        {
            get;set;
        }
        #endregion
    }

    public class COAssociatedRecordFile : FileVersionExplorerObject, ICOAssociatedRecord
    {
        public COAssociatedRecordFile(FileVersion fileRev, long changeOrderId)
            : base(fileRev)
        {
            // Like the item record, the file record stores the given change order ID with no check
            // on its value.
            this.ChangeOrderID = changeOrderId;
        }

        public FileVersion CurrentFileVersion
        {
            get
            {
                return this.FileVersion;
            }
        }

        #region ICOAssociatedRecord Members

        public long RecordIterationId
        {
            get
            {
                // For files the iteration ID is the file version ID.
                return this.CurrentFileVersion.VersionId;
            }
        }

        public long RecordMasterId
        {
            get
            {
                return this.CurrentFileVersion.MasterId;
            }
        }

        public long ChangeOrderID
        {
            get;set;
        }
        #endregion
    }

    /// <summary>
    /// Registers the item record as its own explorer object type, separate from plain item
    /// revisions.
    /// </summary>
    class COAssociatedRecordItemType : IExplorerObjectType
    {
        public override Type Type
        {
            get
            {
                return typeof(COAssociatedRecordItem);
            }
        }
    }

    /// <summary>
    /// Maps the file record to its own explorer object type, in the same way as the item record
    /// type above.
    /// </summary>
    class COAssociatedRecordFileType : IExplorerObjectType
    {
        public override Type Type
        {
            get
            {
                return typeof(COAssociatedRecordFile);
            }
        }
    }
}
