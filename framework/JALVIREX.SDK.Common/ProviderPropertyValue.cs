using System;

namespace JALVIREX.SDK.Common
{
    /// <summary>
    /// The value a provider property has in one operation.
    /// </summary>
    public class ProviderPropertyValue
    {
        internal ProviderPropertyValue(string name, string value, ProviderPropertyDefinition property)
        {
            Name = name;
            Value = value;
            Property = property;
        }

        public string Name { get; }

        public string Value { get; }

        public ProviderPropertyDefinition Property { get; }

        /// <summary>
        /// True when the name is one of the manager's known provider properties.
        /// </summary>
        public bool IsProviderProperty => Property != null;

        public object GetValue() => Value;

        public string GetValueAsString() => Value;

        public bool GetValueAsBool() => bool.TryParse(Value, out var result) && result;
    }
}
