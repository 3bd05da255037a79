using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.ClientShared.Doc.API.Model;

namespace Connectivity.ClientShared.Doc.API.Services
{
    /// <summary> The duplicate-search queries: the server's groups of part files with equal shape data. </summary>
    public static class DSSearchService
    {
        /// <summary>
        /// Each duplicate group's files (their latest versions), with how many files use each one.
        /// A failure or a cancel is returned in status, with the groups read until then.
        /// </summary>
        public static IEnumerable<IEnumerable<DSSearchHit>> GetGroupedEntities(Connection connection, CancellationToken token, out DSApiStatus status)
        {
            status = new DSApiStatus();
            List<List<DSSearchHit>> groups = new List<List<DSSearchHit>>();
            try
            {
                Connectivity.Request.Document.Internal.Utils.ProxyContext.Use(connection);
                DocumentService documentService = connection.WebServiceManager.DocumentService;
                foreach (long[] masterIds in connection.WebServiceManager.AnalyticsService.GetDuplicateFileMasterGroups())
                {
                    token.ThrowIfCancellationRequested();
                    groups.Add(masterIds.Select(id => new DSSearchHit(
                        new Connectivity.Services.Document.File(documentService.GetLatestFileByMasterId(id)),
                        UsedCount(documentService, id))).ToList());
                }
            }
            catch (Exception e)
            {
                status.Exceptions.Add(e);
            }
            return groups;
        }

        /// <summary> The number of files whose some version depends on some version of the file. </summary>
        private static long UsedCount(DocumentService documentService, long masterId)
        {
            long[] versionIds = documentService.GetFilesByMasterId(masterId).Select(f => f.Id).ToArray();
            FileAssocLite[] parents = documentService.GetFileAssociationLitesByIds(versionIds, FileAssocAlg.Actual,
                FileAssociationTypeEnum.Dependency, false, FileAssociationTypeEnum.None, false, false, false, true);
            long[] parentIds = parents.Where(a => versionIds.Contains(a.CldFileId)).Select(a => a.ParFileId).Distinct().ToArray();
            return parentIds.Length == 0 ? 0 : documentService.GetFilesByIds(parentIds).Select(f => f.MasterId).Distinct().Count();
        }
    }
}
