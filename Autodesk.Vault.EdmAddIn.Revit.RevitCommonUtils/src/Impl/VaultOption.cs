/*
 * Converts add-in options kept as named strings by the Vault application into typed objects and
 * back. Publish options pass their raw text to the shared PublishOptionsManager, then copy its
 * Revit 2012 option into a RevitPublishOption. Folder mappings are stored as XML, a MappingItems
 * element holding MappingItem children with PhysicalPath and VaultPath attributes, and are written
 * and parsed with the same element and attribute names. Failures in the folder-mapping methods
 * surface as RevitCommonUtilsException.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Autodesk.Vault.EdmAddIn.Revit.AddinIOC;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils.Objects;

namespace Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils.Impl
{
    [ActiveClass(typeof(IVaultOption))]
    public class VaultOption : IVaultOption
    {
        #region Fields
        /// <summary>
        /// Reads and writes option strings by name; every option this class handles goes through
        /// it.
        /// </summary>
        private IVaultApplication _vaultApplication;
        /// <summary>
        /// Used only to turn caught exceptions into messages and error codes.
        /// </summary>
        private IVDF _vdf;

        public const string OPTIONNAMEPUBLISOPTIONS = "PublishOptionsR18";
        public const string OPTIONNAMEFOLDERMAPPING = "RevitVaultFolderMapping";
        /// <summary>
        /// These four names are shared by SetFolderMapping and GetFolderMapping, so changing one
        /// side alone makes stored mappings unreadable.
        /// </summary>
        private const string FMROOTNAME = "MappingItems";
        private const string FMNODENAME = "MappingItem";
        private const string FMNODEATTPHYSICALPATH = "PhysicalPath";
        private const string FMNODEATTVAULTPATH = "VaultPath";
        #endregion

        #region constructors

        public VaultOption(IVaultApplication vaultApplication, IVDF vdf)
        {
            _vaultApplication = vaultApplication;
            _vdf = vdf;
        }



        #endregion

        #region IVaultOption implement

        /// <summary>
        /// Get revit drawing publish options with option "PublishOptionsR18"
        /// </summary>
        /// <returns>Revit publish options in revit environment</returns>
        public DynamoService.RevitPublishOption GetRevitPublishOptions()
        {
            string publishOptionString = _vaultApplication.GetVaultOption(OPTIONNAMEPUBLISOPTIONS);
            // The manager must be loaded with the string first, because GetPublishOptions on the
            // next line reads what this call stored in the singleton.
            DWFGenerator.DWFLibrary.Utils.PublishOptionsManager.Instance.SetPublishOptionsString(publishOptionString);//Convert xml string to option class and deserialize

            DWFGenerator.DWFLibrary.Utils.Revit2012Option option = DWFGenerator.DWFLibrary.Utils.PublishOptionsManager.Instance.GetPublishOptions(DWFGenerator.DWFLibrary.Utils.OptionCategory.OptionRevit2012) as DWFGenerator.DWFLibrary.Utils.Revit2012Option;
            // Enum options are cast to int so the result carries only plain values.
            DynamoService.RevitPublishOption revitOption = new DynamoService.RevitPublishOption
            {
                ExportingArea = option.ExportingArea,
                ExportObjectData = option.ExportObjectData,
                StopOnError = option.StopOnError,
                DrawingOrientation = (int)option.DrawingOrientation,
                RevitImageFormat = (int)option.RevitImageFormat,
                RevitImageQuality = (int)option.RevitImageQuality,
                RevitPaperFormat = (int)option.RevitPaperFormat,
                RevitViewsSelectType = (int)option.RevitViewsSelectType,
                DwfType = (int)option.DWFType
            };
            return revitOption;
        }

        /// <summary>
        /// Get Folder Mapping Option
        /// </summary>
        /// <returns>Folder Mapping Option</returns>
        public FolderMapping GetFolderMapping()
        {
            try
            {
                FolderMapping setting = new FolderMapping();
                string optionString = _vaultApplication.GetVaultOption(OPTIONNAMEFOLDERMAPPING);
                // A missing or empty option yields a fresh FolderMapping with no parsed entries
                // rather than an error.
                if (string.IsNullOrEmpty(optionString))
                    return setting;

                XmlDocument xmlDoc = new XmlDocument();
                // With no resolver, external resources referenced in the option text are not
                // fetched while loading.
                xmlDoc.XmlResolver = null;
                xmlDoc.LoadXml(optionString);
                // The tag search covers the whole document, but only the first MappingItems
                // element is read.
                XmlNodeList nodeList = xmlDoc.GetElementsByTagName(FMROOTNAME);
                if (nodeList == null || nodeList.Count <= 0)
                {
                    return setting;
                }

                foreach (XmlNode mappingItemNode in nodeList[0].ChildNodes)
                {
                    // A child lacking either attribute makes the indexer return null and throws,
                    // which the catch below wraps.
                    string physicalPath = mappingItemNode.Attributes[FMNODEATTPHYSICALPATH].Value;
                    string vaultPath = mappingItemNode.Attributes[FMNODEATTVAULTPATH].Value;
                    KeyValuePair<string, string> mappingPair = new KeyValuePair<string, string>(physicalPath, vaultPath);
                    // Entries keep document order, and VaultMapping uses the first mapping that
                    // matches, so this order decides which mapping wins.
                    setting.MappingList.Add(mappingPair);
                }

                return setting;
            }
            catch (Exception ex)
            {
                // Only an error code of "303" keeps the translated message and the inner
                // exception; any other failure keeps only the raw message.
                if (_vdf.GetErrorCode(ex) == "303")
                    throw new RevitCommonUtilsException(_vdf.GetMessage(ex), ex);
                else
                    throw new RevitCommonUtilsException(ex.Message);
            }
        }

        /// <summary>
        /// Set Folder Mapping Option
        /// </summary>
        /// <param name="folderMapping">Folder Mapping Option</param>
        public void SetFolderMapping(FolderMapping folderMapping)
        {
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                XmlElement root = xmlDoc.CreateElement(FMROOTNAME);
                foreach (KeyValuePair<string, string> mappingPair in folderMapping.MappingList)
                {
                    XmlElement mappingItemNode = xmlDoc.CreateElement(FMNODENAME);
                    mappingItemNode.SetAttribute(FMNODEATTPHYSICALPATH, mappingPair.Key);
                    mappingItemNode.SetAttribute(FMNODEATTVAULTPATH, mappingPair.Value);
                    root.AppendChild(mappingItemNode);
                }
                // The list is written back in its given order, which GetFolderMapping later reads
                // back unchanged.
                xmlDoc.AppendChild(root);
                // InnerXml carries no XML declaration, and LoadXml in GetFolderMapping accepts
                // this text as it is.
                _vaultApplication.SetVaultOption(OPTIONNAMEFOLDERMAPPING, xmlDoc.InnerXml);
            }
            catch (Exception ex)
            {
                throw new RevitCommonUtilsException(_vdf.GetMessage(ex), ex);
            }
        }
        #endregion
    }
}
