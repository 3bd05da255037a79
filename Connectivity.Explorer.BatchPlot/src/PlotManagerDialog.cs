/*
 * Manages one plot list (a print job) behind a grid: creating, loading, adding pages, saving it to
 * a local XML file or back to the vault, and keeping the grid, sheet image combo, preview pane and
 * toolbar commands in step with it. The job in m_printJob is the shared state. InitPlotList and
 * UnloadPlotList reset it, RebuildPlotlist and AddPages fill it, and Populate pushes it into the
 * grid. Both save paths reapply watermark and stamp settings before writing. Preview uses a cache
 * of provider instances keyed by provider type, with one type marked current at a time.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Autodesk.DataManagement.Client.Framework.Forms;
using Autodesk.DataManagement.Client.Framework.Forms.Currency;
using Connectivity.Application.VaultBase;
using Connectivity.Common;
using Connectivity.Common.BatchPlot;
using Connectivity.Common.Utils;
using Connectivity.Explorer.BatchPlot.Properties;
using Connectivity.Explorer.BatchPlot.Util;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using IMessageFilter = Connectivity.Common.BatchPlot.IMessageFilter;
using File = Connectivity.Services.Document.File;
using FileVersion = Connectivity.Services.Document.FileVersion;
using Folder = Connectivity.Services.Document.Folder;

namespace Connectivity.Explorer.BatchPlot
{
	public partial class PlotManagerDialog : XtraExplorerDialog, IMessageFilter
	{
		/// <summary>
		/// Assigns a 16-pixel glyph to each toolbar command, taken from either the shared framework
		/// image set or the batch plot image set. The add button starts with the
		/// related-file-sheets image; ResetAddCmdItem later replaces it with the image of whichever
		/// add command was chosen.
		/// </summary>
		private void SetupImages()
		{
			m_newListCmdItem.Glyph = FrameworkImages.GetImage(FrameworkImages.ImageIds16.ObjectNew);
			m_openListCmdItem.Glyph = FrameworkImages.GetImage(FrameworkImages.ImageIds16.Open);
			m_openFromVaultCmdItem.Glyph = FrameworkImages.GetImage(FrameworkImages.ImageIds16.OpenVault);
			m_submitCmdItem.Glyph = FrameworkImages.GetImage(FrameworkImages.ImageIds16.SubmitToPlot);
			m_saveCmdItem.Glyph = FrameworkImages.GetImage(FrameworkImages.ImageIds16.Save);
			m_saveToVaultCmdItem.Glyph = FrameworkImages.GetImage(FrameworkImages.ImageIds16.SaveVault);
			m_exportCmdItem.Glyph = FrameworkImages.GetImage(FrameworkImages.ImageIds16.Export);
			m_printCmdItem.Glyph = FrameworkImages.GetImage(FrameworkImages.ImageIds16.Print);
			m_printPreviewCmdItem.Glyph = FrameworkImages.GetImage(FrameworkImages.ImageIds16.PreviewPage);

			m_copyCmdItem.Glyph = FrameworkImages.GetImage(FrameworkImages.ImageIds16.Copy);
			m_refreshCmdItem.Glyph = FrameworkImages.GetImage(FrameworkImages.ImageIds16.Refresh);
			m_detailsCmdItem.Glyph = BatchPlotImages.GetImage(BatchPlotImages.ImageIds16.PreviewWindowToggle);
			m_addCmdItem.Glyph = BatchPlotImages.GetImage(BatchPlotImages.ImageIds16.AddRelatedFileSheets);
			m_addFilesCmdItem.Glyph = FrameworkImages.GetImage(FrameworkImages.ImageIds16.AddFiles);
			m_addFoldersCmdItem.Glyph = BatchPlotImages.GetImage(BatchPlotImages.ImageIds16.AddFolders);
			m_addFileSheetsCmdItem.Glyph = BatchPlotImages.GetImage(BatchPlotImages.ImageIds16.AddRelatedFileSheets);

			m_addItemsCmdItem.Glyph = BatchPlotImages.GetImage(BatchPlotImages.ImageIds16.AddItems);
			m_addItemSheetsCmdItem.Glyph = BatchPlotImages.GetImage(BatchPlotImages.ImageIds16.AddRelatedItemSheets);

			m_removeCmdItem.Glyph = BatchPlotImages.GetImage(BatchPlotImages.ImageIds16.RemoveFiles);
			m_moveUpCmdItem.Glyph = BatchPlotImages.GetImage(BatchPlotImages.ImageIds16.PlotListMoveUp);
			m_moveDownCmdItem.Glyph = BatchPlotImages.GetImage(BatchPlotImages.ImageIds16.PlotListMoveDown);
			m_plotHelpTopicsCmdItem.Glyph = FrameworkImages.GetImage(FrameworkImages.ImageIds16.Help);
		}

		/// <summary>
		/// Refreshes the device combo first, then walks every page of the loaded job. Any page
		/// whose device is not an installed printer, and is not accepted by UIUtil as an extra
		/// device, falls back to the default printer. With no job loaded, only the combo is
		/// refreshed.
		/// </summary>
		private void OnPrinterChanged(object sender, EventArgs e)
		{
			RefreshDeviceComboBox();
			if (m_printJob != null)
			{
				foreach (Page page in m_printJob.Pages)
				{
					if (!PrinterUtil.IsPrinterInstalled(page.Device) && !UIUtil.UseExtraDevice(page))
					{
						page.Device = PrinterUtil.DefaultPrinter;
					}
				}
			}
		}

		/// <summary>
		/// Rebuilds the sheet combo from the current pages and decides whether the file icon column
		/// needs a new editor. Reads m_printJob.Pages, so a job must be loaded before this is
		/// called.
		/// </summary>
		private void PopulateImages()
		{
			m_sheetImageComboBox.Items.Clear();

			bool customfileTypeIcons = false;

			if (m_printJob.Pages != null && m_printJob.Pages.Count > 0)
			{
				// BeginUpdate and EndUpdate batch the additions so the combo redraws once, not
				// once per page.
				m_sheetImageComboBox.Items.BeginUpdate();
				foreach (Page p in m_printJob.Pages)
				{
					// Pages carrying the placeholder sheet name are left out of the combo. Each
					// other sheet is added with its name as both value and text, and image index
					// 0.
					if (p.Sheet != DefaultPrintHandler.NO_NAME_SHEET)
					{
						m_sheetImageComboBox.Items.Add(new ImageComboBoxItem(p.Sheet, p.Sheet, 0));
					}

					// One page whose file type has no tag in the file type image list, or a column
					// with no editor at all, is enough to force a new icon editor.
					if (!UIUtil.FileTypeImageList.CheckTag(p.FileType) || m_fileIconGridColumn.ColumnEdit == null)
					{
						customfileTypeIcons = true;
					}
				}
				m_sheetImageComboBox.Items.EndUpdate();


				if (customfileTypeIcons)
				{
					// The old editor is taken out of the grid's repository collection before the
					// replacement is added, so the collection does not keep unused editors.
					if (m_fileIconGridColumn.ColumnEdit != null && m_plotListGridControl.RepositoryItems.Contains(m_fileIconGridColumn.ColumnEdit))
					{
						m_plotListGridControl.RepositoryItems.Remove(m_fileIconGridColumn.ColumnEdit);
					}

					// The new editor is built from the file type image list as it stands now, with
					// each icon centred in its cell.
					var repositoryItemImageComboBox = UIUtil.FileTypeImageList.CreateRepositoryItem();
					repositoryItemImageComboBox.GlyphAlignment = HorzAlignment.Center;
					m_plotListGridControl.RepositoryItems.Add(repositoryItemImageComboBox);

					m_fileIconGridColumn.ColumnEdit = repositoryItemImageComboBox;
					m_fileIconGridColumn.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowOnlyInEditor;
				}
			}
		}

		/// <summary>
		/// Copies one changed setting from the page in the page setup panel to every other selected
		/// page. This runs only when at least two pages are selected and the panel has a page. The
		/// setting copied depends on which change type the panel reports. Example: the change type
		/// is Scale and three pages are selected, two with a different scale. Those two take the
		/// panel's scale and get status MultiSelected; the page that already matched is left alone.
		/// </summary>
		private void PopulateSelectedPages()
		{
			if (SelectedPages.Count < 2)
			{
				return;
			}

			var selectedPage = m_plotManagerPageSetup.Page;

			if (selectedPage == null)
			{
				return;
			}

			foreach (VaultPage page in SelectedPages)
			{
				if (page != null)
				{
					switch (m_plotManagerPageSetup.GetPageSetUpChangedType)
					{
						case PlotManagerPageSetup.PageSetUpChangedTypes.Color:
							if (page.Setup.Color != selectedPage.Setup.Color)
							{
								page.Setup.Color = selectedPage.Setup.Color;
								page.PageSetupStatus = PageSetup.SetupStatus.MultiSelected;
							}
							break;
						case PlotManagerPageSetup.PageSetUpChangedTypes.Device:
							if (page.Setup.Device != selectedPage.Setup.Device)
							{
								// The comparison reads Setup.Device, but the new value is written
								// through the page's own Device property.
								page.Device = selectedPage.Device;
								page.PageSetupStatus = PageSetup.SetupStatus.MultiSelected;
							}
							break;
						case PlotManagerPageSetup.PageSetUpChangedTypes.Orientation:
							if (page.Setup.Orientation != selectedPage.Setup.Orientation)
							{
								page.Setup.Orientation = selectedPage.Setup.Orientation;
								page.PageSetupStatus = PageSetup.SetupStatus.MultiSelected;
							}
							break;
						// For this change type, only the setup status itself is copied; no setting
						// value is copied.
						case PlotManagerPageSetup.PageSetUpChangedTypes.PageSetup:
							if (page.PageSetupStatus != selectedPage.PageSetupStatus)
							{
								page.PageSetupStatus = selectedPage.PageSetupStatus;
							}
							break;
						case PlotManagerPageSetup.PageSetUpChangedTypes.PlotSize:
							// Sizes are compared by their string form, so two size objects that
							// render the same text count as equal and are not copied.
							if (page.Setup.Size.ToString() != selectedPage.Setup.Size.ToString())
							{
								page.Size = selectedPage.Size;
								page.PageSetupStatus = PageSetup.SetupStatus.MultiSelected;
							}
							break;
						case PlotManagerPageSetup.PageSetUpChangedTypes.Scale:
							if (page.Setup.Scale != selectedPage.Setup.Scale)
							{
								page.Scale = selectedPage.Scale;
								page.PageSetupStatus = PageSetup.SetupStatus.MultiSelected;
							}
							break;
						default:
							break;
					}
				}
			}
		}

		/// <summary>
		/// Unloads any current list, then starts an empty job, named when a name is given. Clearing
		/// m_plotListFileVersion sends a later Save down the local path branch instead of saving to
		/// the vault.
		/// </summary>
		private void InitPlotList(string printJobName)
		{          
			UnloadPlotList();
			if (StringUtils.IsNullOrEmpty(printJobName))
			{
				m_printJob = new VaultPrintJob();
			}
			else
			{
				m_printJob = new VaultPrintJob(printJobName);
			}
			m_plotListFileVersion = null;
		}

		/// <summary>
		/// Does nothing if no job is loaded. Otherwise the job is dropped, the grid is unbound, the
		/// caption is updated, and the selection handler runs so views that depend on the selection
		/// show an empty state. An open message bar is also hidden.
		/// </summary>
		private void UnloadPlotList()
		{
			// If our job is null, then we have nothing to do
			if (m_printJob != null)
			{
				m_printJob = null;
				m_plotListGridView.ClearSelection();
				m_plotListGridControl.DataSource = null;
				UpdateDialogCaption();
				OnSelectionChanged(null, null);
				if(PopupMessageBarControl.Visible)
				{
					PopupMessageBarControl.Hide();
				}
			}
		}

		/// <summary>
		/// With refresh set, the grid is rebound to the job's page collection, the job name box is
		/// updated and each column's sort tag is reset. Either way, the sheet images and
		/// multi-selection edits are reapplied and the counter is updated. The grid view update
		/// bracket keeps all of this to one repaint.
		/// </summary>
		private void Populate(bool refresh)
		{
			m_plotListGridView.BeginUpdate();

			if (refresh)
			{
				m_plotListGridControl.DataSource = m_printJob.Pages;
				m_plotJobNameTextBox.Text = m_printJob.Name;

				ResetColumnsTag();
			}

			PopulateImages();
			PopulateSelectedPages();

			// The format string receives the visible row count and then the selected row count.
			m_objectCountStaticItem.Caption = string.Format(Resources.PlotManagerObjectCount, m_plotListGridView.RowCount, m_plotListGridView.SelectedRowsCount);

			m_plotListGridView.EndUpdate();
		}

		/// <summary>
		/// Chooses the save target. A file dialog is shown when saveAs is set, or when the job has
		/// neither a local path nor a vault version. Otherwise a list that came from the vault is
		/// saved back to the vault, and a list saved locally before is overwritten at its saved
		/// path.
		/// </summary>
		private void Save(bool saveAs)
		{
			string saveToPath = string.Empty;
			if (saveAs || (StringUtils.IsNullOrEmpty(m_printJob.SavedPath) && m_plotListFileVersion == null))
			{
				using (SaveFileDialog saveFileDialog = new SaveFileDialog())
				{
					saveFileDialog.Filter = Resources.XmlFilterString;

					if (!StringUtils.IsNullOrEmpty(m_printJob.SavedPath))
					{
						FileInfo fileInfo = new FileInfo(m_printJob.SavedPath);
						// The dialog opens in the folder of the earlier save only if that folder
						// still exists.
						if (Directory.Exists(fileInfo.DirectoryName))
						{
							saveFileDialog.InitialDirectory = fileInfo.DirectoryName;
						}
					}

					// File name cannot contain the following
					char[] invalidFileNameChars = (new char[] { '\"', '/', '?', '<', '>', '\\', ':', '*', '|' });

					// A job name holding any of these characters cannot be a file name, so the
					// dialog starts with "*.xml" instead.
					if (m_printJob.Name.IndexOfAny(invalidFileNameChars) == -1)
					{
						saveFileDialog.FileName = m_printJob.Name;
					}
					else
					{
						saveFileDialog.FileName = "*.xml";
					}

					// If the dialog is cancelled, saveToPath stays empty and nothing is written.
					if (saveFileDialog.ShowDialog() == DialogResult.OK)
					{
						saveToPath = saveFileDialog.FileName;
						SaveToLocalPath(saveToPath);
					}
				}
			}
			else
			{
				if (m_plotListFileVersion != null)
				{
					FileVersion latestFileVersion = RequestWrapper.GetLatestFileVersionRequestWrapper(m_plotListFileVersion.File, false);
					// Example: version 3 was loaded and the vault now holds version 5, so the user
					// is warned. Any answer other than Yes stops the save.
					if (latestFileVersion != null && m_plotListFileVersion.VersionNumber < latestFileVersion.VersionNumber)
					{
						if (Library.ShowMessage(Resources.SSM_Warning_SaveOldPSG, BatchPlotApp.Instance.DialogTitleText, ButtonConfiguration.YesNo) != DialogResult.Yes)
						{
							return;
						}
					}
					// Saves into the first parent folder of the loaded file, keeping the same file
					// and name.
					Folder saveToFolder = m_plotListFileVersion.File.ParentFolders[0];
					File saveToFile = m_plotListFileVersion.File;
					string plotListName = m_plotListFileVersion.Name;
					SavePlotListToVault(saveToFolder, saveToFile, plotListName);
				}
				else
				{
					saveToPath = m_printJob.SavedPath;
					SaveToLocalPath(saveToPath);
				}
			}
		}

		/// <summary>
		/// An empty path is a no-op. Watermark and stamp settings are reapplied to every page
		/// before the job is written, and then the caption is updated to match.
		/// </summary>
		private void SaveToLocalPath(string saveToPath)
		{
			if (!StringUtils.IsNullOrEmpty(saveToPath))
			{
				ApplySettings(true);
				m_printJob.Save(saveToPath);
				UpdateDialogCaption();
				if(PopupMessageBarControl.Visible)
				{
					PopupMessageBarControl.Hide();
				}
			}
		}

		/// <summary>
		/// Asks only when a job exists, is dirty and has at least one page. Choosing Yes calls
		/// Save(false), which still opens a file dialog if the list has never been saved.
		/// </summary>
		private void WarnSave()
		{
			if (m_printJob != null && m_printJob.Dirty && m_printJob.Pages.Count > 0)
			{
				if (Library.ShowMessage(string.Format(global::Connectivity.Explorer.BatchPlot.Properties.Resources.PlotListNotSaved, m_printJob.Name), BatchPlotApp.Instance.DialogTitleText, Autodesk.DataManagement.Client.Framework.Forms.Currency.ButtonConfiguration.YesNo) == DialogResult.Yes)
				{
					Save(false);
				}
			}
		}

		/// <summary>
		/// Enables commands from the grid's row and selection counts and the sign-in state. Save
		/// also needs the job to be dirty. Reads m_printJob, so a job must be loaded.
		/// </summary>
		internal void RefreshCmdEnableStatus()
		{
			bool IsSignedIn = BatchPlotApp.Instance.IsSignedIn;
			m_submitCmdItem.Enabled = m_plotListGridView.RowCount > 0;
			m_selectAllCmdItem.Enabled = m_plotListGridView.RowCount > 0;
			m_refreshCmdItem.Enabled = m_plotListGridView.RowCount > 0;
			m_saveAsCmdItem.Enabled = IsSignedIn && m_plotListGridView.RowCount > 0;
			m_saveToVaultCmdItem.Enabled = m_saveAsCmdItem.Enabled;

			m_saveCmdItem.Enabled = (m_plotListGridView.RowCount > 0 && m_printJob.Dirty) && IsSignedIn;
			m_copyCmdItem.Enabled = m_plotListGridView.SelectedRowsCount > 0;
			m_removeCmdItem.Enabled = m_plotListGridView.SelectedRowsCount > 0;
			// Move up requires a contiguous selection that excludes row 0. Move down requires a
			// contiguous selection that excludes the last row. Example: with rows 2 to 4 of 10
			// selected, both are enabled.
			m_moveUpCmdItem.Enabled = m_plotListGridView.SelectedRowsCount > 0 && !m_plotListGridView.IsRowSelected(0) && IsSelectedRowsContinuous();
			m_moveDownCmdItem.Enabled = m_plotListGridView.SelectedRowsCount > 0 && !m_plotListGridView.IsRowSelected(m_plotListGridView.RowCount - 1) && IsSelectedRowsContinuous();

			m_addCmdItem.Enabled = IsSignedIn;
			m_addFilesCmdItem.Enabled = IsSignedIn;
			m_addFoldersCmdItem.Enabled = IsSignedIn;
			m_addFileSheetsCmdItem.Enabled = IsSignedIn;
			m_openListCmdItem.Enabled = IsSignedIn;
			m_newListCmdItem.Enabled = IsSignedIn;

            // Login and logout buttons appear only when the app requires sign-in, and then just
            // one of the two is shown.
            if (BatchPlotApp.Instance.RequireSignIn)
            {
                // show only either the login or the logout button
                if (IsSignedIn)
                {
                    m_loginCmdItem.Visibility = BarItemVisibility.Never;
                    m_logoutCmdItem.Visibility = BarItemVisibility.Always;
                }
                else
                {
                    m_loginCmdItem.Visibility = BarItemVisibility.Always;
                    m_logoutCmdItem.Visibility = BarItemVisibility.Never;
                }
            }
            else
            {
                // draw nothing
                m_loginCmdItem.Visibility = BarItemVisibility.Never;
                m_logoutCmdItem.Visibility = BarItemVisibility.Never;
            }
		}

		/// <summary>
		/// Every known add handler is removed before the new one is attached, so one click runs
		/// exactly one add command. Removing a handler that was never attached has no effect. The
		/// glyph and hint are copied so the button shows the last add command chosen.
		/// </summary>
		private void ResetAddCmdItem(BarButtonItem newButtonItem, ItemClickEventHandler newClickHandler)
		{
			m_addCmdItem.ItemClick -= OnAddFiles;
			m_addCmdItem.ItemClick -= OnAddFolders;
			m_addCmdItem.ItemClick -= OnAddRelatedFile;
			m_addCmdItem.ItemClick -= OnAddItems;
			m_addCmdItem.ItemClick -= OnAddRelatedItem;

			m_addCmdItem.ItemClick += newClickHandler;
			m_addCmdItem.Glyph = newButtonItem.Glyph;
			m_addCmdItem.Hint = newButtonItem.Hint;
		}

		/// <summary>
		/// With refresh false, only pages whose watermark or stamp is not yet handled are
		/// processed. With refresh true, every page is processed. The non-short-circuit '|' still
		/// gives true when either side is true.
		/// </summary>
		private void ApplySettings(bool refresh)
		{
			if (m_printJob == null)
			{
				return;
			}
			System.Collections.Generic.List<Page> pagesToApplyWatermark = new System.Collections.Generic.List<Page>();
			foreach (Page page in m_printJob.Pages)
			{
				if (page.Watermark.Handled == false | refresh)
				{
					pagesToApplyWatermark.Add(page);
				}
				if (page.Stamp.Handled == false | refresh)
				{
					PlotOptionSettings.SetPlotStamp(page, true);
				}
			}
			// Watermarks are applied in one call for all collected pages, while stamps are set
			// page by page inside the loop.
			PlotOptionSettings.SetWatermark(pagesToApplyWatermark.ToArray(), true);
		}

		/// <summary>
		/// Null data or a null restriction list leaves everything unchanged. On success with a job,
		/// the current list is replaced and fully repopulated.
		/// </summary>
		private void RebuildPlotlist(VaultPrintJobRebuildResult data)
		{
			if (data == null || data.RestrictionPairs == null)
			{
				return;
			}

			if (data.PrintJob != null && data.Status == VaultPrintJobRebuildResult.RebuildResultStatus.Success)
			{
				UnloadPlotList();

				m_printJob = data.PrintJob;
				UpdateDialogCaption();

				// this will refresh the list grid and the job name text box
				Populate(true);
				OnSelectionChanged(this, null);
			}

			// Restrictions are reported only for lists not loaded from the vault. This check runs
			// after any replacement above.
			if (m_plotListFileVersion != null)
			{
				return;
			}

			// One restriction is shown as a plain message box with its reason. The box is an error
			// box if every source failed.
			if (data.RestrictionPairs.Count == 1)
			{
				string Message = (data.RestrictionPairs[0] as RestrictionsDialog.RestrictionReasonPair).Reason;

				if (data.ErrorCode == VaultPrintJobRebuildResult.RebuildResultErrorCode.AllSourcesFailed)
				{
					Library.ShowError(Message, global::Connectivity.Explorer.BatchPlot.BatchPlotApp.Instance.DialogTitleText);
				}
				else
				{
					Library.ShowMessage(Message, global::Connectivity.Explorer.BatchPlot.BatchPlotApp.Instance.DialogTitleText);
				}
			}
			else if (data.RestrictionPairs.Count > 1)
			{
				// Two or more restrictions are shown in a restrictions dialog with only an OK
				// button. It is a warning, or an error if every source failed.
				RestrictionsDialog dialog = new RestrictionsDialog(new System.Collections.ArrayList(data.RestrictionPairs));
				dialog.ItemsDisplay = true;
				dialog.Buttons = RestrictionsDialog.ButtonConfiguration.OK;
				dialog.Type = RestrictionsDialog.DialogType.Warning;

				if (data.ErrorCode == VaultPrintJobRebuildResult.RebuildResultErrorCode.AllSourcesFailed)
				{
					dialog.Type = RestrictionsDialog.DialogType.Error;
				}

				string topMessage = global::Connectivity.Explorer.BatchPlot.Properties.Resources.LoadRestrictionInfo;
				string restrictionInfoMessage = global::Connectivity.Explorer.BatchPlot.Properties.Resources.LoadRestrictionList;

				dialog.SetMessagesExplicit(global::Connectivity.Explorer.BatchPlot.BatchPlotApp.Instance.DialogTitleText, topMessage, string.Empty, restrictionInfoMessage);
				dialog.ShowDialog();
			}
		}

		/// <summary>
		/// Null data, null restrictions or a null page list leave the job unchanged. The two
		/// no-file error codes each show a message and stop.
		/// </summary>
		private void AddPages(VaultPrintJobAddPagesResult data)
		{
			if (data == null || data.RestrictionPairs == null || data.NewPages == null)
			{
				return;
			}

			if (data.ErrorCode == VaultPrintJobAddPagesResult.AddPagesResultErrorCode.NoRelatedPlotableFilesExist)
			{
				Library.ShowMessage(global::Connectivity.Explorer.BatchPlot.Properties.Resources.RelatedAndNoFilesExist, BatchPlotApp.Instance.DialogTitleText);
				return;
			}

			if (data.ErrorCode == VaultPrintJobAddPagesResult.AddPagesResultErrorCode.NoPlottableFilesExist)
			{
				Library.ShowMessage(global::Connectivity.Explorer.BatchPlot.Properties.Resources.NoFilesExist, BatchPlotApp.Instance.DialogTitleText);
				return;
			}

			DialogResult dialogResult = DialogResult.Cancel;
			if (data.RestrictionPairs.Count > 0)
			{
				RestrictionsDialog dialog = new RestrictionsDialog(new System.Collections.ArrayList(data.RestrictionPairs));
				dialog.ItemsDisplay = true;
				string topMessage = global::Connectivity.Explorer.BatchPlot.Properties.Resources.AddPagesRestrictionInfo;
				string restrictionQuestion = global::Connectivity.Explorer.BatchPlot.Properties.Resources.AddPagesRestrictionQuestion;
				string restrictionInfoMessage = global::Connectivity.Explorer.BatchPlot.Properties.Resources.RefreshRestricionList;

				// When every file failed, the dialog offers only OK, so the result is never Yes
				// and no pages are added. Otherwise the user chooses with Yes or No.
				if (data.ErrorCode == VaultPrintJobAddPagesResult.AddPagesResultErrorCode.AllFilesFailed)
				{
					dialog.Buttons = RestrictionsDialog.ButtonConfiguration.OK;
					dialog.Type = RestrictionsDialog.DialogType.Error;
					topMessage = global::Connectivity.Explorer.BatchPlot.Properties.Resources.AddPagesAllFilesFailedRestrictionInfo;
					restrictionQuestion = string.Empty;
				}
				else
				{
					dialog.Buttons = RestrictionsDialog.ButtonConfiguration.YesNo;
					dialog.Type = RestrictionsDialog.DialogType.Warning;
				}

				dialog.SetMessagesExplicit(global::Connectivity.Explorer.BatchPlot.BatchPlotApp.Instance.DialogTitleText, topMessage, restrictionQuestion, restrictionInfoMessage);
				dialogResult = dialog.ShowDialog();
			}

			// Pages are added when there were no restrictions or the user answered Yes.
			if (data.RestrictionPairs.Count == 0 || dialogResult == DialogResult.Yes)
			{
				foreach (VaultPage newPage in data.NewPages)
				{
					m_printJob.Pages.Add(newPage);
					// Each page's print order is the job's page count after the page is added, so
					// orders start at 1. Example: a job with 4 pages that gains two gives them 5
					// and 6.
					newPage.PrintOrder = (uint)m_printJob.Pages.Count;
				}

				// The new sources are appended even when no pages were added. The grid is
				// refreshed and the form shown only if at least one page was added.
				m_printJob.Sources.AddRange(data.NewSources);

				if (data.NewPages.Count > 0)
				{
					m_plotListGridView.RefreshData();
					Populate(false);
					UIUtil.ShowForm(this);
				}
			}
		}
		
		/// <summary>
		/// A null page hides the preview pane. Otherwise the page's associated DWF page is
		/// previewed when it has one.
		/// </summary>
		private void OnPreview(Page page)
		{
			if (page == null)
			{
				m_previewGroupBox.Visible = false;
				return;
			}

			// Always the DWF page for preview.
			VaultPage currentPage = page as VaultPage;
			Page dwfPage = currentPage.AssociatedDwfPage == null ? page : currentPage.AssociatedDwfPage;

			try
			{
				// A print handler is created for the file only to ask which preview provider type
				// fits the page, and it is disposed right after.
				IPrintHandler printHandler = BatchPlotApp.Instance.PrintHandlerManager.CreateInstance(dwfPage.File.FullName);
				Type type = printHandler.GetPlotPreviewProvider(dwfPage);
				UIUtil.DisposePrinterHandler(printHandler);

				// The default provider previews the original page rather than the DWF page.
				if (type == typeof(DefaultPlotPreviewProvider))
				{
					dwfPage = page;
				}
				// The provider control is switched only when the provider type changes. The cached
				// instance of that type then receives the page and fills the group box.
				if (m_currentPlotPreviewProvider != type)
				{
					SwitchPlotPreviewControl(type);
				}

				if (type != null)
				{
					if (m_hashPreviewProviderToInstance.ContainsKey(type))
					{
						m_hashPreviewProviderToInstance[type].Page = dwfPage;
						m_previewGroupBox.Controls.Add(m_hashPreviewProviderToInstance[type].Control);
						Autodesk.DataManagement.Client.Framework.Forms.SkinUtils.WinFormsTheme.Instance.ApplyTheme(m_previewGroupBox);
						m_hashPreviewProviderToInstance[type].Control.Dock = DockStyle.Fill;
					}
				}
			}
			catch
			{
				m_previewGroupBox.Visible = false;
			}			
			finally
			{
				// Returns focus to the dialog and activates it unless the dialog is minimized.
				if (WindowState != FormWindowState.Minimized)
				{
					Focus();
					Activate();
				}
			}
		}

		/// <summary>
		/// Detaches and closes the current provider's control, but keeps its instance in the cache.
		/// The provider for the new type is taken from the cache, or is built once through its
		/// parameterless constructor under a wait cursor and then cached. The group box title and
		/// the current type are updated last.
		/// </summary>
		private void SwitchPlotPreviewControl(Type type)
		{
			if (m_currentPlotPreviewProvider != null)
			{
				m_previewGroupBox.Controls.Remove(m_hashPreviewProviderToInstance[m_currentPlotPreviewProvider].Control);
				m_hashPreviewProviderToInstance[m_currentPlotPreviewProvider].Close();
			}

			IPlotPreviewProvider previewProvider = null;
			if (m_hashPreviewProviderToInstance.ContainsKey(type))
			{
				previewProvider = m_hashPreviewProviderToInstance[type];
			}
			else
			{
				using (CurrentCursorChanger changer = new CurrentCursorChanger(Cursors.WaitCursor))
				{
					previewProvider = (UserControl)type.GetConstructor(Type.EmptyTypes).Invoke(new object[] { }) as IPlotPreviewProvider;
					m_hashPreviewProviderToInstance.Add(type, previewProvider);
				}
			}
			m_previewGroupBox.Text = previewProvider.Title;
			m_currentPlotPreviewProvider = type;
		}

		/// <summary>
		/// Marks every column as unsorted by storing ColumnSortOrder.None in its Tag.
		/// </summary>
		private void ResetColumnsTag()
		{
			foreach (GridColumn column in m_plotListGridView.Columns)
			{
				column.Tag = ColumnSortOrder.None;
			}
		}

		/// <summary>
		/// The selection counts as contiguous when the gap between the first and last selected row
		/// indices equals the count minus one. Example: rows 2, 3, 4 give 4-2=2, which equals 3-1,
		/// so true. Rows 1 and 3 give 3-1=2, which does not equal 1, so false.
		/// </summary>
		private bool IsSelectedRowsContinuous()
		{
			return (m_plotListGridView.SelectedRowsCount - 1 == (m_plotListGridView.GetSelectedRows()[m_plotListGridView.SelectedRowsCount - 1] - m_plotListGridView.GetSelectedRows()[0]));
		}

		/// <summary>
		/// Raises the selection-changing flag; EndSelectionChange clears it again.
		/// </summary>
		private void BeginSelectionChange()
		{
			m_selectionChanging = true;
		}

		private void EndSelectionChange()
		{
			m_selectionChanging = false;
		}
	}
}
