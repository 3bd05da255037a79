/*
 * Moves a file operation provider's settings between three shapes: the loaded host-view
 * configuration, the Serializer objects that hold the user's saved copy, and the Currencies
 * objects handed on for configuring a provider. ConvertToSerializableCfg builds a saved copy from
 * loaded values. The ConsolidateData overloads reconcile the two in both directions: a saved value
 * that is writable and within the allowed options or range goes into the loaded configuration, and
 * otherwise the loaded value overwrites the saved one. Saved property lists are then pruned to the
 * ids still loaded. ConsolidateAndConvertToCurrencies pairs loaded metadata with saved values,
 * while Convert uses loaded values alone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JALVIREX.AddInFramework.FileOperationProviders.HostViews;
using JALVIREX.AddInFramework.FileOperationProviders.HostViews.FileProperties;

namespace JALVIREX.Core.Utils
{
    using JALVIREX.Core.Configuration.Serializer;
    using JALVIREX.Core.Configuration.Currencies;
    using JALVIREX.Core.Internal;
    using BoolCfg = JALVIREX.Core.Configuration.Currencies.BoolCfg;
    using EnabledStatusCfg = JALVIREX.Core.Configuration.Currencies.EnabledStatusCfg;
    using IntegerCfg = JALVIREX.Core.Configuration.Currencies.IntegerCfg;
    using ProcessesTypeCfg = JALVIREX.Core.Configuration.Currencies.ProcessesTypeCfg;
    using StringsCfg = JALVIREX.Core.Configuration.Currencies.StringsCfg;
    using EnabledStatus = JALVIREX.Core.EnabledStatus;
    using ProcessesType = JALVIREX.Core.ProcessesType;

    /// <summary>
    /// Every method is an extension that mutates its arguments in place and returns the same
    /// instance it was given, apart from the converters, which build new objects.
    /// </summary>
    static class ConfigurationExtensions
    {
        #region Convert loaded config to serializable configuration

        /// <summary>
        /// Snapshots the loaded configuration into a new Serializer.ProviderCfg; each property
        /// value is copied whether or not it is read-only, so the saved file always lists every
        /// property.
        /// </summary>
        public static Configuration.Serializer.ProviderCfg
            ConvertToSerializableCfg(this FileOperationProviderConfiguration config)
        {

            //Convert list of FileOperationProvider's properties to serializable ProviderPropertyCfg's
            List<Configuration.Serializer.ProviderPropertyCfg> properties = new List<Configuration.Serializer.ProviderPropertyCfg>();
            // Stays null when the provider has no reference service, so the saved copy carries a
            // null References section.
            Configuration.Serializer.ReferencesCfg referencesCfg = null;
            // Stays null when the provider has no file property service.
            Configuration.Serializer.FilePropertiesCfg filePropertiesCfg = null;

            // A null Properties collection yields an empty saved list rather than null.
            if (config.Properties != null)
            {
                foreach (ProviderProperty prop in config.Properties)
                {
                    //Since we don't support default value overriding any choices of overriding has been eliminated
                    //For consistence reason always save albeit the FileOperationProvider's property could be readonly.
                    properties.Add(new Configuration.Serializer.ProviderPropertyCfg(prop.Name, prop.Id, prop.Value));
                }
            }


            // The reference service section is built only when the loaded provider declares that
            // service.
            if (config.FileReferenceServiceCfg != null)
            {
                List<Configuration.Serializer.ProviderPropertyCfg> referenceProperties = new List<Configuration.Serializer.ProviderPropertyCfg>();

                // Each service property is saved with its name, id and current value, mirroring
                // the provider-level loop above.
                foreach (ProviderProperty prop in config.FileReferenceServiceCfg.Properties)
                {
                    //Since we don't support default value overriding any choices of overriding has been eliminated
                    //For consistence reason always save albeit the FileOperationProvider's property could be readonly.
                    referenceProperties.Add(new Configuration.Serializer.ProviderPropertyCfg(prop.Name, prop.Id, prop.Value));
                }

                // ReferencesCfg takes its arguments in the order enabled, cache, priority, thread
                // safety, filtered extensions and properties. The extensions are copied into a new
                // list by ToList.
                referencesCfg =
                    new Configuration.Serializer.ReferencesCfg((Configuration.Serializer.EnabledStatus)config.FileReferenceServiceCfg.Enabled.Value
                                  , config.FileReferenceServiceCfg.CacheEnabled.Value
                                  , config.FileReferenceServiceCfg.Priority.Value
                                  , config.FileReferenceServiceCfg.ThreadSafe.Value
                                  , config.FileReferenceServiceCfg.FilteredExtensions.Value.ToList()
                                  , referenceProperties);

            }

            if (config.FilePropertyServiceCfg != null)
            {
                // Same mapping as the loops above, written as a projection that is materialized at
                // once by ToList.
                var propertyProperties = config.FilePropertyServiceCfg.Properties.Select(prop =>
                    //Since we don't support default value overriding any choices of overriding has been eliminated
                    //For consistence reason always save.
                    new Configuration.Serializer.ProviderPropertyCfg(prop.Name, prop.Id, prop.Value)).ToList();

                // FilePropertiesCfg takes thread safety before priority, unlike ReferencesCfg, and
                // also carries the SupportCustomConfiguration flag.
                filePropertiesCfg =
                    new Configuration.Serializer.FilePropertiesCfg(
                        (Configuration.Serializer.EnabledStatus)config.FilePropertyServiceCfg.Enabled.Value
                        , config.FilePropertyServiceCfg.CacheEnabled.Value
                        , config.FilePropertyServiceCfg.ThreadSafe.Value
                        , config.FilePropertyServiceCfg.Priority.Value
                        , config.FilePropertyServiceCfg.SupportCustomConfiguration.Value
                        , propertyProperties);
            }

            // The enum casts convert by underlying numeric value, so the HostViews and Serializer
            // enums must keep matching member values.
            return new Configuration.Serializer.ProviderCfg(config.Id, config.DisplayName, (Configuration.Serializer.EnabledStatus)config.Enabled.Value
                    , config.Instances.Value, (Configuration.Serializer.ProcessesType)config.Processes.Value
                    , config.LoadOnDemand.Value, config.ShowAboutInfo.Value,
                    config.UnloadAfterMinutesofInactivity.Value,
                    referencesCfg, filePropertiesCfg, properties);
        }

        #endregion

        #region Consolidate loaded file operation provider config with saved config

        /// <summary>
        /// Reflect in the loaded configuration the values saved by user in sequence copy
        /// </summary>
        /// <param name="config">loaded file operation provider configuration</param>
        /// <param name="saved">saved configuration of external file operation provider</param>
        public static FileOperationProviderConfiguration
            ConsolidateData(this FileOperationProviderConfiguration config, Configuration.Serializer.ProviderCfg saved)
        {
            //Update simple settings..
            if (!config.Enabled.ReadOnly && config.Enabled.Options.Exists(e => e.Equals((EnabledStatus)saved.Enabled)))
                config.Enabled.Value = (EnabledStatus)saved.Enabled;
            else  //If changes not permitted just update the configuration from File Operators file
                saved.Enabled = (Configuration.Serializer.EnabledStatus)config.Enabled.Value;

            // A saved count is accepted only inside the inclusive range from Minimum to Maximum.
            // For example, with a range of 1 to 4, a saved 6 is rejected and saved.Instances is
            // overwritten with the loaded value, so the saved copy always ends consistent with the
            // loaded one.
            if (!config.Instances.ReadOnly && config.Instances.Minimum <= saved.Instances
                    && saved.Instances <= config.Instances.Maximum)
                config.Instances.Value = saved.Instances;
            else
                saved.Instances = config.Instances.Value;

            // Accepted only if the saved process type is among the allowed options; a read-only
            // setting always pushes the loaded value back into saved.
            if (!config.Processes.ReadOnly && config.Processes.Options.Any(p => p.Equals((ProcessesType)saved.Processes)))
                config.Processes.Value = (ProcessesType)saved.Processes;
            else
                saved.Processes = (Configuration.Serializer.ProcessesType)config.Processes.Value;

            // Option lists act as allow-lists: a saved boolean not present in Options is replaced
            // by the loaded value.
            if (!config.LoadOnDemand.ReadOnly && config.LoadOnDemand.Options.Exists(t => t.Equals(saved.LoadOnDemand)))
                config.LoadOnDemand.Value = saved.LoadOnDemand;
            else
                saved.LoadOnDemand = config.LoadOnDemand.Value;

            // Same allow-list rule as LoadOnDemand.
            if (!config.ShowAboutInfo.ReadOnly && config.ShowAboutInfo.Options.Exists(t => t.Equals(saved.ShowAboutInfo)))
                config.ShowAboutInfo.Value = saved.ShowAboutInfo;
            else
                saved.ShowAboutInfo = config.ShowAboutInfo.Value;

            // Same inclusive range check as Instances, applied to the inactivity timeout.
            if (!config.UnloadAfterMinutesofInactivity.ReadOnly && config.UnloadAfterMinutesofInactivity.Minimum <= saved.UnloadAfterMinutesOfInactivity
                && saved.UnloadAfterMinutesOfInactivity <= config.UnloadAfterMinutesofInactivity.Maximum)
                config.UnloadAfterMinutesofInactivity.Value = saved.UnloadAfterMinutesOfInactivity;

            else
                saved.UnloadAfterMinutesOfInactivity = config.UnloadAfterMinutesofInactivity.Value;

            //Update the configurations for Reference service
            if (config.FileReferenceServiceCfg != null)
            {
                // Reconciles the reference service against saved.References, writing accepted and
                // rejected values back into that saved section.
                config.FileReferenceServiceCfg.ConsolidateData(saved.References);
            }

            // Updates loaded properties from saved ones and appends any loaded property missing
            // from saved.Properties. A null Properties collection stays null.
            config.Properties = config.Properties.ConsolidateData(saved.Properties);

            //Remove properties of this provider that no longer exist.
            saved.Properties = PropertiesFilter(saved.Properties, config.Properties);

            // The returned object is the same instance passed in, now holding the reconciled
            // values.
            return config;
        }




        /// <summary>
        /// Reflect in given service configuration the values saved by user in sequence copy.
        /// </summary>
        /// <param name="config">Associated file operation provider cnfig</param>
        /// <param name="saved">Saved configuration of external file operation provider</param>
        private static FileServiceConfiguration
            ConsolidateData(this FileServiceConfiguration config, Configuration.Serializer.CfgBase saved)
        {
            // With no service configuration there is nothing to reconcile, and saved is left
            // untouched.
            if (config == null)
                return null;


            // Reflect in fileServiceCfg the values saved by user in sequence copy.

            #region Update simple setts..

            if (!config.Enabled.ReadOnly && config.Enabled.Options.Exists(e =>
                    e.Equals((EnabledStatus)saved.Enabled)))
                config.Enabled.Value = (EnabledStatus)saved.Enabled;
            else
                saved.Enabled = (Configuration.Serializer.EnabledStatus)config.Enabled.Value;

            // Priority uses the same inclusive range rule; for example, with a range of 0 to 10, a
            // saved 12 is replaced in saved by the loaded priority.
            if (!config.Priority.ReadOnly && config.Priority.Minimum <= saved.Priority
                    && saved.Priority <= config.Priority.Maximum)
                config.Priority.Value = saved.Priority;
            else
                saved.Priority = config.Priority.Value;

            // Thread safety is accepted only when writable and listed in Options.
            if (!config.ThreadSafe.ReadOnly && config.ThreadSafe.Options.Exists(t => t.Equals(saved.ThreadSafe)))
                config.ThreadSafe.Value = saved.ThreadSafe;
            else
                saved.ThreadSafe = config.ThreadSafe.Value;

            // Cache setting follows the same writable and allowed-option rule.
            if (!config.CacheEnabled.ReadOnly && config.CacheEnabled.Options.Exists(t => t.Equals(saved.CacheEnabled)))
                config.CacheEnabled.Value = saved.CacheEnabled;
            else
                saved.CacheEnabled = config.CacheEnabled.Value;

            #endregion

            // The return value is ignored because the sequence is updated in place, while
            // saved.Properties gains any missing entries.
            config.Properties.ConsolidateData(saved.Properties);

            //Remove properties of this provider that no longer exist.
            saved.Properties = PropertiesFilter(saved.Properties, config.Properties);

            // The same instance is returned so callers can chain on it.
            return config;
        }




        /// <summary>
        /// Reconciles the shared service fields first, then the filtered extension list that only
        /// reference services have.
        /// </summary>
        public static FileReferenceServiceConfiguration
            ConsolidateData(this FileReferenceServiceConfiguration config, Configuration.Serializer.ReferencesCfg saved)
        {
            // The cast makes overload resolution pick the private FileServiceConfiguration
            // overload; without it this call would bind to this method itself and recurse forever.
            ConsolidateData((FileServiceConfiguration)config, saved);

            // A saved list is taken only when non-null and non-empty. An empty saved list is
            // therefore treated as absent and replaced by the loaded extensions rather than
            // clearing them.
            if (!config.FilteredExtensions.ReadOnly && saved.FilteredExtensions != null
                    && saved.FilteredExtensions.Any())
                config.FilteredExtensions.Value = saved.FilteredExtensions;
            else
                saved.FilteredExtensions = config.FilteredExtensions.Value;

            // Returns the instance passed in, now reconciled.
            return config;
        }




        /// <summary>
        /// File property services have no extra reconciled fields, so only the shared service
        /// fields are handled.
        /// </summary>
        public static FilePropertyServiceConfiguration
            ConsolidateData(this FilePropertyServiceConfiguration config, Configuration.Serializer.FilePropertiesCfg saved)
        {
            // The cast selects the base overload and avoids self-recursion.
            ConsolidateData((FileServiceConfiguration)config, saved);
            // Returns the instance passed in, now reconciled.
            return config;
        }




        /// <summary>
        /// Matches loaded and saved properties by Id. For a writable match, the saved value is
        /// offered to SetValue, and when that reports failure the saved entry takes the loaded
        /// value instead. A loaded property with no saved match is appended to savedProps.
        /// savedProps must not be null.
        /// </summary>
        public static IEnumerable<ProviderProperty> 
            ConsolidateData(this IEnumerable<ProviderProperty> props, List<Configuration.Serializer.ProviderPropertyCfg> savedProps)
        {
            // A null sequence returns null, and savedProps is left unchanged.
            if (props == null)
                return null;

            foreach (var prop in props)
            {
                // Try to find matching property by property guid
                if (savedProps.Any(p => p.Id.Equals(prop.Id)))
                {
                    //Update the property with the one from providers.xml only for modifiable properties
                    if (!prop.Property.ReadOnly)
                    {
                        // The Any check above guarantees a match here; if several saved entries
                        // share the id, only the first is used.
                        var savedProp = savedProps.First(p => p.Id.Equals(prop.Id));
                        // When the saved value is refused, the saved entry is corrected so the
                        // next save stores a value the property accepts.
                        if (!prop.SetValue(savedProp.Value))
                            savedProp.Value = prop.Value;
                    }
                }
                //Add the property in case it doesn't exist in providers.xml
                else
                    savedProps.Add(new Configuration.Serializer.ProviderPropertyCfg(prop.Name, prop.Id, prop.Value));
            }

            // Returns the same sequence, whose items were updated in place.
            return props;
        }




        /// <summary>
        /// Filter existing properties
        /// </summary>
        /// <param name="saved">Properties previously saved.</param>
        /// <param name="loaded">Properties being read by File Operators application from configuration files.</param>
        /// <returns>Returns existing properties.</returns>
        private static List<Configuration.Serializer.ProviderPropertyCfg>
            PropertiesFilter(List<Configuration.Serializer.ProviderPropertyCfg> saved, IEnumerable<ProviderProperty> loaded)
        {
            // The result follows the order of loaded, not saved. For example, saved ids B, A, X
            // with loaded ids A, B give A, B, and X is dropped.
            List<Configuration.Serializer.ProviderPropertyCfg> current = new List<Configuration.Serializer.ProviderPropertyCfg>();

            // A null loaded sequence yields an empty list, so every saved property is discarded.
            if (loaded !=null)
            {
                //Take in account that 'saved' can contain some properties that could be obsolete. User could mess with file
                //manually. Therefore we need to filter all properties that don't exist.
                foreach (var prop in loaded)
                {
                    // Single throws InvalidOperationException when saved holds two entries with
                    // the same id.
                    if (saved.Exists(p => p.Id == prop.Id))
                        current.Add(saved.Single(p => p.Id == prop.Id));
                }
            }

            // Only saved entries whose id is still loaded remain.
            return current; // return existing.
        }

        #endregion

        #region Convert ProviderProperty objects consumable by Provider

        /// <summary>
        /// Builds a fully materialized list rather than a lazy sequence, so later changes to props
        /// do not affect the result.
        /// </summary>
        public static IEnumerable<Configuration.Currencies.ProviderPropertyCfg>
            ConvertToCurrencies(this IEnumerable<ProviderProperty> props)
        {
            // The result list is filled in the same order as props.
            List<Configuration.Currencies.ProviderPropertyCfg> res = new List<Configuration.Currencies.ProviderPropertyCfg>();

            // props must not be null, since foreach over a null sequence throws.
            foreach (ProviderProperty prop in props)
                res.Add(prop.ConvertToCurrencies());

            // Returns one converted entry for each input property.
            return res;
        }




        /// <summary>
        /// Copies the property definition's metadata together with its current value; the data type
        /// casts rely on matching enum values.
        /// </summary>
        public static Configuration.Currencies.ProviderPropertyCfg
            ConvertToCurrencies(this ProviderProperty prop)
        {
            // Both DataType and ResultDataType are converted by numeric value.
            return new Configuration.Currencies.ProviderPropertyCfg(prop.Name, prop.Id, (PropertyDataTypeCfg)prop.Property.DataType, prop.Property.Description,
                 prop.Property.IsPublic, prop.Property.ReadOnly, prop.Property.DefaultValue, prop.Value, 
                 prop.Property.ResultPropertyName, (PropertyDataTypeCfg)prop.Property.ResultDataType, prop.Property.ResultIsGlobal);
        }


        #endregion

        #region Convert FileOperationProvider configuration dataset into pure(cfg) currencies implementation.

        /// <summary>
        /// Reflect in the loaded configuration the values saved by user in sequence copy, then produce 
        /// a pure objects(in terms of we don't send IProvider, IReferenceService etc.) consumable by configuring provider.
        /// </summary>
        /// <param name="config">Loaded file operation provider configuration.</param>
        /// <param name="saved">Saved configuration of external file operation provider.</param>
        /// <param name="GetFilePropertyServiceCustomConfigFunc">The function reference to provide custom configuration</param>
        /// <returns>Returns an object consumable by a provider.</returns>
        public static Configuration.Currencies.ProviderCfg
            ConsolidateAndConvertToCurrencies(this FileOperationProviderConfiguration config, Configuration.Serializer.ProviderCfg saved, Func<Guid, IFilePropertyServiceCustomConfiguration> GetFilePropertyServiceCustomConfigFunc)
        {
            //Update simple setts..
            var enabled = new EnabledStatusCfg(config.Enabled.Options.Cast<Configuration.Currencies.EnabledStatus>().ToList(), (Configuration.Currencies.EnabledStatus)saved.Enabled, config.Enabled.ReadOnly, (Configuration.Currencies.EnabledStatus)config.Enabled.Default);
            // Each setting pairs the loaded constraints, read-only flag and default with the saved
            // value as it stands. No range or option check happens here, because those checks are
            // done by ConsolidateData.
            var instances = new IntegerCfg(config.Instances.Minimum, config.Instances.Maximum, saved.Instances, config.Instances.ReadOnly, config.Instances.Default);
            // Process types are cast by numeric value into the Currencies enum.
            var processes = new ProcessesTypeCfg(config.Processes.Options.Cast<Configuration.Currencies.ProcessesType>().ToList(), (Configuration.Currencies.ProcessesType)saved.Processes, config.Processes.ReadOnly, (Configuration.Currencies.ProcessesType)config.Processes.Default);
            // Takes the saved value with the loaded options, read-only flag and default.
            var loadOnDemand = new BoolCfg(config.LoadOnDemand.Options, saved.LoadOnDemand, config.LoadOnDemand.ReadOnly, config.LoadOnDemand.Default);
            // Same pairing of saved value and loaded metadata as LoadOnDemand.
            var showAboutInfo = new BoolCfg(config.ShowAboutInfo.Options, saved.ShowAboutInfo, config.ShowAboutInfo.ReadOnly, config.ShowAboutInfo.Default);
            // The inactivity timeout uses the loaded range with the saved value.
            var timeoutInMinutes = new IntegerCfg(config.UnloadAfterMinutesofInactivity.Minimum, config.UnloadAfterMinutesofInactivity.Maximum, saved.UnloadAfterMinutesOfInactivity, config.UnloadAfterMinutesofInactivity.ReadOnly, config.UnloadAfterMinutesofInactivity.Default);
            //Update the configurations for Reference service
            return new Configuration.Currencies.ProviderCfg(config.Id, config.DisplayName, config.Icon, enabled, instances, processes, loadOnDemand, showAboutInfo, timeoutInMinutes
                , config.FileReferenceServiceCfg.ConsolidateAndConvertToCurrencies(saved.References)
                , config.FilePropertyServiceCfg.ConsolidateAndConvertToCurrencies(saved.FileProperties, GetFilePropertyServiceCustomConfigFunc)
                , config.Properties.ConvertToCurrencies(), config.BrandLogo, config.Copyright, config.Version
                , config.ReleaseInfo, config.LicenseInfoSource, config.Credits);
        }




        /// <summary>
        /// Service-level counterpart of the provider conversion. Enabled, cache, thread safety and
        /// priority come from saved, while supported and unsupported extensions come only from the
        /// loaded configuration, because the saved copy does not hold them.
        /// </summary>
        public static Configuration.Currencies.CfgBase ConsolidateAndConvertToCurrencies(this FileServiceConfiguration fileServiceCfg, Configuration.Serializer.CfgBase saved)
        {
            // Extension methods can run on a null receiver, so a provider without this service
            // gets null here instead of an exception.
            if (fileServiceCfg == null)
                return null;

            // Options are cast element by element into the Currencies enum and copied to a list.
            var enabled = new EnabledStatusCfg(fileServiceCfg.Enabled.Options.Cast<Configuration.Currencies.EnabledStatus>().ToList(),
               (Configuration.Currencies.EnabledStatus)saved.Enabled, fileServiceCfg.Enabled.ReadOnly, (Configuration.Currencies.EnabledStatus)fileServiceCfg.Enabled.Default);
            // Saved cache value paired with the loaded options, read-only flag and default.
            var cacheEnabled = new BoolCfg(fileServiceCfg.CacheEnabled.Options, saved.CacheEnabled, fileServiceCfg.CacheEnabled.ReadOnly, fileServiceCfg.CacheEnabled.Default);
            // Saved thread-safety value paired with the loaded metadata.
            var threadSafe = new BoolCfg(fileServiceCfg.ThreadSafe.Options, saved.ThreadSafe, fileServiceCfg.ThreadSafe.ReadOnly, fileServiceCfg.ThreadSafe.Default);
            // Saved priority paired with the loaded range.
            var priority = new IntegerCfg(fileServiceCfg.Priority.Minimum, fileServiceCfg.Priority.Maximum, saved.Priority, fileServiceCfg.Priority.ReadOnly, fileServiceCfg.Priority.Default);
            // Extension lists are never taken from saved.
            var supportedExtensions = new StringsCfg(fileServiceCfg.SupportedExtensions.Value, fileServiceCfg.SupportedExtensions.ReadOnly, fileServiceCfg.SupportedExtensions.Default);
            // Same as above for unsupported extensions.
            var unsupportedExtensions = new StringsCfg(fileServiceCfg.UnsupportedExtensions.Value, fileServiceCfg.UnsupportedExtensions.ReadOnly, fileServiceCfg.UnsupportedExtensions.Default);
            // Properties are converted from loaded values only, so saved property values reach
            // this result only after ConsolidateData has applied them.
            return new Configuration.Currencies.CfgBase(enabled, cacheEnabled, threadSafe, supportedExtensions, unsupportedExtensions, priority
                , fileServiceCfg.Properties.ConvertToCurrencies());
        }




        /// <summary>
        /// Adds the optional custom configuration on top of the shared service conversion.
        /// </summary>
        public static Configuration.Currencies.FilePropertiesCfg ConsolidateAndConvertToCurrencies(this FilePropertyServiceConfiguration fileServiceCfg, Configuration.Serializer.FilePropertiesCfg saved, Func<Guid, IFilePropertyServiceCustomConfiguration> GetFilePropertyServiceCustomConfigFunc)
        {
            // The cast to Serializer.CfgBase selects the base overload rather than this one.
            var cfg = fileServiceCfg.ConsolidateAndConvertToCurrencies((Configuration.Serializer.CfgBase) saved);
            // Null here means the service is absent.
            if (cfg == null)
                return null;
            // May be null; see GetFilePropertyServiceCustomConfiguration for the conditions.
            var customCfg = GetFilePropertyServiceCustomConfiguration(fileServiceCfg, GetFilePropertyServiceCustomConfigFunc);
            // Rebuilds the result as the derived type, carrying over each shared field.
            return new Configuration.Currencies.FilePropertiesCfg(cfg.Enabled, cfg.CacheEnabled, cfg.ThreadSafe, cfg.SupportedExtensions, cfg.UnsupportedExtensions, customCfg, cfg.Priority, cfg.Properties);
        }




        /// <summary>
        /// Unlike Convert, the filtered extensions come from the saved section rather than the
        /// loaded value.
        /// </summary>
        public static Configuration.Currencies.ReferencesCfg ConsolidateAndConvertToCurrencies(this FileReferenceServiceConfiguration fileServiceCfg, Configuration.Serializer.ReferencesCfg saved)
        {
            // The cast selects the base overload; a null service returns null before saved is
            // touched.
            var cfg = fileServiceCfg.ConsolidateAndConvertToCurrencies((Configuration.Serializer.CfgBase) saved);
            // Null here means the provider has no reference service.
            if (cfg == null)
                return null;
            // Uses saved.FilteredExtensions directly, which ConsolidateData fills from the loaded
            // value when it was empty.
            var filteredExtensions = new StringsCfg(saved.FilteredExtensions, fileServiceCfg.FilteredExtensions.ReadOnly, fileServiceCfg.FilteredExtensions.Default);
            // Rebuilds the result as ReferencesCfg with the shared fields in its own argument
            // order.
            return new Configuration.Currencies.ReferencesCfg(cfg.Enabled, cfg.CacheEnabled, cfg.SupportedExtensions, cfg.UnsupportedExtensions, filteredExtensions, cfg.Priority, cfg.ThreadSafe, cfg.Properties);
        }




        /// <summary>
        /// Builds Currencies objects from loaded values alone, with no saved copy involved.
        /// </summary>
        public static Configuration.Currencies.ReferencesCfg Convert(this FileReferenceServiceConfiguration refCfg)
        {
            // A null service converts to null.
            if (refCfg == null)
                return null;
            // The cast selects the private base Convert rather than this overload.
            var cfg = ((FileServiceConfiguration)refCfg).Convert();
            // Filtered extensions come from the loaded value.
            var filteredExtensions = new StringsCfg(refCfg.FilteredExtensions.Value, refCfg.FilteredExtensions.ReadOnly, refCfg.FilteredExtensions.Default);
            // Combines the shared fields with the filtered extensions.
            return new Configuration.Currencies.ReferencesCfg(cfg.Enabled, cfg.CacheEnabled, cfg.SupportedExtensions, cfg.UnsupportedExtensions, filteredExtensions, cfg.Priority, cfg.ThreadSafe, cfg.Properties);
        }




        /// <summary>
        /// Loaded-values-only conversion of a file property service, including its optional custom
        /// configuration.
        /// </summary>
        public static Configuration.Currencies.FilePropertiesCfg Convert(this FilePropertyServiceConfiguration propCfg, Func<Guid, IFilePropertyServiceCustomConfiguration> GetFilePropertyServiceCustomConfigFunc)
        {
            // A null service converts to null.
            if (propCfg == null)
                return null;
            // The cast selects the private base Convert.
            var cfg = ((FileServiceConfiguration)propCfg).Convert();
            // May be null; see GetFilePropertyServiceCustomConfiguration for when it is.
            var customCfg = GetFilePropertyServiceCustomConfiguration(propCfg, GetFilePropertyServiceCustomConfigFunc);
            // Rebuilds the result as FilePropertiesCfg with the custom configuration inserted.
            return new Configuration.Currencies.FilePropertiesCfg(cfg.Enabled, cfg.CacheEnabled, cfg.ThreadSafe, cfg.SupportedExtensions, cfg.UnsupportedExtensions, customCfg, cfg.Priority, cfg.Properties);
        }




        /// <summary>
        /// Shared conversion used by both Convert overloads; every value is the loaded Value rather
        /// than a saved one.
        /// </summary>
        private static Configuration.Currencies.CfgBase Convert(this FileServiceConfiguration cfgBase)
        {
            if (cfgBase == null)
                return null;

            // Enabled options are cast by numeric value into the Currencies enum.
            var enabled = new EnabledStatusCfg(cfgBase.Enabled.Options.Cast<Configuration.Currencies.EnabledStatus>().ToList(),
                    (Configuration.Currencies.EnabledStatus)cfgBase.Enabled.Value, cfgBase.Enabled.ReadOnly, (Configuration.Currencies.EnabledStatus)cfgBase.Enabled.Default);
            // Priority keeps the loaded range together with its current value.
            var priority = new IntegerCfg(cfgBase.Priority.Minimum, cfgBase.Priority.Maximum, cfgBase.Priority.Value, cfgBase.Priority.ReadOnly, cfgBase.Priority.Default);
            // Cache setting taken from the loaded value.
            var cacheEnabled = new BoolCfg(cfgBase.CacheEnabled.Options, cfgBase.CacheEnabled.Value, cfgBase.CacheEnabled.ReadOnly, cfgBase.CacheEnabled.Default);
            // Thread safety taken from the loaded value.
            var threadSafe = new BoolCfg(cfgBase.ThreadSafe.Options, cfgBase.ThreadSafe.Value, cfgBase.ThreadSafe.ReadOnly, cfgBase.ThreadSafe.Default);
            // Supported extensions taken from the loaded value.
            var supportedExtensions = new StringsCfg(cfgBase.SupportedExtensions.Value, cfgBase.SupportedExtensions.ReadOnly, cfgBase.SupportedExtensions.Default);
            // Unsupported extensions taken from the loaded value.
            var unsupportedExtensions = new StringsCfg(cfgBase.UnsupportedExtensions.Value, cfgBase.UnsupportedExtensions.ReadOnly, cfgBase.UnsupportedExtensions.Default);

            // Properties are converted from the loaded values as well.
            return new Configuration.Currencies.CfgBase(enabled, cacheEnabled, threadSafe, supportedExtensions, unsupportedExtensions, priority
                    , cfgBase.Properties.ConvertToCurrencies());
        }




        /// <summary>
        /// Asks the supplied function for a custom configuration, keyed by the service's Id, and
        /// wraps its block property configuration.
        /// </summary>
        private static FilePropertiesCustomCfg GetFilePropertyServiceCustomConfiguration(FilePropertyServiceConfiguration propCfg,
            Func<Guid, IFilePropertyServiceCustomConfiguration> GetFilePropertyServiceCustomConfigFunc)
        {
            // Returns null unless the service is present, its enabled status is exactly True,
            // SupportCustomConfiguration is set and true, and a function was supplied; any other
            // enabled status skips the lookup.
            if (propCfg == null || propCfg.Enabled.Value != EnabledStatus.True || propCfg.SupportCustomConfiguration == null ||
                !propCfg.SupportCustomConfiguration.Value || GetFilePropertyServiceCustomConfigFunc == null)
                return null;
            // The lookup is keyed by the service's Id.
            IFilePropertyServiceCustomConfiguration customConfig = GetFilePropertyServiceCustomConfigFunc(propCfg.Id);
            // A function that finds nothing yields no custom configuration rather than an empty
            // one.
            if (customConfig == null) return null;

            // Only the block property part of the custom configuration is carried over.
            return new FilePropertiesCustomCfg(new BlockPropertyCfg(customConfig.BlockPropertyConfiguration));
        }

        #endregion

    }
}
