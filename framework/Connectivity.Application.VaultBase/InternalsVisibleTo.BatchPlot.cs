using System.Runtime.CompilerServices;

// The batch-plot plug-in reaches the running application's connection.
[assembly: InternalsVisibleTo("Connectivity.Explorer.BatchPlot")]
