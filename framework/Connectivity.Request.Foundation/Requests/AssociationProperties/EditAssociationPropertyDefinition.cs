/*
 * Sends the display name and active flag of an existing link definition to the server, keyed by
 * its id. The server's reply is rebuilt into a client definition under the same entity class and
 * announced to listeners as an update.
 */
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Common.Services;
using Connectivity.Request.Runtime;
using PropertyDefinition = Connectivity.Request.Foundation.Currency.PropertyDefinition;

namespace Connectivity.Request.Foundation.Requests.AssociationProperties
{
    /// <summary> Saves a link property's display name and active state; the views hear of it as an update. </summary>
    public class EditAssociationPropertyDefinition : RequestBase, Connectivity.Request.Common.IRequest
    {
        private readonly Connection m_connection;
        private readonly PropertyDefinition m_definition;

        public EditAssociationPropertyDefinition(Connection connection, PropertyDefinition definition)
        {
            m_connection = connection;
            m_definition = definition;
        }

        public PropertyDefinition Result { get; private set; }

        public override void Execute(RequestContext context)
        {
            // Only the name and active flag are sent. Any other change made to m_definition, such
            // as its data type, is not saved by this call.
            PropDef def = m_connection.WebServiceManager.ChangeOrderService.UpdatePropertyDefinition(m_definition.Id, m_definition.DisplayName, m_definition.Active);
            // The class comes from m_definition, because ToDefinition takes the class as an
            // argument rather than reading it from def.
            Result = AssociationPropertyDefinitions.ToDefinition(def, AssociationPropertyDefinitions.EntityClassOf(m_definition));
            RequestCurrencyChangeList changes = new RequestCurrencyChangeList();
            changes.Updates.Add(new RequestCurrencyChangeList.UpdateContext(Result));
            CommonRequestEventsManager.OnRequestCurrencyChanges(this, changes);
        }
    }
}
