using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Vault.EdmAddIn.Revit.Biz;

namespace Autodesk.Vault.EdmAddIn.Revit.Commands;

/// <summary> Save command: saves the active model to the vault (adding it when it is not there yet). </summary>
[Regeneration(RegenerationOption.Manual),
Transaction(TransactionMode.Manual)]
internal class SaveFile : VaultCommand
{
    public override Result OnExecute(ExternalCommandData commandData, ref string message, ElementSet elements)
    {
        var file = ClassFactory.Resolve<ISaveFileBiz>().SaveFile(commandData.Application.ActiveUIDocument);
        return file == null ? Result.Cancelled : Result.Succeeded;
    }

    /// <summary> Needs a sign-in and an open model. </summary>
    public override bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
    {
        return IsSignedIn() && applicationData.ActiveUIDocument != null;
    }
}
