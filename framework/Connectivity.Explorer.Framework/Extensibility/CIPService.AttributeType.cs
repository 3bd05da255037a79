// Stand-in for the usage-reporting service (see CIPService.cs): how a waypoint attribute's value is typed.
namespace Connectivity.Explorer.Framework
{
    public partial class CIPService
    {
        public enum ValueType
        {
            BasedOnClrType,
            String,
            CONNECTIVITY_STRING,
            CONNECTIVITY_BOOLEAN,
            CONNECTIVITY_BYTE,
        }

        public partial class AttributeWithValue
        {
            public AttributeWithValue(string name, object value, ValueType valueType)
                : this(name, value)
            {
                Type = valueType;
            }

            public ValueType Type { get; private set; }
        }
    }
}
