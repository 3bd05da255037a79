/*
 * Hosts the plot list editor: a print job whose pages appear as grid rows, are edited through the
 * grid and a page setup panel, and are finally cloned into the print queue. Adding sources and
 * rebuilding the list run as background work inside a progress dialog. The inputs travel in a data
 * object, the DoWork handler calls PrintJobUtil, and the completed handler applies the result on
 * the dialog and refreshes command state. Handlers that change the list update the job first, then
 * the grid, then call Populate and RefreshCmdEnableStatus. Grid updates made in code are wrapped
 * in BeginSelectionChange and EndSelectionChange, and OnSelectionChanged returns early while
 * m_selectionChanging is set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using Autodesk.DataManagement.Client.Framework.Forms;
using Connectivity.Common;
using Connectivity.Common.BatchPlot;
using Connectivity.Explorer.BatchPlot.Util;
using Connectivity.Explorer.Framework;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using FileVersion = Connectivity.Services.Document.FileVersion;
using IMessageFilter = Connectivity.Common.BatchPlot.IMessageFilter;

namespace Connectivity.Explorer.BatchPlot
{
    /// <summary>
    /// The plot manager's state, constructor and the handlers its designer part wires: the plot
    /// list commands (new, open, save, add, remove, move, refresh, submit), the grid's selection
    /// and editing, preview, help and sign-in.
    /// </summary>
    public partial class PlotManagerDialog : XtraExplorerDialog, IMessageFilter
    {
        private IContainer components;
        private BarDockControl barDockControlTop;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;

        /// <summary>
        /// The job being edited; null means no list is loaded, and most handlers below return early
        /// in that case.
        /// </summary>
        private VaultPrintJob m_printJob;
        /// <summary>
        /// The vault version the list was last opened from or saved to; when it is set,
        /// UpdateDialogCaption builds the caption from it, otherwise from the job's saved path.
        /// </summary>
        private FileVersion m_plotListFileVersion;
        /// <summary>
        /// The single source last passed to TryOpenPSG; it is set even when that source turns out
        /// not to be a sheet-set file.
        /// </summary>
        private PlotSource m_selectedPSG;
        /// <summary>
        /// Waited on by the queued dependency step in OpenPlotListFromVault before that step
        /// touches the job.
        /// </summary>
        private IAsyncResult m_rebuildResult;
        private bool m_selectionChanging;
        private Type m_currentPlotPreviewProvider;
        /// <summary>
        /// Holds one preview provider instance per provider type.
        /// </summary>
        private readonly Dictionary<Type, IPlotPreviewProvider> m_hashPreviewProviderToInstance = new Dictionary<Type, IPlotPreviewProvider>();
        private static List<FileVersion.Dependency> m_PSGDependencise;

        /// <summary>
        /// Extension and pattern pairs for sheet-set and XML lists; the extensions are compared
        /// ignoring case, and the patterns feed the vault dialog filters.
        /// </summary>
        private readonly string m_psgFilterExt = ".psg";
        private readonly string m_psgFilterRega = "*.psg";
        private readonly string m_xmlFilterExt = ".xml";
        private readonly string m_xmlFilterRega = "*.xml";

        public PlotManagerDialog()
        {
            // The designer controls must exist before the vault commands, the page setup panel and
            // the printer event are wired to them.
            InitializeComponent();
            BarManager = m_plotManagerBarManager;
            m_openFromVaultCmdItem.ItemClick += OnOpenFromVault;
            m_saveToVaultCmdItem.ItemClick += OnSaveToVault;
            m_removeCmdItem.ItemClick += OnRemove;
            m_plotManagerPageSetup.PageSettingChanged += OnPageSettingChanged;
            PrinterUtil.PrinterChanged += OnPrinterChanged;
            SetupImages();
            // Starts with an empty job, then runs the selection handler once so the page setup
            // panel, counts and command state match the empty grid.
            InitPlotList(null);
            Populate(true);
            UpdateDialogCaption();
            OnSelectionChanged(this, null);
        }

        /// <summary> The pages of the selected rows. </summary>
        private List<Page> SelectedPages
        {
            get
            {
                // A fresh list is built on every read, so callers such as GetSelectedPages may add
                // to it; rows whose object is not a Page are skipped.
                List<Page> pages = new List<Page>();
                foreach (int rowHandle in m_plotListGridView.GetSelectedRows())
                {
                    Page page = m_plotListGridView.GetRow(rowHandle) as Page;
                    if (page != null)
                        pages.Add(page);
                }
                return pages;
            }
        }

        /// <summary> Adds the pages of the sources to the plot list, gathering them with a progress dialog. </summary>
        public void AddObjects(List<PlotSource> plotSources)
        {
            // Null or empty input returns with no change and shows no progress dialog.
            if (plotSources == null || plotSources.Count == 0)
                return;
            // Adding with no list open first creates an empty job, so the worker always has a job
            // to add to.
            if (m_printJob == null)
            {
                InitPlotList(null);
                Populate(true);
            }
            using (CommonProgressDlg progressBar = new CommonProgressDlg())
            {
                // The worker reads its job, sources and reporter from this object; both handlers
                // are attached before ShowDialog starts the work.
                AddPagesData addPagesData = new AddPagesData();
                addPagesData.PrintJob = m_printJob;
                addPagesData.PlotSources = plotSources;
                addPagesData.ProgressBarReporter = progressBar;

                progressBar.Argument = addPagesData;
                progressBar.DoWork += new DoWorkEventHandler(progressBar_DoWork_Add);
                progressBar.RunWorkerCompleted += new RunWorkerCompletedEventHandler(progressBar_RunWorkerCompleted_Add);
                progressBar.ShowDialog();
            }
            RefreshCmdEnableStatus();
        }

        private void progressBar_DoWork_Add(object sender, DoWorkEventArgs e)
        {
            AddPagesData data = (AddPagesData)e.Argument;
            // The result travels through e.Result to progressBar_RunWorkerCompleted_Add, which
            // applies it on the dialog.
            e.Result = PrintJobUtil.Add(data.PrintJob, data.PlotSources, data.ProgressBarReporter);
        }

        private void progressBar_RunWorkerCompleted_Add(object sender, RunWorkerCompletedEventArgs e)
        {
            // On error nothing is added; a result of another type reaches AddPages as null because
            // of the as cast.
            if (e.Error != null)
                Library.ShowError(e.Error, BatchPlotApp.Instance.DialogTitleText);
            else
                AddPages(e.Result as VaultPrintJobAddPagesResult);
        }

        private void progressBar_DoWork_Rebuild(object sender, DoWorkEventArgs e)
        {
            RebuildPlotListData data = (RebuildPlotListData)e.Argument;
            e.Result = PrintJobUtil.Rebuild(data.PrintJob, data.ProgressBarReporter);
        }

        /// <summary>
        /// Shared by Refresh and by opening a list from disk or vault; on success the result goes
        /// to RebuildPlotlist.
        /// </summary>
        private void progressBar_RunWorkerCompleted_Rebuild(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
                Library.ShowError(e.Error, BatchPlotApp.Instance.DialogTitleText);
            else
                RebuildPlotlist(e.Result as VaultPrintJobRebuildResult);
            // Command state is refreshed on both the error and the success path.
            RefreshCmdEnableStatus();
        }

        private void RebuildInProgressBar(VaultPrintJob printJob)
        {
            using (CommonProgressDlg progressBar = new CommonProgressDlg())
            {
                RebuildPlotListData rebuildPlotListData = new RebuildPlotListData();
                rebuildPlotListData.PrintJob = printJob;
                rebuildPlotListData.ProgressBarReporter = progressBar;

                progressBar.Argument = rebuildPlotListData;
                progressBar.DoWork += new DoWorkEventHandler(progressBar_DoWork_Rebuild);
                progressBar.RunWorkerCompleted += new RunWorkerCompletedEventHandler(progressBar_RunWorkerCompleted_Rebuild);
                progressBar.ShowDialog();
            }
        }

        #region Plot list commands

        private void OnNewList(object sender, ItemClickEventArgs e)
        {
            // WarnSave runs before the current job is replaced, giving pending changes a chance to
            // be saved.
            WarnSave();
            InitPlotList(null);
            Populate(true);
            UpdateDialogCaption();
            RefreshCmdEnableStatus();
        }

        private void OnOpenList(object sender, ItemClickEventArgs e)
        {
            WarnSave();
            // The open dialog, load and rebuild all run inside OpenPlotlistInProgressBar, which
            // clears m_plotListFileVersion once a file is chosen.
            OpenPlotlistInProgressBar();
            RefreshCmdEnableStatus();
        }

        private void OnSavePlotList(object sender, ItemClickEventArgs e)
        {
            Save(false);
            RefreshCmdEnableStatus();
        }

        private void OnSaveAs(object sender, ItemClickEventArgs e)
        {
            Save(true);
            RefreshCmdEnableStatus();
        }

        private void OnRefresh(object sender, ItemClickEventArgs e)
        {
            // A missing or empty list has nothing to rebuild, so no progress dialog appears.
            if (m_printJob == null || m_printJob.Pages.Count == 0)
                return;
            RebuildInProgressBar(m_printJob);
        }

        private void OnSubmit(object sender, ItemClickEventArgs e)
        {
            if (m_printJob == null || m_printJob.Pages.Count == 0)
                return;
            // Pending settings are applied to the job before it is cloned, so the queued copy
            // carries them.
            ApplySettings(false);
            VaultPrintJob job = (VaultPrintJob)m_printJob.Clone();
            // The copy keeps each page's settings; its vault file and downloaded copy, which are
            // not serialized, are taken from the listed page.
            for (int i = 0; i < job.Pages.Count; i++)
            {
                VaultPage page = (VaultPage)job.Pages[i], listed = (VaultPage)m_printJob.Pages[i];
                page.PlotFile = listed.PlotFile;
                page.LocalPath = listed.LocalPath;
                page.AssociatedDwfPage = listed.AssociatedDwfPage;
            }
            // The copy, not the listed job, is queued and executed, and then the monitor dialog is
            // shown.
            BatchPlotApp.Instance.PrintQueue.Add(job);
            BatchPlotApp.Instance.PrintQueue.Execute();
            UIUtil.ShowForm(BatchPlotApp.Instance.PlotMonitorDialog);
        }

        private void OnClosePlotManager(object sender, ItemClickEventArgs e)
        {
            Close();
        }

        private void OnAddFiles(object sender, ItemClickEventArgs e)
        {
            // Each add command passes its own item and handler to ResetAddCmdItem, then hands the
            // chosen sources to AddObjects, which does nothing when the choice is null or empty.
            ResetAddCmdItem(m_addFilesCmdItem, new ItemClickEventHandler(OnAddFiles));
            AddObjects(UIUtil.GetPlotSourceBySelectingFiles(false));
        }

        private void OnAddFolders(object sender, ItemClickEventArgs e)
        {
            ResetAddCmdItem(m_addFoldersCmdItem, new ItemClickEventHandler(OnAddFolders));
            AddObjects(UIUtil.GetPlotSourceBySelectingFolder());
        }

        private void OnAddRelatedFile(object sender, ItemClickEventArgs e)
        {
            ResetAddCmdItem(m_addFileSheetsCmdItem, new ItemClickEventHandler(OnAddRelatedFile));
            AddObjects(UIUtil.GetPlotSourceBySelectingFiles(true));
        }

        private void OnAddItems(object sender, ItemClickEventArgs e)
        {
            ResetAddCmdItem(m_addItemsCmdItem, new ItemClickEventHandler(OnAddItems));
            AddObjects(UIUtil.GetPlotSourceBySelectingItems(false));
        }

        private void OnAddRelatedItem(object sender, ItemClickEventArgs e)
        {
            ResetAddCmdItem(m_addItemSheetsCmdItem, new ItemClickEventHandler(OnAddRelatedItem));
            AddObjects(UIUtil.GetPlotSourceBySelectingItems(true));
        }

        private void OnRemove(object sender, ItemClickEventArgs e)
        {
            // Pages are read from the grid before the null check. Removing them from the job,
            // clearing the selection and refreshing all happen between the selection-change
            // brackets, and the explicit OnSelectionChanged then updates the panel and counts
            // once.
            List<Page> pages = SelectedPages;
            if (m_printJob == null || pages.Count == 0)
                return;
            BeginSelectionChange();
            m_printJob.Remove(pages);
            m_plotListGridView.ClearSelection();
            m_plotListGridView.RefreshData();
            EndSelectionChange();
            Populate(false);
            OnSelectionChanged(this, null);
        }

        private void OnMoveUp(object sender, ItemClickEventArgs e)
        {
            Move(-1);
        }

        private void OnMoveDown(object sender, ItemClickEventArgs e)
        {
            Move(1);
        }

        /// <summary> Moves the selected rows one place up (-1) or down (1) and keeps them selected. </summary>
        private void Move(int offset)
        {
            int[] selectedRows = m_plotListGridView.GetSelectedRows();
            if (m_printJob == null || selectedRows.Length == 0)
                return;
            // Sorting puts the topmost row first, so focus lands on it. Example: moving rows 3 and
            // 1 up sorts them to 1 and 3; the job moves both, and rows 0 and 2 are reselected with
            // row 0 focused.
            Array.Sort(selectedRows);
            BeginSelectionChange();
            if (offset < 0)
                m_printJob.MoveUp(selectedRows);
            else
                m_printJob.MoveDown(selectedRows);
            m_plotListGridView.ClearSelection();
            m_plotListGridView.RefreshData();
            // Each old handle shifted by the offset is reselected, matching the one-place move
            // made on the job.
            foreach (int row in selectedRows)
                m_plotListGridView.SelectRow(row + offset);
            m_plotListGridView.FocusedRowHandle = selectedRows[0] + offset;
            EndSelectionChange();
            OnSelectionChanged(this, null);
        }

        private void OnDataSource(object sender, ItemClickEventArgs e)
        {
            if (m_printJob == null)
                return;
            using (DataSourceDialog dialog = new DataSourceDialog(m_printJob.Sources))
            {
                // Cancel leaves the job untouched. On OK, removed sources are taken out before the
                // added ones go through AddObjects, which returns at once when nothing was added.
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;
                if (dialog.RemovedSources.Count > 0)
                {
                    m_printJob.Remove(dialog.RemovedSources);
                    m_plotListGridView.RefreshData();
                    Populate(false);
                }
                AddObjects(dialog.AddedSources);
            }
        }

        private void OnOptions(object sender, ItemClickEventArgs e)
        {
            using (PlotOptionsDialog dialog = new PlotOptionsDialog())
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    // Accepted options are applied to the whole job and the list is repopulated;
                    // cancel changes nothing.
                    ApplySettings(true);
                    Populate(false);
                }
            }
        }

        private void OnPlotJobNameTextChanged(object sender, EventArgs e)
        {
            // Renames only when the text differs from the job's name, so setting the box to the
            // current name does nothing.
            if (m_printJob != null && m_printJob.Name != m_plotJobNameTextBox.Text)
            {
                m_printJob.Rename(m_plotJobNameTextBox.Text);
                RefreshCmdEnableStatus();
            }
        }

        #endregion

        #region Grid commands

        private void OnSelectAll(object sender, ItemClickEventArgs e)
        {
            m_plotListGridView.SelectAll();
        }

        private void OnGridCopy(object sender, ItemClickEventArgs e)
        {
            // Copy runs only when at least one row is selected.
            if (m_plotListGridView.SelectedRowsCount > 0)
                m_plotListGridView.CopyToClipboard();
        }

        private void OnGridExport(object sender, ItemClickEventArgs e)
        {
            using (SaveFileDialog saveDlg = new SaveFileDialog())
            {
                saveDlg.Filter = Properties.Resources.GridsExportDialogFilter;
                saveDlg.FilterIndex = 0;
                if (saveDlg.ShowDialog() != DialogResult.OK)
                    return;
                // Path.GetExtension keeps the dot, and the match is case-sensitive. Example:
                // report.xls goes to Excel and report.html to HTML, while report.XLS or report.htm
                // fall through to plain text.
                switch (Path.GetExtension(saveDlg.FileName))
                {
                    case ".xls":
                        m_plotListGridView.ExportToXls(saveDlg.FileName);
                        break;
                    case ".html":
                        m_plotListGridView.ExportToHtml(saveDlg.FileName);
                        break;
                    default:
                        m_plotListGridView.ExportToText(saveDlg.FileName);
                        break;
                }
            }
        }

        private void OnGridPrint(object sender, ItemClickEventArgs e)
        {
            // The shared PrintManager link is pointed at this grid and its document rebuilt before
            // printing, so the output reflects the grid as it is now.
            PrintManager.Instance.Link.Component = m_plotListGridControl;
            PrintManager.Instance.Link.CreateDocument(PrintManager.Instance.PrintingSystem);
            PrintManager.Instance.PrintingSystem.ShowDialog = true;
            PrintManager.Instance.PrintingSystem.ShowPrintStatusDialog = true;
            PrintManager.Instance.PrintingSystem.Print();
        }

        private void OnGridPrintPreview(object sender, ItemClickEventArgs e)
        {
            PrintManager.Instance.PrintPreview(m_plotListGridControl);
        }

        private void OnGridPageSetup(object sender, ItemClickEventArgs e)
        {
            // As in OnGridPrint, the link is aimed at this grid and the document created before
            // page setup opens.
            PrintManager.Instance.Link.Component = m_plotListGridControl;
            PrintManager.Instance.Link.CreateDocument(PrintManager.Instance.PrintingSystem);
            PrintManager.Instance.PrintingSystem.PageSetup();
        }

        private void OnSelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            if (m_selectionChanging)
                return;
            // GetSelectedPages adds the focused row when it is not selected, so the panel also
            // covers a row that is focused but not selected.
            List<Page> selectedPages = GetSelectedPages();
            Page focusedPage = GetFocusedPage();
            m_plotManagerPageSetup.SelectedPages = selectedPages;
            m_plotManagerPageSetup.Page = focusedPage;
            // The preview is rebuilt only when it can be seen.
            if (m_previewGroupBox.Visible || m_detailsCmdItem.Down)
                OnPreview(focusedPage);
            // While a job is unloaded (no job, its rows still listed) the command state waits for the next idle.
            if (m_printJob != null)
            {
                m_objectCountStaticItem.Caption = string.Format(Properties.Resources.PlotManagerObjectCount, m_plotListGridView.RowCount, m_plotListGridView.SelectedRowsCount);
                RefreshCmdEnableStatus();
            }
        }

        private void OnPageSettingChanged(object sender, EventArgs e)
        {
            if (m_printJob == null)
                return;
            // The edit marks the job changed before the list is repopulated.
            m_printJob.SetDirty();
            Populate(false);
            // The page setup shows the edited page already, so the refresh does not set it again.
            BeginSelectionChange();
            m_plotListGridView.RefreshData();
            EndSelectionChange();
            RefreshCmdEnableStatus();
        }

        /// <summary> Cells of a page that is excluded from plotting are not edited. </summary>
        private void OnShowingEditor(object sender, CancelEventArgs e)
        {
            Page page = GetFocusedPage();
            // Having no focused page also cancels the editor.
            e.Cancel = page == null || page.Excluded;
        }

        private void OnCellValueChanging(object sender, CellValueChangedEventArgs e)
        {
            // The size list follows a device change while it is being made; OnCellValueChanged
            // refreshes it again, together with the scale list, once the value is set.
            if (e.Column == m_deviceGridColumn)
                RefreshSizeComboBox();
        }

        /// <summary> A device, size, scale or copies change in the grid marks the list changed and refreshes what depends on it. </summary>
        private void OnCellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            if (m_printJob == null)
                return;
            m_printJob.SetDirty();
            if (e.Column == m_deviceGridColumn)
            {
                RefreshSizeComboBox();
                RefreshScaleComboBox();
            }
            // The page setup panel is given the focused page again so it shows the edited values.
            m_plotManagerPageSetup.Page = GetFocusedPage();
            RefreshCmdEnableStatus();
        }

        /// <summary> A page that is excluded from plotting shows grey. </summary>
        private void OnCustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            Page page = m_plotListGridView.GetRow(e.RowHandle) as Page;
            if (page != null && page.Excluded)
                e.Appearance.ForeColor = System.Drawing.SystemColors.GrayText;
            // Leaving Handled false keeps the grid's own drawing, only with the grey text colour.
            e.Handled = false;
        }

        /// <summary> The tip of a row is the full path of its file. </summary>
        private void OnPlotListToolTipGetActiveObjInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            if (e.SelectedControl != m_plotListGridControl)
                return;
            // Only hits inside a row give a tip, and a page with no file gives none.
            GridHitInfo hitInfo = m_plotListGridView.CalcHitInfo(e.ControlMousePosition);
            if (!hitInfo.InRow)
                return;
            Page page = m_plotListGridView.GetRow(hitInfo.RowHandle) as Page;
            if (page != null && page.File != null)
                e.Info = new ToolTipControlInfo(page, page.File.FullName);
        }

        private void OnControlKeyDown(object sender, KeyEventArgs e)
        {
            // Delete follows the remove command's enabled state. OnRemove and OnGridCopy ignore
            // their event argument, so null is passed to them.
            if (e.KeyCode == Keys.Delete && m_removeCmdItem.Enabled)
            {
                OnRemove(sender, null);
                e.Handled = true;
            }
            else if (e.Control && e.KeyCode == Keys.A)
            {
                m_plotListGridView.SelectAll();
                e.Handled = true;
            }
            else if (e.Control && e.KeyCode == Keys.C)
            {
                OnGridCopy(sender, null);
                e.Handled = true;
            }
        }

        private void OnControlKeyUp(object sender, KeyEventArgs e)
        {
            // Command state is refreshed on every key release, whatever the key.
            RefreshCmdEnableStatus();
        }

        /// <summary> A right click on the list offers the add commands. </summary>
        private void OnControlMouseClick(object sender, MouseEventArgs e)
        {
            // The popup opens at the click point, converted from grid coordinates to screen
            // coordinates.
            if (e.Button == MouseButtons.Right && m_addCmdItem.Enabled)
                m_addPopupMenu.ShowPopup(m_plotListGridControl.PointToScreen(e.Location));
        }

        private void OnDetailsDownChanged(object sender, ItemClickEventArgs e)
        {
            // The preview panel follows the toggle, and a preview is built only when the panel is
            // being shown.
            m_previewGroupBox.Visible = m_detailsCmdItem.Down;
            if (m_detailsCmdItem.Down)
                OnPreview(GetFocusedPage());
        }

        private void OnCreateCustomizationForm(object sender, CreateCustomizationFormEventArgs e)
        {
            BarManager manager = sender as BarManager;
            // The customization form gets a copy of the active localizer's customization texts and
            // the sending manager's active look and feel.
            e.CustomizationForm = new Autodesk.DataManagement.Client.Framework.Forms.Internal.ToolBarCustomizationForm(DevExpress.XtraBars.Localization.BarLocalizer.Active.Customization.Clone(), manager.GetController().LookAndFeel.ActiveLookAndFeel);
        }

        #endregion

        #region Help and sign-in

        private void OnPlotHelp(object sender, ItemClickEventArgs e)
        {
            ShowHelp();
        }

        private void OnProductStreamHelp(object sender, ItemClickEventArgs e)
        {
            new HelpCommand(ExplorerApp.Application.HelpProductName, string.Empty).Execute();
        }

        private void OnAbout(object sender, ItemClickEventArgs e)
        {
            BatchPlotApp.Instance.ShowHelpAboutDialog();
        }

        private void OnLogin(object sender, ItemClickEventArgs e)
        {
            // Command state is refreshed after both sign-in and sign-out.
            BatchPlotApp.Instance.Login();
            RefreshCmdEnableStatus();
        }

        private void OnLogOut(object sender, ItemClickEventArgs e)
        {
            // WarnSave runs before signing out, so the list can still be saved while the session
            // is open.
            WarnSave();
            BatchPlotApp.Instance.Logout();
            RefreshCmdEnableStatus();
        }

        #endregion
    }
}
