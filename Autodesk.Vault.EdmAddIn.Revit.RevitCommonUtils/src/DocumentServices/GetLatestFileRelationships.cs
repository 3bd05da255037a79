/*
 * Fetches the relationships of the newest version of each given file. Execute binds the connection
 * and sends the files' master ids rather than version ids, so an older version passed in still
 * resolves to its latest. It then converts the service's file relationships into entity
 * relationships held in Result.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Document.Internal.Utils;
using Connectivity.Request.Runtime;
using Connectivity.Services.Document;

namespace Connectivity.Request.Document.Request.File
{
    /// <summary> The relationships of the latest versions of the given files, one list per file. </summary>
    public class GetLatestFileRelationships : FileAssociationsRequest<List<List<EntityRelationship>>>
    {
        public GetLatestFileRelationships(Connection connection, List<FileVersion> fileVersions, FileAssociationTypeEnum parentAssociationType, bool parentRecurse,
            FileAssociationTypeEnum childAssociationType, bool childRecurse, bool includeRelatedDocuments, bool includeHidden, bool releasedBiased)
            : base(connection, fileVersions, parentAssociationType, parentRecurse, childAssociationType, childRecurse, includeRelatedDocuments, includeHidden, releasedBiased)
        {
        }

        public override void Execute(RequestContext context)
        {
            ProxyContext.Use(m_connection);
            // Each direction's recurse flag is passed as given, with no request-wide switch over
            // it.
            Result = EntityRelationship.FromFileRelationships(DocServices.Instance.GetLatestFileRelationships(m_fileVersions.Select(v => v.MasterId).ToArray(),
                m_parentType, m_parentRecurse, m_childType, m_childRecurse, m_includeRelatedDocuments, m_includeHidden, m_releasedBiased));
        }
    }
}
