/*
 * Adapts a string-list provider setting for editing as one comma-separated line. Edits are split
 * back into the StringsConfig array and shown re-joined.
 */
using JALVIREX.Service.Contracts;
using JALVIREX.Service.Contracts.Configuration;

namespace JALVIREX.Administration.SettingsConsole.Models
{
    public class ProviderStringCfg : ProviderConfigItem
    {
        private StringsConfig m_StringsCfg;

        public ProviderStringCfg(string propName, ConfigDescriptionAttribute configType, StringsConfig stringsCfgValue, ConfigSectionInfo configSectionInfo) : base()
        {
            m_StringsCfg = stringsCfgValue;
            Name = configType.GetDisplayName();
            Description = configType.GetDescription();
            // This runs before ReadOnly is set, so it always reaches the config: a null list shows
            // as empty text and is stored back as one empty string, and entries lose their spaces.
            Value = (stringsCfgValue.Value == null) ? string.Empty : string.Join(", ", stringsCfgValue.Value);
            ReadOnly = stringsCfgValue.ReadOnly;
            this.ConfigSectionInfo = configSectionInfo;
        }

        public override string Value
        {
            get
            {
                return base.Value;
            }
            set
            {
                // We never set the value if ReadOnly.
                if (this.ReadOnly || m_StringsCfg == null)
                    return;

                if (!string.IsNullOrWhiteSpace(value))
                    m_StringsCfg.Value = value.Replace(" ", "").Split(new char[] { ',', ';' });
                else
                    m_StringsCfg.Value = new string[] { "" };

                base.Value = string.Join(", ", m_StringsCfg.Value);
            }
        }
    }
}
