using System;
using System.Collections.Generic;

namespace DataManagement.Common.Messaging
{
    /// <summary>
    /// A property value of a message as text, with an optional longer form and optional named
    /// parts (for a composite value).
    /// </summary>
    [Serializable]
    public class PropertyValue
    {
        public PropertyValue(string value)
        {
            Value = value;
            Properties = new Dictionary<string, PropertyValue>();
        }

        public string Value { get; set; }

        /// <summary>The full text where Value is shortened; else null.</summary>
        public string ExtendedValue { get; set; }

        public IDictionary<string, PropertyValue> Properties { get; private set; }

        public bool HasProperties
        {
            get { return Properties.Count > 0; }
        }

        public override string ToString()
        {
            return Value ?? string.Empty;
        }
    }
}
