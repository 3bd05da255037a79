// Plain stand-in for the Autodesk.Revit.* host API: points, transforms, bounding boxes and the
// element-moving utilities. A model element has no geometry here: its bounding box is empty
// (all zero) and moving or rotating an element records the offset on the element.
using System;
using System.Xml.Linq;

namespace Autodesk.Revit.DB
{
    public class XYZ
    {
        public static readonly XYZ Zero = new XYZ(0, 0, 0);
        public static readonly XYZ BasisZ = new XYZ(0, 0, 1);

        public XYZ() : this(0, 0, 0) { }
        public XYZ(double x, double y, double z) { X = x; Y = y; Z = z; }

        public double X { get; }
        public double Y { get; }
        public double Z { get; }

        public bool IsZeroLength() { return X == 0 && Y == 0 && Z == 0; }

        public static XYZ operator -(XYZ a, XYZ b) { return new XYZ(a.X - b.X, a.Y - b.Y, a.Z - b.Z); }
        public static XYZ operator +(XYZ a, XYZ b) { return new XYZ(a.X + b.X, a.Y + b.Y, a.Z + b.Z); }
    }

    /// <summary> A rotation about Z by an angle, then a translation. </summary>
    public class Transform : APIObject
    {
        private readonly double _angle;

        private Transform(XYZ origin, double angle) { Origin = origin; _angle = angle; }

        public XYZ Origin { get; }

        public static Transform Identity { get { return new Transform(XYZ.Zero, 0); } }

        public static Transform CreateTranslation(XYZ vector) { return new Transform(vector, 0); }

        /// <summary>
        /// The axis is ignored and the rotation is always about Z, and the centre is kept as the
        /// translation. OfPoint therefore turns about the world origin and then shifts by that
        /// point, whereas Revit rotates about the given axis through the point.
        /// </summary>
        public static Transform CreateRotationAtPoint(XYZ axis, double angle, XYZ origin) { return new Transform(origin, angle); }

        public XYZ OfPoint(XYZ p)
        {
            double c = Math.Cos(_angle), s = Math.Sin(_angle);
            return new XYZ(c * p.X - s * p.Y + Origin.X, s * p.X + c * p.Y + Origin.Y, p.Z + Origin.Z);
        }

        public Transform Multiply(Transform right)
        {
            return new Transform(OfPoint(right.Origin), _angle + right._angle);
        }
    }

    public class BoundingBoxXYZ : APIObject
    {
        public XYZ Min { get; set; } = XYZ.Zero;
        public XYZ Max { get; set; } = XYZ.Zero;
        public Transform Transform { get; set; } = Transform.Identity;
    }

    public class Line : APIObject
    {
        private Line(XYZ start, XYZ end) { Start = start; End = end; }
        internal XYZ Start { get; }
        internal XYZ End { get; }
        public static Line CreateBound(XYZ start, XYZ end) { return new Line(start, end); }
    }

    public static partial class ElementTransformUtils
    {
        public static void MoveElement(Document document, ElementId elementId, XYZ translation)
        {
            XElement e = document.ElementXml(elementId);
            e.SetAttributeValue("x", Coordinate(e, "x") + translation.X);
            e.SetAttributeValue("y", Coordinate(e, "y") + translation.Y);
            e.SetAttributeValue("z", Coordinate(e, "z") + translation.Z);
            document.IsModified = true;
        }

        public static void RotateElement(Document document, ElementId elementId, Line axis, double angle)
        {
            XElement e = document.ElementXml(elementId);
            // The axis is ignored and only the stored angle grows, whereas Revit turns the element
            // about the given line, which also moves it when the line does not pass through it.
            e.SetAttributeValue("angle", Coordinate(e, "angle") + angle);
            document.IsModified = true;
        }

        private static double Coordinate(XElement e, string name)
        {
            return double.Parse(StandInModel.Attr(e, name, "0"), System.Globalization.CultureInfo.InvariantCulture);
        }
    }

    public enum BuiltInParameter
    {
        BASEPOINT_EASTWEST_PARAM,
        BASEPOINT_NORTHSOUTH_PARAM,
        BASEPOINT_ELEVATION_PARAM
    }

    /// <summary> A numeric parameter read from the element's attribute of the same name. </summary>
    public class Parameter : APIObject
    {
        private readonly string _value;
        internal Parameter(string value) { _value = value; }
        public double AsDouble() { return double.Parse(string.IsNullOrEmpty(_value) ? "0" : _value, System.Globalization.CultureInfo.InvariantCulture); }
        public string AsString() { return _value; }
    }

    /// <summary> A project or survey base point: &lt;BasePoint id=".." shared="true" BASEPOINT_EASTWEST_PARAM=".." /&gt;. </summary>
    public class BasePoint : Element
    {
        internal BasePoint(Document document, XElement xml) : base(document, xml) { }
        public bool IsShared { get { return StandInModel.Flag(Xml, "shared", false); } }
    }

    /// <summary> The position of a site: &lt;ProjectLocation id=".." name=".." eastWest=".." northSouth=".." elevation=".." angle=".." active="true" /&gt;. </summary>
    public class ProjectPosition : APIObject
    {
        public ProjectPosition(double eastWest, double northSouth, double elevation, double angle)
        {
            EastWest = eastWest; NorthSouth = northSouth; Elevation = elevation; Angle = angle;
        }
        public double EastWest { get; set; }
        public double NorthSouth { get; set; }
        public double Elevation { get; set; }
        public double Angle { get; set; }
    }

    public class ProjectLocation : Element
    {
        internal ProjectLocation(Document document, XElement xml) : base(document, xml) { }

        /// <summary>
        /// The point is ignored and the stored position is returned for every point, whereas Revit
        /// gives the position of the given point in this location's coordinates.
        /// </summary>
        public ProjectPosition GetProjectPosition(XYZ point)
        {
            return new ProjectPosition(Number("eastWest"), Number("northSouth"), Number("elevation"), Number("angle"));
        }

        private double Number(string name)
        {
            return double.Parse(StandInModel.Attr(Xml, name, "0"), System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
