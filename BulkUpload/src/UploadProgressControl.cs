/*
 * Runs an upload on a worker thread and shows its progress. Start copies the root files from the
 * subset step, disables Start and the dialog's Cancel, and starts Upload. Upload queues every
 * unique file, imports each root in turn, records activities, writes the report and re-enables the
 * UI. While it runs, each per-file event from the import is posted to the UI thread, where it adds
 * or updates the file's row and moves the progress bar. Stop only sets a flag that the worker
 * checks between root files.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using BulkUpload.BApp;
using BulkUpload.Forms;
using BulkUpload.Model;
using BulkUpload.Toolbars;
using BulkUpload.Upload;
using DWFGenerator;

namespace BulkUpload
{
    /// <summary>
    /// The upload dialog's content: uploads the files the subset step chose (each root file with
    /// the files it references, children first) on a worker thread, lists every file with its
    /// result as the upload reports it, and writes the upload report when done.
    /// </summary>
    public class UploadProgressControl : UserControl
    {
        /// <summary>
        /// Static, so jobs queued through any instance land in one map, and every report written
        /// afterwards receives that map.
        /// </summary>
        private static readonly Dictionary<string, JobSubmitResult> s_dwfPublishJobMap = new Dictionary<string, JobSubmitResult>();
        private readonly UploadProgressToolbar m_toolbar = new UploadProgressToolbar();
        private readonly ListView m_fileListView = new ListView();
        private readonly ProgressBar m_progressBar = new ProgressBar();
        private readonly List<string> m_allUploadedFilePaths = new List<string>();
        private readonly Dictionary<string, DWFGeneratorResult> m_dwfCreatingStatus = new Dictionary<string, DWFGeneratorResult>();
        private Thread m_uploadThread;
        private ImportUtil m_importUtil;
        /// <summary>
        /// Written on the UI thread by Stop and Start and read by the worker. Being volatile, the
        /// worker sees a Stop without taking a lock.
        /// </summary>
        private volatile bool m_stopped;

        public UploadProgressControl()
        {
            m_fileListView.View = View.Details;
            m_fileListView.Columns.Add(GeneralUtils.ResourceUtil.GetString("IDS_REPORT_UPLOAD_COLUMN_TITLE_FILE_NAME"), 200);
            m_fileListView.Columns.Add(GeneralUtils.ResourceUtil.GetString("IDS_REPORT_UPLOAD_COLUMN_TITLE_VAULT_PATH"), 250);
            m_fileListView.Columns.Add(GeneralUtils.ResourceUtil.GetString("IDS_REPORT_UPLOAD_COLUMN_TITLE_UPLOAD_STATUS"), 150);
            m_fileListView.Dock = DockStyle.Fill;
            m_progressBar.Dock = DockStyle.Bottom;
            m_toolbar.Dock = DockStyle.Top;
            Controls.Add(m_fileListView);
            Controls.Add(m_progressBar);
            Controls.Add(m_toolbar);
            m_toolbar.StopButtonClick += (s, e) => Stop();
            m_toolbar.StartButtonClick += (s, e) => UploadFilesToVault();
            m_toolbar.ViewReportButtonClick += (s, e) => ViewReport();
            // This thread is never started, so IsAlive is false and the first Start goes ahead,
            // and UploadThread is never null.
            m_uploadThread = new Thread(() => { });
        }

        /// <summary>The server jobs queued to make viewing files, by source file.</summary>
        public static Dictionary<string, JobSubmitResult> DwfPublishJobMap
        {
            get { return s_dwfPublishJobMap; }
        }

        public UploadForm UploadForm { get; set; }

        public Thread UploadThread
        {
            get { return m_uploadThread; }
        }

        public bool IsCreatingDWF { get; private set; }

        /// <summary>The files uploaded so far.</summary>
        public List<string> AllUploadedFilePaths
        {
            get { return m_allUploadedFilePaths; }
        }

        /// <summary>The report of the last upload; null until it is written.</summary>
        public string ReportFilePath { get; private set; }

        public ListView FileListView
        {
            get { return m_fileListView; }
        }

        /// <summary>Starts uploading the chosen files on the worker thread.</summary>
        public void UploadFilesToVault()
        {
            // A Start while a run is still alive is ignored.
            if (m_uploadThread.IsAlive)
                return;
            DataSubSettingControl subSetting = WizardController.Instance.GetWizardControl(WizardStepType.DataSubSetting) as DataSubSettingControl;
            // The roots are copied into a new list before the worker starts, so later changes to
            // the subset step's list don't reach the run. With no subset step the run has no roots
            // and uploads nothing.
            List<SourceFile> roots = subSetting == null ? new List<SourceFile>() : new List<SourceFile>(subSetting.FilterRootFiles);
            // The flag is reset here, so a run that follows a stopped one starts unstopped.
            m_stopped = false;
            m_toolbar.StartButtonEnabled = false;
            m_toolbar.StopButtonEnabled = true;
            if (UploadForm != null)
                UploadForm.EnabledCancel = false;
            m_uploadThread = new Thread(() => Upload(roots));
            // The apartment state can only be set before Start.
            m_uploadThread.SetApartmentState(ApartmentState.STA);
            m_uploadThread.Start();
        }

        public void Stop()
        {
            m_stopped = true;
        }

        private void Upload(List<SourceFile> roots)
        {
            UploadRequest request = new UploadRequest();
            request.UploadActivities.Add(new Activity(ActivityType.UploadStarted, DateTime.Now));
            m_importUtil = new ImportUtil();
            m_importUtil.OnComponentResponded += ImportUtil_OnComponentResponded;
            // Every root is added to the queue before any import starts, so the total used by the
            // progress bar is known from the first event.
            foreach (SourceFile root in roots)
                m_importUtil.AppendUqniqueFilesForUpload(root);
            m_importUtil.m_filesToUploadCount = m_importUtil.m_uniqueFilesForUpload.Count;
            try
            {
                foreach (SourceFile root in roots)
                {
                    // Stop is checked only between roots, so a root already inside ImportTopFile
                    // runs to its end.
                    if (m_stopped)
                        break;
                    m_importUtil.ImportTopFile(root);
                }
                // The circular-reference passes run only after every root is imported, and a
                // stopped run skips them.
                if (!m_stopped)
                {
                    m_importUtil.StoreFilesWithCircularRefs();
                    m_importUtil.UpdateChildrenForFilesWithCircularRefs();
                }
            }
            catch (Exception ex)
            {
                // A failure ends the imports but not the run. The activity, store and report below
                // are still written, and the end is recorded as completed unless Stop was pressed.
                BApplication.Instance.LogFile.Log("Upload", ex);
            }
            request.UploadActivities.Add(new Activity(m_stopped ? ActivityType.UploadStopped : ActivityType.UploadCompleted, DateTime.Now));
            // Added under the list's own lock, because this runs on the worker thread while the
            // list is exposed through AllUploadedFilePaths.
            lock (m_allUploadedFilePaths)
                m_allUploadedFilePaths.AddRange(m_importUtil.AllUploadedFilePaths);
            UploadRequestStore store = new UploadRequestStore();
            // The run's single store holds only files the data center knows and whose path was
            // queued. A queued path with no matching data-center file is left out.
            foreach (SourceFile file in BApplication.Instance.DataCenter.AllFiles)
            {
                if (m_importUtil.m_uniqueFilesForUpload.Contains(file.FullPath))
                    store.AddFileToStore(file.FullPath, file);
            }
            request.UploadRequestStore.Add(store);
            try
            {
                // ReportFilePath changes only when CreateUploadReport returns true. A failed or
                // throwing report leaves it as it was.
                ReportUtil report = new ReportUtil(Model.Settings.Instance.UploadReportFolder);
                if (report.CreateUploadReport(request, BApplication.Instance.IsCreateDWFAttachmentEnabled, BApplication.Instance.IsUsingJobServerPublishDwf,
                        m_dwfCreatingStatus, s_dwfPublishJobMap))
                    ReportFilePath = report.ReportFileFullName;
            }
            catch (Exception ex)
            {
                BApplication.Instance.LogFile.Log("Upload report", ex);
            }
            // Posted to the UI thread because the worker can't touch controls. View report is
            // enabled only when a report path is known.
            RunOnUiThread(() =>
            {
                m_toolbar.StopButtonEnabled = false;
                m_toolbar.ViewReportButtonEnabled = ReportFilePath != null;
                if (UploadForm != null)
                    UploadForm.EnabledCancel = true;
            });
        }

        /// <summary>
        /// Raised on the worker thread, so all of the handler's work is posted to the UI thread.
        /// </summary>
        private void ImportUtil_OnComponentResponded(object sender, UploadFileInfo info)
        {
            RunOnUiThread(() =>
            {
                ListViewItem item = null;
                // Rows are matched by full path through a scan of every row, so a file reported
                // more than once keeps one row.
                foreach (ListViewItem existing in m_fileListView.Items)
                {
                    if (existing.Tag as string == info.FullPath)
                        item = existing;
                }
                if (item == null)
                {
                    item = new ListViewItem(new[] { info.FileName, info.UploadLocation, string.Empty }) { Tag = info.FullPath };
                    m_fileListView.Items.Add(item);
                }
                // A null location shows as empty text.
                item.SubItems[1].Text = info.UploadLocation ?? string.Empty;
                item.SubItems[2].Text = UploadRequest.UploadResultToString(info.Result);
                // Progress is the share of files handled, capped at 100. The total is at least 1,
                // so an empty queue can't divide by zero. Example: 3 of 8 files gives 300 / 8 =
                // 37.
                int total = Math.Max(1, m_importUtil.m_filesToUploadCount);
                m_progressBar.Value = Math.Min(100, m_importUtil.m_uploadingFileNumber * 100 / total);
            });
        }

        private void RunOnUiThread(MethodInvoker action)
        {
            // Off the UI thread, the action is queued with BeginInvoke only once the handle
            // exists; without a handle it is dropped. On the UI thread it runs at once.
            if (InvokeRequired && IsHandleCreated)
                BeginInvoke(action);
            else if (!InvokeRequired)
                action();
        }

        private void ViewReport()
        {
            if (ReportFilePath == null)
                return;
            try
            {
                // Process.Start with a file path opens the report in the program associated with
                // its type. A failure is logged, not shown to the user.
                System.Diagnostics.Process.Start(ReportFilePath);
            }
            catch (Exception ex)
            {
                BApplication.Instance.LogFile.Log("View report", ex);
            }
        }
    }
}
