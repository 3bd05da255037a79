/*
 * Collects a folder report's entities when executed and stores them in Result. It binds the
 * connection, then gathers the sub-folders and the latest file versions of the container and its
 * sub-folders. It then adds dependency children that are not already listed. Order in the list is
 * sub-folders, then files folder by folder, then new dependents in the order the server returns
 * them.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Document.Internal.Utils;
using Connectivity.Request.Runtime;
using Connectivity.Services.Document;
using EntityClass = Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.EntityClass;
using IEntity = Connectivity.Request.Foundation.Currency.IEntity;
using File = Connectivity.Services.Document.File;
using Folder = Connectivity.Services.Document.Folder;

namespace Connectivity.Request.Foundation.Requests
{
    /// <summary>
    /// The entities a folder report lists: the latest versions of the folder's files, with the
    /// sub-folders and their files when asked for children, and the files those files depend on
    /// when asked for dependents. (Links of the given classes: the document server keeps none.)
    /// (In the document request library: it reads folders and files.)
    /// </summary>
    public class GetReportEntities : RequestBase
    {
        private readonly Connection m_connection;
        private readonly IEntity m_container;
        private readonly bool m_includeChildren;
        private readonly bool m_includeDependents;

        public GetReportEntities(Connection connection, IEntity container, bool includeChildren, bool includeDependents, List<EntityClass> linkTypesToInclude)
        {
            m_connection = connection;
            m_container = container;
            m_includeChildren = includeChildren;
            m_includeDependents = includeDependents;
        }

        public List<IEntity> Result { get; private set; }

        public override void Execute(RequestContext context)
        {
            // Bound before any folder or document service access below.
            ProxyContext.Use(m_connection);
            List<IEntity> result = new List<IEntity>();
            // A null or non-folder container skips all gathering, so Result becomes an empty list
            // rather than null.
            Folder folder = m_container as Folder;
            if (folder != null)
            {
                // The container's own files are read, but the container itself is never added to
                // the result; only sub-folders are.
                List<Folder> folders = new List<Folder> { folder };
                if (m_includeChildren)
                {
                    // Sub-folders go into the result and into the list whose files are read next.
                    List<Folder> subFolders = folder.GetFolders(true);
                    result.AddRange(subFolders);
                    folders.AddRange(subFolders);
                }
                // Files come folder by folder: the container's first, then each sub-folder's in
                // the order GetFolders returned them.
                List<FileVersion> files = folders.SelectMany(f => f.GetLatestFileVersions(File.Attributes.None)).ToList();
                result.AddRange(files);
                if (m_includeDependents && files.Count > 0)
                {
                    // Seeded with the listed files' master ids so each dependent is added once.
                    // For example, if files A and B both depend on C, C is added once, and if C
                    // was itself among the folder's files it is skipped.
                    HashSet<long> listed = new HashSet<long>(files.Select(f => f.MasterId));
                    foreach (List<FileVersion.Dependency> dependencies in DocServices.Instance.GetLatestFileDependencyAssociations(
                        files.Select(f => f.MasterId).ToArray(), FileAssociationTypeEnum.None, false, FileAssociationTypeEnum.All, true, false, false, false))
                    {
                        // Dependencies without a child version are passed over.
                        foreach (FileVersion child in dependencies.Select(d => d.Child).Where(c => c != null))
                        {
                            if (listed.Add(child.MasterId))
                                result.Add(child);
                        }
                    }
                }
            }
            // Assigned on every path, including the non-folder case.
            Result = result;
        }
    }
}
