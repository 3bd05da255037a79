using System;

namespace JALVIREX.Service.Contracts.Configuration
{
    public static class ConfigSectionUtils
    {
        public static ConfigSectionInfo GetConfigSectionInfo(ConfigSectionEnum configSection)
        {
            return new ConfigSectionInfo(configSection);
        }

        /// <summary>The section of the given name; a name that is no section gives the root (no section).</summary>
        public static ConfigSectionInfo GetConfigSectionInfo(string sectionName)
        {
            Enum.TryParse(sectionName, true, out ConfigSectionEnum section);
            return new ConfigSectionInfo(section);
        }
    }
}
