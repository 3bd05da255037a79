/*
 * Runs the shared-parameter workflow through a view model kept on the command instance and maps
 * its boolean result to Succeeded or Cancelled.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Vault.EdmAddIn.Revit.ViewModels.SetSharedParameter;

namespace Autodesk.Vault.EdmAddIn.Revit.Commands;

[Regeneration(RegenerationOption.Manual),
Transaction(TransactionMode.Manual)]
internal class SetSharedParameter : VaultCommand
{
    private SetSharedParameterViewModel _viewModel;

    #region Implementation of IExternalCommand

    public override Result OnExecute(ExternalCommandData commandData, ref string message, ElementSet elements)
    {
        // Created lazily on first run and reused on later runs of the same command instance, so
        // its state persists between runs.
        if (_viewModel is null)
        {
            _viewModel = new SetSharedParameterViewModel();
        }

        var result = _viewModel.SetSharedParameter(RevitContextApplication);

        if (!result)
        {
            return Result.Cancelled;
        }
        else
        {
            return Result.Succeeded;
        }
    }

    /// <summary>
    /// Besides the base checks, an active document view is required.
    /// </summary>
    public override bool IsCommandAvailable(
        UIApplication applicationData, CategorySet selectedCategories)
    {
        if (!base.IsCommandAvailable(applicationData, selectedCategories))
            return false;

        if (applicationData.ActiveUIDocument is null || applicationData.ActiveUIDocument.ActiveView is null)
            return false;

        return true;
    }
    #endregion
}
