/*
 * Configures the flat electrical BOM grid by layering column settings on top of ItemBOMGridState.
 * The base constructor runs first and fills ColumnSetupInfo; this constructor then adds read-only
 * entries for the reference-designator, detail-id, title and revision columns and swaps in new
 * Number and State(Ver) entries. Reset calls the base Reset, discards its column list and
 * substitutes a list led by the entity icon, while the sort that the base Reset added is kept.
 * Cell editors and the OnGridAttached pass are inherited from ItemBOMGridState unchanged.
 */
namespace Connectivity.Explorer.Item
{
    using static Connectivity.Explorer.Framework.GridState;

    /// <summary>
    /// Electrical BOM flat grid. Its column metadata matches the electrical tree, but its layout
    /// differs.
    /// </summary>
    public class ItemRevBomElectricalGridState : ItemBOMGridState
    {
        /// <summary>
        /// Keys not repeated here, such as ItemQty_BomRow, ItemBomOrder_BomRow and
        /// PositionNumber_BomRow, keep the editable entries from ItemBOMGridState.
        /// </summary>
        public ItemRevBomElectricalGridState()
        {
            // Number gets the same flags as in ItemBOMGridState, so the else branch runs and swaps
            // in a new object with equal settings.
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
            metaData = new ColumnMetaData();
            metaData.Editable = false;
            metaData.CanBeFiltered = true;
            metaData.CanBeGrouped = true;
            metaData.CanBeMoved = true;
            metaData.CanBeSorted = true;
            metaData.UseNaturalSort = true;
            // ItemBOMGridState registers no entry for ItemDetailId_BomRow, and this key is not in
            // the column list that Reset builds.
            if (!base.ColumnSetupInfo.ContainsKey("ItemDetailId_BomRow"))
            {
                base.ColumnSetupInfo.Add("ItemDetailId_BomRow", metaData);
            }
            else
            {
                base.ColumnSetupInfo["ItemDetailId_BomRow"] = metaData;
            }
            metaData = new ColumnMetaData();
            metaData.Editable = false;
            metaData.CanBeFiltered = true;
            metaData.CanBeGrouped = true;
            metaData.CanBeMoved = true;
            metaData.CanBeSorted = true;
            // Unlike the Number and detail-id entries, the three RefDes entries leave
            // UseNaturalSort at the ColumnMetaData default.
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
            metaData = new ColumnMetaData();
            metaData.Editable = false;
            metaData.CanBeFiltered = true;
            metaData.CanBeGrouped = true;
            metaData.CanBeMoved = true;
            metaData.CanBeSorted = true;
            // Title(Item,CO) is in the base column list but has no entry in ItemBOMGridState; here
            // it becomes read-only. OnGridAttached can still replace this entry with an editable
            // one if a shown column's property key equals this key and resolves to a user-defined
            // property definition.
            if (!base.ColumnSetupInfo.ContainsKey("Title(Item,CO)"))
            {
                base.ColumnSetupInfo.Add("Title(Item,CO)", metaData);
            }
            else
            {
                base.ColumnSetupInfo["Title(Item,CO)"] = metaData;
            }
            // State(Ver) shares one metadata object with Title, so a change to either affects
            // both.
            if (!base.ColumnSetupInfo.ContainsKey("State(Ver)"))
            {
                base.ColumnSetupInfo.Add("State(Ver)", metaData);
            }
            else
            {
                base.ColumnSetupInfo["State(Ver)"] = metaData;
            }
            metaData = new ColumnMetaData();
            metaData.Editable = false;
            metaData.CanBeFiltered = true;
            metaData.CanBeGrouped = true;
            metaData.CanBeMoved = true;
            metaData.CanBeSorted = true;
            metaData.UseNaturalSort = true;
            // Revision is read-only with natural sort, like Number.
            if (!base.ColumnSetupInfo.ContainsKey("Revision"))
            {
                base.ColumnSetupInfo.Add("Revision", metaData);
            }
            else
            {
                base.ColumnSetupInfo["Revision"] = metaData;
            }
            // This relies on the base constructor having registered LatestObsolete_BomRow. The
            // cast and the indexer throw if that key is absent.
            base.GroupByBox = true;
            ((ColumnMetaData) base.ColumnSetupInfo["LatestObsolete_BomRow"]).FixedWidth = 0x1a;
        }

        /// <summary>
        /// The flat grid starts with the entity icon and omits the BOM order and position columns.
        /// It adds no default sort, so base.Reset decides the ordering.
        /// </summary>
        public override void Reset()
        {
            // ItemBOMGridState.Reset fills Columns and adds an ascending sort on
            // ItemBomOrder_BomRow. Only Columns is cleared next, so that sort stays even though
            // the column is not in this list.
            base.Reset();
            base.Columns.Clear();
            // EntityIcon and File!VaultStatus get no ColumnSetupInfo entry from this class or from
            // ItemBOMGridState.
            base.Columns.Add("EntityIcon");
            base.Columns.Add("Number");
            base.Columns.Add("RefDes:Installation");
            base.Columns.Add("RefDes:Location");
            base.Columns.Add("RefDes:Tag");
            // The quantity keeps its editable base entry, so it is the only BOM-row column in this
            // list that users can edit.
            base.Columns.Add("ItemQty_BomRow");
            base.Columns.Add("Title(Item,CO)");
            base.Columns.Add("Revision");
            base.Columns.Add("LatestObsolete_BomRow");
            base.Columns.Add("State(Ver)");
            base.Columns.Add("File!VaultStatus");
            base.Columns.Add("ItemIncluded_BomRow");
            // GroupByBox is also set in the constructor, so the group-by box is on whether or not
            // Reset runs.
            base.GroupByBox = true;
        }
    }
}
