/*
 * Fetches every version of several files in one service call, addressed by each file's master id,
 * after selecting the connection.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Document.Internal.Utils;
using Connectivity.Request.Runtime;
using Connectivity.Services.Document;

namespace Connectivity.Request.Document.Request.File
{
    /// <summary> All versions of each file, one list per file in order. </summary>
    public class GetFileVersionListsForFiles : RequestBase
    {
        private readonly Connection m_connection;
        private readonly List<global::Connectivity.Services.Document.File> m_files;

        public GetFileVersionListsForFiles(Connection connection, List<global::Connectivity.Services.Document.File> files)
        {
            m_connection = connection;
            m_files = files;
        }

        public List<List<FileVersion>> Result { get; private set; }

        public override void Execute(RequestContext context)
        {
            ProxyContext.Use(m_connection);
            // An empty file list returns an empty result without calling the service. Otherwise
            // each MasterId goes into the array in list order, so files A and B send [A.MasterId,
            // B.MasterId]. Every entry must be non-null, since MasterId is read from each one.
            Result = m_files.Count == 0 ? new List<List<FileVersion>>()
                : DocServices.Instance.GetFileVersionListsByMasterIds(m_files.Select(f => f.MasterId).ToArray());
        }
    }
}
