/*
 * Pulls files from a portal's shared folder into its Vault folder. Execute asks the subclass for
 * the items, uploads them with a check-in comment, writes one summary log entry and then marks the
 * job successful. A reference hook runs during the upload: it decides which references are
 * required and collects reference errors into a list. The summary log later includes that list.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Text;
using Autodesk.Connectivity.JobProcessor.Extensibility;
using Autodesk.DataManagement.Client.Framework.Currency;
using Autodesk.DataManagement.Client.Framework.Library;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.FileSystem.JALVIREX;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Restrictions;
using Autodesk.DataManagement.Client.Framework.Vault.Results;
using Autodesk.DataManagement.Client.Framework.Vault.Settings;
using Autodesk.DataManagement.Client.Framework.Vault.Settings.Extensibility;
using Connectivity.Explorer.ConnectedDrive;
using Connectivity.Explorer.Framework;
using Connectivity.Request.Document;

namespace Connectivity.Explorer.JobHandler.Portal
{
    /// <summary>
    ///     Downloads Files from Shared Folder to Vault
    /// </summary>
    internal abstract class PortalDownloader : PortalProcessor
    {
        /// <summary>
        /// Holds reference errors collected by GetFileReferences during the upload. LogResults
        /// reads it afterwards, so it must be filled before logging.
        /// </summary>
        private readonly List<string> jalvirexErrors = new List<string>();

        protected PortalDownloader(IJob uploadJob, IJobProcessorServices context) : base(uploadJob, context)
        { }

        public override void Execute(Connection conn)
        {
            // The subclass's item sequence is materialised here with ToArray. A lazy enumerator is
            // therefore walked once, before the upload starts.
            var originalResults = DownloadToVault(conn, 
                portalDef.VaultPath, 
                portalDef.SharedFullPath, 
                GetFilesToDownload().ToArray());

            LogResults(originalResults);

            // Success is set once the upload returns, whatever the individual file statuses were.
            // Per-file problems appear only in the log.
            Outcome = JobOutcome.Success;
        }

        protected abstract IEnumerable<Item> GetFilesToDownload();

        public abstract override bool MappingExpected();

        private UploadFilesResults DownloadToVault(Connection conn, string vaultUploadPath, string filesUploadpath,
            ICollection<Item> files)
        {
            // SyncFiles runs on the items before the upload settings are built and the files are
            // queued.
            SyncFiles(files);

            var uploadSettings = new UploadFilesSettings(conn)
            {
                LocalPath = new FolderPathAbsolute(filesUploadpath),
                VaultPath = new VaultFolderPathAbsolute(vaultUploadPath),
                Comment = Strings.PullCheckinComment
            };

            // Use extensibility option to create a new file version for all files included in the job (also when there are no differences)
            uploadSettings.OptionsExtensibility.PreFileUpload += Algorithms.UploadNewFiles;
            // Hooking reference lookup lets this class mark required references and gather
            // reference errors for the log.
            uploadSettings.OptionsExtensibility.GetFileReferences += GetFileReferences;

            uploadSettings.AddFilesToUpload(files.Select(file => new FilePathAbsolute(file.FullPath)));

            return UploadFiles(conn, files, uploadSettings);
        }

        private void GetFileReferences(object sender,
            UploadFilesSettings.UploadExtensibilityOptions.GetReferencesEventArgs arg)
        {
            // The default reference lookup must run first. The loop and the error check below read
            // its result.
            arg.ExecuteDefaultBehavior();

            foreach (var reference in arg.GetReferencesResult.References)
            {
                // A reference is required only when its child passes
                // ExplorerApp.IsDesiginDocument. Every other reference is set to not required.
                reference.IsRequired = ExplorerApp.IsDesiginDocument(reference.Child);
            }

            if (arg.GetReferencesResult.Errors.Any())
            {
                // The errors are kept for LogResults, which writes each one with an empty file
                // name.
                jalvirexErrors.AddRange(arg.GetReferencesResult.Errors.Select(e => e.Exception));
            }
        }

        private void LogResults(UploadFilesResults results)
        {
            // With no file results nothing is logged at all, including any collected reference
            // errors.
            if (!results.FileResults.Any())
                return;

            var sb = new StringBuilder();
            sb.AppendLine(Strings.ProcessingResultsDownload);

            foreach (var jalvirexError in jalvirexErrors)
            {
                sb.AppendLine(String.Format(Strings.RestrictionProcessingFile,
                    string.Empty, jalvirexError));
            }

            foreach (var fileUploadResult in results.FileResults)
            {
                // Statuses not listed here add no line for that file.
                switch (fileUploadResult.Status)
                {
                    case FileUploadResult.UploadStatus.Error:
                        var excep = ExceptionParser.GetMessage(fileUploadResult.Exception);
                        sb.AppendLine(String.Format(Strings.ErrorProcessingFile,
                            fileUploadResult.LocalPath.FileName, excep));
                        break;
                    case FileUploadResult.UploadStatus.Unsynchronized:
                        // One line is written per restriction, so an unsynchronized file with no
                        // restrictions adds nothing.
                        foreach (var uploadRestriction in fileUploadResult.Restrictions)
                        {
                            sb.AppendLine(String.Format(Strings.RestrictionProcessingFile,
                                fileUploadResult.LocalPath.FileName, uploadRestriction.Reason));
                        }
                        break;
                    case FileUploadResult.UploadStatus.Skipped:
                        sb.AppendLine(String.Format(Strings.SkippedProcessingFile,
                            fileUploadResult.LocalPath.FileName));
                        break;
                    case FileUploadResult.UploadStatus.Success:
                        sb.AppendLine(String.Format(Strings.SuccessProcessingFile,
                            fileUploadResult.LocalPath.FileName));
                        break;
                }
            }

            // The whole report goes out as one Information entry, even when it contains error
            // lines.
            WriteToLog(sb.ToString(), MessageType.Information);
        }
    }
}
