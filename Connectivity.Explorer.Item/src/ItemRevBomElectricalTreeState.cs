/*
 * Configures the electrical BOM tree on top of ItemBOMGridState. After the base constructor has
 * filled ColumnSetupInfo, this constructor registers read-only entries for the
 * reference-designator, detail-id, title and revision columns and swaps in new Number and
 * State(Ver) entries, while the BOM order, position and quantity columns keep their editable base
 * entries. Reset runs the base Reset, then rebuilds the column list with the RefDes columns and
 * adds the BOM-order sort again. Cell editors and the OnGridAttached pass come unchanged from
 * ItemBOMGridState.
 */
namespace Connectivity.Explorer.Item
{
    using static Connectivity.Explorer.Framework.GridState;

    /// <summary>
    /// Electrical BOM tree. It adds the reference-designator columns and makes Title, State and
    /// Revision read-only.
    /// </summary>
    public class ItemRevBomElectricalTreeState : ItemBOMGridState
    {
        public ItemRevBomElectricalTreeState()
        {
            // This constructor runs after the base one, so each entry here replaces the base entry
            // for the same key.
            ColumnMetaData metaData = new ColumnMetaData();
            // These Number flags equal those in ItemBOMGridState, so the result differs only in
            // being a new object.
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
            // ItemDetailId_BomRow is registered here, read-only with natural sort, although Reset
            // does not list it.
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
            // The three RefDes columns are read-only but can be grouped, filtered and sorted.
            metaData = new ColumnMetaData();
            // These entries leave UseNaturalSort unset, so the RefDes columns keep the
            // ColumnMetaData default instead of the natural sort that Number uses.
            metaData.Editable = false;
            metaData.CanBeFiltered = true;
            metaData.CanBeGrouped = true;
            metaData.CanBeMoved = true;
            metaData.CanBeSorted = true;
            if (!base.ColumnSetupInfo.ContainsKey("RefDes:Installation"))
            {
                base.ColumnSetupInfo.Add("RefDes:Installation", metaData);
            }
            else
            {
                base.ColumnSetupInfo["RefDes:Installation"] = metaData;
            }
            metaData = new ColumnMetaData();
            metaData.Editable = false;
            metaData.CanBeFiltered = true;
            metaData.CanBeGrouped = true;
            metaData.CanBeMoved = true;
            metaData.CanBeSorted = true;
            if (!base.ColumnSetupInfo.ContainsKey("RefDes:Location"))
            {
                base.ColumnSetupInfo.Add("RefDes:Location", metaData);
            }
            else
            {
                base.ColumnSetupInfo["RefDes:Location"] = metaData;
            }
            metaData = new ColumnMetaData();
            metaData.Editable = false;
            metaData.CanBeFiltered = true;
            metaData.CanBeGrouped = true;
            metaData.CanBeMoved = true;
            metaData.CanBeSorted = true;
            if (!base.ColumnSetupInfo.ContainsKey("RefDes:Tag"))
            {
                base.ColumnSetupInfo.Add("RefDes:Tag", metaData);
            }
            else
            {
                base.ColumnSetupInfo["RefDes:Tag"] = metaData;
            }
            // Title is not registered by ItemBOMGridState. Once the grid is attached,
            // OnGridAttached replaces this entry with an editable one if the column's property key
            // resolves to a user-defined property definition.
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
            // State(Ver) is given the same metadata object as Title, so changing one entry's
            // settings changes both.
            if (!base.ColumnSetupInfo.ContainsKey("State(Ver)"))
            {
                base.ColumnSetupInfo.Add("State(Ver)", metaData);
            }
            else
            {
                base.ColumnSetupInfo["State(Ver)"] = metaData;
            }
            // Revision, like Title, has no entry in ItemBOMGridState; here it is read-only with
            // natural sort.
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
            // The group-by box is set both here and in Reset, so it is on whether or not Reset
            // runs.
            base.GroupByBox = true;
        }

        /// <summary>
        /// Same order as the base, with the RefDes columns placed between position number and
        /// quantity.
        /// </summary>
        public override void Reset()
        {
            // base.Reset applies the ItemBOMGridState layout, whose column list is discarded on
            // the next line so the order below is the only one.
            base.Reset();
            base.Columns.Clear();
            // Of the listed columns, ItemBomOrder_BomRow, PositionNumber_BomRow and ItemQty_BomRow
            // keep editable entries from ItemBOMGridState, while the RefDes, Title, Revision and
            // State columns are read-only.
            base.Columns.Add("Number");
            base.Columns.Add("ItemBomOrder_BomRow");
            base.Columns.Add("PositionNumber_BomRow");
            base.Columns.Add("RefDes:Installation");
            base.Columns.Add("RefDes:Location");
            base.Columns.Add("RefDes:Tag");
            base.Columns.Add("ItemQty_BomRow");
            base.Columns.Add("Title(Item,CO)");
            base.Columns.Add("Revision");
            base.Columns.Add("LatestObsolete_BomRow");
            base.Columns.Add("State(Ver)");
            base.Columns.Add("File!VaultStatus");
            base.Columns.Add("ItemIncluded_BomRow");
            base.GroupByBox = true;
            // The sort is stated here, unlike in the electrical flat grid's Reset, which relies on
            // the sort that base.Reset adds.
            base.SortedColumns.Add("ItemBomOrder_BomRow", true);
        }
    }
}
