using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Autodesk.Vault.EdmAddIn.Revit.Views.LinkFile
{
    /// <summary> Picks the site of the linked model whose shared coordinates place it. </summary>
    internal class SelectSharedCoordinateSiteDlg : Form
    {
        private readonly CheckedListBox m_list;

        public SelectSharedCoordinateSiteDlg(List<string> sitesName)
        {
            m_list = LinkFileDialogLayout.Build(this, "Select Site", "Select the site of the linked model:", sitesName, false);
        }

        public string SelectSiteName { get { return m_list.SelectedItem as string; } }
    }

    /// <summary> Picks one DGN model view, or several DWFx sheets. </summary>
    internal class SelectModelViewDlg : Form
    {
        private readonly CheckedListBox m_list;

        public SelectModelViewDlg(List<string> viewNames, string title, string prompt, bool multiSelect, string helpTopic)
        {
            m_list = LinkFileDialogLayout.Build(this, title, prompt, viewNames, multiSelect);
        }

        public List<string> SelectViewNames { get { return LinkFileDialogLayout.Chosen(m_list); } }
    }

    /// <summary> Picks the DWF markup views to link onto the model's sheets. </summary>
    internal class LinkDwfMarkupToRevitSheetDlg : Form
    {
        private readonly CheckedListBox m_list;

        public LinkDwfMarkupToRevitSheetDlg(List<string> dwfViewNames, List<string> revitSheetNames, string title, string helpTopic)
        {
            m_list = LinkFileDialogLayout.Build(this, title, "Sheets: " + string.Join(", ", revitSheetNames), dwfViewNames, true);
        }

        public List<string> SelectViewNames { get { return LinkFileDialogLayout.Chosen(m_list); } }
    }

    /// <summary> Picks the CAD layers to link. </summary>
    internal class SelectLayersToLinkDlg : Form
    {
        private readonly CheckedListBox m_list;

        public SelectLayersToLinkDlg(List<string> modelLayerNames, string helpTopic)
        {
            m_list = LinkFileDialogLayout.Build(this, "Select Layers", "Select the layers to link:", modelLayerNames, true);
        }

        public List<string> SelecLayerNames { get { return LinkFileDialogLayout.Chosen(m_list); } }
    }

    internal static class LinkFileDialogLayout
    {
        /// <summary> Lays out the dialog: a prompt, the names (checked boxes where several may be chosen), OK and Cancel. </summary>
        public static CheckedListBox Build(Form dialog, string title, string prompt, List<string> names, bool multiSelect)
        {
            dialog.Name = dialog.GetType().Name;
            dialog.Text = title;
            dialog.FormBorderStyle = FormBorderStyle.FixedDialog;
            dialog.MinimizeBox = false;
            dialog.MaximizeBox = false;
            dialog.StartPosition = FormStartPosition.CenterParent;
            dialog.ClientSize = new Size(360, 260);
            dialog.Controls.Add(new Label { Text = prompt, Location = new Point(12, 12), Width = 336 });
            var list = new CheckedListBox { Name = "Names", Location = new Point(12, 36), Size = new Size(336, 180), CheckOnClick = multiSelect };
            list.Items.AddRange(names.ToArray());
            if (list.Items.Count > 0)
                list.SelectedIndex = 0;
            dialog.Controls.Add(list);
            Button ok = new Button { Name = "OK", Text = "OK", DialogResult = DialogResult.OK, Location = new Point(192, 226) };
            Button cancel = new Button { Name = "Cancel", Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(273, 226) };
            dialog.Controls.Add(ok);
            dialog.Controls.Add(cancel);
            dialog.AcceptButton = ok;
            dialog.CancelButton = cancel;
            return list;
        }

        /// <summary> The checked names where several may be chosen, else the selected one. </summary>
        public static List<string> Chosen(CheckedListBox list)
        {
            return list.CheckOnClick ? list.CheckedItems.Cast<string>().ToList() : list.SelectedItems.Cast<string>().ToList();
        }
    }
}
