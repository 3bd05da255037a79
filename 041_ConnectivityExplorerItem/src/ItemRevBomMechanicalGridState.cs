namespace Connectivity.Explorer.Item
{
    using static Connectivity.Explorer.Framework.GridState;

    /// <summary>
    /// Mechanical BOM flat grid. Its metadata matches the mechanical tree, and the obsolete column
    /// gets a fixed width.
    /// </summary>
    public class ItemRevBomMechanicalGridState : ItemBOMGridState
    {
        public ItemRevBomMechanicalGridState()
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
            ((ColumnMetaData) base.ColumnSetupInfo["LatestObsolete_BomRow"]).FixedWidth = 0x1a;
        }

        /// <summary>
        /// The flat layout has an entity icon, no BOM order or position column, and no default sort
        /// of its own.
        /// </summary>
        public override void Reset()
        {
            base.Reset();
            base.Columns.Clear();
            base.Columns.Add("EntityIcon");
            base.Columns.Add("Number");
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
