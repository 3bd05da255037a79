/*
 * Shows every page of the print jobs the batch plot queue has received in a grid grouped by job,
 * and lets the user run, pause or stop the queue. Queue events may arrive off the UI thread, so
 * handlers pass work over with Invoke or BeginInvoke. Each job is stored in m_hashPrintJobs under
 * its hash code, and each page in m_hashPages under that hash XOR the page's PrintOrder. Populate
 * then rebinds or refreshes the grid. Page status changes set start and end times, pause and
 * cancel flags, and the processed-page counter that feeds the status bar and progress bar. A
 * one-second timer refreshes the view while the queue runs, and an 800 ms timer makes the border
 * around paused rows blink.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading;
using Connectivity.Common;
using Connectivity.Common.BatchPlot;
using Connectivity.Explorer.Framework;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault;
using Autodesk.DataManagement.Client.Framework.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace Connectivity.Explorer.BatchPlot
{
   public partial class PlotMonitorDialog : ExplorerDialog
   {
      /// <summary>
      /// Job identifier to avoid same names
      /// </summary>
      class JobIdentifier : IComparable
      {
         /// <summary>
         /// Holds the job's hash code as passed in by PrintQueue_PrintJobStatusChanged;
         /// OnCustomDrawGroupRow and OnCustomColumnSort use it as the key into m_hashPrintJobs.
         /// </summary>
         int m_jobId = -1;
         string m_jobName = string.Empty;
         
         public JobIdentifier(string jobName, int jobId)
         {
            m_jobName = jobName;
            m_jobId = jobId;
         }

         public string JobName
         {
            get { return m_jobName; }
         }

         public int JobId
         {
            get { return m_jobId; }
         }

         /// <summary>
         /// The grid shows the group value as text, so group rows display the plain job name.
         /// </summary>
         public override string ToString()
         {
            return this.m_jobName;
         }

         #region IComparable Members
         /// <summary>
         /// Compares by job name only, so two jobs with the same name compare equal here. They
         /// still get separate groups because OnCustomColumnGroup compares job ids, and
         /// OnCustomColumnSort replaces this ordering with submit time. A null value or one of
         /// another type returns -1, which places this instance first.
         /// </summary>
         public int CompareTo(object obj)
         {
            JobIdentifier id = obj as JobIdentifier;
            if (id == null)
               return -1;
            return m_jobName.CompareTo(id.JobName);
         }
         #endregion
      }

      /// <summary>
      /// The row object bound to the grid. Most properties read straight through to the wrapped
      /// Page. It adds the job identity, processing timestamps, and Canceled and Paused flags that
      /// only this dialog sets. Init binds the columns by these property names as strings, so
      /// renaming a property silently empties its column.
      /// </summary>
      class MonitorPage
      {
         JobIdentifier m_jobName;
         Page m_innerPage;
         bool m_canceled;
         bool m_paused;

         /// <summary>
         /// The owning job's hash code. OnCustomColumnGroup compares it to decide group membership.
         /// </summary>
         int m_jobId = -1;
         /// <summary>
         /// DateTime.MinValue means no start or end has been recorded yet; ElapsedTime checks for
         /// it before measuring a running page.
         /// </summary>
         DateTime m_processStart = DateTime.MinValue;
         DateTime m_processEnd = DateTime.MinValue;

         public MonitorPage(int jobId, JobIdentifier jobName, Page page)
         {
            this.m_jobId = jobId;
            this.m_jobName = jobName;
            this.m_innerPage = page;
         }

         public string FileName
         {
            get { return m_innerPage.FileName; }
         }

         public string Sheet
         {
            get { return m_innerPage.Sheet; }
         }

         public int Copies
         {
            get { return m_innerPage.Copies; }
         }

         public string Device
         {
            get { return m_innerPage.Device; }
         }

         public string StatusString
         {
            get
            {
               return LocalizedDescriptionAttribute.GetDescription(m_innerPage.Status);
            }
         }

         public string FileType
         {
            get { return m_innerPage.FileType; }
         }

         public JobIdentifier JobName
         {
            get { return m_jobName; }
         }

         public Page.PageStatus Status
         {
            get { return m_innerPage.Status; }
         }

         public string Detail
         {
            get { return m_innerPage.Detail; }
         }

         /// <summary>
         /// A running page measures from its recorded start to now, or gives zero if no start was
         /// recorded. A processed or failed page gives end minus start, rounded up to at least one
         /// second. Any other status gives zero. Example: start 10:00:00.2 and end 10:00:00.7 give
         /// 0.5 s, which is shown as 00:00:01.
         /// </summary>
         public TimeSpan ElapsedTime
         {
            get
            {
               TimeSpan elaspedTime = TimeSpan.Zero;

               if (Processing)
               {
                  if (ProcessStart != DateTime.MinValue)
                     elaspedTime = DateTime.Now - ProcessStart;
               }
               else if (Processed)
               {
                  elaspedTime = ProcessEnd - ProcessStart;
                  // The one-second floor keeps a fast finished page from showing 00:00:00, which
                  // would look the same as a page that never ran.
                  if (elaspedTime.TotalSeconds < 1)
                     elaspedTime = new TimeSpan(0, 0, 1);
               }

               return elaspedTime;
            }
         }

         public string ElapsedTimeString
         {
            get
            {
               // TimeSpan.ToString gives hh:mm:ss followed by a fraction when there is one, so the
               // first 8 characters keep hh:mm:ss. Example: 00:01:05.1234567 becomes 00:01:05, and
               // a running page shows 00:01:05....
               string elapsedTimeString = ElapsedTime.ToString().Substring(0, 8);
               if (Processing)
                  elapsedTimeString += "...";

               return elapsedTimeString;
            }
         }

         /// <summary>
         /// Same value as the constructor's jobId. OnCustomColumnGroup reads it to group rows by
         /// job rather than by name.
         /// </summary>
         public int JobID
         {
            get { return m_jobId; }
         }

         public DateTime ProcessStart
         {
            get
            {
               // Reads of the start and end times lock on the page object itself.
               lock (this)
               {
                  return m_processStart;
               }
            }
            set { m_processStart = value; }
         }

         public DateTime ProcessEnd
         {
            get
            {
               lock (this)
               {
                  return m_processEnd;
               }
            }
            set { m_processEnd = value; }
         }

         public bool Processing
         {
            get
            {
               return Status == Page.PageStatus.Processing;
            }
         }

         /// <summary>
         /// Failed counts as finished, so failed pages also get a fixed elapsed time and end-time
         /// handling.
         /// </summary>
         public bool Processed
         {
            get
            {
               return Status == Page.PageStatus.Processed || Status == Page.PageStatus.Failed;
            }
         }

         public bool Canceled
         {
            get { return m_canceled; }
            set { m_canceled = value; }
         }

         public bool Paused
         {
            get { return m_paused; }
            set { m_paused = value; }
         }

         /// <summary>
         /// Gives the key this page is stored under in m_hashPages. PrintQueue_PageStatusChanged
         /// rebuilds the same XOR from the event's job and page to find the row, so both formulas
         /// must stay identical. Example: job hash 0x10 and PrintOrder 3 give key 0x13.
         /// </summary>
         public override int GetHashCode()
         {
            return m_jobId ^ (int)m_innerPage.PrintOrder;
         }
      }

      /// <summary>
      /// Holds only the sheet icon at index 0; PopulateImages refers to that index when it adds
      /// sheet items.
      /// </summary>
      ImageList m_images;
      /// <summary>
      /// Flipped by the flash timer. OnCustomDrawCell draws the border around paused rows only
      /// while this is true, which makes them blink.
      /// </summary>
      bool m_flashSwitch = false;
      /// <summary>
      /// Runs only while the queue is paused (started in PrintQueue_Paused, stopped in
      /// PrintQueue_Resumed).
      /// </summary>
      System.Windows.Forms.Timer m_flashTimer;
      /// <summary>
      /// Drives OnDataUpdate while the queue runs. It is started on Started and Resumed, and
      /// stopped on Paused and Stopped.
      /// </summary>
      System.Windows.Forms.Timer m_dataUpdateTimer;

      /// <summary>
      /// A modal "one moment" dialog shown while a pause or stop is in progress. Handlers close it
      /// by setting its DialogResult.
      /// </summary>
      NotificationMiniDialog m_miniDialog = new NotificationMiniDialog();
      /// <summary>
      /// Maps a job's hash code to the job. It is filled only for NotStarted notifications and is
      /// read when group rows are drawn and sorted.
      /// </summary>
      Dictionary<int, PrintJob> m_hashPrintJobs = new Dictionary<int, PrintJob>();
      /// <summary>
      /// Maps MonitorPage.GetHashCode to the row object. Its count is the total page count used in
      /// the status text and progress.
      /// </summary>
      Dictionary<int, MonitorPage> m_hashPages = new Dictionary<int, MonitorPage>();

      /// <summary>
      /// Starts at 1 so the status bar shows the page now in progress, and UpdateProgressBar
      /// subtracts the 1 back. It is raised for each processed, failed or cancelled page. Example:
      /// 4 pages with two finished give 3, shown as page 3 of 4, and progress (3-1)/4 = 50%.
      /// </summary>
      int m_processedPageCount = 1; // Count for those pages being processed or have been processed

      public PlotMonitorDialog()
      {
         // Must run before Init, which sets field names, glyphs and editors on the controls
         // created here.
         InitializeComponent();

         Init();
      }

      Connectivity.Explorer.Framework.PrintManager PrintManager
      {
         // A shared printing singleton. OnPrint and OnPageSetup point its Link at this grid before
         // each use, because other views may have left a different component there.
         get { return Connectivity.Explorer.Framework.PrintManager.Instance; }
      }

      #region Menu command handlers
      private void OnClose(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
      {
         Close();
      }

      /// <summary>
      /// If the queue is working and paused, it resumes. If the queue is idle and has queued jobs,
      /// it starts them. A running, unpaused queue and an idle, empty one are left as they are.
      /// </summary>
      private void OnRun(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
      {
         if (BatchPlotApp.Instance.PrintQueue.Working)
         {
            if (BatchPlotApp.Instance.PrintQueue.QueuePaused)
               BatchPlotApp.Instance.PrintQueue.Resume();
         }
         else if (BatchPlotApp.Instance.PrintQueue.QueueingJobs.Count > 0)
            BatchPlotApp.Instance.PrintQueue.Execute();
      }

      /// <summary>
      /// With more jobs waiting, a prompt lets the user stop all jobs or only the active one;
      /// Cancel receives true when StopAllJobs is not chosen. With only the active job's pages
      /// left, a yes/no confirmation comes first. An idle queue is ignored.
      /// </summary>
      private void OnStop(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
      {
         if (BatchPlotApp.Instance.PrintQueue.Working)
         {
            if (BatchPlotApp.Instance.PrintQueue.QueueingJobs.Count > 0)
            {
               using (StopPlotJobsPromptForm dlg = new StopPlotJobsPromptForm())
               {
                  if (dlg.ShowDialog() == DialogResult.OK)
                     BatchPlotApp.Instance.PrintQueue.Cancel(!dlg.StopAllJobs);
               }
            }
            else if (BatchPlotApp.Instance.PrintQueue.ActiveJobPagesLeft > 0)
            {
               if ( Autodesk.DataManagement.Client.Framework.Forms.Library.ShowMessage(Properties.Resources.StopCmdConfirmString, 
                                               BatchPlotApp.Instance.DialogTitleText, 
                                               Autodesk.DataManagement.Client.Framework.Forms.Currency.ButtonConfiguration.YesNo) == DialogResult.Yes)
                  BatchPlotApp.Instance.PrintQueue.Cancel();
            }
         }
      }

      private void OnPause(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
      {
         // Pausing is asked only of a working queue that is not already paused. The Pausing and
         // Paused events then drive the UI.
         if (BatchPlotApp.Instance.PrintQueue.Working && !BatchPlotApp.Instance.PrintQueue.QueuePaused)
            BatchPlotApp.Instance.PrintQueue.Pause();
      }

      void OnPrint(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
      {
         // Builds the print document from the grid, then prints it with the print dialog and the
         // status dialog shown.
         PrintManager.Link.Component = m_plotMonitorGridControl;
         PrintManager.Link.CreateDocument(PrintManager.PrintingSystem);
         PrintManager.PrintingSystem.ShowDialog = true;
         PrintManager.PrintingSystem.ShowPrintStatusDialog = true;
         PrintManager.PrintingSystem.Print();
      }

      void OnExport(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
      {
         // The extension of the chosen file name picks the export format in Export.
         SaveFileDialog saveDlg = new SaveFileDialog();
         saveDlg.Filter = Properties.Resources.GridsExportDialogFilter;
         saveDlg.FilterIndex = 0;
            
         if (saveDlg.ShowDialog() == DialogResult.OK)
            Export(saveDlg.FileName);
      }

      void OnPrintPriview(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
      {
         Connectivity.Explorer.Framework.PrintManager.Instance.PrintPreview(m_plotMonitorGridControl);
      }

      void OnSelectAll(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
      {
         m_plotMonitorGridView.SelectAll();
      }

      void OnCopy(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
      {
         // Nothing is copied when no rows are selected.
         if (this.m_plotMonitorGridView.SelectedRowsCount == 0)
            return;

         m_plotMonitorGridView.CopyToClipboard();
      }

      void OnPageSetup(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
      {
         // The document must be built from this grid before page setup, so the settings apply to
         // its output.
         PrintManager.Link.Component = m_plotMonitorGridControl;
         PrintManager.Link.CreateDocument(PrintManager.PrintingSystem);
         PrintManager.PrintingSystem.PageSetup();
      }

      void OnPSHelpItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
      {
         // Opens the application-wide help, while OnPlotHelp opens this dialog's own help through
         // ShowHelp.
         new HelpCommand(ExplorerApp.Application.HelpProductName, string.Empty).Execute();
      }

      void OnAbout(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
      {
         BatchPlotApp.Instance.ShowHelpAboutDialog();
      }

      void OnPlotHelp(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
      {
         ShowHelp();
      }
      #endregion Menu command handlers

      #region Grid event handlers
      void OnCustomDrawGroupRow(object sender, RowObjectCustomDrawEventArgs e)
      {
         // A group row's value is the JobIdentifier from the JobName column, and its JobId finds
         // the PrintJob whose status sets the title.
         GridGroupRowInfo info = e.Info as GridGroupRowInfo;
         PrintJob dataJob = m_hashPrintJobs[(info.EditValue as JobIdentifier).JobId];

         // unset font style first
         info.Appearance.Font = Connectivity.Common.FontUtils.CreateDerivativeFont(info.Appearance.Font, FontStyle.Regular);
         // The font is reset to regular first so a row drawn bold while its job was processing
         // does not stay bold. A processing job gets a bold title with the processing text, a
         // complete job gets the finished text, and any other job gets the name with an empty
         // status.
         if (dataJob.Status == PrintJob.JobStatus.Processing)
         {
            info.Appearance.Font = Connectivity.Common.FontUtils.CreateDerivativeFont(info.Appearance.Font, FontStyle.Bold);
            info.GroupText = String.Format(Connectivity.Explorer.BatchPlot.Properties.Resources.MonitorPrintJobGroupTitle, 
                                            dataJob.Name, 
                                            Connectivity.Explorer.BatchPlot.Properties.Resources.JobStatusProcessing);
         }
         else if (dataJob.Status == PrintJob.JobStatus.Complete)
            info.GroupText = string.Format(Connectivity.Explorer.BatchPlot.Properties.Resources.MonitorPrintJobGroupTitle, 
                                            dataJob.Name, 
                                            Connectivity.Explorer.BatchPlot.Properties.Resources.JobStatusFinished);
         else
            info.GroupText = string.Format(Connectivity.Explorer.BatchPlot.Properties.Resources.MonitorPrintJobGroupTitle, dataJob.Name, String.Empty);
       }

      void OnCustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
      {
         // A row that is processing always gets the border. A paused row gets it only on flash-on
         // ticks, which makes it blink. Other rows are left to default painting.
         MonitorPage page = m_plotMonitorGridView.GetRow(e.RowHandle) as MonitorPage;
         if (page.Processing || (page.Paused && m_flashSwitch))
         {
            DrawCellBorder(e);
         }
         else
            e.Handled = false;
      }

      void OnRowCellStyle(object sender, RowCellStyleEventArgs e)
      {
         // A cancelled page is struck through in every column except Detail, so its explanation
         // stays readable. A failed page is drawn in red.
         MonitorPage page = m_plotMonitorGridView.GetRow(e.RowHandle) as MonitorPage;
         if (page.Canceled && e.Column.FieldName != "Detail")
         {
            e.Appearance.Font = Connectivity.Common.FontUtils.CreateDerivativeFont(e.Appearance.Font, FontStyle.Strikeout);
         }

         if (page.Status == Page.PageStatus.Failed)
         {
            e.Appearance.ForeColor = System.Drawing.Color.Red;
         }
      }
      #endregion Grid event handlers

      #region PrintQueue event handlers
      void OnDataUpdate(object sender, EventArgs e)
      {
         // Refreshes the rows in place, then the status text and progress. While the queue is
         // stopping, updates are held back, and PrintQueue_Stopped does a final refresh.
         if (!BatchPlotApp.Instance.PrintQueue.QueueStopping)
         {
            Populate(false);
            UpdateStatusBar();
            UpdateProgressBar();
         }
      }

      void OnFlashSwitch(object sender, EventArgs e)
      {
         // Toggling the switch and invalidating the rows makes OnCustomDrawCell redraw paused rows
         // with the border on and off.
         m_flashSwitch = !m_flashSwitch;
         m_plotMonitorGridView.InvalidateRows();
      }

      /// <summary>
      /// The designer sorts the JobName column ascending in custom mode, so this comparison puts
      /// groups in submit-time order: a job submitted earlier is listed first, whatever its name.
      /// </summary>
      void OnCustomColumnSort(object sender, CustomColumnSortEventArgs e)
      {
         // sort group by it's created date rather than by job name
         if (e.Column.FieldName == "JobName")
         {
            PrintJob job1 = m_hashPrintJobs[((JobIdentifier)e.Value1).JobId];
            PrintJob job2 = m_hashPrintJobs[((JobIdentifier)e.Value2).JobId];

            e.Result = job1.SubmitTime.CompareTo(job2.SubmitTime);
            e.Handled = true;
         }
      }

      void OnCustomColumnGroup(object sender, CustomColumnSortEventArgs e)
      {
         if (e.Column.FieldName == "JobName")
         {
            // The indices refer to the List<MonitorPage> set as DataSource by Populate(true).
            // Comparing job ids keeps same-named jobs in separate groups.
            MonitorPage page1 = (m_plotMonitorGridControl.DataSource as List<MonitorPage>)[e.ListSourceRowIndex1];
            MonitorPage page2 = (m_plotMonitorGridControl.DataSource as List<MonitorPage>)[e.ListSourceRowIndex2];

            e.Result = page1.JobID.CompareTo(page2.JobID);
            e.Handled = true;
         }
      }

      private void PlotMonitorDialog_Load(object sender, EventArgs e)
      {
         // Sets the initial status text (job count and queue state) as soon as the form loads.
         UpdateStatusBar();
      }

      private void m_plotMonitorGridView_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
      {
         // Group rows get an expand/collapse menu. Other rows keep whatever menu the grid offers,
         // since the designer turns off the column, footer and group panel menus.
         ShowGroupRowContextMenu(e);
         e.Allow = true;
      }

      private void OnCreateCustomizationForm(object sender, DevExpress.XtraBars.CreateCustomizationFormEventArgs e)
      {
          DevExpress.XtraBars.BarManager manager = sender as DevExpress.XtraBars.BarManager;
          // Replaces the default toolbar customization form with the framework's own, passing the
          // active customization strings and the bar manager's look and feel.
          e.CustomizationForm = new Autodesk.DataManagement.Client.Framework.Forms.Internal.ToolBarCustomizationForm(DevExpress.XtraBars.Localization.BarLocalizer.Active.Customization.Clone(), manager.GetController().LookAndFeel.ActiveLookAndFeel);
      }

      /// <summary>
      /// The handler of new print job inserted successfully.
      /// </summary>
      void PrintQueue_PrintJobStatusChanged(object sender, PrintJobEventArgs e)
      {
         if (InvokeRequired)
         {
            // Runs the handler again on the UI thread and waits for it, so the dictionaries are
            // changed only on that thread.
            this.Invoke((MethodInvoker) delegate { PrintQueue_PrintJobStatusChanged(sender, e); });
            return;
         }

         switch (e.Job.Status)
         {
            case Connectivity.Common.BatchPlot.PrintJob.JobStatus.NotStarted:
               // Only a NotStarted notification adds rows. A job hash already present is skipped,
               // so repeated notifications for a job do not add duplicate rows. Processing and
               // Complete need no action because group drawing reads the live job status.
               if (!m_hashPrintJobs.ContainsKey(e.Job.GetHashCode()))
               {
                  m_hashPrintJobs.Add(e.Job.GetHashCode(), e.Job);
         
                  // add new job's all pages to the monitor.
                  foreach (Page page in e.Job.Pages)
                  {
                     // The job's hash code serves as both the row's job id and the group
                     // identifier's id, so grouping, sorting and group drawing all resolve to the
                     // same PrintJob.
                     MonitorPage monitorPage = new MonitorPage(e.Job.GetHashCode(), new JobIdentifier(e.Job.Name, e.Job.GetHashCode()), page);
                     // Dictionary.Add throws if two pages of the job give the same job-hash XOR
                     // PrintOrder key.
                     m_hashPages.Add(monitorPage.GetHashCode(), monitorPage);
                  }

                  // The editors for the sheet and file-type columns are prepared before the full
                  // rebind, so the new rows show their icons.
                  PopulateImages(e.Job.Pages);
                  Populate(true);
               }
               break;
            case Connectivity.Common.BatchPlot.PrintJob.JobStatus.Processing:
            case Connectivity.Common.BatchPlot.PrintJob.JobStatus.Complete:
               break;
         }
      }

      void PrintQueue_PageStatusChanged(object sender, PageEventArgs e)
      {
         if (InvokeRequired)
         {
            this.Invoke((MethodInvoker) delegate { PrintQueue_PageStatusChanged(sender, e); });
            return;
         }
         // Rebuilds the MonitorPage key from the event. Pages from jobs this dialog never recorded
         // are ignored.
         int pageHash = e.Job.GetHashCode() ^ (int)e.Page.PrintOrder;
         MonitorPage monitorPage = null;

         if (!m_hashPages.ContainsKey(pageHash))
            return;

         monitorPage = m_hashPages[pageHash];

         switch (e.Page.Status)
         {
            // A page can fall back to NotProcessed for several reasons, so the queue's flags
            // decide which one. While pausing, the page is marked paused. While stopping, it is
            // marked cancelled, unpaused and counted as finished. While running unpaused, any
            // pause mark is cleared.
            case Page.PageStatus.NotProcessed:
               // not able to get page status update from pause event
               if (BatchPlotApp.Instance.PrintQueue.QueuePausing)
                  monitorPage.Paused = true;
               //not able to get page status update from stop event
               else if (BatchPlotApp.Instance.PrintQueue.QueueStopping ||
                        BatchPlotApp.Instance.PrintQueue.QueueStoppingActiveJob)
               {
                  monitorPage.Canceled = true;
                  monitorPage.Paused = false;
                  m_processedPageCount++;
               }
               else if (BatchPlotApp.Instance.PrintQueue.Working && !BatchPlotApp.Instance.PrintQueue.QueuePaused)
                  monitorPage.Paused = false;
               break;

            case Page.PageStatus.Processing:
               // The start time is recorded only outside a pause, so a page reported as processing
               // while the queue pauses does not restart its clock.
               if (!BatchPlotApp.Instance.PrintQueue.QueuePausing && !BatchPlotApp.Instance.PrintQueue.QueuePaused)
               {
                  monitorPage.Paused = false;
                  monitorPage.ProcessStart = DateTime.Now;
               }
               break;

            case Page.PageStatus.Failed:
            case Page.PageStatus.Processed:
               // Failed and processed pages both get an end time and raise the finished count used
               // by the status bar and progress.
               monitorPage.ProcessEnd = DateTime.Now;
               m_processedPageCount++;
               break;
         }
         // Refreshes at once rather than waiting up to a second for the data timer.
         OnDataUpdate(this, null);
      }

      void PrintQueue_Stopping(object sender, EventArgs e)
      {
         // Shows the modal wait dialog, which PrintQueue_Stopped closes, and presses the stop
         // button down.
         ShowMiniDialog(String.Format(Connectivity.Explorer.BatchPlot.Properties.Resources.MiniDialogTitle, Connectivity.Explorer.BatchPlot.Properties.Resources.CommandStop));
         RefreshCmdEnableStatus();
      }

      void PrintQueue_Stopped(object sender, EventArgs e)
      {
         // BeginInvoke needs a window handle, so the event is dropped while the form has none.
         if (!IsHandleCreated)
            return;

         BeginInvoke((MethodInvoker) delegate { 
            // Closes the wait dialog first. The refresh after it is a final one, since updates
            // were held back while stopping. Then the data timer is stopped.
            m_miniDialog.DialogResult = DialogResult.OK;
            OnDataUpdate(this, null);
            m_dataUpdateTimer.Stop(); 
            m_plotMonitorGridView.Invalidate();
            RefreshCmdEnableStatus();
        });
      }

      void PrintQueue_Resumed(object sender, EventArgs e)
      {
         BeginInvoke((MethodInvoker) delegate {
            // Restarts the data timer only if the queue is still working. The flash is stopped and
            // the switch reset, so paused rows stop blinking in the off state.
            if (BatchPlotApp.Instance.PrintQueue.Working)
               m_dataUpdateTimer.Start();

            m_flashTimer.Stop();
            m_flashSwitch = false;
            RefreshCmdEnableStatus();
        });
      }

      void PrintQueue_Started(object sender, EventArgs e)
      {
         BeginInvoke((MethodInvoker) delegate {
            // Starts the data timer and presses the run button down.
            m_dataUpdateTimer.Start(); // timer to refresh monitor UI
            RefreshCmdEnableStatus();
        });
      }

      void PrintQueue_Paused(object sender, EventArgs e)
      {
         BeginInvoke((MethodInvoker) delegate {
            // Closes the wait dialog, shows the paused state once, and then hands refreshing over
            // to the flash timer.
            m_miniDialog.DialogResult = DialogResult.OK;
            OnDataUpdate(this, null);
            m_dataUpdateTimer.Stop(); // job status not change during paused 
            m_flashTimer.Start();
            RefreshCmdEnableStatus();
         });
      }

      void PrintQueue_Pausing(object sender, EventArgs e)
      {
         // Shows the modal wait dialog, which PrintQueue_Paused closes.
         ShowMiniDialog(String.Format(Connectivity.Explorer.BatchPlot.Properties.Resources.MiniDialogTitle, Connectivity.Explorer.BatchPlot.Properties.Resources.CommandPause));
         RefreshCmdEnableStatus();
      }

      void PrintQueue_StoppingActiveJob(object sender, EventArgs e)
      {
         // Stopping just the active job uses the same stop title. PrintQueue_ActiveJobStopped
         // closes the dialog.
         ShowMiniDialog(String.Format(Connectivity.Explorer.BatchPlot.Properties.Resources.MiniDialogTitle, Connectivity.Explorer.BatchPlot.Properties.Resources.CommandStop));
         RefreshCmdEnableStatus();
      }

      void PrintQueue_ActiveJobStopped(object sender, EventArgs e)
      {
         BeginInvoke((MethodInvoker)delegate {
            // Only closes the wait dialog. Rows are updated by the page status events.
            m_miniDialog.DialogResult = DialogResult.OK;
         });      
      }

      protected override void OnSystemColorsChanged(EventArgs e)
      {
         base.OnSystemColorsChanged(e);
         // Reapplies the system icon-title font, because a colour or theme change may change that
         // font.
         SetFormFont();
      }
      #endregion PrintQueue event handlers

      #region Helpers
      void Init()
      {
         // These names must match MonitorPage property names. JobName is the column the designer
         // groups and sorts by, and JobID is what OnCustomColumnGroup compares.
         m_fileIconGridColumn.FieldName = "FileType";
         m_fileNameGridColumn.FieldName = "FileName";
         m_sheetNameGridColumn.FieldName = "Sheet";
         m_copiesGridColumn.FieldName = "Copies";
         m_deviceGridColumn.FieldName = "Device";
         m_statusGridColumn.FieldName = "StatusString";
         m_detailsGridColumn.FieldName = "Detail";
         m_elapsedtimeGridColumn.FieldName = "ElapsedTimeString";
         m_jobnameGridColumn.FieldName = "JobName";
         m_jobIdGridColumn.FieldName = "JobID";

         m_miniDialog.MessageInfo = Connectivity.Explorer.BatchPlot.Properties.Resources.OneMomentPlease;

         // handle the print job events
         BatchPlotApp.Instance.PrintQueue.PageStatusChanged += new PageEventHandler(PrintQueue_PageStatusChanged);
         BatchPlotApp.Instance.PrintQueue.PrintJobStatusChanged += new PrintJobEventHandler(PrintQueue_PrintJobStatusChanged);
         BatchPlotApp.Instance.PrintQueue.Pausing += new EventHandler(PrintQueue_Pausing);
         BatchPlotApp.Instance.PrintQueue.Paused += new EventHandler(PrintQueue_Paused);
         BatchPlotApp.Instance.PrintQueue.Stopping += new EventHandler(PrintQueue_Stopping);
         BatchPlotApp.Instance.PrintQueue.Stopped += new EventHandler(PrintQueue_Stopped);
         BatchPlotApp.Instance.PrintQueue.Started += new EventHandler(PrintQueue_Started);
         BatchPlotApp.Instance.PrintQueue.Resumed += new EventHandler(PrintQueue_Resumed);
         BatchPlotApp.Instance.PrintQueue.ActiveJobStopping += new EventHandler(PrintQueue_StoppingActiveJob);
         BatchPlotApp.Instance.PrintQueue.ActiveJobStopped += new EventHandler(PrintQueue_ActiveJobStopped);

         m_flashTimer = new System.Windows.Forms.Timer();
         m_dataUpdateTimer = new System.Windows.Forms.Timer();
         m_flashTimer.Interval = 800;
         m_dataUpdateTimer.Interval = 1000;
         m_flashTimer.Tick += new EventHandler(OnFlashSwitch);
         m_dataUpdateTimer.Tick += new EventHandler(OnDataUpdate);

         // Set before any page exists; UpdateProgressBar replaces it with a percentage once pages
         // change state.
         m_plotProgressBar.EditValue = -1;

         // icons
         m_images = new ImageList();
         // This icon is at index 0, the index PopulateImages gives each sheet item.
         m_images.Images.Add(Properties.Resources.Sheet_16);
         m_sheetImageComboBox.SmallImages = m_images;

         //toobar buttons
         m_runCmdItem.Glyph = Properties.Resources.RunResume_16;
         m_stopCmdItem.Glyph = Properties.Resources.Stop_16;
         m_pauseCmdItem.Glyph = Properties.Resources.Pause_16;
         m_exportCmdItem.Glyph = FrameworkImages.GetImage(FrameworkImages.ImageIds16.Export);
         m_printCmdItem.Glyph = FrameworkImages.GetImage(FrameworkImages.ImageIds16.Print);
         m_printPreviewCmdItem.Glyph = FrameworkImages.GetImage(FrameworkImages.ImageIds16.PrintPreview);
         m_copyCmdItem.Glyph = FrameworkImages.GetImage(FrameworkImages.ImageIds16.Copy);
         m_plotHelpTopicsCmdItem.Glyph = FrameworkImages.GetImage(FrameworkImages.ImageIds16.Help);
         SetFormFont();

         // The help and about captions include the application title.
         m_psHelpTopicsCmdItem.Caption = String.Format(Connectivity.Explorer.BatchPlot.Properties.Resources.ApplicationHelpTopic, ExplorerApp.Application.TitleNoVersion);
         m_aboutPSCmdItem.Caption = String.Format(Connectivity.Explorer.BatchPlot.Properties.Resources.ApplicationAbout, ExplorerApp.Application.TitleNoVersion);
      }

      private void SetFormFont()
      {
         // The form and each appearance of the grid view get the system icon-title font, so grid
         // text matches the rest of the form.
         Font defaultFont = Connectivity.Common.SystemFonts.IconTitleFont;
         Font = defaultFont;

         // update grid style as well
         foreach ( DevExpress.Utils.AppearanceObject app in this.m_plotMonitorGridView.Appearance)
         {
           app.Font = defaultFont;
         }
      }

      void UpdateProgressBar()
      {
         BeginInvoke((MethodInvoker)delegate {
            // Subtracts the 1 that m_processedPageCount starts with, then scales to a percentage
            // and truncates. Example: 3 of 8 pages finished gives (4-1)/8*100 = 37.5, shown as 37.
            int progress = (int) (((double)(m_processedPageCount-1) / (double) m_hashPages.Count) * 100);
            m_plotProgressBar.EditValue = progress;
         });
      }

      /// <summary>
      /// Set queue status.
      /// </summary>
      void UpdateStatusBar()
      {
         // Working and paused gives the paused text. Working and running gives the current page
         // number out of the total. Otherwise the stopped text is used. The result is wrapped with
         // the total page count.
         string status = string.Empty;
         if (BatchPlotApp.Instance.PrintQueue.Working)
         {
            // display paused
            if (BatchPlotApp.Instance.PrintQueue.QueuePaused)
               status = Connectivity.Explorer.BatchPlot.Properties.Resources.PrintQueueStatusPaused;
            else
               status = String.Format(Connectivity.Explorer.BatchPlot.Properties.Resources.PrintQueueStatusProcessing, m_processedPageCount,
                                                         m_hashPages.Count);
         }
         else
            status = Connectivity.Explorer.BatchPlot.Properties.Resources.PrintQueueStatusStopped;

         string plotMonitorStatus = String.Format(Connectivity.Explorer.BatchPlot.Properties.Resources.PlotMonitorPrintQueueStatus, m_hashPages.Count, status);
         BeginInvoke((MethodInvoker) delegate {
            // The stopping state is checked again when the posted caption change runs, since the
            // queue may have started stopping in between.
            if (!BatchPlotApp.Instance.PrintQueue.QueueStopping)
               m_plotJobCountStatusItem.Caption = plotMonitorStatus;
         });
      }

      void InvalidateView()
      {
         // Posts a repaint of every row to the UI thread.
         BeginInvoke((MethodInvoker)delegate {
            m_plotMonitorGridView.InvalidateRows();
         });
      }

      /// <summary>
      /// Populate grid view data.
      /// IMPORTANT: it's not thread-safe. Should always being called from main thread by invoking.
      /// </summary>
      void Populate(bool refresh)
      {
         // BeginInvoke needs a window handle, so calls made before the handle exists do nothing.
         if (!IsHandleCreated)
            return;

         BeginInvoke((MethodInvoker)delegate
         { 
            // check if current group is expanded or not to reapplied later
            List<int> collapseGroupRows = new List<int>();
            // Group row handles are negative, starting at -1 and going down. The loop walks them
            // until one is invalid and records the collapsed ones. AutoExpandAllGroups would
            // otherwise reopen them after the update.
            int groupRowIndex = -1;

            while (true)
            {
               if (!m_plotMonitorGridView.IsValidRowHandle(groupRowIndex))
                  break;

               if (!m_plotMonitorGridView.GetRowExpanded(groupRowIndex))
                  collapseGroupRows.Add(groupRowIndex);
               groupRowIndex--;
            }

            if (refresh)
            {
               // Copy to the monitor page array
               MonitorPage[] pages = new MonitorPage[m_hashPages.Count];
               // New rows appear only after a full rebind. The grid then applies its own grouping
               // and sort to the new list.
               m_hashPages.Values.CopyTo(pages, 0);
      
               // Slow performance when inserting hash page to large data array so just update grid datasource when new print job been inserted.
               m_plotMonitorGridView.BeginDataUpdate();
               m_plotMonitorGridControl.DataSource = new List<MonitorPage>(pages);
               m_plotMonitorGridView.EndDataUpdate();
            }
            else
            {
                m_plotMonitorGridView.BeginDataUpdate();
                // Re-reads the existing row objects, which picks up status, time and flag changes
                // without rebinding.
                m_plotMonitorGridControl.RefreshDataSource();
                m_plotMonitorGridView.EndDataUpdate();
            }

            // collapse those group rows
            if (collapseGroupRows.Count > 0)
            {
               // Collapses the recorded handles again. This assumes they still refer to the same
               // groups after the update.
               foreach (int row in collapseGroupRows)
                  m_plotMonitorGridView.CollapseGroupRow(row);
            }
         }); // end delegate
      }

      void DrawCellBorder(RowCellCustomDrawEventArgs e)
      {
         bool paused = BatchPlotApp.Instance.PrintQueue.QueuePaused;
         // Red marks a paused queue and light green a running one, for both the bands and the
         // arrow.
         Brush brush = paused ? System.Drawing.Brushes.Red : System.Drawing.Brushes.LightGreen;
         
         // Top horizontal border
         e.Graphics.FillRectangle(brush, e.Bounds.Left - 4, e.Bounds.Top - 1, e.Bounds.Width + 5, 2);
         // Bottom horizontal border
         e.Graphics.FillRectangle(brush, e.Bounds.Left - 4, e.Bounds.Bottom - 1, e.Bounds.Width + 5, 2);

         // The first visible column also gets the row arrow and a left edge 18 px left of the
         // cell, which closes the frame on that side.
         if (e.Column.VisibleIndex == 0)
         {
            // Draw the arrow.
            System.Drawing.Rectangle rect = new System.Drawing.Rectangle(e.Bounds.Left - 17, e.Bounds.Bottom, e.Bounds.Left - 1, e.Bounds.Top - e.Bounds.Bottom - 3);
            if (!paused)
              e.Graphics.DrawImage(Properties.Resources.GreenRowArrow_16, rect); 
            else
              e.Graphics.DrawImage(Properties.Resources.RedRowArrow_16, rect); 

            // Top horizontal border
            e.Graphics.FillRectangle(brush, e.Bounds.Left - 18, e.Bounds.Top - 1, e.Bounds.Width + 2, 2);
            // Bottom horizontal border
            e.Graphics.FillRectangle(brush, e.Bounds.Left - 18, e.Bounds.Bottom - 1, e.Bounds.Width + 2, 2);
            // left vertical border
            e.Graphics.FillRectangle(brush, e.Bounds.Left - 18, e.Bounds.Top - 1, 2, e.Bounds.Height + 2);
         }
         // Only the last visible column draws the right edge, so the bands of all cells together
         // form one frame around the row.
         if (e.Column.VisibleIndex == m_plotMonitorGridView.VisibleColumns.Count - 1)
            // right vertical border
            e.Graphics.FillRectangle(brush, e.Bounds.Right - 1, e.Bounds.Top - 2, 2, e.Bounds.Height + 4);
      }

      /// <summary>
      /// Enable/disable toolbar buttons
      /// </summary>
      public void RefreshCmdEnableStatus()
      {
         if (InvokeRequired)
         {
            // Bar items must be changed on the UI thread, so the call is repeated there and waited
            // for.
            this.Invoke((MethodInvoker) delegate { 
               RefreshCmdEnableStatus();
            });
            return;
         }

         // The buttons are check-style, so Down mirrors the queue state. Run is down while working
         // unpaused, stop while stopping, and pause while the active job has pages left and the
         // queue is paused or pausing.
         m_runCmdItem.Down = BatchPlotApp.Instance.PrintQueue.Working && !BatchPlotApp.Instance.PrintQueue.QueuePaused;
         m_stopCmdItem.Down = BatchPlotApp.Instance.PrintQueue.QueueStopping;
         m_pauseCmdItem.Down = BatchPlotApp.Instance.PrintQueue.ActiveJobPagesLeft > 0 && (( BatchPlotApp.Instance.PrintQueue.Working && BatchPlotApp.Instance.PrintQueue.QueuePaused) ||
                                                                                              BatchPlotApp.Instance.PrintQueue.QueuePausing);
      }

      void Export(string filePath)
      {
         FileInfo fileInfo = new FileInfo(filePath);
         string extension = fileInfo.Extension;
         // The extension is matched case-sensitively, so for example .XLS, or any unknown
         // extension, falls through to plain-text export.
         switch (extension)
         {
            case ".xls":
               m_plotMonitorGridView.ExportToXls(filePath);
               break;
            case ".html":
               m_plotMonitorGridView.ExportToHtml(filePath);
               break;
            case ".xml":
               // The XML provider is disposed after the export.
               using (DevExpress.XtraExport.ExportXmlProvider XmlExportProvider1 = new DevExpress.XtraExport.ExportXmlProvider(filePath))
               {
                  m_plotMonitorGridView.CreateExportLink(XmlExportProvider1).ExportTo(true);
               }
               break;
            case ".txt":
            default:
               m_plotMonitorGridView.ExportToText(filePath);
               break;
         }
      }

      void PopulateImages(List<Page> pages)
      {
         // Set when the file-type column needs a new image editor.
         bool setImageTag = false; // if any file type not been set yet

         foreach (Page page in pages)
         {
            // populate sheet names
            if ( page.Sheet != DefaultPrintHandler.NO_NAME_SHEET)
               m_sheetImageComboBox.Items.Add(new ImageComboBoxItem(page.Sheet, page.Sheet, 0));

            // file type icons
            if(!UIUtil.FileTypeImageList.CheckTag(page.FileType) ||
               (m_fileIconGridColumn.ColumnEdit == null) || 
               (UIUtil.FileTypeImageList.Images.Count != m_fileIconGridColumn.ColumnEdit.LinkCount))
               setImageTag = true;
         }

         // update image tag
         if (setImageTag)
         {
            // The old editor is removed before the new one is added, so repeated rebuilds do not
            // pile up editors in the grid's repository.
            if (m_fileIconGridColumn.ColumnEdit != null && m_plotMonitorGridControl.RepositoryItems.Contains(m_fileIconGridColumn.ColumnEdit))
               m_plotMonitorGridControl.RepositoryItems.Remove(m_fileIconGridColumn.ColumnEdit);

            RepositoryItemImageComboBox imageEdit = UIUtil.FileTypeImageList.CreateRepositoryItem();
            m_plotMonitorGridControl.RepositoryItems.Add(imageEdit);
            m_fileIconGridColumn.ColumnEdit = imageEdit;
         }
      }

      void ShowMiniDialog(string title)
      {
         // Nothing is shown when the dialog is hidden, so a pause or stop started while the
         // monitor is closed does not open a modal dialog.
         if ( m_miniDialog == null || !this.Visible)
            return;

         BeginInvoke((MethodInvoker) delegate {
            m_miniDialog.MessageTitle = title;
            // Modal; the Paused, Stopped and ActiveJobStopped handlers end it once the queue
            // reaches that state.
            m_miniDialog.ShowDialog(this);
        });
      }

      /// <summary>
      /// Show group row section context menu
      /// </summary>
      /// <param name="e"></param>
      void ShowGroupRowContextMenu(PopupMenuShowingEventArgs e)
      {
         // Only group rows get the expand/collapse menu. For other rows the menu is left
         // unchanged.
         if (!m_plotMonitorGridView.IsGroupRow(e.HitInfo.RowHandle))
            return;

         e.Menu = new DevExpress.XtraGrid.Menu.GridViewMenu(m_plotMonitorGridView);
         e.Menu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem(Connectivity.Explorer.BatchPlot.Properties.Resources.ExpandAll, delegate { m_plotMonitorGridView.ExpandAllGroups(); }));
         e.Menu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem(Connectivity.Explorer.BatchPlot.Properties.Resources.CollapseAll, delegate { m_plotMonitorGridView.CollapseAllGroups(); }));
      }
      #endregion Helpers

      protected override void Dispose(bool disposing)
      {
         // Components from the designer are disposed only on an explicit dispose.
         if (disposing && (components != null))
         {
            components.Dispose();
         }

         // Removing with new delegate instances works because delegates compare equal when their
         // target and method match.
         BatchPlotApp.Instance.PrintQueue.PageStatusChanged -= new PageEventHandler(PrintQueue_PageStatusChanged);
         BatchPlotApp.Instance.PrintQueue.PrintJobStatusChanged -= new PrintJobEventHandler(PrintQueue_PrintJobStatusChanged);
         BatchPlotApp.Instance.PrintQueue.Pausing -= new EventHandler(PrintQueue_Pausing);
         BatchPlotApp.Instance.PrintQueue.Paused -= new EventHandler(PrintQueue_Paused);
         BatchPlotApp.Instance.PrintQueue.Stopping -= new EventHandler(PrintQueue_Stopping);
         BatchPlotApp.Instance.PrintQueue.Stopped -= new EventHandler(PrintQueue_Stopped);
         BatchPlotApp.Instance.PrintQueue.Started -= new EventHandler(PrintQueue_Started);
         BatchPlotApp.Instance.PrintQueue.Resumed -= new EventHandler(PrintQueue_Resumed);
         BatchPlotApp.Instance.PrintQueue.ActiveJobStopping -= new EventHandler(PrintQueue_StoppingActiveJob);
         BatchPlotApp.Instance.PrintQueue.ActiveJobStopped -= new EventHandler(PrintQueue_ActiveJobStopped);
         if (disposing)
         {
            // The timers are disposed only on an explicit dispose, like the designer components.
            m_flashTimer.Dispose();
            m_dataUpdateTimer.Dispose();
         }

         // Each recorded job has Clean called on it when the dialog is disposed.
         foreach (PrintJob job in m_hashPrintJobs.Values)
         {
            job.Clean();
         }

         base.Dispose(disposing);
      }
   }
}
