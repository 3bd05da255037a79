using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Vault.EdmAddIn.Revit.Biz;
using Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils;

namespace Autodesk.Vault.EdmAddIn.Revit.Commands;

/// <summary>
/// Sync toggle: switches checking in after a synchronize with central on or off, keeps the choice
/// as the add-in's preference and relabels the toggle button.
/// </summary>
[Regeneration(RegenerationOption.Manual),
Transaction(TransactionMode.Manual)]
internal class Sync : VaultCommand
{
    public override Result OnExecute(ExternalCommandData commandData, ref string message, ElementSet elements)
    {
        var application = Applications.Application.Instance;
        bool syncAction = !application.SyncAction;
        application.SyncAction = syncAction;

        ClassFactory.Resolve<IAppPreferences>().AutomaticallyCheckInAfterSyncToCentral = syncAction;

        var tabPanels = commandData.Application.GetRibbonPanels(Autodesk.Vault.EdmAddInSDK.Resources.Resources.RibbonTabName);
        ClassFactory.Resolve<ISyncToggleBiz>().UpdateSyncButtonOnPanel(syncAction, tabPanels);
        return Result.Succeeded;
    }

    /// <summary> The toggle is a setting, so it is available without a sign-in. </summary>
    public override bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
    {
        return true;
    }
}
