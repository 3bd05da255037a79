using System.Collections.Generic;
using System.Xml.Serialization;

namespace Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils.Objects.SheetSet
{
    /// <summary>
    /// XML root for a sheet set: name, DWF prefix, main model file and the sheet list, written as
    /// Sheet items.
    /// </summary>
    [XmlRoot("SheetSet")]
    public class SheetSet
    {
        #region SheetSetName
        /// <summary>
        /// The doc comments sit after the attributes, so they are not attached as XML
        /// documentation.
        /// </summary>
        [XmlAttribute]
        /// <summary>
        /// Sheet Set Name
        /// </summary>
        public string Name { get; set; }
        #endregion

        #region DWFXPrefixName
        [XmlElement]
        /// <summary>
        /// DWFX Prefix Name.
        /// </summary>
        public string DwfPrefixName { get; set; }
        #endregion

        #region Main file
        [XmlElement]
        /// <summary>
        /// Model file for SheetSet
        /// </summary>
        public VaultFile MainFile { get; set; }
        #endregion

        #region List of sheets
        [XmlArray, XmlArrayItem("Sheet", typeof(Sheet))]
        /// <summary>
        /// Sheet set list.
        /// </summary>
        public List<Sheet> Sheets { get; set; }
        #endregion
    }
}
