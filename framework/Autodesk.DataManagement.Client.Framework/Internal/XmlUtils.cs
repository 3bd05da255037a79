using System.Xml;

namespace Autodesk.DataManagement.Client.Framework.Internal
{
    /// <summary>Adds elements and attributes to an XML document.</summary>
    public static class XmlUtils
    {
        /// <summary>Appends an element with the text to the parent; returns it.</summary>
        public static XmlNode AddNode(XmlNode parent, string name, string text)
        {
            XmlDocument document = parent as XmlDocument ?? parent.OwnerDocument;
            XmlElement element = document.CreateElement(name);
            if (text != null)
                element.InnerText = text;
            parent.AppendChild(element);
            return element;
        }

        /// <summary>Appends an element carrying one attribute to the parent; returns it.</summary>
        public static XmlNode AddAttribNode(XmlNode parent, string name, string attributeName, string attributeValue)
        {
            XmlNode node = AddNode(parent, name, null);
            AddAttribValue(node, attributeName, attributeValue);
            return node;
        }

        /// <summary>Sets the attribute of the element.</summary>
        public static void AddAttribValue(XmlNode node, string attributeName, object attributeValue)
        {
            ((XmlElement)node).SetAttribute(attributeName, attributeValue == null ? string.Empty : attributeValue.ToString());
        }
    }
}
