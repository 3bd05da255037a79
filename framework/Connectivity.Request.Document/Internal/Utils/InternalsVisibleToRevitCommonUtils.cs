using System.Runtime.CompilerServices;

// The Revit add-in's common utilities hold the later relationship requests (their result type
// shares its name with the explorer's relationship view model), which call the document services
// under a connection as the requests here do.
[assembly: InternalsVisibleTo("Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils")]
