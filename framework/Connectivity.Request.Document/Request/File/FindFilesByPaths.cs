/*
 * Resolves a batch of vault paths to files in a single document-service call after selecting the
 * connection. The result follows the order of the paths, and a path with no file gives null in its
 * place.
 */
using System.Collections.Generic;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Document.Internal.Utils;
using Connectivity.Request.Runtime;
using Connectivity.Services.Document;

namespace Connectivity.Request.Document.Request.File
{
    /// <summary> The files at the vault paths, in order; a path with no file gives null. </summary>
    public class FindFilesByPaths : RequestBase
    {
        private readonly Connection m_connection;
        private readonly List<string> m_paths;

        public FindFilesByPaths(Connection connection, List<string> vaultPaths)
        {
            m_connection = connection;
            m_paths = vaultPaths;
        }

        public List<global::Connectivity.Services.Document.File> Result { get; private set; }

        public override void Execute(RequestContext context)
        {
            ProxyContext.Use(m_connection);
            // The list is copied into an array for the service, so an empty list becomes an empty
            // array that is passed on.
            Result = DocServices.Instance.FindFilesByPaths(m_paths.ToArray());
        }
    }
}
