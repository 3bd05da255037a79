/*
 * Declares the file-type enums and the plot-settings structs shared with native code. Both structs
 * use sequential layout with Unicode strings, and PlotSize is embedded inside DwgPlotSettings.
 */
using System.Runtime.InteropServices;

namespace Connectivity.Explorer.ExtensionHandlerAutocad
{
    public enum DwgFileType {
        Unknown,
        Acad,
        Ace,
        Inventor,
        Acm,
        Mdt,
        Civil3d
    };

    /// <summary>
    /// Members start at 1, so a default value of zero matches no named member.
    /// </summary>
    public enum FileExtType {
        Xref = 1,
        Image = 2,
        Dwf = 3,
        Dwfx = 4,
        Dgn = 5
    };

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]

    public struct DwgPlotSettings {
        [MarshalAs(UnmanagedType.LPWStr)]
        public string name;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string plotConfigurationName;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string currentStyleSheet;
        public int stdScaleType;
        public int plotRotation;
        public int unit;
        /// <summary>
        /// Stored inline by value, so width and height come straight after unit in the marshalled
        /// layout.
        /// </summary>
        public PlotSize paperSize;
        public double stdScale;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct PlotSize {
        public double width;
        public double height;
    }
}
