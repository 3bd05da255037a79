// Plain stand-in for the Autodesk.Revit.* host API: DWF/DWFx export options.
namespace Autodesk.Revit.DB
{
    public enum DWFImageFormat { Lossless = 0, Lossy = 1 }

    public enum DWFImageQuality { Default = 0, Low = 1, Medium = 2, High = 3 }

    public enum ExportPaperFormat { Default = 0, ISO_A0 = 1, ISO_A1 = 2, ISO_A2 = 3, ISO_A3 = 4, ISO_A4 = 5, ANSI_A = 6, ANSI_B = 7, ANSI_C = 8, ANSI_D = 9, ANSI_E = 10 }

    public class DWFExportOptions : APIObject
    {
        public bool MergedViews { get; set; }
        public bool ExportingAreas { get; set; }
        public bool ExportObjectData { get; set; } = true;
        public bool PortraitLayout { get; set; }
        public bool StopOnError { get; set; }
        public DWFImageFormat ImageFormat { get; set; }
        public DWFImageQuality ImageQuality { get; set; }
        public ExportPaperFormat PaperFormat { get; set; }
    }

    public class DWFXExportOptions : DWFExportOptions { }
}
