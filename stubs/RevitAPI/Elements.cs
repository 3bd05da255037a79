// Plain stand-in for the Autodesk.Revit.* host API: elements of a stand-in model (see
// StandInModel.cs). Each element is a thin view over one XML element of its document.
using System;
using System.Xml.Linq;

namespace Autodesk.Revit.DB
{
    public class APIObject : IDisposable
    {
        /// <summary>
        /// Always false in this stub, whereas Revit reports whether the object can be modified.
        /// </summary>
        public virtual bool IsReadOnly { get { return false; } }
        public void Dispose() { }
    }

    public class ElementId : IEquatable<ElementId>
    {
        public static readonly ElementId InvalidElementId = new ElementId(-1L);

        public ElementId(long id) { Value = id; }
        public ElementId(int id) { Value = id; }

        public long Value { get; }
        public int IntegerValue { get { return (int)Value; } }

        public bool Equals(ElementId other) { return other != null && other.Value == Value; }
        public override bool Equals(object obj) { return Equals(obj as ElementId); }
        public override int GetHashCode() { return Value.GetHashCode(); }
        public override string ToString() { return Value.ToString(); }
    }

    public partial class Element : IDisposable
    {
        internal Element(Document document, XElement xml)
        {
            Document = document;
            Xml = xml;
        }

        internal XElement Xml { get; }
        public Document Document { get; }
        public ElementId Id { get { return new ElementId(long.Parse(StandInModel.Attr(Xml, "id", "-1"))); } }

        public virtual string Name
        {
            get { return StandInModel.Attr(Xml, "name"); }
            // No setter of these stub elements needs an open transaction, whereas Revit throws
            // when a model is changed outside one.
            set { Xml.SetAttributeValue("name", value); }
        }

        public bool IsValidObject { get { return Xml.Document != null; } }

        /// <summary> Recorded as pinned="true|false" (unpinned when absent). </summary>
        public bool Pinned
        {
            get { return StandInModel.Flag(Xml, "pinned", false); }
            set { Xml.SetAttributeValue("pinned", value ? "true" : "false"); }
        }

        public void Dispose() { }

        internal static Element Create(Document document, XElement xml)
        {
            switch (xml.Name.LocalName)
            {
                case "View":
                    switch (StandInModel.Attr(xml, "viewType"))
                    {
                        case "DrawingSheet": return new ViewSheet(document, xml);
                        case "FloorPlan": case "CeilingPlan": case "AreaPlan": case "EngineeringPlan": return new ViewPlan(document, xml);
                        case "Section": case "Elevation": case "Detail": return new ViewSection(document, xml);
                        case "ThreeD": return new View3D(document, xml);
                        case "Schedule": return new ViewSchedule(document, xml);
                        // Drafting views and legends get the plain View class here, while Revit
                        // gives drafting views the ViewDrafting class.
                        default: return new View(document, xml);
                    }
                case "FamilySymbol":
                    return new FamilySymbol(document, xml);
                case "Group":
                    return new Group(document, xml);
                case "GroupType":
                    return new GroupType(document, xml);
                case "ProjectInformation":
                    return new ProjectInfo(document, xml);
                case "BasePoint":
                    return new BasePoint(document, xml);
                case "ProjectLocation":
                    return new ProjectLocation(document, xml);
                case "Image":
                    return StandInModel.Attr(xml, "kind") == "instance" ? new ImageInstance(document, xml) : (Element)new ImageType(document, xml);
                case "Link":
                    return StandInModel.Attr(xml, "kind") == "instance" ? new RevitLinkInstance(document, xml)
                        : StandInModel.Attr(xml, "kind") == "type" ? (Element)new RevitLinkType(document, xml) : new Element(document, xml);
                default:
                    return new Element(document, xml);
            }
        }
    }

    public enum ViewType
    {
        Undefined = 0, FloorPlan = 1, CeilingPlan = 2, Elevation = 3, ThreeD = 4, Schedule = 5,
        DrawingSheet = 6, ProjectBrowser = 7, Report = 8, DraftingView = 10, Legend = 11,
        EngineeringPlan = 115, AreaPlan = 116, Section = 117, Detail = 118, CostReport = 119,
        LoadsReport = 120, PresureLossReport = 121, ColumnSchedule = 122, PanelSchedule = 123,
        Walkthrough = 124, Rendering = 125, SystemBrowser = 126, Internal = 214
    }

    public class View : Element
    {
        internal View(Document document, XElement xml) : base(document, xml) { }

        public ViewType ViewType
        {
            get
            {
                ViewType type;
                return Enum.TryParse(StandInModel.Attr(Xml, "viewType"), out type) ? type : ViewType.Undefined;
            }
        }

        public bool IsTemplate { get { return StandInModel.Flag(Xml, "template", false); } }
        public bool CanBePrinted { get { return StandInModel.Flag(Xml, "printable", true); } }
        /// <summary>
        /// Just the name here, while Revit's title can add a prefix that names the kind of view.
        /// </summary>
        public string Title { get { return Name; } }
    }

    public class ViewSheet : View
    {
        internal ViewSheet(Document document, XElement xml) : base(document, xml) { }

        public string SheetNumber
        {
            get { return StandInModel.Attr(Xml, "sheetNumber"); }
            set { Xml.SetAttributeValue("sheetNumber", value); }
        }
    }

    /// <summary> The view classes of the host by view type: plans, sections (and elevations, details), 3D views and schedules. </summary>
    public class ViewPlan : View { internal ViewPlan(Document document, XElement xml) : base(document, xml) { } }
    public class ViewSection : View { internal ViewSection(Document document, XElement xml) : base(document, xml) { } }
    public class View3D : View { internal View3D(Document document, XElement xml) : base(document, xml) { } }
    public class ViewSchedule : View { internal ViewSchedule(Document document, XElement xml) : base(document, xml) { } }

    public class ProjectInfo : Element
    {
        internal ProjectInfo(Document document, XElement xml) : base(document, xml) { }

        private string Get(string name) { return StandInModel.Attr(Xml, name); }
        /// <summary> An absent value reads as empty: writing the value it holds changes nothing. </summary>
        private void Set(string name, string value) { if (Get(name) != (value ?? string.Empty)) Xml.SetAttributeValue(name, value); }

        public string Author { get { return Get("Author"); } set { Set("Author", value); } }
        public string BuildingName { get { return Get("BuildingName"); } set { Set("BuildingName", value); } }
        public string ClientName { get { return Get("ClientName"); } set { Set("ClientName", value); } }
        public string OrganizationDescription { get { return Get("OrganizationDescription"); } set { Set("OrganizationDescription", value); } }
        public string OrganizationName { get { return Get("OrganizationName"); } set { Set("OrganizationName", value); } }
        public string Address { get { return Get("Address"); } set { Set("Address", value); } }
        public string IssueDate { get { return Get("IssueDate"); } set { Set("IssueDate", value); } }
        public override string Name { get { return Get("Name"); } set { Set("Name", value); } }
        public string Number { get { return Get("Number"); } set { Set("Number", value); } }
        public string Status { get { return Get("Status"); } set { Set("Status", value); } }
    }
}
