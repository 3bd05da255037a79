/*
 * Collects the parent folders already held on each file object, giving one array per file in input
 * order. This method makes no service call of its own. A file listed twice gives two entries.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Document.Internal.Utils;
using Connectivity.Request.Runtime;

namespace Connectivity.Request.Document.Request.Folder
{
    /// <summary> The folders that hold each file, in the order of the files. </summary>
    public class GetParentFoldersByFiles : RequestBase
    {
        private readonly Connection m_connection;
        private readonly List<global::Connectivity.Services.Document.File> m_files;

        public GetParentFoldersByFiles(Connection connection, List<global::Connectivity.Services.Document.File> files)
        {
            m_connection = connection;
            m_files = files;
        }

        public List<global::Connectivity.Services.Document.Folder[]> Result { get; private set; }

        public override void Execute(RequestContext context)
        {
            ProxyContext.Use(m_connection);
            // Each file must be non-null, or the selector throws NullReferenceException.
            Result = m_files.Select(f => f.ParentFolders).ToList();
        }
    }
}
