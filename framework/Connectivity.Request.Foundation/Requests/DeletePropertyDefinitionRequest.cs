/*
 * Deletes each given definition in its own server call, so one refusal does not stop the rest.
 * Every successful delete is queued as a removal, and each refusal is recorded as a restriction.
 * After the loop, Success is set, and the views are told of all removals in one event.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.Services.Protocols;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Common.Currency;
using Connectivity.Request.Common.Services;
using Connectivity.Request.Foundation.Requests.AssociationProperties;
using Connectivity.Request.Runtime;
using PropertyDefinition = Connectivity.Request.Foundation.Currency.PropertyDefinition;

namespace Connectivity.Request.Foundation.Requests
{
    /// <summary>
    /// Deletes link property definitions (of the change-order item rows) with their values. A
    /// definition the server refuses to delete is a restriction and the result is not a success;
    /// the views hear of the deleted ones as removals.
    /// </summary>
    public class DeletePropertyDefinitionRequest : RequestBase, Connectivity.Request.Common.IRequest
    {
        /// <summary>
        /// Only the request sets Success, through its internal setter. The Restrictions list is
        /// created up front, so it is never null.
        /// </summary>
        public class DeleteResult
        {
            public bool Success { get; internal set; }

            public List<RequestStringInformation> Restrictions { get; } = new List<RequestStringInformation>();
        }

        private readonly Connection m_connection;
        private readonly List<PropertyDefinition> m_definitions;

        public DeletePropertyDefinitionRequest(Connection connection, List<PropertyDefinition> definitions)
        {
            m_connection = connection;
            m_definitions = definitions;
        }

        public DeleteResult Result { get; private set; }

        public override void Execute(RequestContext context)
        {
            Result = new DeleteResult();
            RequestCurrencyChangeList changes = new RequestCurrencyChangeList();
            foreach (PropertyDefinition definition in m_definitions)
            {
                try
                {
                    // A SoapException from this call is caught below and only skips this
                    // definition. Any other exception leaves the loop, and the removals queued so
                    // far are not announced.
                    m_connection.WebServiceManager.ChangeOrderService.DeletePropertyDefinition(definition.Id);
                    // A removal is queued only after the server call returns, so the views hear of
                    // deleted definitions only.
                    changes.Removals.Add(new RequestCurrencyChangeList.RemoveContext(definition));
                }
                catch (SoapException e)
                {
                    // Each restriction pairs the definition's display name with the server's error
                    // message.
                    Result.Restrictions.Add(new RequestStringInformation(definition.DisplayName, e.Message));
                }
            }
            // For example, with three definitions where the second is refused, there are two
            // removals, one restriction and Success is false.
            Result.Success = Result.Restrictions.Count == 0;
            // No event is raised when nothing was deleted, for example when every definition was
            // refused.
            if (changes.Removals.Count > 0)
                CommonRequestEventsManager.OnRequestCurrencyChanges(this, changes);
        }
    }
}
