/*
 * Runs a sync-properties job: the outer handler wraps each run so that any exception leaves as a
 * JobFrameworkException, and a per-run helper does the work. The helper resets the property
 * definition cache, loads the requested file versions, runs an update-file-properties request on
 * each, and picks at most one follow-up job per file from the requested flags and the extensions
 * configured for each job kind. Follow-up jobs are only collected while files are processed and
 * are queued after the last file. Per-file JobFrameworkExceptions are gathered and thrown as one
 * combined error after queueing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Autodesk.Connectivity.JobProcessor.Extensibility;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework;

using DataManagement.Common.Logging;

using Connectivity.Application.VaultBase;
using Connectivity.Common;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Document.ViewModel;
using Connectivity.Explorer.JobHandlerBase;
using Connectivity.Request.Document.Request.File;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Foundation.Requests;
using Connectivity.Services.Document;
using Connectivity.Services.Job;
using Connectivity.Explorer.Framework;
using Library = Autodesk.DataManagement.Client.Framework.Library;
using File = Connectivity.Services.Document.File;
using PropertyDefinition = Connectivity.Request.Foundation.Currency.PropertyDefinition;
using FileClassification = Connectivity.Proxies.Document.DocumentServiceProxy.FileClassification;

// Provides the code to handle sync properties jobs.

namespace Connectivity.Explorer.JobHandler.SyncProperties
{
    public sealed class ExtHandlerSyncPropertiesJobHandler : ActionJobHandlerBase
    {
        /// <summary>
        /// Holds the state of a single job run. The job lists and the per-file error list fill up
        /// during the file loop and are drained by Execute_PostAllFilesSynced and
        /// HandlePerFileExceptions, so one instance serves exactly one call to Execute.
        /// </summary>
        private class ExtHandlerSyncPropertiesJobHandler_Helper
        {
            private readonly SyncPropertiesJob m_syncJob;
            private readonly IJobProcessorServices m_jobProcessorServices;
            private readonly ExtHandlerSyncPropertiesJobHandler m_jobHandler;
            private readonly List<UpdateRevisionBlockJob> m_updateRevisionBlockJobs = new List<UpdateRevisionBlockJob>();
            private readonly List<DwfCreateJob> m_dwfCreateJobs = new List<DwfCreateJob>();
            private readonly List<PdfCreateJob> m_pdfCreateJobs = new List<PdfCreateJob>();
            private readonly List<DxfCreateJob> m_dxfCreateJobs = new List<DxfCreateJob>();
            private readonly List<StepCreateJob> m_stepCreateJobs = new List<StepCreateJob>();
            /// <summary>
            /// Pairs each failed file with its error so the combined message can name the file and
            /// the retry decision can look at every failure.
            /// </summary>
            private readonly List<Tuple<FileVersion, JobFrameworkException>> m_perFileExceptions = new List<Tuple<FileVersion, JobFrameworkException>>();

            public ExtHandlerSyncPropertiesJobHandler_Helper(
                ExtHandlerSyncPropertiesJobHandler jobHandler,
                IJobProcessorServices jobProcessorServices,
                IJob job)
            {
                if (null == jobHandler)
                    throw new ArgumentNullException("jobHandler");
                if (null == job)
                    throw new ArgumentNullException("job");
                if (null == jobProcessorServices)
                    throw new ArgumentNullException("jobProcessorServices");

                m_jobHandler = jobHandler;
                m_syncJob = new SyncPropertiesJob(job);
                m_jobProcessorServices = jobProcessorServices;
            }

            public JobOutcome Execute()
            {
                // The cache is cleared before any file is read, so the property updates below work
                // from current definitions.
                ResetPropertyDefinitionCache();

                // The flag arrays are read by the same index as the fetched file versions, so each
                // must be at least as long as that list.
                long[] fileVersionIds = m_syncJob.FileVersionIds;

                bool[] queueDwfJobsOnCompletion = m_syncJob.QueueCreateDwfJobsOnCompletion;
                bool[] queuePdfJobsOnCompletion = m_syncJob.QueueCreatePdfJobsOnCompletion;
                bool[] queueDxf2dJobsOnCompletion = m_syncJob.QueueCreateDxf2dJobsOnCompletion;
                bool[] queueFlatPatternDxfJobsOnCompletion = m_syncJob.QueueCreateFlatPatternDxfJobsOnCompletion;
                bool[] queueStepJobsOnCompletion = m_syncJob.QueueCreateStepJobsOnCompletion;

                var fileVersions = DocServices.Instance.GetFileVersionsByIDs(ConnectionManager.Instance.Connection, fileVersionIds);

                // All returns true on an empty list, so a job with no file versions ends here as
                // Success and logs nothing. A mix of tip and non-tip design representations skips
                // this branch, and the non-tip ones then fail per file with
                // errorTipVersionRequired.
                if (fileVersions.All(fv => fv.FileClass == FileClassification.DesignRepresentation && !IsTipVersion(fv)))
                {
                    fileVersions.ForEach(fv => LogHandlerInfo( string.Format("SyncPropertiesJob skipped for Non-Tip DesignRepresentation Entity: {0}, Version: {1}", fv.EntityName, fv.VersionNumber)));
                    return JobOutcome.Success;
                }

                int numFiles = fileVersions.Count;

                for (int i = 0; i < numFiles; ++i)
                {
                    FileVersion fileVersion = fileVersions[i];

                    bool queueDwf = queueDwfJobsOnCompletion[i];
                    bool queuePdf = queuePdfJobsOnCompletion[i];
                    bool queueStep = queueStepJobsOnCompletion[i];
                    // The DXF flags are read at the file's own position, like the other flags.
                    DxfCreateJob.DxfLcTypes dxfTypes = DxfCreateJob.ConvertToDxfType(queueDxf2dJobsOnCompletion[i], queueFlatPatternDxfJobsOnCompletion[i]);

                    // Only JobFrameworkException is caught per file; any other exception leaves
                    // the loop, and no follow-up job from this run is queued.
                    Execute_ForFile(fileVersion, queueDwf, queuePdf, dxfTypes, queueStep);
                }

                // Queueing comes before the error check, so files that synced still get their
                // follow-up jobs when other files failed.
                Execute_PostAllFilesSynced();

                HandlePerFileExceptions();

                return JobOutcome.Success;
            }

            /// <summary>
            /// Throws one JobFrameworkException listing every failed file as "name: message". Retry
            /// is allowed only if every collected error allows it; one retryable and one
            /// non-retryable failure give false.
            /// </summary>
            private void HandlePerFileExceptions()
            {
                if (0 == m_perFileExceptions.Count)
                    return;

                StringBuilder errorMessage = new StringBuilder(Resource.errorSomeFilesFailedToSync);
                errorMessage.Append(Environment.NewLine);

                bool allowRetry = true;

                foreach (Tuple<FileVersion, JobFrameworkException> tuple in m_perFileExceptions)
                {
                    FileVersion fileVersion = tuple.Item1;
                    JobFrameworkException ex = tuple.Item2;

                    errorMessage.AppendFormat("{0}: {1}", fileVersion.Name, ex.Message);
                    errorMessage.Append(Environment.NewLine);

                    allowRetry &= ex.AllowRetry;
                }

                throw new JobFrameworkException(errorMessage.ToString(), allowRetry);
            }

            private void Execute_ForFile(
                FileVersion fileVersion,
                bool queueDwfJob,
                bool queuePdfJob,
                DxfCreateJob.DxfLcTypes dxfTypes,
                bool queueStepJob)
            {

                try
                {
                    Execute_ForFile_(fileVersion, queueDwfJob, queuePdfJob, dxfTypes, queueStepJob);
                }
                catch (JobFrameworkException e)
                {
                    m_perFileExceptions.Add(Tuple.Create(fileVersion, e));
                }
            }

            /// <summary>
            /// Throws for a file version that does not exist (retryable) or is not the tip version
            /// (not retryable). Otherwise it runs the property update and records at most one
            /// follow-up job.
            /// </summary>
            private void Execute_ForFile_(
                FileVersion fileVersion,
                bool queueDwfJob,
                bool queuePdfJob,
                DxfCreateJob.DxfLcTypes dxfTypes,
                bool queueStepJob)
            {

                if (fileVersion.Id < 0)
                {
                    // present a generalized, but clear, message to users
                    throw new JobFrameworkException(Resource.errorFileVersionDoesNotExist, true);
                }

                if (!IsTipVersion(fileVersion))
                {
                    throw new JobFrameworkException(Resource.errorTipVersionRequired, false);
                }

                Request.Document.Request.File.UpdateFileProperties updateFileProperties = ExecuteUpdateFilePropertiesRequest(fileVersion);

                bool failedUpdates = false;

                string failureMessage = string.Empty;
                string successMessage = string.Empty;

                // successMessage collects the Info of every result, failed ones included;
                // failureMessage collects only the failed ones.
                foreach (UpdateFileProperties.UpdatePropertiesResults.PropertyResult result in updateFileProperties.Result.Updates)
                {
                    successMessage += result.Info + "; ";

                    if (!result.Success)
                    {
                        failedUpdates = true;
                        failureMessage += result.Info + "; ";
                    }
                }

                // Three outcomes: no failures and no new version means nothing changed, and the
                // original version is used. A new version means it is used even if some updates
                // failed. Failures with no new version throw with the collected failure text, as
                // retryable.
                bool hasUpdatedFile = (null != updateFileProperties.Result.UpdatedFileVersion);

                bool unchanged = (!failedUpdates) && (!hasUpdatedFile);

                bool hasUpdated = unchanged | hasUpdatedFile;

                FileVersion updatedFileVersion = unchanged ? fileVersion : updateFileProperties.Result.UpdatedFileVersion;

                if (!hasUpdated)
                {
                    throw new JobFrameworkException(failureMessage, true);
                }

                LogInfo(successMessage);

                bool needUpdateRT;
                bool needCreateDwf;
                bool needCreatePdf;
                DxfCreateJob.DxfLcTypes needCreateDxf;
                bool needCreateStep;

                GetQueueJobsOptions(
                    queueDwfJob,
                    queuePdfJob,
                    dxfTypes,
                    queueStepJob,
                    updatedFileVersion,

                    out needUpdateRT,
                    out needCreateDwf,
                    out needCreatePdf,
                    out needCreateDxf,
                    out needCreateStep);

                // Only one follow-up job is built per file, in the order revision block, DXF,
                // STEP, PDF, DWF. The chosen job receives the remaining flags, so it carries the
                // requests that were not turned into their own job here.
                if (needUpdateRT)
                {
                    // This job is given the version's Id, while the other job kinds are given
                    // VersionId.
                    UpdateRevisionBlockJob currentJob = new UpdateRevisionBlockJob(
                        m_syncJob.VaultName,
                        updatedFileVersion.Id,
                        needCreateDwf,
                        needCreatePdf,
                        needCreateDxf,
                        needCreateStep,
                        updatedFileVersion.Name)
                        {
                            Priority = 1
                        };
                    m_updateRevisionBlockJobs.Add(currentJob);
                }
                else if (!m_jobHandler.SkipUnsupportedDxfType(needCreateDxf, updatedFileVersion))
                {
                    DxfCreateJob currentJob = new DxfCreateJob(m_syncJob.VaultName, updatedFileVersion.VersionId, updatedFileVersion.Name, needCreateDwf, needCreatePdf, needCreateStep, needCreateDxf)
                    {
                        Priority = 1
                    };
                    m_dxfCreateJobs.Add(currentJob);
                    // Each job kind built here, except the revision-block job, is also recorded as
                    // an executed command on the handler's CipService.
                    m_jobHandler.CipService.RecordCommandExecuted(currentJob.JobType, CommandContext.Default);
                }
                else if (needCreateStep)
                {
                    StepCreateJob currentJob = new StepCreateJob(m_syncJob.VaultName, updatedFileVersion.VersionId, updatedFileVersion.Name, needCreateDwf, needCreatePdf)
                    {
                        Priority = 1
                    };
                    m_stepCreateJobs.Add(currentJob);
                    m_jobHandler.CipService.RecordCommandExecuted(currentJob.JobType, CommandContext.Default);
                }
                else if (needCreatePdf)
                {
                    PdfCreateJob currentJob = new PdfCreateJob(m_syncJob.VaultName, updatedFileVersion.VersionId, updatedFileVersion.Name, needCreateDwf)
                    {
                        Priority = 1
                    };
                    m_pdfCreateJobs.Add(currentJob);
                    m_jobHandler.CipService.RecordCommandExecuted(currentJob.JobType, CommandContext.Default);
                }
                else if (needCreateDwf)
                {
                    DwfCreateJob currentJob = new DwfCreateJob(m_syncJob.VaultName, updatedFileVersion.VersionId, updatedFileVersion.Name)
                    {
                        Priority = 1
                    };
                    m_dwfCreateJobs.Add(currentJob);
                    m_jobHandler.CipService.RecordCommandExecuted(currentJob.JobType, CommandContext.Default);
                }
            }

            /// <summary>
            /// Queues jobs by kind: revision block, PDF, DXF, STEP, DWF. Within each kind they go
            /// in file order.
            /// </summary>
            private void Execute_PostAllFilesSynced()
            {
                foreach (UpdateRevisionBlockJob addJob in m_updateRevisionBlockJobs)
                {
                    QueueJob(addJob);
                    LogHandlerInfo("Create Update revision block job");
                }

                foreach (PdfCreateJob addJob in m_pdfCreateJobs)
                {
                    QueueJob(addJob);
                    LogHandlerInfo("Create Pdf Job");
                }

                foreach (DxfCreateJob addJob in m_dxfCreateJobs)
                {
                    QueueJob(addJob);
                    LogHandlerInfo("Create Dxf Job");
                }

                foreach (StepCreateJob addJob in m_stepCreateJobs)
                {
                    QueueJob(addJob);
                    LogHandlerInfo("Create Step Job");
                }

                foreach (DwfCreateJob addJob in m_dwfCreateJobs)
                {
                    QueueJob(addJob);
                    LogHandlerInfo("Create Dwf Job");
                }
            }

            /// <summary>
            /// The property dictionary is passed empty, so the request gets no explicit values. The
            /// break-link setting comes from the cached setting for the SyncProperties command. The
            /// request object is returned so the caller can read its Result.
            /// </summary>
            private Request.Document.Request.File.UpdateFileProperties ExecuteUpdateFilePropertiesRequest(FileVersion fileVersion)
            {
                bool breakLink = BreakLinkCmdsCache.Instance.BreakLink(CommandId.SyncProperties);
                Dictionary<PropertyDefinition, object> updateProperties = new Dictionary<PropertyDefinition, object>();
                File file = fileVersion.File;

                Request.Document.Request.File.UpdateFileProperties request =
                    new Request.Document.Request.File.UpdateFileProperties(m_jobHandler.Connection, file, updateProperties, breakLink);
                request.CheckInComment = Resource.checkinComment;

                RequestRuntimeManager.Instance.RequestExecutor.Execute(request);

                return request;
            }

            /// <summary>
            /// Copies each entry of the job's Params into a JobParamInfo and adds the job to the
            /// queue. A failure is only logged as an error, so the remaining jobs are still queued
            /// and the run can still end in Success.
            /// </summary>
            private void QueueJob(IJob addJob)
            {
                try
                {
                    List<JobParamInfo> jobParams = new List<JobParamInfo>();
                    foreach (String param in addJob.Params.Keys)
                        jobParams.Add(new JobParamInfo(param, addJob.Params[param]));

                    JobQueueServices.Instance.AddJob(m_jobHandler.Connection, addJob.JobType, jobParams, addJob.Description, addJob.Priority);
                }
                catch (Exception ex)
                {
                    // Falls back to the raw exception message when the parser returns null.
                    String err = Library.ExceptionParser.GetMessage(ex) ?? ex.Message;
                    m_jobProcessorServices.Log(err, MessageType.eError);
                }
            }
        }

        private const string c_logFormat = "Connectivity.Explorer.JobHandler.SyncProperties.ExtHandlerSyncPropertiesJobHandler | {0}";

        public ExtHandlerSyncPropertiesJobHandler() : base()
        {
        }

        /// <summary>
        /// Rewraps every exception with the parsed message. A JobFrameworkException keeps its retry
        /// flag, and any other exception becomes retryable.
        /// </summary>
        public override JobOutcome Execute(IJobProcessorServices context, IJob job)
        {
            try
            {
                return Execute_(context, job);
            }
            catch (Exception e)
            {
                string msg = Library.ExceptionParser.GetMessage(e);
                JobFrameworkException jobFrameFx = e as JobFrameworkException;
                throw new JobFrameworkException(msg, null == jobFrameFx || jobFrameFx.AllowRetry);
            }
        }

        /// <summary>
        /// Matches the job type name ignoring case.
        /// </summary>
        public override bool CanProcess(string jobType)
        {
            return jobType.Equals("Autodesk.Vault.SyncProperties", StringComparison.OrdinalIgnoreCase);
        }

        private JobOutcome Execute_(IJobProcessorServices context, IJob job)
        {
            // The base class is run first, before the helper uses Connection and CipService on
            // this handler.
            base.Execute(context, job);

            ExtHandlerSyncPropertiesJobHandler_Helper helper = new ExtHandlerSyncPropertiesJobHandler_Helper(this, context, job);

            return helper.Execute();
        }

        private static void ResetPropertyDefinitionCache()
        {
            Request.Foundation.Requests.ResetPropertyDefinitionCache request =
                new ResetPropertyDefinitionCache(ConnectionManager.Instance.Connection, true);
            RequestRuntimeManager.Instance.RequestExecutor.Execute(request);

            LogHandlerInfo("Reset the property cache");
        }

        private static void LogHandlerInfo(string info)
        {
            LogInfo(string.Format(c_logFormat, info));
        }

        private static void LogInfo(string info)
        {
            Logger.LogInformation(info);
        }

        /// <summary>
        /// Compares version numbers with the tip version of the tip revision. The latest version of
        /// an older revision therefore does not count as tip.
        /// </summary>
        private static bool IsTipVersion(FileVersion fv)
        {
            FileVersion tipVersionOfTipRevision = fv.RevisionInfo.GetTipVersionOfTipRevision(ConnectionManager.Instance.Connection);
            return (fv.VersionNumber == tipVersionOfTipRevision.VersionNumber);
        }

        /// <summary>
        /// The extension includes the leading dot and is lowercased, so "Part.IPT" gives ".ipt". It
        /// matches the lowercased entries of the configuration section, which is fetched on every
        /// call. DWF, PDF and STEP need both the request flag and a listed extension. DXF passes
        /// the requested types through only for a listed extension, else None.
        /// </summary>
        private static void GetQueueJobsOptions(
            bool wantsQueueDwfJob,
            bool wantsQueuePdfJob,
            DxfCreateJob.DxfLcTypes wantsQueueDxfJob,
            bool wantsQueueStepJob,
            FileVersion fileVersion,

            out bool needUpdateRT,
            out bool needCreateDwf,
            out bool needCreatePdf,
            out DxfCreateJob.DxfLcTypes needCreateDxf,
            out bool needCreateStep)
        {
            var fileinfo = new System.IO.FileInfo(fileVersion.Name);
            string ext = fileinfo.Extension.ToLower();

            SynchPropertiesConfigurationSectionHandler configurationSettings = SynchPropertiesConfigurationSectionHandler.GetConfiguration("connectivityExplorer/syncPropertiesPostJobExtensions");

            needCreateDwf = wantsQueueDwfJob && configurationSettings.QueueDwfJobExtensions.Contains(ext);
            needCreatePdf = wantsQueuePdfJob && configurationSettings.QueuePdfJobExtensions.Contains(ext);
            needCreateDxf = configurationSettings.QueueDxfJobExtensions.Contains(ext) ? wantsQueueDxfJob : DxfCreateJob.DxfLcTypes.None;
            needCreateStep = wantsQueueStepJob && configurationSettings.QueueStepJobExtensions.Contains(ext);

            // Any exception while checking the revision block sets needUpdateRT to false instead
            // of failing the file.
            try
            {
                needUpdateRT = configurationSettings.QueueUpdateRevisionBlockExtensions.Contains(ext);
                if (!needUpdateRT)
                    return;

                var context = UpdateRevisionBlockExtensions.CreateContext(fileVersion);
                // The block update needs a non-null context and a positive CanUpdateRevisionBlock
                // check.
                needUpdateRT &= context != null && UpdateRevisionBlockExtensions.CanUpdateRevisionBlock(context, fileVersion);

                if (!needUpdateRT)
                    return;

                // check null revision exists
                UpdateRevisionBlock.GetUpdateParameter(fileVersion);

                // The GetUpdateParameter result is discarded; only an exception from it matters,
                // and the catch turns that into false. A file whose revision is the null revision
                // gets no revision-block job.
                needUpdateRT = !fileVersion.RevisionInfo.IsNullRevision;
            }
            catch
            {
                needUpdateRT = false;
            }
        }
    }
}
