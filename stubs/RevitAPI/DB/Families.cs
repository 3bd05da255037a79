// Plain stand-in for the Autodesk.Revit.* host API: family types. A family file (.rfa) names its
// category on the root (category="Doors") and holds one <FamilySymbol name="…" Param="value" … />
// per type; loading a type copies it into the model with family="<family file's title>".
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Autodesk.Revit.DB
{
    public class ElementType : Element
    {
        internal ElementType(Document document, XElement xml) : base(document, xml) { }
    }

    public class FamilySymbol : ElementType
    {
        internal FamilySymbol(Document document, XElement xml) : base(document, xml) { }

        public string FamilyName { get { return StandInModel.Attr(Xml, "family"); } }
    }

    /// <summary> Asked when a loaded family is already in the model. </summary>
    public interface IFamilyLoadOptions
    {
        /// <summary> Whether to load it again, and whether its parameter values are overwritten then. </summary>
        bool OnFamilyFound(bool familyInUse, out bool overwriteParameterValues);
    }

    public partial class Document
    {
        /// <summary>
        /// Loads the named type of the family file into the model; false when the file has no such
        /// type, or the type is in the model and the options decline to load it again.
        /// </summary>
        public bool LoadFamilySymbol(string filename, string symbolName, IFamilyLoadOptions familyLoadOptions, out FamilySymbol symbol)
        {
            symbol = null;
            XDocument family = StandInModel.Load(filename);
            XElement type = family.Root.Elements("FamilySymbol").FirstOrDefault(t => StandInModel.Attr(t, "name") == symbolName);
            if (type == null)
            {
                return false;
            }
            string familyName = Path.GetFileNameWithoutExtension(filename);
            object[] content = new object[] { new XAttribute("family", familyName), new XAttribute("category", StandInModel.Attr(family.Root, "category")) }
                .Concat(type.Attributes().Where(a => a.Name != "id")).ToArray();
            XElement existing = Xml.Root.Elements("FamilySymbol").FirstOrDefault(t => StandInModel.Attr(t, "family") == familyName && StandInModel.Attr(t, "name") == symbolName);
            if (existing != null)
            {
                bool overwriteParameterValues;
                if (familyLoadOptions == null || !familyLoadOptions.OnFamilyFound(false, out overwriteParameterValues))
                {
                    return false;
                }
                if (overwriteParameterValues)
                {
                    existing.ReplaceAttributes(new object[] { existing.Attribute("id") }.Concat(content).ToArray());
                    IsModified = true;
                }
                symbol = new FamilySymbol(this, existing);
                return true;
            }
            symbol = new FamilySymbol(this, AddElement("FamilySymbol", content));
            return true;
        }
    }
}
