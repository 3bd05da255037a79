using System;
using System.Collections.Generic;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Runtime;

namespace Connectivity.Request.Foundation.Request.ObjectResolver
{
    /// <summary>
    /// The entity an object URI (see GetObjectUri: "vaultobject://server/vault/EntityType/id")
    /// names, read through the resolver registered for its entity type; null when the URI is of
    /// another server or vault, or no resolver knows its type.
    /// </summary>
    public class ResolveObject : RequestBase
    {
        private static readonly Dictionary<string, Func<Connection, long, object>> s_resolvers = new Dictionary<string, Func<Connection, long, object>>();

        private readonly Connection m_connection;
        private readonly string m_objectUri;

        public ResolveObject(Connection connection, string objectUri)
        {
            m_connection = connection;
            m_objectUri = objectUri;
        }

        public object Result { get; private set; }

        /// <summary> Lets the URIs of an entity type (its type name) be resolved: the resolver reads the entity by id. </summary>
        public static void RegisterResolver(string entityTypeName, Func<Connection, long, object> resolver)
        {
            lock (s_resolvers)
                s_resolvers[entityTypeName] = resolver;
        }

        public override void Execute(RequestContext context)
        {
            Result = null;
            const string scheme = "vaultobject://";
            string[] parts = m_objectUri != null && m_objectUri.StartsWith(scheme, StringComparison.Ordinal)
                ? m_objectUri.Substring(scheme.Length).Split('/') : new string[0];
            long id;
            if (parts.Length != 4 || !long.TryParse(parts[3], out id))
                throw new ArgumentException("Not an object URI: " + m_objectUri);
            if (!string.Equals(Uri.UnescapeDataString(parts[0]), m_connection.Server ?? string.Empty, StringComparison.OrdinalIgnoreCase)
                || !string.Equals(Uri.UnescapeDataString(parts[1]), m_connection.Vault ?? string.Empty, StringComparison.OrdinalIgnoreCase))
                return;
            Func<Connection, long, object> resolver;
            lock (s_resolvers)
                s_resolvers.TryGetValue(parts[2], out resolver);
            if (resolver != null)
                Result = resolver(m_connection, id);
        }
    }
}
