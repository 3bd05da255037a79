/*
 * Base for association requests that share one set of inputs: a connection, the file versions, a
 * parent and a child association type each with its own recurse flag, and flags for related
 * documents, hidden files and release bias. Each subclass implements Execute, passes these fields
 * to its document-service call and sets the Result it inherits from VaultRequest<T>. The
 * constructor stores the arguments without checks, so the caller's list object is the one that
 * gets read later.
 */
using System.Collections.Generic;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Vault;
using Connectivity.Services.Document;

namespace Connectivity.Request.Document.Request.File
{
    /// <summary> A request for the associations of the given file versions, holding the options the document services' association queries take. </summary>
    public abstract class FileAssociationsRequest<T> : VaultRequest<T>
    {
        protected readonly Connection m_connection;
        protected readonly List<FileVersion> m_fileVersions;
        /// <summary>
        /// Parent and child settings come in pairs, and subclasses forward them in this order:
        /// parent type, parent recurse, child type, child recurse.
        /// </summary>
        protected readonly FileAssociationTypeEnum m_parentType;
        protected readonly bool m_parentRecurse;
        protected readonly FileAssociationTypeEnum m_childType;
        protected readonly bool m_childRecurse;
        protected readonly bool m_includeRelatedDocuments;
        protected readonly bool m_includeHidden;
        protected readonly bool m_releasedBiased;

        protected FileAssociationsRequest(Connection connection, List<FileVersion> fileVersions, FileAssociationTypeEnum parentAssociationType, bool parentRecurse,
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
    }
}
