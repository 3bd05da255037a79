using System.Collections.Generic;

using Connectivity.Services.Item;


namespace Connectivity.Explorer.Item
{
    //##ModelId=4BCD807F0025
    public class ItemRevisionAndUsage
    {
        //##ModelId=4BCD807F0027
        protected BomRow m_bomRow;
        //##ModelId=4BCD807F0028
        protected ItemRevision m_itemRevision;
        //##ModelId=4BCD807F0029
        protected BOMComponent m_bomComp;

        //##ModelId=4BCD807F002D
        protected List<ItemRevisionAndUsage> m_children = new List<ItemRevisionAndUsage>();

        //##ModelId=4BCD807F0041
        public ItemRevisionAndUsage(ItemRevision itemRevision, BomRow bomRow)
        {
            this.m_itemRevision = itemRevision;
            this.m_bomRow = bomRow;
        }

        public ItemRevisionAndUsage(BOMComponent bomComp, BomRow bomRow)
        {
            m_bomComp = bomComp;
            m_bomRow = bomRow;
        }

        /// <summary>
        /// Get unique key for current ItemRevisionAndUsage.
        /// </summary>
        public string Key
        {
            get
            {
                // The key combines the BOM link ID and the reference designator ID, so several
                // rows on one link stay apart when their ref-des IDs differ.
                return KeyGenerator.MakeBomRelationshipKey(ItemBOMLinkId, RefDesId);
            }
        }

        /// <summary>
        /// Returns the same value as ItemBOMLinkMasterId.
        /// </summary>
        public long MasterKey
        {
            get
            {
                return m_bomRow.ItemBomLinkMasterId;
            }
        }

        public ItemRevision ItemRevision
        {
            get
            {
                // Null when the instance was built from a BOMComponent.
                return m_itemRevision;
            }
        }

        public BOMComponent BOMComponent
        {
            get
            {
                // Null when the instance was built from an ItemRevision.
                return m_bomComp;
            }
        }

        public BomRow BomRow
        {
            get
            {
                return m_bomRow;
            }
        }

        public long ItemBOMLinkMasterId
        {
            get
            {
                return m_bomRow.ItemBomLinkMasterId;
            }
        }

        public long ItemBOMLinkId
        {
            get
            {
                return m_bomRow.ItemBomLinkId;
            }
        }

        //##ModelId=4BCD807F004A
        public double Usage
        {
            get { return m_bomRow.Usage; }
            // Usage, BOMOrder and IsStatic write straight through to the wrapped BomRow, so
            // changes show in every holder of that row.
            set { m_bomRow.Usage = value; }
        }

        public List<ItemRevisionAndUsage> Children
        {
            get { return m_children; }
            // The setter swaps the whole list; the initial list is an empty one, never null unless
            // a caller assigns null.
            set { m_children = value; }
        }

        public int BOMOrder
        {
            get { return m_bomRow.BomOrder; }
            set { m_bomRow.BomOrder = value; }
        }

        public bool IsStatic
        {
            get { return m_bomRow.IsStatic; }
            set { m_bomRow.IsStatic = value; }
        }

        public bool IsIncludedInBOM
        {
            get { return m_bomRow.Included; }
        }

        public string PositionNumber
        {
            get
            {
                return m_bomRow.PositionNumber;
            }
        }

        public long RefDesId
        {
            get
            {
                return m_bomRow.RefDesIterationId;
            }
        }

        public bool IsGroup
        {
            get { return m_bomRow.IsGrouped; }
        }

        public long GroupId
        {
            get { return m_bomRow.GroupId; }
        }

        /// <summary>
        /// Get flag whether current component is CAD type.
        /// </summary>
        public bool IsCad
        {
            get
            {
                return m_bomRow.IsCad;
            }
        }
    }
}
