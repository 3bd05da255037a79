namespace DWFGenerator.DWFLibrary.Utils
{
    /// <summary>
    /// The Revit host's DWF publish option: what the Revit handlers hand to the export (the same
    /// values as the helper host's RevitPublishOption, whose defaults they share).
    /// </summary>
    public partial class Revit2012Option
    {
        public const string CategoryID = "DwfOptions.Revit.R2012";

        public Revit2012Option()
            : base(CategoryID)
        {
            DrawingOrientation = 1;
            DWFType = DWFTypeEnum.DWF;
        }

        public bool ExportingArea { get; set; }

        public bool ExportObjectData { get; set; }

        public bool StopOnError { get; set; }

        public int DrawingOrientation { get; set; }

        public int RevitImageFormat { get; set; }

        public int RevitImageQuality { get; set; }

        public int RevitPaperFormat { get; set; }

        public int RevitViewsSelectType { get; set; }

        public DWFTypeEnum DWFType { get; set; }
    }
}
