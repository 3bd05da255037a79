using System.Collections.Generic;
using System.Linq;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Foundation.Numbering;

namespace Connectivity.Services.ChangeOrder
{
    /// <summary> The numbering schemes of change orders. </summary>
    public partial class COServices
    {
        public List<NumberingScheme> GetNumberingSchemes(Connection connection)
        {
            return connection.WebServiceManager.ChangeOrderService.GetNumberingSchemes().Select(s => new NumberingScheme(s.Id, s.Name, s.IsDflt)).ToList();
        }

        /// <summary> The next number of the scheme. </summary>
        public string GetChangeOrderNumberBySchemeId(Connection connection, long schemeId)
        {
            return connection.WebServiceManager.ChangeOrderService.GetNextChangeOrderNumberBySchemeId(schemeId);
        }
    }
}
