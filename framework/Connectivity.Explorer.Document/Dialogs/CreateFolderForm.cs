using System;
using System.Windows.Forms;
using Connectivity.Explorer.Document.ViewModel;
using Connectivity.Explorer.Framework;
using DevExpress.XtraEditors;

namespace Connectivity.Explorer.Document
{
    /// <summary>
    /// The create-folder dialog: the new folder's name and, where the model supports it, its
    /// category; OK creates the folder through the model.
    /// </summary>
    public class CreateFolderForm : XtraExplorerDialog
    {
        private readonly AddFolder m_viewModel;
        protected TextEdit m_nameEdit;
        protected ImageComboBoxEdit m_categoryEdit;
        protected Label m_errorLabel;
        private Button m_okButton;
        private Button m_cancelButton;

        public CreateFolderForm(AddFolder viewModel)
        {
            m_viewModel = viewModel;
            Text = "New Folder";
            Width = 400;
            Height = 180;
            m_nameEdit = new TextEdit { Left = 10, Top = 10, Width = 360 };
            m_categoryEdit = new ImageComboBoxEdit { Left = 10, Top = 40, Width = 360, Visible = viewModel.SupportsCategories };
            m_errorLabel = new Label { Left = 10, Top = 70, Width = 360, AutoSize = false };
            m_okButton = new Button { Text = "OK", Left = 210, Top = 100 };
            m_cancelButton = new Button { Text = "Cancel", Left = 295, Top = 100, DialogResult = DialogResult.Cancel };
            m_okButton.Click += OnOk;
            Controls.AddRange(new Control[] { m_nameEdit, m_categoryEdit, m_errorLabel, m_okButton, m_cancelButton });
            AcceptButton = m_okButton;
            CancelButton = m_cancelButton;
        }

        /// <summary> Runs the checks and fills the categories once the derived dialog is set up. </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            DialogDiagnostics();
            if (m_viewModel.SupportsCategories)
                InitializeCategories();
        }

        /// <summary> The folder the dialog created; null until OK succeeded. </summary>
        public DocFolder NewFolder
        {
            get { return m_viewModel.NewFolder; }
        }

        public string FolderName
        {
            get { return m_nameEdit.Text; }
            set { m_nameEdit.Text = value; }
        }

        /// <summary> Checks made when the dialog opens; none by default. </summary>
        protected virtual void DialogDiagnostics()
        {
        }

        /// <summary> Fills the category box; the plain dialog has no categories. </summary>
        protected virtual void InitializeCategories()
        {
        }

        /// <summary> Creates the folder; a refused name or a server error stays in the dialog. </summary>
        public bool CreateFolder()
        {
            string name = (FolderName ?? string.Empty).Trim();
            if (name.Length == 0 || name.IndexOfAny(new[] { '/', '\\', ':', '*', '?', '"', '<', '>', '|' }) >= 0)
            {
                m_errorLabel.Text = "Enter a valid folder name.";
                return false;
            }
            try
            {
                m_viewModel.CreateNewFolder(name);
                return true;
            }
            catch (Exception ex)
            {
                m_errorLabel.Text = ex.Message;
                return false;
            }
        }

        private void OnOk(object sender, EventArgs e)
        {
            if (CreateFolder())
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }
    }
}
