/*
 * Maps each file to its target version id through its revision info, fetches all distinct ids in
 * one service call, and then lays the fetched versions back out in the input order.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Document.Internal.Utils;
using Connectivity.Request.Runtime;
using Connectivity.Services.Document;

namespace Connectivity.Request.Document.Request.File
{
    /// <summary>
    /// The version to work on of each file, in order: the released version when released-biased
    /// and one exists, else the tip; null for a file with no revision record.
    /// </summary>
    public class GetTargetFileVersionsForFiles : RequestBase
    {
        private readonly Connection m_connection;
        private readonly List<global::Connectivity.Services.Document.File> m_files;
        private readonly bool m_releaseBiased;

        public GetTargetFileVersionsForFiles(Connection connection, List<global::Connectivity.Services.Document.File> files, bool releaseBiased)
        {
            m_connection = connection;
            m_files = files;
            m_releaseBiased = releaseBiased;
        }

        public List<FileVersion> Result { get; private set; }

        public override void Execute(RequestContext context)
        {
            ProxyContext.Use(m_connection);
            // A null file gets -1, and any file whose revision info yields -1 is treated the same
            // way.
            List<long> ids = m_files.Select(f => f == null ? -1 : f.RevisionInfo.GetTargetVersionId(m_releaseBiased)).ToList();
            // Distinct ids mean each version is fetched once, which also keeps the dictionary keys
            // below unique.
            long[] known = ids.Where(id => id != -1).Distinct().ToArray();
            // When no id is known, the service call is skipped.
            Dictionary<long, FileVersion> byId = known.Length == 0 ? new Dictionary<long, FileVersion>()
                : DocServices.Instance.GetFileVersionsByIDs(known).ToDictionary(v => v.VersionId);
            // Example: files [A, null, A] where A targets id 17 give ids [17, -1, 17], fetch [17]
            // and return [v17, null, v17]. An id the service did not return also gives null.
            Result = ids.Select(id => byId.ContainsKey(id) ? byId[id] : null).ToList();
        }
    }
}
