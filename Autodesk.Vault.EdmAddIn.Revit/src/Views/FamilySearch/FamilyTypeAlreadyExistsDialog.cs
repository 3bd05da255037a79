/*
 * Shows, as a modal choice, the family types a load found already present, one row per
 * AlreadyExistingType with the family file's name and the type name. Load again closes the dialog
 * with OK and Cancel closes it with Cancel. After it closes, the caller reads
 * OverwriteVersionAndParamValues to learn whether the check box was ticked.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Autodesk.Vault.EdmAddIn.Revit.Commands;

namespace Autodesk.Vault.EdmAddIn.Revit.Views.FamilySearch
{
    /// <summary>
    /// Lists the family types a load found already in the model and asks whether to load them
    /// again (OK), and whether their version and parameter values are overwritten then.
    /// </summary>
    internal class FamilyTypeAlreadyExistsDialog : Form
    {
        /// <summary>
        /// Added before the button panel, so it docks just above the buttons. It starts unchecked,
        /// so overwriting needs an explicit tick.
        /// </summary>
        private readonly CheckBox m_overwrite = new CheckBox { Name = "Overwrite", Text = "Overwrite the existing version and its parameter values", Dock = DockStyle.Bottom, AutoSize = true };

        public FamilyTypeAlreadyExistsDialog(List<AlreadyExistingType> alreadyExistingTypes)
        {
            Name = "FamilyTypeAlreadyExistsDialog";
            Text = "Family types already in the model";
            Width = 480;
            Height = 320;
            StartPosition = FormStartPosition.CenterParent;
            // Fill docking takes whatever space the bottom-docked check box and button panel
            // leave.
            var list = new ListView { Name = "Types", Dock = DockStyle.Fill, View = View.Details };
            list.Columns.Add("Family", 200);
            list.Columns.Add("Type", 200);
            // A path such as C:\Lib\Door.rfa shows as Door in the Family column.
            foreach (AlreadyExistingType type in alreadyExistingTypes)
                list.Items.Add(new ListViewItem(new[] { Path.GetFileNameWithoutExtension(type.FamilyFilePath), type.FamilyTypeName }));
            // Right-to-left flow puts the first added button, Cancel, at the right edge, with Load
            // again to its left.
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var ok = new Button { Name = "Load", Text = "Load again", DialogResult = DialogResult.OK };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            Controls.Add(list);
            Controls.Add(m_overwrite);
            Controls.Add(buttons);
            // Enter triggers Load again and Escape triggers Cancel; both buttons carry a
            // DialogResult, so either click closes the dialog.
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public bool OverwriteVersionAndParamValues
        {
            get { return m_overwrite.Checked; }
        }
    }
}
