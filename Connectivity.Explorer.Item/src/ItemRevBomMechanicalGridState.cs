/*
 * Configures the flat mechanical BOM grid on top of ItemBOMGridState. The constructor adds
 * read-only entries for the detail-id, title and revision columns, swaps in new Number and
 * State(Ver) entries, and then narrows the obsolete-flag column. Reset runs the base Reset, keeps
 * its sort, and replaces the column list with a layout led by the entity icon and without RefDes
 * columns.
 */
namespace Connectivity.Explorer.Item
{
    using static Connectivity.Explorer.Framework.GridState;

    /// <summary>
    /// Mechanical BOM flat grid. Its metadata matches the mechanical tree, and the obsolete column
    /// gets a fixed width.
    /// </summary>
    public class ItemRevBomMechanicalGridState : ItemBOMGridState
    {
        /// <summary>
        /// Unlike the electrical grid, this constructor never sets GroupByBox, so it keeps whatever
        /// value the base classes leave.
        /// </summary>
        public ItemRevBomMechanicalGridState()
        {
            ColumnMetaData metaData = new ColumnMetaData();
            metaData.Editable = false;
            metaData.CanBeFiltered = true;
            metaData.CanBeGrouped = false;
            metaData.CanBeMoved = false;
            metaData.CanBeSorted = true;
            metaData.UseNaturalSort = true;
            if (!base.ColumnSetupInfo.ContainsKey("Number"))
            {
                base.ColumnSetupInfo.Add("Number", metaData);
            }
            else
            {
                base.ColumnSetupInfo["Number"] = metaData;
            }
            // ItemDetailId_BomRow has no base entry and is absent from Reset's list.
            metaData = new ColumnMetaData();
            metaData.Editable = false;
            metaData.CanBeFiltered = true;
            metaData.CanBeGrouped = true;
            metaData.CanBeMoved = true;
            metaData.CanBeSorted = true;
            metaData.UseNaturalSort = true;
            if (!base.ColumnSetupInfo.ContainsKey("ItemDetailId_BomRow"))
            {
                base.ColumnSetupInfo.Add("ItemDetailId_BomRow", metaData);
            }
            else
            {
                base.ColumnSetupInfo["ItemDetailId_BomRow"] = metaData;
            }
            // Title becomes read-only here. OnGridAttached may still replace the entry with an
            // editable one when the column's property key resolves to a user-defined definition.
            metaData = new ColumnMetaData();
            metaData.Editable = false;
            metaData.CanBeFiltered = true;
            metaData.CanBeGrouped = true;
            metaData.CanBeMoved = true;
            metaData.CanBeSorted = true;
            if (!base.ColumnSetupInfo.ContainsKey("Title(Item,CO)"))
            {
                base.ColumnSetupInfo.Add("Title(Item,CO)", metaData);
            }
            else
            {
                base.ColumnSetupInfo["Title(Item,CO)"] = metaData;
            }
            // State(Ver) reuses Title's metadata instance, so the two columns share their
            // settings.
            if (!base.ColumnSetupInfo.ContainsKey("State(Ver)"))
            {
                base.ColumnSetupInfo.Add("State(Ver)", metaData);
            }
            else
            {
                base.ColumnSetupInfo["State(Ver)"] = metaData;
            }
            // Revision is read-only with natural sort.
            metaData = new ColumnMetaData();
            metaData.Editable = false;
            metaData.CanBeFiltered = true;
            metaData.CanBeGrouped = true;
            metaData.CanBeMoved = true;
            metaData.CanBeSorted = true;
            metaData.UseNaturalSort = true;
            if (!base.ColumnSetupInfo.ContainsKey("Revision"))
            {
                base.ColumnSetupInfo.Add("Revision", metaData);
            }
            else
            {
                base.ColumnSetupInfo["Revision"] = metaData;
            }
            ((ColumnMetaData) base.ColumnSetupInfo["LatestObsolete_BomRow"]).FixedWidth = 0x1a;
        }

        /// <summary>
        /// The flat layout has an entity icon, no BOM order or position column, and no default sort
        /// of its own.
        /// </summary>
        public override void Reset()
        {
            // base.Reset builds the ItemBOMGridState list and its ascending BOM-order sort. Only
            // the list is cleared next, so rows keep that sort even though ItemBomOrder_BomRow is
            // not shown.
            base.Reset();
            base.Columns.Clear();
            base.Columns.Add("EntityIcon");
            base.Columns.Add("Number");
            // ItemQty_BomRow keeps its editable base entry, so the quantity stays editable while
            // Title, Revision and State(Ver) are read-only.
            base.Columns.Add("ItemQty_BomRow");
            base.Columns.Add("Title(Item,CO)");
            base.Columns.Add("Revision");
            base.Columns.Add("LatestObsolete_BomRow");
            base.Columns.Add("State(Ver)");
            base.Columns.Add("File!VaultStatus");
            base.Columns.Add("ItemIncluded_BomRow");
        }
    }
}
