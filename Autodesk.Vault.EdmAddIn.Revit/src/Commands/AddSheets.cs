/*
 * Adds sheets from the active Revit model to the vault as a sheet set, either directly under a
 * progress dialog or by queuing a job-server job. OnExecute runs four steps in a fixed order: save
 * the model to the vault, collect choices in the ManageSheets dialog, check the job server, then
 * publish. It stops at the first step that fails. The fields carry state between the steps:
 * m_currentVaultFileVersion is set while saving and used when publishing, and m_viewModel holds
 * the user's choices and, on the direct path, the outcome written by the background work.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.DataManagement.Client.Framework.Currency;
using Autodesk.DataManagement.Client.Framework.Forms;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Vault.EdmAddIn.Revit.Biz;
using Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils;
using Autodesk.Vault.EdmAddIn.Revit.Resources;
using Autodesk.Vault.EdmAddIn.Revit.Views.AddSheets;
using Connectivity.Application.VaultBase;
using Connectivity.Common;
using Connectivity.Services.Document;
using DynamoService;
using Autodesk.Vault.EdmAddIn.Revit.ViewModels.AddSheets;

namespace Autodesk.Vault.EdmAddIn.Revit.Commands
{
    [Transaction(TransactionMode.Manual), Regeneration(RegenerationOption.Manual)]
    class AddSheets : VaultCommand
    {
        /// <summary>
        /// Set by PublishToVaultBackground just before the dialog opens, so progressDlg_DoWork can
        /// pass it to the sheet helper for progress reporting.
        /// </summary>
        private CommonProgressDlg m_commonProgressReporter = null;

        ManageSheetsViewModel m_viewModel;

        /// <summary>
        /// Vault version that the sheets are published against; it is the previous version when the
        /// model is checked out to the current user.
        /// </summary>
        FileVersion m_currentVaultFileVersion;

        /// <summary>
        /// Saving comes first because both publishing paths need the vault file version it
        /// produces. A cancelled dialog yields Cancelled, while the other failures yield Failed.
        /// </summary>
        public override Result OnExecute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            if (!SaveCurrentFileToVault(commandData.Application.ActiveUIDocument))
                return Result.Failed;

            // 实例化 ViewModel类并弹出窗体输入信息  
            if (!CollectUserInput())
                return Result.Cancelled;

            // 是否启用了JobServer,并且当前机器有 JobServer在工作  
            if (!CheckJobServerState())
                return Result.Failed;

            // 在选择的文件中添加sheets 
            if (!AddSheetsForCurrentFile())
                return Result.Failed;


            return Result.Succeeded;
        }

        public override bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            if (!base.IsCommandAvailable(applicationData, selectedCategories))
                return false;

            // The command also reads the active document at run time, so it stays disabled when no
            // document is open.
            if (null == applicationData.ActiveUIDocument)
                return false;

            return true;
        }

        bool CollectUserInput()
        {
            // A new view model is built on each run, so no choices carry over from an earlier
            // invocation except through PersistPublishOptions.
            m_viewModel = new ManageSheetsViewModel(RevitContextApplication.ActiveUIDocument.Document);

            var manageSheetsUi = new ManageSheets(m_viewModel);
            if (manageSheetsUi.ShowDialog() != DialogResult.OK)
                return false;

            // The options are persisted as soon as the dialog returns OK, before the selection
            // check, so they are kept even when no sheet was chosen.
            m_viewModel.PersistPublishOptions();

            // A null or empty selection shows an error and returns false, which OnExecute reports
            // as Cancelled.
            if ((null == m_viewModel.SelectedViewIds) || (m_viewModel.SelectedViewIds.Count <= 0))
            {
                Library.ShowError(Resources.Resources.AddSheet_NoSheetToAdd, Resources.Resources.AddSheetsGenericDialogTitle);
                return false;
            }

            return true;
        }

        bool CheckJobServerState()
        {
            // The check applies only when the user chose the job server; the direct path never
            // needs it.
            if (!m_viewModel.UseJobServer)
                return true;

            var jobProcessor = ClassFactory.Resolve<IJobProcessor>();
            if (jobProcessor.IsJobServerEnable())
                return true;

            var vdf = ClassFactory.Resolve<IVDF>();

            vdf.ShowError(Resources.Resources.JobServerIsDisableForAddSheets, string.Empty);

            return false;
        }

        /// <summary>
        /// Returns false, which makes the command fail, when the save service returns no file.
        /// </summary>
        bool SaveCurrentFileToVault(UIDocument currentUIDocument)
        {
            File addedFile = null;
            var saveFileBiz = ClassFactory.Resolve<ISaveFileBiz>();
            addedFile = saveFileBiz.SaveFile(currentUIDocument);

            if (null == addedFile)
                return false;

            m_currentVaultFileVersion = addedFile.FileVersion;

            var vaultFile = ClassFactory.Resolve<IVaultFile>();

            // For example, with version 5 checked out to the current user, sheets are published
            // against version 4.
            if (vaultFile.IsCheckedOutByMe(addedFile, string.Empty))
            {
                // The first version has no earlier version to fall back to, so the command stops.
                if (m_currentVaultFileVersion.VersionNumber <= 1)
                    return false;

                m_currentVaultFileVersion = addedFile.GetFileVersion(ConnectionManager.Instance.Connection, m_currentVaultFileVersion.VersionNumber - 1);
            }

            return true;
        }

        /// <summary>
        /// On the job-server path, true means only that the job was queued; its outcome is not
        /// awaited here.
        /// </summary>
        bool AddSheetsForCurrentFile()
        {
            if (!m_viewModel.UseJobServer)
            {
                PublishToVaultBackground();

                // Result and ErrorMessage are written by progressDlg_DoWork while the dialog runs;
                // an empty message is replaced by the generic one.
                if (!m_viewModel.Result)
                {
                    if (string.IsNullOrEmpty(m_viewModel.ErrorMessage))
                        m_viewModel.ErrorMessage = Resources.Resources.AddSheet_CommonError;

                    Library.ShowMessage(m_viewModel.ErrorMessage, Resources.Resources.AddSheetsRibbonBarText, DataManagement.Client.Framework.Forms.Currency.ButtonConfiguration.OK);

                    return false;
                }
            }
            else
            {
                // The target path is the sheet set's vault location plus its name and extension,
                // for example a location with "Set1" and ".dwfx" giving Set1.dwfx in that folder.
                var sheetViewPath = new VaultFilePathAbsolute(m_viewModel.ActiveSheetSetConfiguration.VaultLocation, m_viewModel.ActiveSheetSetConfiguration.SheetSetName + m_viewModel.ActiveSheetSetConfiguration.Extension);

                var sheetSelectedInfoList = GetSelectedSheetInfos();

                //添加recentJob任务 ,将选择的sheets信息,发布到vault里面
                var jobProcessor = ClassFactory.Resolve<IJobProcessor>();

                // This path passes the view model's own SheetNamePrefix, whereas the direct path
                // takes the prefix from the active sheet set configuration.
                jobProcessor.AddSheetsJob(m_currentVaultFileVersion, sheetViewPath.FullPath, m_viewModel.SheetNamePrefix
                    , sheetSelectedInfoList.ToArray(), m_viewModel.SheetPublishOptions);
            }

            return true;
        }

        /// <summary>
        /// 在后台添加sheets
        /// </summary>
        void PublishToVaultBackground()
        {
            string title = Resources.Resources.AddSheetsRibbonBarText;
            string message = Resources.Resources.AddSheetsRibbonBarText;
            // The dialog raises DoWork, which does the actual publishing; AddSheetsForCurrentFile
            // reads the outcome from the view model once this returns.
            using (var progressWatcher = new CommonProgressDlg(title, message))
            {
                m_commonProgressReporter = progressWatcher;
                progressWatcher.AllowCancel = true;
                progressWatcher.DoWork += progressDlg_DoWork;
                progressWatcher.ShowDialog();
            }
        }

        /// <summary>
        /// Builds the sheet list shared by both publishing paths and returns an empty list when
        /// nothing qualifies.
        /// </summary>
        List<SelectedSheetInfo> GetSelectedSheetInfos()
        {
            var toPublishSheetViewIdList = new List<SelectedSheetInfo>();

            foreach (var baseSheetViewModel in m_viewModel.ActiveSheetSetConfiguration.SheetSelections)
            {
                // Entries of any other type and unselected entries are skipped, and Enabled is the
                // inverse of the entry's Disabled flag.
                var sheetViewModel = baseSheetViewModel as ManageSheetsViewModel.InternalSheetConfiguration;
                if (null != sheetViewModel && sheetViewModel.Selected)
                {
                    toPublishSheetViewIdList.Add(new SelectedSheetInfo()
                    {
                        SheetId = sheetViewModel.SheetId,
                        Enabled = !sheetViewModel.Disabled,
                        ExistingSheetMasterId = sheetViewModel.ExistingSheetMasterId
                    });
                }
            }

            return toPublishSheetViewIdList;
        }

        /// <summary>
        /// All inputs are read from the view model and fields at the start; any exception is
        /// recorded in the view model instead of being thrown, so the caller can show it.
        /// </summary>
        void progressDlg_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            var revitDoc = RevitContextApplication.ActiveUIDocument.Document;
            var sheetViewPath = new VaultFilePathAbsolute(m_viewModel.ActiveSheetSetConfiguration.VaultLocation, m_viewModel.ActiveSheetSetConfiguration.SheetSetName + m_viewModel.ActiveSheetSetConfiguration.Extension);
            var sheetNamePrefix = m_viewModel.ActiveSheetSetConfiguration.SheetNamePrefix;

            var selectedSheetInfoList = GetSelectedSheetInfos();

            var publishOption = m_viewModel.SheetPublishOptions;

            try
            {
                var addSheetHelper = ClassFactory.Resolve<IAddSheetHelper>();

                addSheetHelper.AddSheets(revitDoc, m_currentVaultFileVersion, sheetViewPath, sheetNamePrefix
                    , selectedSheetInfoList.ToArray(), publishOption, m_commonProgressReporter);

                m_viewModel.Result = true;
            }
            catch (RevitCommonUtilsException exception)
            {
                m_viewModel.Result = false;
                m_viewModel.ErrorMessage = exception.Message;
            }
            catch (Exception exception)
            {
                m_viewModel.Result = false;
                m_viewModel.ErrorMessage = exception.Message;
            }
        }
    }
}
