/*
 * Supplies a grid with both its columns and its cell values. LoadDefinitions builds the column
 * list as placeholder definitions keyed by system name. GetPropertyValues then asks GetValue for
 * one value per requested column for each row that wraps a property definition. The Usage cells
 * stay empty until ShowUsageCount has created the count map, which derived kinds fill in. The
 * header image, cell style, cell text and data tip hooks return plain defaults, which derived
 * providers may override.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using Connectivity.Explorer.Framework;
using Connectivity.Request.Foundation.Currency;
using DevExpress.Utils;

namespace Connectivity.Explorer.Foundation.Admin.Utils
{
    /// <summary>
    /// The columns of a grid of property definitions (rows are PropertyDefinitionExplorerObjects):
    /// names, data type, state, the entity classes they are associated with, their kind, and how
    /// often they are used once the counts are asked for.
    /// </summary>
    public class PropertyDefinitionPropertyProvider : PropertyProvider, PropertyProvider.IPropertyDefinitionProvider, PropertyProvider.IPropertyValueProvider
    {
        /// <summary> The usage counts by system name; null until ShowUsageCount ran. </summary>
        protected Dictionary<string, long> m_usageCountMap;

        public PropertyDefinitionPropertyProvider()
            : base(typeof(PropertyDefinitionExplorerObject))
        {
            Name = "PropertyDefinitions";
            // Registering itself as both the definition and the value provider makes the grid call
            // back into this class for columns and for values.
            DefinitionProvider = this;
            ValueProvider = this;
            ShowAssociatedCategories = true;
        }

        /// <summary> Whether the associated entities column is offered. </summary>
        public bool ShowAssociatedCategories { get; set; }

        public virtual PropertyDefinitionDictionary LoadDefinitions()
        {
            PropertyDefinitionDictionary map = new PropertyDefinitionDictionary();
            map.Add(Column("SystemName", "System Name"));
            map.Add(Column("DisplayName", "Name"));
            map.Add(Column("DataType", "Data Type"));
            map.Add(Column("State", "State"));
            map.Add(Column("Usage", "Usage"));
            // Associations is added only while ShowAssociatedCategories is true. When it is shown,
            // it sits between Usage and Basic Search.
            if (ShowAssociatedCategories)
                map.Add(Column("AssociatedEntities", "Associations"));
            // GetValue has no case for BasicSearch, so these cells are null unless a derived
            // provider overrides GetValue.
            map.Add(Column("BasicSearch", "Basic Search"));
            map.Add(Column("PropertyType", "Property Type"));
            return map;
        }

        private static PropertyDefinition Column(string systemName, string displayName)
        {
            // Columns carry id zero and no server definition. Only the system name is used, to
            // match the values that GetValue returns to their column.
            return new PropertyDefinition(0, null, systemName, displayName);
        }

        /// <summary> Fills the usage counts; the kinds of definitions count their own uses. </summary>
        public virtual void ShowUsageCount()
        {
            m_usageCountMap = new Dictionary<string, long>();
        }

        public virtual Image GetPropertyHeaderImage(PropertyDefinition propDef)
        {
            return null;
        }

        public virtual void ModifyCellStyle(IExplorerObject explorerObject, PropertyDefinition propDef, object cellValue, AppearanceObject appearance)
        {
        }

        public override Type GetPersistentGridStateType(string context)
        {
            return null;
        }

        public virtual string GetCellTextOverride(IExplorerObject explorerObject, PropertyDefinition propDef, string strCurrentValue, object currentValue)
        {
            return strCurrentValue;
        }

        public virtual string GetDataTip(IExplorerObject explorerObject, PropertyDefinition propDef, object currentCellValue, string strDisplayValue)
        {
            return strDisplayValue;
        }

        public void GetPropertyValues(BackgroundWorker worker, PropertyRetrievalArguments args)
        {
            GetPropertyValues(args);
        }

        public PropertyRetrievalValues GetPropertyValues(PropertyRetrievalArguments args)
        {
            PropertyRetrievalValues values = new PropertyRetrievalValues();
            // OfType skips rows of any other type, so they get no values. Each remaining row gets
            // a value for every requested column.
            foreach (PropertyDefinitionExplorerObject row in args.RetrievalObjects.OfType<PropertyDefinitionExplorerObject>())
            {
                foreach (PropertyDefinition column in args.Definitions)
                    values.SetValue(row, column.SystemName, GetValue(row.Definition, column.SystemName));
            }
            return values;
        }

        /// <summary> The value of a column for a definition. </summary>
        protected virtual object GetValue(PropertyDefinition definition, string column)
        {
            switch (column)
            {
                case "SystemName":
                    return definition.SystemName;
                case "DisplayName":
                    return definition.DisplayName;
                case "DataType":
                    return Connectivity.Request.Foundation.Shared.PropertyUtils.GetPropertyDataTypeName(definition.DataType);
                case "State":
                    return definition.Active ? "Active" : "Inactive";
                case "Usage":
                    long count;
                    // A missing map, or a definition the map lacks, yields null rather than zero,
                    // so the cell stays blank. For example, a map holding only Title with 3 gives
                    // 3 for Title and null for every other definition.
                    return m_usageCountMap != null && m_usageCountMap.TryGetValue(definition.SystemName, out count) ? (object)count : null;
                case "AssociatedEntities":
                    // The entity class ids of the associations are joined with a comma and space.
                    // For example, classes A and B give "A, B", and a definition with no
                    // associations gives an empty string.
                    return string.Join(", ", definition.AssociatedEntityClasses.Select(a => a.EntityClass.Id));
                case "PropertyType":
                    return definition.IsSystem ? "System" : "User Defined";
                // Any column name without a case here gets a null value.
                default:
                    return null;
            }
        }

        public void ClearDynamicPropertyValues(IList<IExplorerObject> explorerObjects)
        {
        }
    }
}
