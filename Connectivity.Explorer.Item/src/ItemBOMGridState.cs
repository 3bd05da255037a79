/*
 * Sets up how a bill-of-materials grid of items shows, sorts and edits its columns. The
 * constructor puts per-column metadata into the inherited ColumnSetupInfo map: editability,
 * filter, group, move and sort flags, natural sorting, and fixed-width icon columns with
 * value-to-image maps. Reset rebuilds the default column list and sort order. CreateUIElement
 * chooses an in-cell editor for a property key, first by fixed key names and then by the property
 * definition's value list and data type. OnGridAttached then overwrites the metadata of
 * user-defined columns, and of ItemQty and UnitQty, so that they are editable and fully
 * interactive.
 */
namespace Connectivity.Explorer.Item
{
    using Connectivity.Explorer.Framework;
    using static Connectivity.Explorer.Framework.GridState;
    using DevExpress.XtraEditors.Repository;
    using System;
    using Connectivity.Explorer.Foundation;

    public class ItemBOMGridState : BaseGridState
    {
        public ItemBOMGridState()
        {
            // Number column: read-only, fixed in place and not groupable. Each block below
            // replaces any entry already under its key instead of adding a second one, so values
            // set earlier for these keys are lost.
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
            // Each block builds a fresh ColumnMetaData, so no flag carries over from the previous
            // column's object.
            metaData = new ColumnMetaData();
            metaData.Editable = true;
            metaData.CanBeFiltered = true;
            metaData.CanBeGrouped = true;
            metaData.CanBeMoved = true;
            metaData.CanBeSorted = true;
            metaData.UseNaturalSort = true;
            if (!base.ColumnSetupInfo.ContainsKey("ItemQty_BomRow"))
            {
                base.ColumnSetupInfo.Add("ItemQty_BomRow", metaData);
            }
            else
            {
                base.ColumnSetupInfo["ItemQty_BomRow"] = metaData;
            }
            // CanBeSorted is not assigned for PositionNumber_BomRow, so it keeps whatever default
            // ColumnMetaData gives it.
            metaData = new ColumnMetaData();
            metaData.Editable = true;
            metaData.CanBeFiltered = true;
            metaData.CanBeGrouped = true;
            metaData.CanBeMoved = true;
            metaData.UseNaturalSort = true;
            if (!base.ColumnSetupInfo.ContainsKey("PositionNumber_BomRow"))
            {
                base.ColumnSetupInfo.Add("PositionNumber_BomRow", metaData);
            }
            else
            {
                base.ColumnSetupInfo["PositionNumber_BomRow"] = metaData;
            }
            metaData = new ColumnMetaData();
            metaData.Editable = true;
            metaData.CanBeFiltered = true;
            metaData.CanBeGrouped = true;
            metaData.CanBeMoved = true;
            metaData.CanBeSorted = true;
            metaData.UseNaturalSort = true;
            if (!base.ColumnSetupInfo.ContainsKey("ItemBomOrder_BomRow"))
            {
                base.ColumnSetupInfo.Add("ItemBomOrder_BomRow", metaData);
            }
            else
            {
                base.ColumnSetupInfo["ItemBomOrder_BomRow"] = metaData;
            }
            // Icon column: fixed width, read-only and not groupable. Sorting goes through the
            // custom sort path instead of natural sort.
            metaData = new ColumnMetaData();
            metaData.Editable = false;
            metaData.CanBeFiltered = true;
            metaData.CanBeGrouped = false;
            metaData.CanBeMoved = true;
            metaData.CanBeSorted = true;
            metaData.IsSortCustom = true;
            metaData.FixedWidth = ICON_COLUMN_WIDTH;
            metaData.ExplorerImageList = new ExplorerImageList();
            // A cell whose value equals the trimmed IDS_BOOLVALUE_TRUE resource text shows the
            // check image. Other values have no image entry here.
            metaData.ExplorerImageList.AddImage(() => Connectivity.Application.VaultBase.VaultImages.GetImage(Connectivity.Application.VaultBase.VaultImages.ImageIds16.Check), Connectivity.Explorer.Item.Resource.IDS_BOOLVALUE_TRUE.Trim());
            if (!base.ColumnSetupInfo.ContainsKey("LatestObsolete_BomRow"))
            {
                base.ColumnSetupInfo.Add("LatestObsolete_BomRow", metaData);
            }
            else
            {
                base.ColumnSetupInfo["LatestObsolete_BomRow"] = metaData;
            }
            // Inclusion icon column: unlike the obsolete column it cannot be sorted, and it maps
            // both boolean strings to images.
            metaData = new ColumnMetaData();
            metaData.Editable = false;
            metaData.CanBeFiltered = true;
            metaData.CanBeGrouped = false;
            metaData.CanBeMoved = true;
            metaData.CanBeSorted = false;
            metaData.FixedWidth = ICON_COLUMN_WIDTH;
            metaData.ExplorerImageList = new ExplorerImageList();
            // Keys are bool.TrueString and bool.FalseString ("True"/"False"), so the cell value
            // must match those strings to get the on or off image and its tooltip.
            metaData.ExplorerImageList.AddImage(() => FrameworkImages.GetImage(FrameworkImages.ImageIds16.BomOn), bool.TrueString, Connectivity.Explorer.Item.Resource.IDS_BOM_ON_TOOLTIP);
            metaData.ExplorerImageList.AddImage(() => FrameworkImages.GetImage(FrameworkImages.ImageIds16.BomOff), bool.FalseString, Connectivity.Explorer.Item.Resource.IDS_BOM_OFF_TOOLTIP);
            if (!base.ColumnSetupInfo.ContainsKey("ItemIncluded_BomRow"))
            {
                base.ColumnSetupInfo.Add("ItemIncluded_BomRow", metaData);
            }
            else
            {
                base.ColumnSetupInfo["ItemIncluded_BomRow"] = metaData;
            }
            // Workflow state column: read-only but groupable. UseNaturalSort is not set, so it
            // keeps the default.
            metaData = new ColumnMetaData();
            metaData.Editable = false;
            metaData.CanBeFiltered = true;
            metaData.CanBeGrouped = true;
            metaData.CanBeMoved = true;
            metaData.CanBeSorted = true;
            if (!base.ColumnSetupInfo.ContainsKey("State(Ver)"))
            {
                base.ColumnSetupInfo.Add("State(Ver)", metaData);
            }
            else
            {
                base.ColumnSetupInfo["State(Ver)"] = metaData;
            }
        }

        /// <summary>
        /// Calls the base reset first and then clears Columns, so any default columns the base adds
        /// are replaced by this list. The order of the Add calls sets the initial left-to-right
        /// order. Several keys here, such as Revision and File!VaultStatus, get no entry from this
        /// class's constructor.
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
            // The initial sort uses the BOM order column with the flag true.
            base.SortedColumns.Add("ItemBomOrder_BomRow", true);
        }

        /// <summary>
        /// Returns null when no editor applies: an unknown key, a system or internal property, or a
        /// data type not matched below.
        /// </summary>
        public override object CreateUIElement(string propertyKey)
        {
            // These three BOM row fields are checked before any definition lookup, so they always
            // get a plain text box and never a spin editor.
            if ((propertyKey == "ItemQty_BomRow") || ((propertyKey == "ItemBomOrder_BomRow") || (propertyKey == "PositionNumber_BomRow")))
            {
                return new RepositoryItemTextEdit();
            }
            // ItemQty takes whole numbers only and refuses null input.
            if (propertyKey == "ItemQty")
            {
                RepositoryItemSpinEdit itemQtyEdit = new RepositoryItemSpinEdit();
                itemQtyEdit.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
                itemQtyEdit.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
                // IsFloatValue false limits the spinner to integers, so a value like 2.5 cannot be
                // entered.
                itemQtyEdit.IsFloatValue = false;
                new SpinEditNullAdapter(itemQtyEdit);
                return itemQtyEdit;
            }
            // UnitQty is the same as ItemQty except that it allows fractional values.
            if (propertyKey == "UnitQty")
            {
                RepositoryItemSpinEdit unitQtyEdit = new RepositoryItemSpinEdit();
                unitQtyEdit.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
                unitQtyEdit.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
                unitQtyEdit.IsFloatValue = true;
                new SpinEditNullAdapter(unitQtyEdit);
                return unitQtyEdit;
            }
            // Keys not matched above are resolved through their property definition. A null
            // definition falls through to the final return null.
            Request.Foundation.Currency.PropertyDefinition propertyDefinition = FoundationRequestWrapper.GetPropertyDefinition(propertyKey);
            if ((propertyDefinition != null) && (!propertyDefinition.IsSystem && !propertyDefinition.IsInternal))
            {
                // A non-empty value list takes precedence over the data type, so a numeric or
                // string property with a list gets a combo box.
                if ((propertyDefinition.ValueList != null) && (propertyDefinition.ValueList.Count > 0))
                {
                    RepositoryItemComboBox valueListEdit = new RepositoryItemComboBox();
                    // BeginUpdate and EndUpdate wrap the loop so the items are added as one batch.
                    valueListEdit.BeginUpdate();
                    for (int valueIndex = 0; valueIndex < propertyDefinition.ValueList.Count; valueIndex++)
                    {
                        valueListEdit.Items.Add(propertyDefinition.ValueList[valueIndex]);
                    }
                    // Standard style keeps the text box editable, so typed values not in the list
                    // are also possible.
                    valueListEdit.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
                    valueListEdit.EndUpdate();
                    return valueListEdit;
                }
                if (propertyDefinition.DataType == Request.Foundation.Currency.PropertyDefinition.EDataType.String)
                {
                    return new RepositoryItemTextEdit();
                }
                // Generic numeric properties allow null and decimals, unlike the two quantity
                // editors.
                if (propertyDefinition.DataType == Request.Foundation.Currency.PropertyDefinition.EDataType.Numeric)
                {
                    RepositoryItemSpinEdit numericEdit = new RepositoryItemSpinEdit();
                    numericEdit.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
                    numericEdit.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
                    numericEdit.IsFloatValue = true;
                    new SpinEditNullAdapter(numericEdit);
                    return numericEdit;
                }
                if (propertyDefinition.DataType == Request.Foundation.Currency.PropertyDefinition.EDataType.Bool)
                {
                    RepositoryItemComboBox boolEdit = new RepositoryItemComboBox();
                    // DisableTextEditor limits the choice to the two listed strings, "True" and
                    // "False".
                    boolEdit.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
                    boolEdit.Items.Add(bool.TrueString);
                    boolEdit.Items.Add(bool.FalseString);
                    return boolEdit;
                }
                if (propertyDefinition.DataType == Request.Foundation.Currency.PropertyDefinition.EDataType.Timestamp)
                {
                    // Null input is allowed, and a null date shows as empty text.
                    RepositoryItemDateEdit dateEdit = new RepositoryItemDateEdit();
                    dateEdit.NullText = string.Empty;
                    dateEdit.NullDate = null;
                    dateEdit.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
                    return dateEdit;
                }
            }
            return null;
        }

        /// <summary>
        /// Revisits every current column after the grid is attached and may overwrite metadata the
        /// constructor set for the same key.
        /// </summary>
        public override void OnGridAttached(ICustomizer customizer)
        {
            foreach (GridColumnData column in base.Columns)
            {
                Request.Foundation.Currency.PropertyDefinition definition = FoundationRequestWrapper.GetPropertyDefinition(column.PropertyKey);
                // A column qualifies when its property is neither system nor internal, or when its
                // system name is ItemQty or UnitQty even if it is a system property.
                if ((definition != null) && ((!definition.IsSystem && !definition.IsInternal) || ((definition.SystemName == "ItemQty") || (definition.SystemName == "UnitQty"))))
                {
                    // The earlier entry is looked up by the definition's SystemName, but the new
                    // entry is stored under column.PropertyKey, so the two keys need not match.
                    ColumnMetaData priorMetaData = base.ColumnSetupInfo.ContainsKey(definition.SystemName) ? (base.ColumnSetupInfo[definition.SystemName] as ColumnMetaData) : null;
                    ColumnMetaData metaData = new ColumnMetaData();
                    metaData = new ColumnMetaData();
                    metaData.Editable = true;
                    metaData.CanBeFiltered = true;
                    metaData.CanBeGrouped = true;
                    metaData.CanBeMoved = true;
                    metaData.CanBeSorted = true;
                    // Only the natural-sort flag is carried over. With no prior entry, or a prior
                    // entry whose flag is false, the new entry gets false, and every other flag is
                    // set to true whatever it was before.
                    metaData.UseNaturalSort = ((priorMetaData != null) && priorMetaData.UseNaturalSort);
                    if (!base.ColumnSetupInfo.ContainsKey(column.PropertyKey))
                    {
                        base.ColumnSetupInfo.Add(column.PropertyKey, metaData);
                    }
                    else
                    {
                        base.ColumnSetupInfo[column.PropertyKey] = metaData;
                    }
                }
            }
        }
    }
}
