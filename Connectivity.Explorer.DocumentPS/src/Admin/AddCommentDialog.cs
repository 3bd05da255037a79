/*
 * Dialog that collects a free-text comment and closes with OK only when the trimmed text is
 * non-empty and has none of the characters \ / : * ? " < > |. The caller passes a subtitle, which
 * is placed into the window title, and a help keyword used by the Help button. After OK, the
 * caller reads the text back through Comment. Cancel is handled by the designer-set Cancel button
 * rather than by code here.
 */
using System;
using System.Windows.Forms;
using Connectivity.Common;
using Connectivity.Explorer.Framework;
using Autodesk.DataManagement.Client.Framework.Forms;


namespace Connectivity.Explorer.DocumentPS.Admin
{
    public partial class AddCommentDialog : XtraExplorerDialog
    {
        /// <summary>
        /// Gets or sets the comment.
        /// </summary>
        public string Comment
        {
            // Returns the editor text exactly as typed, including any leading or trailing
            // whitespace; only the check in OnOK trims it.
            get
            {
                return this.m_txtComment.Text;
            }
            set
            {
                this.m_txtComment.Text = value;
            }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public AddCommentDialog(string subTitle, string helpKeyword)
        {
            InitializeComponent();
            // The subtitle fills a placeholder in a resource format string, so the wording comes
            // from the resource text.
            this.Text = string.Format(Resource.addCommentDialog_Title, subTitle);
            this.HelpKeyword =  helpKeyword;
            Autodesk.DataManagement.Client.Framework.Forms.SkinUtils.WinFormsTheme.Instance.ApplyThemeToForm(this);
        }

        private void OnOK(object sender, EventArgs e)
        {
            string invalidChars = "\\/:*?\"<>|";
            // Trimming before the check means a comment of only spaces counts as blank and is
            // rejected.
            string newValue = this.m_txtComment.Text.Trim();
            if (StringUtils.IsNullOrEmpty(newValue) || (newValue.IndexOfAny(invalidChars.ToCharArray()) >= 0))
            {
                Library.ShowError(Resource.ValidComment_Blank_InvalidChar
                                   + Environment.NewLine
                                   + Resource.ValidCommentValue_NewValue
                                   + Environment.NewLine
                                   + Resource.ValidNameValue_Invalid, Resource.InvalidValueTitle);
                // On rejection the dialog stays open with focus back in the editor, and
                // DialogResult is not set to OK.
                this.m_txtComment.Focus();
                return;
            }
            this.Close();
            this.DialogResult = DialogResult.OK;
        }

        private void OnHelp(object sender, EventArgs e)
        {
            this.ShowHelp();
        }
    }
}
