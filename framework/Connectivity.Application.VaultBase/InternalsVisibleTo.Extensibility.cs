using System.Runtime.CompilerServices;

// The extension runtime (034) reaches the application's connection events through ConnectionManager.
[assembly: InternalsVisibleTo("Connectivity.Explorer.ExtensibilityRuntime")]
