using System;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Foundation.Currency;
using WS = Autodesk.Connectivity.WebServices;

namespace Connectivity.Services.Item
{
    /// <summary>
    /// One row of an item's BOM as the client edits it: the link (and its master) from the parent
    /// iteration to the child, the child, its quantity, order, position number, whether it is
    /// static or included, its grouping and reference designator. The invisible root row of a
    /// BOM view has no link. Edits stay on the row until the BOM is saved.
    /// </summary>
    public partial class BomRow : IEntity, ICloneable
    {
        private BomRow()
        {
        }

        /// <summary> The row of a link from a parent iteration to a child item iteration. </summary>
        public BomRow(Connection connection, WS.ItemAssoc link, WS.Item child)
        {
            ItemBomLinkId = link.Id;
            ItemBomLinkMasterId = link.Id;
            ParentItemIterationId = link.ParItemID;
            ChildItemIterationId = child != null ? child.Id : link.CldItemID;
            ChildItemMasterId = child != null ? child.MasterId : link.CldItemMasterID;
            Usage = link.Quant;
            BomOrder = link.BOMOrder;
            IsStatic = link.IsStatic;
            Included = link.IsIncluded;
            UnitId = link.UnitID;
        }

        /// <summary> The invisible row above a BOM's top item. </summary>
        public static BomRow CreateRootRow(Connection connection, WS.Item root)
        {
            return new BomRow
            {
                ChildItemIterationId = root.Id,
                ChildItemMasterId = root.MasterId,
                Usage = 1,
                Included = true,
            };
        }

        public long ItemBomLinkId { get; set; }

        public long ItemBomLinkMasterId { get; set; }

        public long ParentItemIterationId { get; set; }

        public long ChildItemIterationId { get; set; }

        public long ChildItemMasterId { get; set; }

        /// <summary> The row stands for itself as an entity: its link. </summary>
        public long EntityIterationId
        {
            get { return ItemBomLinkId; }
        }

        /// <summary> Whether the child has rows of its own. </summary>
        public bool CldHasCldren { get; set; }

        /// <summary> The quantity. </summary>
        public double Usage { get; set; }

        public long UnitId { get; set; }

        public string Units { get; set; }

        public double UnitSize { get; set; }

        public bool UnitSizeSpecified { get; set; }

        public int InstCnt { get; set; }

        public bool InstCntSpecified { get; set; }

        public int BomOrder { get; set; }

        public string PositionNumber { get; set; }

        public bool IsStatic { get; set; }

        public bool Included { get; set; }

        public bool IsCad { get; set; }

        public bool IsGrouped { get; set; }

        public long GroupId { get; set; }

        public long RefDesIterationId { get; set; }

        public object Clone()
        {
            return MemberwiseClone();
        }
    }

    /// <summary> A component of a design's BOM that no item stands for yet: its id, name and unit. </summary>
    public class BOMComponent
    {
        public BOMComponent(long id, string name, string unit, long unitId)
        {
            Id = id;
            Name = name;
            Unit = unit;
            UnitId = unitId;
        }

        public long Id { get; private set; }

        public string Name { get; private set; }

        public string Unit { get; private set; }

        public long UnitId { get; private set; }

        /// <summary> The component a BOM row of no item stands for. </summary>
        public BOMComponent(Connection connection, ItemIterationDependency link)
            : this(link.Proxy.BOMCompId, link.BOMComponent != null ? link.BOMComponent.Name : null, null, link.UnitOfMeasureId)
        {
        }

        /// <summary> Whether the user may not see the component (cloaked); the server's BOM rows hold no cloaking. </summary>
        public bool IsCloaked { get; set; }

        /// <summary> Whether no item can be assigned to the component (the BOM view tells why in its Number cell). </summary>
        public bool IsUnassignable { get; set; }

        public override bool Equals(object obj)
        {
            BOMComponent other = obj as BOMComponent;
            return other != null && other.Id == Id;
        }

        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }
    }
}
