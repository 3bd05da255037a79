using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Vault.EdmAddIn.Revit.Views.Options;

namespace Autodesk.Vault.EdmAddIn.Revit.Commands;

/// <summary>
/// Options: shows the options dialog on the user's preferences and the vault's mappings and
/// family search settings; the dialog applies them itself.
/// </summary>
[Regeneration(RegenerationOption.Manual),
Transaction(TransactionMode.Manual)]
internal class Options : VaultCommand
{
    public override Result OnExecute(ExternalCommandData commandData, ref string message, ElementSet elements)
    {
        using var dialog = new OptionsForm(new ViewModels.Options.ViewModel());
        dialog.ShowDialog();
        return Result.Succeeded;
    }
}
