using Autodesk.Connectivity.WebServices;

namespace Connectivity.Request.Foundation.Currency
{
    public partial class PropertyDefinition
    {
        /// <summary> A definition whose values are text (a column the client adds of its own). </summary>
        public PropertyDefinition(long id, PropDef serverDefinition, string systemName, string displayName)
            : this(id, serverDefinition, systemName, displayName, EDataType.String)
        {
        }
    }
}
