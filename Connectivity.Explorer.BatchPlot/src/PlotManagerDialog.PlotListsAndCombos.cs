/*
 * Fills the plot grid's device, paper size and scale editors, and moves plot lists between local
 * files, the vault and the dialog. The editors are rebuilt from the selected pages plus the
 * focused row, asking each page's print handler what it supports. Vault opens and saves go through
 * a file in a fresh temporary directory, which is removed afterwards. Opening a .psg stores its
 * dependencies in the static PSGDependencies, rebuilds the list through the progress dialog, then
 * waits off the UI thread before adding and removing sources on the UI thread. The caption follows
 * m_printJob.SavedPath and m_plotListFileVersion, and the dialog also answers the message-filter
 * calls with fixed values.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.IO;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using Autodesk.DataManagement.Client.Framework.Forms;

using Connectivity.Common;
using Connectivity.Common.BatchPlot;
using Connectivity.Common.Vault;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Document.Objects;
using Connectivity.Explorer.Foundation;
using Connectivity.Explorer.BatchPlot;
using Connectivity.Services.Document;
using Connectivity.Application.VaultBase;
using Connectivity.Explorer.Framework;
using File = Connectivity.Services.Document.File;
using IMessageFilter = Connectivity.Common.BatchPlot.IMessageFilter;

namespace Connectivity.Explorer.BatchPlot
{
    public partial class PlotManagerDialog : XtraExplorerDialog, IMessageFilter
    {
        /// <summary>
        /// Picks one of three captions: the default when there is no job or neither a saved path
        /// nor a vault version, the local saved path when only that exists, or the vault path when
        /// a vault version is set, which takes priority over SavedPath.
        /// </summary>
        private void UpdateDialogCaption()
        {
            if (m_printJob == null ||
                (StringUtils.IsNullOrEmpty(m_printJob.SavedPath) && m_plotListFileVersion == null))
            {
                this.Text = Properties.Resources.DefaultPlotManagerCaption;
            }
            else if(m_plotListFileVersion == null)
            {
                this.Text = string.Format(Properties.Resources.PlotManagerWithFilePath, m_printJob.SavedPath);
            }
            else
            {
                // Only the first parent folder is used. With folder "Root/Plots" and name
                // "list.xml" the caption path becomes "Root/Plots/list.xml", since
                // AltDirectorySeparatorChar is '/' on Windows.
                string parentFolderPath = m_plotListFileVersion.File.ParentFolders[0].FullName;
                string fullPath = parentFolderPath + Path.AltDirectorySeparatorChar + m_plotListFileVersion.Name;
                this.Text = string.Format(Properties.Resources.PlotManagerWithFilePath, fullPath);
            }
        }

        private void OpenPlotlistInProgressBar()
        {
            // Any exception from the file dialog or the load is reported to the user here rather
            // than propagated.
            using (OpenFileDialog openFileDialog = new OpenFileDialog())
            {
                try
                {
                    openFileDialog.Filter = Properties.Resources.XmlFilterString;
                    if (openFileDialog.ShowDialog() == DialogResult.OK)
                    {
                        OpenInProgressBar(openFileDialog.FileName);
                        // The list now comes from a local file, so the vault version is cleared;
                        // UpdateDialogCaption then falls back to SavedPath.
                        m_plotListFileVersion = null;
                    }
                }
                catch (Exception ex)
                {
                    Library.ShowError(ex);
                }
            }
        }

        /// <summary>
        /// The file is loaded into a new print job before the progress dialog is shown, and the job
        /// travels to the worker through Argument inside RebuildPlotListData. The DoWork and
        /// RunWorkerCompleted handlers do the rebuild, and the dialog is disposed when the using
        /// block ends.
        /// </summary>
        private void OpenInProgressBar(string fileName)
        {
            using (CommonProgressDlg progressBar = new CommonProgressDlg())
            {
                RebuildPlotListData rebuildPlotListData = new RebuildPlotListData();
                rebuildPlotListData.PrintJob = VaultPrintJob.Load(fileName);
                rebuildPlotListData.ProgressBarReporter = progressBar;

                progressBar.Argument = rebuildPlotListData;
                progressBar.DoWork += new DoWorkEventHandler(progressBar_DoWork_Rebuild);
                progressBar.RunWorkerCompleted += new RunWorkerCompletedEventHandler(progressBar_RunWorkerCompleted_Rebuild);
                progressBar.ShowDialog();
            }
        }

        /// <summary>
        /// Rebuilds the device editor's item list from every selected page plus the focused page.
        /// If no pages are selected, the items are left unchanged.
        /// </summary>
        private void RefreshDeviceComboBox()
        {
            List<Page> selectedPages = GetSelectedPages();
            if (selectedPages != null && selectedPages.Count > 0)
            {
                //We display the super set for all pages
                bool hasDefaultPrinter = false;
                bool hasAllInstalledPrinters = false;
                List<string> exactDevices = new List<string>();
                // Each print handler type is examined only once, so pages that share a handler
                // type do not add their devices twice.
                List<Type> printHandlerTypes = new List<Type>();
                List<string> printerNames = new List<string>();
                List<string> sharePrinters = new List<string>();
                Dictionary<string, int> printerCounts = new Dictionary<string, int>();

                foreach (Page item in selectedPages)
                {
                    IPrintHandler printHandler = UIUtil.GetPrinterHandler((VaultPage)item);

                    if (!printHandlerTypes.Contains(printHandler.GetType()))
                    {
                        printHandlerTypes.Add(printHandler.GetType());

                        // A handler that does not support device selection forces the editor down
                        // to the default printer alone.
                        if (!printHandler.Supports(PrintHandlerCapabilities.Devices))
                        {
                            hasDefaultPrinter = true;
                        }

                        List<string> devices = printHandler.GetExtraDevices();
                        // A handler with no extra devices allows every installed printer. A
                        // handler with extra devices adds them to printerNames for the
                        // shared-printer count below.
                        if (devices != null && devices.Count > 0)
                        {
                            printerNames.AddRange(devices);
                        }
                        else
                        {
                            hasAllInstalledPrinters = true;
                        }
                    }

                    // Each handler is released on every pass, including the one that sets
                    // hasDefaultPrinter and ends the loop.
                    UIUtil.DisposePrinterHandler(printHandler);
                    if (hasDefaultPrinter)
                    {
                        break;
                    }
                }

                // Shared devices are only worked out when every handler type listed its own extra
                // devices.
                bool onlyShowSharedPrinters = (!hasDefaultPrinter)
                    && (!hasAllInstalledPrinters);

                if (onlyShowSharedPrinters)
                {
                    // A device counts as shared once it has appeared as many times as there are
                    // distinct handler types. With types A listing {P1, P2} and B listing {P2}, P2
                    // reaches 2 and is kept, while P1 stops at 1.
                    int selectedPageCount = printHandlerTypes.Count;
                    foreach (string printerName in printerNames)
                    {
                        if (!printerCounts.ContainsKey(printerName))
                        {
                            printerCounts[printerName] = 1;
                        }
                        else
                        {
                            printerCounts[printerName] = printerCounts[printerName] + 1;
                        }

                        if (printerCounts[printerName] == selectedPageCount)
                        {
                            sharePrinters.Add(printerName);
                        }
                    }
                }

                m_deviceColumnComboBox.Items.BeginUpdate();
                m_deviceColumnComboBox.Items.Clear();

                // The branches run in priority order: the default printer wins over all installed
                // printers, which wins over installed plus shared devices.
                if (hasDefaultPrinter)
                {
                    m_deviceColumnComboBox.Items.Add(PrinterUtil.DefaultPrinter);
                }
                else if (hasAllInstalledPrinters)
                {
                    m_deviceColumnComboBox.Items.AddRange(PrinterUtil.InstalledPrinters);
                }
                else if (onlyShowSharedPrinters)
                {
                    m_deviceColumnComboBox.Items.AddRange(PrinterUtil.InstalledPrinters);
                    if (sharePrinters.Count > 0)
                    {
                        m_deviceColumnComboBox.Items.AddRange(sharePrinters);
                    }
                }

                m_deviceColumnComboBox.Items.EndUpdate();
            }
        }

        /// <summary>
        /// Rebuilds the paper size editor with only the sizes that every distinct device of the
        /// selected pages supports. The list is left empty when any handler lacks fixed-size
        /// support or any page uses an extra device.
        /// </summary>
        private void RefreshSizeComboBox()
        {
            List<Page> selectedPages = GetSelectedPages();
            if (selectedPages != null && selectedPages.Count > 0)
            {
                //We display the super set for all pages

                bool supportFixscale = false;
                bool cannotFixscale = false;
                List<string> devices = new List<string>();
                Dictionary<PaperSize, int> sizes = new Dictionary<PaperSize, int>();
                List<PaperSize> properPaperSizes = new List<PaperSize>();

                foreach (Page item in selectedPages)
                {
                    IPrintHandler printHandler = UIUtil.GetPrinterHandler((VaultPage)item);
                    // supportFixscale holds the result for the page just examined. The loop stops
                    // at the first page without support, so a false value reaching the filter
                    // below means at least one page lacks it.
                    supportFixscale = printHandler.Supports(PrintHandlerCapabilities.FixedSize);
                    UIUtil.DisposePrinterHandler(printHandler);

                    if (!supportFixscale)
                    {
                        break;
                    }

                    // A page that uses an extra device blocks fixed sizes for the whole selection,
                    // and the loop stops there.
                    if (UIUtil.UseExtraDevice(item))
                    {
                        cannotFixscale = true;
                        break;
                    }

                    // Sizes are counted once per distinct device, not once per page. That keeps
                    // the count comparable with devices.Count below.
                    if (!devices.Contains(item.Device))
                    {
                        List<PaperSize> paperSizes = PrinterUtil.GetSupportedPaperSizes(item.Device);
                        devices.Add(item.Device);

                        foreach (PaperSize paperSize in paperSizes)
                        {
                            // PaperSize keys are matched by width, height and PaperKind instead of
                            // by reference, so equal sizes reported by different devices share one
                            // counter.
                            PaperSize padSizeEqual = null;
                            foreach (PaperSize ps in sizes.Keys)
                            {
                                if (ps.Width == paperSize.Width &&
                                    ps.Height == paperSize.Height &&
                                    ps.PaperKind == paperSize.PaperKind)
                                {
                                    padSizeEqual = ps;
                                    break;
                                }
                            }

                            if (padSizeEqual != null)
                            {
                                sizes[padSizeEqual] = sizes[padSizeEqual] + 1;
                            }
                            else
                            {
                                sizes.Add(paperSize, 1);
                            }
                        }
                    }
                }

                if ((supportFixscale && (!cannotFixscale)))
                {
                    foreach (PaperSize size in sizes.Keys)
                    {
                        // A size supported by every device has a count equal to the device total.
                        // For example, D1 {A4, A3} and D2 {A4} give A4 a count of 2, which matches
                        // 2 devices, while A3 has 1 and is dropped.
                        if (sizes[size] == devices.Count)
                        {
                            Page focusedPage =  GetFocusedPage();
                            if (focusedPage != null)
                            {
                                // When a row is focused, each common size is swapped for the form
                                // the focused page's device accepts.
                                properPaperSizes.Add(PrinterUtil.GetPrinterCompatiblePaperSize(focusedPage.Device, size));
                            }
                            else
                            {
                                properPaperSizes.Add(size);
                            }
                        }
                    }
                }

                m_sizeColumnComboBox.Items.BeginUpdate();
                m_sizeColumnComboBox.Items.Clear();

                m_sizeColumnComboBox.Items.AddRange(properPaperSizes);

                m_sizeColumnComboBox.Items.EndUpdate();
            }
        }

        /// <summary>
        /// Rebuilds the scale editor. A capability is offered only when the print handler of every
        /// selected page supports it.
        /// </summary>
        private void RefreshScaleComboBox()
        {
            List<Page> selectedPages = GetSelectedPages();
            if (selectedPages != null && selectedPages.Count > 0)
            {
                //We display the super set for all pages

                bool supportDimension = true;
                bool supportFitPaper = true;
                List<Scale> properScales = new List<Scale>();

                foreach (Page item in selectedPages)
                {
                    IPrintHandler printHandler = UIUtil.GetPrinterHandler((VaultPage)item);

                    if (!printHandler.Supports(PrintHandlerCapabilities.CustomScale))
                    {
                        supportDimension = false;
                    }

                    if (!printHandler.Supports(PrintHandlerCapabilities.FitPaper))
                    {
                        supportFitPaper = false;
                    }

                    UIUtil.DisposePrinterHandler(printHandler);

                    // The loop can stop once both capabilities are ruled out, because neither flag
                    // can become true again.
                    if ((!supportDimension) && (!supportFitPaper))
                    {
                        break;
                    }
                }

                // Custom scaling offers the Dimension and Best choices.
                if (supportDimension)
                {
                    properScales.Add(new Scale(PageSetup.SetupScale.Dimension));
                    properScales.Add(new Scale(PageSetup.SetupScale.Best));
                }

                if (supportFitPaper)
                {
                    // Fit-paper support adds every other SetupScale value that has a non-empty
                    // localized description, leaving out Dimension, Best and Default.
                    foreach (PageSetup.SetupScale item in Enum.GetValues(typeof(PageSetup.SetupScale)))
                    {
                        if ((!StringUtils.IsNullOrEmpty(LocalizedDescriptionAttribute.GetDescription(item)))
                            && item != PageSetup.SetupScale.Dimension && item != PageSetup.SetupScale.Best && item != PageSetup.SetupScale.Default)
                        {
                            properScales.Add(new Scale(item));
                        }
                    }
                }

                m_scaleColumnComboBox.Items.BeginUpdate();
                m_scaleColumnComboBox.Items.Clear();

                m_scaleColumnComboBox.Items.AddRange(properScales);

                m_scaleColumnComboBox.Items.EndUpdate();
            }
        }

        /// <summary>
        /// Returns the selected pages with the focused page appended when it is not already among
        /// them. The editor refreshes therefore cover a focused row that is not selected.
        /// </summary>
        private List<Page> GetSelectedPages()
        {
            List<Page> selectedPages = SelectedPages;

            Page focusedPage = GetFocusedPage();
            if (focusedPage != null && (!selectedPages.Contains(focusedPage)))
            {
                selectedPages.Add(focusedPage);
            }

            return selectedPages;
        }

        /// <summary>
        /// A row handle of -1 is treated as no focused row and gives null.
        /// </summary>
        private Page GetFocusedPage()
        {
            int rowHandle = m_plotListGridView.FocusedRowHandle;

            Page focusedPage = null;
            if (rowHandle != -1)
            {
                focusedPage = (Page)m_plotListGridView.GetRow(rowHandle);
            }
            return focusedPage;
        }

        /// <summary>
        /// Returns the selected row handles plus the focused row handle when it is valid and not
        /// already selected.
        /// </summary>
        private List<int> GetSelectedRows()
        {
            List<int> selectedRows = new List<int>(m_plotListGridView.GetSelectedRows());
            
            int rowHandle = m_plotListGridView.FocusedRowHandle;
            if (rowHandle != -1 && (!selectedRows.Contains(rowHandle)))
            {
                selectedRows.Add(rowHandle);
            }

            return selectedRows;
        }

        /// <summary>
        /// Handles only a single source whose vault file has the .psg extension, compared without
        /// regard to case. Any other input returns false and nothing is opened.
        /// </summary>
        public bool TryOpenPSG(List<PlotSource> plotSources)
        {
            //We can only open one .psg file once.
            //If the list contains more than one object, just returns false
            if (plotSources.Count == 1)
            {
                //At first, we get filename
                FileVersion pvForThisPSGFile = GetFileVersionFromPlotSource(plotSources[0]);
                // The source is stored even when it is not a .psg. OpenPlotListFromVault later
                // reads it to decide whether to fetch latest or version-specific dependencies.
                this.m_selectedPSG = plotSources[0];
                //If this filename is .psg, we should do our work.
                if (pvForThisPSGFile != null && 
                    string.Compare(Path.GetExtension(pvForThisPSGFile.Name), m_psgFilterExt, true) == 0)
                {
                    //Begin open from vault
                    try
                    {
                        // Errors from the open are swallowed. True is still returned once the file
                        // is known to be a .psg, whether or not the open succeeded.
                        OpenPlotListFromVault(pvForThisPSGFile);
                        this.Show();
                    }
                    catch
                    {
                        //do nothing
                    }
                    
                    //Returns true, which means we have opened this psg
                    return true;
                }
            }

            //Otherwise, we just returns false
            return false;
        }

        private void OnOpenFromVault(object sender, ItemClickEventArgs e)
        {
            // WarnSave runs before the vault picker is shown, ahead of the current list being
            // replaced.
            WarnSave();
            //open select dialog box
            OpenFromVault();
        }

        private void OnSaveToVault(object sender, ItemClickEventArgs e)
        {
            SaveToVault();
        }

        /// <summary>
        /// Asks the user for a vault folder and file name, then either updates the vault file with
        /// that path or adds a new one.
        /// </summary>
        private void SaveToVault()
        {
            //open save dialog box
            SelectVaultEntityWrapper.Results selectResults = SelectFileFromVault(true);
            //if cancel is clicked, return
            if (selectResults.Cancelled)
            {
                return;
            }

            //get the data needed to save the file
            Folder selectFolder = selectResults.CurrentFolder;
            string fileName = selectResults.SelectedFileName;

            //check the vault, if the file already exists, 
            //we just update it, otherwise create a new file
            string filePath = selectFolder.FullName + Path.AltDirectorySeparatorChar + fileName;

            // The lookup result decides the save path: a null result leads SentFileToVault to add
            // a new file, and a found file is checked out and checked in again.
            Connectivity.Request.Document.Request.File.FindFileByPath findFileRequest = new Connectivity.Request.Document.Request.File.FindFileByPath(ConnectionManager.Instance.Connection, filePath);
            RequestRuntimeManager.Instance.RequestExecutor.Execute(findFileRequest);
            File vaultFile = findFileRequest.Result;

            //process the vault file
            try
            {
                // Failures are shown with the chosen file name instead of being propagated to the
                // toolbar handler.
                SavePlotListToVault(selectFolder, vaultFile, fileName);
            }
            catch (Exception ex)
            {
                string errorMessage = string.Format(Properties.Resources.SUBEXT_SavePSGErrorMessage, fileName);
                Library.ShowError(ex, errorMessage);
            }
        }

        //open the plt file
        private void OpenFromVault()
        {
            //open select box
            SelectVaultEntityWrapper.Results selectResults = SelectFileFromVault(false);
            //if cancel is clicked, return
            if (selectResults.Cancelled)
            {
                return;
            }

            //get the selected file
            List<File> selectFiles = selectResults.SelectedFiles;
            if(selectFiles == null || selectFiles.Count <= 0)
            {
                return;
            }

            // The picker is single-select, so only the first selected file is opened.
            FileVersion fileVersion = selectFiles[0].FileVersion;

            //process the vault file
            try
            {
                OpenPlotListFromVault(fileVersion);
            }
            catch (Exception ex)
            {
                string errorMessage = string.Format(Properties.Resources.SUBEXT_OpenPSGErrorMessage, fileVersion.Name);
                Library.ShowError(ex, errorMessage);
            }
        }

        //save the xml to vault
        private bool SavePlotListToVault(Folder selectFolder, File vaultFile, string fileName)
        {
            //create the local file in temp folder
            //the temp folder name is different from file vault file
            //so you can get the local file by vault file name
            FileInfo tempLocalFileInfo = CreateFileInTempFolder(fileName);
            try
            {
                //save print job to local file
                SaveToLocalPath(tempLocalFileInfo.FullName);

                //send local file to vault
                vaultFile = SentFileToVault(selectFolder, vaultFile, tempLocalFileInfo);

                //remember the file version
                m_plotListFileVersion = vaultFile.FileVersion;
                //update dialog title
                UpdateDialogCaption();
            }
            catch
            {
                throw;
            }
            finally
            {
                DeleteFileInTempFolder(tempLocalFileInfo);
            }

            return true;
        }
        
        /// <summary>
        /// Downloads the vault file to a temporary path and loads it. A .psg additionally triggers
        /// the dependency reconciliation below. The vault version is recorded for any extension
        /// once the download and load steps do not throw.
        /// </summary>
        private bool OpenPlotListFromVault(FileVersion fileVersion)
        {
            //create the local file in temp folder
            //the temp folder name is different from file vault file
            //so you can get the local file by vault file name
            FileInfo tempLocalFileInfo = CreateFileInTempFolder(fileVersion.Name);
            try
            {
                //get file from vault
                RequestWrapper.DownloadFileVersionRequestWrapper(fileVersion, tempLocalFileInfo.FullName, VaultUtils.CommandMultiSiteSyncProvider);

                //We should init the print job, if it's the first time open print job.
                if (m_printJob == null)
                {
                    InitPlotList(null);
                    Populate(true);
                }

                //open the file in progress bar
                //we must use this, because no-backgound work will force the window be moved to the front.
                if (string.Compare(Path.GetExtension(fileVersion.Name), m_xmlFilterExt, true) == 0)
                {
                    OpenInProgressBar(tempLocalFileInfo.FullName);
                }
                else if (string.Compare(Path.GetExtension(fileVersion.Name), m_psgFilterExt, true) == 0)
                {
                    try
                    {
                        // A source opened as a FileExplorerObject asks for the latest
                        // dependencies. Anything else, including a null m_selectedPSG, asks for
                        // those of this exact version.
                        bool isLatestVersion = (m_selectedPSG != null) && (m_selectedPSG.Source is FileExplorerObject);
                        PSGDependencies = GetDependeciesWrapper(fileVersion, isLatestVersion);
                        OpenInProgressBar(tempLocalFileInfo.FullName);
                    }
                    catch
                    {
                        // reset the plot list
                        InitPlotList(null);
                        PSGDependencies = new List<FileVersion.Dependency>();

                        // We should repopulate the plot list, 
                        // if open psg encounters an exception
                        Populate(true);
                    }

                    // The OpenInProgressBar function is an asynchronous function. 
                    // So the job doesn't finish work when this function returns. 
                    // So we start a new thread to wait for the result of the asynchronous function.
                    new MethodInvoker(delegate()
                    {
                        // With no pending rebuild handle, the reconciliation runs at once.
                        // Otherwise it waits without a timeout for the rebuild to signal.
                        if (null == m_rebuildResult || m_rebuildResult.AsyncWaitHandle.WaitOne())
                        {
                            // Control.BeginInvoke moves the list changes back to the UI thread
                            // that owns the grid and the print job.
                            this.BeginInvoke((MethodInvoker)delegate() 
                            {
                                // Remember the psg/b dirty state and recover it in later step
                                // Because after we add source, the psg/b is set dirty wrongly.
                                bool bCurDirty = m_printJob.Dirty;

                                // Adding runs before removing, so that the dependency children are
                                // present before sources outside the dependency set are dropped.
                                AddRelatedObjects(PSGDependencies);
                                
                                // filter the src add to plot manager is not the dependency of current psg/b
                                RemoveRelateObejcts(PSGDependencies);

                                // We should repopulate the plot list to reflect the
                                // dependency relationship, which will be missed in OpenInProgressBar.
                                Populate(true);
        
                                // Set this field to null to prepare the next psg/b opening process
                                m_rebuildResult = null;
                                // Set this field to null to prepare the next psg/b opening process
                                PSGDependencies = null;
                                
                                // Recover the psg/b dirty state
                                m_printJob.Dirty = bCurDirty;
                            });
                        }
                    }).BeginInvoke(null, null);
                    
                    
                }
                // The version is set after the load and before the caption update, so the caption
                // shows the vault path.
                m_plotListFileVersion = fileVersion;

                //update dialog title
                UpdateDialogCaption();
            }
            catch
            {
                throw;
            }
            finally
            {
                DeleteFileInTempFolder(tempLocalFileInfo);
            }

            return true;
        }

        /// <summary>
        /// Removes every source whose vault file, matched by file Id and not by version, is not a
        /// child in deps, together with all pages of its targets. Sources with no vault file
        /// version are kept.
        /// </summary>
        void RemoveRelateObejcts(List<FileVersion.Dependency> deps)
        {
            List<PlotSource> sourceToRemove = new List<PlotSource>();
            List<Page> pagesToRemove = new List<Page>();
            foreach (PlotSource item in m_printJob.Sources)
            {
                FileVersion fileForPlotSource = GetFileVersionFromPlotSource(item);
                if (fileForPlotSource != null)
                {
                    bool needToAddToRemoveList = true;
                    foreach (FileVersion.Dependency dep in deps)
                    {
                        if (dep.Child.File.Id == fileForPlotSource.File.Id)
                        {
                            needToAddToRemoveList = false;
                            break;
                        }
                    }
                    if (needToAddToRemoveList)
                    {
                        sourceToRemove.Add(item);
                        foreach (PlotFile layout in item.Targets)
                        {
                            foreach (Page page in layout.Pages)
                            {
                                pagesToRemove.Add(page);
                            }
                        }
                    }
                }
            }
            if (sourceToRemove.Count > 0)
            {
                // Pages are removed before their sources. The grid selection is then cleared, so
                // it cannot keep pointing at removed rows.
                m_printJob.Remove(pagesToRemove);
                m_printJob.Remove(sourceToRemove);
                m_plotListGridView.ClearSelection();
                m_plotListGridView.RefreshData();
            }
        }

        //Get the psg relationship from vault, and add them to plot list
        void AddRelatedObjects(List<FileVersion.Dependency> deps)
        {
            List<PlotSource> sourcesToAdd = new List<PlotSource>();
            foreach (FileVersion.Dependency item in deps)
            {
                bool needToAdd = true;
                foreach (PlotSource plotSource in m_printJob.Sources)
                {
                    FileVersion fileForPlotSource = GetFileVersionFromPlotSource(plotSource);
                    if (fileForPlotSource != null && fileForPlotSource.File.Id == item.Child.File.Id)
                    {
                        needToAdd = false;
                        break;
                    }
                }

                if(needToAdd)
                {
                    PlotSource source = UIUtil.SetPlotSource(new FileVersionExplorerObject(item.Child), false, false, false);
                    sourcesToAdd.Add(source);
                }
            }

            if (sourcesToAdd.Count > 0)
            {
                AddObjects(sourcesToAdd);
            }
        }

        //Get the fileVersion from plotsource
        FileVersion GetFileVersionFromPlotSource(PlotSource plotSource)
        {
            FileVersion fileForPlotSource = null;
            if (fileForPlotSource == null)
            {
                FileExplorerObject explorerObject = plotSource.Source as FileExplorerObject;
                if (explorerObject != null)
                {
                    fileForPlotSource = DocServices.Instance.GetFileByVersionId(explorerObject.File.Id).FileVersion;
                }
            }
            if (fileForPlotSource == null)
            {
                FileVersionExplorerObject explorerObject = plotSource.Source as FileVersionExplorerObject;
                if (explorerObject != null)
                {
                    fileForPlotSource = explorerObject.FileVersion;
                }
            }
            
            return fileForPlotSource;
        }

        //select the file from vault
        private SelectVaultEntityWrapper.Results SelectFileFromVault(bool isSaveDialog)
        {
            Folder rootFolder = RequestWrapper.GetRootFolderRequestWrapper();

            List<Filter> filterList = new List<Filter>();

            //Add psg filter first, and set it default
            filterList.Add(new Filter(Properties.Resources.SUBEXT_PSGFilter, m_psgFilterRega, m_psgFilterExt));

            if (!isSaveDialog)
            {
                filterList.Add(new Filter(Properties.Resources.SUBEXT_XmlFilter, m_xmlFilterRega, m_xmlFilterExt));
            }

            SelectVaultEntityWrapper.Settings settings = new SelectVaultEntityWrapper.Settings()
            {
                Title = isSaveDialog ? Properties.Resources.SUBEXT_SaveToVaultTitle : Properties.Resources.SUBEXT_OpenFromVaultTitle,
                //when open file from vault, dialog mode can be browse
                //when save file to vault, dialog mode must be save
                DialogMode = isSaveDialog ? SelectVaultEntityWrapper.Settings.Mode.Save : SelectVaultEntityWrapper.Settings.Mode.Browse,
                FilterList = filterList,
                CurrentFolder = rootFolder,
                DisplayRestrictionsFormAction = Connectivity.Explorer.Document.DuplicateFileUtil.DisplayRestrictionsForm,
                Multiselect = false,
                HelpContext = "ID_PLOTHELPMENU",
                PersistenceKey = isSaveDialog ? "SaveBatchPlotListDilaog" : "OpenBatchPlotListDilaog"
            };
            return new SelectVaultEntityWrapper().SelectVaultFiles(settings);
        }

        //create an temp file to save print job to local path
        private FileInfo CreateFileInTempFolder(string fileName)
        {
            DirectoryInfo tempDirectory = FileSystemRequest.GetTemporaryDirectory(Guid.NewGuid().ToString());
            string tempFilePath = Path.Combine(tempDirectory.FullName, fileName);
            FileInfo tempFileInfo = new FileInfo(tempFilePath);
            
            return tempFileInfo;
        }

        //delete the temp file
        private bool DeleteFileInTempFolder(FileInfo tempFileInfo)
        {
            if (tempFileInfo == null || tempFileInfo.Directory == null || (!tempFileInfo.Directory.Exists))
            {
                return false;
            }

            //if we cannot delete temp files, do nothing
            try
            {
                FileSystemRequest.DeleteLocalDirectory(tempFileInfo.Directory);
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Chooses among four cases by whether a vault file exists and by the local extension. An
        /// existing file is checked out and checked in again, and a missing one is added to
        /// selectFolder. A .psg carries dependencies built from the current sources, while an XML
        /// list carries none. Any other extension leaves vaultFile unchanged.
        /// </summary>
        private File SentFileToVault(Folder selectFolder, File vaultFile, FileInfo tempLocalFileInfo)
        {
            if (null != vaultFile)
            {
                if (string.Compare(Path.GetExtension(tempLocalFileInfo.FullName), m_xmlFilterExt, true) == 0)
                {
                    vaultFile = SaveFileToVaultWithDeps(vaultFile, tempLocalFileInfo.FullName, null);
                }
                else if (string.Compare(Path.GetExtension(tempLocalFileInfo.FullName), m_psgFilterExt, true) == 0)
                {
                    // When maintain psg/b file, we need to get its dependency
                    List<FileVersion.Dependency> deps = RequestWrapper.GetChildDependenciesRequestWrapper(vaultFile.FileVersion, false, false, Connectivity.Services.Document.File.Attributes.IsAttached, false);

                    // We list all dependencies(layout, material, texture etc) not only layout
                    List<FileVersion.Dependency> newDeps = GetSheetSetDeps(deps);

                    vaultFile = SaveFileToVaultWithDeps(vaultFile, tempLocalFileInfo.FullName, newDeps.ToArray());
                }
            }
            else
            {
                if (string.Compare(Path.GetExtension(tempLocalFileInfo.FullName), m_xmlFilterExt, true) == 0)
                {
                    vaultFile = AddFileToVaultWithDeps(selectFolder, tempLocalFileInfo.FullName, null);
                }
                else if (string.Compare(Path.GetExtension(tempLocalFileInfo.FullName), m_psgFilterExt, true) == 0)
                {
                    // A new file has no earlier dependencies, so every source with a vault file
                    // gets a fresh dependency entry.
                    List<FileVersion.Dependency> newDeps = GetSheetSetDeps(null);
                    vaultFile = AddFileToVaultWithDeps(selectFolder, tempLocalFileInfo.FullName, newDeps.ToArray());
                }
            }

            return vaultFile;
        }

        private File AddFileToVaultWithDeps(Folder selectFolder, string fileLocalFullPath, FileVersion.Dependency[] deps)
        {
            return RequestWrapper.AddFileRequestWrapper(selectFolder, fileLocalFullPath, Properties.Resources.SUBEXT_SavePSGComments, deps);
        }

        /// <summary>
        /// Checks out the latest version to the local path, then checks in the same path with the
        /// given dependencies. The File object passed in is returned to the caller.
        /// </summary>
        private File SaveFileToVaultWithDeps(File vaultFile, string fileLoalFullPath, FileVersion.Dependency[] deps)
        {
            RequestWrapper.CheckoutLatestFileVersionRequestWrapper(vaultFile, vaultFile.ParentFolders[0], 
                                               System.Environment.MachineName, fileLoalFullPath, Properties.Resources.SUBEXT_SavePSGComments, 
                                               (string)null, VaultUtils.CommandMultiSiteSyncProvider);
            RequestWrapper.CheckinFileVersionWithDependenciesRequestWrapper(vaultFile, Properties.Resources.SUBEXT_SavePSGComments, false, fileLoalFullPath, deps);
            return vaultFile;
        }

        //get the dependencies
        private List<FileVersion.Dependency> GetDependeciesWrapper(FileVersion fvs, bool getLatest)
        {
            FileAssociationTypeEnum fileAssociationTypes = FileAssociationTypeEnum.None;
            bool showHiddenDependencies = false;
            FileAssociationTypeEnum includedDependencyTypes = FileAssociationTypeEnum.UpToDate;
            bool showReleasedRevision = false;
            bool showAssociatedWFInfo = false;
            bool includeAttachments = true;
            bool showVersionDependencies = true;
            bool showLifecycleInfo = true;

            if (null == fvs)
            {
                return new List<FileVersion.Dependency>();
            }

            List<List<FileVersion.Dependency>> resultList = null;
            if (getLatest)
            {
                List<long> fileIDs = new List<long>() { fvs.File.Id };
                resultList = DocServices.Instance.GetLatestFileDependencyAssociations(ConnectionManager.Instance.Connection,
                    fileIDs.ToArray(), fileAssociationTypes, showHiddenDependencies, includedDependencyTypes, showReleasedRevision, showAssociatedWFInfo, includeAttachments, showLifecycleInfo);
            }
            else
            {
                List<long> fileIDs = new List<long>() { fvs.Id };
                // Because showVersionDependencies is always true, a non-consumable version that is
                // not the tip of its revision uses the second revision query with its extra flag
                // set. Every other version uses the plain revision query.
                if (showVersionDependencies && null != fvs && (!fvs.LifecycleInfo.IsConsumable) && (!fvs.RevisionInfo.IsTipVersionOfCurrentRevision))
                {
                    resultList = DocServices.Instance.GetRevisionFileDependencyAssociations2(ConnectionManager.Instance.Connection,
                        fileIDs.ToArray(), fileAssociationTypes, showHiddenDependencies, includedDependencyTypes, showReleasedRevision, showAssociatedWFInfo, includeAttachments, true, showLifecycleInfo);
                }
                else
                {
                    resultList = DocServices.Instance.GetRevisionFileDependencyAssociations(ConnectionManager.Instance.Connection,
                        fileIDs.ToArray(), fileAssociationTypes, showHiddenDependencies, includedDependencyTypes, showReleasedRevision, showAssociatedWFInfo, includeAttachments, showLifecycleInfo);
                }
            }
            // Only one Id is sent, so the first inner list is the answer. An empty outer list
            // becomes an empty dependency list.
            if (resultList.Count > 0)
                return resultList[0];
            else
                return new List<FileVersion.Dependency>();
        }

        //list all the Deps layout, materials, texture etc.
        private List<FileVersion.Dependency> GetSheetSetDeps(List<FileVersion.Dependency> originalDeps)
        {
            if (originalDeps == null)
            {
                originalDeps = new List<FileVersion.Dependency>();
            }

            List<FileVersion.Dependency> newDeps = new List<FileVersion.Dependency>();

            foreach (PlotSource item in m_printJob.Sources)
            {
                FileVersion fileForPlotSource = GetFileVersionFromPlotSource(item);

                if (fileForPlotSource != null)
                {
                    bool existedPlotSource = false;
                    foreach (FileVersion.Dependency dep in originalDeps)
                    {
                        if (dep.Child.File.Id == fileForPlotSource.File.Id)
                        {
                            existedPlotSource = true;
                            newDeps.Add(dep);
                            break;
                        }
                    }
                    if (!existedPlotSource)
                    {
                        FileVersion.Dependency newDep = new FileVersion.Dependency(null, fileForPlotSource, false, string.Empty, null, false, string.Empty);
                        newDeps.Add(newDep);
                    }
                }
            }

            return newDeps;
        }

        /// <summary>
        /// The field behind this property is static, so every dialog instance sees the same list.
        /// OpenPlotListFromVault sets it while opening a .psg and clears it to null once
        /// reconciliation finishes.
        /// </summary>
        public static List<FileVersion.Dependency> PSGDependencies
        {
            get { return m_PSGDependencise; }
            private set { m_PSGDependencise = value; }
        }

        #region IMessageFilter Members

        int IMessageFilter.HandleInComingCall(int dwCallType, IntPtr hTaskCaller, int dwTickCount, IntPtr lpInterfaceInfo)
        {
            // SERVERCALL_ISHANDLED
            return 0;
        }

        /// <summary>
        /// The same value is returned for every rejected call, whatever the tick count or reject
        /// type.
        /// </summary>
        int IMessageFilter.RetryRejectedCall(IntPtr hTaskCallee, int dwTickCount, int dwRejectType)
        {
            return 1000;
        }

        int IMessageFilter.MessagePending(IntPtr hTaskCallee, int dwTickCount, int dwPendingType)
        {
            // PENDINGMSG_WAITNOPROCESS
            return 1;
        }
        #endregion
    }
}
