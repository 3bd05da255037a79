// Plain stand-in for the Autodesk.Revit.* host API: the links, imports and sites of a stand-in
// model (see StandInModel.cs and DB/Links.cs for the file format).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Autodesk.Revit.DB
{
    public partial class Document
    {
        /// <summary> The site marked active="true", else the first; null when the model has none. </summary>
        public ProjectLocation ActiveProjectLocation
        {
            get
            {
                XElement site = Xml.Root.Elements("ProjectLocation").FirstOrDefault(l => StandInModel.Flag(l, "active", false))
                    ?? Xml.Root.Elements("ProjectLocation").FirstOrDefault();
                return site == null ? null : new ProjectLocation(this, site);
            }
        }

        public IEnumerable<ProjectLocation> ProjectLocations
        {
            get { return Xml.Root.Elements("ProjectLocation").Select(l => new ProjectLocation(this, l)).ToList(); }
        }

        /// <summary> Links a CAD file (the import options say how it is placed) and returns the new link's id. </summary>
        public ElementId Link(string file, BaseImportOptions options, View view, out ElementId elementId)
        {
            elementId = AddCad(file, "CADLink", options, view);
            return elementId;
        }

        public ElementId Link(string file, BaseImportOptions options, View view)
        {
            return AddCad(file, "CADLink", options, view);
        }

        /// <summary> Places the file's markups on the options' sheets: one DWFMarkup link a sheet (none without sheets). </summary>
        public IList<ElementId> Link(string file, DWFImportOptions options)
        {
            var ids = new List<ElementId>();
            foreach (ElementId sheet in options.Views ?? new List<ElementId>())
            {
                ElementId id = AddCad(file, "DWFMarkup", null, null);
                ElementXml(id).SetAttributeValue("sheetId", sheet.Value);
                ids.Add(id);
            }
            return ids;
        }

        /// <summary> Imports a CAD file into the model (no link is kept) and returns the new element's id. </summary>
        public bool Import(string file, BaseImportOptions options, View view, out ElementId elementId)
        {
            elementId = AddCad(file, "Import", options, view);
            return true;
        }

        public ElementId Import(string file, BaseImportOptions options, View view)
        {
            return AddCad(file, "Import", options, view);
        }

        /// <summary> Records the link or import with its placement and, when given, the view it was placed in. </summary>
        private ElementId AddCad(string file, string type, BaseImportOptions options, View view)
        {
            if (!File.Exists(file))
            {
                throw new Exceptions.ArgumentException("The file does not exist: " + file);
            }
            XElement link = AddLink(type, Path.GetFullPath(file), "Absolute");
            if (options != null)
            {
                link.SetAttributeValue("placement", options.Placement);
                link.SetAttributeValue("thisViewOnly", options.ThisViewOnly);
            }
            if (view != null)
            {
                link.SetAttributeValue("viewId", view.Id.Value);
            }
            return new ElementId(long.Parse(link.Attribute("id").Value));
        }

        internal XElement AddLink(string type, string path, string pathType)
        {
            return AddElement("Link", new XAttribute("type", type), new XAttribute("path", path), new XAttribute("pathType", pathType));
        }

        /// <summary> Adds an element with the next free id. </summary>
        internal XElement AddElement(string name, params object[] content)
        {
            long id = Xml.Root.Elements().Select(e => long.Parse(StandInModel.Attr(e, "id", "0"))).DefaultIfEmpty(0).Max() + 1;
            var element = new XElement(name, new XAttribute("id", id), content);
            Xml.Root.Add(element);
            IsModified = true;
            return element;
        }

        internal XElement ElementXml(ElementId id)
        {
            XElement e = Xml.Root.Elements().FirstOrDefault(x => StandInModel.Attr(x, "id") == id.Value.ToString());
            if (e == null)
            {
                throw new Exceptions.ArgumentException("No element with id " + id);
            }
            return e;
        }

        internal string LinkFullPath(XElement link)
        {
            string path = StandInModel.Attr(link, "path");
            return StandInModel.Attr(link, "pathType") == "Relative" ? Path.GetFullPath(Path.Combine(Path.GetDirectoryName(PathName), path)) : Path.GetFullPath(path);
        }
    }

    public partial class Element
    {
        /// <summary> Stand-in elements have no geometry: an empty box at the element's offset. </summary>
        public BoundingBoxXYZ get_BoundingBox(View view)
        {
            var at = new XYZ(Number("x"), Number("y"), Number("z"));
            return new BoundingBoxXYZ { Min = at, Max = at, Transform = Transform.CreateTranslation(at) };
        }

        public Parameter get_Parameter(BuiltInParameter parameter)
        {
            return new Parameter(StandInModel.Attr(Xml, parameter.ToString(), null));
        }

        private double Number(string name)
        {
            return double.Parse(StandInModel.Attr(Xml, name, "0"), System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
