/*
 * Builds a text name for any object with a public "Id" property, found by reflection. The name
 * joins the connection's server and vault, the object's runtime type name and the id value, in the
 * shape ResolveObject splits back apart.
 */
using System;
using System.Reflection;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Runtime;

namespace Connectivity.Request.Foundation.Request.ObjectResolver
{
    /// <summary>
    /// The URI that names an entity (a file version, an item revision, ...) on the connection's
    /// server and vault: "vaultobject://server/vault/EntityType/id". Empty when there is no entity.
    /// </summary>
    public class GetObjectUri : RequestBase
    {
        private readonly Connection m_connection;
        private readonly object m_entity;

        public GetObjectUri(Connection connection, object entity)
        {
            m_connection = connection;
            m_entity = entity;
        }

        public string Result { get; private set; }

        public override void Execute(RequestContext context)
        {
            // A null entity gives an empty string rather than an error.
            if (m_entity == null)
            {
                Result = string.Empty;
                return;
            }
            PropertyInfo id = m_entity.GetType().GetProperty("Id");
            if (id == null)
            {
                throw new NotSupportedException("An entity without an id has no object URI: " + m_entity.GetType().Name);
            }
            Result = string.Format("vaultobject://{0}/{1}/{2}/{3}", Uri.EscapeDataString(m_connection.Server ?? string.Empty),
                Uri.EscapeDataString(m_connection.Vault ?? string.Empty), m_entity.GetType().Name, id.GetValue(m_entity, null));
        }
    }
}
