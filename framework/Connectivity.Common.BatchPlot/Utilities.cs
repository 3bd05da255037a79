using System;
using System.IO;

namespace Connectivity.Common.BatchPlot
{
    /// <summary> File-name helpers of batch plot. </summary>
    public static class Utilities
    {
        /// <summary> Whether a file is a visualization file (DWF or DWFx), which is plotted from its own sheets. </summary>
        public static bool CheckForVisualizationFileExtension(string fileName)
        {
            string extension = Path.GetExtension(fileName ?? string.Empty);
            return string.Equals(extension, ".dwf", StringComparison.OrdinalIgnoreCase) || string.Equals(extension, ".dwfx", StringComparison.OrdinalIgnoreCase);
        }
    }
}
