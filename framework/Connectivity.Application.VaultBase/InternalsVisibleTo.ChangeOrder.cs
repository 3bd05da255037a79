using System.Runtime.CompilerServices;

// The change-order plug-in (092) and its explorer objects use the running application's connection.
[assembly: InternalsVisibleTo("Connectivity.Explorer.ChangeOrderFW")]
[assembly: InternalsVisibleTo("Connectivity.Explorer.ChangeOrderObjects")]
