// Plain stand-in for the Autodesk.Revit.* host API: linking and importing other files into a
// model. A link or import is recorded in the model file as
//   <Link id=".." type="RevitLink|CADLink|DWFMarkup" path=".." pathType="Absolute" typeId=".." />
// (a link type carries kind="type", an instance of it kind="instance" and typeId).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Autodesk.Revit.DB
{
    public enum LinkLoadResultType
    {
        LinkLoaded = 0,
        LinkNotFound = 1,
        LinkNotLoadedOtherError = 2,
        LinkNotLoadedSharedError = 3,
        OpenAsHostModel = 4,
        SameCentralModel = 5,
        SameRootModel = 6
    }

    public class RevitLinkOptions : APIObject
    {
        public RevitLinkOptions(bool relative) { IsRelative = relative; }
        public bool IsRelative { get; set; }
    }

    public class LinkLoadResult : APIObject
    {
        internal LinkLoadResult(LinkLoadResultType result, ElementId id) { LoadResult = result; ElementId = id; }
        public LinkLoadResultType LoadResult { get; }
        public ElementId ElementId { get; }
        public bool IsValidObject { get { return true; } }
    }

    public enum AttachmentType { Attachment = 0, Overlay = 1 }

    public class RevitLinkType : Element
    {
        internal RevitLinkType(Document document, XElement xml) : base(document, xml) { }

        /// <summary> Recorded as attachment="Overlay|Attachment" (an attachment when absent). </summary>
        public AttachmentType AttachmentType
        {
            get { AttachmentType type; return Enum.TryParse(StandInModel.Attr(Xml, "attachment"), out type) ? type : AttachmentType.Attachment; }
            set { Xml.SetAttributeValue("attachment", value); }
        }

        public bool IsExternalFileReference() { return StandInModel.Attr(Xml, "path").Length > 0; }

        /// <summary> Whether the link type is loaded (loaded="false" marks an unloaded one). </summary>
        public static bool IsLoaded(Document document, ElementId typeId)
        {
            return StandInModel.Flag(document.ElementXml(typeId), "loaded", true);
        }

        /// <summary> Loads the linked model again from its file; a missing file is not found. </summary>
        public LinkLoadResult Load()
        {
            if (!File.Exists(Document.LinkFullPath(Xml)))
            {
                return new LinkLoadResult(LinkLoadResultType.LinkNotFound, Id);
            }
            Xml.SetAttributeValue("loaded", "true");
            return new LinkLoadResult(LinkLoadResultType.LinkLoaded, Id);
        }

        /// <summary>
        /// Links an IFC file through its model cache at revitLinkedFilePath: the cache (an empty model
        /// that names its IFC source) is written when absent or when recreateLink asks for it, and is
        /// then linked; the link type records the IFC file as ifc="..".
        /// </summary>
        public static LinkLoadResult CreateFromIFC(Document document, string ifcFilePath, string revitLinkedFilePath, bool recreateLink, RevitLinkOptions options)
        {
            if (!File.Exists(ifcFilePath))
            {
                return new LinkLoadResult(LinkLoadResultType.LinkNotFound, ElementId.InvalidElementId);
            }
            if (recreateLink || !File.Exists(revitLinkedFilePath))
            {
                StandInModel.Save(new XDocument(new XElement("RevitModel", new XAttribute("ifcSource", Path.GetFullPath(ifcFilePath)))), revitLinkedFilePath);
            }
            LinkLoadResult result = Create(document, ModelPathUtils.ConvertUserVisiblePathToModelPath(revitLinkedFilePath), options);
            if (result.LoadResult == LinkLoadResultType.LinkLoaded)
            {
                document.ElementXml(result.ElementId).SetAttributeValue("ifc", Path.GetFullPath(ifcFilePath));
            }
            return result;
        }

        /// <summary> Links the model at the path; a missing file or the host model itself is refused. </summary>
        public static LinkLoadResult Create(Document document, ModelPath path, RevitLinkOptions options)
        {
            string file = ModelPathUtils.ConvertModelPathToUserVisiblePath(path);
            if (!File.Exists(file))
            {
                return new LinkLoadResult(LinkLoadResultType.LinkNotFound, ElementId.InvalidElementId);
            }
            if (string.Equals(Path.GetFullPath(file), Path.GetFullPath(document.PathName), StringComparison.OrdinalIgnoreCase))
            {
                return new LinkLoadResult(LinkLoadResultType.OpenAsHostModel, ElementId.InvalidElementId);
            }
            XElement link = document.AddLink("RevitLink", file, options == null || !options.IsRelative ? "Absolute" : "Relative");
            link.SetAttributeValue("kind", "type");
            return new LinkLoadResult(LinkLoadResultType.LinkLoaded, new ElementId(long.Parse(link.Attribute("id").Value)));
        }

        /// <summary> The link type of the model at the path, else the invalid id. </summary>
        public static ElementId GetTopLevelLink(Document document, ModelPath path)
        {
            string file = Path.GetFullPath(ModelPathUtils.ConvertModelPathToUserVisiblePath(path));
            XElement link = document.Xml.Root.Elements("Link").FirstOrDefault(l => StandInModel.Attr(l, "kind") == "type"
                && string.Equals(document.LinkFullPath(l), file, StringComparison.OrdinalIgnoreCase));
            return link == null ? ElementId.InvalidElementId : new ElementId(long.Parse(link.Attribute("id").Value));
        }
    }

    public class RevitLinkInstance : Element
    {
        internal RevitLinkInstance(Document document, XElement xml) : base(document, xml) { }

        public static RevitLinkInstance Create(Document document, ElementId revitLinkTypeId)
        {
            XElement type = document.ElementXml(revitLinkTypeId);
            XElement instance = document.AddLink("RevitLink", StandInModel.Attr(type, "path"), StandInModel.Attr(type, "pathType"));
            instance.SetAttributeValue("kind", "instance");
            instance.SetAttributeValue("typeId", revitLinkTypeId.Value);
            return new RevitLinkInstance(document, instance);
        }

        public ElementId GetTypeId() { return new ElementId(long.Parse(StandInModel.Attr(Xml, "typeId", "-1"))); }

        /// <summary> The linked model, opened read-only from its file. </summary>
        public Document GetLinkDocument()
        {
            string file = Document.LinkFullPath(Xml);
            return File.Exists(file) ? new Document(Document.Application, file, StandInModel.Load(file)) : null;
        }
    }

    public enum ImportPlacement { Origin = 0, Centered = 1, Shared = 2, Site = 3 }
    public enum ImportUnit { Default = 0, Foot = 1, Inch = 2, Meter = 3, Decimeter = 4, Centimeter = 5, Millimeter = 6, Custom = 7 }
    public enum ImportColorMode { Preserved = 0, Inverted = 1, BlackAndWhite = 2 }

    public abstract class BaseImportOptions : APIObject
    {
        public ImportPlacement Placement { get; set; }
        public ImportUnit Unit { get; set; }
        public double CustomScale { get; set; } = 1.0;
        public ImportColorMode ColorMode { get; set; }
        public bool ThisViewOnly { get; set; }
        public bool OrientToView { get; set; } = true;
        public bool AutoCorrectAlmostVHLines { get; set; } = true;
        public View View { get; set; }

        private ICollection<string> _layers = new List<string>();
        public void SetLayerSelection(ICollection<string> layers) { _layers = layers; }
        public ICollection<string> GetLayerSelection() { return _layers; }

        public bool VisibleLayersOnly { get; set; }
        public bool IsValidObject { get { return true; } }
    }

    public class DWGImportOptions : BaseImportOptions { }

    public class DGNImportOptions : BaseImportOptions
    {
        public string DGNModelViewName { get; set; }
        public bool IgnoreUnsupportedElementWarning { get; set; }
    }

    public class SATImportOptions : BaseImportOptions { }
    public class SKPImportOptions : BaseImportOptions { }

    public class DWFImportOptions : APIObject
    {
        public DWFImportOptions() { }
        /// <summary> The sheets the markups are placed on. </summary>
        public DWFImportOptions(IList<ElementId> views) { Views = views; }
        public IList<ElementId> Views { get; set; }
        public bool AutoJoin { get; set; } = true;
    }
}
