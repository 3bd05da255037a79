using System.Reflection;
using ECO = Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.ChangeOrder;

namespace Connectivity.Services.ChangeOrder
{
    public partial class ChangeOrder
    {
        /// <summary> The client's view of a change order entity of the client framework, read from the server on its connection. </summary>
        public ChangeOrder(ECO changeOrder)
            : this()
        {
            ChangeOrder read = COServices.Instance.GetChangeOrderById(changeOrder.Connection, changeOrder.EntityIterationId);
            foreach (PropertyInfo property in typeof(ChangeOrder).GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (property.CanRead && property.CanWrite && property.GetIndexParameters().Length == 0)
                    property.SetValue(this, property.GetValue(read));
            }
        }
    }
}
