using System.IO;
using System.Xml;

namespace Autodesk.DataManagement.Client.ExtensionHandler.Inventor.XmlHelpers
{
    /// <summary>
    /// Class: Used to create an xml file without a declaration element.
    /// Declaration elements are not accepted by the Vault Client 
    /// </summary>
    public class XmlTextWriterFormattedNoDeclaration : System.Xml.XmlTextWriter
    {
        public XmlTextWriterFormattedNoDeclaration(TextWriter w)
            : base(w)
        {
            // Indented formatting only affects layout; the element and attribute content stays the
            // same.
            Formatting = System.Xml.Formatting.Indented;
        }

        /// <summary>
        /// Writes nothing. Disables Xml Declarations
        /// </summary>
        public override void WriteStartDocument()
        {
            // disable Xml declarations.
        }
    }
}
