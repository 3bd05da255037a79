/*
 * Builds a fixed-size modal form in code, with the current name filled in and a part-number box
 * shown only when the caller says the file has one. OK and Cancel close it through DialogResult
 * and are bound to Enter and Escape. The caller reads NewName and UpdatePartNumber once it has
 * closed.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Connectivity.Explorer.Document
{
    /// <summary> Asks the rename command for the file's new name and, where the file has one, whether its part number follows. </summary>
    public class RenameFileDialog : Form
    {
        private readonly TextBox m_newName = new TextBox();
        private readonly CheckBox m_updatePartNumber = new CheckBox();
        private readonly bool m_supportsPartNumber;

        public RenameFileDialog(string currentName, bool supportsPartNumber)
        {
            m_supportsPartNumber = supportsPartNumber;
            Text = "Rename " + currentName;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new Size(360, 120);
            Controls.Add(new Label { Text = "New name:", Left = 12, Top = 15, Width = 80 });
            m_newName.SetBounds(96, 12, 252, 20);
            m_newName.Name = "m_newName";
            m_newName.Text = currentName;
            m_updatePartNumber.SetBounds(96, 42, 252, 20);
            m_updatePartNumber.Name = "m_updatePartNumber";
            m_updatePartNumber.Text = "Update part number";
            m_updatePartNumber.Visible = supportsPartNumber;
            // Because the buttons carry a DialogResult, a click closes the modal form without any
            // handler.
            Button ok = new Button { Text = "OK", Name = "m_ok", DialogResult = DialogResult.OK, Left = 192, Top = 84, Width = 75 };
            Button cancel = new Button { Text = "Cancel", Name = "m_cancel", DialogResult = DialogResult.Cancel, Left = 273, Top = 84, Width = 75 };
            Controls.AddRange(new Control[] { m_newName, m_updatePartNumber, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public string NewName
        {
            // The text is trimmed, so " Part1 " gives "Part1" and an all-space entry gives an
            // empty string; the dialog itself refuses neither.
            get { return m_newName.Text.Trim(); }
        }

        public bool UpdatePartNumber
        {
            // This is false whenever part numbers are unsupported, whatever state the hidden box
            // holds.
            get { return m_supportsPartNumber && m_updatePartNumber.Checked; }
        }
    }
}
