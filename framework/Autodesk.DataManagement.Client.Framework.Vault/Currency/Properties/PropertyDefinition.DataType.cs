namespace Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties
{
    public partial class PropertyDefinition
    {
        /// <summary> The kind of value a property holds (as the server's data types). </summary>
        public enum PropertyDataType
        {
            String = 0,
            Numeric = 1,
            Bool = 2,
            DateTime = 3,
            Image = 4
        }

        public PropertyDataType DataType { get; private set; }

        /// <summary> A system property (set by the server), as opposed to a user-defined one. </summary>
        public bool IsSystem { get; private set; }

        public bool IsActive { get; private set; }
    }

    /// <summary> One entity's value of one property. </summary>
    public class PropertyValue
    {
        public PropertyValue(PropertyDefinition propertyDefinition, object value)
        {
            PropertyDefinition = propertyDefinition;
            Value = value;
        }

        public PropertyDefinition PropertyDefinition { get; private set; }

        public object Value { get; private set; }

        /// <summary> The entity the value belongs to, where the values were read for several (PropertyValues.GetValues()). </summary>
        public Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.IEntity Entity { get; internal set; }
    }

    /// <summary> How property values are read (the callers give none). </summary>
    public class PropertyValueSettings
    {
    }
}
