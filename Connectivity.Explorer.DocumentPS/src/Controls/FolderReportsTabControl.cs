/*
 * Shows a Reports tab that lists recent folder report templates in a combo box and renders the
 * chosen one for the activated folder in a report viewer. Activate binds the combo to a copy of
 * FolderReportHistory with a prompt item at index 0. Choosing an entry, or configuring one in the
 * dialog, moves it just below the prompt and calls viewReport. viewReport starts a
 * BackgroundWorker whose DoWork finds the template, downloading "$/" vault paths into a temp
 * folder cached per file version, then opens it and builds the data table. RunWorkerCompleted runs
 * on the UI thread, shows any error or loads the report, and writes the combo order back to
 * history, as Deactivate also does.
 */
using Autodesk.DataManagement.Client.Framework.Forms.SkinUtils;
using Autodesk.DataManagement.Client.Framework.Library;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Connectivity.Application.VaultBase;
using Connectivity.Common;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.Framework.Util;
using Connectivity.Explorer.DocumentPS.Dialogs;
using Connectivity.Explorer.DocumentPS.Providers;
using Connectivity.Request.Foundation.Requests.Links;
using Connectivity.Services.Document;
using DataManagement.Common.Logging;
using Microsoft.Reporting.WinForms;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Label = System.Windows.Forms.Label;

namespace Connectivity.Explorer.DocumentPS.Controls
{
    [DisableTheme]
    public partial class FolderReportsTabControl : TabPageControl, IExplorerControl
    {
        #region Fields

        /// <summary>
        /// Maps a template file version id to the local path it was downloaded to, so later views
        /// of the same version reuse that file while it still exists on disk; no code here removes
        /// entries.
        /// </summary>
        private Dictionary<long, string> m_downloadedTemplateCache = new Dictionary<long, string>();
        /// <summary>
        /// Folder passed to Activate; it is null before activation and after Deactivate, and
        /// btnConfigure_Click does nothing while it is null.
        /// </summary>
        private Connectivity.Explorer.Document.DocFolder m_activeFolder;
        /// <summary>
        /// Worker building the current report; it is replaced on each viewReport and set to null
        /// once its completion is handled, so completions from older workers can be recognized and
        /// ignored.
        /// </summary>
        private BackgroundWorker m_workerThread;
        /// <summary>
        /// Upper bound on the combo list, enforced only in btnConfigure_Click; the count includes
        /// the prompt item at index 0.
        /// </summary>
        private const int MaxHistorySize = 20;
        /// <summary>
        /// Set when a report is picked from the combo so that the next RenderingComplete moves
        /// keyboard focus into the viewer; it is cleared after that one use.
        /// </summary>
        private bool m_setFocusToViewer;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Builds the designer layout, gives the message bar a blank image and hooks
        /// RenderingComplete and Load. If any of this throws, the error is logged and all child
        /// controls are replaced by one docked label showing the error text.
        /// </summary>
        public FolderReportsTabControl()
        {
            try
            {
                InitializeComponent();
                m_popupMessageBar.Image = Connectivity.Explorer.Framework.FrameworkImages.GetImage(FrameworkImages.ImageIds16.none);
                mReportViewer.RenderingComplete += mReportViewer_RenderingComplete;

                this.Load += new System.EventHandler(this.FolderReportsTabControl_Load);
            }
            catch (Exception ex)
            {
                Logger.LogError(Resource.folderReportTabException);
                Logger.LogError(ex);
                Label lblerror = new Label();
                lblerror.TextAlign = ContentAlignment.MiddleCenter;
                lblerror.Dock = DockStyle.Fill;
                lblerror.Text = Resource.folderReportTabException;
                // Removes whatever part of the layout was built, so only the error label remains.
                Controls.Clear();
                Controls.Add(lblerror);
                // InitializeComponent suspends layout before its matching resume calls, so a
                // failure part way through can leave layout suspended; this resumes it.
                ResumeLayout();
            }
        }

        private void FolderReportsTabControl_Load(object sender, System.EventArgs e)
        {
            try
            {
                // Replaces the viewer's built-in message strings; any failure is swallowed, so the
                // tab still loads with the default messages.
                mReportViewer.Messages = new CustomReportTemplateMessages();
            }
            catch { }
        }
        #endregion Constructors

        #region IExplorerControl Members

        public Control Control
        {
            get { return this; }
        }

        /// <summary>
        /// The combo gets a new list copied from the history, so edits in the combo do not change
        /// FolderReportHistory.Instance.Reports until saveReportDatasourceToHistory assigns the
        /// list back.
        /// </summary>
        public void Activate(IExplorerObject activatedObject)
        {
            m_activeFolder = activatedObject as Connectivity.Explorer.Document.DocFolder;
            BindingList<FolderReportItem> reportsDataSource = new BindingList<FolderReportItem>(new List<FolderReportItem>(FolderReportHistory.Instance.Reports));
            FolderReportItem label = new FolderReportItem();
            label.ReportName = Resource.folderReportsSelectTemplatePrompt;
            label.IsLabelOnly = true;
            label.IncludeLinks = false;
            List<string> linkTypeEntityClasses = new List<string>();
            // Fetches the entity classes that support links and stores their ids comma-joined on
            // the prompt item; for example ids A and B give "A,B".
            GetDerivedEntityClassesThatSupportLinks r = new GetDerivedEntityClassesThatSupportLinks(ConnectionManager.Instance.Connection, false);
            RequestRuntimeManager.Instance.RequestExecutor.Execute(r);
            foreach (EntityClass ec in r.Result)
            {
                linkTypeEntityClasses.Add(ec.Id);
            }
            label.LinkTypes = string.Join(",", linkTypeEntityClasses.ToArray());
           
            reportsDataSource.Insert(0, label);

            // Binding can change the selection; with the prompt at index 0 the selection handler
            // only hides the message bar and clears the tooltip.
            m_reportsCombo.DataSource = reportsDataSource;
            setReportsComboState();
            setWidthForReportsCombo();

            // Paired with the unsubscribe in Deactivate, so each Activate needs a matching
            // Deactivate.
            FolderReportHistory.Instance.ReportAdded += FolderReportHistory_ReportAdded;
        }

        /// <summary>
        /// Unhooks the history event first, then writes the current combo order back to history and
        /// unbinds the combo.
        /// </summary>
        public void Deactivate()
        {
            // remove the event handler
            FolderReportHistory.Instance.ReportAdded -= FolderReportHistory_ReportAdded;

            m_activeFolder = null;
            // save the report history
            saveReportDatasourceToHistory();
            // clear the report data source
            m_reportsCombo.DataSource = null;
        }

        /// <summary>
        /// The tab exposes no selection, customizer or command providers; these members return null
        /// and SetSelection ignores its arguments.
        /// </summary>
        public ExplorerSelectionSet SelectionSet
        {
            get { return null; }
        }

        public ISelectionProvider SelectionProvider
        {
            get { return null; }
        }

        public void SetSelection(IExplorerObject selection, SetSelectionCallback callback)
        {
        }

        public ICustomizer Customizer
        {
            get { return null; }
        }

        public CommandProviderSet CommandProviders
        {
            get { return null; }
        }

        public override string Label
        {
            get { return Resource.ReportsTabCaption; }
        }

        #endregion IExplorerControl Members

        #region Properties

        /// <summary>
        /// The combo's bound list, or null when the combo is unbound, as after Deactivate; most
        /// callers use it without a null check.
        /// </summary>
        private BindingList<FolderReportItem> ReportsDataSource
        {
            get { return m_reportsCombo.DataSource as BindingList<FolderReportItem>; }
        }
        #endregion Properties
        #region Button Events

        private void btnConfigure_Click(object sender, EventArgs e)
        {
            if (m_activeFolder == null)
            {
                return;
            }
            // The dialog starts from the selected report; when the prompt is selected it starts
            // from the newest entry at index 1 instead, and if only the prompt exists the prompt
            // item itself is passed.
            FolderReportItem defaultSettings = m_reportsCombo.SelectedItem as FolderReportItem;
            if (defaultSettings != null && defaultSettings.IsLabelOnly)
            {
                if (ReportsDataSource.Count > 1)
                {
                    defaultSettings = ReportsDataSource[1];
                }
            }
            using (FolderReportDialog dialog = new FolderReportDialog(defaultSettings))
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    FolderReportItem folderReport = dialog.GetFolderReportSettings();
                    // The handler is detached so that the removes, inserts and SelectedIndex
                    // change below do not start a second reorder and view; viewReport is called
                    // once at the end instead.
                    m_reportsCombo.SelectedIndexChanged -= m_reportsCombo_SelectedIndexChanged;
                    // the label only item is at index 0
                    int startIndex = 0;
                    if (ReportsDataSource.Count > 0 && ReportsDataSource[0].IsLabelOnly)
                    {
                        startIndex = 1;
                    }
                    // Contains and Remove use the item type's equality, so a result equal to an
                    // existing entry moves to the top rather than appearing twice; for example
                    // [prompt, A, B] with a result equal to B becomes [prompt, B, A].
                    if (ReportsDataSource.Contains(folderReport))
                    {
                        ReportsDataSource.Remove(folderReport);
                        ReportsDataSource.Insert(startIndex, folderReport);
                    }
                    else
                    {
                        ReportsDataSource.Insert(startIndex, folderReport);
                    }
                    m_reportsCombo.SelectedIndex = startIndex;
                    toolTip1.SetToolTip(m_reportsCombo, folderReport.ToString());

                    setReportsComboState();
                    setWidthForReportsCombo();

                    // remove the last item if we are over the max history size
                    while (ReportsDataSource.Count > FolderReportsTabControl.MaxHistorySize)
                    {
                        ReportsDataSource.RemoveAt(ReportsDataSource.Count - 1);
                    }

                    // restore the selected index changed event
                    m_reportsCombo.SelectedIndexChanged += m_reportsCombo_SelectedIndexChanged;

                    viewReport(folderReport);
                }
            }
        }

        #endregion Button Events
        #region Combo Events

        /// <summary>
        /// Puts the history's newest report at index 1, just below the prompt, with the selection
        /// handler detached so the insert does not start a report view; this assumes the prompt
        /// holds index 0 and the combo is bound.
        /// </summary>
        private void FolderReportHistory_ReportAdded(object sender, EventArgs e)
        {
            m_reportsCombo.SelectedIndexChanged -= m_reportsCombo_SelectedIndexChanged;
            // add to the top we don't want to add the label
            if (FolderReportHistory.Instance.Reports.Count > 0)
            {
                ReportsDataSource.Insert(1, FolderReportHistory.Instance.Reports[0]);
            }
            // restore the selected index changed event
            m_reportsCombo.SelectedIndexChanged += m_reportsCombo_SelectedIndexChanged;

            setReportsComboState();
            setWidthForReportsCombo();
        }

        /// <summary>
        /// Delete removes the selected entry unless it is the prompt; afterwards the combo is
        /// disabled when one item or none remains, and the drop-down width is recomputed.
        /// </summary>
        private void m_reportsCombo_KeyDown(object sender, KeyEventArgs e)
        {
            // handle the delete key
            if (e.KeyCode == Keys.Delete)
            {
                // get the selected index
                int selectedIndex = m_reportsCombo.SelectedIndex;
                // SelectedIndex is -1 when nothing is selected; Delete then does nothing and the
                // key is left unhandled.
                if (selectedIndex > -1)
                {
                    // make sure we do not remove the "Select a report" index
                    if (ReportsDataSource.Count > 0 && ReportsDataSource.Count >= selectedIndex
                        && ReportsDataSource[selectedIndex].IsLabelOnly )
                        return;
                    // check the count
                    if( ReportsDataSource.Count == 1)
                    {
                        // A list with a single entry that is not the prompt is cleared by
                        // unbinding the combo, clearing its items and binding a new empty list,
                        // rather than removing from the bound list.
                        m_reportsCombo.DroppedDown = false;
                        m_reportsCombo.DataSource = null;
                        m_reportsCombo.Items.Clear();
                        m_reportsCombo.DataSource = new BindingList<FolderReportItem>();
                    }
                    else
                    {
                        // remove the item
                        ReportsDataSource.RemoveAt(selectedIndex);
                    }

                    // signal we handled this ourselves
                    e.Handled = true;

                    // update state
                    setReportsComboState();
                    setWidthForReportsCombo();
                }
            }
        }

        /// <summary>
        /// Clears the viewer first so no old report stays visible; picking the prompt stops there.
        /// Otherwise the chosen entry moves just below the prompt, e.g. index 3 in [prompt, A, B,
        /// C] gives [prompt, C, A, B] with index 1 selected, and the report is built with focus
        /// moving to the viewer once it renders.
        /// </summary>
        private void m_reportsCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            ReportControlUtilities.ClearReport(mReportViewer);
            FolderReportItem selectedReport = m_reportsCombo.SelectedItem as FolderReportItem;
            // bail out if the "Select a report" label was selected
            if (selectedReport == null || selectedReport.IsLabelOnly)
            {
                m_popupMessageBar.Hide();
                toolTip1.SetToolTip(m_reportsCombo, string.Empty);
                return;
            }
            // move the select report to the top
            try
            {
                int insertIndex = 0;
                if (ReportsDataSource.Count > 0 && ReportsDataSource[0].IsLabelOnly)
                {
                    insertIndex = 1;
                }
                // Detached while reordering because RemoveAt and setting SelectedIndex would
                // otherwise call this handler again.
                m_reportsCombo.SelectedIndexChanged -= m_reportsCombo_SelectedIndexChanged;
                ReportsDataSource.RemoveAt(m_reportsCombo.SelectedIndex);
                ReportsDataSource.Insert(insertIndex, selectedReport);
                m_reportsCombo.SelectedIndex = insertIndex;
                m_reportsCombo.SelectedIndexChanged += m_reportsCombo_SelectedIndexChanged;
            }
            catch { }

            m_setFocusToViewer = true;
            viewReport(selectedReport);
            toolTip1.SetToolTip(m_reportsCombo, selectedReport.ToString());
        }

        #endregion

        #region Control Events

        private void FolderReportsTabControl_SizeChanged(object sender, EventArgs e)
        {
            setWidthForReportsCombo();
        }

        /// <summary>
        /// Moves focus only for renders started from the combo; views started by the Configure
        /// button leave focus where it is.
        /// </summary>
        private void mReportViewer_RenderingComplete(object sender, RenderingCompleteEventArgs e)
        {
            if (m_setFocusToViewer)
            {
                Control reportViewerControl = findReportViewer(mReportViewer);
                if (reportViewerControl != null)
                {
                    reportViewerControl.Focus();
                }
                m_setFocusToViewer = false;
            }
        }

        /// <summary>
        /// Depth-first recursive search that returns the first descendant whose runtime type full
        /// name is Microsoft.Reporting.WinForms.WinRSviewer, or null when none matches.
        /// </summary>
        private Control findReportViewer(Control ctrl)
        {
            foreach (Control subCtrl in ctrl.Controls)
            {
                if (subCtrl.GetType().ToString().Equals("Microsoft.Reporting.WinForms.WinRSviewer"))
                    return subCtrl;
                else if (subCtrl.HasChildren)
                {
                    Control found = findReportViewer(subCtrl);
                    if (found != null)
                        return found;
                }
            }
            return null;
        }
        #endregion
        #region Methods

        /// <summary>
        /// Copies the bound list, drops the prompt when it is at index 0, and replaces the
        /// history's list, so history order follows the combo order; nothing happens while the
        /// combo is unbound.
        /// </summary>
        private void saveReportDatasourceToHistory()
        {
            if (ReportsDataSource != null)
            {
                List<FolderReportItem> reports = new List<FolderReportItem>(ReportsDataSource);
                // ignore the label only item
                if (reports.Count > 0 && reports[0].IsLabelOnly)
                {
                    reports.RemoveAt(0);
                }
                FolderReportHistory.Instance.Reports = reports;
            }
        }

        /// <summary>
        /// Set the width for the combobox to the max width of the included items
        /// </summary>
        private void setWidthForReportsCombo()
        {
            // start with the width that is set in the .Designer
            int maxWidth = m_reportsCombo.Width;
            // Only the drop-down list is widened, never below the combo's own width; e.g. a 150 px
            // combo with item texts measuring 120 and 240 px gives a 240 px drop-down. Text comes
            // from each item's ToString.
            using (Graphics g = m_reportsCombo.CreateGraphics())
            {
                foreach (object o in m_reportsCombo.Items)
                {
                    string text = o.ToString();
                    int width = (int)g.MeasureString(text, m_reportsCombo.Font).Width;
                    if (width > maxWidth)
                    {
                        maxWidth = width;
                    }
                }
            }
            m_reportsCombo.DropDownWidth = maxWidth;
        }

        private void viewReport(FolderReportItem folderReport)
        {
            // The earlier worker is asked to cancel and then replaced; since m_workerThread then
            // refers to the new worker, the old worker's completion is ignored. The folder and
            // report are copied into ReportThreadData, so the worker uses the values at start even
            // if m_activeFolder changes.
            if (m_workerThread != null)
            {
                m_workerThread.CancelAsync();
            }

            progressBar1.Visible = true;
            m_popupMessageBar.Hide();
            m_workerThread = new BackgroundWorker();
            m_workerThread.WorkerReportsProgress = true;
            m_workerThread.WorkerSupportsCancellation = true;
            m_workerThread.DoWork += workerThread_DoWork;
            m_workerThread.RunWorkerCompleted += workerThread_RunWorkerCompleted;
            ReportThreadData data = new ReportThreadData();
            data.ActiveFolder = this.m_activeFolder;
            data.ReportData = folderReport;
            m_workerThread.RunWorkerAsync(data);
        }

        private void setReportsComboState()
        {
            // Enabled only when at least one report exists besides the prompt; [prompt] alone
            // gives a disabled combo.
            m_reportsCombo.Enabled = this.ReportsDataSource.Count > 1;
        }

        /// <summary>
        /// Runs on a pool thread. The results object is set as e.Result before any work, and
        /// exceptions are caught into results.Error, so failures reach the completion handler as
        /// data instead of as an error on the worker.
        /// </summary>
        private void workerThread_DoWork(object sender, DoWorkEventArgs e)
        {
            ReportThreadData data = e.Argument as ReportThreadData;
            ReportThreadResults results = new ReportThreadResults();
            e.Result = results;
            try
            {
                // Locations starting with "$/" are vault paths, found on the server and
                // downloaded; any other location is used as a local file path as is.
                if (data.ReportData.LogicalTemplateLocation.StartsWith("$/"))
                {
                    Connectivity.Services.Document.File templateDocument = DocServices.Instance.FindFilebyPath(ConnectionManager.Instance.Connection, data.ReportData.LogicalTemplateLocation);
                    if (templateDocument == null)
                    {
                        results.Error = new Exception(string.Format(Resource.vaultTemplateNotFound, data.ReportData.LogicalTemplateLocation));
                        return;
                    }

                    // A cached download is reused only if its file still exists; if the temp
                    // folder was cleaned between views, the template is downloaded again to a new
                    // location.
                    bool existDownload = false;
                    if (m_downloadedTemplateCache.ContainsKey(templateDocument.FileVersion.Id))
                    {
                        existDownload = System.IO.File.Exists(m_downloadedTemplateCache[templateDocument.FileVersion.Id]);
                    }
                    if (!existDownload)
                    {
                        // Each download goes into a new GUID-named subfolder of the temp directory
                        // and keeps the server file name, so different versions with the same name
                        // do not overwrite each other.
                        string tempDir = Utilities.GetTemporaryDirName();
                        string folderPath = System.Guid.NewGuid().ToString();

                        data.ReportData.PhysicalTemplateLocation = System.IO.Path.Combine(tempDir, System.IO.Path.Combine(folderPath, templateDocument.Name));

                        Connectivity.Request.Document.Currency.FileResolutionSettings settings = new Connectivity.Request.Document.Currency.FileResolutionSettings();
                        settings.CreateResolveCache = false;
                        RequestWrapper.DownloadFileVersionRequestWrapper(templateDocument.FileVersion, data.ReportData.PhysicalTemplateLocation, new MultiSiteSyncProvider(null, true), settings);
                        m_downloadedTemplateCache[templateDocument.FileVersion.Id] = data.ReportData.PhysicalTemplateLocation;
                    }
                    else
                    {
                        data.ReportData.PhysicalTemplateLocation = m_downloadedTemplateCache[templateDocument.FileVersion.Id];
                    }
                }
                else
                {
                    data.ReportData.PhysicalTemplateLocation = data.ReportData.LogicalTemplateLocation;
                }

                // Checked for both vault and local templates, so a download that left no file is
                // reported with the same not-found message.
                if (!System.IO.File.Exists(data.ReportData.PhysicalTemplateLocation))
                {
                    results.Error = new Exception(string.Format(Resource.vaultTemplateNotFound, data.ReportData.PhysicalTemplateLocation));
                    return;
                }

                if (e.Cancel)
                    return;

                XmlDocument doc = ReportingUtils.Instance.OpenReportTemplate(data.ReportData.PhysicalTemplateLocation, data.ReportData.LogicalTemplateLocation, "FolderReport", typeof(IExplorerObject), true);
                // A null document ends the work with no data and no error, so the completion
                // handler neither shows a message nor loads a report.
                if (doc == null)
                {
                    return;
                }
                // Link entity classes are passed only when the report includes links; otherwise
                // null is passed.
                ReportableContainerExplorerObjectReportDataProvider folderFileDataProvider = new ReportableContainerExplorerObjectReportDataProvider(doc, data.ActiveFolder, data.ReportData.IncludeSubfolders, data.ReportData.IncludeDependents, (data.ReportData.IncludeLinks ? data.ReportData.LinkTypeEntityClasses : null));
                results.Data = folderFileDataProvider.Table;
                results.ReportParams = folderFileDataProvider.GetReportParams();
                results.TemplateDocument = doc;
            }
            catch (Exception ex)
            {
                results.Error = ex;
                return;
            }
        }

        private void workerThread_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs on the UI thread and drops completions from any worker except the current one.
            // It hides the progress bar, shows an error if there is one, loads the viewer only
            // when data is present, then clears the worker reference and saves the combo order to
            // history.
            if (m_workerThread == null || !m_workerThread.Equals(sender))
                return;

            progressBar1.Visible = false;

            if (e.Cancelled || e.Result == null)
            {
                return;
            }

            ReportThreadResults results = e.Result as ReportThreadResults;
            if (results.Error != null)
            {
                m_popupMessageBar.Message = ExceptionParser.GetMessage(results.Error);
                m_popupMessageBar.Show();
            }

            if (e.Result == null)
                return;

            if (results.Data != null)
            {
                ReportControlUtilities.LoadReport(mReportViewer, results.Data, results.TemplateDocument, results.ReportParams);
            }

            m_workerThread = null;
            // save the history
            saveReportDatasourceToHistory();
        }
        #endregion

        /// <summary>
        /// Setting the inner viewer's Dock to None and back makes the docked control lay out again
        /// for the panel's new size; an undocked viewer is left unchanged.
        /// </summary>
        private void panel2_SizeChanged(object sender, EventArgs e)
        {
            if (mReportViewer != null && mReportViewer.Visible
                && mReportViewer.Controls != null && mReportViewer.Controls.Count > 0)
            {
                Control winRSviewer = FindWinRSviewer(mReportViewer);
                if (winRSviewer != null)
                {
                    DockStyle originalDockStyle = winRSviewer.Dock;
                    if (originalDockStyle != DockStyle.None)
                    {
                        winRSviewer.Dock = DockStyle.None;
                        winRSviewer.Dock = originalDockStyle;
                    }
                }
            }
        }

        /// <summary>
        /// Searches with an explicit stack instead of recursion, so children are visited in reverse
        /// order. Unlike findReportViewer it compares each control's ToString text, and it returns
        /// null at once for a null control or one without children.
        /// </summary>
        private Control FindWinRSviewer(Control control)
        {
            if (control == null || control.Controls == null || control.Controls.Count == 0)
            {
                return null;
            }

            Stack<Control> stack = new Stack<Control>();

            stack.Push(control);

            while (stack.Count != 0)
            {
                Control ctrl = stack.Pop();

                if (ctrl != null)
                {
                    if (ctrl.ToString() == "Microsoft.Reporting.WinForms.WinRSviewer")
                    {
                        return ctrl;
                    }

                    if (ctrl.Controls != null)
                    {
                        foreach (Control childCtrl in ctrl.Controls)
                        {
                            stack.Push(childCtrl);
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Input handed to the worker. ReportData is the same item object held in the combo list,
        /// and the worker sets its PhysicalTemplateLocation.
        /// </summary>
        private class ReportThreadData
        {
            public Connectivity.Explorer.Document.DocFolder ActiveFolder;
            public FolderReportItem ReportData;
        }

        /// <summary>
        /// Worker output: Error holds any failure; Data, ReportParams and TemplateDocument are set
        /// on success, and the completion handler loads the viewer only when Data is not null.
        /// </summary>
        private class ReportThreadResults
        {
            public DataTable Data;
            public Dictionary<string, string> ReportParams;
            public XmlDocument TemplateDocument;
            public Exception Error;
        }
    }
}
