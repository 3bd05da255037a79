using System.Runtime.CompilerServices;

// The portal commands and admin, and the portal job handler, reach the running application's connection.
[assembly: InternalsVisibleTo("Connectivity.Explorer.Portal")]
[assembly: InternalsVisibleTo("Connectivity.Explorer.JobHandler.Portal")]
