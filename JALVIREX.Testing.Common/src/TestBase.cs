/*
 * Base class for tests that change provider properties, copy test files and resolve baseline
 * folders. Its state is static, so every derived test class shares one cache of property
 * configurations, one list of changed properties and one set of folder paths.
 * ResetAllPropertiesToDefaults fills the configuration cache that ResetDirtedProperties later
 * reads. The AutoCAD provider config helpers form a pair: back the file up, edit it, then restore
 * it.
 */
using JALVIREX.Client.SDK;
using JALVIREX.Client.SDK.Common;
using JALVIREX.Common.Utils;
using JALVIREX.SDK.UnitTest.Utils;
using JALVIREX.Service.Contracts;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace JALVIREX.Testing.Common
{
    public class TestBase
    {
        /// <summary>
        /// Each key must be a property name already in m_propertyNameToPropConfigDic, or
        /// ResetDirtedProperties throws a KeyNotFoundException.
        /// </summary>
        protected static List<SerializableKeyValuePair<string, string>> m_dirtiedProperties = new List<SerializableKeyValuePair<string, string>>();
        /// <summary>
        /// Maps a property name to its configuration. It is filled by ResetAllPropertiesToDefaults
        /// and then reused in place of querying the service.
        /// </summary>
        protected static Dictionary<string, ProviderPropertyConfig> m_propertyNameToPropConfigDic = new Dictionary<string, ProviderPropertyConfig>();
        /// <summary>
        /// Holds the expected value for each property name. ResetAllPropertiesToDefaults sets every
        /// entry to its default.
        /// </summary>
        protected static Dictionary<string, string> m_properties = new Dictionary<string, string>();
        protected static Dictionary<string, ProviderConfig> m_providerNameToConfigDic = new Dictionary<string, ProviderConfig>();

        protected static string m_baselineRootFolder = "";
        /// <summary>
        /// A relative path four levels above the assembly folder. The constructor and
        /// UpdateBaselineRootFolder turn it into an absolute path.
        /// </summary>
        protected static string m_baselineRootFolderCommon = "..\\..\\..\\..\\Testing\\";

        protected static bool m_solidworksComRegisterSuccessfully = false;
        protected static bool m_registerSolidworksCOM = false;

        /// <summary>
        /// The product releases a test loops over. By default this is only "2016".
        /// </summary>
        protected string[] m_releasesToTest = new string[] { "2016" };

        private TestContext testContext;
        public TestBase()
        {
            // Runs for each test-class instance and overwrites the shared static path.
            m_baselineRootFolderCommon = SDK.UnitTest.Utils.Helper.GetAbsolutePath(Autodesk.Common.IO.Directory.AssemblyDirectory, m_baselineRootFolderCommon, true);
        }
        /// <summary>
        /// MSTest assigns this property before each test runs.
        /// </summary>
        public TestContext TestContext
        {
            get
            {
                return testContext;
            }
            set
            {
                testContext = value;
            }
        }

        protected bool GenBaseLines
        {
            get
            {
                // Reads the genBaseLines test setting. If TestContext or the entry is null, the
                // value is "false". bool.Parse accepts only true or false, in any letter case, and
                // throws a FormatException on any other text.
                return bool.Parse(this.TestContext?.Properties["genBaseLines"]?.ToString() ?? "false");
            }
        }

        /// <summary>
        /// The path is
        /// AssemblyDirectory\..\..\Addins\AutoCADProvider\JALVIREX.AddIns.FileOperationProviders.AutoCAD.dll.config.
        /// Passing true returns the same path with ".ori" appended.
        /// </summary>
        protected static string GetAutocadFopConfigPath(bool getBackuPath)
        {
            var autocadFOP_RootDir = Path.Combine(Autodesk.Common.IO.Directory.AssemblyDirectory, "..", "..", "Addins", "AutoCADProvider");
            var autocadFOP_Config = Path.Combine(autocadFOP_RootDir, "JALVIREX.AddIns.FileOperationProviders.AutoCAD.dll.config");

            if (getBackuPath)
            {
                return autocadFOP_Config + ".ori";
            }

            return autocadFOP_Config;
        }

        /// <summary>
        /// A backup is written only if none exists yet, so repeated calls keep the first copy
        /// instead of copying over an already edited file. File.Copy throws if the config file is
        /// missing. The method returns the config path and then the backup path.
        /// </summary>
        protected static (string, string) CopyAutocadFopConfig()
        {
            var autocadFOP_Config_Path = GetAutocadFopConfigPath(false);
            var autocadFOP_bkConfig_Path = GetAutocadFopConfigPath(true);

            if (!File.Exists(autocadFOP_bkConfig_Path))
            {
                File.Copy(autocadFOP_Config_Path, autocadFOP_bkConfig_Path);
            }

            return (autocadFOP_Config_Path, autocadFOP_bkConfig_Path);
        }

        /// <summary>
        /// Overwrites the config from the backup. If there is no backup, nothing changes, and the
        /// config path is returned either way.
        /// </summary>
        protected static string RestoreAutocadFopConfig(bool deleteBackup)
        {
            var autocadFOP_Config_Path = GetAutocadFopConfigPath(false);
            var autocadFOP_bkConfig_Path = GetAutocadFopConfigPath(true);

            if (File.Exists(autocadFOP_bkConfig_Path))
            {
                File.Copy(autocadFOP_bkConfig_Path, autocadFOP_Config_Path, true);
                if (deleteBackup)
                {
                    File.Delete(autocadFOP_bkConfig_Path);
                }
            }

            return autocadFOP_Config_Path;
        }

        protected static void UpdateBaselineRootFolder(string testType)
        {
            m_baselineRootFolderCommon = JALVIREX.SDK.UnitTest.Utils.Helper.GetAbsolutePath(Autodesk.Common.IO.Directory.AssemblyDirectory, m_baselineRootFolderCommon, true);
            // The test type is joined with no separator, so the common folder must already end in
            // one. For example, "...\Testing\" with "AutoCAD" gives
            // "...\Testing\AutoCAD\Baselines".
            m_baselineRootFolder = $"{m_baselineRootFolderCommon}{testType}\\Baselines";
        }

        protected static void ResetAllPropertiesToDefaults()
        {
            // Only the first call, when the cache is empty, asks the service for properties. Later
            // calls reset the cached configurations only.
            var properties = m_propertyNameToPropConfigDic.Count == 0 ? JalvirexApiHelper.JalvirexApi.ConfigurationApi.GetAllProviderProperties() : m_propertyNameToPropConfigDic.Values;

            foreach (var providerProperty in properties)
            {
                JalvirexApiHelper.JalvirexApi.ConfigurationApi.UpdateProviderPropertyValue(providerProperty.Id, providerProperty.Default);

                if (!m_propertyNameToPropConfigDic.ContainsKey(providerProperty.Name))
                {
                    m_propertyNameToPropConfigDic.Add(providerProperty.Name, providerProperty);
                }

                m_properties[providerProperty.Name] = providerProperty.Default;
            }

            // Every property is now at its default, so nothing is left to revert.
            m_dirtiedProperties.Clear();
        }

        protected static void LogProperties()
        {
            foreach (var providerProperty in JalvirexApiHelper.JalvirexApi.ConfigurationApi.GetAllProviderProperties())
            {
                Console.Out.WriteLine("prop name: " + providerProperty.Name + ", prop value: " + providerProperty.Value);
            }
        }

        /// <summary>
        /// Reverts only the properties recorded as changed, using the cached configurations.
        /// </summary>
        protected static void ResetDirtedProperties()
        {
            var dirtiedPropertiesCount = m_dirtiedProperties.Count();
            if (dirtiedPropertiesCount == 0)
            {
                return;
            }

            foreach (var item in m_dirtiedProperties)
            {
                var providerProperty = m_propertyNameToPropConfigDic[item.Key];
                JalvirexApiHelper.JalvirexApi.ConfigurationApi.UpdateProviderPropertyValue(providerProperty.Id, providerProperty.Default);
            }

            m_dirtiedProperties.Clear();
        }

        /// <summary>
        /// The suffix goes after the full path, extension included. For example, "part.dwg" with
        /// "1" gives "part.dwg1.json".
        /// </summary>
        protected static string GenerateJsonCompanionFilename(string path, string suffix)
        {
            return $"{path}{suffix}.json";
        }

        protected string CopyFile(string path)
        {
            return Helper.BackupFile(path);
        }

        /// <summary>
        /// Copies the "1" and "2" JSON companion files next to the new path, one for each file that
        /// exists.
        /// </summary>
        protected void CopyJsonCompanionFiles(string originalFilePath, string newFilePath)
        {
            string metaData1File = GenerateJsonCompanionFilename(originalFilePath, "1");
            string metaData2File = GenerateJsonCompanionFilename(originalFilePath, "2");

            if (File.Exists(metaData1File))
            {
                string destPath = GenerateJsonCompanionFilename(newFilePath, "1");
                JALVIREX.SDK.UnitTest.Utils.Helper.CopyFile(metaData1File, destPath);
            }

            if (File.Exists(metaData2File))
            {
                string destPath = GenerateJsonCompanionFilename(newFilePath, "2");
                JALVIREX.SDK.UnitTest.Utils.Helper.CopyFile(metaData2File, destPath);
            }
        }

        /// <summary>
        /// The callback receives the path of the copy. The copy is deleted even if the callback
        /// throws.
        /// </summary>
        protected void WithFileCopy(string path, Action<string> callback)
        {
            string testFilePath = CopyFile(path);

            try
            {
                callback.Invoke(testFilePath);
            }
            finally
            {
                File.Delete(testFilePath);
            }
        }

        protected void CopyFile(string source, string destination)
        {
            Helper.CopyFile(source, destination);
        }

        /// <summary>
        /// Returns the first provider whose display name matches exactly, case-sensitive, or null
        /// if none does.
        /// </summary>
        protected static ProviderConfig GetProviderByDisplayName(string displayName)
        {
            var providerConfigs = JalvirexApiHelper.JalvirexApi.ConfigurationApi.GetAllProviders();

            foreach (var providerConfig in providerConfigs)
            {
                if (providerConfig.DisplayName == displayName)
                {
                    return providerConfig;
                }
            }

            return null;
        }

        protected static void RegisterSolidworksCOM()
        {
            SolidworksUtils.Instance.RegisterCOM();

            // Set only after RegisterCOM returns, so the flag stays false if registration throws.
            m_registerSolidworksCOM = true;
        }

        protected static void UnRegisterSolidworksCOM()
        {
            // Unregisters only when m_solidworksComRegisterSuccessfully is true, and only then
            // clears m_registerSolidworksCOM.
            if (m_solidworksComRegisterSuccessfully)
            {
                SolidworksUtils.Instance.UnregisterCOM();
                m_registerSolidworksCOM = false;
            }
        }
    }
}
