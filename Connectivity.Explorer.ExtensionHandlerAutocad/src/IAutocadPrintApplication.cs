/*
 * Describes a print back end that reports whether it is installed, prints batch-plot pages, lists
 * device and plot-style names, and releases its resources.
 */
using System.Collections.Generic;
using System.Security;

namespace Connectivity.Explorer.ExtensionHandlerAutocad
{
    using Common.BatchPlot;

    interface IAutocadPrintApplication
    {
        bool IsInstalled();

        void Print(Page setup);

        List<string> GetExtraDevices();

        List<string> GetPlotStyles();

        void CleanUp();
    }
}
