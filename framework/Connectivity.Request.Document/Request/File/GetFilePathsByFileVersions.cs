using System.Collections.Generic;
using System.Linq;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Document.Internal.Utils;
using Connectivity.Request.Runtime;
using Connectivity.Services.Document;

namespace Connectivity.Request.Document.Request.File
{
    /// <summary> The vault path of each file version (its file in its first parent folder), in order; null for a file in no folder. </summary>
    public class GetFilePathsByFileVersions : RequestBase
    {
        private readonly Connection m_connection;
        private readonly List<FileVersion> m_fileVersions;

        public GetFilePathsByFileVersions(Connection connection, List<FileVersion> fileVersions)
        {
            m_connection = connection;
            m_fileVersions = fileVersions;
        }

        public List<FilePath> Result { get; private set; }

        public override void Execute(RequestContext context)
        {
            ProxyContext.Use(m_connection);
            Result = m_fileVersions.Select(fv =>
            {
                global::Connectivity.Services.Document.Folder folder = fv == null ? null : fv.File.ParentFolders.FirstOrDefault();
                return folder == null ? null : new FilePath(fv.File, folder);
            }).ToList();
        }
    }
}
