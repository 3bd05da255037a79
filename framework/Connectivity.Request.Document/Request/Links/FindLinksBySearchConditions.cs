using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Document.Internal.Utils;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Runtime;
using Connectivity.Services.Document;

namespace Connectivity.Request.Document.Request.Links
{
    /// <summary>
    /// The files that the given folders (with recurseFolders, their subfolders too) link to, as the
    /// latest versions each with the link it was reached through, that meet every condition. Only file
    /// links are found (the entity classes given are those of files). All are given in one page: the
    /// result bookmark is empty. A failure is handed back in Result.Exception.
    /// </summary>
    public class FindLinksBySearchConditions : RequestBase
    {
        private readonly Connection m_connection;
        private readonly List<global::Connectivity.Services.Document.Folder> m_folders;
        private readonly bool m_recurseFolders;
        private readonly List<SearchCondition> m_conditions;

        public FindLinksBySearchConditions(Connection connection, List<Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.EntityClass> entityClasses, List<global::Connectivity.Services.Document.Folder> folders,
            bool recurseFolders, bool bypassSecurity, List<SearchCondition> conditions, List<object> sortFields, bool retrievePaths, string bookmark)
        {
            m_connection = connection;
            m_folders = folders;
            m_recurseFolders = recurseFolders;
            m_conditions = conditions;
        }

        public SearchResult Result { get; private set; }

        public override void Execute(RequestContext context)
        {
            Result = new SearchResult();
            try
            {
                ProxyContext.Use(m_connection);
                List<global::Connectivity.Services.Document.Folder> folders = new List<global::Connectivity.Services.Document.Folder>(m_folders);
                if (m_recurseFolders)
                    folders.AddRange(m_folders.SelectMany(f => FolderServices.Instance.GetFolders(f, true)));
                Autodesk.Connectivity.WebServices.Link[] links = m_connection.WebServiceManager.DocumentService.GetLinksByParentIds(folders.Select(f => f.Id).ToArray(), new[] { "FILE" });
                List<FileVersion> versions = links.Select(l =>
                {
                    FileVersion version = new FileVersion(m_connection.WebServiceManager.DocumentService.GetLatestFileByMasterId(l.ToEntId));
                    version.LinkInfo = new LinkInfo { Parent = folders.First(f => f.Id == l.ParentId) };
                    return version;
                }).ToList();
                Result.Entities = SearchConditionFilter.Filter(m_connection, context, versions, m_conditions);
                Result.TotalRowCount = Result.Entities.Count;
            }
            catch (Exception e)
            {
                Result.Exception = e;
            }
        }

        public class SearchResult
        {
            public List<FileVersion> Entities { get; set; } = new List<FileVersion>();
            public string ResultBookmark { get; set; } = string.Empty;
            public int TotalRowCount { get; set; }
            public Exception Exception { get; set; }
        }
    }
}
