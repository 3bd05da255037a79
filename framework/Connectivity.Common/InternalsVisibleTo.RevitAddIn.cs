using System.Runtime.CompilerServices;

// The Autodesk.Revit.* add-in (019) sets up the application object it runs in its host.
[assembly: InternalsVisibleTo("Autodesk.Vault.EdmAddIn.Revit")]
