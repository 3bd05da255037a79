/*
 * Converts provider configuration between two parallel models: the Configuration.Currencies types
 * and the contract types from JALVIREX.Service.Contracts. Leaf converters map one bool, integer,
 * string-list or enum setting in either direction, with reverse overloads building Currencies
 * objects through positional constructors. Composite converters such as ToProviderConfig,
 * ToReferencesConfig and ToProviderCfg call the leaf converters member by member, so a change to a
 * leaf type flows through every composite. Enum values cross between the models by explicit cast,
 * so matching members on both sides must keep matching values. CurrencyExtensions supplies the
 * array, Guid, tick and exception-text helpers used here.
 */
using System.Collections.Generic;
using System.Linq;
using JALVIREX.Service.Contracts;
using IntegerConfig = JALVIREX.Service.Contracts.IntegerConfig;

namespace JALVIREX.Core.Extensions
{
    using EnabledStatus = JALVIREX.Service.Contracts.EnabledStatus;
    using ProcessesType = JALVIREX.Service.Contracts.ProcessesType;

    /// <summary>
    /// Holds only static methods, so it needs no instance or shared state. Overloads with the same
    /// name go in opposite directions and are told apart by parameter type alone.
    /// </summary>
    public class CurrencyConverter
    {
        /// <summary>
        /// cfg must not be null, but its Options may be; a null Options becomes an empty array, so
        /// callers can always enumerate the result.
        /// </summary>
        public static EnabledStatusCfg ToEnabledStatusCfg(Configuration.Currencies.EnabledStatusCfg cfg)
        {
            return new EnabledStatusCfg
            {
                Options = cfg.Options != null ? cfg.Options.Cast<EnabledStatus>().ToArray() : new List<EnabledStatus>().ToArray(),
                ReadOnly = cfg.ReadOnly,
                Default = (EnabledStatus)cfg.Default,
                Value = (EnabledStatus)cfg.Value
            };
        }

        /// <summary>
        /// Options goes through CurrencyExtensions.ToArray, so a null list becomes an empty array
        /// rather than null.
        /// </summary>
        public static BoolCfg ToBoolCfg(Configuration.Currencies.BoolCfg cfg)
        {
            return new BoolCfg
            {
                Options = CurrencyExtensions.ToArray<bool>(cfg.Options),
                ReadOnly = cfg.ReadOnly,
                Default = cfg.Default,
                Value = cfg.Value
            };
        }

        /// <summary>
        /// Minimum, Maximum, Default and Value are copied as they are, with no clamping of Value or
        /// Default into the range.
        /// </summary>
        public static IntegerCfg ToIntegerCfg(Configuration.Currencies.IntegerCfg cfg)
        {
            return new IntegerCfg
            {
                Minimum = cfg.Minimum,
                Maximum = cfg.Maximum,
                ReadOnly = cfg.ReadOnly,
                Default = cfg.Default,
                Value = cfg.Value
            };
        }

        /// <summary>
        /// Maps the same fields as ToBoolCfg, but to the BoolConfig type that the composite
        /// converters below assign.
        /// </summary>
        public static BoolConfig ToBoolConfig(Configuration.Currencies.BoolCfg cfg)
        {
            return new BoolConfig
            {
                Options = CurrencyExtensions.ToArray<bool>(cfg.Options),
                ReadOnly = cfg.ReadOnly,
                Default = cfg.Default,
                Value = cfg.Value
            };
        }

        /// <summary>
        /// The constructor takes options, value, readOnly, default in that order, not the order of
        /// the properties, so keep those positions when editing.
        /// </summary>
        public static Configuration.Currencies.BoolCfg ToBoolConfig(BoolConfig cfg)
        {
            return new Configuration.Currencies.BoolCfg(
                cfg.Options != null ? cfg.Options.ToList() : new List<bool>(),
                cfg.Value, cfg.ReadOnly, cfg.Default
                );
        }

        /// <summary>
        /// Unlike most converters here, this tolerates a null cfg: for example null gives Default =
        /// [], Value = [] and ReadOnly = false.
        /// </summary>
        public static StringsConfig ToStringsConfig(Configuration.Currencies.StringsCfg cfg)
        {
            return new StringsConfig
            {
                Default = CurrencyExtensions.ToArray<string>(cfg == null ? new List<string>() : cfg.Default),
                Value = CurrencyExtensions.ToArray<string>(cfg == null ? new List<string>() : cfg.Value),
                ReadOnly = cfg != null && cfg.ReadOnly
            };
        }

        /// <summary>
        /// The constructor order is value, readOnly, default; a null array on either side becomes
        /// an empty list, but cfg itself must not be null.
        /// </summary>
        public static Configuration.Currencies.StringsCfg ToStringsConfig(StringsConfig cfg)
        {
            return new Configuration.Currencies.StringsCfg(
                cfg.Value != null ? cfg.Value.ToList() : new List<string>(),
                cfg.ReadOnly,
                cfg.Default != null ? cfg.Default.ToList() : new List<string>()
                );
        }

        /// <summary>
        /// Has the same null handling as ToStringsConfig, but Default and Value are assigned as the
        /// source lists, without conversion to arrays.
        /// </summary>
        public static StringsCfg ToStringsCfg(Configuration.Currencies.StringsCfg cfg)
        {
            return new StringsCfg
            {
                Default = (cfg == null ? new List<string>() : cfg.Default),
                ReadOnly = cfg != null && cfg.ReadOnly,
                Value = (cfg == null ? new List<string>() : cfg.Value)
            };
        }

        /// <summary>
        /// Follows the pattern of ToEnabledStatusCfg but casts each option to Status, the element
        /// type of EnabledStatusConfig.
        /// </summary>
        public static EnabledStatusConfig ToEnabledStatusConfig(Configuration.Currencies.EnabledStatusCfg cfg)
        {
            return new EnabledStatusConfig
            {
                Options = cfg.Options != null ? cfg.Options.Cast<Status>().ToArray() : new List<Status>().ToArray(),
                ReadOnly = cfg.ReadOnly,
                Default = (Status)cfg.Default,
                Value = (Status)cfg.Value
            };
        }

        public static Configuration.Currencies.EnabledStatusCfg ToEnabledStatusConfig(EnabledStatusConfig cfg)
        {
            // Cast is deferred, so each option is converted only when the sequence is enumerated,
            // for example by the constructor or a later reader; a null Options becomes an empty
            // list.
            var statues = cfg.Options == null ? new List<Configuration.Currencies.EnabledStatus>() : cfg.Options.ToList().Cast<Configuration.Currencies.EnabledStatus>();
            // The constructor order is options, value, readOnly, default, which differs from the
            // order of the contract's properties.
            return new Configuration.Currencies.EnabledStatusCfg(
                        statues,
                        (Configuration.Currencies.EnabledStatus)cfg.Value, cfg.ReadOnly, (Configuration.Currencies.EnabledStatus)cfg.Default
             );
        }

        public static IntegerConfig ToIntegerConfig(Configuration.Currencies.IntegerCfg cfg)
        {
            return new IntegerConfig
            {
                Maximum = cfg.Maximum,
                Minimum = cfg.Minimum,
                ReadOnly = cfg.ReadOnly,
                Default = cfg.Default,
                Value = cfg.Value
            };
        }

        /// <summary>
        /// The constructor takes minimum, maximum, value, readOnly, default in that order.
        /// </summary>
        public static Configuration.Currencies.IntegerCfg ToIntegerConfig(IntegerConfig cfg)
        {
            return new Configuration.Currencies.IntegerCfg(
                cfg.Minimum, cfg.Maximum, cfg.Value,
                cfg.ReadOnly, cfg.Default
             );
        }

        /// <summary>
        /// Uses the same null-to-empty handling of Options and the same cast of Default and Value
        /// as the enabled-status converters.
        /// </summary>
        public static ProcessesTypeConfig ToProcessesTypeConfig(Configuration.Currencies.ProcessesTypeCfg cfg)
        {
            return new ProcessesTypeConfig
            {
                Options = cfg.Options != null ? cfg.Options.Cast<ProcessesType>().ToArray() : new List<ProcessesType>().ToArray(),
                ReadOnly = cfg.ReadOnly,
                Default = (ProcessesType)cfg.Default,
                Value = (ProcessesType)cfg.Value
            };
        }

        public static Configuration.Currencies.ProcessesTypeCfg ToProcessesTypeConfig(ProcessesTypeConfig cfg)
        {
            // Same deferred, element-wise cast as the enabled-status reverse converter; a null
            // Options becomes an empty list.
            var types = cfg.Options == null ? new List<Configuration.Currencies.ProcessesType>() : cfg.Options.ToList().Cast<Configuration.Currencies.ProcessesType>();
            return new Configuration.Currencies.ProcessesTypeCfg(
                        types,
                        (Configuration.Currencies.ProcessesType)cfg.Value, cfg.ReadOnly, (Configuration.Currencies.ProcessesType)cfg.Default
             );
        }

        /// <summary>
        /// Id is turned into a byte array by CurrencyExtensions.ToArray, and ToProviderPropertyCfg
        /// turns it back with ToGuid. Both data types are converted by cast. cfg must not be null.
        /// </summary>
        public static ProviderPropertyConfig ToProviderPropertyConfig(Configuration.Currencies.ProviderPropertyCfg cfg)
        {
            return new ProviderPropertyConfig
            {
                Name = cfg.Name,
                Id = CurrencyExtensions.ToArray(cfg.Id),
                DataType = (PropertyDataTypeConfig)cfg.DataType,
                Description = cfg.Description,
                ReadOnly = cfg.ReadOnly,
                IsPublic = cfg.IsPublic,
                ResultIsGlobal = cfg.ResultIsGlobal,
                Default = cfg.Default,
                Value = cfg.Value,
                ResultPropName = cfg.ResultPropName,
                ResultPropDataType = (PropertyDataTypeConfig)cfg.ResultPropDataType
            };
        }

        /// <summary>
        /// Returns null for a null cfg, so an absent references section stays absent. Enabled,
        /// CacheEnabled, Priority and ThreadSafe are handed to converters that dereference them, so
        /// they must be set. The extension lists may be null and then become empty.
        /// </summary>
        public static FileReferencesConfig ToReferencesConfig(Configuration.Currencies.ReferencesCfg cfg)
        {
            if (cfg == null) return null;
            return new FileReferencesConfig
            {
                Enabled = ToEnabledStatusConfig(cfg.Enabled),
                CacheEnabled = ToBoolConfig(cfg.CacheEnabled),
                SupportedExtensions = ToStringsConfig(cfg.SupportedExtensions),
                UnsupportedExtensions = ToStringsConfig(cfg.UnsupportedExtensions),
                FilteredExtensions = ToStringsConfig(cfg.FilteredExtensions),
                Priority = ToIntegerConfig(cfg.Priority),
                ThreadSafe = ToBoolConfig(cfg.ThreadSafe),
                Properties = cfg.Properties != null
                         ? cfg.Properties.Select(ToProviderPropertyConfig).ToArray()
                         : new List<ProviderPropertyConfig>().ToArray()
            };
        }

        /// <summary>
        /// Null in gives null out, which lets a missing block section pass through the
        /// file-properties converters unchanged. The source member is SupportsBlockProperty and the
        /// target is SupportBlockProperty.
        /// </summary>
        public static BlockPropertyConfig ToBlockPropertyConfig(Configuration.Currencies.BlockPropertyCfg cfg)
        {
            if (cfg == null) return null;

            return new BlockPropertyConfig
            {
                SupportBlockProperty = ToBoolConfig(cfg.SupportsBlockProperty),
                BlockFilterNames = ToStringsConfig(cfg.BlockFilterNames)
            };
        }

        /// <summary>
        /// This is the reverse of the overload above, with the same null-in, null-out rule; its
        /// constructor takes the bool setting first and the filter names second.
        /// </summary>
        public static Configuration.Currencies.BlockPropertyCfg ToBlockPropertyConfig(BlockPropertyConfig cfg)
        {
            if (cfg == null) return null;

            return new Configuration.Currencies.BlockPropertyCfg(
                ToBoolConfig(cfg.SupportBlockProperty),
                ToStringsConfig(cfg.BlockFilterNames)
                );
        }

        /// <summary>
        /// Null in gives null out; the only content is the nested block-property section, which may
        /// itself be null.
        /// </summary>
        public static FilePropertiesCustomConfig ToFilePropertiesCustomConfig(Configuration.Currencies.FilePropertiesCustomCfg cfg)
        {
            if (cfg == null) return null;

            return new FilePropertiesCustomConfig
            {
                BlockPropConfig = ToBlockPropertyConfig(cfg.BlockPropertyCfg)
            };
        }

        /// <summary>
        /// This is the reverse of the overload above; a null nested BlockPropConfig reaches the
        /// constructor as null.
        /// </summary>
        public static Configuration.Currencies.FilePropertiesCustomCfg ToFilePropertiesCustomConfig(FilePropertiesCustomConfig cfg)
        {
            if (cfg == null) return null;

            return new Configuration.Currencies.FilePropertiesCustomCfg(
                ToBlockPropertyConfig(cfg.BlockPropConfig)
                );
        }

        /// <summary>
        /// Mirrors ToReferencesConfig but has no FilteredExtensions and adds CustomConfig, which
        /// may come out null when CustomCfg is null. A null cfg returns null.
        /// </summary>
        public static FilePropertiesConfig ToFilePropertiesConfig(Configuration.Currencies.FilePropertiesCfg cfg)
        {
            if (cfg == null) return null;
            return new FilePropertiesConfig
            {
                Enabled = ToEnabledStatusConfig(cfg.Enabled),
                CacheEnabled = ToBoolConfig(cfg.CacheEnabled),
                ThreadSafe = ToBoolConfig(cfg.ThreadSafe),
                SupportedExtensions = ToStringsConfig(cfg.SupportedExtensions),
                UnsupportedExtensions = ToStringsConfig(cfg.UnsupportedExtensions),
                CustomConfig = ToFilePropertiesCustomConfig(cfg.CustomCfg),
                Priority = ToIntegerConfig(cfg.Priority),
                Properties = cfg.Properties != null
                         ? cfg.Properties.Select(ToProviderPropertyConfig).ToArray()
                         : new List<ProviderPropertyConfig>().ToArray()
            };
        }
        /// <summary>
        /// cfg must not be null. References and FileProperties may be null and then map to null,
        /// while Properties becomes an empty array when null. The descriptive strings are copied
        /// without change.
        /// </summary>
        public static ProviderConfig ToProviderConfig(Configuration.Currencies.ProviderCfg cfg)
        {
            return new ProviderConfig
            {
                UniqueId = CurrencyExtensions.ToArray(cfg.UniqueId),
                DisplayName = cfg.DisplayName,
                Icon = cfg.Icon,
                Version = cfg.Version,
                BrandLogo = cfg.BrandLogo,
                ReleaseInfo = cfg.ReleaseInfo,
                Copyright = cfg.Copyright,
                LicenseInfoSource = cfg.LicenseInfoSource,
                Credits = cfg.Credits,
                Enabled = ToEnabledStatusConfig(cfg.Enabled),
                Instances = ToIntegerConfig(cfg.Instances),
                Processes = ToProcessesTypeConfig(cfg.Processes),
                LoadOnDemand = ToBoolConfig(cfg.LoadOnDemand),
                ShowAboutInfo = ToBoolConfig(cfg.ShowAboutInfo),
                UnloadAfterMinutesOfInactivity = ToIntegerConfig(cfg.UnloadAfterMinutesOfInactivity),
                FileReferences = ToReferencesConfig(cfg.References),
                FileProperties = ToFilePropertiesConfig(cfg.FileProperties),
                Properties = cfg.Properties != null
                         ? cfg.Properties.Select(item => ToProviderPropertyConfig(item)).ToArray()
                         : new List<ProviderPropertyConfig>().ToArray()
            };
        }


        /// <summary>
        /// The constructor order puts isPublic before readOnly and resultIsGlobal last, unlike the
        /// property order of the forward converter. A null Id becomes Guid.Empty through ToGuid.
        /// </summary>
        public static Configuration.Currencies.ProviderPropertyCfg ToProviderPropertyCfg(ProviderPropertyConfig cfg)
        {
            return new Configuration.Currencies.ProviderPropertyCfg(
                 cfg.Name,
                 CurrencyExtensions.ToGuid(cfg.Id),
                 (Configuration.Currencies.PropertyDataTypeCfg)cfg.DataType,
                 cfg.Description,
                 cfg.IsPublic,
                 cfg.ReadOnly,
                 cfg.Default,
                 cfg.Value,
                 cfg.ResultPropName,
                 (Configuration.Currencies.PropertyDataTypeCfg)cfg.ResultPropDataType,
                 cfg.ResultIsGlobal
             );
        }

        /// <summary>
        /// Returns null, not an empty sequence, for both null and empty input, so the reverse
        /// composites pass null when there are no properties. Any() enumerates the source once, and
        /// the deferred Select enumerates it again later.
        /// </summary>
        public static IEnumerable<Configuration.Currencies.ProviderPropertyCfg> ToProviderPropertyCfg(IEnumerable<ProviderPropertyConfig> cfg)
        {
            if (cfg == null || !cfg.Any())
            {
                return null;
            }
            return cfg.Select(ToProviderPropertyCfg);
        }

        /// <summary>
        /// Builds the leaf settings first, then the optional references and file-properties
        /// sections inline. The final constructor uses named arguments, so their order there does
        /// not matter. config must not be null.
        /// </summary>
        public static Configuration.Currencies.ProviderCfg ToProviderCfg(ProviderConfig config)
        {
            var enabled = ToEnabledStatusConfig(config.Enabled);
            var instances = ToIntegerConfig(config.Instances);
            var processes = ToProcessesTypeConfig(config.Processes);
            var loadOnDemand = ToBoolConfig(config.LoadOnDemand);
            var showAboutInfo = ToBoolConfig(config.ShowAboutInfo);
            var unloadAfterMinutesOfInactivity = ToIntegerConfig(config.UnloadAfterMinutesOfInactivity);

            // Stays null when FileReferences is absent, which mirrors the null that
            // ToReferencesConfig produces.
            Configuration.Currencies.ReferencesCfg references = null;
            if (config.FileReferences != null)
            {
                var refEnabled = ToEnabledStatusConfig(config.FileReferences.Enabled);
                var refCacheEnabled = ToBoolConfig(config.FileReferences.CacheEnabled);
                var refPriority = ToIntegerConfig(config.FileReferences.Priority);
                var refThreadSafe = ToBoolConfig(config.FileReferences.ThreadSafe);
                var refSupportedExtensions = ToStringsConfig(config.FileReferences.SupportedExtensions);
                var refUnsupportedExtensions = ToStringsConfig(config.FileReferences.UnsupportedExtensions);
                var refFilteredExtensions = ToStringsConfig(config.FileReferences.FilteredExtensions);

                // The positional order is enabled, cacheEnabled, supported, unsupported, filtered,
                // priority, threadSafe, properties. Properties is null when the contract has none,
                // as ToProviderPropertyCfg returns.
                references = new Configuration.Currencies.ReferencesCfg(
                    refEnabled, refCacheEnabled,
                    refSupportedExtensions, refUnsupportedExtensions,
                    refFilteredExtensions,
                    refPriority, refThreadSafe,
                    ToProviderPropertyCfg(config.FileReferences.Properties)
                );


            }

            // Stays null when FileProperties is absent, which mirrors ToFilePropertiesConfig.
            Configuration.Currencies.FilePropertiesCfg fileProperties = null;
            if (config.FileProperties != null)
            {
                var propEnabled = ToEnabledStatusConfig(config.FileProperties.Enabled);
                var propCacheEnabled = ToBoolConfig(config.FileProperties.CacheEnabled);
                var propeThreadSafe = ToBoolConfig(config.FileProperties.ThreadSafe);
                var propPriority = ToIntegerConfig(config.FileProperties.Priority);
                var propSupportedExtensions = ToStringsConfig(config.FileProperties.SupportedExtensions);
                var propUnsupportedExtensions = ToStringsConfig(config.FileProperties.UnsupportedExtensions);
                var customCfg = ToFilePropertiesCustomConfig(config.FileProperties.CustomConfig);

                // The positional order is enabled, cacheEnabled, threadSafe, supported,
                // unsupported, custom, priority, properties, which differs from the references
                // constructor above.
                fileProperties = new Configuration.Currencies.FilePropertiesCfg(
                    propEnabled, propCacheEnabled, propeThreadSafe,
                    propSupportedExtensions, propUnsupportedExtensions,
                    customCfg, propPriority,
                    ToProviderPropertyCfg(config.FileProperties.Properties)
                );
            }

            // Only these ten values reach ProviderCfg, so DisplayName, Icon, Version and the other
            // descriptive strings set by ToProviderConfig are not carried back by this direction.
            return new Configuration.Currencies.ProviderCfg(
                    id: CurrencyExtensions.ToGuid(config.UniqueId),
                    enabled: enabled,
                    instances: instances,
                    processes: processes,
                    loadOnDemand: loadOnDemand,
                    showAboutInfo: showAboutInfo,
                    unloadAfterMinutesOfInactivity: unloadAfterMinutesOfInactivity,
                    references: references,
                    fileProperties: fileProperties,
                    props: ToProviderPropertyCfg(config.Properties)
            );
        }





    }

    /// <summary>
    /// These static helpers treat null input as empty or default and return a usable value instead
    /// of throwing.
    /// </summary>
    public class CurrencyExtensions
    {
        /// <summary>
        /// Null gives a new empty array; otherwise the sequence is copied into a new array.
        /// </summary>
        public static T[] ToArray<T>(IEnumerable<T> item)
        {
            return item != null ? item.ToArray() : new List<T>().ToArray();
        }

        /// <summary>
        /// Applies creator to each element in order, so for example [1, 2] with x =&gt; x * 10
        /// gives [10, 20]; null input gives an empty array and never calls creator.
        /// </summary>
        public static T2[] ToArray<T1, T2>(IEnumerable<T1> item, System.Func<T1, T2> creator)
        {
            return item != null ? item.Select(x => creator.Invoke(x)).ToArray() : new List<T2>().ToArray();
        }

        /// <summary>
        /// A null id yields the bytes of Guid.Empty, so ToGuid later reads it back as Guid.Empty,
        /// not as null.
        /// </summary>
        public static byte[] ToArray(System.Guid? id)
        {
            return id != null ? id.Value.ToByteArray() : System.Guid.Empty.ToByteArray();
        }

        /// <summary>
        /// new Guid(byte[]) throws unless the array holds exactly 16 bytes; a null array gives
        /// Guid.Empty instead.
        /// </summary>
        public static System.Guid ToGuid(byte[] bytes)
        {
            return bytes != null ? new System.Guid(bytes) : System.Guid.Empty;
        }

        /// <summary>
        /// Unlike ToGuid, this keeps null as null, so an absent id stays distinguishable from
        /// Guid.Empty.
        /// </summary>
        public static System.Guid? ToNullableGuid(byte[] bytes)
        {
            return bytes != null ? (System.Guid?)new System.Guid(bytes) : null;
        }

        /// <summary>
        /// Null gives 0; otherwise the result is the raw tick count, for example one second gives
        /// 10,000,000.
        /// </summary>
        public static long ToTicks(System.TimeSpan? ts)
        {
            return ts == null
                   ? 0
                   : ts.Value.Ticks;
        }

        public static string ToString(System.Exception exception, bool includeCallStack = true)
        {
            return ProcessedExceptionMessage(exception, includeCallStack);
        }

        /// <summary>
        /// A null exception gives an empty string. With includeCallStack set, the text is the outer
        /// message plus, for a ProviderException only, the full text of its inner exception.
        /// Without it, the text is every message down the inner chain.
        /// </summary>
        private static string ProcessedExceptionMessage(System.Exception ex, bool includeCallStack = true)
        {
            string exMsg = string.Empty;

            if (ex != null)
            {
                exMsg = ex.Message;

                if (includeCallStack)
                {
                    // The inner exception's ToString includes its type, message and stack trace,
                    // which is where the call stack in this mode comes from; other exception types
                    // contribute only their own message.
                    if (ex is ProviderException && ex.InnerException != null)
                    {
                        exMsg += System.Environment.NewLine + ex.InnerException.ToString();
                    }
                }
                else
                {
                    // Walks the whole inner chain, one message per line, so for A wrapping B
                    // wrapping C the text is "A", "B", "C" on three lines. Reassigning ex affects
                    // only this local.
                    while (ex.InnerException != null)
                    {
                        exMsg += System.Environment.NewLine + ex.InnerException.Message;

                        ex = ex.InnerException;
                    }
                }
            }

            return exMsg;
        }
    }
}
