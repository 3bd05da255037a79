/*
 * Keeps named preferences in a dictionary and writes them to, and reads them from, an XML file
 * together with the property-mapping file type. Save writes a root element with one element per
 * key, giving Mapping entries as correspond from and to pairs and Email entries as Address text.
 * Load reverses this for those two keys, refuses the older namespace and leaves the dictionary
 * unchanged when the file is missing. Instance fetches the shared object through the CommonApp
 * persistence manager.
 */
using System;
using System.Collections.Generic;
using Connectivity.Common;
using System.Xml;
using Connectivity.Explorer.Package.ImportExport;
using System.IO;
using Connectivity.Explorer.Package.ImportExport.Util;

namespace Connectivity.Explorer.Package.ImportExport.Util
{
    public class UserPreferenceInfo : IPersistentObject
    {
        public UserPreferenceInfo()
        {
        }

        /// <summary>
        /// Delegates lookup or creation to the persistence manager by identifier; the as cast
        /// yields null if the object found is of another type.
        /// </summary>
        public static UserPreferenceInfo Instance(string identifier)
        {
            return CommonApp.Instance.PersistenceObjMgr.Acquire(
                identifier, typeof(UserPreferenceInfo), null) as UserPreferenceInfo;
        }

        Dictionary<string, object> m_UserPref = new Dictionary<string, object>();
        public Dictionary<string, object> UserPreference
        {
            get
            {
                return m_UserPref;
            }
        }

        #region public API
        /// <summary>
        /// Replaces the value when the key already exists and adds it otherwise.
        /// </summary>
        public void Set(string prefName, object prefValue)
        {
            if (prefName != null && m_UserPref.ContainsKey(prefName))
            {
                m_UserPref[prefName] = prefValue;
            }
            else
            {
                m_UserPref.Add(prefName, prefValue);
            }
        }

        private string m_propertyMappingFileType;
        public string PropertyMappingFileType
        {
            get
            {
                return m_propertyMappingFileType;
            }
            set
            {
                m_propertyMappingFileType = value;
            }
        }
        #endregion

        /// <summary>
        /// A bare file name with no directory part makes Save return without writing anything;
        /// otherwise any missing folder is created first.
        /// </summary>
        public void Save(string fileName)
        {
            string directory = Path.GetDirectoryName(fileName);
            if (directory == string.Empty)
            {
                return;
            }

            if (!Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }

            // A null encoding lets XmlTextWriter use its default, UTF-8.
            XmlTextWriter writer = new XmlTextWriter(fileName, null);
            writer.Formatting = Formatting.Indented;
            try
            {
                XmlDocument doc = new XmlDocument();
                XmlDeclaration xmldecl;
                xmldecl = doc.CreateXmlDeclaration("1.0", null, null);
                doc.AppendChild(xmldecl);

                // Only the root carries the namespace. Child elements are created without one,
                // which lets Load match them with plain unprefixed XPath.
                XmlElement root = doc.CreateElement("UserPreference", "http://schemas.plm.example/msd/plm/Preferences/2010-06-23");
                doc.AppendChild(root);

                foreach (KeyValuePair<string, object> keyValue in m_UserPref)
                {
                    string key = keyValue.Key;

                    // One propertyFileType element is written for each dictionary entry; Load
                    // reads only the first through SelectSingleNode.
                    XmlElement marker = doc.CreateElement("propertyFileType");
                    marker.SetAttribute("fileType", m_propertyMappingFileType);
                    root.AppendChild(marker);
                    
                    XmlElement node = doc.CreateElement(key);
                    root.AppendChild(node);
                    // Every value is treated as a UserPreInfo, and its Locations are cast to
                    // UserPreMapping or UserPreEmail depending on the key.
                    UserPreInfo info = keyValue.Value as UserPreInfo;
                    // Mapping file
                    if (key.Equals("Mapping"))
                    {

                        foreach (UserPreMapping upm in info.Locations)
                        {
                            XmlElement childNode = doc.CreateElement("correspond");
                            childNode.SetAttribute("From", upm.From);
                            childNode.SetAttribute("To", upm.To);
                            node.AppendChild(childNode);
                        }

                    }
                    else if (key.Equals("Email"))
                    {
                        foreach (UserPreEmail upe in info.Locations)
                        {
                            XmlElement childNode = doc.CreateElement("Address");
                            childNode.InnerText = upe.Email;
                            node.AppendChild(childNode);
                        }

                    }
                }

                doc.WriteContentTo(writer);
            }
            finally
            {
                // Closes the file even when building or writing the document throws.
                writer.Close();
            }
        }

        /// <summary>
        /// Missing files and empty documents are silently skipped, leaving the current preferences
        /// in place.
        /// </summary>
        public void Load(string fileName)
        {
            if (!File.Exists(fileName))
            {
                return;
            }
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(fileName);
                XmlNode docEle = doc.DocumentElement;

                if (docEle == null)
                    return;

                // The namespace comparison ignores case; a file in the older namespace throws
                // instead of loading.
                if (string.Compare(docEle.NamespaceURI, "http://schemas.plm.example/msd/plm/Preferences/2004-08-15", true) == 0)
                {
                    throw new GenericERPException(GenericERPExceptionCode.OldMappingFormatNotSupported);
                }

                //Mapping file
                UserPreInfo mappingInfo = new UserPreInfo();

                // A propertyFileType element without a fileType attribute stops the load before
                // any mapping or e-mail entry is read. A missing element sets the type to null and
                // loading goes on.
                XmlNode node = docEle.SelectSingleNode("propertyFileType");
                if (node != null && node.Attributes["fileType"] == null)
                {
                    return;
                }
                m_propertyMappingFileType = node == null ?
                    null : node.Attributes["fileType"].Value;


                XmlNodeList mappingNodes = docEle.SelectNodes("Mapping/correspond");
                // With no mapping entries no Mapping preference is set, but the e-mail list is
                // still loaded.
                if (null != mappingNodes && 0 != mappingNodes.Count)
                {
                    foreach (XmlNode cNode in mappingNodes)
                    {
                        UserPreMapping upm = new UserPreMapping();
                        // Each correspond element needs both attributes, or reading Value on the
                        // missing one throws.
                        upm.From = cNode.Attributes["From"].Value;
                        upm.To = cNode.Attributes["To"].Value;

                        mappingInfo.Locations.Add(upm);
                    }
                    m_UserPref["Mapping"] = mappingInfo;
                }

                //Email
                UserPreInfo emailInfo = new UserPreInfo();
                XmlNodeList emailNodes = docEle.SelectNodes("Email/Address");
                foreach (XmlNode cNode in emailNodes)
                {
                    UserPreEmail upe = new UserPreEmail();
                    upe.Email = cNode.InnerText;

                    emailInfo.Locations.Add(upe);
                }
                // Email is set even when no address is found, so after a load it is always present
                // as a possibly empty list.
                m_UserPref["Email"] = emailInfo;

            }

            catch (System.Exception ex)
            {
                throw ex;
            }

        }

        #region IPersistentObject Members


        /// <summary>
        /// Empty: removal through the persistence interface does nothing for this type.
        /// </summary>
        public void Remove(string identifier)
        {
        }

        #endregion
    }
}
