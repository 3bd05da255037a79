/*
 * An association request that sends the given versions themselves, with the stored parent and
 * child options, to the document services after selecting the connection. It keeps the returned
 * path lists.
 */
using System.Collections.Generic;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Document.Internal.Utils;
using Connectivity.Request.Runtime;
using Connectivity.Services.Document;

namespace Connectivity.Request.Document.Request.File
{
    /// <summary> The associated file paths of the given versions, resolved to their revisions, one list per version. </summary>
    public class GetRevisionAssociatedFilePaths : FileAssociationsRequest<List<List<FileVersion.Path>>>
    {
        public GetRevisionAssociatedFilePaths(Connection connection, List<FileVersion> fileVersions, FileAssociationTypeEnum parentAssociationType, bool parentRecurse,
            FileAssociationTypeEnum childAssociationType, bool childRecurse, bool includeRelatedDocuments, bool includeHidden, bool releasedBiased)
            : base(connection, fileVersions, parentAssociationType, parentRecurse, childAssociationType, childRecurse, includeRelatedDocuments, includeHidden, releasedBiased)
        {
        }

        public override void Execute(RequestContext context)
        {
            ProxyContext.Use(m_connection);
            // Unlike the sibling dependency requests, whole version objects go to the service
            // rather than ids, copied from the list into an array in order.
            Result = DocServices.Instance.GetRevisionAssociatedFilePaths(m_fileVersions.ToArray(),
                m_parentType, m_parentRecurse, m_childType, m_childRecurse, m_includeRelatedDocuments, m_includeHidden, m_releasedBiased);
        }
    }
}
