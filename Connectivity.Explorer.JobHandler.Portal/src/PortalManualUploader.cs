/*
 * Builds the upload job for a manual push, where the files to send come from the job itself rather
 * than from a folder search. The job carries a serialized list of file entities; those are turned
 * into file iterations on the current connection and handed to the shared PortalUploader flow. No
 * mapping definition is looked up for this job type.
 */
using System.Linq;
using System.Collections.Generic;
using Connectivity.Services.Document;
using Autodesk.Connectivity.JobProcessor.Extensibility;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using VDF = Autodesk.DataManagement.Client.Framework;
using WS = Autodesk.Connectivity.WebServices;
using Connectivity.Explorer.Portal;
using Autodesk.DataManagement.Client.Framework.Vault.Results;
using Autodesk.DataManagement.Client.Framework.Vault.Settings;
using Autodesk.DataManagement.Client.Framework.Vault.Settings.Extensibility;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Restrictions;
using static Autodesk.DataManagement.Client.Framework.Vault.Results.FileAcquisitionResult;
using Autodesk.DataManagement.Client.Framework.Library;

namespace Connectivity.Explorer.JobHandler.Portal
{
    internal class PortalManualUploader : PortalUploader
    {
        public PortalManualUploader(IJob uploadJob, IJobProcessorServices context) : base(uploadJob, context) { }
        /// <summary>
        /// Returning false makes the base constructor skip the mapping lookup, so mappingDef stays
        /// null and LogConfiguration prints only the portal line.
        /// </summary>
        public override bool MappingExpected() => false;

        protected override IEnumerable<IEntity> GetFilesToUpload(Connection conn)
        {
            // Entries whose Id is -1 are dropped before each remaining file is wrapped in a
            // FileIteration bound to this connection; the sequence is lazy and is materialized by
            // the caller's ToArray.
            return ServerDataManipulationUtils.DeserializeFiles(portalJob.EntityIdsSerialized).Where(f => f.Id != -1).
                Select(f => new FileIteration(conn, f));
        }
    }
}
