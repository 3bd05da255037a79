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

        /// <summary>The server's row, as the BOM views read it.</summary>
        public WS.ItemAssoc Proxy { get { return ServerState; } }

        /// <summary>The design component a row of no item stands for (BOMCompId set); null for a row of a child item.</summary>
        public WS.BOMComp BOMComponent { get; set; }
    }

    /// <summary>The BOM rows read or written for an item, with the item iterations they name.</summary>
    public class BOMLinkAndRevisions
    {
        public enum BOMType
        {
            Primary,
            Latest,
            // The effectivity a BOM is read by: at a date including or excluding that moment, or
            // the BOM of one version; the design (engineering) BOM and the file-name based ones.
            SpecificEffectivityType,
            Eff_Inclusive_Non,
            Eff_Non_Inclusive,
            SpecificVersion,
            DesignBOM,
            PrimaryBOM = Primary,
            ENGR = DesignBOM,
            ENGINEERING = DesignBOM,
            BOMTYPE_ENG = DesignBOM,
            Filename,
            FilenameReleaseBiased,
        }

        [Flags]
        public enum BOMViewEditOptions
        {
            None = 0,
            WORKING = 1,
            IfoPartLookups = 2,
            // What a BOM read returns: one level or all, rows that are off, reference designators,
            // virtual components, instance counts and unit sizes, the actual quantities.
            GetFirstLevel = 4,
            ShowOneLevel = GetFirstLevel,
            SINGLE_LEVEL = GetFirstLevel,
            FETCH_IMMEDIATE_CHILDREN = GetFirstLevel,
            AllLevels = 8,
            HierarchicalList = 16,
            ViewAll = 32,
            FETCH_CHILDREN = AllLevels,
            FETCH_PARENT_ONLY = 64,
            GetHideRevControlledRows = 128,
            BomViewWithColoredChanges = 256,
            IncludeNotIncludedBomRows = 512,
            ShowRefDes = 1024,
            INCLUDE_CHILD_REF_DES = ShowRefDes,
            INCLUDE_VIRTUAL_COMPONENTS = 2048,
            INCLUDE_ITEM_INST_COUNT = 4096,
            INCLUDE_ITEM_UNIT_SIZE = 8192,
            FILL_RESULT_WITH_ACTUAL_QUANT_VALUE = 16384,
            VIEWEDIT_PSEUDO_PART_REV_BOMSUB_ITEM_PURCH_AVPAIR = 32768,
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

        /// <summary>Every row read.</summary>
        public List<ItemIterationDependency> GetItemIterationDependencies()
        {
            return new List<ItemIterationDependency>(m_links);
        }

        /// <summary>Adds the rows that use the child iteration to the list.</summary>
        public void GetAllParentLinks(long childIterationId, List<ItemIterationDependency> links)
        {
            links.AddRange(m_links.Where(l => l.ChildItemIterationID == childIterationId));
        }

        /// <summary>Whether the rows carry reference designators; the store keeps none.</summary>
        public bool RefDesAvailable
        {
            get { return false; }
        }

        /// <summary>The occurrences (reference designator paths) of the rows; none without reference designators.</summary>
        public List<BOMOccurrence> GetOccurrences()
        {
            return new List<BOMOccurrence>();
        }

        /// <summary>Adds the rows under the parent iteration to the list, in BOM order.</summary>
        public void GetAllChildLinks(long parentIterationId, List<ItemIterationDependency> links)
        {
            links.AddRange(m_links.Where(l => l.ParentItemIterationID == parentIterationId).OrderBy(l => l.BOMOrder));
        }
    }
}
