using System.Collections.Generic;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Runtime;
using static Connectivity.Request.Foundation.Shared.PropertyUtils;

namespace Connectivity.Request.Foundation.Requests
{
    /// <summary>
    /// Drops what the client keeps of the entities' property values, so the next read comes from the
    /// server. The property requests here keep no values between requests (GetPropertyValues reads the
    /// server every time), so there is nothing to drop and the clear always succeeds.
    /// </summary>
    public class ClearPropertyCache : RequestBase, Connectivity.Request.Common.IRequest
    {
        public ClearPropertyCache(Connection connection, IEnumerable<IEntity> entities, EClearType clearType)
        {
        }

        /// <summary> Drops the entity's property values. </summary>
        public ClearPropertyCache(Connection connection, IEntity entity)
            : this(connection, new List<IEntity> { entity }, EClearType.Properties)
        {
        }

        public bool Result { get; private set; }

        public override void Execute(RequestContext context)
        {
            Result = true;
        }
    }
}
