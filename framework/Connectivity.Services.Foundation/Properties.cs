/*
 * Holds client-side property data: definitions with their metadata, single values of one entity's
 * property, and sort orders for search results. The classes only store what their constructors
 * receive. A PropertySortDefinition holds a whole PropertyDefinition, while a PropertyItem carries
 * only a definition id.
 */
using System;
using System.Collections.Generic;

namespace Connectivity.Services.Foundation
{
    /// <summary>A property definition as the client shows it.</summary>
    public class PropertyDefinition
    {
        public PropertyDefinition(long id, string systemName, string displayName, string propertySetId, string dataType,
            bool isSystem, bool isActive, int usageCount, object[] listValues)
        {
            Id = id;
            SystemName = systemName;
            DisplayName = displayName;
            PropertySetId = propertySetId;
            DataType = dataType;
            IsSystem = isSystem;
            IsActive = isActive;
            UsageCount = usageCount;
            // The array is stored without copying, so the caller's later changes to it show here.
            ListValues = listValues;
        }

        public long Id { get; set; }
        public string SystemName { get; set; }
        public string DisplayName { get; set; }
        public string PropertySetId { get; set; }
        public string DataType { get; set; }
        public bool IsSystem { get; set; }
        public bool IsActive { get; set; }
        public int UsageCount { get; set; }
        public object[] ListValues { get; set; }
        /// <summary>
        /// The constructor does not set these two, so they start false and null until assigned.
        /// </summary>
        public bool IsReadOnly { get; set; }
        public DefinitionConstraints Constraints { get; set; }

        /// <summary>"name or id!property set id!data type", the key of the content-source configuration.</summary>
        public string Key
        {
            // For example, SystemName "Title", PropertySetId "abc" and DataType "String" give
            // "Title!abc!String"; a null part joins as empty, so a null DataType gives
            // "Title!abc!".
            get { return SystemName + "!" + PropertySetId + "!" + DataType; }
        }

        /// <summary>Limits on the values of the property.</summary>
        public class DefinitionConstraints
        {
        }
    }

    /// <summary>One property value of one entity.</summary>
    public class PropertyItem
    {
        public PropertyItem(long entityId, long propertyDefinitionId, string valueType, object value)
        {
            EntityId = entityId;
            PropertyDefinitionId = propertyDefinitionId;
            ValueType = valueType;
            Value = value;
        }

        public long EntityId { get; set; }
        public long PropertyDefinitionId { get; set; }
        public string ValueType { get; set; }
        public object Value { get; set; }
    }

    /// <summary>Sorting of search results by one property.</summary>
    public class PropertySortDefinition
    {
        public PropertySortDefinition(PropertyDefinition propertyDefinition, bool sortAscending)
        {
            // The definition reference is kept as given, so later changes to that definition show
            // in the sort.
            PropertyDefinition = propertyDefinition;
            SortAscending = sortAscending;
        }

        public PropertyDefinition PropertyDefinition { get; set; }
        public bool SortAscending { get; set; }
    }
}
