/*
 * Scans the files chosen on the scan-report page with the registered load engines on a separate
 * STA thread. It reports progress, pauses when the file count reaches a configured threshold, and
 * records the start and finish times. OnExecute first drops Inventor and DWG files when the
 * Inventor engine check fails, then starts the thread. StartScan hooks the progress handler in
 * PreScan, runs the engines, and in its finally block unhooks the handler and signals completion.
 * Cancelling reaches the engines through their cancel signal and the inherited cancelled flag;
 * pausing goes through the shared pause event.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using BulkUpload.BApp;
using BulkUpload.Logger;
using BulkUpload.Model;

namespace BulkUpload
{
    public class ScanFilesCommand : Command
    {
        /// <summary>
        /// Start and completion timestamps, cleared at the start of each scan and exposed through
        /// TimeActivities.
        /// </summary>
        private readonly List<Activity> m_timeActivities = new List<Activity>();

        private DataScanReportFixControl m_dataScanReportFixControl;
        private Thread m_scanningThread;
        private List<SourceFile> m_selectedFiles;
        private bool m_thresholdWarned;

        public override void OnExecute(CommandContext context)
        {
            // Resets the page's memory-check flag before each run.
            DataScanReportFixControl.IsMemoryChecked = false;

            m_dataScanReportFixControl = context.ActiveWizardControl as DataScanReportFixControl;
            if (m_dataScanReportFixControl != null)
            {
                m_selectedFiles = m_dataScanReportFixControl.FilesToScan;
                // With nothing to scan, completion is raised at once as not cancelled, and no
                // thread is started.
                if (m_selectedFiles.Count == 0)
                {
                    CommandComplete(null, false, null);
                    return;
                }

                PreCheckInventorInstalled();

                m_scanningThread = new Thread(StartScan);
                m_scanningThread.SetApartmentState(ApartmentState.STA);
                m_scanningThread.Start();
            }
        }

        private void PreCheckInventorInstalled()
        {
            // Only when the Inventor engine check fails are part, assembly, drawing, presentation
            // and DWG files removed from the selection.
            if (true != BApplication.Instance.PreCheckInventorEngine())
            {
                DialogResult result = DialogResult.None;
                for (int i = 0; i < m_selectedFiles.Count; i++)
                {
                    SourceFile file = m_selectedFiles[i];
                    if ((SourceFile.DocumentType.EnumTypeInventorPart == file.Type) ||
                        (SourceFile.DocumentType.EnumTypeInventorAssembly == file.Type) ||
                        (SourceFile.DocumentType.EnumTypeInventorDrawing == file.Type) ||
                        (SourceFile.DocumentType.EnumTypeInventorPresentation == file.Type) ||
                        (SourceFile.DocumentType.EnumTypeEverestDwg == file.Type)) // IDW and DWGs
                    {
                        // The user is asked only once, and that first answer applies to every
                        // later matching file.
                        if (result == DialogResult.None)
                        {
                            result = BApplication.Instance.DataCenter.ProgressCallback.OnInvFilesFoundByScanWithNoInvInstalled();
                        }

                        // Cancel aborts progress with an exception for each matching file; any
                        // other answer goes on without them.
                        if (DialogResult.Cancel == result)
                        {
                            var e = new BUUException(BUUExceptionCode.InvFilesFoundByScanWithNoInvInstalled);
                            BApplication.Instance.DataCenter.ProgressCallback.OnAbortProgressForException(e);
                        }

                        m_selectedFiles.Remove(file);
                        // Stepping the index back after Remove makes the next pass look at the
                        // element that shifted into this slot. For example, removing index 2 of
                        // five moves the old index 3 down to 2, which i -= 1 followed by i++ then
                        // visits.
                        i -= 1;

                        BApplication.Instance.DataCenter.ProgressCallback.OnRemoveScanMissingFile(file, true);
                    }
                }
            }
        }

        private void StartScan()
        {
            try
            {
                try
                {
                    PreScan();

                    BApplication.Instance.LogFile.Log("Start step scan files", LogLevel.Level2);
                    BApplication.Instance.LogFile.LogProcessMemory();

                    m_timeActivities.Clear();
                    m_timeActivities.Add(new Activity(ActivityType.ScanStarted, DateTime.Now));

                    if (!m_cancelled)
                    {
                        LoadEngines.Instance.Scan(m_selectedFiles);

                        BApplication.Instance.LogFile.Log("Finish step scan files", LogLevel.Level2);
                        BApplication.Instance.LogFile.LogProcessMemory();
                    }
                    else
                    {
                        BApplication.Instance.LogFile.Log("Cancel step scan files", LogLevel.Level2);
                    }

                    m_timeActivities.Add(new Activity(ActivityType.ScanCompleted, DateTime.Now));
                }
                catch (Exception)
                {
                    // Any exception marks the run as cancelled, so the finally block reports
                    // cancellation. Only a BUUException is caught outside and sent to the abort
                    // callback; any other exception keeps propagating on the scanning thread.
                    m_cancelled = true;
                    throw;
                }
                finally
                {
                    // This pairs with the subscription in PreScan, so repeated runs do not stack
                    // handlers.
                    LoadEngines.Instance.ProgressChanged -= MonitorFileCount;

                    CommandComplete(null, m_cancelled, null);
                }
            }
            catch (BUUException e)
            {
                BApplication.Instance.DataCenter.ProgressCallback.OnAbortProgressForException(e);
            }
        }

        private void PreScan()
        {
            m_thresholdWarned = false;
            m_cancelled = false;

            // The engines share the command's pause event, and each run starts with a cleared
            // cancel signal.
            LoadEngines.Instance.PauseLock = m_pauseEvent;
            LoadEngines.Instance.CancelSignal = false;
            LoadEngines.Instance.ProgressChanged += MonitorFileCount;

            //Start to count the file number
            var eventArgs = new LoadEnginesProgressChangedEventArgs(null, 0, null);
            // A first call with no file reports the starting count. It can pause before any engine
            // runs if the threshold is already met.
            MonitorFileCount(this, eventArgs);
        }

        private void MonitorFileCount(object sender, LoadEnginesProgressChangedEventArgs e)
        {
            // The project file is left out of the count. For example, 101 files plus a project
            // file give 100.
            int allFileCount = BApplication.Instance.DataCenter.AllFiles.Count;
            if (BApplication.Instance.DataCenter.ProjectFile != null)
            {
                allFileCount -= 1;
            }

            ReportProgress(e.File, 0, allFileCount);

            if (false == m_thresholdWarned)
            {
                // While the flag stays false, every progress event at or above the threshold
                // pauses. This engine callback then blocks on the pause event until it is set
                // again.
                if (Settings.Instance.WarnUserIfThresholdHit &&
                    allFileCount >= Settings.Instance.ScanWarningThreshold)
                {
                    Pause();
                    m_pauseEvent.WaitOne();
                }
            }
        }

        public override void CancelAsync()
        {
            // The engines' own cancel signal is raised before the base cancel, so the running
            // engines see the request too.
            LoadEngines.Instance.CancelSignal = true;
            base.CancelAsync();
        }

        public bool IsRunning
        {
            // Reading this needs OnExecute to have started a scan thread first.
            get { return m_scanningThread.IsAlive; }
        }

        public List<Activity> TimeActivities
        {
            get { return m_timeActivities; }
        }

        // ThresholdWarned will be warned only once if processed files count hits threshold  when pause enabled (display alert window).
        public override bool ThresholdWarned
        {
            // Setting this to true stops further threshold pauses in the current run. PreScan
            // resets it to false for each new run.
            set { m_thresholdWarned = value; }
            get { return m_thresholdWarned; }
        }
    }
}
