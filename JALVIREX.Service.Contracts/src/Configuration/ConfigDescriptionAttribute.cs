using System;

namespace JALVIREX.Service.Contracts.Configuration
{
    /// <summary>
    /// Describes a provider setting for the settings console: its name and text, whether it is
    /// shown, its order, and whether it is a section holding further settings.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class ConfigDescriptionAttribute : Attribute
    {
        public ConfigDescriptionAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public string DisplayName { get; set; }

        public string Description { get; set; }

        public bool VisibleToUser { get; set; } = true;

        public int DisplayOrder { get; set; }

        /// <summary>The setting is a section (an object with settings of its own).</summary>
        public bool HasChildren { get; set; }

        /// <summary>The section a child section belongs to (else its name).</summary>
        public string SectionName { get; set; }

        public string GetDisplayName() => string.IsNullOrEmpty(DisplayName) ? Name : DisplayName;

        public string GetDescription() => Description ?? string.Empty;
    }
}
