using Connectivity.Application.VaultBase;
using Connectivity.Request.Foundation.Currency.Context;
using Connectivity.Request.Foundation.Numbering;
using Connectivity.Request.Runtime;
using Connectivity.Services.Item;

namespace Connectivity.Explorer.Item
{
    /// <summary>
    /// Makes the numbering context of items: its schemes are read from the server, on the running
    /// application's connection, each time a dialog asks for them.
    /// </summary>
    public class CreateItemNumberSchemeContext : RequestBase
    {
        public NumberSchemeContext Result { get; private set; }

        public override void Execute(RequestContext context)
        {
            NumberSchemeContext result = new NumberSchemeContext();
            result.SetSchemeSource(SchemeCategory.ItemItem, () => ItemServices.Instance.GetNumberingSchemes(VaultExplorerAppBase.Instance.Connection));
            result.SetSchemeSource(Connectivity.Services.Foundation.SchemeCategory.ItemItem, () => ItemServices.Instance.GetItemNumberingSchemes(VaultExplorerAppBase.Instance.Connection));
            Result = result;
        }
    }
}
