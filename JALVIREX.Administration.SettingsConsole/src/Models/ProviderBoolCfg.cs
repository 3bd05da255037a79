/*
 * Adapts a boolean provider setting for editing as text. The constructor copies display text from
 * the attribute and the current value, options and read-only flag from the BoolConfig. Later text
 * assignments are parsed and written back to that same BoolConfig.
 */
using JALVIREX.Service.Contracts;
using JALVIREX.Service.Contracts.Configuration;
using System;
using System.Collections.Generic;

namespace JALVIREX.Administration.SettingsConsole.Models
{
    public class ProviderBoolCfg : ProviderConfigItem
    {
        private IEnumerable<Boolean> m_Options;
        private BoolConfig m_BoolConfig;
        public IEnumerable<Boolean> Options
        {
            get { return m_Options; }
        }

        public ProviderBoolCfg(string propName, ConfigDescriptionAttribute configType, BoolConfig boolValue, ConfigSectionInfo configSectionInfo) : base()
        {
            // Must be stored before Value is assigned below, because the overridden setter ignores
            // all input while this field is null.
            m_BoolConfig = boolValue;
            m_Options = boolValue.Options;
            Name = configType.GetDisplayName();
            Description = configType.GetDescription();
            Value = boolValue.Value.ToString();
            ReadOnly = boolValue.ReadOnly;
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
                if (m_BoolConfig != null)
                {
                    bool newValue;
                    // Only text that bool.TryParse accepts, such as "True" or "false", gets
                    // through; anything else, like "yes", leaves both the config and the shown
                    // text unchanged.
                    if (bool.TryParse(value, out newValue))
                    {
                        if (m_BoolConfig.Value != newValue)
                            m_BoolConfig.Value = newValue;
                        base.Value = value;
                    }
                }
            }
        }

    }
}
