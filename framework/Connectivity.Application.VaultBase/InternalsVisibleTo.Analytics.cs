using System.Runtime.CompilerServices;

// The duplicate-search dashboard reads the running application's connection.
[assembly: InternalsVisibleTo("Connectivity.Explorer.Analytics")]
