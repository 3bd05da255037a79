using System;
using System.Windows.Forms;

using Connectivity.Explorer.Framework;
using DevExpress.XtraEditors;
using Connectivity.Explorer.Package.ImportExport.Objects;
using System.Security.Permissions;
using Connectivity.Explorer.Package.ImportExport.Util;
using Connectivity.Common;
using Autodesk.DataManagement.Client.Framework.Forms;
using Connectivity.Application.VaultBase;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Runtime.CompilerServices;
using System.Diagnostics.CodeAnalysis;
using Connectivity.Request.Foundation;

namespace Connectivity.Explorer.Package.ImportExport.Forms
{
    /// <summary>
    /// View results step in the import and export workflows.
    /// </summary>
    public class ViewResultsStep : UserControl, ThemedWizardDialog.IPage
    {
        #region Fields

        private WebBrowser m_viewResultaxDHTMLEdit;
        private SimpleButton m_viewResultPrintButton;
        private SimpleButton m_viewResultSendButton;
        private System.ComponentModel.IContainer components;
        private LabelControl m_viewResultPrintTitleLabel;
        private LabelControl m_lblWaitMessage;

        private ThemedWizardDialog m_wizard;

        private bool m_isImport;
        private Summary m_summary;

        #endregion Fields

        /// <summary>
        /// Specify a delegate that gets the summary.
        /// </summary>
        private delegate void GetSummaryDelegate();

        #region Public Methods

        /// <summary>
        /// Construcrts a new instance of the ViewResultsStep control.
        /// </summary>
        public ViewResultsStep()
        {
            InitializeComponent();
            // IconTitleFont may be null; the label then keeps its designer font.
            System.Drawing.Font font = SystemFonts.IconTitleFont;
            if (font != null)
            {
                m_viewResultPrintTitleLabel.Font = FontUtils.CreateDerivativeFont(font, font.Style | System.Drawing.FontStyle.Bold);
            }

            // The summary is built on Load, not in the constructor, because derived constructors
            // set the wizard only after this constructor returns.
            this.Load += new EventHandler(ViewResultsStep_Load);
        }

        /// <summary>
        /// Constructs a new intance of the ViewResultsStep control.
        /// </summary>
        /// <param name="isImport">Is it import operation.</param>
        public ViewResultsStep(bool isImport)
            : this()
        {
            // Decides which wizard type GetSummary casts DataModel to.
            m_isImport = isImport;
        }

        #endregion Public Methods

        #region Protected Methods

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(Boolean disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }
        #endregion Protected Methods

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ViewResultsStep));
            this.m_viewResultaxDHTMLEdit = new System.Windows.Forms.WebBrowser();
            this.m_viewResultPrintButton = new DevExpress.XtraEditors.SimpleButton();
            this.m_viewResultSendButton = new DevExpress.XtraEditors.SimpleButton();
            this.m_viewResultPrintTitleLabel = new DevExpress.XtraEditors.LabelControl();
            this.m_lblWaitMessage = new DevExpress.XtraEditors.LabelControl();
            this.SuspendLayout();
            // 
            // m_viewResultaxDHTMLEdit
            // 
            this.m_viewResultaxDHTMLEdit.AllowWebBrowserDrop = false;
            resources.ApplyResources(this.m_viewResultaxDHTMLEdit, "m_viewResultaxDHTMLEdit");
            this.m_viewResultaxDHTMLEdit.Name = "m_viewResultaxDHTMLEdit";
            this.m_viewResultaxDHTMLEdit.ScriptErrorsSuppressed = true;
            // 
            // m_viewResultPrintButton
            // 
            resources.ApplyResources(this.m_viewResultPrintButton, "m_viewResultPrintButton");
            this.m_viewResultPrintButton.Name = "m_viewResultPrintButton";
            this.m_viewResultPrintButton.Click += new System.EventHandler(this.m_viewResultPrintButton_Click);
            // 
            // m_viewResultSendButton
            // 
            resources.ApplyResources(this.m_viewResultSendButton, "m_viewResultSendButton");
            this.m_viewResultSendButton.Name = "m_viewResultSendButton";
            this.m_viewResultSendButton.Click += new System.EventHandler(this.m_viewResultSendButton_Click);
            // 
            // m_viewResultPrintTitleLabel
            // 
            resources.ApplyResources(this.m_viewResultPrintTitleLabel, "m_viewResultPrintTitleLabel");
            this.m_viewResultPrintTitleLabel.Name = "m_viewResultPrintTitleLabel";
            // 
            // m_lblWaitMessage
            // 
            this.m_lblWaitMessage.Appearance.BackColor = System.Drawing.SystemColors.Window;
            this.m_lblWaitMessage.Appearance.Options.UseBackColor = true;
            resources.ApplyResources(this.m_lblWaitMessage, "m_lblWaitMessage");
            this.m_lblWaitMessage.Name = "m_lblWaitMessage";
            // 
            // ViewResultsStep
            // 
            this.Controls.Add(this.m_lblWaitMessage);
            this.Controls.Add(this.m_viewResultPrintTitleLabel);
            this.Controls.Add(this.m_viewResultSendButton);
            this.Controls.Add(this.m_viewResultPrintButton);
            this.Controls.Add(this.m_viewResultaxDHTMLEdit);
            this.Name = "ViewResultsStep";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
            this.PerformLayout();

		}
        
        #endregion Windows Form Designer generated code
		
        #region Private Methods

        /// <summary>
        /// The process invoked to display the view results page.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        private void ViewResultsStep_Load(object sender, EventArgs e)
        {
            try
            {
                ShowStep();
            }
            finally
            {
                // Logged even when ShowStep throws.
                PerformanceLoggingUtil.LogPerformanceMessage("ViewResultsStep_Load_Finished");
            }
        }

        /// <summary>
        /// Update the UI.
        /// </summary>
        private void UpdateUI()
        {
            // Back disabled
            m_wizard.BackButtonStyle.Visible = false;
            // This is the last page, so Back and Next are hidden and disabled.
            m_wizard.BackButtonStyle.Enabled = false;

            // Next disabled
            m_wizard.NextButtonStyle.Visible = false;
            m_wizard.NextButtonStyle.Enabled = false;

            // Finish enabled
            m_wizard.CancelButtonStyle.Visible = true;
            m_wizard.CancelButtonStyle.Enabled = true;

            // The Cancel button is reused as Finish.
            m_wizard.CancelButtonStyle.Text = Resource.Button_Finish;
        }

        /// <summary>
        /// Show the ViewResults step.
        /// </summary>
        private void ShowStep()
        {
            // Stays null until GetSummary finishes. Send and ValidateStep both read it.
            m_summary = null;

            try
            {
                // Hidden again only by FinishGetSummary, on the UI thread.
                m_lblWaitMessage.Visible = true;

                // get the summary asynchronously.
                GetSummaryDelegate deleg = new GetSummaryDelegate(GetSummary);
                // Runs GetSummary on a thread-pool thread. FinishGetSummary follows even when
                // GetSummary caught an error.
                deleg.BeginInvoke(new AsyncCallback(FinishGetSummary), null);

                // Runs immediately, without waiting for the summary.
                UpdateUI();
            }
            catch (Exception ex)
            {
                Library.ShowError(ex);
            }
        }

        /// <summary>
        /// Always lets the step proceed, after trying to delete the temporary summary file.
        /// </summary>
        public bool OnNextButtonPressed(ThemedWizardDialog workFlow)
        {
            ValidateStep();

            return true;
        }

        public bool OnBackButtonPressed(ThemedWizardDialog workFlow)
        {
            return true;
        }

        /// <summary>
        /// Deletion is best effort and every error is ignored. The folder is removed only after the
        /// file. A non-recursive Delete throws on a non-empty folder, so a folder holding other
        /// files is kept.
        /// </summary>
        private void ValidateStep()
        {
            try
            {
                //Delet the temporary file and folder,if seccussfully delete them, when close the dialog
                if (File.Exists(m_summary.TempHtmlFilePath))
                {
                    File.Delete(m_summary.TempHtmlFilePath);
                    DirectoryInfo deleteDir = Directory.GetParent(m_summary.TempHtmlFilePath);
                    deleteDir.Delete();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Print the summary selected.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        private void m_viewResultPrintButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Prints whatever document the browser currently holds.
                m_viewResultaxDHTMLEdit.Document.ExecCommand("Print", false, 0);
            }
            catch (Exception ex)
            {
                Library.ShowError(ex.Message, Resource.Exception_Print);
            }
        }

        /// <summary>
        /// Show send email dialog.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        private void m_viewResultSendButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Sending happens inside the dialog, so its result is ignored; the using block
                // disposes it after it closes.
                using (Forms.SendEmail send = new Forms.SendEmail())
                {
                    // The temporary HTML path becomes the summary attachment; FilePath becomes the
                    // export attachment.
                    send.SetEmail(m_summary.MailSubject, m_summary.MailBody, m_summary.Succeed, m_summary.SummaryType, m_summary.TempHtmlFilePath, m_summary.FilePath);
                    send.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                Library.ShowError(ex.Message, Resource.Exception_Send);
            }
        }

        /// <summary>
        /// Marks every succeeded item of the BOM as failed, recursively.
        /// </summary>
        public void ExportedFailDisposal(BOMItemInfo rootBomInfo)
        {
            // Depth first. Items already failed keep their status, but their children are still
            // visited.
            foreach (BOMItemInfo bomItem in rootBomInfo.BOM)
            {
                if (bomItem.Succeed == true)
                {
                    bomItem.Succeed = false;
                    bomItem.RestrictionStatus = RestrictionStatus.Failure;
                }
                ExportedFailDisposal(bomItem);
            }
        }

        /// <summary>
        /// Generate html string for the summary.
        /// </summary>
        private void GetSummary()
        {
            try
            {
                // Import Wizard
                if (m_isImport)
                {
					// Always refresh summary object no matter import succeeds or not
                    ImportItemsWizard workFlow = m_wizard.DataModel as ImportItemsWizard;

                    // Update ItemInfo's LatestItem to the lastest item, because it may involve reverision
                    workFlow.WizardSummary.FinalItemInfo = workFlow.ItemInfoList;
                    // The final lists and server name must be set before GenerateString so the
                    // report reflects them.
                    workFlow.WizardSummary.FinalBOMItemInfo = workFlow.BOMItemInfo;

                    workFlow.WizardSummary.ServerName = ConnectionManager.Instance.Connection.Server;
                    workFlow.WizardSummary.GenerateString();
                    m_summary = workFlow.WizardSummary;
                }
                // Export Wizard
                else
                {
                    ExportItemsWizard workFlow = m_wizard.DataModel as ExportItemsWizard;
                    //On export error, mark all items as failed
                    if (workFlow.IsExportError == true)
                    {
                        // Runs before the BOM is handed to the summary, so the report shows every
                        // item as failed.
                        ExportedFailDisposal(workFlow.BOM);
                    }
                    // Update ItemInfo's LatestItem to the lastest item, because it may involve reverision
                    workFlow.WizardSummary.FinalItemInfo = workFlow.ItemsList;
                    workFlow.WizardSummary.FinalBOMItemInfo = workFlow.BOM;
                    workFlow.WizardSummary.ServerName = ConnectionManager.Instance.Connection.Server;
                    workFlow.WizardSummary.GenerateString();
                    m_summary = workFlow.WizardSummary;
                }

                // Show the final string in browser.
                string html = m_summary.HTMLString;
                this.Invoke(new MethodInvoker(delegate { m_viewResultaxDHTMLEdit.DocumentText = html; }));
            }
            catch
            {
                // Any failure maps to one generic code, and the caught exception is not shown.
                Library.ShowError(new GenericERPException(GenericERPExceptionCode.DisplaySummaryFailed));
            }
        }

        /// <summary>
        /// Clean up after get summary succesfully
        /// </summary>
        /// <param name="result"></param>
        private void FinishGetSummary(IAsyncResult result)
        {
            // This callback arrives on the worker thread, so the label is touched only after
            // marshalling to the UI thread.
            if (this.InvokeRequired)
            {
                Invoke(new AsyncCallback(FinishGetSummary), new object[] { result });

                return;
            }

            m_lblWaitMessage.Visible = false;
        }

        #endregion Private Methods

        #region Properties

        /// <summary>
        /// Wizard reference property.
        /// </summary>
        protected ThemedWizardDialog Wizard
        {
            set
            {
                // Write-only. It must be set before Load fires, because ShowStep and GetSummary
                // use it.
                m_wizard = value;
            }
        }

        #endregion Properties
    }

    /// <summary>
    /// ViewImportResultsStep class.
    /// </summary>
    public class ViewImportResultsStep : ViewResultsStep
    {
        /// <summary>
        /// Construcrts a new instance of the ViewImportResultsStep.
        /// </summary>
        public ViewImportResultsStep()
            : base(true)
        { }

        /// <summary>
        /// Construcrts a new instance of the ViewImportResultsStep.
        /// </summary>
        /// <param name="wizard">A reference to the Wizard.</param>
        public ViewImportResultsStep(ThemedWizardDialog wizard)
            : this()
        {
            // Set after the base constructors run but before Load.
            this.Wizard = wizard;
        }
    }

    /// <summary>
    /// ViewExportResultsStep class.
    /// </summary>
    public class ViewExportResultsStep : ViewResultsStep
    {
        /// <summary>
        /// Construcrts a new instance of the ViewExportResultsStep.
        /// </summary>
        public ViewExportResultsStep()
            : base(false)
        { }

        /// <summary>
        /// Construcrts a new instance of the ViewExportResultsStep.
        /// </summary>
        /// <param name="wizard">A reference to the Wizard.</param>
        public ViewExportResultsStep(ThemedWizardDialog wizard)
            : this()
        {
            this.Wizard = wizard;
        }
    }
}
