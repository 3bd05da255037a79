// Plain stand-in for the Autodesk.Revit.* host API: raster images in a stand-in model (see
// StandInModel.cs), recorded as
//   <Image id=".." kind="type" path=".." resolution="72" />
//   <Image id=".." kind="instance" typeId=".." viewId=".." x=".." y=".." z=".." />
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Autodesk.Revit.DB
{
    public enum ImageTypeSource { Import = 0, Link = 1 }

    public enum BoxPlacement { TopLeft = 0, TopRight = 1, BottomLeft = 2, BottomRight = 3, Center = 4 }

    public class ImageTypeOptions : APIObject
    {
        public ImageTypeOptions(string path, bool useRelativePath, ImageTypeSource sourceType)
        {
            Path = path;
            UseRelativePath = useRelativePath;
            SourceType = sourceType;
        }

        public string Path { get; set; }
        public bool UseRelativePath { get; set; }
        public ImageTypeSource SourceType { get; set; }
        public double Resolution { get; set; } = 72;
    }

    public class ImagePlacementOptions : APIObject
    {
        public BoxPlacement PlacementPoint { get; set; }
        public XYZ Location { get; set; } = XYZ.Zero;
    }

    public class ImageType : Element
    {
        internal ImageType(Document document, XElement xml) : base(document, xml) { }

        public string Path { get { return StandInModel.Attr(Xml, "path"); } }

        public static ImageType Create(Document document, ImageTypeOptions options)
        {
            if (!File.Exists(options.Path))
            {
                throw new Exceptions.ArgumentException("The image does not exist: " + options.Path);
            }
            // The path is always stored in full form and UseRelativePath is not recorded, whereas
            // Revit can keep a relative path for the image.
            XElement image = document.AddElement("Image", new XAttribute("kind", "type"), new XAttribute("path", System.IO.Path.GetFullPath(options.Path)),
                new XAttribute("source", options.SourceType), new XAttribute("resolution", options.Resolution));
            return new ImageType(document, image);
        }
    }

    public class ImageInstance : Element
    {
        internal ImageInstance(Document document, XElement xml) : base(document, xml) { }

        /// <summary> Images are placed in two-dimensional views only. </summary>
        public static bool IsValidView(View view)
        {
            return view != null && !view.IsTemplate && new[] { ViewType.FloorPlan, ViewType.CeilingPlan, ViewType.Elevation, ViewType.Section, ViewType.Detail,
                ViewType.DraftingView, ViewType.DrawingSheet, ViewType.Legend, ViewType.AreaPlan, ViewType.EngineeringPlan }.Contains(view.ViewType);
        }

        public static ImageInstance Create(Document document, View view, ElementId typeId, ImagePlacementOptions options)
        {
            if (!IsValidView(view))
            {
                throw new Exceptions.ArgumentException("Images can't be placed in this view.");
            }
            document.ElementXml(typeId);
            // Only Location is recorded and PlacementPoint is ignored, whereas Revit aligns that
            // corner or the center of the image with the location.
            XElement image = document.AddElement("Image", new XAttribute("kind", "instance"), new XAttribute("typeId", typeId.Value), new XAttribute("viewId", view.Id.Value),
                new XAttribute("x", options.Location.X), new XAttribute("y", options.Location.Y), new XAttribute("z", options.Location.Z));
            return new ImageInstance(document, image);
        }
    }
}
