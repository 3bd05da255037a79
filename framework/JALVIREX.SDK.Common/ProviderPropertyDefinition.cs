using System;

namespace JALVIREX.SDK.Common
{
    /// <summary>
    /// A provider property as the property manager knows it (named apart from the views' ProviderProperty, which providers import beside this namespace): the core (part 123) builds it from its
    /// host-view properties, the provider base classes (part 106) from their add-in-view properties.
    /// The data type is taken from either side's PropertyDataType enum.
    /// </summary>
    [Serializable]
    public class ProviderPropertyDefinition
    {
        public ProviderPropertyDefinition(string name, Guid id, Enum dataType, string description, bool isPublic, bool readOnly, string defaultValue, ProviderPropertyResultDefinition result)
        {
            Name = name;
            Id = id;
            DataType = dataType;
            Description = description;
            IsPublic = isPublic;
            ReadOnly = readOnly;
            DefaultValue = defaultValue;
            Result = result;
        }

        public string Name { get; }
        public Guid Id { get; }
        public Enum DataType { get; }
        public string Description { get; }
        public bool IsPublic { get; }
        public bool ReadOnly { get; }
        public string DefaultValue { get; }
        public ProviderPropertyResultDefinition Result { get; }

        /// <summary>The result definition under the name the core (part 123) reads it by.</summary>
        public ProviderPropertyResultDefinition PropertyResult => Result;
    }
}
