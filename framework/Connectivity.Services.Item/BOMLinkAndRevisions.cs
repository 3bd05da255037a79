using System;
using System.Collections.Generic;
using System.Linq;
using WS = Autodesk.Connectivity.WebServices;

namespace Connectivity.Services.Item
{
    /// <summary>A BOM row between two item iterations.</summary>
    public class ItemIterationDependency
    {
        public ItemIterationDependency(WS.ItemAssoc serverState)
        {
            ServerState = serverState;
        }

        public WS.ItemAssoc ServerState { get; private set; }

        public long ParentItemIterationID { get { return ServerState.ParItemID; } }
        public long ChildItemIterationID { get { return ServerState.CldItemID; } }
        public long ChildItemMasterID { get { return ServerState.CldItemMasterID; } }
        public double Quantity { get { return ServerState.Quant; } }
        public int BOMOrder { get { return ServerState.BOMOrder; } }
        public bool IsStatic { get { return ServerState.IsStatic; } }
        public bool IsIncluded { get { return ServerState.IsIncluded; } }
        public long UnitOfMeasureId { get { return ServerState.UnitID; } }
    }

    /// <summary>The BOM rows read or written for an item, with the item iterations they name.</summary>
    public class BOMLinkAndRevisions
    {
        public enum BOMType
        {
            Primary,
            Latest,
        }

        [Flags]
        public enum BOMViewEditOptions
        {
            WORKING = 1,
            IfoPartLookups = 2,
        }

        private readonly List<ItemIterationDependency> m_links;
        private readonly List<ItemRevision> m_revisions;

        public BOMLinkAndRevisions(IEnumerable<ItemIterationDependency> links, IEnumerable<ItemRevision> revisions)
        {
            m_links = links.ToList();
            m_revisions = revisions.ToList();
        }

        public List<ItemRevision> GetItemRevisions()
        {
            return new List<ItemRevision>(m_revisions);
        }

        /// <summary>Adds the rows under the parent iteration to the list, in BOM order.</summary>
        public void GetAllChildLinks(long parentIterationId, List<ItemIterationDependency> links)
        {
            links.AddRange(m_links.Where(l => l.ParentItemIterationID == parentIterationId).OrderBy(l => l.BOMOrder));
        }
    }
}
