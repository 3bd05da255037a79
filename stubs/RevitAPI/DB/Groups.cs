// Plain stand-in for the Autodesk.Revit.* host API: groups in a stand-in model (see
// StandInModel.cs), recorded as
//   <GroupType id=".." name=".." />
//   <Group id=".." name=".." typeId=".." attachedParentId=".." />
// and the copying of elements from one model into another.
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Autodesk.Revit.DB
{
    public class GroupType : Element
    {
        internal GroupType(Document document, XElement xml) : base(document, xml) { }
    }

    public class Group : Element
    {
        internal Group(Document document, XElement xml) : base(document, xml) { }

        public ElementId GetTypeId() { return new ElementId(long.Parse(StandInModel.Attr(Xml, "typeId", "-1"))); }
        public GroupType GroupType { get { return Document.GetElement(GetTypeId()) as GroupType; } }

        /// <summary> The model group an attached detail group belongs to; else the invalid id. </summary>
        public ElementId AttachedParentId { get { return new ElementId(long.Parse(StandInModel.Attr(Xml, "attachedParentId", "-1"))); } }
    }

    public class CopyPasteOptions : APIObject
    {
    }

    public static partial class ElementTransformUtils
    {
        /// <summary> Adds a copy of each element (with a copy of its type) to the destination model under new ids. </summary>
        public static ICollection<ElementId> CopyElements(Document sourceDocument, ICollection<ElementId> elementsToCopy, Document destinationDocument, Transform transform, CopyPasteOptions options)
        {
            var copied = new List<ElementId>();
            foreach (ElementId id in elementsToCopy)
            {
                XElement copy = Copy(sourceDocument.ElementXml(id), destinationDocument);
                string typeId = StandInModel.Attr(copy, "typeId", null);
                if (typeId != null)
                {
                    copy.SetAttributeValue("typeId", Copy(sourceDocument.ElementXml(new ElementId(long.Parse(typeId))), destinationDocument).Attribute("id").Value);
                }
                copied.Add(new ElementId(long.Parse(copy.Attribute("id").Value)));
            }
            return copied;
        }

        private static XElement Copy(XElement element, Document destinationDocument)
        {
            return destinationDocument.AddElement(element.Name.LocalName, element.Attributes().Where(a => a.Name != "id" && a.Name != "attachedParentId").Select(a => new XAttribute(a)));
        }
    }
}
