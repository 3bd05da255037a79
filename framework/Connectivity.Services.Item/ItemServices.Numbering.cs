/*
 * Lists the item service's numbering schemes, copying each scheme's id, name and default flag into
 * a NumberingScheme, in the order the service returns them.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Foundation.Numbering;

namespace Connectivity.Services.Item
{
    /// <summary> The numbering schemes of items. </summary>
    public partial class ItemServices
    {
        public List<NumberingScheme> GetNumberingSchemes(Connection connection)
        {
            return Service(connection).GetNumberingSchemes().Select(s => new NumberingScheme(s.Id, s.Name, s.IsDflt)).ToList();
        }
    }
}
