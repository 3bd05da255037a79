/*
 * Forwards an array of file versions, together with the relation, recurse, latest, attribute and
 * release-bias options, to one document-service call after selecting the connection, and keeps the
 * nested list it returns. Unlike the FileAssociationsRequest subclasses, it takes a single
 * relation value instead of separate parent and child types with their own recurse flags.
 */
using System.Collections.Generic;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Document.Internal.Utils;
using Connectivity.Request.Runtime;
using Connectivity.Services.Document;

namespace Connectivity.Request.Document.Request.File
{
    /// <summary> The parent or child dependencies of each version, one list per version. </summary>
    public class GetDependencyAssociations : RequestBase
    {
        private readonly Connection m_connection;
        private readonly FileVersion[] m_fileVersions;
        /// <summary>
        /// Chooses whether parent or child dependencies are returned, as the summary describes.
        /// </summary>
        private readonly FileVersion.DependencyRelationEnum m_relations;
        private readonly bool m_recurse;
        /// <summary>
        /// These flags are stored as given and forwarded in the service's parameter order:
        /// versions, relations, recurse, latest, attributes, release bias.
        /// </summary>
        private readonly bool m_getLatest;
        private readonly global::Connectivity.Services.Document.File.Attributes m_fileAttributes;
        private readonly bool m_releasedBiased;

        public GetDependencyAssociations(Connection connection, FileVersion[] fileVersions, FileVersion.DependencyRelationEnum relations, bool recurse, bool getLatest,
            global::Connectivity.Services.Document.File.Attributes fileAttributes, bool releasedBiased)
        {
            m_connection = connection;
            m_fileVersions = fileVersions;
            m_relations = relations;
            m_recurse = recurse;
            m_getLatest = getLatest;
            m_fileAttributes = fileAttributes;
            m_releasedBiased = releasedBiased;
        }

        public List<List<FileVersion.Dependency>> Result { get; private set; }

        public override void Execute(RequestContext context)
        {
            ProxyContext.Use(m_connection);
            // The outer list is whatever the service builds, with one inner list for each entry of
            // m_fileVersions.
            Result = DocServices.Instance.GetDependencyAssociations(m_fileVersions, m_relations, m_recurse, m_getLatest, m_fileAttributes, m_releasedBiased);
        }
    }
}
