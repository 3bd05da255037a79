using System.Runtime.CompilerServices;

// The document-features plug-in reads the running application's connection.
[assembly: InternalsVisibleTo("Connectivity.Explorer.DocumentPS")]
