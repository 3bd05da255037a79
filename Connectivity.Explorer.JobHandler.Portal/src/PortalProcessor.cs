/*
 * Provides the shared base for every portal job: it loads the portal and optional mapping
 * definitions named by the job, decides early outcomes, and offers logged wrappers around
 * connected-drive and Vault file operations. The constructor parses the log level, wraps the job,
 * and loads definitions in order; each load can set Outcome, so a non-null Outcome after
 * construction means the job should not run. Subclasses implement Execute and say whether a
 * mapping is required. The service wrappers all log a begin and an end message at information
 * level, and on error log the full exception chain and rethrow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Configuration;
using Autodesk.Connectivity.JobProcessor.Extensibility;
using Connectivity.Services.Job.Objects;
using Connectivity.Explorer.Portal;
using Connectivity.Explorer.ConnectedDrive;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Results;
using Autodesk.DataManagement.Client.Framework.Vault.Settings;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Autodesk.DataManagement.Client.Framework.Vault.Settings.Extensibility;
using Autodesk.Connectivity.WebServices;
using Item = Connectivity.Explorer.ConnectedDrive.Item;

namespace Connectivity.Explorer.JobHandler.Portal
{
    internal abstract class PortalProcessor
    {
        protected readonly IJobProcessorServices jobContext;
        protected readonly PortalJob portalJob;
        protected readonly PortalDefinition portalDef;
        /// <summary>
        /// Stays null when the portal definition failed to load or when the subclass does not
        /// expect a mapping.
        /// </summary>
        protected readonly MappingDefinition mappingDef;

        /// <summary>
        /// Zero unless the LogLevel app setting parses to a non-zero integer; a missing or
        /// non-numeric setting leaves it at 0, which suppresses information messages in WriteToLog.
        /// </summary>
        private readonly Int32 logLevel;

        public abstract void Execute(Connection conn);
        public abstract bool MappingExpected();

        //The job handler is expected to return one of three states, success, failure, or retry.  However, we also need a way to determine if we 
        //should skip out early (either because we knew a job was unprocessable when we scheduled it, or we could determine early that a job was unprocessable).
        //The simplest way to handle this was to have a null outcome, and if it's set, this job has already reached an outcome, so we shouldn't process it
        //any further.
        public JobOutcome? Outcome { get; protected set; }
        public bool OutcomePending { get { return !Outcome.HasValue; } }

        protected PortalProcessor(IJob job, IJobProcessorServices context)
        {
            // Parsed first so that log calls made while loading the definitions below already
            // honour the level.
            Int32.TryParse(ConfigurationManager.AppSettings["LogLevel"], out logLevel);

            Outcome = null;
            jobContext = context;
            portalJob = new PortalJob(job);
            // Sets Outcome itself on every failure path, and the mapping load below may overwrite
            // what it set.
            portalDef = LoadPortalDefinition();

            //Break early if we've already reached an outcome
            if (portalDef is null) return;

            // Calls the abstract MappingExpected from the constructor, so subclass overrides must
            // not depend on subclass fields set in their own constructors.
            mappingDef = LoadMappingDefinition();
        }

        private PortalDefinition LoadPortalDefinition()
        {
            PortalDefinition def = ServerDataManipulationUtils.GetPortalDefinitionByPortalName(portalJob.PortalName);

            if (def is null)
            {
                WriteToLog(string.Format(Strings.PortalMissingDefinition, portalJob.PortalName), MessageType.eError);
                // A missing portal means the scheduled job refers to nothing, so the schedule is
                // deleted; the job counts as Success if that cleanup works and Failure if it does
                // not.
                Outcome = CleanupScheduledJob(portalJob.ScheduledJobID) ? JobOutcome.Success : JobOutcome.Failure;
                return null;
            }

            if (def.Cloaked)
            {
                WriteToLog(string.Format(Strings.PortalCloakedDefinition, portalJob.PortalName), MessageType.eError);
                Outcome = JobOutcome.Failure;
                return null;
            }
                
            // A disabled portal is not an error: Outcome becomes Success and the definition is
            // still returned, so the mapping is loaded and LogConfiguration can still report it.
            if (!def.Enabled)
            {
                WriteToLog(string.Format(Strings.PortalDisabled, portalJob.PortalName), MessageType.eWarning);
                Outcome = JobOutcome.Success;
            }             

            // Checked after the enabled flag, so a disabled portal with no shared path item ends
            // as Failure rather than Success.
            if (def.SharedPathItem is null)
            {
                WriteToLog(string.Format(Strings.PortalNotAccessible, portalJob.PortalName), MessageType.eError);
                Outcome = JobOutcome.Failure;
            }
            
            return def;
        }

        /// <summary>
        /// Only runs when the portal definition loaded; a mapping result here replaces any Outcome
        /// the portal checks left, e.g. a disabled portal whose mapping is missing ends with the
        /// cleanup result.
        /// </summary>
        private MappingDefinition LoadMappingDefinition()
        {
            //Break early if we don't have a mapping expectation
            if (!MappingExpected()) return null;

            MappingDefinition def = ServerDataManipulationUtils.GetMappingDefinitionbyPortalName(portalJob.EntityId, portalJob.PortalName);
            
            if (def is null)
            {
                WriteToLog(string.Format(Strings.PortalMissingMapping, portalJob.PortalName), MessageType.eError);
                // Same cleanup rule as for a missing portal: Success only if the scheduled job
                // could be removed or there was none.
                Outcome = CleanupScheduledJob(portalJob.ScheduledJobID) ? JobOutcome.Success : JobOutcome.Failure;
                return null;
            }
            
            if (def.Cloaked)
            {
                WriteToLog(string.Format(Strings.PortalCloakedMapping, portalJob.PortalName), MessageType.eError);
                Outcome = JobOutcome.Failure;
                return null;
            }

            return def;
        }

        private bool CleanupScheduledJob(Int64 scheduledJobId)
        {
            // A schedule id of zero or less means there is no scheduled job to delete, which
            // counts as a successful cleanup.
            if (portalJob.ScheduledJobID <= 0)
            {
                return true;
            }

            try
            {
                ServerDataManipulationUtils.DeleteScheduledJobById(scheduledJobId);
            }   
            catch (VaultServiceErrorException vex)
            {
                // 137 <Filter criteria is not valid.
                // Will get this error if the job has been deleted because the excess job was queued
                // in the JobConsolidator due to another job which has multiple scheduling techniques
                // specified - so multiple jobs are queued - this deletes the other copies
                // of the job which are jobs with different codes
                if (vex.ErrorCode == 137)
                {
                    // Treated as already cleaned up, so the caller records Success.
                    return true;
                }
                else
                {
                    // Any other service error is logged and reported as a failed cleanup, which
                    // the caller turns into a Failure outcome.
                    WriteToLog(string.Format(Strings.JobCleanupError, vex.Message), MessageType.eError);
                    return false;
                }
            }

            return true;
        }

        public void WriteToLog(string message, MessageType messageType)
        {
            // Only information messages are filtered; warnings and errors are always passed to the
            // job context, which is why configuration and result summaries are written as
            // warnings.
            if (messageType == MessageType.eInformation && logLevel == 0) return;
            jobContext.Log(message, messageType);
        }
        
        /// <summary>
        /// Dereferences portalDef, so it may only run after a successful portal load, which the
        /// handler ensures by calling it only when no outcome is pending.
        /// </summary>
        public void LogConfiguration()
        {
            StringBuilder message = new StringBuilder();
            message.AppendLine(Strings.Configuration);

            message.AppendLine(string.Format(Strings.PortalConfiguration, 
                portalDef.Name, portalDef.VaultPath, portalDef.ConnectorName, portalDef.SharedRelativePath));

            if (!(mappingDef is null))
                message.AppendLine(string.Format(Strings.MappingConfiguration, mappingDef.VaultPath, mappingDef.ActionString));

            WriteToLog(message.ToString(), MessageType.eWarning);
        }

        #region Services
        protected void SyncFiles(IEnumerable<Autodesk.DataManagement.Client.Framework.Currency.FilePathAbsolute> updatedFiles)
        {
            // Paths that the connected drive cannot resolve come back as null items and are
            // dropped, so the sync count logged next may be smaller than the number of paths
            // passed in.
            IEnumerable<Item> itemsToSync = GetItemsByWorkspacePaths(updatedFiles.Select(f => f.FullPath).ToArray()).Where(i => !(i is null));
            // ToArray is needed both to pick the ICollection overload and to run the lookup once.
            SyncFiles(itemsToSync.ToArray());
        }

        protected void SyncFiles(ICollection<Item> files)
        {
            try
            { 
                WriteToLog(string.Format(Strings.BeginSyncFiles, files.Count), MessageType.eInformation);
                Connectivity.Explorer.ConnectedDrive.ConnectedDriveUtils.SyncFiles(files);
                WriteToLog(Strings.EndSyncFiles, MessageType.eInformation);
            }
            catch (Exception ex)
            {
                LogException(Strings.ErrorSyncFiles, ex);
                throw;
            }
        }

        protected IEnumerable<Item> GetItemsByWorkspacePaths(string[] paths)
        {
            try
            {   
                WriteToLog(string.Format(Strings.BeginGetItemsByWorkspacePaths, paths.Length), MessageType.eInformation);
                Item[] items = Connectivity.Explorer.ConnectedDrive.ConnectedDriveUtils.GetItemsByWorkspacePaths(paths);
                WriteToLog(Strings.EndGetItemsByWorkspacePaths, MessageType.eInformation);
                return items;
            }
            catch (Exception ex)
            {
                LogException(Strings.ErrorGetItemsByWorkspacePaths, ex);
                throw;
            }
        }
        protected Item[] GetAllChildren(Item folder)
        {
            try
            {   
                WriteToLog(string.Format(Strings.BeginGetAllChildren, folder.RelativePath), MessageType.eInformation);
                Item[] items = ConnectedDriveUtils.GetAllChildren(folder.Id);
                WriteToLog(string.Format(Strings.EndGetAllChildren, items.Length), MessageType.eInformation);
                return items;
            }
            catch (Exception ex)
            {
                LogException(Strings.ErrorGetAllChildren, ex);
                throw;
            }
        }

        /// <summary>
        /// The entities collection is used only for the count in the begin message; the files
        /// actually acquired are those already added to settings.
        /// </summary>
        protected AcquireFilesResults AcquireFiles(Connection conn, ICollection<IEntity> entities, AcquireFilesSettings settings)
        {
            try
            { 
                WriteToLog(string.Format(Strings.BeginAcquireFiles, entities.Count), MessageType.eInformation);
                var results = conn.FileManager.AcquireFiles(settings);
                WriteToLog(Strings.EndAcquireFiles, MessageType.eInformation);
                return results;
            }
            catch (Exception ex)
            {
                LogException(Strings.ErrorAcquireFiles, ex);
                throw;
            }
        }

        /// <summary>
        /// As with AcquireFiles, the files collection only feeds the logged count; the upload is
        /// driven entirely by settings.
        /// </summary>
        protected UploadFilesResults UploadFiles(Connection conn, ICollection<Item> files, UploadFilesSettings settings)
        {
            try
            {
                WriteToLog(string.Format(Strings.BeginUploadFiles, files.Count), MessageType.eInformation);
                var results = conn.FileManager.UploadFiles(settings);
                WriteToLog(Strings.EndUploadFiles, MessageType.eInformation);
                return results;
            }
            catch (Exception ex)
            {
                LogException(Strings.ErrorUploadFiles, ex);
                throw;
            }
        }

        /// <summary>
        /// Walks the whole InnerException chain, writing message then stack trace for each level;
        /// an exception with one inner exception yields the description followed by two message and
        /// trace pairs, all as a single error entry.
        /// </summary>
        private void LogException(string errorDesc, Exception ex)
        {
            StringBuilder builder = new StringBuilder(errorDesc + "\n");

            while (ex != null)
            {
                builder.AppendLine(ex.Message);
                builder.AppendLine(ex.StackTrace);
                ex = ex.InnerException;
            }

            WriteToLog(builder.ToString(), MessageType.eError);
        }
        #endregion Services
    }
}
