using System.Runtime.CompilerServices;

// The items plug-in and its ERP import/export wizards reach the running application's connection.
[assembly: InternalsVisibleTo("Connectivity.Explorer.Item")]
[assembly: InternalsVisibleTo("Connectivity.Explorer.Package.ImportExport")]
