using System.Collections.Generic;
using System.Linq;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Document.Internal.Utils;
using Connectivity.Request.Runtime;
using Connectivity.Services.Document;

namespace Connectivity.Request.Document.Request.File
{
    /// <summary> The relationships of the latest versions of the given files, one list per file. </summary>
    public class GetLatestFileRelationships : RequestBase
    {
        private readonly Connection m_connection;
        private readonly List<FileVersion> m_fileVersions;
        private readonly FileAssociationTypeEnum m_parentType;
        private readonly bool m_parentRecurse;
        private readonly FileAssociationTypeEnum m_childType;
        private readonly bool m_childRecurse;
        private readonly bool m_includeRelatedDocuments;
        private readonly bool m_includeHidden;
        private readonly bool m_releasedBiased;

        public GetLatestFileRelationships(Connection connection, List<FileVersion> fileVersions, FileAssociationTypeEnum parentAssociationType, bool parentRecurse,
            FileAssociationTypeEnum childAssociationType, bool childRecurse, bool includeRelatedDocuments, bool includeHidden, bool releasedBiased)
        {
            m_connection = connection;
            m_fileVersions = fileVersions;
            m_parentType = parentAssociationType;
            m_parentRecurse = parentRecurse;
            m_childType = childAssociationType;
            m_childRecurse = childRecurse;
            m_includeRelatedDocuments = includeRelatedDocuments;
            m_includeHidden = includeHidden;
            m_releasedBiased = releasedBiased;
        }

        public List<List<EntityRelationship>> Result { get; private set; }

        public override void Execute(RequestContext context)
        {
            ProxyContext.Use(m_connection);
            Result = EntityRelationship.FromFileRelationships(DocServices.Instance.GetLatestFileRelationships(m_fileVersions.Select(v => v.MasterId).ToArray(),
                m_parentType, m_parentRecurse, m_childType, m_childRecurse, m_includeRelatedDocuments, m_includeHidden, m_releasedBiased));
        }
    }
}
