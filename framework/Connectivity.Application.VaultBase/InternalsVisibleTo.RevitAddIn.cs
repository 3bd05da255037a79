using System.Runtime.CompilerServices;

// The Autodesk.Revit.* add-in's libraries (019, 021, 022) reach the application's connection through ConnectionManager.
[assembly: InternalsVisibleTo("Autodesk.Vault.EdmAddIn.Revit")]
[assembly: InternalsVisibleTo("Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils")]
[assembly: InternalsVisibleTo("Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils")]
