using System.Runtime.CompilerServices;

// The job handlers' base library sets up the application object the job processor runs.
[assembly: InternalsVisibleTo("Connectivity.Explorer.JobHandlerBase")]
