/*
 * Job processor handler for Inventor BOM extraction. CanProcess accepts only the
 * "Autodesk.Vault.ExtractBOM.Inventor" job type, ignoring case, and only when Inventor is
 * installed. Execute wraps the job, runs the base handler, then resolves an IExtractBomJobRunner
 * from a per-instance container and runs it if CanRun allows. Logging goes through one static
 * JobContextLoggerFactory whose context is set to the current job processor services on every
 * Execute and at shutdown, so log lines go to that job's log. Any exception becomes
 * JobOutcome.Failure.
 */
using System;
using System.Reflection;
using Autodesk.Connectivity.JobProcessor.Extensibility;
using Connectivity.Explorer.JobHandlerBase;
using Connectivity.Services.BOM;
using Connectivity.Services.BOM.Applications;
using Connectivity.Services.BOM.Applications.Inventor;
using Connectivity.Services.BOM.Applications.Inventor.Inventor;
using DataManagement.Common.Logging.Manager;
using Connectivity.Explorer.JobHandler.ExtractBOM.Logging;
using Connectivity.Explorer.JobHandler.ExtractBOM.Vault;
using Connectivity.Services.Job.Objects;

namespace Connectivity.Explorer.JobHandler.ExtractBOM
{
    public class ExtractBomJobHandler : ActionJobHandlerBase
    {
        private readonly ILogger _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private readonly IContainer _container = new ClassFactory();

        /// <summary>
        /// A static constructor runs before any instance field initializer, so the instance _log is
        /// created after LogManager has received this factory.
        /// </summary>
        static ExtractBomJobHandler()
        {
            JobContextLogger = new JobContextLoggerFactory();
            LogManager.Initialize(JobContextLogger);
        }

        public ExtractBomJobHandler()
        {
            ConfigureContainer();
        }

        private static readonly JobContextLoggerFactory JobContextLogger;

        public override bool CanProcess(string jobType)
        {
            var applicationResolver = _container.Resolve<IApplicationResolver>();
            return jobType.Equals("Autodesk.Vault.ExtractBOM.Inventor", StringComparison.InvariantCultureIgnoreCase) 
                && applicationResolver.Resolve("Inventor").IsInstalled;
        }

        public override JobOutcome Execute(IJobProcessorServices context, IJob job)
        {
            // Set before anything logs, so messages written during this job go to this job's
            // context.
            JobContextLogger.Context = context;

            var extractBomJob = new ExtractBOMJob(job);
            try
            {
                base.Execute(context, job);
                RunJob(extractBomJob);
                return JobOutcome.Success;
            }
            catch(Exception ex)
            {
                _log.ErrorFormat("Failed to execute job {0}! Error: {1}", ex, extractBomJob.JobType, ex.Message);
                return JobOutcome.Failure;
            }
        }

        public override void OnJobProcessorShutdown(IJobProcessorServices context)
        {
            JobContextLogger.Context = context;
            // Disposes every instance the container has built that implements IDisposable, then
            // drops all registrations.
            _container.Dispose();
        }

        private void RunJob(ExtractBOMJob extractBomJob)
        {
            var data = new ExtractBomJobData(extractBomJob);
            var extractBomJobRunner = _container.Resolve<IExtractBomJobRunner>();
            // A file that already has a BOM is skipped without error, so Execute still reports
            // Success.
            if(extractBomJobRunner.CanRun(data))
            {
                extractBomJobRunner.Run(data);
            }
        }

        /// <summary>
        /// Maps each interface to its concrete type; the container builds each one on first
        /// Resolve, filling constructor parameters from these same registrations, and reuses that
        /// instance afterwards.
        /// </summary>
        private void ConfigureContainer()
        {
            _container.RegisterType<IApplication, InventorApplication>();
            _container.RegisterType<IApplicationResolver, ApplicationResolver>();
            _container.RegisterType<BomFactoryBase, InventorBomFactory>();
            _container.RegisterType<IBomFactory, BomFactory>();
            // ExtractBomJobRunner asks for IFindInDownloadResult, which has no entry of its own;
            // the container can match this entry because FindInDownloadResult implements it, and
            // then hands out the same cached instance as for IVaultFileSearcher.
            _container.RegisterType<IVaultFileSearcher, FindInDownloadResult>();
            _container.RegisterType<IVaultContext, VaultContext>();
            _container.RegisterType<IExtractBomJobRunner, ExtractBomJobRunner>();
            _container.RegisterType<IEquivalenceValueMappingPropertyMonikerProvider, EquivalenceValueMappingPropertyMonikerProvider>();
        }
    }
}
