/*
 * Serializable mirror of the provider configuration, built from parameterless constructors and
 * public read-write properties so that objects can be created empty and filled in property by
 * property. Unlike the same-named types in the Currencies namespace, these hold raw bool, int and
 * enum values with no options, ranges, defaults or read-only flags, and they have no extension
 * lists or branding fields. ConfigurationSettings is the root that holds the provider list and the
 * core property list.
 */
using System;
using System.Collections.Generic;
using JALVIREX.Core.Configuration;

namespace JALVIREX.Core.Configuration.Serializer
{
    [Serializable]
    public class ConfigurationSettings
    {
        /// <summary>
        /// Both lists start as null and stay null until they are assigned, so readers must check
        /// for null before iterating.
        /// </summary>
        private List<ProviderCfg> m_ProviderConfigurations = null;
        private List<ProviderPropertyCfg> m_CoreProperties = null;

        public List<ProviderCfg> ProviderConfigurations
        {
            get
            {
                return m_ProviderConfigurations;
            }
            set
            {
                m_ProviderConfigurations = value;
            }
        }
        
        public List<ProviderPropertyCfg> CoreProperties
        {
            get { return m_CoreProperties; }
            set { m_CoreProperties = value; }
        }
    }
    
    [System.SerializableAttribute()]
    public class ProviderCfg
    {
        public ProviderCfg() { }
        /// <summary>
        /// Takes plain values in place of validated wrappers, so no range or option rule is applied
        /// to instances, processes or unload minutes here.
        /// </summary>
        public ProviderCfg(Guid uniqueId, string name, EnabledStatus enable, int instances, ProcessesType processes, bool loadOnDemand, bool showAboutInfo, int unloadAfterMinutesOfInactive, ReferencesCfg references, FilePropertiesCfg fileProperties, List<ProviderPropertyCfg> props)
        {
            UniqueId = uniqueId;
            DisplayName = name;
            Enabled = enable;
            Instances = instances;
            Processes = processes;
            LoadOnDemand = loadOnDemand;
            ShowAboutInfo = showAboutInfo;
            UnloadAfterMinutesOfInactivity = unloadAfterMinutesOfInactive;
            References = references;
            FileProperties = fileProperties;
            Properties = props;
        }

        public Guid UniqueId { get; set; }
        public string DisplayName { get; set; }
        public EnabledStatus Enabled { get; set; }
        public int Instances { get; set; }
        public ProcessesType Processes { get; set; }
        public bool LoadOnDemand { get; set; }
        public bool ShowAboutInfo { get; set; }
        public int UnloadAfterMinutesOfInactivity { get; set; }
        
        public ReferencesCfg References { get; set; }
        public FilePropertiesCfg FileProperties { get; set; }
        public List<ProviderPropertyCfg> Properties { get; set; }
    }

    [System.SerializableAttribute()]
    public class CfgBase
    {
        public CfgBase() { }
        /// <summary>
        /// Holds only enabled status, the cache and thread-safe flags, priority and properties;
        /// supported and unsupported extension lists are not part of this form.
        /// </summary>
        public CfgBase(EnabledStatus enabled, bool cacheEnabled, bool threadSafe, int priority, List<ProviderPropertyCfg> props)
        {
            Enabled = enabled;
            CacheEnabled = cacheEnabled;
            Priority = priority;
            ThreadSafe = threadSafe;
            Properties = props;
        }
        public EnabledStatus Enabled { get; set; }
        public bool CacheEnabled { get; set; }
        public int Priority { get; set; }
        public bool ThreadSafe { get; set; }
        public List<ProviderPropertyCfg> Properties { get; set; }
    }

    [System.SerializableAttribute()]
    public class ReferencesCfg : CfgBase {
        public ReferencesCfg() { }
        /// <summary>
        /// Takes priority before threadSafe and passes them to the base constructor in its
        /// threadSafe-then-priority order; a null filtered list is stored as null.
        /// </summary>
        public ReferencesCfg(EnabledStatus enabled, bool cacheEnabled, int priority, bool threadSafe, List<string> filteredExt, List<ProviderPropertyCfg> props) : base(enabled, cacheEnabled, threadSafe, priority, props)
        {
            FilteredExtensions = filteredExt;
        }
        public List<string> FilteredExtensions { get; set; }
    }
    
    [System.SerializableAttribute()]
    public class FilePropertiesCfg : CfgBase {
        public FilePropertiesCfg() { }
        /// <summary>
        /// Here custom configuration is reduced to a single bool, where the runtime form holds a
        /// block property object.
        /// </summary>
        public FilePropertiesCfg(EnabledStatus enabled,  bool cacheEnabled, bool threadSafe, int priority, bool supportCustomConfiguration, List<ProviderPropertyCfg> props) : base(enabled, cacheEnabled, threadSafe, priority, props)
        {
            SupportCustomConfiguration = supportCustomConfiguration;
        }
        public bool SupportCustomConfiguration { get; set; }
    }
    
    [System.SerializableAttribute()]
    public class ProviderPropertyCfg
    {
        public ProviderPropertyCfg() { }
        /// <summary>
        /// Keeps only name, id and value; data type, description, default, visibility and result
        /// settings are not part of this form.
        /// </summary>
        public ProviderPropertyCfg(string name, Guid id, string value)
        {
            Name = name;
            Id = id;
            Value = value;
        }

        public string Name { get; set; }
        public Guid Id { get; set; }
        public string Value { get; set; }
    }
}
