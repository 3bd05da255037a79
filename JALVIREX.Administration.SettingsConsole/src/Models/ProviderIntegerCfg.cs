/*
 * Adapts an integer provider setting for editing as text within its allowed range. The constructor
 * copies the bounds and current value from the IntegerConfig. Later text that parses and lies
 * inside the bounds is written back to that config.
 */
using JALVIREX.Service.Contracts;
using JALVIREX.Service.Contracts.Configuration;

namespace JALVIREX.Administration.SettingsConsole.Models
{
    public class ProviderIntegerCfg : ProviderConfigItem
    {
        private int m_Minimum, m_Maximum;
        private IntegerConfig m_IntegerConfig;

        public int Minimum
        {
            get { return m_Minimum; }
        }

        public int Maximum
        {
            get { return m_Maximum; }
        }

        public ProviderIntegerCfg(string propName, ConfigDescriptionAttribute configType, IntegerConfig IntValue, ConfigSectionInfo configSectionInfo) : base()
        {
            m_IntegerConfig = IntValue;
            Name = configType.GetDisplayName();
            Description = configType.GetDescription();
            // Bounds are copied before Value is assigned because the setter checks them. With both
            // still 0, an initial value such as 30 would be dropped.
            m_Minimum = IntValue.Minimum;
            m_Maximum = IntValue.Maximum;
            Value = IntValue.Value.ToString();
            ReadOnly = IntValue.ReadOnly;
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
                if (m_IntegerConfig != null)
                {
                    int newValue;
                    if (int.TryParse(value, out newValue))
                    {
                        // Bounds are inclusive: with Minimum 1 and Maximum 100, "100" is accepted,
                        // while "101", "0" and "abc" change nothing. Accepted text is shown
                        // exactly as typed.
                        if (newValue < Minimum || newValue > Maximum) return;
                        m_IntegerConfig.Value = newValue;
                        base.Value = value;
                    }
                }
            }
        }
    }
}
