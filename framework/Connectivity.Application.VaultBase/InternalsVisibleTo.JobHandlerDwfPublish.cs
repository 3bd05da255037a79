using System.Runtime.CompilerServices;

// The DWF job handler reads the connection of the job it runs.
[assembly: InternalsVisibleTo("Connectivity.Explorer.JobHandlerDwfPublish")]
