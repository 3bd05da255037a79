using System.Windows.Forms;
using Autodesk.Vault.EdmAddIn.Revit.ViewModels.AddFiles;

namespace Autodesk.Vault.EdmAddIn.Revit.Views.AddFiles
{
    /// <summary> The add-files dialog's view of the files: the folder tree. </summary>
    class AddToVaultViewSwitchingControl : UserControl
    {
        public AddToVaultViewSwitchingControl(ViewModel addFilesViewModel)
        {
            Controls.Add(new AddToVaultFolderViewControl(addFilesViewModel) { Dock = DockStyle.Fill });
        }
    }
}
