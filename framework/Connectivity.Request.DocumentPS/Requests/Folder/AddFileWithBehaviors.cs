/*
 * Adds a local file to a folder through the folder object, then copies the source file's category
 * and lifecycle onto the new file's master through the document service extensions. The dependency
 * list is first split into id and source arrays for dependencies and attachments. Each behavior is
 * copied only when a source file is given and that behavior's id is non-zero. When either one was
 * copied, the file is read again by master id so that the result carries the new behaviors.
 */
using System.Collections.Generic;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Proxies.Document.DocumentServiceProxy;
using Connectivity.Request.Common;
using Connectivity.Request.Document.Internal.Utils;
using Connectivity.Request.Runtime;
using FileVersion = Connectivity.Services.Document.FileVersion;

namespace Connectivity.Request.DocumentPS.Requests.Folder
{
    using File = Connectivity.Services.Document.File;
    using Folder = Connectivity.Services.Document.Folder;

    /// <summary>
    /// Adds a copy of a file to a folder with the behaviors of the file it was copied from: its
    /// category and its lifecycle definition and state. The result is the added file, as it is
    /// after the behaviors were set.
    /// </summary>
    public class AddFileWithBehaviors : CommonRequest<File>
    {
        private readonly Connection m_connection;
        private readonly Folder m_folder;
        private readonly string m_localPath;
        private readonly string m_comment;
        private readonly List<FileVersion.Dependency> m_dependencies;
        private readonly Connectivity.Services.Document.BOMData m_bomData;
        private readonly FileClassification m_fileClass;
        private readonly bool m_hidden;
        private readonly File m_sourceFile;

        public AddFileWithBehaviors(Connection connection, Folder folder, string localPath, string comment,
            List<FileVersion.Dependency> dependencies, Connectivity.Services.Document.BOMData bomData, FileClassification fileClass,
            bool hidden, File sourceFile)
        {
            m_connection = connection;
            m_folder = folder;
            m_localPath = localPath;
            m_comment = comment;
            m_dependencies = dependencies;
            m_bomData = bomData;
            m_fileClass = fileClass;
            m_hidden = hidden;
            m_sourceFile = sourceFile;
        }

        public override void Execute(RequestContext context)
        {
            long[] dependIds, attachIds;
            string[] dependSources, attachSources;
            // A null dependency list is passed on as null; ConvertToIdArrays fills the four id and
            // source arrays that AddFile takes.
            FileVersion.Dependency.ConvertToIdArrays(m_dependencies == null ? null : m_dependencies.ToArray(),
                out dependIds, out dependSources, out attachIds, out attachSources);
            // The connection is handed to ProxyContext before the folder's AddFile call.
            ProxyContext.Use(m_connection);
            File added = m_folder.AddFile(m_localPath, m_comment, dependIds, dependSources, attachIds, attachSources, m_bomData, m_fileClass, m_hidden);

            var service = m_connection.WebServiceManager.DocumentServiceExtensions;
            bool changed = false;
            // Example: a source file with category 5 and lifecycle definition 0 gets only the
            // category call below, so changed becomes true and the file is read again.
            if (m_sourceFile != null && m_sourceFile.CategoryInfo.CategoryId != 0)
            {
                service.UpdateFileCategories(new[] { added.MasterId }, new[] { m_sourceFile.CategoryInfo.CategoryId }, m_comment);
                changed = true;
            }
            if (m_sourceFile != null && m_sourceFile.LifecycleInfo.DefinitionId != 0)
            {
                // The source's state id is sent with its definition id, so the new file is put
                // into the same state as the source.
                service.UpdateFileLifeCycleDefinitions(new[] { added.MasterId }, new[] { m_sourceFile.LifecycleInfo.DefinitionId },
                    new[] { m_sourceFile.LifecycleInfo.StateId }, m_comment);
                changed = true;
            }
            // When nothing was changed, the file returned by AddFile is the result and no extra
            // server read is made.
            Result = changed ? Connectivity.Services.Document.DocServices.Instance.GetFileByMasterId(added.MasterId) : added;
        }
    }
}
