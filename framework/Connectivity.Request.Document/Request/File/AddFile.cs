/*
 * Adds a local file to a vault folder through the shared folder services. The document services
 * are first pointed at the connection's sign-in. The dependency list is then split into dependency
 * and attachment arrays of ids and sources. Finally the file classification is converted to the
 * proxy's enum, and the file added by FolderServices becomes Result.
 */
using System;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Document.Internal.Utils;
using Connectivity.Request.Runtime;
using Connectivity.Services.Document;
using ProxyFileClassification = Connectivity.Proxies.Document.DocumentServiceProxy.FileClassification;

namespace Connectivity.Request.Document.Request.File
{
    /// <summary>
    /// Adds a local file to a vault folder with its dependencies and attachments, its bill of
    /// materials and classification; the result is the new vault file.
    /// </summary>
    public class AddFile : RequestBase
    {
        private readonly Connection m_connection;
        private readonly global::Connectivity.Services.Document.Folder m_folder;
        private readonly string m_localPath;
        private readonly string m_comment;
        private readonly FileVersion.Dependency[] m_dependencies;
        private readonly BOMData m_bomData;
        private readonly Autodesk.Connectivity.WebServices.FileClassification m_fileClass;
        private readonly bool m_hidden;

        public AddFile(Connection connection, global::Connectivity.Services.Document.Folder parentFolder, string localFilePath, string comment,
            FileVersion.Dependency[] dependFileVersions, BOMData bomData, Autodesk.Connectivity.WebServices.FileClassification fileClass, bool hidden)
        {
            m_connection = connection;
            m_folder = parentFolder;
            m_localPath = localFilePath;
            m_comment = comment;
            m_dependencies = dependFileVersions;
            m_bomData = bomData;
            m_fileClass = fileClass;
            m_hidden = hidden;
        }

        public global::Connectivity.Services.Document.File Result { get; private set; }

        public override void Execute(RequestContext context)
        {
            // This must run before FolderServices is used, since those services call the server
            // under the shared security context.
            ProxyContext.Use(m_connection);
            long[] dependIds, attachIds;
            string[] dependSources, attachSources;
            // A null dependency list is treated as empty, so the file is added with no
            // dependencies or attachments.
            FileVersion.Dependency.ConvertToIdArrays(m_dependencies ?? new FileVersion.Dependency[0], out dependIds, out dependSources, out attachIds, out attachSources);
            // The classification is converted by its name. Enum.Parse throws ArgumentException
            // when the proxy enum has no member with that name.
            Result = FolderServices.Instance.AddFile(m_folder, m_localPath, m_comment, dependIds, dependSources, attachIds, attachSources,
                m_bomData, (ProxyFileClassification)Enum.Parse(typeof(ProxyFileClassification), m_fileClass.ToString()), m_hidden);
        }
    }
}
