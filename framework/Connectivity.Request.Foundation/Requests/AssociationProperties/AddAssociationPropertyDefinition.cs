/*
 * Creates a link property definition on the server through the change-order service, under the
 * class the definition names, or the change-order item rows when it names none. The server's reply
 * is turned back into a client definition and stored in Result. Listeners then receive it as an
 * addition.
 */
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Common.Services;
using Connectivity.Request.Runtime;
using PropertyDefinition = Connectivity.Request.Foundation.Currency.PropertyDefinition;

namespace Connectivity.Request.Foundation.Requests.AssociationProperties
{
    /// <summary> Defines a new link property on the server; the views hear of it as an addition. </summary>
    public class AddAssociationPropertyDefinition : RequestBase, Connectivity.Request.Common.IRequest
    {
        private readonly Connection m_connection;
        private readonly PropertyDefinition m_definition;

        public AddAssociationPropertyDefinition(Connection connection, PropertyDefinition definition)
        {
            m_connection = connection;
            m_definition = definition;
        }

        public PropertyDefinition Result { get; private set; }

        public override void Execute(RequestContext context)
        {
            string entityClassId = AssociationPropertyDefinitions.EntityClassOf(m_definition);
            PropDef def = m_connection.WebServiceManager.ChangeOrderService.AddPropertyDefinition(entityClassId, m_definition.DisplayName,
                AssociationPropertyDefinitions.ToServerType(m_definition.DataType));
            // The add call is given only class, name and type. An inactive definition therefore
            // needs a second call that turns it off, and def is replaced so Result shows the state
            // after that update.
            if (!m_definition.Active)
                def = m_connection.WebServiceManager.ChangeOrderService.UpdatePropertyDefinition(def.Id, def.DispName, false);
            // Result is built from the server's reply, not from m_definition, so it carries the id
            // and system name the server assigned.
            Result = AssociationPropertyDefinitions.ToDefinition(def, entityClassId);
            RequestCurrencyChangeList changes = new RequestCurrencyChangeList();
            changes.Additions.Add(new RequestCurrencyChangeList.AddContext(Result));
            // The event is raised only after every server call has returned; a call that throws
            // leaves listeners unaware of a partial change.
            CommonRequestEventsManager.OnRequestCurrencyChanges(this, changes);
        }
    }
}
