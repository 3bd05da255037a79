using System;
using System.Collections.Generic;
using sdk = JALVIREX.SDK.Common;

namespace JALVIREX.Core.Internal
{
    /// <summary>
    /// A provider property (its definition from the add-in) with the value the core holds for it.
    /// Two instances are the same property when their ids match.
    /// </summary>
    internal class ProviderProperty
    {
        public ProviderProperty(AddInFramework.FileOperationProviders.HostViews.ProviderProperty property, string value)
        {
            Property = property;
            Value = value;
        }

        public AddInFramework.FileOperationProviders.HostViews.ProviderProperty Property { get; private set; }

        public Guid Id => Property.Id;

        public string Name => Property.Name;

        public string Value { get; private set; }

        /// <summary>The property manager's definition; set only for the core's own properties.</summary>
        public sdk.ProviderPropertyDefinition CommonUtilsProperty { get; set; }

        public bool IsCoreMgrProperty => CommonUtilsProperty != null;

        /// <summary>
        /// Sets the value unless the property is read-only; a boolean or integer property takes only a value of its type.
        /// </summary>
        public bool SetValue(string value)
        {
            if (Property.ReadOnly)
            {
                return false;
            }
            switch (Property.DataType)
            {
                case AddInFramework.FileOperationProviders.HostViews.PropertyDataType.Bool:
                    if (!bool.TryParse(value, out _)) return false;
                    break;
                case AddInFramework.FileOperationProviders.HostViews.PropertyDataType.Integer:
                    if (!int.TryParse(value, out _)) return false;
                    break;
            }
            Value = value;
            return true;
        }

        public static int IndexOf(List<ProviderProperty> properties, Guid id)
        {
            return properties == null ? -1 : properties.FindIndex(p => p.Id == id);
        }

        public override bool Equals(object obj)
        {
            return obj is ProviderProperty other && other.Id == Id;
        }

        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }
    }
}
