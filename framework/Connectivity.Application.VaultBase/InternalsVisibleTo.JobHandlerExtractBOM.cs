using System.Runtime.CompilerServices;

// The extract-BOM job handler reads the application's connection.
[assembly: InternalsVisibleTo("Connectivity.Explorer.JobHandler.ExtractBOM")]
