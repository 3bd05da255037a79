/*
 * Builds file property values for a file on disk from System.IO.FileInfo, limited to the
 * definitions that the property configuration accepts. GetProperties walks the fixed table of six
 * basic definitions and asks the FilePropertyCfgMgr for a definition for each id under one
 * property set id and the given provider. It fills each returned definition's Value from the
 * matching FileInfo member and collects the results. A missing file or a null configuration gives
 * an empty list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FilePropertyUtils.Configuration;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FilePropertyUtils
{
	/// <summary>
	/// This class acts as a simple wrapper/adapter for retrieving file system file properties.
	/// </summary>
	public class FileInfoPropertyWrapper
	{
        #region Static Construction Members

        /// <summary>
        /// All six table entries are looked up under this single property set id; only the
        /// per-entry id differs.
        /// </summary>
        private static readonly string m_basicPropertySetId = "{B725F130-47EF-101A-A5F1-02608C9EEBAC}";
        /// <summary>
        /// These friendly names are the table entries and also choose, by a case-insensitive
        /// compare in GetProperties, which FileInfo member supplies each value. Renaming one
        /// without updating the branches there drops that property from the result.
        /// </summary>
        private static readonly string m_accessStr = "Access";
        private static readonly string m_allocSizeStr = "AllocSize";
        private static readonly string m_attribStr = "Attrib";
        private static readonly string m_createDateStr = "CreateDate";
        private static readonly string m_lastWriteStr = "LastWrite";
        private static readonly string m_fileSizeStr = "FileSize";

        /// <summary>
        /// This struct is used within the m_basicPropDefs initializer only
        /// </summary>
        private struct BasicPropDef
        {
            /// <summary>
            /// Passed unchanged as the property id to GetFilePropertyDefinition.
            /// </summary>
            public string m_propId;
            public DataTypeEnum m_dataType;
            public string m_friendlyName;

            public BasicPropDef(string propId, DataTypeEnum dataType, string friendlyName)
            {
                m_propId = propId;
                m_dataType = dataType;
                m_friendlyName = friendlyName;
            }
        }

        /// <summary>
        /// Definitions for properties provided by FileInfo Class for lookups, etc
        /// </summary>
        private static List<BasicPropDef> m_basicPropDefs = new List<BasicPropDef>()
        {
                                new BasicPropDef("16", DataTypeEnum.DateTime, m_accessStr),
                                new BasicPropDef("18", DataTypeEnum.Numeric, m_allocSizeStr),
                                new BasicPropDef("13", DataTypeEnum.Numeric, m_attribStr),
                                new BasicPropDef("15", DataTypeEnum.DateTime, m_createDateStr),
                                new BasicPropDef("14", DataTypeEnum.DateTime, m_lastWriteStr),
                                new BasicPropDef("12", DataTypeEnum.Numeric, m_fileSizeStr)
        };

        #endregion

        #region Public Methods

        /// <summary>
        /// This method acts as a wrapper that uses an instance of a FileInfo object to get the Access, ... 
        /// file properties.
        /// </summary>
        /// <param name="filePath">Path of the file</param>
        /// <param name="propertyCfg">File property configuration manager</param>
        /// <param name="providerIdString">Provider identifier</param>
        /// <returns>The file properties found</returns>
        public static List<FileProperty> GetProperties(string filePath, Configuration.FilePropertyCfgMgr propertyCfg, string providerIdString)
        {
            // The list is returned even when nothing is found. File.Exists returns false for a
            // null or empty path, so such a path also gives an empty list rather than an
            // exception.
            var props = new List<FileProperty>();
            if (File.Exists(filePath) && (propertyCfg != null))
            {
                var dotNetProps = new FileInfo(filePath);

                foreach (var propDef in m_basicPropDefs)
                {
                    // Each lookup is made separately, so the configuration can accept some basic
                    // properties and reject others for the same provider.
                    var defRes = propertyCfg.GetFilePropertyDefinition(
                                                        propDef.m_propId,
                                                        m_basicPropertySetId,
                                                        propDef.m_dataType,
                                                        providerIdString);

                    // A failed lookup leaves that property out of the result without any logging.
                    if (defRes.Success)
                    {
                        // Value stays null only when the friendly name matches no branch below.
                        // Each name in the table matches exactly one branch, so every successful
                        // lookup currently produces a value.
                        object value = null;
                        // The FileAttributes flags are boxed as ulong rather than as the enum. For
                        // example, a file with only the Archive flag gives 32UL.
                        if (0 == string.Compare(propDef.m_friendlyName, m_attribStr, true))
                            value = (ulong)dotNetProps.Attributes;

                        else if (0 == string.Compare(propDef.m_friendlyName, m_createDateStr, true))
                            value = dotNetProps.CreationTime;

                        else if (0 == string.Compare(propDef.m_friendlyName, m_accessStr, true))
                            value = dotNetProps.LastAccessTime;

                        else if (0 == string.Compare(propDef.m_friendlyName, m_lastWriteStr, true))
                            value = dotNetProps.LastWriteTime;

                        else if ((0 == string.Compare(propDef.m_friendlyName, m_fileSizeStr, true)) ||
                                    (0 == string.Compare(propDef.m_friendlyName, m_allocSizeStr, true)))
                            value = dotNetProps.Length;

                        if (value != null)
                        {
                            // The definition returned by the lookup is what carries the value into
                            // the result list.
                            var updatedPropDef = defRes.FilePropertyDefinition;
                            updatedPropDef.Value = value;
                            props.Add(updatedPropDef);
                        }
                    }
                }
            }
            // Entries appear in table order, minus any whose lookup failed.
            return props;
        }

        #endregion
	} // End of class FileInfoPropertyWrapper
} // namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FilePropertyUtils
