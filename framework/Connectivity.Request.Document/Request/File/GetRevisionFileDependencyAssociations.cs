/*
 * An association request that queries the exact versions given. It sends each version's Id, with
 * the stored parent and child options, to the document services after selecting the connection.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Document.Internal.Utils;
using Connectivity.Request.Runtime;
using Connectivity.Services.Document;

namespace Connectivity.Request.Document.Request.File
{
    /// <summary> The dependencies of the given versions, one list per file. </summary>
    public class GetRevisionFileDependencyAssociations : FileAssociationsRequest<List<List<FileVersion.Dependency>>>
    {
        public GetRevisionFileDependencyAssociations(Connection connection, List<FileVersion> fileVersions, FileAssociationTypeEnum parentAssociationType, bool parentRecurse,
            FileAssociationTypeEnum childAssociationType, bool childRecurse, bool includeRelatedDocuments, bool includeHidden, bool releasedBiased)
            : base(connection, fileVersions, parentAssociationType, parentRecurse, childAssociationType, childRecurse, includeRelatedDocuments, includeHidden, releasedBiased)
        {
        }

        public override void Execute(RequestContext context)
        {
            ProxyContext.Use(m_connection);
            // Using Id rather than MasterId (as GetLatestFileDependencyAssociations does) means
            // two versions of one file are queried as two distinct entries.
            Result = DocServices.Instance.GetRevisionFileDependencyAssociations(m_fileVersions.Select(v => v.Id).ToArray(),
                m_parentType, m_parentRecurse, m_childType, m_childRecurse, m_includeRelatedDocuments, m_includeHidden, m_releasedBiased);
        }
    }
}
