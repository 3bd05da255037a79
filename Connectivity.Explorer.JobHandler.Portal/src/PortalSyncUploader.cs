/*
 * Builds the upload job for a scheduled push, where the files to send are found by searching a
 * Vault folder with the rules of the portal's mapping. The folder comes from the job's entity id,
 * and the mapping supplies the search criteria, whether subfolders are included and whether hidden
 * files are taken. The resulting entities go through the shared PortalUploader flow.
 */
using System.Linq;
using System.Collections.Generic;
using Connectivity.Services.Document;
using Autodesk.Connectivity.JobProcessor.Extensibility;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using WS = Autodesk.Connectivity.WebServices;
using Connectivity.Explorer.Portal;
using Folder = Connectivity.Services.Document.Folder;

namespace Connectivity.Explorer.JobHandler.Portal
{
    internal class PortalSyncUploader : PortalUploader
    {
        public PortalSyncUploader(IJob uploadJob, IJobProcessorServices context) : base(uploadJob, context) { }
        /// <summary>
        /// Requiring a mapping means a missing or cloaked mapping stops the job in the base
        /// constructor, so mappingDef is non-null whenever GetFilesToUpload runs.
        /// </summary>
        public override bool MappingExpected() => true;
        
        protected override IEnumerable<IEntity> GetFilesToUpload(Connection conn)
        {
            Folder folder = FolderServices.Instance.GetFolder(conn, portalJob.EntityId);
            return SearchForFilesAndLinks(conn, folder);
        }

        private IEnumerable<IEntity> SearchForFilesAndLinks(Connection conn, Folder folder)
        {
            // The attribute argument switches between Hidden and Normal according to
            // SyncHiddenFiles; subfolders are searched only when ApplySubfolders is set.
            return ServerDataManipulationUtils.SearchForFilesAndLinks(conn, folder, mappingDef.SearchCriteria.ToArray(), mappingDef.ApplySubfolders,
              mappingDef.SyncHiddenFiles ? Connectivity.Services.Document.File.Attributes.Hidden : Connectivity.Services.Document.File.Attributes.Normal);
        }
    }
}
