/*
 * Provides the shared upload step for portal push jobs: a subclass supplies the Vault entities,
 * and this class acquires them with their dependencies into the portal's shared folder on the
 * connected drive. The acquisition is set up to gather children, library contents and optionally
 * related documentation, and to overwrite local copies. Before files are written, their local
 * paths are synced with the connected drive through the PreAcquire hook. Per-file results are then
 * written to the job log, and the outcome is set to Success once the acquisition returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Autodesk.Connectivity.JobProcessor.Extensibility;
using Autodesk.DataManagement.Client.Framework.Currency;
using Autodesk.DataManagement.Client.Framework.Library;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Autodesk.DataManagement.Client.Framework.Vault.Results;
using Autodesk.DataManagement.Client.Framework.Vault.Settings;
using Autodesk.DataManagement.Client.Framework.Vault.Settings.Extensibility;

namespace Connectivity.Explorer.JobHandler.Portal
{
    internal abstract class PortalUploader : PortalProcessor
    {
        protected abstract IEnumerable<IEntity> GetFilesToUpload(Connection conn);
        public abstract override bool MappingExpected();

        protected PortalUploader(IJob uploadJob, IJobProcessorServices context) : base(uploadJob, context){}

        /// <summary>
        /// Outcome is set to Success whenever acquisition returns, even if some files failed or
        /// were skipped; those show up only in the logged results, while a thrown exception reaches
        /// the handler and becomes Failure.
        /// </summary>
        public override void Execute(Connection conn)
        {
            AcquireFilesResults results = UploadToDrive(conn, portalDef.SharedFullPath,
                GetFilesToUpload(conn).ToArray(), portalDef.ReleaseBiased);
            
            LogResults(results);

            Outcome = JobOutcome.Success;
        }

        private AcquireFilesResults UploadToDrive(Connection conn, string path, ICollection<IEntity> entities, bool releaseBias)
        {
            // Children are included recursively, so acquiring one assembly also brings every file
            // it references at any depth, each taken at the version chosen by ReleaseBiased.
            AcquireFilesSettings settings = new AcquireFilesSettings(conn, true)
            {
                CreateMetaDataFile = false,
                OptionsRelationshipGathering =
                {
                    FileRelationshipSettings =
                    {
                        ReleaseBiased = releaseBias,
                        IncludeChildren = true,
                        RecurseChildren = true,
                        IncludeLibraryContents = true,
                        IncludeRelatedDocumentation = portalDef.IncludeDesignDocs
                    }
                },
                OptionsResolution =
                {
                    SyncWithRemoteSiteSetting = AcquireFilesSettings.SyncWithRemoteSite.CheckAndSyncAllFiles,
                    OverwriteOption = AcquireFilesSettings.AcquireFileResolutionOptions.OverwriteOptions.ForceOverwriteAll
                },
                LocalPath = new FolderPathAbsolute(path)
            };

            // Registers the library's AcquireNewFiles algorithm to run before each file is
            // acquired.
            settings.OptionsExtensibility.PreFileAcquire += Autodesk.DataManagement.Client.Framework.Vault.Settings.Extensibility.Algorithms.AcquireNewFiles;
            // Runs once before the acquisition starts, syncing the local path of each file
            // operation that has one; AbortAcquire is left false so the acquisition always goes
            // ahead after the sync.
            settings.OptionsExtensibility.PreAcquire += (sender, args) =>
            {
                SyncFiles(args.FileOps.Where(f => !(f.LocalPath is null)).Select(f => f.LocalPath));
                args.AbortAcquire = false;
            };
            // Pins the common vault path to the portal's vault path instead of letting the
            // acquisition derive it from the entities.
            settings.OptionsExtensibility.DetermineCommonVaultPath += (sender, args) =>
            {
                args.CommonVaultPath = portalDef.VaultPath;
            };

            settings.AddEntityToAcquire(entities);

            return AcquireFiles(conn, entities, settings);
        }
        
        private void LogResults(AcquireFilesResults results)
        {
            // With no file results nothing is logged at all, not even the heading.
            if (!results.FileResults.Any())
                return;
            
            StringBuilder message = new StringBuilder();

            message.AppendLine(Strings.ProcessingResultsUpload);

            // Builds a single log entry with one line per file, or one line per restriction for
            // restricted files.
            foreach(FileAcquisitionResult result in results.FileResults )
            {
                switch (result.Status)
                {                 
                    case FileAcquisitionResult.AcquisitionStatus.Failed:
                        string msg = ExceptionParser.GetMessage(result.Exception);
                        message.AppendLine(string.Format(Strings.ErrorProcessingFile, result.File.EntityName, msg));
                        break;
                    case FileAcquisitionResult.AcquisitionStatus.Restricted:
                        // Restriction lines show only the reason, not the file name; a file with
                        // three restrictions adds three lines.
                        foreach(Autodesk.DataManagement.Client.Framework.Vault.Currency.Restrictions.FileAcquisitionRestriction restr in result.Restrictions)
                        {
                            message.AppendLine(string.Format(Strings.RestrictionProcessingFile, restr.Reason));
                        }
                        break;
                    case FileAcquisitionResult.AcquisitionStatus.Skipped:
                        message.AppendLine(string.Format(Strings.SkippedProcessingFile, result.File.EntityName));
                        break;
                    case FileAcquisitionResult.AcquisitionStatus.Successful:
                        message.AppendLine(string.Format(Strings.SuccessProcessingFile, result.File.EntityName));
                        break;
                }
            }

            // Written as a warning so the summary appears even when LogLevel is 0.
            WriteToLog(message.ToString(), MessageType.eWarning);
        }
    }
}
