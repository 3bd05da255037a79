using System;
using System.Xml;
using System.Xml.Serialization;
using System.Globalization;
using System.IO;

namespace TestFRM.XmlHelpers
{
    /// <summary>
    /// Turns any XmlSerializer-compatible object into indented XML with no declaration and no xmlns
    /// attributes.
    /// </summary>
    public static class CustomXmlSerialization
    {
        /// <summary>
        /// Creates a serialized data string of objects for API users
        /// </summary>
        /// <param name="toSerialize"></param>
        /// <returns></returns>
        public static string SerializeToString(object toSerialize)
        {
            if (toSerialize == null)
                throw new ArgumentNullException("toSerialize");

            XmlSerializerNamespaces serializerNamespaces = new XmlSerializerNamespaces();
            // An empty prefix mapped to an empty namespace stops the serializer adding the default
            // xsi and xsd namespace declarations to the root element.
            serializerNamespaces.Add("", "");

            // A new XmlSerializer is built on every call for the runtime type. For repeated calls
            // the serializer can be cached per type.
            XmlSerializer xmlSerializer = new XmlSerializer(toSerialize.GetType());
            // The invariant culture keeps the formatting of numbers such as Index independent of
            // the machine's locale.
            using (StringWriter textWriter = new StringWriter(CultureInfo.InvariantCulture))
            {
                XmlWriter xmlWriter = new XmlTextWriterFormattedNoDeclaration(textWriter);
                xmlSerializer.Serialize(xmlWriter, toSerialize, serializerNamespaces);
                // The StringWriter only gets the output once the XmlTextWriter has flushed it. The
                // writer is neither flushed nor disposed before this read, so that step is worth
                // keeping in mind when changing the writing order.
                return textWriter.GetStringBuilder().ToString();
            }
        }
    }

    /// <summary>
    /// XmlTextWriter with indentation by default but doesn't write the xml declaration at the beginning of the xml
    /// xml data.
    /// </summary>
    public class XmlTextWriterFormattedNoDeclaration : XmlTextWriter
    {
        public XmlTextWriterFormattedNoDeclaration(TextWriter writer) : base(writer)
        {
            this.Formatting = Formatting.Indented;
        }

        /// <summary>
        /// Overrides System.Xml.XmlTextWriter method.
        /// Does not writes the xml declaration at the beginning of the XML content.
        /// </summary>
        public override void WriteStartDocument()
        {
        }
    }
}
