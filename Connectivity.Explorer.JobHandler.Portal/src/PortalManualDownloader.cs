using System.Collections.Generic;
using System.Linq;
using Autodesk.Connectivity.JobProcessor.Extensibility;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Explorer.ConnectedDrive;
using Connectivity.Explorer.Portal;

namespace Connectivity.Explorer.JobHandler.Portal
{
    /// <summary>
    ///     Downloads Files from Shared Folder to Vault on user demand
    /// </summary>
    internal class PortalManualDownloader : PortalDownloader
    {
        /// <summary>
        /// Holds only non-null items; may be empty, in which case the job is already marked failed.
        /// </summary>
        private readonly Item[] m_driveItems;

        public PortalManualDownloader(IJob job, IJobProcessorServices context) : base(job, context)
        {
            var items = ServerDataManipulationUtils.DeserializeDriveItems(portalJob.PermanentIdsSerialized);
            m_driveItems = items.Where(i => i != null).ToArray(); // Remove null references.

            // An empty selection fails the job in the constructor, before Execute can run.
            if (!m_driveItems.Any()) // this should not occur, as selected items must be present! do a sanity check anyway
            {
                WriteToLog(string.Format(Strings.PortalNotAccessible, portalJob.PortalName), MessageType.Error);
                Outcome = JobOutcome.Failure;
            }
        }

        protected override IEnumerable<Item> GetFilesToDownload()
        {
            return m_driveItems;
        }

        public override bool MappingExpected()
        {
            return false;
        }
    }
}
