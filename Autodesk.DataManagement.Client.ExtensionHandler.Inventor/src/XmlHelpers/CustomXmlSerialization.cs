using System.Xml.Serialization;
using System.IO;
namespace Autodesk.DataManagement.Client.ExtensionHandler.Inventor.XmlHelpers
{
    /// <summary>
    /// Class: used to serialize comand result.
    /// </summary>
	public class CustomXmlSerialization
    {
        /// <summary>
        /// Serialize to string without an XML declaration.
        /// </summary>
        /// <param name="objectToSerialize"></param>
        /// <returns></returns>
        static public string SerializeToString(object objectToSerialize)
        {
            // Registering the empty prefix against the empty namespace stops XmlSerializer from
            // adding the default xsi and xsd namespace declarations to the root element.
            XmlSerializerNamespaces serializeNamespace = new XmlSerializerNamespaces();
            serializeNamespace.Add("", "");
            // The serializer is built from the runtime type, so a derived object is written with
            // its own members rather than those of a declared base type.
            XmlSerializer serializer = new XmlSerializer(objectToSerialize.GetType());
            StringWriter textWriter = new StringWriter();
            // This writer indents the output and drops the XML declaration, so the returned string
            // starts directly at the root element.
            System.Xml.XmlTextWriter stw = new XmlTextWriterFormattedNoDeclaration(textWriter);
            serializer.Serialize(stw, objectToSerialize, serializeNamespace);
            // The text is read from the StringWriter's buffer, which the XmlTextWriter has written
            // into during Serialize.
            return textWriter.GetStringBuilder().ToString();
        }
	}
}
