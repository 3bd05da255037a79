using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using JALVIREX.AddInFramework.FileOperationProviders.HostViews.FileProperties;
using JALVIREX.Core.Caching;
using JALVIREX.Core.Internal;
using JALVIREX.Common.Utils;
using JALVIREX.Core.Utils;
using JALVIREX.Logger;

namespace JALVIREX.Core.Configuration
{
    /// <summary>
    /// Keeps the saved XML settings and the live provider objects in step. Every read or change of
    /// the saved settings runs under one static lock, so all instances in the process share it.
    /// </summary>
    internal class Configuration : IConfiguration
    {
        /// <summary>
        /// Static, so two Configuration objects in one process cannot interleave changes to saved
        /// settings or writes to the file.
        /// </summary>
        private static readonly object m_configObjectAccess = new object();

        private Serializer.ConfigurationSettings m_savedSettings;
        private CoreOperationManager m_CoreOpsMng;
        /// <summary>
        /// Live provider configurations keyed by provider Id. Entries are added only when the core
        /// operation manager asks for the saved configuration of a provider.
        /// </summary>
        private Dictionary<Guid, FileOperationProviderConfiguration> m_coreFOPC;
        /// <summary>
        /// Serialized property entries keyed by property Id, across core, provider,
        /// reference-service and property-service properties. Updates write through these objects,
        /// so a later save carries the new values into the XML.
        /// </summary>
        private Dictionary<Guid, Serializer.ProviderPropertyCfg> m_allProviderProperties;

        private const string fileName = "FileOperationsSystemConfig.xml";
        private string m_configFile;

        /// <summary>
        /// This method will prepare the configuration file location with JALVIREXInstanceId
        /// </summary>
        /// <param name="configFileLocation">The config file location</param>
        /// <returns>The full location path of config file with JALVIREXInstanceId</returns>
        private string PrepareConfigFileLocationWithJALVIREXInstanceId(string configFileLocation)
        {
            // A "{0}" placeholder is filled with the instance Id. Without one, a folder named
            // after the instance Id is appended, so every running instance gets its own folder
            // either way.
            if (configFileLocation.Contains("{0}"))
            {
                //It contains templated which needs to be resolved by using formatting string
                try
                {
                    // A location holding other braces, such as "{1}" or a lone "{", makes
                    // string.Format throw a FormatException. That is wrapped here with the
                    // offending location.
                    configFileLocation = string.Format(configFileLocation, ApplicationState.Instance.JALVIREXInstanceId);
                }
                catch (Exception ex)
                {
                    throw new Exception(string.Format(Resource.InvalidConfigurationFileLocationException, configFileLocation), ex);
                }
            }
            else
            {
                //It doesn't contain templated which needs to be resolved by using formatting string, which mean JALVIREX instance Id
                //needs to be handled in base folder. Let's create a JALVIREXInstanceId folder and append to it 
                configFileLocation += string.Format("\\{0}\\", ApplicationState.Instance.JALVIREXInstanceId);
            }
            // Environment variables such as %APPDATA% are expanded before the path is made
            // absolute. A relative location is resolved against the current directory.
            return Path.GetFullPath(Environment.ExpandEnvironmentVariables(configFileLocation));
        }

        /// <summary>
        /// Create config file directory if not exist. It has no effect on if the directory is existing
        /// </summary>
        /// <param name="cfgLocWithJALVIREXInstanceId">The Configuration file location with JALVIREX Instance Id</param>
        private void CreateConfigFileDirectoryIfNotExist(string cfgLocWithJALVIREXInstanceId)
        {
            // A blank location is skipped rather than passed to CreateDirectory, which would
            // throw.
            if (!string.IsNullOrWhiteSpace(cfgLocWithJALVIREXInstanceId))
            {
                if (!Directory.Exists(cfgLocWithJALVIREXInstanceId))
                {
                    Directory.CreateDirectory(cfgLocWithJALVIREXInstanceId);
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the Configuration class
        /// </summary>
        /// <param name="coreOperationManager">Access to the core operations being configured.</param>
        internal Configuration(CoreOperationManager coreOperationManager)
        {
            m_CoreOpsMng = coreOperationManager;

            // These delegates are handed to the manager so it can pull saved values when it builds
            // each provider. They can therefore run after construction and on other threads, which
            // is why each one takes the lock.
            m_CoreOpsMng.GetSavedCoreProperties = GetSavedCoreProperties;
            m_CoreOpsMng.GetSavedFileOperationProviderConfiguration = GetSavedFileOperationProviderConfiguration;
            m_CoreOpsMng.GetSavedFileReferenceServiceConfiguration = GetSavedFileReferenceServiceConfiguration;
            m_CoreOpsMng.GetSavedFilePropertyServiceConfiguration = GetSavedFilePropertyServiceConfiguration;

            // A blank setting falls back to the application's persistent location.
            string configFileLocation = string.IsNullOrWhiteSpace(m_CoreOpsMng.Settings.JalvirexCoreConfigurationFileLocation) ?
                ApplicationEnvironment.PersistentLocation : m_CoreOpsMng.Settings.JalvirexCoreConfigurationFileLocation;
            string providerConfigFileLocation = string.IsNullOrWhiteSpace(m_CoreOpsMng.Settings.JalvirexProvidersCustomConfigurationFileLocation) ?
                ApplicationEnvironment.PersistentProviderCustomConfigurationLocation : m_CoreOpsMng.Settings.JalvirexProvidersCustomConfigurationFileLocation;

            string configFileLocationWithJALVIREXInstanceId = PrepareConfigFileLocationWithJALVIREXInstanceId(configFileLocation);
            string providerConfigFileLocationWithJALVIREXInstanceId = PrepareConfigFileLocationWithJALVIREXInstanceId(providerConfigFileLocation);

            try
            {
                // The provider folder is created as well, even though only the core config file
                // lives in the other folder.
                CreateConfigFileDirectoryIfNotExist(configFileLocationWithJALVIREXInstanceId);
                CreateConfigFileDirectoryIfNotExist(providerConfigFileLocationWithJALVIREXInstanceId);
                m_configFile = Path.Combine(configFileLocationWithJALVIREXInstanceId, fileName);

                lock (m_configObjectAccess)
                {
                    // A corrupt file is renamed inside LoadConfigurations and replaced by empty
                    // settings. Only an access error escapes, wrapped below.
                    m_savedSettings = LoadConfigurations();
                }
            }
            catch (UnauthorizedAccessException ex)
            {
                throw new Exception(Resource.ConfigEx_UnauthorizedAccess, ex);
            }

            // The dictionaries start empty. They fill only when the manager calls the GetSaved*
            // delegates, so updates made before that find no entries.
            m_allProviderProperties = new Dictionary<Guid, Serializer.ProviderPropertyCfg>();
            m_coreFOPC = new Dictionary<Guid, FileOperationProviderConfiguration>();

            // replace to fit with JALVIREX Instance Id settings
            m_CoreOpsMng.Settings.JalvirexProvidersCustomConfigurationFileLocation = providerConfigFileLocationWithJALVIREXInstanceId;
        }

        public string File { get { return m_configFile; } }

        #region core confg 
        public Task<Currencies.ProviderPropertyCfg> GetProviderPropertyById(Guid id)
        {
            return Task.Factory.StartNew(() =>
            {
                lock (m_configObjectAccess)
                {
                    var allProperties = m_CoreOpsMng.AllProviderProperties;
                    // Returns null, not a faulted task, when no property has this Id.
                    if (allProperties.Any(prop => prop.Id.Equals(id)))
                    {
                        return allProperties.First(prop => prop.Id.Equals(id)).ConvertToCurrencies();
                    }
                    else // property is not in the dictionary
                    {
                        return null;
                    }
                }
            });
        }

        public Task<IEnumerable<Currencies.ProviderPropertyCfg>> GetAllProviderProperties()
        {
            return Task.Factory.StartNew<IEnumerable<Currencies.ProviderPropertyCfg>>(() =>
            {
                lock (m_configObjectAccess)
                {
                    List<Currencies.ProviderPropertyCfg> result = new List<Currencies.ProviderPropertyCfg>();
                    // A null property list yields an empty result.
                    foreach (ProviderProperty p in m_CoreOpsMng.AllProviderProperties ?? new List<ProviderProperty>())
                    {
                        result.Add(p.ConvertToCurrencies());
                    }
                    return result; ;
                }
            });
        }

        public Task<IEnumerable<Currencies.ProviderPropertyCfg>> GetProviderProperties(Currencies.PropertyOptions option)
        {

            return Task.Factory.StartNew<IEnumerable<Currencies.ProviderPropertyCfg>>(() =>
            {
                lock (m_configObjectAccess)
                {
                    // The ALL option returns everything. Other options filter by the read-only and
                    // public flags; see ValidateProperty.
                    return (m_CoreOpsMng.AllProviderProperties ?? new List<ProviderProperty>()).Where(p => ValidateProperty(p, option)).ConvertToCurrencies();
                }
            });
        }

        public Task<bool> UpdateProviderPropertyValue(Guid propertyId, string value)
        {
            return Task.Factory.StartNew(() =>
            {
                lock (m_configObjectAccess)
                {
                    // The live property is changed first. The saved copy and the file are touched
                    // only when that succeeds.
                    if (m_CoreOpsMng.UpdateProviderProperty(propertyId, value))
                    {
                        // The dictionary indexer throws KeyNotFoundException for an Id that was
                        // never loaded, which faults the task. The file is rewritten only when the
                        // value actually changes.
                        if (m_allProviderProperties[propertyId] != null &&
                            !m_allProviderProperties[propertyId].Value.Equals(value))
                        {
                            m_allProviderProperties[propertyId].Value = value;
                            SaveConfigurations(m_savedSettings);

                        }
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            });

        }

        #endregion core config

        #region providers config

        public Task<IEnumerable<Currencies.ProviderCfg>> GetAllProviders()
        {
            return Task.Factory.StartNew<IEnumerable<Currencies.ProviderCfg>>(() =>
            {
                lock (m_configObjectAccess)
                {
                    List<Currencies.ProviderCfg> resultLst = new List<Currencies.ProviderCfg>();
                    if (m_coreFOPC != null)
                    {
                        foreach (var prov in m_coreFOPC)
                        {
                            // First throws if the saved settings lack this provider. Every
                            // provider in m_coreFOPC was given a saved entry when it was
                            // registered.
                            resultLst.Add(prov.Value.ConsolidateAndConvertToCurrencies(m_savedSettings.ProviderConfigurations.First(p => p.UniqueId.Equals(prov.Value.Id)), m_CoreOpsMng.GetCustomConfiguration));
                        }
                    }
                    return resultLst;
                }
            });
        }

        public Task<Currencies.ProviderCfg> GetProvidersById(Guid id)
        {
            return Task.Factory.StartNew(() =>
            {
                lock (m_configObjectAccess)
                {
                    if (m_coreFOPC.Keys.Any(provId => provId.Equals(id)))
                    {
                        return m_coreFOPC[id].ConsolidateAndConvertToCurrencies(m_savedSettings.ProviderConfigurations.First(p => p.UniqueId.Equals(id)), m_CoreOpsMng.GetCustomConfiguration);
                    }
                    return null;
                }
            });
        }

        public Task<bool> UpdateProvider(Currencies.ProviderCfg providerCfg)
        {
            // Starts true and goes false when any live update is refused. The remaining settings
            // are still applied and saved.
            bool ret = true;
            return Task.Factory.StartNew(() =>
            {
                lock (m_configObjectAccess)
                {
                    if (m_coreFOPC.Keys.Any(provId => provId.Equals(providerCfg.UniqueId)))
                    {
                        // Each setting is applied to the live object first. The saved copy changes
                        // only if that succeeds, and a refused update keeps the old saved value.
                        Serializer.ProviderCfg prov = m_savedSettings.ProviderConfigurations.First(p => p.UniqueId.Equals(providerCfg.UniqueId));
                        //General settings
                        if (providerCfg.Enabled != null && (int)providerCfg.Enabled.Value != (int)prov.Enabled)
                        {
                            if (m_CoreOpsMng.UpdateProviderEnabled(providerCfg.UniqueId, (EnabledStatus)providerCfg.Enabled.Value)) //update will the actual configuration object
                            {
                                prov.Enabled = (Serializer.EnabledStatus)providerCfg.Enabled.Value;//update data in xml cache
                            }
                            else
                            {
                                ret = false;
                            }
                        }

                        // A null field in the request means "leave unchanged". The same holds for
                        // every nullable field below.
                        if (providerCfg.UnloadAfterMinutesOfInactivity != null && prov.UnloadAfterMinutesOfInactivity != providerCfg.UnloadAfterMinutesOfInactivity.Value) //Unload provider time of inactivity
                        {
                            if (m_CoreOpsMng.UpdateUnloadAfterMinutesOfInactivities(providerCfg.UniqueId, providerCfg.UnloadAfterMinutesOfInactivity.Value)) //update will the actual configuration object
                            {
                                prov.UnloadAfterMinutesOfInactivity = providerCfg.UnloadAfterMinutesOfInactivity.Value;//update data in xml cache
                            }
                            else
                            {
                                ret = false;
                            }
                        }

                        if (providerCfg.Instances != null && providerCfg.Instances.Value != prov.Instances) //#instances for provider
                        {
                            if (m_CoreOpsMng.UpdateInstances(providerCfg.UniqueId, providerCfg.Instances.Value)) //update will the actual configuration object
                            {
                                prov.Instances = providerCfg.Instances.Value;//update data in xml cache
                            }
                            else
                            {
                                ret = false;
                            }
                        }

                        // These three settings have no live counterpart here, so they are written
                        // straight to the saved copy.
                        prov.LoadOnDemand = providerCfg.LoadOnDemand == null ? prov.LoadOnDemand : providerCfg.LoadOnDemand.Value;
                        prov.ShowAboutInfo = providerCfg.ShowAboutInfo == null ? prov.ShowAboutInfo : providerCfg.ShowAboutInfo.Value;
                        prov.Processes = (Serializer.ProcessesType)(providerCfg.Processes == null ? (Currencies.ProcessesType)prov.Processes : providerCfg.Processes.Value);

                        //provider property level configuration 
                        if (providerCfg.Properties != null) //update properties 
                        {
                            foreach (var p in providerCfg.Properties)
                            {
                                if (!m_CoreOpsMng.UpdateProviderProperty(p.Id, p.Value))
                                {
                                    // Returns at once, skipping the save below. Saved-copy changes
                                    // made so far stay in memory unsaved until another save writes
                                    // them.
                                    return false;
                                }
                                // A property Id that was never loaded throws KeyNotFoundException
                                // here.
                                m_allProviderProperties[p.Id].Value = p.Value;//update data in xml cache
                            }
                        }


                        //reference service configuration
                        if (providerCfg.References != null)
                        {
                            //enabled
                            if (providerCfg.References.Enabled != null && (int)providerCfg.References.Enabled.Value != (int)prov.References.Enabled)
                            {
                                if (m_CoreOpsMng.UpdateFileReferenceServiceEnable(providerCfg.UniqueId, (EnabledStatus)providerCfg.References.Enabled.Value))
                                {
                                    prov.References.Enabled = (Serializer.EnabledStatus)providerCfg.References.Enabled.Value;//update data in xml cache
                                }
                                else
                                {
                                    ret = false;
                                }
                            }
                            //properties
                            prov.References.Enabled = (Serializer.EnabledStatus)(providerCfg.References.Enabled == null || !ret ? (Currencies.EnabledStatus)prov.References.Enabled : providerCfg.References.Enabled.Value);
                            prov.References.CacheEnabled = providerCfg.References.CacheEnabled == null ? prov.References.CacheEnabled : providerCfg.References.CacheEnabled.Value;
                            prov.References.ThreadSafe = providerCfg.References.ThreadSafe == null ? prov.References.ThreadSafe : providerCfg.References.ThreadSafe.Value;
                            // The live UpdatePriority call below runs only when the request's
                            // priority differs from the saved one.
                            if (providerCfg.References.Priority != null && providerCfg.References.Priority.Value != prov.References.Priority)
                            {
                                if (m_CoreOpsMng.UpdatePriority(providerCfg.UniqueId, providerCfg.References.Priority.Value))
                                {
                                    prov.References.Priority = providerCfg.References.Priority.Value;//update data in xml cache
                                }
                                else
                                {
                                    ret = false;
                                }
                            }
                            prov.References.Priority = providerCfg.References.Priority == null || !ret ? prov.References.Priority : providerCfg.References.Priority.Value;
                            // Throws if the saved reference config has no extension list.
                            if (providerCfg.References.FilteredExtensions != null && !prov.References.FilteredExtensions.SequenceEqual(providerCfg.References.FilteredExtensions.Value.ToList()))
                            {
                                if (m_CoreOpsMng.UpdateFilterExtensions(providerCfg.UniqueId, providerCfg.References.FilteredExtensions.Value))
                                {
                                    prov.References.FilteredExtensions = providerCfg.References.FilteredExtensions.Value.ToList();//update data in xml cache
                                }
                                else
                                {
                                    ret = false;
                                }
                            }
                            //provider property level configuration for reference service
                            if (providerCfg.References.Properties != null) //update properties 
                            {
                                foreach (var p in providerCfg.References.Properties)
                                {
                                    if (!m_CoreOpsMng.UpdateProviderProperty(p.Id, p.Value))
                                    {
                                        // As with provider properties, returns without saving.
                                        return false;
                                    }
                                    m_allProviderProperties[p.Id].Value = p.Value;//update data in xml cache
                                }
                            }
                        }

                        //for custom configuration. only support custom configuration when property service is enabled
                        if (providerCfg.FileProperties != null && providerCfg.FileProperties.Enabled != null && providerCfg.FileProperties.Enabled.Value == Currencies.EnabledStatus.True && providerCfg.FileProperties.CustomCfg != null)
                        {
                            // The custom config is built in the per-instance provider folder set
                            // by the constructor. Its outcome does not affect the returned result.
                            FilePropertyServiceCustomConfiguration custom = new FilePropertyServiceCustomConfiguration(m_CoreOpsMng.Settings.JalvirexProvidersCustomConfigurationFileLocation, providerCfg.FileProperties.CustomCfg);
                            m_CoreOpsMng.UpdateCustomConfiguration(providerCfg.UniqueId, custom);//update will the actual configuration object
                        }

                        // Written once for all changes, including partly refused ones.
                        SaveConfigurations(m_savedSettings);

                        // Reads the saved CacheEnabled setting. When caching is on,
                        // cached reference results are dropped so they are not served with the old
                        // settings.
                        if (providerCfg.References != null && prov.References.CacheEnabled)
                        {
                            ///Clear Cache since something has been updated
                            MemoryCacheHoard.Instance.GetCache<GetReferencesResultCacheItem>().Clear();
                        }

                        return ret;
                    }
                    return false;
                }
            });
        }

        #endregion  providers config

        public Task<string> GetJalvirexVersion()
        {
            return Task.Factory.StartNew(() =>
            {
                // Reads the file version of this assembly, not the assembly version.
                return FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion; ;
            });
        }

        #region helper methods

        /// <summary>
        /// Given a fileoperation provider config, this method will get the matching serialized configuration of it 
        /// from the serialized settings, if the matching serialized config is found, it will combine its serailized setting on top of the input config,
        /// if not adds the input config as the serialized config.
        /// </summary>
        /// <param name="config">The current configuration </param>
        /// <returns></returns>
        private FileOperationProviderConfiguration GetSavedFileOperationProviderConfiguration(FileOperationProviderConfiguration config)
        {
            // Saved values win over the values the provider ships with. An unseen provider is
            // saved with its own values as the defaults.
            lock (m_configObjectAccess)
            {
                if (m_savedSettings.ProviderConfigurations.Exists(s => s.UniqueId == config.Id))//Provider configuration for concerned provider already serialized
                {
                    var cfgProvider = m_savedSettings.ProviderConfigurations.First(s => s.UniqueId == config.Id);
                    config.ConsolidateData(cfgProvider);
                    // Rewritten even when nothing changed, so the file always reflects the merged
                    // result.
                    SaveConfigurations(m_savedSettings);

                    if (cfgProvider.Properties != null)
                    {
                        foreach (var p in cfgProvider.Properties)
                        {
                            // These point to the saved objects themselves, so later value changes
                            // go into m_savedSettings.
                            m_allProviderProperties[p.Id] = p;
                        }
                    }

                    // The indexer replaces any earlier entry for the same provider instead of
                    // throwing, as Add would.
                    m_coreFOPC[config.Id] = config;//Add is going to overwrite all previous settings by definition 

                    return config;
                }
                else//No previous configuration for the concerned provider under serialized settings
                {
                    var newCfg = config.ConvertToSerializableCfg();
                    m_savedSettings.ProviderConfigurations.Add(newCfg);
                    SaveConfigurations(m_savedSettings);

                    if (newCfg.Properties != null)
                    {
                        foreach (var p in newCfg.Properties)
                        {
                            m_allProviderProperties[p.Id] = p;
                        }
                    }

                    m_coreFOPC[config.Id] = config;//Add is going to overwrite all previous settings by definition 

                    return config;
                }
            }
        }

        /// <summary>
        /// Given a file reference service config, this method will get the matching serialized configuration of it 
        /// from the serialized settings, if the matching serialized config is found, it will combine its serailized setting on top of the input config,
        /// if not adds the input config as the serialized config.
        /// </summary> 
        /// <param name="refServiceCfg">The current configuration </param>
        /// <returns></returns>
        private FileReferenceServiceConfiguration GetSavedFileReferenceServiceConfiguration(FileReferenceServiceConfiguration refServiceCfg)
        {
            lock (m_configObjectAccess)
            {
                // With no saved provider entry, the reference config is returned as is and nothing
                // is saved. This relies on the provider config having been saved first.
                if (m_savedSettings.ProviderConfigurations.Exists(s => s.UniqueId == refServiceCfg.ParentFileOperationProviderCfg.Id))
                {
                    //Provider configuration for concerned provider already serialized
                    var cfgProvider = m_savedSettings.ProviderConfigurations.First(s => s.UniqueId == refServiceCfg.ParentFileOperationProviderCfg.Id);

                    if (cfgProvider.References == null)
                    {
                        List<Serializer.ProviderPropertyCfg> lstProps = new List<Serializer.ProviderPropertyCfg>();
                        //Provider references configuration for concerned provider is not serialized
                        if (refServiceCfg.Properties != null)
                        {
                            foreach (var p in refServiceCfg.Properties)
                            {
                                Serializer.ProviderPropertyCfg prop = new Serializer.ProviderPropertyCfg(p.Name, p.Id, p.Value);
                                lstProps.Add(prop);
                                m_allProviderProperties[p.Id] = prop;
                            }
                        }

                        //Populate the serialized config with default values
                        cfgProvider.References = new Serializer.ReferencesCfg((Serializer.EnabledStatus)refServiceCfg.Enabled.Value,
                            refServiceCfg.CacheEnabled.Value, refServiceCfg.Priority.Value, refServiceCfg.ThreadSafe.Value, refServiceCfg.FilteredExtensions.Value.ToList(),
                            lstProps);
                    }
                    else
                    {
                        // Saved reference settings override the incoming ones.
                        refServiceCfg.ConsolidateData(cfgProvider.References);
                        if (cfgProvider.References.Properties != null)
                        {
                            foreach (var p in cfgProvider.References.Properties)
                            {
                                m_allProviderProperties[p.Id] = p;
                            }
                        }
                    }
                    SaveConfigurations(m_savedSettings);

                    return refServiceCfg;
                }
                else
                {
                    return refServiceCfg;
                }
            }
        }

        /// <summary>
        /// Given a file Property service config, this method will get the matching serialized configuration of it 
        /// from the serialized settings, if the matching serialized config is found, it will combine its serailized setting on top of the input config,
        /// if not adds the input config as the serialized config.
        /// </summary> 
        /// <param name="propServiceCfg">The current configuration </param>
        /// <returns></returns>
        private FilePropertyServiceConfiguration GetSavedFilePropertyServiceConfiguration(FilePropertyServiceConfiguration propServiceCfg)
        {
            lock (m_configObjectAccess)
            {
                // As for references, a provider that was never saved gets nothing persisted.
                if (m_savedSettings.ProviderConfigurations.Exists(s => s.UniqueId == propServiceCfg.ParentFileOperationProviderCfg.Id))
                {
                    //Provider configuration for concerned provider already serialized
                    var cfgProvider = m_savedSettings.ProviderConfigurations.First(s => s.UniqueId == propServiceCfg.ParentFileOperationProviderCfg.Id);

                    if (cfgProvider.FileProperties == null)
                    {
                        List<Serializer.ProviderPropertyCfg> lstProps = new List<Serializer.ProviderPropertyCfg>();
                        //Provider references configuration for concerned provider is not serialized
                        //Lets create it and fill it with default values
                        if (propServiceCfg.Properties != null)
                        {
                            foreach (var p in propServiceCfg.Properties)
                            {
                                Serializer.ProviderPropertyCfg prop = new Serializer.ProviderPropertyCfg(p.Name, p.Id, p.Value);
                                lstProps.Add(prop);
                                m_allProviderProperties[p.Id] = prop;
                            }
                        }

                        cfgProvider.FileProperties = new Serializer.FilePropertiesCfg((Serializer.EnabledStatus)propServiceCfg.Enabled.Value,
                            propServiceCfg.CacheEnabled.Value, propServiceCfg.ThreadSafe.Value, propServiceCfg.Priority.Value, propServiceCfg.SupportCustomConfiguration.Value, lstProps);
                    }
                    else
                    {
                        propServiceCfg.ConsolidateData(cfgProvider.FileProperties);

                        if (cfgProvider.FileProperties.Properties != null)
                        {
                            foreach (var p in cfgProvider.FileProperties.Properties)
                            {
                                m_allProviderProperties[p.Id] = p;
                            }
                        }
                    }
                    SaveConfigurations(m_savedSettings);

                    return propServiceCfg;
                }
                return propServiceCfg;

            }

        }

        /// <summary>
        /// Given a list of core properties, this method will get the matching serialized configuration of it 
        /// from the serialized settings, if the matching serialized config is found, it will combine its serailized setting on top of the input config, which itself 
        /// would be thereafter replaced with its serialized configuration,
        /// if not adds the input config as the serialized config.
        /// </summary>
        /// <param name="input">The current configuration </param>
        /// <returns></returns>
        private List<ProviderProperty> GetSavedCoreProperties(List<ProviderProperty> input)
        {
            lock (m_configObjectAccess)
            {
                // Saved core values override the incoming ones. The dictionary is then filled from
                // the saved list, not the input.
                input.ConsolidateData(m_savedSettings.CoreProperties);
                SaveConfigurations(m_savedSettings);

                //Populate the dictionary of all properties
                foreach (Serializer.ProviderPropertyCfg p in m_savedSettings.CoreProperties)
                    m_allProviderProperties[p.Id] = p;
                return input;
            }
        }

        /// <summary>
        /// Packs each flag into two bits: true as 01 and false as 10, first flag highest. For
        /// example, [true, false] gives 0110 = 6.
        /// </summary>
        private int BoolsToBinary(List<bool> values)
        {
            int retvalue = 0;
            foreach (bool value in values)
            {
                // Beyond 16 flags, the earliest bits shift out of the int. Only two are passed
                // here.
                retvalue <<= 2;
                if (value)
                {
                    retvalue++;
                }
                else
                {
                    retvalue += 2;
                }
            }
            return retvalue;
        }


        private bool ValidateProperty(ProviderProperty prop, Currencies.PropertyOptions option)
        {
            if (option == Currencies.PropertyOptions.All)
                return true;

            List<bool> arg = new List<bool>();
            arg.Add(prop.Property.ReadOnly);
            arg.Add(prop.Property.IsPublic);
            int binary = BoolsToBinary(arg);
            // Matches when every bit of the option is already set in the packed flags, so options
            // combine as required-flag masks.
            if (binary == ((int)option | binary))
                return true;
            return false;
        }
        #endregion helper methods

        #region xmlmanager functionalities 

        private void SaveConfigurations(Serializer.ConfigurationSettings settings)
        {

            Serializer.Utils.SaveSettings(m_configFile, settings);
        }

        private Serializer.ConfigurationSettings LoadConfigurations()
        {
            try
            {
                return Serializer.Utils.LoadSettings(m_configFile);
            }
            catch (InvalidOperationException ex)
            {
                // A malformed XML file surfaces as InvalidOperationException from XmlSerializer.
                // Startup records a warning and continues with defaults.
                CoreOperationManager.InitWarningExceptions.Add(new ConfigurationInitializationException(string.Format(Resource.ConfigurationFileCorruptedEx, m_configFile), ex));
                var message = string.Format("Configuration file is corrupted, will proceed with default settings");
                JalvirexRollingLog.Instance.LogWarning(message);
                // rename existed config file with date suffix
                var newFileName = string.Format("{0}-{1:yyyyMMddHHmmss}{2}", Path.GetFileNameWithoutExtension(m_configFile), DateTime.Now, Path.GetExtension(m_configFile) );
                System.IO.File.Move(m_configFile, Path.Combine(Path.GetDirectoryName(m_configFile), newFileName));

                // Defaults are not written back here. The next save creates a new file in place of
                // the renamed one.
                return new Serializer.ConfigurationSettings()
                {
                    CoreProperties = new List<Serializer.ProviderPropertyCfg>(),
                    ProviderConfigurations = new List<Serializer.ProviderCfg>()
                };
            }
        }

        #endregion xmlmanager functionalities
    }


}
