/*
 * Looks up where a Vault edition's executable is installed by reading the "Executable" value under
 * that edition's registry key, and records and replays that lookup as XML. Execute picks the
 * candidate keys from the product type and stores the first value found, which Result returns.
 * WriteInputXml and ReadInputXml carry the product type, while WriteOutputXml and ReadOutputXml
 * carry the path, so that Validate can compare a recorded path with a fresh one.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Connectivity.Request.EdmAddInSdk.Shared;
using Connectivity.Request.EdmAddInSdk.Shared.Utils;
using Connectivity.Request.Runtime;
using Connectivity.Request.Runtime.Attributes;
using Connectivity.Request.Common;

namespace Connectivity.Request.EdmAddInSdk.Request.Preferences
{
    /// <summary>
    /// Returns the full installation path of vault, workgroup, collaboration, or manufacturing executable
    /// </summary>
    [Request("GetProductExecutablePath", 1, "1E5FFFEA-634D-4561-A0B7-8823DE473D3E")]
    public class GetProductExecutablePath : CommonRequest<string>
    {

        #region FieldsAndConstants

        /// <summary>
        /// Set by the public constructor or by ReadInputXml; it stays AnyVault after the private
        /// constructor, since AnyVault is the enum's zero value.
        /// </summary>
        private ProductType m_productType;
        /// <summary>
        /// Null until Execute finds a registry value, and also null when the value found is not a
        /// string.
        /// </summary>
        private string m_exePath;
        /// <summary>
        /// Path read back from recorded output XML; only Validate reads it.
        /// </summary>
        private string m_recordedResult;

        private const string PRODUCT_TYPE_ELEMENT_NAME = "ProductType";
        private const string RESULT_ELEMENT_NAME = "Result";

        #endregion FieldsAndConstants

        #region Properties

        /// <summary>
        /// Members are written and parsed by name, so renaming one breaks input XML that was
        /// recorded before.
        /// </summary>
        public enum ProductType
        {
            AnyVault,
            BaseVault,
            WorkgroupVault,
            CollaborationVault,
            ManufacturingVault
        }

        #endregion Properties

        #region Constructors

        private GetProductExecutablePath()
        {
        }

        public GetProductExecutablePath(ProductType productType)
        {
            m_productType = productType;
        }

        #endregion Constructors

        #region execute

        public override void Execute(RequestContext rContext)
        {
            RegistryUtils utils = new RegistryUtils(rContext);
            List<string> keyList = new List<string>(4);

            if(m_productType == ProductType.BaseVault)
            {
                keyList.Add(utils.QualifiedVaultKey);
            }
            else if (m_productType == ProductType.WorkgroupVault)
            {
                keyList.Add(utils.QualifiedWorkgroupKey);
            }
            else if (m_productType == ProductType.CollaborationVault)
            {
                keyList.Add(utils.QualifiedCollaborationKey);
            }
            else if (m_productType == ProductType.ManufacturingVault)
            {
                keyList.Add(utils.QualifiedManufacturingKey);
            }
            else if(m_productType == ProductType.AnyVault)
            {
                // AnyVault tries the editions from Manufacturing down to base Vault, so when
                // several are installed the Manufacturing path wins.
                keyList.Add(utils.QualifiedManufacturingKey);
                keyList.Add(utils.QualifiedCollaborationKey);
                keyList.Add(utils.QualifiedWorkgroupKey);
                keyList.Add(utils.QualifiedVaultKey);
            }

            // Stops at the first key whose Executable value exists, even if that value isn't a
            // string; a missing key or value yields null and the next key is tried.
            foreach(string subKey in keyList)
            {
                object valueObj = utils.GetLocalMachineSubkeyValue(subKey, RegistryUtils.ExecutableKey);
                if(valueObj != null)
                {
                    m_exePath = valueObj as string;
                    return;
                }
            }
        }

        public override String Result
        {
            get { return m_exePath; }
        }

        public override bool Validate(RequestContext rContext, ref string failureMessage)
        {
            // Plain string equality with null read as empty: a replay passes when both paths are null
            // or empty, and a difference in letter case makes it fail.
            return ((m_recordedResult ?? String.Empty) == (m_exePath ?? String.Empty));
        }

        #endregion Execute

        #region Xml Read and Write
        #region Input Xml

        public override void WriteInputXml(RequestContext rContext, XmlWriter writer)
        {
            writer.WriteStartElement(PRODUCT_TYPE_ELEMENT_NAME);
            writer.WriteString(m_productType.ToString());
            writer.WriteEndElement();
        }

        public override void WriteOutputXml(RequestContext rContext, XmlWriter writer)
        {
            writer.WriteStartElement(RESULT_ELEMENT_NAME);
            // If m_exePath is null an empty Result element is written, which reads back as "" and
            // Validate treats as matching null.
            writer.WriteString(m_exePath);
            writer.WriteEndElement();
        }

        public override void ReadInputXml(RequestContext rContext, XmlReader reader, long version)
        {
            string productString = reader.ReadElementContentAsString();

            // Enum.Parse is case-sensitive here and throws on a name that isn't a ProductType
            // member, such as an empty element.
            m_productType = (ProductType)Enum.Parse(typeof(ProductType), productString);
        }

        #endregion Input Xml

        #region OutputXml

        public override void ReadOutputXml(RequestContext rContext, XmlReader reader, long version)
        {
            // The reader must be on the Result element; an empty element gives "", which Validate
            // treats like a null path.
            m_recordedResult = reader.ReadElementContentAsString();
        }
        #endregion Output Xml

        #endregion Read and Write
    }
}
