using System.Diagnostics;
using System.IO;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Connectivity.Request.Runtime.Configuration;

namespace Autodesk.Vault.EdmAddIn.Revit.Commands;

/// <summary>
/// Go To Vault command: starts the vault client, the program named by the add-in's
/// "VaultClientPath" setting (relative to the add-in's folder or absolute).
/// </summary>
[Regeneration(RegenerationOption.Manual),
Transaction(TransactionMode.Manual)]
internal class GoToVault : VaultCommand
{
    public override Result OnExecute(ExternalCommandData commandData, ref string message, ElementSet elements)
    {
        string clientPath = ClientPath();
        if (clientPath == null || !System.IO.File.Exists(clientPath))
        {
            message = "The vault client is not installed" + (clientPath == null ? "." : " at " + clientPath + ".");
            return Result.Failed;
        }
        Process.Start(new ProcessStartInfo(clientPath) { UseShellExecute = false, WorkingDirectory = Path.GetDirectoryName(clientPath) });
        return Result.Succeeded;
    }

    /// <summary> The client program's full path, or null when no setting names it. </summary>
    internal static string ClientPath()
    {
        string setting = ConfigUtil.GetApplicationSetting("VaultClientPath");
        if (string.IsNullOrEmpty(setting))
            return null;
        return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(GoToVault).Assembly.Location), setting));
    }

    /// <summary> The client signs in by itself, so it can be started without a sign-in here. </summary>
    public override bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
    {
        return true;
    }
}
