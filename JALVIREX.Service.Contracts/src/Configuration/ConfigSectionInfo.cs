namespace JALVIREX.Service.Contracts.Configuration
{
    /// <summary>A section of a provider's settings and whether it is enabled (null: no enabled setting).</summary>
    public class ConfigSectionInfo
    {
        public ConfigSectionInfo(ConfigSectionEnum configSection)
        {
            ConfigSection = configSection;
        }

        public ConfigSectionEnum ConfigSection { get; private set; }

        public bool? EnabledState { get; set; }
    }
}
