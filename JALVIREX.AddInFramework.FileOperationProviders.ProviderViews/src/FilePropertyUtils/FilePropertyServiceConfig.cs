/*
 * Exposes a provider's file property service settings as typed configuration objects read from a
 * ProviderConfiguration. Each property builds a fresh object from its setting name on every
 * access, and nothing is cached. Extension lists are parsed from comma-separated setting values
 * into normalised, de-duplicated lists.
 */
using System.Collections.Generic;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.ExtensionMethods;
using System.Globalization;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FilePropertyUtils
{
    public class FilePropertyServiceConfig
    {
        ProviderConfiguration _cfg;
        internal FilePropertyServiceConfig(ProviderConfiguration cfg)
        { _cfg = cfg; }

        public EnabledStatusCfg Enabled { get { return CfgExtensions.CreateEnableStatusCfg(_cfg, "FilePropertyService.Enabled"); } }
        public BoolCfg CacheEnabled { get { return CfgExtensions.CreateBoolCfg(_cfg, "FilePropertyService.CacheEnabled"); } }

        public StringsCfg SupportedExtensions { get { return Extensions("FilePropertyService.SupportedExtensions"); } }
        public StringsCfg UnsupportedExtensions { get { return Extensions("FilePropertyService.UnsupportedExtensions"); } }

        public IntegerCfg Priority { get { return CfgExtensions.CreateIntegerCfg(_cfg, "FilePropertyService.Priority"); } }

        public BoolCfg ThreadSafe { get { return CfgExtensions.CreateBoolCfg(_cfg, "FilePropertyService.ThreadSafe"); } }

        public BoolCfg SupportCustomConfiguration { get { return CfgExtensions.CreateBoolCfg(_cfg, "FilePropertyService.SupportCustomConfiguration"); } }

        /// <summary>
        /// Reads the setting name with ".Default" appended. Each comma-separated entry is
        /// lower-cased with the current culture, trimmed, stripped of leading asterisks and added
        /// once. For example, "*.TXT, .doc,.txt" becomes ".txt" and ".doc".
        /// </summary>
        private StringsCfg Extensions(string settingName)
        {
            List<string> exts = new List<string>();

            // Added default supported extensions from config file.
            string exts_str = _cfg.GetAppSettingValue(settingName + ".Default");
            if (!string.IsNullOrWhiteSpace(exts_str))
            {
                foreach (string ext in exts_str.Split(new char[] { ',' }))
                {
                    string extn = ext.ToLower(CultureInfo.CurrentCulture).Trim();
                    // remove any leading '*' if added. Use '.end' instead of '*.end'
                    extn = extn.TrimStart(new char[] { '*' });
                    if (!exts.Contains(extn))
                    {
                        exts.Add(extn);
                    }
                }
            }

            bool readOnly = false;
            // A missing or unparsable ".ReadOnly" value counts as false.
            if (!bool.TryParse(_cfg.GetAppSettingValue(settingName + ".ReadOnly"), out readOnly))
                readOnly = false;

            // The same list instance is passed as both list arguments of the StringsCfg
            // constructor.
            return new StringsCfg(exts, readOnly, exts);
        }
    }
}
