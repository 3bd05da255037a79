/*
 * The wizard step that scans the gathered files and shows the result. StartScan runs
 * ScanFilesCommand on the files not yet scanned, subscribes to its progress and completion, and
 * locks navigation. Completion unsubscribes, rebuilds the list with FillTree and unlocks
 * navigation. FillTree reads every file in the DataCenter and stores each listed SourceFile in its
 * node's Tag, which removal, focus events and archiving read back. Scan events may arrive off the
 * UI thread, so UI changes go through RunOnUiThread or RunOnUiThreadLater.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BulkUpload.BApp;
using BulkUpload.Model;
using BulkUpload.Toolbars;
using BulkUpload.Upload;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace BulkUpload
{
    /// <summary>
    /// The scan report step: scans the gathered files (ScanFilesCommand) when it is entered and
    /// lists every scanned file with its folder and scan status. The toolbar scans again, stops a
    /// scan, removes the selected files from the data, exports the report and filters the list by
    /// file type. The expand button shows the focused file's references below.
    /// </summary>
    public sealed class DataScanReportFixControl : WizardControl
    {
        /// <summary>
        /// Handlers get the focused file, or null when no SourceFile is focused.
        /// </summary>
        public delegate void SelectedNodeChanged(SourceFile file);

        private readonly DataScanReportFixToolbar m_toolbar = new DataScanReportFixToolbar();
        private readonly TreeList m_problemTreeList = new TreeList();
        private readonly Label m_statusLabel = new Label();
        private List<SourceFile> m_filesToScan = new List<SourceFile>();
        /// <summary>
        /// Kept from StartScan to completion so that StopScan and the progress handler reach the
        /// running command.
        /// </summary>
        private ScanFilesCommand m_scanCommand;

        public DataScanReportFixControl()
        {
            NavigateStep = WizardStepType.DataScanReportFix;
            NavigatePreviousTarget = WizardStepType.GatherData;
            NavigateNextTarget = WizardStepType.VaultStructure;

            TreeListColumn name = new TreeListColumn { FieldName = "Name", Caption = "Name", Width = 200 };
            TreeListColumn location = new TreeListColumn { FieldName = "Location", Caption = "Location", Width = 450 };
            TreeListColumn status = new TreeListColumn { FieldName = "Status", Caption = "Status" };
            m_problemTreeList.Columns.AddRange(new[] { name, location, status });
            m_problemTreeList.OptionsSelection.MultiSelect = true;
            m_problemTreeList.Dock = DockStyle.Fill;
            m_problemTreeList.FocusedNodeChanged += ProblemTreeList_FocusedNodeChanged;
            m_statusLabel.Dock = DockStyle.Bottom;
            m_toolbar.Dock = DockStyle.Top;
            m_toolbar.Height = 28;
            // Because the toolbar is added last it docks first at the top, then the label docks at
            // the bottom, and the tree fills the rest.
            Controls.Add(m_problemTreeList);
            Controls.Add(m_statusLabel);
            Controls.Add(m_toolbar);

            m_toolbar.ScanButtonClick += (s, e) => StartScan();
            m_toolbar.StopButtonClick += (s, e) => StopScan();
            m_toolbar.RemoveButtonClick += (s, e) => CommandMgr.Instance.ExecuteCommand(typeof(RemoveScanFilesCommand));
            m_toolbar.ExportButtonClick += (s, e) => ExportReport();
            // Changing the filter only rebuilds the list from the data; it does not start a new
            // scan.
            m_toolbar.FilterValueChanged += (s, e) => FillTree();
        }

        /// <summary>True once the user answered the memory warning of this scan.</summary>
        public static bool IsMemoryChecked { get; set; }

        public event SelectedNodeChanged TreeListFocusedNodeChanged;

        /// <summary>The files the next scan reads.</summary>
        public List<SourceFile> FilesToScan
        {
            get { return m_filesToScan; }
        }

        /// <summary>The scanned files: name, folder and status, the file in each node's Tag.</summary>
        public TreeList ProblemTreeList
        {
            get { return m_problemTreeList; }
        }

        public DataScanReportFixToolbar Toolbar
        {
            get { return m_toolbar; }
        }

        public SourceFile CurrentFocusedFile
        {
            // Null when no node is focused or when the focused node's Tag is not a SourceFile.
            get { return m_problemTreeList.FocusedNode == null ? null : m_problemTreeList.FocusedNode.Tag as SourceFile; }
        }

        /// <summary>True while the scan runs.</summary>
        public bool IsScanning { get; private set; }

        /// <summary>
        /// Shortens a path that does not fit the label by leaving out its middle folders, keeping
        /// the first keepFront characters: "C:\...\part.ipt".
        /// </summary>
        public static string CutTooLongLabelText(string text, Label label, int keepFront)
        {
            if (string.IsNullOrEmpty(text) || label == null)
                return text;
            // The label's Graphics is needed to measure the text in its font, and it is disposed
            // after use.
            using (Graphics graphics = label.CreateGraphics())
            {
                if (TextRenderer.MeasureText(graphics, text, label.Font).Width <= label.Width)
                    return text;
                // Worked example with keepFront 3 on C:\A\B\part.ipt: front is "C:\" and the first
                // candidate is C:\...\B\part.ipt, then C:\...\part.ipt. If neither fits, the
                // result is C:\... alone.
                string front = text.Substring(0, Math.Min(keepFront, text.Length));
                string rest = text.Substring(front.Length);
                while (rest.Length > 0)
                {
                    // Searching from index 1 skips the separator the remainder starts with, so
                    // each pass drops exactly one leading folder.
                    int cut = rest.IndexOfAny(new[] { '\\', '/' }, 1);
                    rest = cut < 0 ? string.Empty : rest.Substring(cut);
                    string candidate = front + "..." + rest;
                    if (rest.Length == 0 || TextRenderer.MeasureText(graphics, candidate, label.Font).Width <= label.Width)
                        return rest.Length == 0 ? front + "..." : candidate;
                }
                // Reached only when keepFront covers the whole text and leaves no remainder to
                // shorten.
                return front + "...";
            }
        }

        public override void StepIn()
        {
            // Next stays off until ScanCommand_Completed turns it on.
            EnableNavigateNext = false;
            EnableExpandButton = true;
            StartScan();
        }

        public override void StepBackIn()
        {
            EnableExpandButton = true;
            FillTree();
            // Coming back from a later step does not rescan. Next is allowed only when no scan
            // runs and the filtered list has rows.
            EnableNavigateNext = !IsScanning && m_problemTreeList.Nodes.Count > 0;
        }

        public override void StepNext(NavigateEventArgs e)
        {
            // Leaving the step in either direction is refused while the scan runs.
            e.Cancel = IsScanning;
            if (!e.Cancel)
                EnableExpandButton = false;
        }

        public override void StepBack(NavigateEventArgs e)
        {
            e.Cancel = IsScanning;
            if (!e.Cancel)
                EnableExpandButton = false;
        }

        public override void Cancel(NavigateCancelEventArgs e)
        {
            // The user is asked only when no handler has marked the event handled. Any answer but
            // Yes keeps the wizard open; Yes marks the event handled.
            if (!e.Handled)
            {
                if (MessageBox.Show(this, GeneralUtils.ResourceUtil.GetString("IDS_INFORM_IF_CANCEL"), GeneralUtils.ResourceUtil.GetString("IDS_WARNINGDIALOG_CAPTION"),
                        MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                {
                    e.Cancel = true;
                    return;
                }
                e.Handled = true;
            }
            // A running scan is told to stop before GatherDataCancelCommand runs.
            if (IsScanning)
                StopScan();
            CommandMgr.Instance.ExecuteCommand(typeof(GatherDataCancelCommand));
        }

        /// <summary>Scans the gathered files that are not scanned yet.</summary>
        public void StartScan()
        {
            // A call during a scan returns at once, so the handlers are never subscribed twice.
            if (IsScanning)
                return;
            // Files scanned earlier are skipped, so a rescan reads only the ones not yet scanned.
            m_filesToScan = BApplication.Instance.DataCenter.CADDependentFiles.FindAll(f => !f.IsScanned);
            // The registered instance is looked up, not created, so the command that
            // ExecuteCommand runs is the one that gets the handlers.
            m_scanCommand = CommandMgr.Instance.LookupCommand(typeof(ScanFilesCommand)) as ScanFilesCommand;
            IsScanning = true;
            m_toolbar.ShowDropDownButton = false;
            EnableNavigateNext = false;
            EnableNavigatePrevious = false;
            // Both handlers are subscribed before ExecuteCommand, so no early report is missed;
            // ScanCommand_Completed removes them again.
            m_scanCommand.ProgressChanged += ScanCommand_ProgressChanged;
            m_scanCommand.CommandCompleted += ScanCommand_Completed;
            CommandMgr.Instance.ExecuteCommand(typeof(ScanFilesCommand));
        }

        public void StopScan()
        {
            if (m_scanCommand != null && IsScanning)
                m_scanCommand.CancelAsync();
        }

        private void ScanCommand_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // The user state carries a count, which is shown in the status label; anything that is
            // not an int counts as 0.
            int count = e.UserState is int ? (int)e.UserState : 0;
            RunOnUiThread(() => m_statusLabel.Text = count.ToString());
            // With the setting on and a threshold of, say, 5000, the first report whose count
            // reaches 5000 raises the question.
            if (!m_scanCommand.ThresholdWarned && Model.Settings.Instance.WarnUserIfThresholdHit && count >= Model.Settings.Instance.ScanWarningThreshold)
            {
                // The scan waits after this report until the user answers.
                RunOnUiThreadLater(() =>
                {
                    // Set first, so reports handled after this point do not ask again.
                    m_scanCommand.ThresholdWarned = true;
                    DialogResult answer = MessageBox.Show(this, string.Format(GeneralUtils.ResourceUtil.GetString("IDS_SCAN_THRESHOLD_TEXT"), count),
                        GeneralUtils.ResourceUtil.GetString("IDS_SCAN_THRESHOLD_CAPTION"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    // Any answer but Yes cancels the scan. Resume follows either way, so the
                    // waiting scan wakes up.
                    if (answer != DialogResult.Yes)
                        m_scanCommand.CancelAsync();
                    m_scanCommand.Resume();
                });
            }
        }

        private void ScanCommand_Completed(object sender, RunWorkerCompletedEventArgs e)
        {
            // Completion may come from a worker thread, so the state changes run on the UI thread.
            RunOnUiThread(() =>
            {
                m_scanCommand.ProgressChanged -= ScanCommand_ProgressChanged;
                m_scanCommand.CommandCompleted -= ScanCommand_Completed;
                IsScanning = false;
                m_toolbar.ShowDropDownButton = true;
                FillTree();
                EnableNavigatePrevious = true;
                // A cancelled scan leaves Next off even when files exist.
                EnableNavigateNext = !e.Cancelled && BApplication.Instance.DataCenter.CADDependentFiles.Count > 0;
            });
        }

        private void RunOnUiThread(MethodInvoker action)
        {
            // Invoke waits for the UI thread. Without a handle there is no message loop to marshal
            // to, so the action runs on the calling thread.
            if (InvokeRequired && IsHandleCreated)
                Invoke(action);
            else
                action();
        }

        private void RunOnUiThreadLater(MethodInvoker action)
        {
            // BeginInvoke queues the action and returns at once, without waiting for the UI
            // thread.
            if (IsHandleCreated)
                BeginInvoke(action);
            else
                action();
        }

        /// <summary>Whether the file passes the toolbar's type filter (the last entry, all files, lets every file pass).</summary>
        private bool PassesFilter(SourceFile file)
        {
            // The filter is compared as displayed, localized text, so each entry must match its
            // resource string exactly.
            string filter = m_toolbar.FilterEditItem.EditValue as string;
            if (string.IsNullOrEmpty(filter) || filter == GeneralUtils.ResourceUtil.GetString("IDS_SCAN_FILTER_ALLFILES"))
                return true;
            if (filter == GeneralUtils.ResourceUtil.GetString("IDS_SCAN_FILTER_PARTFILES"))
                return file.Type == SourceFile.DocumentType.EnumTypeInventorPart;
            if (filter == GeneralUtils.ResourceUtil.GetString("IDS_SCAN_FILTER_ASSEMBLYFILES"))
                return file.Type == SourceFile.DocumentType.EnumTypeInventorAssembly;
            if (filter == GeneralUtils.ResourceUtil.GetString("IDS_SCAN_FILTER_PRESENTATIONFILES"))
                return file.Type == SourceFile.DocumentType.EnumTypeInventorPresentation;
            if (filter == GeneralUtils.ResourceUtil.GetString("IDS_SCAN_FILTER_DRAWINGFILES"))
                return file.IsInventor2DFile;
            // AutoCAD files are taken to be any file of known type that is not an Inventor file.
            if (filter == GeneralUtils.ResourceUtil.GetString("IDS_SCAN_FILTER_ALLAUTOCADFILES"))
                return !file.IsInventorFile && file.Type != SourceFile.DocumentType.EnumTypeUnknown;
            // Filter text that matches no entry shows every file.
            return true;
        }

        /// <summary>Lists the scanned files (the project file aside) with their status.</summary>
        public void FillTree()
        {
            DataCenter dataCenter = BApplication.Instance.DataCenter;
            // BeginUpdate and EndUpdate keep the tree from redrawing for each added node.
            m_problemTreeList.BeginUpdate();
            m_problemTreeList.ClearNodes();
            // ToArray takes a snapshot, so the loop walks a fixed set of files.
            foreach (SourceFile file in dataCenter.AllFiles.ToArray())
            {
                // The project file, unscanned files and files the filter rejects get no row.
                if (file == dataCenter.ProjectFile || !file.IsScanned || !PassesFilter(file))
                    continue;
                string folder = System.IO.Path.GetDirectoryName(file.FullPath);
                // A null parent makes each file a root node, so the list stays flat.
                TreeListNode node = m_problemTreeList.AppendNode(new object[] { file.Name, folder, file.GetScanStatusString() }, null);
                node.Tag = file;
            }
            m_problemTreeList.EndUpdate();
            // Remove and Export need at least one visible row.
            m_toolbar.RemoveButtonEnabled = m_problemTreeList.Nodes.Count > 0;
            m_toolbar.ExportButtonEnabled = m_problemTreeList.Nodes.Count > 0;
        }

        public void SelectAllNodes()
        {
            // The selection is cleared first, then every root node, which here means every row, is
            // selected.
            m_problemTreeList.Selection.Clear();
            foreach (TreeListNode node in m_problemTreeList.Nodes)
                node.Selected = true;
        }

        /// <summary>Shows the new status of archived files; archived files leave the data.</summary>
        public void UpdateArchiveStatus(IEnumerable<SourceFile> archivedFiles)
        {
            foreach (SourceFile file in archivedFiles)
            {
                // Files whose archiving failed stay in the data and keep their row.
                if (file.IsArchived)
                    BApplication.Instance.DataCenter.RemoveFile(file);
            }
            FillTree();
        }

        /// <summary>Takes the selected (else the focused) files out of the data.</summary>
        public void RemoveSelectedFiles()
        {
            // Copied because removing files and rebuilding the tree change the selection.
            List<TreeListNode> nodes = new List<TreeListNode>(m_problemTreeList.Selection);
            // When nothing is selected, the focused row is removed instead.
            if (nodes.Count == 0 && m_problemTreeList.FocusedNode != null)
                nodes.Add(m_problemTreeList.FocusedNode);
            foreach (TreeListNode node in nodes)
            {
                SourceFile file = node.Tag as SourceFile;
                if (file != null)
                    BApplication.Instance.DataCenter.RemoveFile(file);
            }
            FillTree();
            // Next depends on the files left in the data, not on the rows the filter shows.
            EnableNavigateNext = !IsScanning && BApplication.Instance.DataCenter.CADDependentFiles.Count > 0;
        }

        /// <summary>Shows the name of the file an engine is reading.</summary>
        public void UpdateCurrentFileLabel(object sender, UpdateCurrentNameEventArgs e)
        {
            // The update is queued rather than waited on, so the reading thread is not held up by
            // the UI.
            RunOnUiThreadLater(() => m_statusLabel.Text = e.FileName);
        }

        private void ExportReport()
        {
            using (ScanReportOptionDialog dialog = new ScanReportOptionDialog())
                dialog.ShowDialog(this);
        }

        private void ProblemTreeList_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            // Raised with null when the newly focused node holds no SourceFile.
            if (TreeListFocusedNodeChanged != null)
                TreeListFocusedNodeChanged(CurrentFocusedFile);
        }
    }
}
