using System.Windows.Forms;
using Autodesk.DataManagement.Client.Framework.Vault.Forms.ViewModels;

namespace Autodesk.DataManagement.Client.Framework.Vault.Forms.Interfaces
{
    /// <summary> A control a program adds to the entity picker (beside its list or in its button bar); it is told the picker's selection through the view model. </summary>
    public interface ISelectEntityExtensionControl
    {
        Control ExtensionControl { get; }

        SelectEntityExtensionViewModel SelectEntityViewModel { set; }
    }
}
