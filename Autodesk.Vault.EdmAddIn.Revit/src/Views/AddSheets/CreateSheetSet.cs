/*
 * Builds a fixed two-column form in code: three label and text box rows, then the OK and Cancel
 * buttons. The caller shows it modally and, after an OK result, reads the trimmed values from the
 * properties. OK closes the form only when the name and the folder are both non-empty; the prefix
 * may be empty.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Autodesk.DataManagement.Client.Framework.Forms;
using Autodesk.Revit.DB;

namespace Autodesk.Vault.EdmAddIn.Revit.Views.AddSheets
{
    /// <summary>
    /// Asks for a new sheet set's name, the prefix of its sheet files and its vault folder; the
    /// name and prefix start as the model's name, the folder as the one given.
    /// </summary>
    public class CreateSheetSet : Form
    {
        private readonly TextBox _textBoxSheetSetName = new TextBox { Name = "_textBoxSheetSetName" };
        private readonly TextBox _textBoxSheetNamePrefix = new TextBox { Name = "_textBoxSheetNamePrefix" };
        private readonly TextBox _textBoxVaultLocation = new TextBox { Name = "_textBoxVaultLocation" };

        public CreateSheetSet(Document document, string defaultFolder)
        {
            Name = "CreateSheetSet";
            Text = Resources.Resources.AddSheetsGenericDialogTitle;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoSize = true };
            // When the document's PathName is empty, the name and prefix fields start empty, so OK
            // reports an error until the user types a name.
            string modelName = Path.GetFileNameWithoutExtension(document.PathName);
            _textBoxSheetSetName.Text = modelName;
            _textBoxSheetNamePrefix.Text = modelName;
            _textBoxVaultLocation.Text = defaultFolder;
            AddRow(layout, "Sheet set name:", _textBoxSheetSetName);
            AddRow(layout, "Sheet name prefix:", _textBoxSheetNamePrefix);
            AddRow(layout, "Vault location:", _textBoxVaultLocation);
            var ok = new Button { Name = "_buttonOK", Text = "OK" };
            ok.Click += OK_Click;
            // Cancel carries its own DialogResult and closes the form without a handler; OK has
            // none, so its click handler can validate first.
            var cancel = new Button { Name = "_buttonCancel", Text = "Cancel", DialogResult = DialogResult.Cancel };
            layout.Controls.Add(ok);
            layout.Controls.Add(cancel);
            Controls.Add(layout);
            // Enter goes through OK_Click and its checks; Escape cancels.
            AcceptButton = ok;
            CancelButton = cancel;
            ClientSize = new System.Drawing.Size(420, 130);
        }

        public string SheetSetName => _textBoxSheetSetName.Text.Trim();
        public string SheetNamePrefix => _textBoxSheetNamePrefix.Text.Trim();
        public string VaultLocation => _textBoxVaultLocation.Text.Trim();

        private static void AddRow(TableLayoutPanel layout, string label, TextBox textBox)
        {
            textBox.Width = 260;
            layout.Controls.Add(new Label { Text = label, AutoSize = true });
            layout.Controls.Add(textBox);
        }

        private void OK_Click(object sender, EventArgs e)
        {
            // The trimmed values are tested, so an entry of only spaces counts as empty. The
            // prefix is not checked.
            if (string.IsNullOrEmpty(SheetSetName) || string.IsNullOrEmpty(VaultLocation))
            {
                Library.ShowError(Resources.Resources.SheetSetNameEmptyError, Text);
                return;
            }
            // Setting DialogResult on a modal form closes it and returns OK to the caller.
            DialogResult = DialogResult.OK;
        }
    }
}
