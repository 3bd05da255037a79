/*
 * Supplies the three part-specific sections that the manager drives through UpdateProperties. Each
 * one passes its part name and an XPath template whose {0} is the property key, registers the
 * prefixes that template uses on nsManager, and defines how a missing property element is built.
 * The core section also records the XmlDocument it worked on, so the manager can copy it onto the
 * package's core properties. Only the custom section creates its own part and allows any new name.
 */
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties;
using JALVIREX.Addins.Common.Utils;
using System;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Xml;

namespace JALVIREX.AddIns.FileOperationProviders.MSOfficeOpenXml
{
    /// <summary>The core part: Dublin Core and core-property elements, keyed as "prefix:name".</summary>
    internal class CorePropertySection : PropertySection
    {
        /// <summary>
        /// Prefix and namespace pairs, used both to register XPath prefixes and, through Prefix, to
        /// turn an element's namespace back into its prefix.
        /// </summary>
        private static readonly string[][] Namespaces =
        {
            new[] { "cp", "http://schemas.openxmlformats.org/package/2006/metadata/core-properties" },
            new[] { "dc", "http://purl.org/dc/elements/1.1/" },
            new[] { "dcterms", "http://purl.org/dc/terms/" },
        };

        /// <summary>
        /// A key such as "dc:title" makes the path "/cp:coreProperties/dc:title".
        /// </summary>
        public CorePropertySection(string partName) : base(partName, "/cp:coreProperties/{0}")
        {
            foreach (var ns in Namespaces)
                nsManager.AddNamespace(ns[0], ns[1]);
        }

        /// <summary>
        /// Returns null for a namespace not listed in Namespaces.
        /// </summary>
        public static string Prefix(string namespaceUri) => Namespaces.FirstOrDefault(ns => ns[1] == namespaceUri)?[0];

        /// <summary>The core document the section changed (null when it changed none).</summary>
        public XmlDocument Document { get; private set; }

        protected override XmlNode GetValueNode(XmlNode xNode)
        {
            // The document is remembered so the manager's copy onto the package properties sees
            // the edited document.
            Document = xNode.OwnerDocument;
            return xNode;
        }

        protected override bool CreateNewPropertyNode(XmlDocument xDoc, FileProperty fileProperty)
        {
            // This is set before the checks, so Document is recorded even when no element is
            // added.
            Document = xDoc;
            string key, type, value;
            if (!GetKnownPropertySearchString(fileProperty, out key) || xDoc.DocumentElement == null)
                return false;
            GetDataTypeAndValue(fileProperty, out type, out value);
            // The key "dcterms:created" gives the prefix "dcterms", the local name "created" and
            // the dcterms namespace URI.
            var prefix = key.Substring(0, key.IndexOf(':'));
            var element = xDoc.CreateElement(prefix, key.Substring(prefix.Length + 1), nsManager.LookupNamespace(prefix));
            // Date elements are marked with xsi:type dcterms:W3CDTF.
            if (prefix == "dcterms")
                element.SetAttribute("type", "http://www.w3.org/2001/XMLSchema-instance", "dcterms:W3CDTF");
            element.InnerText = value;
            xDoc.DocumentElement.AppendChild(element);
            return true;
        }
    }

    /// <summary>The extended (application) part: one element per property, named as its key.</summary>
    internal class ExtendedPropertySection : PropertySection
    {
        private const string ExtendedNamespace = "http://schemas.openxmlformats.org/officeDocument/2006/extended-properties";

        /// <summary>
        /// A key such as "Company" makes the path "/ep:Properties/ep:Company".
        /// </summary>
        public ExtendedPropertySection(string partName) : base(partName, "/ep:Properties/ep:{0}")
        {
            nsManager.AddNamespace("ep", ExtendedNamespace);
        }

        protected override bool CreateNewPropertyNode(XmlDocument xDoc, FileProperty fileProperty)
        {
            string key, type, value;
            if (!GetKnownPropertySearchString(fileProperty, out key) || xDoc.DocumentElement == null)
                return false;
            GetDataTypeAndValue(fileProperty, out type, out value);
            // The key itself becomes the element name in the extended namespace.
            xDoc.DocumentElement.AppendChild(xDoc.CreateElement(key, ExtendedNamespace)).InnerText = value;
            return true;
        }
    }

    /// <summary>The custom part: named properties, each holding one typed (vt:) value; any name can be added.</summary>
    internal class CustomPropertySection : PropertySection
    {
        private const string CustomNamespace = "http://schemas.openxmlformats.org/officeDocument/2006/custom-properties";
        private const string VariantNamespace = "http://schemas.openxmlformats.org/officeDocument/2006/docPropsVTypes";

        public CustomPropertySection(string partName) : base(partName, "/cp:Properties/cp:property[@name='{0}']")
        {
            nsManager.AddNamespace("cp", CustomNamespace);
            nsManager.AddNamespace("vt", VariantNamespace);
        }

        /// <summary>
        /// Any custom name may be created, not only predefined ones.
        /// </summary>
        protected override bool CanAddNewProperty(FileProperty fileProperty) => true;

        /// <summary>
        /// The value lives in the property's first child element, not in the property element
        /// itself.
        /// </summary>
        protected override XmlNode GetValueNode(XmlNode xNode) => xNode.ChildNodes.OfType<XmlElement>().FirstOrDefault();

        protected override PackagePart CreatePackage(Package filePackage, XmlDocument xDoc)
        {
            // Builds the empty root Properties element with the vt prefix declared, then creates
            // the part at SectionName; the manager adds the relationship to that part afterwards.
            xDoc.AppendChild(xDoc.CreateElement("Properties", CustomNamespace)).Attributes.Append(xDoc.CreateAttribute("xmlns", "vt", "http://www.w3.org/2000/xmlns/")).Value = VariantNamespace;
            return filePackage.CreatePart(new Uri(SectionName, UriKind.Relative), "application/vnd.openxmlformats-officedocument.custom-properties+xml");
        }

        protected override bool CreateNewPropertyNode(XmlDocument xDoc, FileProperty fileProperty)
        {
            string type, value;
            GetDataTypeAndValue(fileProperty, out type, out value);
            // Property ids start at 2 and follow the highest one in the part.
            var pid = xDoc.DocumentElement.ChildNodes.OfType<XmlElement>().Select(e => int.TryParse(e.GetAttribute("pid"), out var n) ? n : 1).DefaultIfEmpty(1).Max() + 1;
            // With existing pids 2, 3 and 7 the new property gets 8; an empty part gives 2, and a
            // pid that cannot be parsed counts as 1.
            var property = (XmlElement)xDoc.DocumentElement.AppendChild(xDoc.CreateElement("property", CustomNamespace));
            property.SetAttribute("fmtid", PropertySetIdDefinitions.CustomPropertySetId);
            property.SetAttribute("pid", pid.ToString());
            property.SetAttribute("name", fileProperty.PropId);
            // The type arrives as text like "vt:lpwstr"; Substring(3) drops the "vt:" so the
            // element is created as vt:lpwstr in the variant namespace.
            property.AppendChild(xDoc.CreateElement("vt", type.Substring(3), VariantNamespace)).InnerText = value;
            return true;
        }
    }
}
