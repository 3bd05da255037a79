using System;
using System.Linq;
using WS = Autodesk.Connectivity.WebServices;

namespace Connectivity.Services.Item
{
    /// <summary>
    /// One iteration of an item as the client sees it. The values set here are sent to the
    /// server when the iteration is committed (ItemServices.UpdateAndCommitItems).
    /// </summary>
    public partial class ItemRevision
    {
        public ItemRevision(WS.Item serverState)
        {
            ServerState = serverState;
        }

        public WS.Item ServerState { get; private set; }

        public long MasterID { get { return ServerState.MasterId; } }
        public long MasterId { get { return ServerState.MasterId; } }
        public long IterationID { get { return ServerState.Id; } }
        public long RevisionID { get { return ServerState.RevId; } }
        public long EntityMasterId { get { return ServerState.MasterId; } }
        public long EntityIterationId { get { return ServerState.Id; } }
        public int VersionNumber { get { return ServerState.Committed ? ServerState.VerNum : 0; } }
        public bool Locked { get { return ServerState.Locked; } }
        public bool IsNew { get { return ServerState.VerNum == 1 && !ServerState.Committed; } }
        public DateTime CreateDate { get { return ServerState.CreateDate; } }
        public DateTime LastModDate { get { return ServerState.LastModDate; } }
        public string LastModUserName { get { return ServerState.LastModUserName; } }

        public string ItemNumber
        {
            get { return ServerState.ItemNum; }
            set { ServerState.ItemNum = value; }
        }

        public string Revision
        {
            get { return ServerState.RevNum; }
            set { ServerState.RevNum = value; }
        }

        public string Title
        {
            get { return ServerState.Title; }
            set { ServerState.Title = value; }
        }

        public string Description
        {
            get { return ServerState.Detail; }
            set { ServerState.Detail = value; }
        }

        /// <summary>The same text as Description.</summary>
        public string Detail
        {
            get { return Description; }
            set { Description = value; }
        }

        /// <summary>
        /// The name of the item's unit of measure: filled in when the item is read, and looked up
        /// by name when the item is committed.
        /// </summary>
        public string Unit { get; set; }

        public long UnitOfMeasureId
        {
            get { return ServerState.UnitId; }
            set { ServerState.UnitId = value; }
        }

        /// <summary>The item's lifecycle state; null for an item in no lifecycle.</summary>
        public Connectivity.Request.Foundation.Currency.ILifecycleInfo LifecycleInfo
        {
            get
            {
                if (ServerState.LfCycStateId == 0)
                    return null;
                WS.LfCycState state = LifecycleStates == null ? null : LifecycleStates.FirstOrDefault(s => s.Id == ServerState.LfCycStateId);
                return state == null ? new ItemLifecycleInfo(ServerState.LfCycStateId) : new ItemLifecycleInfo(state);
            }
        }

        /// <summary> The vault's lifecycle states when the item was read (null: not known). </summary>
        internal WS.LfCycState[] LifecycleStates { get; set; }

        public long CategoryId
        {
            get { return ServerState.CatId; }
            set { ServerState.CatId = value; }
        }

        public override bool Equals(object obj)
        {
            ItemRevision other = obj as ItemRevision;
            return other != null && other.IterationID == IterationID;
        }

        public override int GetHashCode()
        {
            return IterationID.GetHashCode();
        }

        public override string ToString()
        {
            return ItemNumber;
        }
    }
}
