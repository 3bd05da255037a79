using System.Collections.Generic;
using Autodesk.DataManagement.Client.Framework.Vault.Forms.Settings;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Vault.EdmAddIn.Revit.Biz;
using Autodesk.Vault.EdmAddIn.Revit.Common;

namespace Autodesk.Vault.EdmAddIn.Revit.Commands;

using Resources = Autodesk.Vault.EdmAddIn.Revit.Resources.Resources;

/// <summary>
/// Open command: the user picks a model, family or template in the server's file picker; the
/// chosen version is retrieved with its references and opened (and checked out when it is the
/// latest), as IOpenFileBiz does.
/// </summary>
[Regeneration(RegenerationOption.Manual),
Transaction(TransactionMode.Manual)]
internal class Open : VaultCommand
{
    private const string DIALOGTYPE_OPEN = "Open";

    public override Result OnExecute(ExternalCommandData commandData, ref string message, ElementSet elements)
    {
        var userDialog = ClassFactory.Resolve<IUserDialog>();
        var filters = new List<SelectEntitySettings.EntityFilter>
        {
            new SelectEntitySettings.EntityRegularExpressionFilter(Resources.IDS_FILTER_REVIT_ALLSUPPORT_NAME, @"(?i)\.(rvt|rfa|rte|rft|adsk|ifc)$", "FILE")
        };
        var results = userDialog.SelectFileFromVault(Resources.OpenRibbonBarText, Resources.OpenRibbonBarText, DIALOGTYPE_OPEN,
            "ID_OPENFILEFROMVAULT_REVIT", true, true, true, false, true,
            new List<string> { ".rvt", ".rfa", ".rte", ".rft", ".adsk", ".ifc" }, null, filters);
        var fileVersion = userDialog.GetFileVesion(results);
        if (fileVersion == null)
            return Result.Cancelled;

        var openOption = new OpenOption
        {
            ReleaseBiased = results.ReleaseBiased,
            IsLatest = results.IsLatest,
            OpenAction = OpenActions.Default
        };
        ClassFactory.Resolve<IOpenFileBiz>().OpenFile(fileVersion, openOption);
        return Result.Succeeded;
    }
}
