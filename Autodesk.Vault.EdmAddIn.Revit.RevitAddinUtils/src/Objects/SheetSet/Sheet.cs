/*
 * Describes one sheet for XML serialization; only its name and Vault file are written, while
 * Revit-side data stays in memory.
 */
namespace Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils.Objects.SheetSet
{
    using System.Xml.Serialization;
    using Autodesk.Revit.DB;

    public class Sheet
    {
        #region Sheet Name
        [XmlAttribute]
        public string Name { set; get; }
        #endregion
        #region Revit sheet ElementId
        /// <summary>
        /// XmlIgnore keeps this id, like the view below, out of the saved XML.
        /// </summary>
        [XmlIgnore]
        public long ElementId { set; get; }
        #endregion
        #region File on Vault
        [XmlElement]
        public VaultFile VaultFile { set; get; }
        #endregion
        #region Corresponding view
        [XmlIgnore]
        public View RevitView { set; get; }
        #endregion
    }
}
