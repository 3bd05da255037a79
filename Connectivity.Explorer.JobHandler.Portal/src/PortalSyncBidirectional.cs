/*
 * Runs a full portal sync in two steps: an upload processor first, then a download processor. The
 * second step runs only if the first ends in Success. Each step builds its own sub-processor, and
 * this job's Outcome takes the result of the last step that ran.
 */
using System;
using Autodesk.Connectivity.JobProcessor.Extensibility;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;

namespace Connectivity.Explorer.JobHandler.Portal
{
    internal class PortalSyncBidirectional : PortalProcessor
    {
        private readonly Func<PortalProcessor> _constructUploadProcessor;
        private readonly Func<PortalProcessor> _constructDownloadProcessor;

        public PortalSyncBidirectional(IJob job, IJobProcessorServices context) : base(job, context)
        {
            // Lambdas defer construction, so the download processor is created only after the
            // upload has succeeded.
            _constructUploadProcessor = () => new PortalSyncUploader(job, context);
            _constructDownloadProcessor = () => new PortalSyncDownloader(job, context);
        }

        public override void Execute(Connection conn)
        {
            Outcome = DoProcessing(_constructUploadProcessor, conn);
            // Any other result, including a null outcome, stops here and skips the download.
            if (Outcome != JobOutcome.Success)
                return;

            Outcome = DoProcessing(_constructDownloadProcessor, conn);
        }

        public JobOutcome? DoProcessing(Func<PortalProcessor> constructor, Connection conn)
        {
            var subProcessor = constructor();

            // Execute is skipped when the sub-processor's constructor has already settled it. Its
            // current Outcome is returned either way.
            if (subProcessor.OutcomePending)
                subProcessor.Execute(conn);

            return subProcessor.Outcome;
        }

        public override bool MappingExpected()
        {
            return true;
        }
    }
}
