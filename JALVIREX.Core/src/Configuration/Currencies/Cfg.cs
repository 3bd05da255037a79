/*
 * Configuration values used at runtime, each pairing a current value with a default, a read-only
 * flag and a set of allowed values or a range. The constructors check that both value and default
 * are allowed and throw ArgumentException otherwise. The Value setters refuse read-only or
 * out-of-set values the same way. CfgBase holds the wrappers shared by the references and file
 * properties sections, ReferencesCfg and FilePropertiesCfg add their own extras, and ProviderCfg
 * collects everything for one provider together with its descriptive metadata.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace JALVIREX.Core.Configuration.Currencies {
    public class BlockPropertyCfg {
        public BlockPropertyCfg(BoolCfg supportsBlockProperty, StringsCfg blockFilterNames) {
            SupportsBlockProperty = supportsBlockProperty;
            BlockFilterNames = blockFilterNames;
        }

        /// <summary>
        /// Builds the runtime form from the host-view type. The supports flag becomes read-only,
        /// with options true and false and a default of false. A null filter list becomes an empty
        /// list, and any other list is copied into a new one, so later changes to the host's list
        /// do not show up here.
        /// </summary>
        public BlockPropertyCfg(JALVIREX.AddInFramework.FileOperationProviders.HostViews.FileProperties.BlockPropertyCfg blockPropertyCfg) {
            // Example: a host value of true gives Value true, ReadOnly true and Default false, and
            // any later assignment to Value throws. Because the options cover both bools, this
            // constructor call can never fail its options checks.
            SupportsBlockProperty = new BoolCfg(new List<bool>() { true, false }, blockPropertyCfg.SupportsBlockProperty, true, false);
            BlockFilterNames = new StringsCfg(
                blockPropertyCfg.BlockFilterNames != null ? new List<string>(blockPropertyCfg.BlockFilterNames) : new List<string>(),
                false,
                new List<string>());
        }

        public BoolCfg SupportsBlockProperty { get; private set; }
        public StringsCfg BlockFilterNames { get; private set; }
    }

    /// <summary>
    /// Stores the settings common to a provider's service sections without checking them, so any
    /// argument may be null.
    /// </summary>
    public class CfgBase {
        public CfgBase(EnabledStatusCfg enabled, BoolCfg cacheEnabled, BoolCfg threadSafe, StringsCfg supported, StringsCfg unsupported, IntegerCfg priority, IEnumerable<ProviderPropertyCfg> props) {
            Enabled = enabled;
            CacheEnabled = cacheEnabled;
            ThreadSafe = threadSafe;
            SupportedExtensions = supported;
            UnsupportedExtensions = unsupported;
            Priority = priority;
            Properties = props;
        }

        public EnabledStatusCfg Enabled { get; private set; }
        public BoolCfg CacheEnabled { get; private set; }
        public BoolCfg ThreadSafe { get; private set; }
        public StringsCfg SupportedExtensions { get; private set; }
        public StringsCfg UnsupportedExtensions { get; private set; }
        public IntegerCfg Priority { get; private set; }
        public IEnumerable<ProviderPropertyCfg> Properties { get; private set; }
    }

    /// <summary>
    /// Here the custom configuration comes before priority in the parameter list, but priority is
    /// still passed to CfgBase in its own position.
    /// </summary>
    public class FilePropertiesCfg : CfgBase {
        public FilePropertiesCfg(EnabledStatusCfg enabled, BoolCfg cacheEnabled, BoolCfg threadSafe, StringsCfg supported, StringsCfg unsupported, FilePropertiesCustomCfg filePropCustomCfg, IntegerCfg priority, IEnumerable<ProviderPropertyCfg> props)
            : base(
                enabled,
                cacheEnabled,
                threadSafe,
                supported,
                unsupported,
                priority,
                props
            ) {
                CustomCfg = filePropCustomCfg;
            }

        public FilePropertiesCustomCfg CustomCfg { get; private set; }
    }

    public class FilePropertiesCustomCfg {
        public FilePropertiesCustomCfg(BlockPropertyCfg blockPropertyCfg) {
            BlockPropertyCfg = blockPropertyCfg;
        }

        public BlockPropertyCfg BlockPropertyCfg { get; private set; }
    }

    /// <summary>
    /// Unlike the other wrappers, there is no validation. The constructor assigns the lists as
    /// given, and the Value setter assigns directly without looking at ReadOnly.
    /// </summary>
    public class StringsCfg {
        public StringsCfg(List<string> value, bool readOnly, List<string> @default) {
            ReadOnly = readOnly;
            Value = value;
            Default = @default;
        }

        public bool ReadOnly { get; private set; }
        public List<string>  Default { get; private set; }

        public List<string> Value { get; set; }
    }
    
    /// <summary>
    /// A bool setting limited to the given options. The checks run in order: first that the options
    /// are non-empty, then that the value is one of them, then that the default is. Example:
    /// options {true}, value false throws ValueMustBeOneOfTheOptions before the default is checked.
    /// </summary>
    public class BoolCfg {
        private bool m_value;

        public BoolCfg(IEnumerable<bool> options, bool value, bool readOnly, bool @default){
            // A null options argument is caught here, before any LINQ call would enumerate it.
            if(options == null || options.Count() <1){
                throw new ArgumentException(Resource.CfgTypeEx_OptionsCannotBeEmpty);
            }

            if(!options.Any(o => o.Equals(value))){
                throw new ArgumentException(Resource.CfgTypeEx_ValueMustBeOneOfTheOptions);
            }

            if (!options.Any(o => o.Equals(@default))) {
                throw new ArgumentException(Resource.CfgTypeEx_DefaultMustBeOneOfTheOptions);
            }

            // ToList copies the options, so later changes to the caller's collection do not alter
            // what the setter accepts.
            Options = options.ToList();
            ReadOnly = readOnly;
            Default = @default;
            m_value = value;
        }

        public List<bool> Options { get; private set; }

        public bool ReadOnly { get; private set; }
        public bool Default { get; private set; }

        public bool Value {
            get { return m_value; }
            set {
                // A read-only setting rejects every assignment, even one equal to the current
                // value. Example: with ReadOnly true, setting Value to its own value still throws
                // ValueCannotBeSet.
                if(!ReadOnly && Options.Any(v=> v.Equals(value))){
                    m_value = value;
                }else{
                    throw new ArgumentException(Resource.CfgTypeEx_ValueCannotBeSet);
                }
            }
        }
    }
    
    /// <summary>
    /// The same options, value and default pattern as BoolCfg, applied to EnabledStatus.
    /// </summary>
    public class EnabledStatusCfg {
        private EnabledStatus m_value;

        public EnabledStatusCfg(IEnumerable<EnabledStatus> options, EnabledStatus value, bool readOnly, EnabledStatus @default){
            if(options == null || options.Count() <1){
                throw new ArgumentException(Resource.CfgTypeEx_OptionsCannotBeEmpty);
            }

            if(!options.Any(o => o.Equals(value))){
                throw new ArgumentException(Resource.CfgTypeEx_ValueMustBeOneOfTheOptions);
            }

            if (!options.Any(o => o.Equals(@default))) {
                throw new ArgumentException(Resource.CfgTypeEx_DefaultMustBeOneOfTheOptions);
            }

            // The options are stored as given rather than copied, so the setter enumerates the
            // caller's collection again on every assignment.
            Options = options;
            ReadOnly = readOnly;
            Default = @default;
            m_value = value;
        }

        public IEnumerable<EnabledStatus> Options { get; private set; }

        public bool ReadOnly { get; private set; }
        public EnabledStatus Default { get; private set; }

        public EnabledStatus Value {
            get { return m_value; }
            set {
                if(!ReadOnly && Options.Any(v=> v.Equals(value))){
                    m_value = value;
                }else{
                    throw new ArgumentException(Resource.CfgTypeEx_ValueCannotBeSet);
                }
            }
        }
    }
    
    /// <summary>
    /// An integer setting limited to an inclusive range. The constructor checks min against max
    /// first, then value, then default. Example: min 0 and max 10 accept 0 and 10 but reject 11,
    /// while min 5 and max 3 throw MinCannotBiggerThanMax before any other check.
    /// </summary>
    public class IntegerCfg {
        private int m_value;

        public IntegerCfg(int minimum, int maximum, int value, bool readOnly, int @default){
            if(minimum>maximum){
                throw new ArgumentException(Resource.IntegerCfgEx_MinCannotBiggerThanMax);
            }

            if(value<minimum || maximum < value){
                throw new ArgumentException(Resource.IntegerCfgEx_ValueMustBeInRange);
            }

            if (@default < minimum || maximum < @default) {
                throw new ArgumentException(Resource.IntegerCfgEx_DefaultMustBeInRange);
            }

            Minimum = minimum;
            Maximum = maximum;
            ReadOnly = readOnly;
            Default = @default;
            m_value = value;
        }

        public int Minimum { get; private set; }
        public int Maximum { get; private set; }

        public bool ReadOnly { get; private set; }
        public int Default { get; private set; }

        public int Value {
            get { return m_value; }
            set {
                // Being out of range and being read-only both lead to the same ValueCannotBeSet
                // exception, so a caller cannot tell from it which rule failed.
                if(Minimum <= value && value <= Maximum && !ReadOnly){
                    m_value = value;
                }else{
                    throw new ArgumentException(Resource.IntegerCfgEx_ValueCannotBeSet);
                }
            }
        }
    }
    
    /// <summary>
    /// The same pattern for ProcessesType. As in EnabledStatusCfg, the options collection is kept
    /// by reference rather than copied.
    /// </summary>
    public class ProcessesTypeCfg {
        private ProcessesType m_value;

        public ProcessesTypeCfg(IEnumerable<ProcessesType> options, ProcessesType value, bool readOnly, ProcessesType @default){
            if(options == null || options.Count() < 1){
                throw new ArgumentException(Resource.CfgTypeEx_OptionsCannotBeEmpty);
            }

            if(!options.Any(o => o.Equals(value))){
                throw new ArgumentException(Resource.CfgTypeEx_ValueMustBeOneOfTheOptions);
            }

            if (!options.Any(o => o.Equals(@default))) {
                throw new ArgumentException(Resource.CfgTypeEx_DefaultMustBeOneOfTheOptions);
            }

            Default = @default;
            Options = options;
            ReadOnly = readOnly;
            m_value = value;
        }

        public IEnumerable<ProcessesType> Options { get; private set; }
        public bool ReadOnly { get; private set; }
        public ProcessesType Default { get; private set; }

        public ProcessesType Value {
            get { return m_value; }
            set {
                if(!ReadOnly && Options.Any(v=> v.Equals(value))){
                    m_value = value;
                }else{
                    throw new ArgumentException(Resource.CfgTypeEx_ValueCannotBeSet);
                }
            }
        }
    }
    
    /// <summary>
    /// Everything known about one provider: its runtime settings, its two service sections, its
    /// custom properties and its about or branding metadata. Neither constructor checks its
    /// arguments, so null sections pass straight through.
    /// </summary>
    public class ProviderCfg {
        internal ProviderCfg(
            Guid id, 
            string name, 
            byte[] icon, 
            EnabledStatusCfg enabled, 
            IntegerCfg instances, 
            ProcessesTypeCfg processes, 
            BoolCfg loadOnDemand, 
            BoolCfg showAboutInfo, 
            IntegerCfg unloadAfterMinutesOfInactivity, 
            ReferencesCfg references, 
            FilePropertiesCfg fileProperties, 
            IEnumerable<ProviderPropertyCfg> props,
            byte[] brandLogo,
            string copyright,
            string version,
            string releaseInfo,
            string licenseInfoSource,
            string credits
        ) {
            UniqueId = id;
            DisplayName = name;
            Icon = icon;
            Enabled = enabled;
            Instances = instances;
            Processes = processes;
            LoadOnDemand = loadOnDemand;
            ShowAboutInfo = showAboutInfo;
            UnloadAfterMinutesOfInactivity = unloadAfterMinutesOfInactivity;
            References = references;
            FileProperties = fileProperties;
            Properties = props;

            Version = version;
            BrandLogo = brandLogo;
            ReleaseInfo = releaseInfo;
            LicenseInfoSource = licenseInfoSource;
            Credits = credits;
            Copyright = copyright;
        }

        /// <summary>
        /// Leaves DisplayName, Icon and every branding string and byte array null, so code reading
        /// them must allow for providers built this way.
        /// </summary>
        public ProviderCfg(
            Guid id,
            EnabledStatusCfg enabled,
            IntegerCfg instances,
            ProcessesTypeCfg processes,
            BoolCfg loadOnDemand,
            BoolCfg showAboutInfo,
            IntegerCfg unloadAfterMinutesOfInactivity,
            ReferencesCfg references,
            FilePropertiesCfg fileProperties,
            IEnumerable<ProviderPropertyCfg> props) {
            UniqueId = id;
            Enabled = enabled;
            Instances = instances;
            Processes = processes;
            LoadOnDemand = loadOnDemand;
            ShowAboutInfo = showAboutInfo;
            UnloadAfterMinutesOfInactivity = unloadAfterMinutesOfInactivity;
            References = references;
            FileProperties = fileProperties;
            Properties = props;
        }

        public Guid UniqueId { get; private set; }
        public string DisplayName { get; private set; }
        public byte[] Icon { get; private set; }
        public EnabledStatusCfg Enabled { get; private set; }
        public IntegerCfg Instances { get; private set; }
        public ProcessesTypeCfg Processes { get; private set; }
        public BoolCfg LoadOnDemand { get; private set; }
        public IntegerCfg UnloadAfterMinutesOfInactivity { get; private set; }
        public BoolCfg ShowAboutInfo { get; private set; }
        public string Version { get; private set; }
        public byte[] BrandLogo { get;  private set; }
        public string ReleaseInfo { get; private set; }
        public string Copyright { get; private set; }
        public string LicenseInfoSource { get; private set; }
        public string Credits { get; private set; }
        public ReferencesCfg References { get; private set; }
        public FilePropertiesCfg FileProperties { get; private set; }
        public IEnumerable<ProviderPropertyCfg> Properties { get; private set; }
    }
    
    /// <summary>
    /// A named provider property with a description, data type, visibility and optional result
    /// property. Its Value is a free string and is not checked against DataType.
    /// </summary>
    public class ProviderPropertyCfg {
        private string m_value;
        public ProviderPropertyCfg(
            string name, 
            Guid id,
            PropertyDataTypeCfg dataType, 
            string description, 
            bool isPublic,
            bool readOnly, 
            string @default, 
            string value, 
            string resultPropName,
            PropertyDataTypeCfg resultPropDataType,
            bool resultsGlobal
        ) {
            Name = name;
            Id = id;
            DataType = dataType;
            Description = description;
            ReadOnly = readOnly;
            Default = @default;
            // Assigned to the field directly, so even a read-only property takes its value here.
            // After this, the ReadOnly setter check blocks all further changes.
            m_value = value;
            ResultPropName = resultPropName;
            ResultPropDataType = resultPropDataType;
            IsPublic = isPublic;
            ResultIsGlobal = resultsGlobal; 
        } 

        public string Name { get; private set; }
        public Guid Id { get; private set; }
        public PropertyDataTypeCfg DataType { get; private set; }
        public string Description { get; private set; }
        public bool ReadOnly { get; private set; }
        public string Default { get; private set; }
        public string ResultPropName { get; private set; }
        public bool IsPublic { get; private set; }
        public bool ResultIsGlobal { get; private set; }
        public PropertyDataTypeCfg ResultPropDataType { get; private set; }

        public string Value {
            get { return m_value; }
            set {
                // ReadOnly is the only check here; any string, including null, is accepted when
                // the property is writable.
                if(!ReadOnly) {
                    m_value = value;
                } else {
                    throw new ArgumentException(Resource.ProviderPropertyCfgEx_ValueIsNotAllowedToChange);
                }
            }
        }
    }
    
    /// <summary>
    /// Adds the list of filtered extensions to the common section settings. This constructor takes
    /// priority before threadSafe, and the base call reorders them into CfgBase's order.
    /// </summary>
    public class ReferencesCfg : CfgBase {
        public ReferencesCfg(EnabledStatusCfg enabled, BoolCfg cacheEnabled, StringsCfg supported, StringsCfg unsupported, StringsCfg filtered, IntegerCfg priority, BoolCfg threadSafe, IEnumerable<ProviderPropertyCfg> props)
            : base(
                enabled, 
                cacheEnabled,
                threadSafe,
                supported,
                unsupported, 
                priority, 
                props
            ) {
                FilteredExtensions = filtered;
            }

        public StringsCfg FilteredExtensions { get; private set; }
    }
}
