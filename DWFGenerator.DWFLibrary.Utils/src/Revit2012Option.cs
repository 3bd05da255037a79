using System.Collections.Generic;
using System.Xml.Serialization;
using Resource = global::DWFLibrary.Resource;

namespace DWFGenerator.DWFLibrary.Utils
{
    /// <summary>
    /// The Revit host's DWF publish option: what the Revit handlers hand to the export (the same
    /// values as the helper host's RevitPublishOption, whose defaults they share).
    /// </summary>
    public partial class Revit2012Option : IPublishOptionGuiPopulator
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

        /// <summary> The settings the options dialogs list by name: the DWF type. </summary>
        [XmlIgnore]
        public List<PublishOptionProperty> OptionList
        {
            get
            {
                var dwfType = new PublishOptionProperty(Resource.publishOptionDWFType, typeof(DWFTypeEnum), DWFType, "set_DWFType");
                dwfType.NameToValueMap.Add(Resource.publishOptionDWF, DWFTypeEnum.DWF);
                dwfType.NameToValueMap.Add(Resource.publishOptionDWFx, DWFTypeEnum.DWFx);
                return new List<PublishOptionProperty> { dwfType };
            }
        }

        [XmlIgnore]
        public object PublishOptionClass { get { return this; } }

        [XmlIgnore]
        public bool VisibleInGUI { get { return true; } }
    }
}
