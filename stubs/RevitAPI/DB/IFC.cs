// Plain stand-in for the Autodesk.Revit.* host API: IFC import options.
namespace Autodesk.Revit.DB.IFC
{
    public enum IFCImportAction { Open = 0, Link = 1 }

    public enum IFCImportIntent { Parametric = 0, Reference = 1 }

    public class IFCImportOptions : APIObject
    {
        public bool AutoJoin { get; set; } = true;
        public IFCImportAction Action { get; set; }
        public IFCImportIntent Intent { get; set; } = IFCImportIntent.Reference;
        public bool ForceImport { get; set; }
    }
}
