/*
 * Base model for one editable provider setting in the console. It keeps the name, description and
 * value as text, plus read-only and enabled flags, and raises a property change notification on
 * each set. Subclasses fill these from typed config objects and override Value to parse text and
 * write it back. The parameterless constructor, which those subclasses call, points Metadata at
 * the item itself.
 */
using JALVIREX.PresentationFramework.ComponentModel;
using JALVIREX.Service.Contracts;
using JALVIREX.Service.Contracts.Configuration;
using System;
using System.Linq;
using System.Reflection;

namespace JALVIREX.Administration.SettingsConsole.Models
{
    public class ProviderConfigItem : ModelBase
    {
        private String m_Name;
        private Boolean m_ReadOnly;
        private String m_Value;
        private String m_Description;

        public Int32 DisplayOrder { get; set; }
        public ConfigSectionInfo ConfigSectionInfo { get; set; }

        public Object Metadata { get; set; }

        public String Name
        {
            get { return m_Name; }
            internal set
            {
                m_Name = value;
                FirePropertyChanged("Name");
            }
        }

        public String Description
        {
            get { return m_Description; }
            internal set
            {
                m_Description = value;
                FirePropertyChanged("Description");
            }
        }
        
        public virtual String Value
        {
            get { return m_Value; }
            set
            {
                m_Value = value;
                FirePropertyChanged("Value");
            }
        }

        public Boolean ReadOnly
        {
            get { return m_ReadOnly; }
            internal set
            {
                m_ReadOnly = value;
                FirePropertyChanged("ReadOnly");
            }
        }

        private Boolean m_IsEnabled = true;
        public Boolean IsEnabled
        {
            get { return m_IsEnabled; }
            set
            {
                m_IsEnabled = value;
                FirePropertyChanged("IsEnabled");
            }
        }

        public ProviderConfigItem(String name, String description, String value, Boolean readOnly, ConfigDescriptionAttribute configType, ConfigSectionInfo configSectionInfo)
        {
            Name = configType.GetDisplayName();
            Description = configType.GetDescription();
            m_ReadOnly = readOnly;

            // The fields are written directly, so no Value or ReadOnly notification fires and any
            // subclass Value override is bypassed.
            m_Value = value;
            this.ConfigSectionInfo = configSectionInfo;
        }

        public ProviderConfigItem()
        {
            // Only this constructor sets Metadata; items built with the other constructor leave it
            // null.
            Metadata = this;
        }

        /// <summary>
        /// Finds the first public property of configType whose name equals propName exactly,
        /// case-sensitive, and returns its first ConfigDescriptionAttribute; returns null when
        /// either the property or the attribute is missing.
        /// </summary>
        protected static ConfigDescriptionAttribute GetConfigDescription(String propName, Type configType)
        {
            var property = configType.GetProperties().FirstOrDefault(prop => prop.Name.Equals(propName));

            if (property == null)
                return null;

            var attrs = property.GetCustomAttributes();

            foreach (var attr in attrs)
            {
                if (attr is ConfigDescriptionAttribute)
                {
                    return (attr as ConfigDescriptionAttribute);
                }
            }

            return null;
        }

        /// <summary>
        /// For example, Name "Timeout" with Value "30" gives "Timeout: 30".
        /// </summary>
        public override string ToString()
        {
            return $"{Name}: {Value}";
        }
    }
}
