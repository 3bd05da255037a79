namespace Connectivity.Explorer.Item
{
    using Connectivity.Explorer.Framework;
    using static Connectivity.Explorer.Framework.GridState;
    using DevExpress.XtraEditors.Repository;
    using System;
    using Connectivity.Explorer.Foundation;

    /// <summary>
    /// Column layout, default order and cell editors for an item bill-of-materials grid. Subclasses
    /// re-register some keys after this constructor runs, so their entries replace the ones set
    /// here.
    /// </summary>
    public class ItemBOMGridState : BaseGridState
    {
        public ItemBOMGridState()
        {
            // Each column entry below is added when absent and replaced when present, so running a
            // constructor twice or overriding one in a subclass never throws a duplicate-key
            // error.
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
            data1.Editable = true;
            data1.CanBeFiltered = true;
            data1.CanBeGrouped = true;
            data1.CanBeMoved = true;
            data1.CanBeSorted = true;
            data1.UseNaturalSort = true;
            if (!base.ColumnSetupInfo.ContainsKey("ItemQty_BomRow"))
            {
                base.ColumnSetupInfo.Add("ItemQty_BomRow", data1);
            }
            else
            {
                base.ColumnSetupInfo["ItemQty_BomRow"] = data1;
            }
            // CanBeSorted is not set for the position-number column, so it keeps whatever default
            // ColumnMetaData gives.
            data1 = new ColumnMetaData();
            data1.Editable = true;
            data1.CanBeFiltered = true;
            data1.CanBeGrouped = true;
            data1.CanBeMoved = true;
            data1.UseNaturalSort = true;
            if (!base.ColumnSetupInfo.ContainsKey("PositionNumber_BomRow"))
            {
                base.ColumnSetupInfo.Add("PositionNumber_BomRow", data1);
            }
            else
            {
                base.ColumnSetupInfo["PositionNumber_BomRow"] = data1;
            }
            data1 = new ColumnMetaData();
            data1.Editable = true;
            data1.CanBeFiltered = true;
            data1.CanBeGrouped = true;
            data1.CanBeMoved = true;
            data1.CanBeSorted = true;
            data1.UseNaturalSort = true;
            if (!base.ColumnSetupInfo.ContainsKey("ItemBomOrder_BomRow"))
            {
                base.ColumnSetupInfo.Add("ItemBomOrder_BomRow", data1);
            }
            else
            {
                base.ColumnSetupInfo["ItemBomOrder_BomRow"] = data1;
            }
            // The latest-obsolete flag is drawn as an icon, so the width is fixed and sorting is
            // custom rather than textual. Only the localized true value is mapped to an image.
            data1 = new ColumnMetaData();
            data1.Editable = false;
            data1.CanBeFiltered = true;
            data1.CanBeGrouped = false;
            data1.CanBeMoved = true;
            data1.CanBeSorted = true;
            data1.IsSortCustom = true;
            data1.FixedWidth = ICON_COLUMN_WIDTH;
            data1.ExplorerImageList = new ExplorerImageList();
            // The text is trimmed so that the value matches the cell text even if the resource
            // string carries padding.
            data1.ExplorerImageList.AddImage(() => Connectivity.Application.VaultBase.VaultImages.GetImage(Connectivity.Application.VaultBase.VaultImages.ImageIds16.Check), Connectivity.Explorer.Item.Resource.IDS_BOOLVALUE_TRUE.Trim());
            if (!base.ColumnSetupInfo.ContainsKey("LatestObsolete_BomRow"))
            {
                base.ColumnSetupInfo.Add("LatestObsolete_BomRow", data1);
            }
            else
            {
                base.ColumnSetupInfo["LatestObsolete_BomRow"] = data1;
            }
            // The included flag is shown as an on or off icon keyed by bool.TrueString and
            // bool.FalseString. The cell values must therefore use exactly those strings for an
            // icon to appear.
            data1 = new ColumnMetaData();
            data1.Editable = false;
            data1.CanBeFiltered = true;
            data1.CanBeGrouped = false;
            data1.CanBeMoved = true;
            data1.CanBeSorted = false;
            data1.FixedWidth = ICON_COLUMN_WIDTH;
            data1.ExplorerImageList = new ExplorerImageList();
            data1.ExplorerImageList.AddImage(() => FrameworkImages.GetImage(FrameworkImages.ImageIds16.BomOn), bool.TrueString, Connectivity.Explorer.Item.Resource.IDS_BOM_ON_TOOLTIP);
            data1.ExplorerImageList.AddImage(() => FrameworkImages.GetImage(FrameworkImages.ImageIds16.BomOff), bool.FalseString, Connectivity.Explorer.Item.Resource.IDS_BOM_OFF_TOOLTIP);
            if (!base.ColumnSetupInfo.ContainsKey("ItemIncluded_BomRow"))
            {
                base.ColumnSetupInfo.Add("ItemIncluded_BomRow", data1);
            }
            else
            {
                base.ColumnSetupInfo["ItemIncluded_BomRow"] = data1;
            }
            data1 = new ColumnMetaData();
            data1.Editable = false;
            data1.CanBeFiltered = true;
            data1.CanBeGrouped = true;
            data1.CanBeMoved = true;
            data1.CanBeSorted = true;
            if (!base.ColumnSetupInfo.ContainsKey("State(Ver)"))
            {
                base.ColumnSetupInfo.Add("State(Ver)", data1);
            }
            else
            {
                base.ColumnSetupInfo["State(Ver)"] = data1;
            }
        }

        /// <summary>
        /// Default column order and sort for this grid. Columns is cleared after base.Reset so that
        /// only the list below remains.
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
            // The rows are sorted ascending by BOM order by default, so the grid follows the BOM
            // sequence rather than the item number.
            base.SortedColumns.Add("ItemBomOrder_BomRow", true);
        }

        /// <summary>
        /// Returns the cell editor for a property key, or null when no editor applies. The BOM-row
        /// keys are checked first, so a property definition never overrides them.
        /// </summary>
        public override object CreateUIElement(string propertyKey)
        {
            if ((propertyKey == "ItemQty_BomRow") || ((propertyKey == "ItemBomOrder_BomRow") || (propertyKey == "PositionNumber_BomRow")))
            {
                return new RepositoryItemTextEdit();
            }
            // Item quantity accepts whole numbers only and cannot be left empty. Unit quantity,
            // below, allows fractions.
            if (propertyKey == "ItemQty")
            {
                RepositoryItemSpinEdit edit1 = new RepositoryItemSpinEdit();
                edit1.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
                edit1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
                edit1.IsFloatValue = false;
                // The adapter is constructed only for its side effect on the editor, so its
                // instance is not kept.
                new SpinEditNullAdapter(edit1);
                return edit1;
            }
            if (propertyKey == "UnitQty")
            {
                RepositoryItemSpinEdit edit2 = new RepositoryItemSpinEdit();
                edit2.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
                edit2.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
                edit2.IsFloatValue = true;
                new SpinEditNullAdapter(edit2);
                return edit2;
            }
            // Editors built from definitions apply only to user-defined properties. System and
            // internal properties fall through and return null, which leaves them read-only unless
            // a key above matched.
            Request.Foundation.Currency.PropertyDefinition propertyDefinition = FoundationRequestWrapper.GetPropertyDefinition(propertyKey);
            if ((propertyDefinition != null) && (!propertyDefinition.IsSystem && !propertyDefinition.IsInternal))
            {
                // A non-empty value list takes precedence over the data type. The combo still
                // allows free text because the style is Standard.
                if ((propertyDefinition.ValueList != null) && (propertyDefinition.ValueList.Count > 0))
                {
                    RepositoryItemComboBox edit3 = new RepositoryItemComboBox();
                    edit3.BeginUpdate();
                    for (int num1 = 0; num1 < propertyDefinition.ValueList.Count; num1++)
                    {
                        edit3.Items.Add(propertyDefinition.ValueList[num1]);
                    }
                    edit3.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
                    edit3.EndUpdate();
                    return edit3;
                }
                if (propertyDefinition.DataType == Request.Foundation.Currency.PropertyDefinition.EDataType.String)
                {
                    return new RepositoryItemTextEdit();
                }
                if (propertyDefinition.DataType == Request.Foundation.Currency.PropertyDefinition.EDataType.Numeric)
                {
                    RepositoryItemSpinEdit edit4 = new RepositoryItemSpinEdit();
                    edit4.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
                    edit4.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
                    edit4.IsFloatValue = true;
                    new SpinEditNullAdapter(edit4);
                    return edit4;
                }
                // Booleans are picked from a fixed True or False list. Typing is disabled, so no
                // other text can be entered.
                if (propertyDefinition.DataType == Request.Foundation.Currency.PropertyDefinition.EDataType.Bool)
                {
                    RepositoryItemComboBox edit5 = new RepositoryItemComboBox();
                    edit5.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
                    edit5.Items.Add(bool.TrueString);
                    edit5.Items.Add(bool.FalseString);
                    return edit5;
                }
                // Empty dates show as blank text and can be cleared.
                if (propertyDefinition.DataType == Request.Foundation.Currency.PropertyDefinition.EDataType.Timestamp)
                {
                    RepositoryItemDateEdit edit6 = new RepositoryItemDateEdit();
                    edit6.NullText = string.Empty;
                    edit6.NullDate = null;
                    edit6.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
                    return edit6;
                }
            }
            return null;
        }

        /// <summary>
        /// Marks each shown column as editable when its property is user-defined, or when it is the
        /// system ItemQty or UnitQty property. Any earlier entry for that key is replaced, and only
        /// its natural-sort setting carries over.
        /// </summary>
        public override void OnGridAttached(ICustomizer customizer)
        {
            foreach (GridColumnData data1 in base.Columns)
            {
                Request.Foundation.Currency.PropertyDefinition definition1 = FoundationRequestWrapper.GetPropertyDefinition(data1.PropertyKey);
                if ((definition1 != null) && ((!definition1.IsSystem && !definition1.IsInternal) || ((definition1.SystemName == "ItemQty") || (definition1.SystemName == "UnitQty"))))
                {
                    // The prior entry is looked up by SystemName, but the new entry is stored
                    // under PropertyKey. Natural sort is inherited only when an entry already
                    // exists under the system name.
                    ColumnMetaData data2 = base.ColumnSetupInfo.ContainsKey(definition1.SystemName) ? (base.ColumnSetupInfo[definition1.SystemName] as ColumnMetaData) : null;
                    ColumnMetaData data3 = new ColumnMetaData();
                    data3 = new ColumnMetaData();
                    data3.Editable = true;
                    data3.CanBeFiltered = true;
                    data3.CanBeGrouped = true;
                    data3.CanBeMoved = true;
                    data3.CanBeSorted = true;
                    data3.UseNaturalSort = ((data2 != null) && data2.UseNaturalSort);
                    if (!base.ColumnSetupInfo.ContainsKey(data1.PropertyKey))
                    {
                        base.ColumnSetupInfo.Add(data1.PropertyKey, data3);
                    }
                    else
                    {
                        base.ColumnSetupInfo[data1.PropertyKey] = data3;
                    }
                }
            }
        }
    }
}
