/*
 * Archives duplicate files. Each file is read in full, written into the archive folder at its path
 * below the source folder, and then deleted from its original place. Its ArchiveStatus records
 * which of those stages failed, if any. Execute runs this loop either inline or on a
 * BackgroundWorker, reports per-file progress only in the async case, and ends through the base
 * class's CommandComplete. Between files the loop honours the base class's pause event and cancel
 * flag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;
using BulkUpload.Model;

namespace BulkUpload
{
    /// <summary>
    /// Moves duplicate files out of the source folder into the archive folder, keeping their path
    /// below the source folder, and marks each file with the outcome. With GenerateArchiveReport
    /// set, a text report of the moves is written into the archive folder.
    /// </summary>
    public class ArchiveCommand : Command
    {
        /// <summary>
        /// TargetPath and the report write both read this field, so a SetArchiveFolder call affects
        /// files moved after it.
        /// </summary>
        private string m_archiveFolder;

        public ArchiveCommand(string archiveFolder)
        {
            m_archiveFolder = archiveFolder;
        }

        public string ArchiveFolder
        {
            get { return m_archiveFolder; }
        }

        public void SetArchiveFolder(string archiveFolder)
        {
            m_archiveFolder = archiveFolder;
        }

        /// <summary>
        /// The body is empty; archiving runs through Execute, which takes the file list and the
        /// source folder.
        /// </summary>
        public override void OnExecute(CommandContext context)
        {
        }

        /// <summary>
        /// Maps a status to its localized text; any status not listed here gives an empty string.
        /// </summary>
        public static string GetStatusString(ArchiveStatus status)
        {
            switch (status)
            {
                case ArchiveStatus.Archived:
                    return GeneralUtils.ResourceUtil.GetString("IDS_FILESTATUS_ARCHIVED");
                case ArchiveStatus.SourceReadingError:
                    return GeneralUtils.ResourceUtil.GetString("IDS_ARCHIVE_STATUS_SOURCEREADINGERROR");
                case ArchiveStatus.WritingError:
                    return GeneralUtils.ResourceUtil.GetString("IDS_ARCHIVE_STATUS_WRITINGERROR");
                case ArchiveStatus.DeletingError:
                    return GeneralUtils.ResourceUtil.GetString("IDS_ARCHIVE_STATUS_DELETINGERROR");
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Archives the files; asynchronously on a worker (progress and completion come back on the
        /// caller's thread), else before returning.
        /// </summary>
        public void Execute(List<SourceFile> files, string sourceFolder, bool runAsync)
        {
            // Clearing the flag lets a command cancelled earlier run again. IsBusy stays true
            // until CommandComplete clears it.
            m_cancelled = false;
            IsBusy = true;
            // The loop works on a copy, so changes to the caller's list while the worker runs do
            // not affect it.
            List<SourceFile> toArchive = new List<SourceFile>(files);
            if (!runAsync)
            {
                // In the inline case, an exception from Archive goes to CommandComplete as the
                // error instead of being thrown, just as the worker passes it through e.Error.
                Exception error = null;
                try
                {
                    Archive(toArchive, sourceFolder, null);
                }
                catch (Exception ex)
                {
                    error = ex;
                }
                CommandComplete(error, m_cancelled, null);
                return;
            }
            BackgroundWorker worker = new BackgroundWorker { WorkerReportsProgress = true };
            worker.DoWork += (s, e) => Archive(toArchive, sourceFolder, worker);
            worker.ProgressChanged += (s, e) => ReportProgress(e.UserState as SourceFile, e.ProgressPercentage, null);
            // m_cancelled is read when the worker finishes, so a cancel that stops the loop is
            // reported as cancelled.
            worker.RunWorkerCompleted += (s, e) => CommandComplete(e.Error, m_cancelled, null);
            worker.RunWorkerAsync();
        }

        private void Archive(List<SourceFile> files, string sourceFolder, BackgroundWorker worker)
        {
            StringBuilder report = new StringBuilder();
            int archived = 0;
            for (int i = 0; i < files.Count; i++)
            {
                // Blocks while Pause has reset the event. CancelAsync sets the event again, so a
                // paused run wakes up and leaves at the check below.
                m_pauseEvent.WaitOne();
                if (m_cancelled)
                    break;
                SourceFile file = files[i];
                string target = TargetPath(file.FullPath, sourceFolder);
                file.ArchiveStatus = Move(file.FullPath, target);
                if (file.ArchiveStatus == ArchiveStatus.Archived)
                {
                    archived++;
                    report.AppendLine(GeneralUtils.ResourceUtil.GetString("IDS_ARCHIVE_REPORT_DETAIL_TITLE_FROM") + " " + file.FullPath);
                    report.AppendLine(GeneralUtils.ResourceUtil.GetString("IDS_ARCHIVE_REPORT_DETAIL_TITLE_TO") + " " + target);
                }
                // Progress is files done over the total; the 3rd of 8 files gives 3 * 100 / 8 = 37
                // after integer division.
                if (worker != null)
                    worker.ReportProgress((i + 1) * 100 / files.Count, file);
            }
            // No report is written when nothing moved. An exception from the write ends Archive
            // and reaches CommandComplete as its error.
            if (Model.Settings.Instance.GenerateArchiveReport && archived > 0)
            {
                string header = GeneralUtils.ResourceUtil.GetString("IDS_ARCHIVE_REPORT_TITLE") + Environment.NewLine
                    + string.Format(GeneralUtils.ResourceUtil.GetString("IDS_ARCHIVE_REPORT_FILE_COUNT"), archived) + Environment.NewLine
                    + GeneralUtils.ResourceUtil.GetString("IDS_ARCHIVE_REPORT_DETAIL_TITLE") + Environment.NewLine;
                // The file name carries the local time in yyyyMMdd_HHmmss form.
                File.WriteAllText(Path.Combine(m_archiveFolder, "ArchiveReport_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".txt"), header + report);
            }
        }

        /// <summary>The file's place in the archive folder: its path below the source folder, else its name.</summary>
        private string TargetPath(string fullPath, string sourceFolder)
        {
            // A file outside the source folder, or a run without a source folder, falls back to
            // its bare file name and lands directly in the archive folder.
            string relative = !string.IsNullOrEmpty(sourceFolder) && SourceFolder.ContainsPath(sourceFolder, fullPath)
                ? SourceFolder.TruncateCommonRoot(SourceFolder.AppendFolderSlash(sourceFolder), fullPath)
                : Path.GetFileName(fullPath);
            // An empty relative part would make the target the archive folder itself, so the file
            // name is used instead.
            if (string.IsNullOrEmpty(relative))
                relative = Path.GetFileName(fullPath);
            // Backslashes are turned into the platform separator before joining.
            return Path.Combine(m_archiveFolder, relative.Replace('\\', Path.DirectorySeparatorChar));
        }

        private static ArchiveStatus Move(string source, string target)
        {
            // The whole file is read first, so a read failure leaves nothing written at the
            // target.
            byte[] content;
            try
            {
                content = File.ReadAllBytes(source);
            }
            catch (Exception)
            {
                return ArchiveStatus.SourceReadingError;
            }
            try
            {
                // Creates any missing folders of the relative path; an existing file at the target
                // is overwritten.
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.WriteAllBytes(target, content);
            }
            catch (Exception)
            {
                return ArchiveStatus.WritingError;
            }
            try
            {
                // Clearing attributes such as read-only lets Delete remove the source. If deletion
                // still fails, the archive copy and the source both remain, and the status is
                // DeletingError.
                File.SetAttributes(source, FileAttributes.Normal);
                File.Delete(source);
            }
            catch (Exception)
            {
                return ArchiveStatus.DeletingError;
            }
            return ArchiveStatus.Archived;
        }
    }
}
