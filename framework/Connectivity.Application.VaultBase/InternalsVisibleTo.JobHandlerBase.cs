using System.Runtime.CompilerServices;

// The job handlers' base library sets the running application's connection to the job's.
[assembly: InternalsVisibleTo("Connectivity.Explorer.JobHandlerBase")]
