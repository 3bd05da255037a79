/*
 * Configures the mechanical BOM tree on top of ItemBOMGridState. The constructor runs after the
 * base one and adds read-only entries for the detail-id, title and revision columns while
 * replacing Number and State(Ver) with new objects. BOM order, position and quantity keep their
 * editable base entries, and the obsolete column keeps the base icon width. Reset restores the
 * base column order and BOM-order sort after clearing the list that base.Reset built.
 */
namespace Connectivity.Explorer.Item
{
    using static Connectivity.Explorer.Framework.GridState;

    /// <summary>
    /// Mechanical BOM tree. It has no RefDes columns, makes Title, State and Revision read-only,
    /// and keeps the base icon width for the obsolete column.
    /// </summary>
    public class ItemRevBomMechanicalTreeState : ItemBOMGridState
    {
        public ItemRevBomMechanicalTreeState()
        {
            // Number's flags match ItemBOMGridState's, so this only swaps in a new object.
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
            // ItemDetailId_BomRow is registered read-only with natural sort but is not in Reset's
            // list.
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
            // Title has no entry in ItemBOMGridState. OnGridAttached may later replace this
            // read-only entry with an editable one when the column's property key resolves to a
            // user-defined property definition.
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
            // Revision is read-only with natural sort, as in the other BOM states.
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
        }

        /// <summary>
        /// Same order and BOM-order sort as the base. It is restated because base.Reset runs first
        /// and its list is then cleared.
        /// </summary>
        public override void Reset()
        {
            // base.Reset runs ItemBOMGridState.Reset, whose column list is discarded on the next
            // line.
            base.Reset();
            base.Columns.Clear();
            // This list matches ItemBOMGridState's exactly. Unlike the electrical tree it has no
            // RefDes columns, and unlike the flat grids it has no EntityIcon.
            base.Columns.Add("Number");
            base.Columns.Add("ItemBomOrder_BomRow");
            base.Columns.Add("PositionNumber_BomRow");
            base.Columns.Add("ItemQty_BomRow");
            base.Columns.Add("Title(Item,CO)");
            base.Columns.Add("Revision");
            base.Columns.Add("LatestObsolete_BomRow");
            base.Columns.Add("State(Ver)");
            base.Columns.Add("File!VaultStatus");
            base.Columns.Add("ItemIncluded_BomRow");
            base.SortedColumns.Add("ItemBomOrder_BomRow", true);
        }
    }
}
