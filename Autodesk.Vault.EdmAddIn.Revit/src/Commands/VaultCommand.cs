using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Connectivity.Application.VaultBase;

namespace Autodesk.Vault.EdmAddIn.Revit.Commands;

/// <summary>
/// The base of the add-in's ribbon commands. Each command is also its own availability class. The
/// host application of the last command run is kept for the document event handlers and helpers
/// (and handed to the add-in's document helper).
/// </summary>
internal abstract class VaultCommand : IExternalCommand, IExternalCommandAvailability
{
    /// <summary> The host application the last command ran in. </summary>
    public static UIApplication RevitContextApplication { get; set; }

    /// <summary> Whether the add-in holds a signed-in connection. </summary>
    public static bool IsSignedIn()
    {
        return ConnectionManager.Instance.Connection != null;
    }

    public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
    {
        RevitContextApplication = commandData.Application;
        ClassFactory.Resolve<Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils.IRevitDoc>().RevitContextApplication = commandData.Application;
        return OnExecute(commandData, ref message, elements);
    }

    public abstract Result OnExecute(ExternalCommandData commandData, ref string message, ElementSet elements);

    /// <summary> A command is available once signed in; commands that need less or more say so. </summary>
    public virtual bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
    {
        return IsSignedIn();
    }

    /// <summary> The command's name. </summary>
    public virtual string GetName()
    {
        return GetType().Name;
    }
}
