/*
 * Runs the upload of a root document and its references behind a cancellable progress dialog.
 * DoWork shows the dialog, whose work handler builds the file reference tree, prompts about
 * skipped links and locked children, resolves the tree and uploads it. The uploaded file is kept
 * in m_savedFile for DoWork to return. Progress is counted in task units, one for building the
 * tree plus two per node, and advanced by OnTaskCompleted. The resolver and uploader call
 * OnTaskCompleted back, and it throws BizCancelException once the user cancels or declines a
 * prompt. Errors are logged, shown for non-workshared roots and mark the work cancelled;
 * cancellations are only logged, and either way the result stays null.
 */
using Autodesk.DataManagement.Client.Framework;
using Autodesk.DataManagement.Client.Framework.Forms.Currency;
using Autodesk.Vault.EdmAddIn.Revit.AddinIOC;
using Autodesk.Vault.EdmAddIn.Revit.Applications;
using Autodesk.Vault.EdmAddIn.Revit.Applications.EventHandlers;
using Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils;
using Connectivity.Common;
using Connectivity.Services.Document;
using Connectivity.Services.Foundation;
using DataManagement.Common.Logging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils.Objects;

namespace Autodesk.Vault.EdmAddIn.Revit.Common.Impl
{
    internal class CommonFileSaveWorker
    {
        private IFileReferenceManager _fileReferenceManager;
        private IFileReferenceResolver _fileReferenceResolver;
        private IFileUploader _fileUploader; 
        private RevitCommonUtils.IVaultMapping _vaultMapping;
        private RevitCommonUtils.IFileSystem _fileSystem;
        private IAppPreferences _appPreferences;
        private IUserDialog _userDialog;
        private RevitCommonUtils.IVDF _vdf;
        private IRevitDoc _revitDoc;

        private ICommonProgressReporter m_commonProgressReporter;
        private bool m_doWorkEventHandlerResult = false;
        private File m_savedFile = null;

        // The number of tasks in total needed to be completed.
        int m_totalTasksCount;
        // The count of tasks completed.
        int m_totalTasksCompleted = 0;
        // The units needed to complete the tasks to generate reference tree.
        const int UnitsForGeneratingFileReferenceTree = 1;

        /// <summary>
        /// The root document description from CommonFileSaveHelper; it supplies the paths, the
        /// workshared and mapping flags and the check-out options for the whole run.
        /// </summary>
        private RootDocumentInfo m_rootDocInfo;
        private bool m_cancelled = false;
        /// <summary>
        /// Set when the user declines the skipped-links warning; OnTaskCompleted turns it into a
        /// BizCancelException at the next progress report.
        /// </summary>
        private bool m_internalCancelling = false;

        public CommonFileSaveWorker(IFileReferenceManager fileReferenceManager, IFileReferenceResolver fileReferenceResolver, IFileUploader fileUploader, RevitCommonUtils.IVaultMapping vaultMapping, RevitCommonUtils.IFileSystem fileSystem,
            IAppPreferences appPreferences, IUserDialog userDialog, RevitCommonUtils.IVDF vdf, IRevitDoc revitDoc, RootDocumentInfo rootDocInfo)
        {
            _fileReferenceManager = fileReferenceManager;
            _fileReferenceResolver = fileReferenceResolver;
            _fileUploader = fileUploader;

            _vaultMapping = vaultMapping;
            _fileSystem = fileSystem;

            _appPreferences = appPreferences;
            _userDialog = userDialog;

            _vdf = vdf;
            _revitDoc = revitDoc;

            m_rootDocInfo = rootDocInfo;
        }

        /// <summary>
        /// ShowDialog is modal, so DoWork returns only after the dialog closes; m_savedFile is then
        /// the uploaded file or null.
        /// </summary>
        public File DoWork()
        {
            string captionInfo = Resources.Resources.SaveFileToVaultProgressTitle;
            string progressInfo = Resources.Resources.GeneratingFileHierarchy;
            using (CommonProgressDlg commonProgressDlg = new CommonProgressDlg(captionInfo, progressInfo))
            {
                // Stored before the handlers are wired up because OnTaskCompleted reads it for
                // cancellation and progress.
                this.m_commonProgressReporter = commonProgressDlg;
                commonProgressDlg.AllowCancel = true;
                commonProgressDlg.DoWork += new DoWorkEventHandler(DoWorkEventHandler);
                commonProgressDlg.RunWorkerCompleted += new RunWorkerCompletedEventHandler(RunWorkerCompletedHandler);
                commonProgressDlg.ShowDialog();
            }

            return m_savedFile;
        }

        private void DoWorkEventHandler(object sender, DoWorkEventArgs e)
        {
            try
            {
                // Reset so that any failure below leaves the result null.
                m_savedFile = null;

                RevitAddinUtils.Objects.FileReferenceTree referenceTree = InitializeReferencesTree();
                // Throws BizCancelException if the user refuses to continue with locked children,
                // which ends the work without an error dialog.
                CheckLockedRSChildrenWithUI(referenceTree);

                // Visualization settings come from the user preferences and are passed through to
                // the uploader.
                VizOptions vizOption = new VizOptions();
                vizOption.DwfOption = _appPreferences.VisualizationAttachmentStatus;
                vizOption.CreateVisualFileForAll = _appPreferences.CreateVisualizationFileForAll;

                using (RevitCommonUtils.TempFolderScope tempDirScope = new RevitCommonUtils.TempFolderScope())
                {
                    // Resolve file reference tree: mapping referenced file to vault file, generate dwf file and filter useless child files
                    this._fileReferenceResolver.Resolve(referenceTree, this.OnTaskCompleted);

                    // Create all files on server and create new version file for existing one.
                    m_savedFile = _fileUploader.UploadFile(referenceTree, m_rootDocInfo.KeepNonWorksharedFileCheckOut, tempDirScope.Directory.FullName, Resources.Resources.CheckedOutFromAddOperation, Resources.Resources.CheckedInFromAddOperation, vizOption, OnTaskCompleted, m_rootDocInfo.KeepDWFLinksCheckedOut);
                    // Reached only when resolve and upload both finished without throwing.
                    m_doWorkEventHandlerResult = true;
                }
            }
            catch (RevitFileOverwriteException ex)
            {
                // Error dialogs are shown only for non-workshared roots; for a workshared root the
                // error is only logged. Every handler below also marks the work cancelled.
                if (!m_rootDocInfo.IsWorkShared)
                {
                    StringBuilder stringBuilder = new StringBuilder();
                    // The overwrite message is formatted with the exception's message and shown in
                    // a new RevitFileOverwriteException that also carries the original exception.
                    stringBuilder.AppendLine(String.Format(Resources.Resources.VaultFileNewVersionAvailable, ex.Message));
                    _vdf.ShowError(new RevitFileOverwriteException(stringBuilder.ToString(), ex), string.Empty);
                }

                m_cancelled = true;
                e.Cancel = true;

                Logger.LogError(ex);
            }
            catch (RevitFileMovedRenamedOverwriteException ex)
            {
                if (!m_rootDocInfo.IsWorkShared)
                {
                    StringBuilder stringBuilder = new StringBuilder();
                    // A moved or renamed conflict uses its own message but is shown through the
                    // same RevitFileOverwriteException wrapper.
                    stringBuilder.AppendLine(String.Format(Resources.Resources.VaultFileMovedRenamedOutofDate, ex.Message));
                    _vdf.ShowError(new RevitFileOverwriteException(stringBuilder.ToString(), ex), string.Empty);
                }

                m_cancelled = true;
                e.Cancel = true;

                Logger.LogError(ex);
            }
            catch (RevitAddinUtilsException ex)
            {
                if (!m_rootDocInfo.IsWorkShared)
                {
                    _vdf.ShowError(ex, string.Empty);
                }

                m_cancelled = true;
                e.Cancel = true;

                Logger.LogError(ex);
            }
            catch (Biz.BizCancelException ex)
            {
                // A cancellation, whether from the dialog or from the skipped-link or locked-child
                // prompts, is logged without any dialog.
                m_cancelled = true;
                e.Cancel = true;

                Logger.LogError(ex);
            }
            catch (Exception ex)
            {
                // Any other failure is shown as it is for non-workshared roots.
                if (!m_rootDocInfo.IsWorkShared)
                {
                    _vdf.ShowError(ex, string.Empty);
                }

                m_cancelled = true;
                e.Cancel = true;

                Logger.LogError(ex);
            }
        }

        private void RunWorkerCompletedHandler(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // Releases the named semaphore from DocumentClosing when one exists; otherwise
                // OpenExisting throws WaitHandleCannotBeOpenedException, which is ignored so
                // completion goes on.
                Semaphore semaphore = Semaphore.OpenExisting(DocumentClosing.AppClosingSemaphoreName);
                semaphore.Release();
            }
            catch (WaitHandleCannotBeOpenedException)
            {
            }

            // Copies the dialog's cancelled state into m_cancelled, alongside the flag already set
            // by the error handlers.
            if (e.Cancelled)
            {
                m_cancelled = true;
                return;
            }
        }

        /// <summary>
        /// Progress callback handed to the resolver and uploader; incrementTasksCompletedBy adds
        /// task units toward m_totalTasksCount.
        /// </summary>
        private void OnTaskCompleted(int incrementTasksCompletedBy, string taskCompletedInfo)
        {
            // Cancellation is checked before counting, so the throw unwinds whichever resolve or
            // upload step reported progress.
            if (m_commonProgressReporter.CancellationPending || m_internalCancelling)
                throw new Biz.BizCancelException();

            m_totalTasksCompleted += incrementTasksCompletedBy;
            // With 3 tree nodes the total is 3*2+1 = 7 units. After the tree unit this gives
            // 100*1/7, or 14 percent, and after four more units 71; the cast drops the fraction.
            float percentageCompleted = 100.0f * (float)m_totalTasksCompleted / (float)m_totalTasksCount;
            // Clamped in case callers report more units than the estimate.
            if (percentageCompleted > 100.0f) percentageCompleted = 100.0f;
            m_commonProgressReporter.ReportProgress((int)percentageCompleted, taskCompletedInfo);
        }

        /// <summary>
        /// Builds the reference tree, warns about skipped links and sets the task total; the first
        /// progress report happens here.
        /// </summary>
        private RevitAddinUtils.Objects.FileReferenceTree InitializeReferencesTree()
        {
            // 1.GenFileHir
            m_totalTasksCompleted = 0;
            // The flags are passed as the strings True or False, which is what Convert.ToString
            // gives for a bool.
            RevitAddinUtils.Objects.FileReferenceTree refTree = _fileReferenceManager.GetFileReferenceTree(m_rootDocInfo.RevitFilePath, m_rootDocInfo.VaultFilePath,
                new System.Collections.Generic.Dictionary<string, string>() { { "IsWorkShared", Convert.ToString(m_rootDocInfo.IsWorkShared) }, { "ROOTInMapping", Convert.ToString(m_rootDocInfo.IsInMapping) } });
            // Skipped files are listed one per line in an OK/Cancel warning. Any answer but OK
            // flags an internal cancel instead of throwing at once.
            if (refTree.SkippedFiles.Count > 0)
            {
                string fileList = string.Empty;
                foreach (string currFile in refTree.SkippedFiles)
                {
                    fileList += currFile + " \n";
                }
                string message = Resources.Resources.UnmappedLinksNotAddedToVault + "\n" + fileList;
                System.Windows.Forms.DialogResult msgResult = _vdf.ShowMessage(message, Resources.Resources.IDS_WARNING_CAPTION, ButtonConfiguration.OKCancel);
                if (msgResult != System.Windows.Forms.DialogResult.OK)
                    m_internalCancelling = true;
            }

            // Two units per tree node plus one for building the tree; m_totalTasksCompleted was
            // reset above, so earlier runs do not carry over.
            m_totalTasksCount = refTree.NodesCount * 2 + UnitsForGeneratingFileReferenceTree;

            // Counts the tree unit and, if the skipped-links warning was declined, throws
            // BizCancelException here.
            this.OnTaskCompleted(UnitsForGeneratingFileReferenceTree, Resources.Resources.GeneratingFileHierarchyComplete);
            return refTree;
        }


        private void CheckLockedRSChildrenWithUI(RevitAddinUtils.Objects.FileReferenceTree tree)
        {
            // A null or empty result means no locked children, and the save continues without a
            // prompt.
            List<RevitAddinUtils.Objects.FileReferenceTreeNode> releasedRSNodes = _fileReferenceManager.GetLockedRSChildren(tree);
            if (null != releasedRSNodes && releasedRSNodes.Count > 0)
            {
                if (!PromptUserBlockOrNotBlockForLockedRSChildren(releasedRSNodes))
                {
                    throw new Biz.BizCancelException();
                }
            }
        }

        /// <summary>
        /// Returns true when there is nothing to show or the user answers Yes; any other answer
        /// makes the caller cancel. The dialog is resolved through ClassFactory rather than the
        /// injected _userDialog.
        /// </summary>
        private bool PromptUserBlockOrNotBlockForLockedRSChildren(System.Collections.Generic.List<RevitAddinUtils.Objects.FileReferenceTreeNode> releasedRSNodes)
        {
            // List file name information with reason, and ask yes no question with style of blocking or not blocking
            Autodesk.DataManagement.Client.Framework.Forms.Settings.ShowRestrictionsSettings restrictionsSettings = new Autodesk.DataManagement.Client.Framework.Forms.Settings.ShowRestrictionsSettings(Resources.Resources.RSLock_Prompt_Form_Title, Autodesk.DataManagement.Client.Framework.Forms.Settings.ShowRestrictionsSettings.IconType.Warning);

            // Init restrictions
            foreach (RevitAddinUtils.Objects.FileReferenceTreeNode currNode in releasedRSNodes)
            {
                string fileName = _fileSystem.GetFileName(currNode.FilePath);
                string reason = String.Format(Resources.Resources.RSLock_Prompt_Form_Reason, fileName);
                // One restriction per node, named by its file name, with the reason text formatted
                // from that name.
                restrictionsSettings.AddRestriction(new Autodesk.DataManagement.Client.Framework.Currency.Restriction(fileName, reason, false));
            }

            // GUI display
            return restrictionsSettings.Restrictions.Count() <= 0 || (ClassFactory.Resolve<IUserDialog>().ShowRestrictions(restrictionsSettings, Resources.Resources.RSLock_Prompt_Form_Info, Resources.Resources.RSLock_Prompt_Form_List, Resources.Resources.RSLock_Prompt_Form_Question) == DialogResult.Yes);
        }
    }
}
