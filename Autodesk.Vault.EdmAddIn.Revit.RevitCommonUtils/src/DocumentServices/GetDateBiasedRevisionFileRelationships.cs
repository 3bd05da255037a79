/*
 * Asks the document services for the relationships of specific file versions and returns them as
 * entity relationships. The constructor only stores its arguments. Execute binds the connection,
 * sends the version ids, and converts each returned file relationship so both ends become entity
 * instances, keeping the service's grouping into inner lists in Result.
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
    /// The relationships of the given versions as they stood at those versions (revision and date
    /// biased), one list per version. A direction is followed recursively when the request recurses
    /// and that direction's flag is on.
    /// </summary>
    public class GetDateBiasedRevisionFileRelationships : RequestBase
    {
        private readonly Connection m_connection;
        private readonly List<FileVersion> m_fileVersions;
        private readonly FileAssociationTypeEnum m_parentType;
        private readonly bool m_parentRecurse;
        private readonly FileAssociationTypeEnum m_childType;
        private readonly bool m_recurse;
        private readonly bool m_childRecurse;
        private readonly bool m_includeHidden;
        private readonly bool m_filtered;
        private readonly bool m_releasedBiased;

        public GetDateBiasedRevisionFileRelationships(Connection connection, List<FileVersion> fileVersions, FileAssociationTypeEnum parentAssociationType, bool parentRecurse,
            FileAssociationTypeEnum childAssociationType, bool recurse, bool childRecurse, bool includeHidden, bool filtered, bool releasedBiased)
        {
            m_connection = connection;
            m_fileVersions = fileVersions;
            m_parentType = parentAssociationType;
            m_parentRecurse = parentRecurse;
            m_childType = childAssociationType;
            m_recurse = recurse;
            m_childRecurse = childRecurse;
            m_includeHidden = includeHidden;
            m_filtered = filtered;
            m_releasedBiased = releasedBiased;
        }

        /// <summary>
        /// Null until Execute has run.
        /// </summary>
        public List<List<EntityRelationship>> Result { get; private set; }

        public override void Execute(RequestContext context)
        {
            // Binds the connection first so the service call that follows goes through it.
            ProxyContext.Use(m_connection);
            // A direction recurses only when both the request-wide flag and that direction's flag
            // are set; e.g. recurse true with parentRecurse false gives a non-recursive parent
            // walk. Ids sent are version ids, unlike the latest-relationships request, which sends
            // master ids.
            Result = EntityRelationship.FromFileRelationships(DocServices.Instance.GetRevisionFileRelationships(m_fileVersions.Select(v => v.Id).ToArray(),
                m_parentType, m_recurse && m_parentRecurse, m_childType, m_recurse && m_childRecurse, false, m_includeHidden, m_releasedBiased));
        }
    }
}
