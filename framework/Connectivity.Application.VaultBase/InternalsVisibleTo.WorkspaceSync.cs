using System.Runtime.CompilerServices;

// The workspace sync plug-in reads the application's connection through ConnectionManager.
[assembly: InternalsVisibleTo("Connectivity.Explorer.WorkspaceSyncGUI")]
