/*
 * Routes job-processor jobs of the five "Autodesk.Vault.Sync.*" types to a matching
 * PortalProcessor subclass and runs it. A static table maps each job type string to a factory.
 * CanProcess accepts a type only if the table has it and the connected drive reports as
 * operational. Execute runs the base handler first, builds the processor, and either returns the
 * outcome the processor already reached while loading its definitions or logs its configuration,
 * runs it and returns the outcome it sets. Any exception along the way is logged and turned into
 * Failure.
 */
using System;
using System.Collections.Generic;
using Connectivity.Services.Job.Objects;
using Autodesk.Connectivity.JobProcessor.Extensibility;
using Connectivity.Explorer.JobHandlerBase;
using Connectivity.Explorer.ConnectedDrive;
using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.JobHandler.Portal
{
    public class PortalJobHandler : ActionJobHandlerBase
    {
        /// <summary>
        /// Maps a job type name to a factory that builds the processor for that job from the job
        /// and its processor context; filled once in the static constructor and only read
        /// afterwards.
        /// </summary>
        private static Dictionary<string, Func<IJob, IJobProcessorServices, PortalProcessor>> processorLookup;

        /// <summary>
        /// Runs once, before the first use of the class, so the table and the extension list are
        /// ready before any CanProcess or Execute call.
        /// </summary>
        static PortalJobHandler()
        {
            // Job type keys are matched without regard to case, so
            // "autodesk.vault.sync.manualpush" finds the same processor as the enum-built key.
            processorLookup = new Dictionary<string, Func<IJob, IJobProcessorServices, PortalProcessor>>(StringComparer.InvariantCultureIgnoreCase)
            {
                {"Autodesk.Vault.Sync." + PortalJob.JobTypes.ManualPush.ToString(), (j, ctx) => new PortalManualUploader(j, ctx)},
                {"Autodesk.Vault.Sync." + PortalJob.JobTypes.ManualPull.ToString(), (j, ctx) => new PortalManualDownloader(j, ctx)},
                {"Autodesk.Vault.Sync." + PortalJob.JobTypes.Push.ToString(), (j, ctx) => new PortalSyncUploader(j, ctx)},
                {"Autodesk.Vault.Sync." + PortalJob.JobTypes.Pull.ToString(), (j, ctx) => new PortalSyncDownloader(j, ctx)},
                {"Autodesk.Vault.Sync." + PortalJob.JobTypes.Sync.ToString(), (j, ctx) => new PortalSyncBidirectional(j, ctx)}
            };

            // Hands the VaultBase application assembly and the named configuration resource to the
            // explorer framework's extension-list loader, once per process.
            Framework.ExplorerApp.LoadDesignDocumentExtensionList(typeof(Application.VaultBase.ApplicationClass).Assembly,
                "Connectivity.Application.VaultBase.Configurations.ApplicationExtensionLists.xml");

        }

        public override bool CanProcess(string jobType)
        {
            // All three conditions must hold: a known job type, a non-null factory and an
            // operational connected drive; if the drive check fails the job type is refused even
            // when it is in the table.
            if (processorLookup.TryGetValue(jobType, out var processorFunc) && processorFunc != null && ConnectedDriveUtils.IsDriveOperational())
                return true;
            return false;
        }

        public override JobOutcome Execute(IJobProcessorServices context, IJob job)
        {
            // Anything other than Success from the base handler ends the job as Failure before any
            // processor is built.
            if (base.Execute(context, job) != JobOutcome.Success)
                return JobOutcome.Failure;
            try
            {
                // The indexer throws KeyNotFoundException for an unknown job type, which the catch
                // below turns into Failure; a null factory fails the pattern match and falls
                // through to Failure.
                if (processorLookup[job.JobType] is Func<IJob, IJobProcessorServices, PortalProcessor> processorFunc)
                {
                    PortalProcessor jobProcessor = processorFunc(job, context);

                    // A processor whose constructor already set Outcome (missing, cloaked or
                    // disabled portal, missing mapping) is not executed; its preset outcome is
                    // returned as is.
                    if (!jobProcessor.OutcomePending)
                    {
                        return jobProcessor.Outcome.Value;
                    }
                    else
                    {
                        jobProcessor.LogConfiguration();
                        // Execute is expected to set Outcome; reading Outcome.Value afterwards
                        // throws if it did not, and the catch reports that as Failure.
                        jobProcessor.Execute(Connection);
                        return jobProcessor.Outcome.Value;
                    }
                }
                return JobOutcome.Failure;
                    
            }
            catch (Exception ex)
            {
                context.Log(ex, string.Format(Strings.PortalProcessingError, ex.Message));
                return JobOutcome.Failure;
            }
        }
    }
}
