/*
 * Wraps a Vault object URI, written as an XML element, for sheet set files.
 */
namespace Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils.Objects.SheetSet
{
    using Autodesk.DataManagement.Client.Framework.Currency;
    using System.Xml.Serialization;
    public class VaultFile
    {
        #region ObjectURI
        [XmlElement]
        public string ObjectUri { set; get; }
        #endregion
    }
}
