/*
 * A WinForms tab for writing an email notification about a change order: semicolon-separated
 * recipients, a subject and a body. The constructor asks the change order service whether message
 * email is enabled on the connection; if it is not, or the check throws, every field is cleared
 * and disabled, and validation always passes. SetChangeOrderInformation fills the subject and body
 * from the server's default message. Editing the recipients or subject revalidates and raises
 * OnTabDataChanged with the result, and the MessageEmail getter builds the message from the
 * fields, or returns null when none should be sent.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using Connectivity.Services.ChangeOrder;

using System.Text;
using System.Text.RegularExpressions;
using System.ComponentModel;
using Connectivity.Common;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Forms;
using Connectivity.Application.VaultBase;
using Label = System.Windows.Forms.Label;
using LicenseManager = System.ComponentModel.LicenseManager;

namespace Connectivity.Explorer.ChangeOrderFW
{
    public class EmailTabControl : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Trimmed recipient text as typed; it stays empty while the grey placeholder is shown,
        /// because the placeholder is written with m_lockEmailToTextChanged set.
        /// </summary>
        string m_emailToText = string.Empty;
        string m_defaultEmailBody = string.Empty;
        /// <summary>
        /// Set only while Leave writes the placeholder, so EditValueChanged ignores that write and
        /// the placeholder never counts as recipients.
        /// </summary>
        bool m_lockEmailToTextChanged;
        /// <summary>
        /// After the first added comment, later comments are appended without the
        /// Resource.emailComment prefix.
        /// </summary>
        bool m_alreadyAddComment;
        bool m_isNewComment;
        /// <summary>
        /// One message object that is reused and updated in place by IsTabDataValid,
        /// SetChangeOrderInformation and the MessageEmail getter.
        /// </summary>
        MessageEmail m_messageMail = new MessageEmail(new string[] { }, string.Empty, string.Empty);
        public event EventHandler<TabDataChangedEventArgs> OnTabDataChanged;

        private IContainer components;
        private Label label1;
        private Label label2;
        private DevExpress.XtraEditors.TextEdit m_subjectTextBox;
        private DevExpress.XtraEditors.MemoEdit m_emailBodyTextBox;
        private ExtendedErrorProvider m_errorProvider;
        private DevExpress.XtraEditors.TextEdit m_emailToTextEdit;
        private TableLayoutPanel tableLayoutPanel1;
        private Panel panel1;
        private Panel panel2;

        public EmailTabControl()
        {
            InitializeComponent();

            // Check item designmode
            if (this.DesignMode
                || LicenseManager.UsageMode == LicenseUsageMode.Designtime)
            {
                // In the designer, the service is not contacted and InitializeUI is skipped.
                return;
            }

            // Check Vault Support
            try
            {
                this.SupportEmailNotification = COServices.Instance.CheckMessageEmailEnabled(ConnectionManager.Instance.Connection);
            }
            catch (Exception ex)
            {
                // A failed check is reported and then treated the same as a server without email
                // support.
                Library.ShowError(ex, null);
                this.SupportEmailNotification = false;
            }

            // Must run after SupportEmailNotification is set, because it reads that value.
            InitializeUI();
        }

        #region Public Properties
        public bool SupportEmailNotification { get; private set; }
        /// <summary>
        /// Null when email is unsupported or the fields are invalid; otherwise the shared message
        /// is refreshed from the current fields.
        /// </summary>
        public MessageEmail MessageEmail
        {
            get
            {
                if (this.SupportEmailNotification && this.IsTabDataValid())
                {
                    m_messageMail.Subject = m_subjectTextBox.Text.Trim();
                    m_messageMail.Body = m_emailBodyTextBox.Text;

                    if (!string.IsNullOrEmpty(m_emailToText))
                    {
                        m_messageMail.Recipients = m_emailToText.Split(new char[] { ';' }).Select(s => s.Trim()).Where(s => s.Length > 0).ToArray();
                    }
                    else
                    {
                        m_messageMail.Recipients = new string[] { };
                    }

                    // a new comment without recipients needs no email
                    if (m_isNewComment && string.IsNullOrEmpty(m_emailToText))
                        return null;
                    else
                        return m_messageMail;
                }

                return null;
            }
        }
        #endregion

        #region Public Method
        /// <summary>
        /// Also has side effects: it sets or clears error-provider messages, sets the recipient
        /// text colour, and may overwrite m_messageMail.Recipients. An empty recipient box counts
        /// as valid whatever the subject.
        /// </summary>
        public bool IsTabDataValid()
        {
            bool isValid = false;
            if (!this.SupportEmailNotification)
            {
                isValid = true;
            }
            else
            {
                //clear previous setting
                m_errorProvider.SetError(m_emailToTextEdit, string.Empty);
                m_errorProvider.SetError(m_subjectTextBox, string.Empty);

                if (!string.IsNullOrEmpty(m_emailToText))
                {
                    //Get email address strings
                    bool validEmailAddresses = true;
                    // Addresses are checked one by one and checking goes on after a failure, so
                    // the error shown is the one from the last bad address.
                    string[] emailAddresses = m_emailToText.Split(new char[] { ';' });
                    foreach (var tmpEmailAddress in emailAddresses)
                    {
                        string trimEmailAddress = tmpEmailAddress.Trim();
                        if (!string.IsNullOrEmpty(trimEmailAddress))
                        {
                            bool emailNamesContainInvalidChars = ContainsInvalidChars(trimEmailAddress);
                            if (emailNamesContainInvalidChars)
                            {
                                string errorMessage = string.Format(Resource.invalidEmailCharsError, Resource.invalidEmailChars);
                                m_errorProvider.SetError(m_emailToTextEdit, errorMessage);
                                validEmailAddresses = false;
                            }
                            else
                            {
                                string matchEmailPattern = @"\w+([-+.]\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*";
                                Match addressMatch = Regex.Match(trimEmailAddress, matchEmailPattern);
                                bool isMatchAddress = addressMatch != null
                                                    && (string.Compare(addressMatch.Value, trimEmailAddress, true) == 0);
                                if (!isMatchAddress)
                                {
                                    m_errorProvider.SetError(m_emailToTextEdit, Resource.invalidEmailFormatError);
                                    validEmailAddresses = false;
                                }
                                else if (validEmailAddresses)
                                {
                                    // Clears the error only while no earlier address has failed,
                                    // so a later valid address cannot hide an earlier error.
                                    m_errorProvider.SetError(m_emailToTextEdit, string.Empty);
                                }
                            }
                        }
                    }

                    //set text box forcolor
                    if (validEmailAddresses)
                    {
                        // Stores the raw split pieces, which may be untrimmed or empty; the
                        // MessageEmail getter replaces them with the cleaned list.
                        m_messageMail.Recipients = emailAddresses;
                        m_emailToTextEdit.ForeColor = System.Drawing.SystemColors.WindowText;
                    }

                    // check subject
                    bool isValidSubject = !string.IsNullOrEmpty(m_subjectTextBox.Text.Trim());
                    // The subject is required only when there are recipients.
                    if (isValidSubject)
                    {
                        m_errorProvider.SetError(m_subjectTextBox, string.Empty);
                    }
                    else
                    {
                        m_errorProvider.SetError(m_subjectTextBox, Resource.emptyEmailSubject);
                    }

                    isValid = validEmailAddresses && isValidSubject;
                }
                else
                {
                    // No recipients means no email, so the box turns grey and the tab is valid
                    // even with an empty subject.
                    m_emailToTextEdit.ForeColor = System.Drawing.SystemColors.GrayText;
                    isValid = true;
                }
            }

            return isValid;
        }

        /// <summary>
        /// Appends the comment on a new line after the current body; null or empty comments are
        /// ignored. AppendLine adds a newline after both the body and the comment, so repeated
        /// calls each add a trailing line break.
        /// </summary>
        public void AddCommentToEmail(string comment)
        {
            if (m_messageMail != null && !string.IsNullOrEmpty(comment))
            {
                if (!m_alreadyAddComment)
                    comment = Resource.emailComment + " " + comment;

                StringBuilder sb = new StringBuilder();
                sb.AppendLine(m_emailBodyTextBox.Text);
                sb.AppendLine(comment);
                m_emailBodyTextBox.Text = sb.ToString();

                m_alreadyAddComment = true;
            }
        }

        /// <summary>
        /// Does nothing when email is unsupported. It records m_isNewComment, which chooses the
        /// placeholder text and decides whether MessageEmail returns null when there are no
        /// recipients.
        /// </summary>
        public void SetChangeOrderInformation(long coId, string coNumber, string stateName, bool isNewComment)
        {
            if (!this.SupportEmailNotification)
                return;

            try
            {
                m_isNewComment = isNewComment;

                Autodesk.Connectivity.WebServices.EmailMsg defaultMessage = COServices.Instance.GetDefaultForumMessageEmailMessage(
                    ConnectionManager.Instance.Connection, coId, coNumber, stateName, isNewComment);

                if (defaultMessage != null && !string.IsNullOrWhiteSpace(defaultMessage.Subject))
                {
                    // server defined subject
                    m_subjectTextBox.Text = defaultMessage.Subject;
                }
                else
                {
                    // Used when the server gives no default message or only a blank subject.
                    if (isNewComment)
                    {
                        m_subjectTextBox.Text = Resource.emailSubjectComment;
                    }
                    else
                    {
                        m_subjectTextBox.Text = Resource.emailSubjectTransition;
                    }
                }

                // A missing message or a null body gives an empty body.
                m_defaultEmailBody = defaultMessage == null || defaultMessage.Body == null
                                    ? string.Empty
                                    : defaultMessage.Body;
                m_emailBodyTextBox.Text = m_defaultEmailBody;
                // Only the subject is copied into the message here; the body is copied when
                // MessageEmail is read.
                m_messageMail.Subject = m_subjectTextBox.Text;
            }
            catch (Exception ex)
            {
                Library.ShowError(ex, null);
            }
        }
        #endregion

        /// <summary>
        /// Used when the server lacks email support: the fields are cleared and locked, so the user
        /// cannot enter anything that IsTabDataValid would ignore.
        /// </summary>
        private void InitializeUI()
        {
            if (!this.SupportEmailNotification)
            {
                m_emailToTextEdit.Text = string.Empty;
                m_emailToTextEdit.Enabled = false;
                m_subjectTextBox.Enabled = false;
                m_subjectTextBox.Text = string.Empty;
                m_emailBodyTextBox.Text = string.Empty;
                m_emailBodyTextBox.Enabled = false;
            }
        }

        private void m_emailToTextEdit_EditValueChanged(object sender, EventArgs e)
        {
            if (m_lockEmailToTextChanged)
                return;

            // The "as" cast gives null for a non-string value, and the null check below handles
            // that.
            m_emailToText = m_emailToTextEdit.EditValue as string;
            if (!string.IsNullOrEmpty(m_emailToText))
            {
                m_emailToText = m_emailToText.Trim();
            }

            RaiseTabDataChangedEvent();
        }

        private bool ContainsInvalidChars(string emailAddress)
        {
            // The set of forbidden characters comes from the localized resource string, and any
            // one of them rejects the address.
            char[] invalidEmailChars = Resource.invalidEmailChars.ToCharArray();
            int index = emailAddress.IndexOfAny(invalidEmailChars);

            return index != -1;
        }

        /// <summary>
        /// On focus, the placeholder is cleared if no real recipients exist; the normal colour is
        /// restored only when no error is pending, so an error stays visible.
        /// </summary>
        private void m_emailToTextEdit_Enter(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(m_errorProvider.GetError(m_emailToTextEdit)))
            {
                m_emailToTextEdit.ForeColor = System.Drawing.SystemColors.WindowText;
            }

            if (string.IsNullOrEmpty(m_emailToText))
            {
                m_emailToTextEdit.Text = string.Empty;
            }
        }

        /// <summary>
        /// With no recipients, shows a grey placeholder that depends on whether this is a new
        /// comment; the lock keeps that text out of m_emailToText.
        /// </summary>
        private void m_emailToTextEdit_Leave(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(m_emailToText))
            {
                m_emailToTextEdit.ForeColor = System.Drawing.SystemColors.GrayText;
                m_lockEmailToTextChanged = true;
                string emailToText = m_isNewComment ? Resource.emailToCommentDefaultText : Resource.emailToResponseDefaultText;
                m_emailToTextEdit.Text = emailToText;
                m_lockEmailToTextChanged = false;
            }
            else
            {
                if (string.IsNullOrEmpty(m_errorProvider.GetError(m_emailToTextEdit)))
                {
                    m_emailToTextEdit.ForeColor = System.Drawing.SystemColors.WindowText;
                }
            }
        }

        private void m_subjectTextBox_TextChanged(object sender, EventArgs e)
        {
            RaiseTabDataChangedEvent();
        }

        /// <summary>
        /// Validation runs before checking for subscribers, so error marks and colours update even
        /// if no handler is attached.
        /// </summary>
        private void RaiseTabDataChangedEvent()
        {
            bool result = this.IsTabDataValid();

            EventHandler<TabDataChangedEventArgs> handler = this.OnTabDataChanged;
            if (handler != null)
            {
                handler(this, new TabDataChangedEventArgs(result));
            }
        }

        private void EmailTabControl_Load(object sender, EventArgs e)
        {
            // Shows the placeholder when the tab first loads. m_isNewComment is still false unless
            // SetChangeOrderInformation ran earlier, so the response placeholder is chosen in that
            // case.
            m_emailToTextEdit_Leave(this, EventArgs.Empty);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout and texts come from the resource file; the recipient edit's change, Enter and
        /// Leave events, the subject's TextChanged and the control's Load are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(EmailTabControl));
            this.label1 = new Label();
            this.label2 = new Label();
            this.m_subjectTextBox = new DevExpress.XtraEditors.TextEdit();
            this.m_emailBodyTextBox = new DevExpress.XtraEditors.MemoEdit();
            this.m_emailToTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.panel1 = new Panel();
            this.panel2 = new Panel();
            this.m_errorProvider = new ExtendedErrorProvider();
            ((ISupportInitialize)(this.m_emailToTextEdit.Properties)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((ISupportInitialize)(this.m_errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // m_subjectTextBox
            // 
            resources.ApplyResources(this.m_subjectTextBox, "m_subjectTextBox");
            this.m_subjectTextBox.Name = "m_subjectTextBox";
            this.m_subjectTextBox.TextChanged += new EventHandler(this.m_subjectTextBox_TextChanged);
            // 
            // m_emailBodyTextBox
            // 
            this.m_emailBodyTextBox.Properties.AcceptsReturn = true;
            resources.ApplyResources(this.m_emailBodyTextBox, "m_emailBodyTextBox");
            this.m_emailBodyTextBox.Name = "m_emailBodyTextBox";
            // 
            // m_emailToTextEdit
            // 
            resources.ApplyResources(this.m_emailToTextEdit, "m_emailToTextEdit");
            this.m_emailToTextEdit.Name = "m_emailToTextEdit";
            this.m_emailToTextEdit.EditValueChanged += new EventHandler(this.m_emailToTextEdit_EditValueChanged);
            this.m_emailToTextEdit.Enter += new EventHandler(this.m_emailToTextEdit_Enter);
            this.m_emailToTextEdit.Leave += new EventHandler(this.m_emailToTextEdit_Leave);
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_emailBodyTextBox, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.panel2, 0, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.m_emailToTextEdit);
            this.panel1.Controls.Add(this.label1);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.m_subjectTextBox);
            this.panel2.Controls.Add(this.label2);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // m_errorProvider
            // 
            this.m_errorProvider.ContainerControl = this;
            // 
            // EmailTabControl
            // 
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "EmailTabControl";
            resources.ApplyResources(this, "$this");
            this.Load += new EventHandler(this.EmailTabControl_Load);
            ((ISupportInitialize)(this.m_emailToTextEdit.Properties)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((ISupportInitialize)(this.m_errorProvider)).EndInit();
            this.ResumeLayout(false);
        }
    }

    /// <summary>
    /// Carries the IsTabDataValid result taken when the recipient or subject text changed.
    /// </summary>
    public class TabDataChangedEventArgs : EventArgs
    {
        public TabDataChangedEventArgs(bool validationResult)
        {
            this.ValidationResult = validationResult;
        }

        public bool ValidationResult { get; private set; }
    }
}
