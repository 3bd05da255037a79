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
            ColumnMetaData data1 = new ColumnMetaData();
            data1.Editable = false;
            data1.CanBeFiltered = true;
            data1.CanBeGrouped = false;
            data1.CanBeMoved = false;
            data1.CanBeSorted = true;
            data1.UseNaturalSort = true;
            if (!base.ColumnSetupInfo.ContainsKey("Number"))
            {
                base.ColumnSetupInfo.Add("Number", data1);
            }
            else
            {
                base.ColumnSetupInfo["Number"] = data1;
            }
            data1 = new ColumnMetaData();
            data1.Editable = false;
            data1.CanBeFiltered = true;
            data1.CanBeGrouped = true;
            data1.CanBeMoved = true;
            data1.CanBeSorted = true;
            data1.UseNaturalSort = true;
            if (!base.ColumnSetupInfo.ContainsKey("ItemDetailId_BomRow"))
            {
                base.ColumnSetupInfo.Add("ItemDetailId_BomRow", data1);
            }
            else
            {
                base.ColumnSetupInfo["ItemDetailId_BomRow"] = data1;
            }
            data1 = new ColumnMetaData();
            data1.Editable = false;
            data1.CanBeFiltered = true;
            data1.CanBeGrouped = true;
            data1.CanBeMoved = true;
            data1.CanBeSorted = true;
            if (!base.ColumnSetupInfo.ContainsKey("Title(Item,CO)"))
            {
                base.ColumnSetupInfo.Add("Title(Item,CO)", data1);
            }
            else
            {
                base.ColumnSetupInfo["Title(Item,CO)"] = data1;
            }
            // State(Ver) reuses Title's metadata instance, so the two columns share their
            // settings.
            if (!base.ColumnSetupInfo.ContainsKey("State(Ver)"))
            {
                base.ColumnSetupInfo.Add("State(Ver)", data1);
            }
            else
            {
                base.ColumnSetupInfo["State(Ver)"] = data1;
            }
            data1 = new ColumnMetaData();
            data1.Editable = false;
            data1.CanBeFiltered = true;
            data1.CanBeGrouped = true;
            data1.CanBeMoved = true;
            data1.CanBeSorted = true;
            data1.UseNaturalSort = true;
            if (!base.ColumnSetupInfo.ContainsKey("Revision"))
            {
                base.ColumnSetupInfo.Add("Revision", data1);
            }
            else
            {
                base.ColumnSetupInfo["Revision"] = data1;
            }
        }

        /// <summary>
        /// Same order and BOM-order sort as the base. It is restated because base.Reset runs first
        /// and its list is then cleared.
        /// </summary>
        public override void Reset()
        {
            base.Reset();
            base.Columns.Clear();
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
