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
            // The three RefDes columns are read-only but can be grouped, filtered and sorted.
            data1 = new ColumnMetaData();
            data1.Editable = false;
            data1.CanBeFiltered = true;
            data1.CanBeGrouped = true;
            data1.CanBeMoved = true;
            data1.CanBeSorted = true;
            if (!base.ColumnSetupInfo.ContainsKey("RefDes:Installation"))
            {
                base.ColumnSetupInfo.Add("RefDes:Installation", data1);
            }
            else
            {
                base.ColumnSetupInfo["RefDes:Installation"] = data1;
            }
            data1 = new ColumnMetaData();
            data1.Editable = false;
            data1.CanBeFiltered = true;
            data1.CanBeGrouped = true;
            data1.CanBeMoved = true;
            data1.CanBeSorted = true;
            if (!base.ColumnSetupInfo.ContainsKey("RefDes:Location"))
            {
                base.ColumnSetupInfo.Add("RefDes:Location", data1);
            }
            else
            {
                base.ColumnSetupInfo["RefDes:Location"] = data1;
            }
            data1 = new ColumnMetaData();
            data1.Editable = false;
            data1.CanBeFiltered = true;
            data1.CanBeGrouped = true;
            data1.CanBeMoved = true;
            data1.CanBeSorted = true;
            if (!base.ColumnSetupInfo.ContainsKey("RefDes:Tag"))
            {
                base.ColumnSetupInfo.Add("RefDes:Tag", data1);
            }
            else
            {
                base.ColumnSetupInfo["RefDes:Tag"] = data1;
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
            // State(Ver) is given the same metadata object as Title, so changing one entry's
            // settings changes both.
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
            base.Reset();
            base.Columns.Clear();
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
            base.SortedColumns.Add("ItemBomOrder_BomRow", true);
        }
    }
}
