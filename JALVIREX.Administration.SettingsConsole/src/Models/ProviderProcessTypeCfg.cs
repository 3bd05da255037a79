/*
 * Adapts a process-type provider setting for editing as text. It offers the allowed ProcessesType
 * options and writes each parsed choice back to the ProcessesTypeConfig it was built from.
 */
using JALVIREX.Service.Contracts;
using JALVIREX.Service.Contracts.Configuration;
using System;
using System.Collections.Generic;

namespace JALVIREX.Administration.SettingsConsole.Models
{
    public class ProviderProcessTypeCfg : ProviderConfigItem
    {
        private IEnumerable<ProcessesType> m_Options;
        private ProcessesTypeConfig m_ProcessTypeConfig;

        public IEnumerable<ProcessesType> Options
        {
            get { return m_Options; }
        }

        public ProviderProcessTypeCfg(string propName, ConfigDescriptionAttribute configType, ProcessesTypeConfig processTypeValue, ConfigSectionInfo configSectionInfo) : base()
        {
            // Stored before Value is assigned below, because the setter ignores input while this
            // field is null.
            m_ProcessTypeConfig = processTypeValue;
            m_Options = processTypeValue.Options;
            Name = configType.GetDisplayName();
            Description = configType.GetDescription();
            Value = processTypeValue.Value.ToString();
            ReadOnly = processTypeValue.ReadOnly;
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
                if (m_ProcessTypeConfig != null)
                {
                    ProcessesType newValue;
                    // Parsing ignores case, and the text is shown as typed. Text Enum.TryParse
                    // rejects changes nothing, while a parsed value is written even when it equals
                    // the current one.
                    if (Enum.TryParse(value, true, out newValue))
                    {
                        m_ProcessTypeConfig.Value = newValue;
                        base.Value = value;
                    }
                }
            }
        }
    }
}
