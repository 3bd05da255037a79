using System.Runtime.CompilerServices;

// The Inventor and drawing extension handlers use the application's connection manager.
[assembly: InternalsVisibleTo("Connectivity.Explorer.ExtensionHandlerInventor")]
[assembly: InternalsVisibleTo("Connectivity.Explorer.ExtensionHandlerAutocad")]
