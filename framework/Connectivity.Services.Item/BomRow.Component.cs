using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using WS = Autodesk.Connectivity.WebServices;

namespace Connectivity.Services.Item
{
    public partial class BomRow
    {
        /// <summary> The row of a link from a parent iteration to a design component (no child item). </summary>
        public BomRow(Connection connection, WS.ItemAssoc link, WS.BOMComp component)
            : this(connection, link, (WS.Item)null)
        {
            ChildItemIterationId = 0;
            ChildItemMasterId = 0;
        }
    }
}
