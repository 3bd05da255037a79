using System.Runtime.CompilerServices;

// The sync-properties job handler reads the application's connection.
[assembly: InternalsVisibleTo("Connectivity.Explorer.JobHandler.SyncProperties")]
