/*
 * Fetches the values of the given properties for a batch of entities: a GetPropertyValues request
 * is built on the application's Vault connection, executed at once in a new RequestContext, and
 * its Result is returned.
 */
using System.Collections.Generic;
using Connectivity.Explorer.Framework;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Foundation.Requests;
using Connectivity.Request.Runtime;
using IEntity = Connectivity.Request.Foundation.Currency.IEntity;
using PropertyDefinition = Connectivity.Request.Foundation.Currency.PropertyDefinition;

namespace Connectivity.Explorer.Foundation
{
    public static partial class FoundationRequestWrapper
    {
        /// <summary> The values of the entities' properties, read under the signed-in connection. </summary>
        public static PropertyValues GetPropertyValues(List<IEntity> entities, List<PropertyDefinition> definitions)
        {
            GetPropertyValues request = new GetPropertyValues(ExplorerApp.Application.GetVdfConnection(), entities, definitions);
            // Result is read only after Execute has returned.
            request.Execute(new RequestContext());
            return request.Result;
        }
    }
}
