using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Vault.EdmAddIn.Revit.Applications;

namespace Autodesk.Vault.EdmAddIn.Revit.Commands;

/// <summary> Help command: shows the add-in's help through its help provider; without installed help the host is told so. </summary>
[Regeneration(RegenerationOption.Manual),
Transaction(TransactionMode.Manual)]
internal class Help : VaultCommand
{
    internal const string HELP_ID = "ID_VAULT_REVIT_ADDIN";

    public override Result OnExecute(ExternalCommandData commandData, ref string message, ElementSet elements)
    {
        var helpProvider = new VDFHelpProvider();
        if (!helpProvider.CanShowHelp(HELP_ID, null))
        {
            message = "No help is installed at " + VDFHelpProvider.TopicPage(HELP_ID);
            return Result.Failed;
        }
        helpProvider.ShowHelp(HELP_ID, null);
        return Result.Succeeded;
    }

    public override bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
    {
        return true;
    }
}
