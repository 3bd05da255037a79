using Autodesk.DataManagement.Client.Framework.Forms;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Common.Vault;
using System;
using System.IO;
using System.Xml.Serialization;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties;
using System.Windows.Forms;
using Autodesk.Connectivity.WebServices;
using Connectivity.Common;
using CSSDK = Autodesk.DataManagement.Client.Framework;
using Autodesk.DataManagement.Client.Framework.Vault.Interfaces;
using Autodesk.DataManagement.Client.Framework.Currency;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.XPath;

namespace Connectivity.Explorer.WorkspaceSync
{
    /// <summary>
    /// Reads and writes workspace sync settings as XML files through FileSystemRequest.
    /// </summary>
    public class Util
	{
		#region Settings Serialization
        public static bool SerializeSettings(string xmlFilePath, ViewModel.Settings settings)
		{
			if ( StringUtils.IsNullOrEmpty(xmlFilePath))
				throw new ArgumentException("xmlFilePath");
			if (settings == null)
				throw new ArgumentException("settings");
			// Only the SettingsBase part is written, so members that exist only on Settings never
			// reach the file.
			ViewModel.SettingsBase cleanCopy = new ViewModel.SettingsBase(settings);

			XmlDocument document = new XmlDocument();
			// The serializer writes straight into the document through this navigator, so no
			// intermediate string is built.
			XPathNavigator xpthNavigator = document.CreateNavigator();
			if (xpthNavigator == null)
				throw new System.Exception("Unable to serialize settings");

			//append the settings
			using (XmlWriter writer = xpthNavigator.AppendChild())
			{
				XmlSerializer serializer = new XmlSerializer(typeof(ViewModel.SettingsBase));
				serializer.Serialize(writer, cleanCopy);
				//no need to flush or close writter
			}

            // The true result carries no information, since every failure path throws instead.
            FileSystemRequest.SetFileXmlContent(xmlFilePath, document);
			return true;
		}//end of SerializeSettings

        public static ViewModel.Settings DeserializeSettings(
            Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections.Connection vdfConn,
            string xmlFilePath)
		{
			if (StringUtils.IsNullOrEmpty(xmlFilePath))
				throw new ArgumentException("xmlFilePath");

            XmlDocument xmlDoc = FileSystemRequest.GetFileContentAsXml(xmlFilePath);
			// A missing or empty file returns null rather than throwing, and callers must treat
			// that as "use defaults".
			if (xmlDoc == null) return null; //if the file is not there or is empty, return default

			using (TextReader string_reader = new StringReader(xmlDoc.OuterXml))
			{
				// DTDs are refused and external entities are not resolved, so a settings file
				// cannot pull in outside content.
				using (XmlReader xml_reader = new XmlTextReader(string_reader) { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null })
				{
					XmlSerializer serializer = new XmlSerializer(typeof(ViewModel.SettingsBase));
					// The file holds a SettingsBase, and it is wrapped in Settings so callers get
					// the full type.
					ViewModel.Settings settings = new ViewModel.Settings((ViewModel.SettingsBase)serializer.Deserialize(xml_reader));

                    // In WSA, we do not have a key to retrieve vault name and vault server from.
                    // So, we are filling in vaultname/vaultserver from vdfCOnnecction
                    // This is annoying but there is not a good way around this without a large architecture changes.
                    if (null != vdfConn)
                    {
                        // With a null connection these two members keep whatever the Settings
                        // constructor gives them.
                        settings.StandAloneOnlySettingServerName = vdfConn.Server;
                        settings.StandAloneOnlySettingVaultName = vdfConn.Vault;
                    }

					return settings;
				}
			}
		}

		#endregion
	}//end of Util class
}
