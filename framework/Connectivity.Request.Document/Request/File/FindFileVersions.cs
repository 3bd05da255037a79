/*
 * Gathers file versions folder by folder, then filters them against the search conditions in one
 * pass through SearchConditionFilter. For each folder, it takes the version of each file that
 * GetFiles returns for the requested attributes. With recursion on, it adds the versions from
 * every folder that FolderServices returns for it. Execute creates the SearchResult before
 * anything can fail, so Result is set after every run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Document.Internal.Utils;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Runtime;
using Connectivity.Services.Document;

namespace Connectivity.Request.Document.Request.File
{
    /// <summary>
    /// The latest versions of the files in the given folders (with recurseFolders, their subfolders
    /// too) that meet every condition. The files shown are those of the attributes asked for (hidden
    /// ones only with Hidden). All are given in one page: the result bookmark is empty. A failure is
    /// handed back in Result.Exception.
    /// </summary>
    public class FindFileVersions : RequestBase
    {
        private readonly Connection m_connection;
        private readonly List<global::Connectivity.Services.Document.Folder> m_folders;
        private readonly bool m_recurseFolders;
        private readonly List<SearchCondition> m_conditions;
        private readonly global::Connectivity.Services.Document.File.Attributes m_fileAttributes;

        public FindFileVersions(Connection connection, List<global::Connectivity.Services.Document.Folder> folders, bool recurseFolders, bool bypassSecurity,
            List<SearchCondition> conditions, List<object> sortFields, bool getLatestRevision, global::Connectivity.Services.Document.File.Attributes getFileAttributes,
            bool retrievePaths, string bookmark)
        {
            m_connection = connection;
            m_folders = folders;
            m_recurseFolders = recurseFolders;
            m_conditions = conditions;
            m_fileAttributes = getFileAttributes;
        }

        public SearchResult Result { get; private set; }

        public override void Execute(RequestContext context)
        {
            Result = new SearchResult();
            // Any exception from the folder walk or the filter is caught rather than thrown to the
            // caller.
            try
            {
                ProxyContext.Use(m_connection);
                List<FileVersion> versions = new List<FileVersion>();
                foreach (global::Connectivity.Services.Document.Folder folder in m_folders)
                {
                    // Versions are appended in folder order. Nothing here removes duplicates, so a
                    // file reached through two of the given folders appears twice.
                    versions.AddRange(folder.GetFiles(m_fileAttributes).Select(f => f.FileVersion));
                    if (m_recurseFolders)
                    {
                        // Each folder returned here is read with GetFiles on that folder only.
                        // Example: two folders holding 3 and 2 files with recursion off pass 5
                        // versions to the filter.
                        foreach (global::Connectivity.Services.Document.Folder sub in FolderServices.Instance.GetFolders(folder, true))
                            versions.AddRange(sub.GetFiles(m_fileAttributes).Select(f => f.FileVersion));
                    }
                }
                // The count is taken from the filtered list: if 2 of those 5 versions match,
                // TotalRowCount is 2.
                Result.FileVersions = SearchConditionFilter.Filter(m_connection, context, versions, m_conditions);
                Result.TotalRowCount = Result.FileVersions.Count;
            }
            catch (Exception e)
            {
                // Callers must check Exception. A failure before the filter returns leaves
                // FileVersions as the empty default and TotalRowCount at 0, which looks the same
                // as finding no matches.
                Result.Exception = e;
            }
        }

        /// <summary>
        /// The defaults are an empty list, an empty bookmark, a count of 0 and no exception.
        /// </summary>
        public class SearchResult
        {
            public List<FileVersion> FileVersions { get; set; } = new List<FileVersion>();
            public string ResultBookmark { get; set; } = string.Empty;
            public int TotalRowCount { get; set; }
            public Exception Exception { get; set; }
        }
    }
}
