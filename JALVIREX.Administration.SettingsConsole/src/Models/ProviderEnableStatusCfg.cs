/*
 * Adapts an enabled-status provider setting for editing as text. It offers the allowed Status
 * options and writes each parsed choice back to the EnabledStatusConfig it was built from.
 */
using JALVIREX.Service.Contracts;
using JALVIREX.Service.Contracts.Configuration;
using System;
using System.Collections.Generic;

namespace JALVIREX.Administration.SettingsConsole.Models
{
    public class ProviderEnableStatusCfg : ProviderConfigItem
    {
        private IEnumerable<Status> m_Options;
        private EnabledStatusConfig m_EnableStatusConfig;
        public IEnumerable<Status> Options
        {
            get { return m_Options; }
        }

        public ProviderEnableStatusCfg(string propName, ConfigDescriptionAttribute configType, EnabledStatusConfig value, ConfigSectionInfo configSectionInfo) : base()
        {
            // Stored before Value is assigned below, because the setter ignores input while this
            // field is null.
            m_EnableStatusConfig = value;
            m_Options = value.Options;
            Name = configType.GetDisplayName();
            Description = configType.GetDescription();
            Value = value.Value.ToString();
            ReadOnly = value.ReadOnly;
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
                if (m_EnableStatusConfig != null)
                {
                    Status newValue;
                    // Parsing ignores case, so any casing of a Status name is accepted, but the
                    // shown text keeps the casing as typed. Text that fails to parse changes
                    // nothing.
                    if (Enum.TryParse(value, true, out newValue))
                    {
                        // Unlike the boolean item, the config is written even when the parsed
                        // status equals the current one.
                        m_EnableStatusConfig.Value = newValue;
                        base.Value = value;
                    }                    
                }
            }
        }
    }
}
