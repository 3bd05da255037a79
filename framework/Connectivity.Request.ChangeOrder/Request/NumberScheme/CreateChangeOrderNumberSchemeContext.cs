using Connectivity.Application.VaultBase;
using Connectivity.Request.Foundation.Currency.Context;
using Connectivity.Request.Foundation.Numbering;
using Connectivity.Request.Runtime;
using Connectivity.Services.ChangeOrder;

namespace Connectivity.Request.ChangeOrder.Request.NumberScheme
{
    /// <summary>
    /// Makes the numbering context of change orders: its schemes are read from the server, on the
    /// running application's connection, each time a dialog asks for them.
    /// </summary>
    public class CreateChangeOrderNumberSchemeContext : RequestBase
    {
        public NumberSchemeContext Result { get; private set; }

        public override void Execute(RequestContext context)
        {
            NumberSchemeContext result = new NumberSchemeContext();
            result.SetSchemeSource(SchemeCategory.ChangeOrder, () => COServices.Instance.GetNumberingSchemes(VaultExplorerAppBase.Instance.Connection));
            Result = result;
        }
    }
}
