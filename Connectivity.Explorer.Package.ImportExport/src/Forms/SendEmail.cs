/*
 * Shows a modal dialog for mailing the results of an import or export summary. A caller constructs
 * it, calls SetEmail, and then shows it. SetEmail fills the From box with the current user's
 * address and sets the subject, the body, the attachment captions, the two attachment paths and
 * the summary type. While the dialog is open, each attachment checkbox adds or removes a fixed
 * paragraph in the body text. OK checks the recipient address and passes the displayed fields and
 * the paths of the checked boxes to Server.ERP.SendEmail.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Text.RegularExpressions;

using DevExpress.XtraEditors;
using System.Resources;
using System.IO;

using Connectivity.Application.VaultBase;
using Connectivity.Explorer.Framework;
using Connectivity.Request.Runtime;
using Connectivity.Request.Vault.Request.User;
using Connectivity.Request.Vault.Currency;
using Connectivity.Common;
using static Connectivity.Explorer.Package.ImportExport.Objects.Summary;
using Autodesk.DataManagement.Client.Framework.Forms;
using Connectivity.Common.XtraCommonDialog;
using Connectivity.Explorer.Package.ImportExport.Util;
using SkinUtils = Autodesk.DataManagement.Client.Framework.Forms.SkinUtils;

namespace Connectivity.Explorer.Package.ImportExport.Forms
{
    /// <summary>
    /// the SendEmail dialog.
    /// </summary>
    [NoAcceptButton]
    [NoCancelButton]
    public class SendEmail : XtraExplorerDialog
    {
        private Label m_mailToLabel;
        private Label m_mailFromLabel;
        private Label m_mailSubjectLabel;
        private TextEdit m_mailTotextBox;
        private TextEdit m_mailFromtextBox;
        private TextEdit m_mailSubjecttextBox;
        private GroupControl m_mailAttachmentsgroupBox;
        /// <summary>
        /// Toggling either box changes which path is sent and also edits the body text through its
        /// CheckedChanged handler.
        /// </summary>
        private CheckEdit m_attmtExportFilecheckBox;
        private CheckEdit m_attmtSummaryFilecheckBox;
        private Label m_mailBodyLabel;
        private MemoEdit m_mailBodytextBox;
        private SimpleButton m_okButton;
        private SimpleButton m_closeButton;
        private SimpleButton m_helpButton;
        /// <summary>
        /// These hold the full paths passed to the send call. The name fields below hold only the
        /// final path segment, which is used for captions.
        /// </summary>
        private string m_htmlAttachmentPath = "";
        private string m_fileAttachmentPath = "";
        private string m_fileName = "";
        private string m_htmlName = "";
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Two characters long; the length arithmetic in both CheckedChanged handlers depends on
        /// this.
        /// </summary>
        private const string m_breakLine = "\r\n";
        /// <summary>
        /// Only the summary checkbox handler reads this. Any value other than ExportSummary selects
        /// the import paragraph.
        /// </summary>
        private SummaryTypeEnum m_summaryType;
        /// <summary>
        /// Reads the same caption resources the designer uses, so SetEmail can rebuild a caption
        /// with a file name appended.
        /// </summary>
        ResourceManager m_resources = new ResourceManager(typeof(SendEmail));


        /// <summary>
        /// Construct a new instance of the SendEmail class.
        /// </summary>
        public SendEmail()
        {
            // This only builds the controls. SetEmail must run before the dialog is shown, because
            // the handlers and OK read the fields it fills.
            InitializeComponent();

        }

        /// <summary>
        /// Set the email
        /// </summary>
        /// <param name="emailSubject">email subject</param>
        /// <param name="emailBody">email body</param>
        /// <param name="succeed">succeed or not</param>
        /// <param name="summaryType"> types of summary </param>
        /// <param name="htmlPath">path of email attachment(htmlfile)</param>
        /// <param name="filePath">path of email attachment(excelfile)</param>
        public void SetEmail(String emailSubject, string emailBody, Boolean succeed, SummaryTypeEnum summaryType, string htmlPath, string filePath)
        {
            //Sender's email address
            GetCurrentLoggedUser cmdGetCurrentUser = new GetCurrentLoggedUser(ConnectionManager.Instance.Connection);
            // The request runs before Result is read. Whatever text the From box holds at send
            // time is what gets passed as the sender.
            RequestRuntimeManager.Instance.RequestExecutor.Execute(cmdGetCurrentUser);
            //Set the UserInfo instance
            User user = cmdGetCurrentUser.Result;
            m_mailFromtextBox.Text = user.Email;

            m_mailSubjecttextBox.Text = emailSubject;

            //emailBody
            m_mailBodytextBox.Text = emailBody;

            // FileInfo throws on an empty or malformed path. The name then stays empty, and the
            // caption shows only its resource prefix.
            try
            {
                FileInfo file = new FileInfo(filePath);
                m_fileName = file.Name;
            }
            catch
            {

            }
            try
            {
                FileInfo html = new FileInfo(htmlPath);
                m_htmlName = html.Name;
            }
            catch
            {

            }
            // For an htmlPath of C:\tmp\r.html, the caption becomes the resource prefix followed
            // by r.html.
            m_attmtSummaryFilecheckBox.Text = m_resources.GetString("m_attmtSummaryFilecheckBox.Properties.Caption") + m_htmlName;
            // An import summary has no export file, so that attachment is unchecked, disabled and
            // captioned without a file name.
            if (summaryType == SummaryTypeEnum.ImportSummary)
            {
                // The body is already set, so a CheckedChanged fired here edits the supplied body
                // instead of being overwritten by it.
                m_attmtExportFilecheckBox.Checked = false;
                m_attmtExportFilecheckBox.Enabled = false;
                m_attmtExportFilecheckBox.Text = m_resources.GetString("m_attmtExportFilecheckBox.Properties.Caption");
            }
            else
            {
                // Export summaries get the export file's name appended, for example the resource
                // prefix followed by report.xlsx.
                m_attmtExportFilecheckBox.Text = m_resources.GetString("m_attmtExportFilecheckBox.Properties.Caption") + m_fileName;
            }
            // These paths are read only when sending, from the boxes checked at that moment.
            m_htmlAttachmentPath = htmlPath;
            m_fileAttachmentPath = filePath;
            // The export handler, which may fire above, does not read this. Only the summary
            // handler uses it, and the summary box is not toggled here.
            m_summaryType = summaryType;

            SkinUtils.WinFormsTheme.Instance.ApplyThemeToForm(this);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(Boolean disposing)
        {
            // Components are released only on an explicit Dispose, not from a finalizer.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SendEmail));
            this.m_mailToLabel = new System.Windows.Forms.Label();
            this.m_mailFromLabel = new System.Windows.Forms.Label();
            this.m_mailSubjectLabel = new System.Windows.Forms.Label();
            this.m_mailTotextBox = new DevExpress.XtraEditors.TextEdit();
            this.m_mailFromtextBox = new DevExpress.XtraEditors.TextEdit();
            this.m_mailSubjecttextBox = new DevExpress.XtraEditors.TextEdit();
            this.m_mailAttachmentsgroupBox = new DevExpress.XtraEditors.GroupControl();
            this.m_attmtExportFilecheckBox = new DevExpress.XtraEditors.CheckEdit();
            this.m_attmtSummaryFilecheckBox = new DevExpress.XtraEditors.CheckEdit();
            this.m_mailBodytextBox = new DevExpress.XtraEditors.MemoEdit();
            this.m_mailBodyLabel = new System.Windows.Forms.Label();
            this.m_okButton = new DevExpress.XtraEditors.SimpleButton();
            this.m_closeButton = new DevExpress.XtraEditors.SimpleButton();
            this.m_helpButton = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.m_mailTotextBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_mailFromtextBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_mailSubjecttextBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_mailAttachmentsgroupBox)).BeginInit();
            this.m_mailAttachmentsgroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_attmtExportFilecheckBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_attmtSummaryFilecheckBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_mailBodytextBox.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // m_mailToLabel
            // 
            resources.ApplyResources(this.m_mailToLabel, "m_mailToLabel");
            this.m_mailToLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_mailToLabel.Name = "m_mailToLabel";
            this.m_helpProviderDialog.SetShowHelp(this.m_mailToLabel, ((bool)(resources.GetObject("m_mailToLabel.ShowHelp"))));
            // 
            // m_mailFromLabel
            // 
            resources.ApplyResources(this.m_mailFromLabel, "m_mailFromLabel");
            this.m_mailFromLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_mailFromLabel.Name = "m_mailFromLabel";
            this.m_helpProviderDialog.SetShowHelp(this.m_mailFromLabel, ((bool)(resources.GetObject("m_mailFromLabel.ShowHelp"))));
            // 
            // m_mailSubjectLabel
            // 
            resources.ApplyResources(this.m_mailSubjectLabel, "m_mailSubjectLabel");
            this.m_mailSubjectLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_mailSubjectLabel.Name = "m_mailSubjectLabel";
            this.m_helpProviderDialog.SetShowHelp(this.m_mailSubjectLabel, ((bool)(resources.GetObject("m_mailSubjectLabel.ShowHelp"))));
            // 
            // m_mailTotextBox
            // 
            resources.ApplyResources(this.m_mailTotextBox, "m_mailTotextBox");
            this.m_mailTotextBox.Name = "m_mailTotextBox";
            this.m_helpProviderDialog.SetShowHelp(this.m_mailTotextBox, ((bool)(resources.GetObject("m_mailTotextBox.ShowHelp"))));
            // 
            // m_mailFromtextBox
            // 
            resources.ApplyResources(this.m_mailFromtextBox, "m_mailFromtextBox");
            this.m_mailFromtextBox.Name = "m_mailFromtextBox";
            this.m_helpProviderDialog.SetShowHelp(this.m_mailFromtextBox, ((bool)(resources.GetObject("m_mailFromtextBox.ShowHelp"))));
            // 
            // m_mailSubjecttextBox
            // 
            resources.ApplyResources(this.m_mailSubjecttextBox, "m_mailSubjecttextBox");
            this.m_mailSubjecttextBox.Name = "m_mailSubjecttextBox";
            this.m_helpProviderDialog.SetShowHelp(this.m_mailSubjecttextBox, ((bool)(resources.GetObject("m_mailSubjecttextBox.ShowHelp"))));
            // 
            // m_mailAttachmentsgroupBox
            // 
            this.m_mailAttachmentsgroupBox.Controls.Add(this.m_attmtExportFilecheckBox);
            this.m_mailAttachmentsgroupBox.Controls.Add(this.m_attmtSummaryFilecheckBox);
            this.m_mailAttachmentsgroupBox.GroupStyle = DevExpress.Utils.GroupStyle.Standard;
            resources.ApplyResources(this.m_mailAttachmentsgroupBox, "m_mailAttachmentsgroupBox");
            this.m_mailAttachmentsgroupBox.Name = "m_mailAttachmentsgroupBox";
            this.m_helpProviderDialog.SetShowHelp(this.m_mailAttachmentsgroupBox, ((bool)(resources.GetObject("m_mailAttachmentsgroupBox.ShowHelp"))));
            // 
            // m_attmtExportFilecheckBox
            // 
            resources.ApplyResources(this.m_attmtExportFilecheckBox, "m_attmtExportFilecheckBox");
            this.m_attmtExportFilecheckBox.Name = "m_attmtExportFilecheckBox";
            this.m_attmtExportFilecheckBox.Properties.AutoWidth = true;
            this.m_attmtExportFilecheckBox.Properties.Caption = resources.GetString("m_attmtExportFilecheckBox.Properties.Caption");
            this.m_helpProviderDialog.SetShowHelp(this.m_attmtExportFilecheckBox, ((bool)(resources.GetObject("m_attmtExportFilecheckBox.ShowHelp"))));
            this.m_attmtExportFilecheckBox.CheckedChanged += new System.EventHandler(this.checkBox_ExportFile_CheckedChanged);
            // 
            // m_attmtSummaryFilecheckBox
            // 
            resources.ApplyResources(this.m_attmtSummaryFilecheckBox, "m_attmtSummaryFilecheckBox");
            this.m_attmtSummaryFilecheckBox.Name = "m_attmtSummaryFilecheckBox";
            this.m_attmtSummaryFilecheckBox.Properties.AutoWidth = true;
            this.m_attmtSummaryFilecheckBox.Properties.Caption = resources.GetString("m_attmtSummaryFilecheckBox.Properties.Caption");
            this.m_helpProviderDialog.SetShowHelp(this.m_attmtSummaryFilecheckBox, ((bool)(resources.GetObject("m_attmtSummaryFilecheckBox.ShowHelp"))));
            this.m_attmtSummaryFilecheckBox.CheckedChanged += new System.EventHandler(this.checkBox_SummaryFile_CheckedChanged);
            // 
            // m_mailBodytextBox
            // 
            resources.ApplyResources(this.m_mailBodytextBox, "m_mailBodytextBox");
            this.m_mailBodytextBox.Name = "m_mailBodytextBox";
            this.m_helpProviderDialog.SetShowHelp(this.m_mailBodytextBox, ((bool)(resources.GetObject("m_mailBodytextBox.ShowHelp"))));
            // 
            // m_mailBodyLabel
            // 
            resources.ApplyResources(this.m_mailBodyLabel, "m_mailBodyLabel");
            this.m_mailBodyLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_mailBodyLabel.Name = "m_mailBodyLabel";
            this.m_helpProviderDialog.SetShowHelp(this.m_mailBodyLabel, ((bool)(resources.GetObject("m_mailBodyLabel.ShowHelp"))));
            // 
            // m_okButton
            // 
            this.m_okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.m_okButton, "m_okButton");
            this.m_okButton.Name = "m_okButton";
            this.m_helpProviderDialog.SetShowHelp(this.m_okButton, ((bool)(resources.GetObject("m_okButton.ShowHelp"))));
            this.m_okButton.Click += m_okButton_Click;
            // 
            // m_closeButton
            // 
            this.m_closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.m_closeButton, "m_closeButton");
            this.m_closeButton.Name = "m_closeButton";
            this.m_helpProviderDialog.SetShowHelp(this.m_closeButton, ((bool)(resources.GetObject("m_closeButton.ShowHelp"))));
            // 
            // m_helpButton
            // 
            resources.ApplyResources(this.m_helpButton, "m_helpButton");
            this.m_helpButton.Name = "m_helpButton";
            this.m_helpProviderDialog.SetShowHelp(this.m_helpButton, ((bool)(resources.GetObject("m_helpButton.ShowHelp"))));
            this.m_helpButton.Click += new System.EventHandler(this.m_helpButton_Click);
            // 
            // SendEmail
            // 
            this.Appearance.Options.UseFont = true;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.m_helpButton);
            this.Controls.Add(this.m_closeButton);
            this.Controls.Add(this.m_okButton);
            this.Controls.Add(this.m_mailBodyLabel);
            this.Controls.Add(this.m_mailBodytextBox);
            this.Controls.Add(this.m_mailSubjecttextBox);
            this.Controls.Add(this.m_mailFromtextBox);
            this.Controls.Add(this.m_mailTotextBox);
            this.Controls.Add(this.m_mailAttachmentsgroupBox);
            this.Controls.Add(this.m_mailSubjectLabel);
            this.Controls.Add(this.m_mailFromLabel);
            this.Controls.Add(this.m_mailToLabel);
            this.HelpKeyword = "ID_ERPSendEmailDlg.htm ";
            this.m_helpProviderDialog.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.m_helpProviderDialog.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("SendEmail.IconOptions.Icon")));
            this.Name = "SendEmail";
            this.m_helpProviderDialog.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            ((System.ComponentModel.ISupportInitialize)(this.m_mailTotextBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_mailFromtextBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_mailSubjecttextBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_mailAttachmentsgroupBox)).EndInit();
            this.m_mailAttachmentsgroupBox.ResumeLayout(false);
            this.m_mailAttachmentsgroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_attmtExportFilecheckBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_attmtSummaryFilecheckBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_mailBodytextBox.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion Windows Form Designer generated code

        /// <summary>
        /// The button's own DialogResult is OK, so without the resets below any click would close
        /// the form.
        /// </summary>
        private void m_okButton_Click(object sender, EventArgs e)
        {
            // A valid send closes the dialog with OK; every failure path below resets this to None
            // so the dialog stays open with its text intact.
            DialogResult = DialogResult.OK;

            //check receiver's email address's form
            string pattern = @"\w+([-+.]\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*";
            Regex r = new Regex(pattern, RegexOptions.IgnoreCase);
            // An empty address and an address with no match get the same error. IsMatch accepts
            // the pattern anywhere within the entered text.
            if ((m_mailTotextBox.Text == "") || !r.IsMatch(m_mailTotextBox.Text))
            {
                Library.ShowError(Resource.Exception_Email_Invalid_Receiver, Resource.Exception_Send);
                this.DialogResult = DialogResult.None;
                return;
            }
            // The list is empty when neither box is checked. Paths are added export file first,
            // then summary.
            List<string> attachmentList = new List<string>();

            if (m_attmtExportFilecheckBox.Checked == true)
            {
                // On an import summary the export box is unchecked and disabled in SetEmail, so
                // this path is not added unless something else re-checks the box.
                attachmentList.Add(m_fileAttachmentPath);
            }

            if (m_attmtSummaryFilecheckBox.Checked == true)
            {
                attachmentList.Add(m_htmlAttachmentPath);
            }
            try
            {
                // The fields are sent exactly as currently displayed, including any user edits and
                // any paragraphs the checkbox handlers inserted.
                Server.ERP.SendEmail(m_mailTotextBox.Text, m_mailFromtextBox.Text, m_mailSubjecttextBox.Text, m_mailBodytextBox.Text, attachmentList);
            }
            catch (Exception ex)
            {
                // After the error the dialog remains open with its contents, so the user can
                // correct them and press OK again.
                Library.ShowError(ex);
                this.DialogResult = DialogResult.None;
            }
        }

        /// <summary>
        /// Adds or removes one fixed paragraph, prefixed by two line breaks, so the body matches
        /// the summary box. For "Hi" (length 2) no trailing break is found, so the result is
        /// "Hi\r\n\r\n" plus the paragraph.
        /// </summary>
        private void checkBox_SummaryFile_CheckedChanged(object sender, EventArgs e)
        {
            // Both values are taken at entry. bodyLength is read only before finalString changes
            // on each path, so it stays accurate.
            string finalString = m_mailBodytextBox.Text;
            int bodyLength = m_mailBodytextBox.Text.Length;
            string attachmentBody;
            if (m_summaryType == SummaryTypeEnum.ExportSummary)
            {
                attachmentBody = m_breakLine + m_breakLine + Resource.Summary_Mail_Export_HTML_Attachment;
            }
            else
            {
                attachmentBody = m_breakLine + m_breakLine + Resource.Summary_Mail_Import_HTML_Attachment;
            }

            // The search includes the two leading breaks, so removal drops them with the
            // paragraph. Only the first occurrence is found.
            int idx = finalString.IndexOf(attachmentBody);

            // If the user edited the paragraph text, IndexOf no longer finds it. Unchecking then
            // leaves the edited text, and rechecking appends a fresh copy.
            if (m_attmtSummaryFilecheckBox.Checked == true)
            {
                // The paragraph is appended only if absent, so repeated toggling never duplicates
                // it.
                if (idx == -1)
                {
                    // For length 1, bodyLength - 2 is -1, which would equal LastIndexOf's
                    // not-found result. This guard avoids that false match.
                    if (bodyLength < 2)
                    {
                        finalString += attachmentBody;
                    }
                    else if (finalString.LastIndexOf(m_breakLine) == bodyLength - 2)
                    {
                        // The length check plays the same role: for "x\r\n", bodyLength - 4 is -1.
                        // For "Hi\r\n" (length 4), no double break ends the body, so one more
                        // break is added before the paragraph.
                        if (bodyLength >= 4 && finalString.LastIndexOf(m_breakLine + m_breakLine) == bodyLength - 4)
                        {
                            // For "Hi\r\n\r\n" (length 6), the last double break is at 2, which
                            // equals 6 - 4, so the paragraph is appended directly.
                            finalString += attachmentBody;
                        }
                        else
                        {
                            // For "Hi\r\n" the result is "Hi\r\n", then one more break, then the
                            // paragraph's own two breaks and text.
                            finalString = finalString + m_breakLine + attachmentBody;
                        }
                    }
                    else
                    {
                        // This is also reached when a break occurs only inside the body. For
                        // "a\r\nb" (length 4) the last break is at 1, not 2.
                        finalString += attachmentBody;
                    }
                }
            }
            else
            {
                if (idx >= 0)
                {
                    string prep = finalString.Substring(0, idx);
                    int starta = idx + attachmentBody.Length;
                    // The tail length is whatever follows the paragraph. For "Hi" plus the
                    // paragraph, prep is "Hi" and the tail is empty.
                    int lenth = bodyLength - starta;
                    // The start and length together take everything after the paragraph. The
                    // length is zero when the paragraph ends the body.
                    string tailp = finalString.Substring(starta, lenth);
                    finalString = prep + tailp;
                }
            }
            // The text is written back even when nothing changed, for example when unchecking
            // after the paragraph was already deleted by hand.
            m_mailBodytextBox.Text = finalString;
        }

        /// <summary>
        /// Same rules as the summary handler, but with one paragraph for both summary types.
        /// </summary>
        private void checkBox_ExportFile_CheckedChanged(object sender, EventArgs e)
        {
            string finalString = m_mailBodytextBox.Text;
            int bodyLength = m_mailBodytextBox.Text.Length;

            // Both summary types use this one paragraph. The summary handler instead picks a
            // paragraph by m_summaryType.
            string attachmentBody = m_breakLine + m_breakLine + Resource.Summary_Mail_File_Attachment;
            // As in the summary handler, the search includes the two leading breaks, so a removal
            // drops them together with the paragraph.
            int idx = finalString.IndexOf(attachmentBody);

            if (m_attmtExportFilecheckBox.Checked == true)
            {
                if (idx == -1)
                {
                    if (bodyLength < 2)
                    {
                        finalString += attachmentBody;
                    }
                    else if (finalString.LastIndexOf(m_breakLine) == bodyLength - 2)
                    {
                        // The bodyLength >= 4 check rules out the false match where, for "x\r\n",
                        // bodyLength - 4 equals LastIndexOf's -1 result.
                        if (bodyLength >= 4 && finalString.LastIndexOf(m_breakLine + m_breakLine) == bodyLength - 4)
                        {
                            finalString += attachmentBody;
                        }
                        else
                        {
                            finalString = finalString + m_breakLine + attachmentBody;
                        }
                    }
                    else
                    {
                        finalString += attachmentBody;
                    }
                }
            }
            else
            {
                if (idx >= 0)
                {
                    string prep = finalString.Substring(0, idx);
                    int starta = idx + attachmentBody.Length;
                    // For a body of "Hi" followed by the paragraph, starta equals bodyLength, so
                    // the tail is empty and the body returns to "Hi".
                    int lenth = bodyLength - starta;
                    string tailp = finalString.Substring(starta, lenth);
                    finalString = prep + tailp;
                }
            }
            m_mailBodytextBox.Text = finalString;
        }

        /// <summary>
        /// Help opens through the base dialog's ShowHelp. The help keyword and navigator are set on
        /// m_helpProviderDialog in InitializeComponent.
        /// </summary>
        private void m_helpButton_Click(object sender, EventArgs e)
        {
            ShowHelp();
        }
    }
}
