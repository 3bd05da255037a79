/*
 * Discovers file-operation provider add-ins through the System.AddIn pipeline, activates them in
 * separate add-in processes, and routes service calls to the least busy instance of a provider.
 * Setup runs in order: SetInitializationSettings resolves the pipeline and lookup directories,
 * then LoadFileOperationProviders loads core properties, provider configurations, activation
 * tokens and instances. Each of those steps reads what the previous one stored in the id-keyed
 * dictionaries. At run time ExecuteProviderServiceMethod picks an instance, repairs it if its
 * process is not running, and counts queued and active executions around the caller's action.
 * Update methods change configuration objects and instance counts, and a 30-second timer unloads
 * idle or disabled instances.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Common.AddIns;
using JALVIREX.AddInFramework.Common;
using jalvirex = JALVIREX.AddInFramework;
using sdk = JALVIREX.SDK.Common;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using System.Configuration;
using System.Timers;
using JALVIREX.Common.Utils;
using System.AddIn.Hosting;
using System.Threading;
using JALVIREX.Core.Common;
using JALVIREX.Core.Logging;
using JALVIREX.Core.Configuration;
using JALVIREX.Core.Utils;
using JALVIREX.Logger;
using JALVIREX.Logger.Logging;

namespace JALVIREX.Core.Internal
{
    /// <summary>
    /// Holds all provider state for one host; the static members (status, callback, inactivity
    /// lock, named locker, identity writer) are shared by every instance of the class.
    /// </summary>
    internal class CoreOperationManager
    {
        /// <summary>
        /// Backing int for InitializationStatus, kept as an int so the setter can swap it
        /// atomically with Interlocked.Exchange.
        /// </summary>
        static int _statusInt = 0;
        // this is to keep provider from getting artifacts from a different provider
        static private readonly NamedLockManager _namedlocker = new NamedLockManager();

        /// <summary>
        /// Static, so CheckForInactiveProviders runs of every manager exclude each other;
        /// System.Timers.Timer can raise Elapsed again while an earlier handler is still running.
        /// </summary>
        internal static readonly object CheckForInactiveLock = new object();

        internal static ConcurrentBag<System.Exception> InitWarningExceptions = new ConcurrentBag<System.Exception>();

        /// <summary>
        /// Provider configuration by provider id; a plain Dictionary that is assigned only while
        /// LoadFileOperationProviders runs, after which the Update methods change the stored
        /// configuration objects rather than the dictionary itself.
        /// </summary>
        private Dictionary<Guid, FileOperationProviderConfiguration> _availableFileOperationProvider_id_to_Cfg;
        /// <summary>
        /// Activation token by provider id, filled by LoadFileOperationProviderTokens; instance
        /// creation and repair look tokens up here and throw when one is missing.
        /// </summary>
        private Dictionary<Guid, AddInToken> _availableFileOperationProvider_id_to_Tokens;
        /// <summary>
        /// Live instances per provider id; ExecuteProviderServiceMethod chooses from these bags,
        /// and UpdateInstances replaces a bag wholesale when shrinking.
        /// </summary>
        private ConcurrentDictionary<Guid, ConcurrentBag<FileOperationProvider>> _fileOperationProvider_id_to_instances;
        /// <summary>
        /// Instances removed by a shrink in UpdateInstances; a later grow takes them back first,
        /// and the timer unloads the ones with no active execution.
        /// </summary>
        private ConcurrentDictionary<Guid, ConcurrentBag<FileOperationProvider>> _fileOperationProvider_id_to_filteredOutInstances;
        /// <summary>
        /// Service configurations grouped by their FileServiceConfigurationType, the key that
        /// GetFileServiceConfigurationsByExtension looks up with typeof(T).
        /// </summary>
        private ConcurrentDictionary<Type, ConcurrentBag<FileServiceConfiguration>> _fileService_type_to_cfgs;
        /// <summary>
        /// Service configuration by service id, read by GetFileServiceConfiguration; TryAdd keeps
        /// the first entry stored for an id.
        /// </summary>
        private ConcurrentDictionary<FileOperationProviderServiceId, FileServiceConfiguration> _fileOperationProviderServiceId_to_serviceCfg;
        /// <summary>
        /// Merged property list per service id, built at the end of
        /// LoadFileOperationProviderConfigurations and handed to each FileService through
        /// SetProperties when an instance is created or repaired.
        /// </summary>
        private ConcurrentDictionary<FileOperationProviderServiceId, List<ProviderProperty>> _fileOperationProviderServiceId_to_properties;
        /// <summary>
        /// Reverse index from a property to every FileService that received it, keyed by service id
        /// so a re-registered service overwrites its old entry; UpdateProviderProperty pushes
        /// changed values through it.
        /// </summary>
        private ConcurrentDictionary<ProviderProperty, ConcurrentDictionary<Guid, FileService>> _property_to_services;
        /// <summary>
        /// One shared object per distinct property; the load code swaps equal copies for the stored
        /// one, so a value set on it is seen by every service list that holds it.
        /// </summary>
        private List<ProviderProperty> _allProviderProperties;
        /// <summary>
        /// UTC time of the last configuration change per provider, created on first use by
        /// RecordProviderConfigUpdateTime and read by CheckForUpdatedProviders.
        /// </summary>
        private ConcurrentDictionary<Guid, DateTime> _fileOperationProviderId_to_LastUpdateTime;
        /// <summary>
        /// Add-in process that hosts the configuration add-ins during loading;
        /// ShutdownAddInProcessForConfigurations clears it after a failed token and once all tokens
        /// are done.
        /// </summary>
        private AddInProcess _AddInProcessForConfigurations;
        /// <summary>
        /// Starts empty and is replaced by LoadManagerProviderProperties once the core properties
        /// are known.
        /// </summary>
        private sdk.ProviderPropertyManager _providerPropsMgr = new sdk.ProviderPropertyManager();
        /// <summary>
        /// Configured and started in the constructor; its Elapsed handler is
        /// CheckForInactiveProviders.
        /// </summary>
        private System.Timers.Timer _checkForInactiveProvidersTimer = new System.Timers.Timer();
        /// <summary>
        /// Serializes instance selection in ExecuteProviderServiceMethod so the queued-count
        /// increment of one caller is visible to the next caller before it ranks the instances.
        /// </summary>
        private object selectProvLock = new object();

        /// <summary>
        /// Keys compare case-insensitively with the invariant culture, so provider names differing
        /// only in case map to one entry.
        /// </summary>
        internal ConcurrentDictionary<string, AddInProcess> FileOperationProvider_to_CurrentAddInProcess = new ConcurrentDictionary<string, AddInProcess>(StringComparer.InvariantCultureIgnoreCase);

        /// <summary>
        /// Uses the same case-insensitive keying as FileOperationProvider_to_CurrentAddInProcess.
        /// </summary>
        internal ConcurrentDictionary<string, DateTime> FileOperationProvider_to_LastServiceAccess = new ConcurrentDictionary<string, DateTime>(StringComparer.InvariantCultureIgnoreCase);

        /// <summary>
        /// Creates empty maps and starts the inactivity timer at once; its handler returns without
        /// work until InitializationStatus reports success, so ticks before initialization change
        /// nothing.
        /// </summary>
        internal CoreOperationManager()
        {
            _availableFileOperationProvider_id_to_Cfg = new Dictionary<Guid, FileOperationProviderConfiguration>();
            _availableFileOperationProvider_id_to_Tokens = new Dictionary<Guid, AddInToken>();
            _fileOperationProvider_id_to_filteredOutInstances = new ConcurrentDictionary<Guid, ConcurrentBag<FileOperationProvider>>();
            _fileOperationProvider_id_to_instances = new ConcurrentDictionary<Guid, ConcurrentBag<FileOperationProvider>>();
            _fileService_type_to_cfgs = new ConcurrentDictionary<Type, ConcurrentBag<FileServiceConfiguration>>();
            _fileOperationProviderServiceId_to_serviceCfg = new ConcurrentDictionary<FileOperationProviderServiceId, FileServiceConfiguration>();
            _fileOperationProviderServiceId_to_properties = new ConcurrentDictionary<FileOperationProviderServiceId, List<ProviderProperty>>();
            _property_to_services = new ConcurrentDictionary<ProviderProperty, ConcurrentDictionary<Guid, FileService>>();
            _allProviderProperties = new List<ProviderProperty>();
            // Relative pipeline and lookup paths in SetInitializationSettings are resolved against
            // this base directory.
            ApplicationRoot = AppDomain.CurrentDomain.SetupInformation.ApplicationBase;
            _checkForInactiveProvidersTimer.Elapsed += CheckForInactiveProviders;
            _checkForInactiveProvidersTimer.Interval = 30000; // check every 30secs
            // AutoReset true makes the timer fire every 30 seconds until it is disabled, rather
            // than once.
            _checkForInactiveProvidersTimer.AutoReset = true;
            _checkForInactiveProvidersTimer.Enabled = true;
            // Static event subscription: when a FileOperationProvider raises it with fresh
            // FileService objects, UpdatePropertyToServiceMap swaps them into
            // _property_to_services.
            FileOperationProvider.UpdatePropertyToServiceMap += UpdatePropertyToServiceMap;
        }

        internal string ApplicationRoot { get; private set; }

        /// <summary>
        /// Absolute path of an existing directory once SetInitializationSettings succeeds; null
        /// before that.
        /// </summary>
        internal string PipelineDirectory { get; private set; }

        internal InitializationSettings Settings { get; private set; }

        /// <summary>
        /// A deferred Distinct query over the list built in SetInitializationSettings, holding only
        /// directories that existed at that time.
        /// </summary>
        internal IEnumerable<string> ProviderLookupPaths { get; private set; }

        /// <summary>
        /// Accepts settings once: later calls return false and change nothing. A null argument
        /// falls back to defaults built from ApplicationRoot. A missing or unresolvable pipeline
        /// directory is logged and rethrown, while bad lookup paths are only logged and skipped.
        /// Must run before LoadFileOperationProviders, which reads Settings, PipelineDirectory and
        /// ProviderLookupPaths.
        /// </summary>
        internal bool SetInitializationSettings(InitializationSettings settings)
        {
            if (Settings != null)
                return false;

            // Runs before any add-in is activated, so identity records left from earlier processes
            // are cleared before new ones are written.
            ClearAllOrphanedAddinProcessIdentities();

            Settings = settings ?? new InitializationSettings(ApplicationRoot);
            string msg = $"PipelineDirectory: {PipelineDirectory} ";
            try
            {
                PipelineDirectory = Environment.ExpandEnvironmentVariables(Settings.PipelineDirectory);
                if (!Path.IsPathRooted(Settings.PipelineDirectory))
                {
                    PipelineDirectory = Path.Combine(ApplicationRoot, PipelineDirectory);
                }

                // Example: with ApplicationRoot C:\App\ and a setting of ..\Pipeline, the combine
                // gives C:\App\..\Pipeline and GetFullPath normalizes it to C:\Pipeline.
                PipelineDirectory = Path.GetFullPath(PipelineDirectory);

                if (!Directory.Exists(PipelineDirectory))
                {
                    // Thrown inside the try so the catch logs it with context before rethrowing;
                    // Settings is already assigned at this point, so a second call returns false
                    // instead of retrying.
                    throw new DirectoryNotFoundException(string.Format(Resource.SetInitializationSettingEx_PipelineNotExist, PipelineDirectory));
                }

                JalvirexRollingLog.Instance.LogInformation(msg);
            }
            catch (System.Exception ex)
            {
                // The wrapper only adds context to the log entry; the original exception is what
                // the rethrow passes to the caller.
                JalvirexRollingLog.Instance.LogError(new System.Exception(msg, ex));
                throw;
            }

            // Each lookup path is expanded and resolved like the pipeline directory, but a blank,
            // missing or failing entry is only logged, so one bad path does not stop the others or
            // the initialization.
            var lookupPaths = Settings.ProviderLookupPaths;
            var lPaths = new List<string>();
            foreach (var a in lookupPaths)
            {
                if (string.IsNullOrWhiteSpace(a))
                {
                    JalvirexRollingLog.Instance.LogWarning($"Addin lookup path is empty");
                    continue;
                }

                try
                {
                    var lookupPath = Environment.ExpandEnvironmentVariables(a);
                    if (!Path.IsPathRooted(lookupPath))
                    {
                        lookupPath = Path.Combine(ApplicationRoot, lookupPath);
                    }
                    lookupPath = Path.GetFullPath(lookupPath);
                    if (Directory.Exists(lookupPath))
                    {
                        lPaths.Add(lookupPath);
                        JalvirexRollingLog.Instance.LogInformation($"Addin lookup path: {lookupPath}");
                    }
                    else
                    {
                        JalvirexRollingLog.Instance.LogWarning($"Addin lookup path: {lookupPath} is not found");
                    }
                }
                catch (System.Exception ex)
                {
                    JalvirexRollingLog.Instance.LogError(new System.Exception($"Addin lookup path: {a}", ex));
                }
            }

            // Example: C:\Addins and c:\addins collapse into one entry.
            ProviderLookupPaths = lPaths.Distinct(StringComparer.CurrentCultureIgnoreCase);
            return true;
        }

        /// <summary>
        /// Runs the callback on a thread-pool task and returns without waiting, so initialization
        /// does not block on the listener. Successive events are not guaranteed to reach the
        /// callback in the order they were fired, an exception thrown by the callback stays in the
        /// unobserved task, and the status passed is whatever InitializationStatus holds when the
        /// task runs.
        /// </summary>
        internal static void FireInitializeEvent(string information, List<System.Exception> warningEx = null)
        {
            if (InitializationStatusCallback != null)
            {
                var worker = Task.Run(() =>
                {
                    InitializationStatusCallback(new InitializationStatusArgs(InitializationStatus, information, warningEx));
                });
            }
        }

        /// <summary>
        /// Each step relies on the one before: configurations are matched against the core property
        /// list, tokens are kept only for known configuration ids, and instances need both a
        /// configuration and a token.
        /// </summary>
        internal void LoadFileOperationProviders()
        {
            LogMessageBeginAndEnd.Execute(() =>
            {
                FireInitializeEvent(Resource.CoreOpMgrLoadProvPropMsg);
                LoadManagerProviderProperties();

                FireInitializeEvent(Resource.CoreOpMgrLoadFileOpProvConfigMsg);
                // The returned dictionary replaces the field rather than being merged into it; the
                // instance dictionary below is replaced the same way.
                _availableFileOperationProvider_id_to_Cfg = LoadFileOperationProviderConfigurations();

                FireInitializeEvent(Resource.CoreOpMgrLoadFileOpProvInstInfoMsg);
                LoadFileOperationProviderTokens();

                FireInitializeEvent(Resource.CoreOpMgrCreateFileOpProvInstMsg);
                _fileOperationProvider_id_to_instances = CreateFileOperationProviderInstances();
            });
        }

        /// <summary>
        /// Exposes the shared list itself, so callers see properties added by later loading steps.
        /// </summary>
        internal IEnumerable<ProviderProperty> AllProviderProperties => _allProviderProperties;

        /// <summary>
        /// Static, so all managers share one status; writes go through Interlocked.Exchange and
        /// reads cast the current int.
        /// </summary>
        internal static InitializationStatus InitializationStatus
        {
            get { return (InitializationStatus)_statusInt; }
            set { Interlocked.Exchange(ref _statusInt, (int)value); }
        }


        /// <summary>
        /// Set by the host to receive status events; while it is null, FireInitializeEvent does
        /// nothing.
        /// </summary>
        internal static Action<InitializationStatusArgs> InitializationStatusCallback
        {
            get;
            set;
        }

        /// <summary>
        /// Finds the shared property by its id, sets its value, and on success pushes it to the
        /// core property manager (for core properties) and to every FileService registered for it.
        /// Returns false for an unknown id or when SetValue rejects the value, and in that case
        /// nothing is pushed.
        /// </summary>
        internal bool UpdateProviderProperty(Guid propertyId, string value)
        {
            var returnValue = false;
            var index = _allProviderProperties.IndexOf(propertyId);
            if (index >= 0)
            {
                var property = _allProviderProperties[index];
                returnValue = property.SetValue(value);
                if (returnValue)
                {
                    if (property.IsCoreMgrProperty)
                    { // Update the property manager if this is a core property, and the value has been set
                        _providerPropsMgr.UpdateProperties(new sdk.ProviderPropertyDefinition[] { property.CommonUtilsProperty }, new List<string> { value });
                    }

                    // Services appear here only after an instance is created or repaired; a value
                    // set earlier still reaches them because SetProperties receives this same
                    // shared object.
                    if (_property_to_services.TryGetValue(property, out var servicesById) == true)
                    {
                        foreach (var service in servicesById.Values)
                        {
                            service.UpdateProperties(new List<ProviderProperty> { property });
                        }
                    }
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Resolves a property through the core property manager with the caller's input values
        /// applied. When removeInputPropIfFound is set and the name is a provider property, the key
        /// is removed from inputProps, so the caller's dictionary is changed in place.
        /// </summary>
        internal sdk.ProviderPropertyValue GetProviderPropertyValue(string providerPropertyName, IDictionary<string, string> inputProps, bool removeInputPropIfFound)
        {
            // This is a snapshot assumption that the _providerPropsMgr will not change during execution
            var retValue = _providerPropsMgr.GetInstance(inputProps).GetProperty(providerPropertyName);
            if (removeInputPropIfFound == true && retValue.IsProviderProperty == true)
            {
                inputProps.Remove(providerPropertyName);
            }

            return retValue;
        }

        /// <summary>
        /// Returns null for an unknown service id instead of throwing.
        /// </summary>
        internal FileServiceConfiguration GetFileServiceConfiguration(FileOperationProviderServiceId providerOperationId)
        {
            _fileOperationProviderServiceId_to_serviceCfg.TryGetValue(providerOperationId, out FileServiceConfiguration fileSrvCfg);
            return fileSrvCfg;
        }

        internal void GetFileServiceConfigurations<T>(SourceFile file, out IEnumerable<FileServiceConfiguration> enabledCfgs, out IEnumerable<FileServiceConfiguration> disabledCfgs) where T : class 
            => GetFileServiceConfigurationsByExtension<T>(file.FileExtension, out enabledCfgs, out disabledCfgs);

        /// <summary>
        /// Splits the configurations registered for T into enabled ones (provider and service both
        /// True, extension supported) and disabled ones (extension supported, provider or service
        /// False). Only the file-property and file-reference configuration types get an enabled
        /// list, ordered by Priority; any other T gets an empty one. The results are deferred
        /// queries over the live bag and are evaluated when the caller enumerates them.
        /// </summary>
        internal void GetFileServiceConfigurationsByExtension<T>(string extension, out IEnumerable<FileServiceConfiguration> enabledCfgs, out IEnumerable<FileServiceConfiguration> disabledCfgs) where T : class
        {
            var fileServiceType = typeof(T);

            if (!_fileService_type_to_cfgs.TryGetValue(fileServiceType, out ConcurrentBag<FileServiceConfiguration> fileSrvCfgs))
            {
                // No configuration is registered for T, so both outputs are empty.
                enabledCfgs = new ConcurrentBag<FileServiceConfiguration>();
                disabledCfgs = new ConcurrentBag<FileServiceConfiguration>();
            }
            else
            {
                var enCfgs = fileSrvCfgs.Where(fileSrvCfg => fileSrvCfg.ParentFileOperationProviderCfg.Enabled.Value == EnabledStatus.True).Where(fileSrvCfg => fileSrvCfg.Enabled.Value == EnabledStatus.True).Where(fileSrvCfg => fileSrvCfg.IsSupportedExtension(extension));

                if (enCfgs.Any())
                {
                    if (fileServiceType == typeof(jalvirex.FileOperationProviders.HostViews.FileProperties.IFilePropertyServiceConfiguration))
                    {
                        enabledCfgs = enCfgs.OrderBy(x => x.Priority);

                    }
                    else if (fileServiceType == typeof(jalvirex.FileOperationProviders.HostViews.References.IFileReferenceServiceConfiguration))
                    {
                        enabledCfgs = enCfgs.OrderBy(x => x.Priority);

                    }
                    else
                    {
                        enabledCfgs = new ConcurrentBag<FileServiceConfiguration>();
                    }
                }
                else
                {
                    enabledCfgs = new ConcurrentBag<FileServiceConfiguration>();
                }

                // Example: a provider set False whose service is True still lands here, because
                // either flag being False disables the service.
                var disCfgs = fileSrvCfgs.Where(fileSrvCfg => fileSrvCfg.IsSupportedExtension(extension)).Where(fileSrvCfg => fileSrvCfg.ParentFileOperationProviderCfg.Enabled.Value == EnabledStatus.False || fileSrvCfg.Enabled.Value == EnabledStatus.False);

                disabledCfgs = disCfgs;
            }
        }

        /// <summary>
        /// Setting True creates instances only when the provider has none yet, and that creation
        /// throws if no token is known. Setting False leaves existing instances in place; for
        /// load-on-demand providers the inactivity timer unloads those with no active execution.
        /// Either way the change time is recorded for CheckForUpdatedProviders.
        /// </summary>
        internal bool UpdateProviderEnabled(Guid providerId, EnabledStatus status)
        {
            if (_availableFileOperationProvider_id_to_Cfg.TryGetValue(providerId, out var fileOpProviderCfg))
            {
                fileOpProviderCfg.Enabled.Value = status;
                if (status == EnabledStatus.True)
                {
                    if (!_fileOperationProvider_id_to_instances.TryGetValue(providerId, out ConcurrentBag<FileOperationProvider> fileOpProviderInstances))
                    {
                        // Passing the live dictionary lets the new instances be added to it
                        // directly.
                        CreateFileOperationProviderInstance(fileOpProviderCfg, _fileOperationProvider_id_to_instances);
                    }
                }
            }
            else
            {
                return false;
            }

            RecordProviderConfigUpdateTime(fileOpProviderCfg.Id);

            return true;
        }

        /// <summary>
        /// Changes only the reference service's flag and records the change time; the provider must
        /// have a reference service configuration.
        /// </summary>
        internal bool UpdateFileReferenceServiceEnable(Guid providerId, EnabledStatus status)
        {
            if (_availableFileOperationProvider_id_to_Cfg.TryGetValue(providerId, out var fileOpProviderCfg))
            {
                fileOpProviderCfg.FileReferenceServiceCfg.Enabled.Value = status;
            }
            else
            {
                return false;
            }

            RecordProviderConfigUpdateTime(fileOpProviderCfg.Id);

            return true;
        }

        /// <summary>
        /// Read by the next timer tick. No change time is recorded here, so
        /// CheckForUpdatedProviders does not list this edit.
        /// </summary>
        internal bool UpdateUnloadAfterMinutesOfInactivities(Guid providerId, int minute)
        {
            if (_availableFileOperationProvider_id_to_Cfg.TryGetValue(providerId, out var fileOpProviderCfg))
            {
                fileOpProviderCfg.UnloadAfterMinutesofInactivity.Value = minute;
            }
            else
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Resizes a provider's instance pool to the requested count under a lock on the
        /// configuration's Instances item, so resizes of one provider run one at a time. Returns
        /// false when the provider has no instance bag or configuration, or when the bag was
        /// replaced by someone else during the shrink.
        /// </summary>
        internal bool UpdateInstances(Guid providerId, int instances)
        {
            FileOperationProviderConfiguration providerCfg;

            if (!_fileOperationProvider_id_to_instances.TryGetValue(providerId, out ConcurrentBag<FileOperationProvider> fileOpProviderInstances))
            {
                return false;
            }
            else
            {
                if (_availableFileOperationProvider_id_to_Cfg.TryGetValue(providerId, out providerCfg))
                {
                    lock (providerCfg.Instances)
                    {
                        if (providerCfg.Instances.Value < instances)
                        {
                            // Example: configured 2, requested 5, one instance waiting in the
                            // filtered-out bag: that one is moved back and instancesToAdd drops
                            // from 3 to 2, which are then created.
                            int instancesToAdd = instances - providerCfg.Instances.Value;

                            //try to pull them from the defunkt instance list
                            if (_fileOperationProvider_id_to_filteredOutInstances.TryGetValue(providerId, out ConcurrentBag<FileOperationProvider> defunctFileOpProviderInstances))
                            {
                                while (instancesToAdd > 0 && defunctFileOpProviderInstances.TryTake(out FileOperationProvider fOpAdd))
                                {
                                    fileOpProviderInstances.Add(fOpAdd);
                                    instancesToAdd--;
                                }
                            }

                            //add any notloaded ones
                            if (instancesToAdd > 0)
                            {
                                var logProps = new Dictionary<string, object> { { "Id", providerCfg.Id }, { "Name", providerCfg.DisplayName } };
                                // The token is only needed for activation; these instances are
                                // created unloaded, and repair looks the token up again itself.
                                var fopToken = _availableFileOperationProvider_id_to_Tokens.Where(availableProvider => availableProvider.Key.Equals(providerCfg.Id)).Select(availableProvider => availableProvider.Value)?.FirstOrDefault();

                                // New instances are created unloaded (loadProvider false), each
                                // with its own unstarted process, and are activated on first use
                                // by RepairFileOperationProvider.
                                CreateFopInstance(providerCfg, _fileOperationProvider_id_to_instances, logProps, fopToken, false, instancesToAdd);
                            }

                            providerCfg.Instances.Value = instances;
                        }
                        else
                        {
                            //toss the loadFailures bc we have a chance to get it right
                            var orderedInstancesByPriorty = fileOpProviderInstances
                                                                .Where(opsProvider => opsProvider.Status != StatusType.LoadFailure)
                                                                .OrderBy(opsProvider => opsProvider.QueuedServiceExecutionCount)
                                                                .ThenBy(opsProvider => opsProvider.Status)
                                                                .ThenBy(opsProvider => opsProvider.LastUse);

                            // Equal counts also reach this branch and move nothing. The ranking
                            // matches ExecuteProviderServiceMethod's choice, so the least busy
                            // instances are kept and the busiest ones are moved out. Example:
                            // configured 4, requested 1: the first ranked instance stays and the
                            // last three go to the filtered-out bag.
                            var keepInstances = new ConcurrentBag<FileOperationProvider>(orderedInstancesByPriorty.Take(instances));
                            var removeInstances = new ConcurrentBag<FileOperationProvider>(orderedInstancesByPriorty.Reverse().Take(providerCfg.Instances.Value - instances));

                            // Moved instances keep running until the timer finds them with no
                            // active execution.
                            if (_fileOperationProvider_id_to_filteredOutInstances.TryGetValue(providerId, out ConcurrentBag<FileOperationProvider> removedFileOpProviderInstances))
                            {
                                foreach (var removeFop in removeInstances)
                                {
                                    removedFileOpProviderInstances.Add(removeFop);
                                }
                            }
                            else
                            {
                                _fileOperationProvider_id_to_filteredOutInstances.TryAdd(providerId, removeInstances);
                            }

                            // TryUpdate swaps only if the stored bag is still the one read at the
                            // start; otherwise false is returned and the configured count is left
                            // unchanged.
                            if (!_fileOperationProvider_id_to_instances.TryUpdate(providerId, keepInstances, fileOpProviderInstances))
                            {
                                return false;
                            }
                            providerCfg.Instances.Value = instances;
                        }
                    }
                }
                else
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Sets the reference service's priority, which orders enabled reference configurations in
        /// GetFileServiceConfigurationsByExtension; no change time is recorded.
        /// </summary>
        internal bool UpdatePriority(Guid providerId, int priority)
        {
            if (_availableFileOperationProvider_id_to_Cfg.TryGetValue(providerId, out var fileOpProviderCfg))
            {
                fileOpProviderCfg.FileReferenceServiceCfg.Priority.Value = priority;
            }
            else
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// ToList stores a copy, so later changes to the caller's collection do not affect the
        /// configuration.
        /// </summary>
        internal bool UpdateFilterExtensions(Guid providerId, IEnumerable<string> filterExtensions)
        {
            if (!_availableFileOperationProvider_id_to_Cfg.TryGetValue(providerId, out var fileOpProviderCfg))
            {
                return false;
            }

            fileOpProviderCfg.FileReferenceServiceCfg.FilteredExtensions.Value = filterExtensions.ToList();
            RecordProviderConfigUpdateTime(fileOpProviderCfg.Id);

            return true;
        }

        /// <summary>
        /// Forwards the custom configuration to the one instance that ExecuteProviderServiceMethod
        /// selects, not to every instance in the pool. Nothing happens when the provider has no
        /// instances or its property service is disabled or absent, and true is returned whenever
        /// no exception escapes.
        /// </summary>
        internal bool UpdateCustomConfiguration(Guid providerId, jalvirex.FileOperationProviders.HostViews.FileProperties.IFilePropertyServiceCustomConfiguration filePropCustomCfg) 
        {
            this.ExecuteProviderServiceMethod<jalvirex.FileOperationProviders.HostViews.FileProperties.IFilePropertyService>(providerId, (provider) =>
                { 
                if (provider.Provider != null && provider.ProviderCfg != null)
                {
                    if (provider.ProviderCfg.FilePropertyServiceCfg?.Enabled.Value == EnabledStatus.True &&
                        provider.Provider.FilePropertyService != null)
                    {
                        provider.Provider.FilePropertyService.UpdateCustomConfiguration(filePropCustomCfg);
                    }
                }
            });

            return true;
        }

        /// <summary>
        /// Returns null when no instance ran the action or its property service is disabled or
        /// absent; otherwise the value comes from whichever instance the selection picks.
        /// </summary>
        internal jalvirex.FileOperationProviders.HostViews.FileProperties.IFilePropertyServiceCustomConfiguration GetCustomConfiguration(Guid providerId)
        {
            jalvirex.FileOperationProviders.HostViews.FileProperties.IFilePropertyServiceCustomConfiguration retValue = null;
            this.ExecuteProviderServiceMethod<jalvirex.FileOperationProviders.HostViews.FileProperties.IFilePropertyService>(providerId, (provider) =>
            {
                if (provider.Provider != null && provider.ProviderCfg != null)
                {
                    if (provider.ProviderCfg.FilePropertyServiceCfg?.Enabled.Value == EnabledStatus.True &&
                        provider.Provider.FilePropertyService != null)
                    {
                        retValue = provider.Provider.FilePropertyService.GetCustomConfiguration();
                    }
                }
            });

            return retValue;
        }

        /// <summary>
        /// Stores UtcNow for the provider, overwriting any earlier time; the dictionary is created
        /// on the first call.
        /// </summary>
        void RecordProviderConfigUpdateTime(Guid providerCfgId)
        {
            if (_fileOperationProviderId_to_LastUpdateTime == null)
            {
                _fileOperationProviderId_to_LastUpdateTime = new ConcurrentDictionary<Guid, DateTime>();
            }
            _fileOperationProviderId_to_LastUpdateTime.AddOrUpdate(providerCfgId, DateTime.UtcNow, (key, oldValue) => { return DateTime.UtcNow; });

            return;
        }

        /// <summary>
        /// Lists display names of providers whose configuration changed after opStartTime and whose
        /// reference service supports the extension, joined with ", ", or returns null when none
        /// qualify. Stored times are UTC and DateTime comparison ignores Kind, so opStartTime must
        /// also be UTC. Example: providers A and B both edited after the start and both handling
        /// the extension give "A, B".
        /// </summary>
        internal string CheckForUpdatedProviders(string extension, DateTime opStartTime)
        {
            if (_fileOperationProviderId_to_LastUpdateTime == null || _fileOperationProviderId_to_LastUpdateTime.Count == 0)
            {
                return null;
            }

            // find those provider cfgs that have been updated since the operation time
            // but are supporting the included extension
            System.Text.StringBuilder txtForProviders = new System.Text.StringBuilder();
            foreach (var idToUpdatedTimePair in _fileOperationProviderId_to_LastUpdateTime.Where(idToUpdatedTimePair => idToUpdatedTimePair.Value > opStartTime && _availableFileOperationProvider_id_to_Cfg.ContainsKey(idToUpdatedTimePair.Key)))
            {
                var opsCfg = _availableFileOperationProvider_id_to_Cfg[idToUpdatedTimePair.Key];
                if (opsCfg != null && opsCfg.FileReferenceServiceCfg != null && opsCfg.FileReferenceServiceCfg.IsSupportedExtension(extension))
                {
                    if (txtForProviders.Length > 0)
                    {
                        txtForProviders.Append(", ");
                    }

                    txtForProviders.Append(opsCfg.DisplayName);
                }
            }

            if (txtForProviders.Length != 0)
            {
                return txtForProviders.ToString();
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// operationProviderServiceId is the key of _fileOperationProvider_id_to_instances, so
        /// callers pass the provider id. Returns without running the action when the provider has
        /// no instances or the chosen instance has no service T; otherwise runs it on one instance,
        /// under a per-service named lock when the service is not thread-safe.
        /// </summary>
        internal void ExecuteProviderServiceMethod<T>(Guid operationProviderServiceId, Action<FileOperationProvider> executeMethodAction) where T : class
        {
            ConcurrentBag<FileOperationProvider> fOpProviders = null;
            if (!_fileOperationProvider_id_to_instances.TryGetValue(operationProviderServiceId, out fOpProviders))
            {
                return;
            }

            FileOperationProvider fileOperationProvider;

            lock (selectProvLock)
            {
                // Selection skips LoadFailure instances, then prefers the fewest queued
                // executions, then Status order, then the oldest LastUse. Example: A with 2 queued
                // and B with 0 queued gives B; two instances with 0 queued and equal status go to
                // the one used longest ago.
                fileOperationProvider = fOpProviders.Where(opsProvider => opsProvider.Status != StatusType.LoadFailure)
                                                    .OrderBy(opsProvider => opsProvider.QueuedServiceExecutionCount)
                                                    .ThenBy(opsProvider => opsProvider.Status)
                                                    .ThenBy(opsProvider => opsProvider.LastUse)
                                                    .FirstOrDefault();

                if (fileOperationProvider == null)
                {
                    // Thrown when the bag is empty, for example after a shrink to zero, or when
                    // every instance has a LoadFailure status.
                    throw new Exception(Resource.ExecuteProviderServiceEx_ProviderNotAvailable);
                }
                else if (fileOperationProvider.Status == StatusType.LoadFailure)
                {
                    throw fileOperationProvider.LoadFailureException;
                }

                // The queued count is raised inside the lock so a concurrent caller ranks this
                // instance as busier; it is lowered again when the service is missing or after the
                // action finishes.
                fileOperationProvider.AdjustQueuedProviderServiceExecutionCount(FileOperationProvider.AdjustCount.Increment);

                fileOperationProvider.UpdateLastUse();
            }

            // Runs outside the selection lock but under a per-provider named lock; an instance
            // that is not Loaded, such as one created unloaded, is activated here.
            RepairFileOperationProvider(fileOperationProvider);

            // When no service T is available on this instance, the queued count is lowered and the
            // call ends without running the action.
            FileService  fileService = fileOperationProvider.GetFileService<T>();

            if (fileService == null)
            {
                fileOperationProvider.AdjustQueuedProviderServiceExecutionCount(FileOperationProvider.AdjustCount.Decrement);
                return;
            }

            // Thread-safe services run without further locking; the finally lowers both counts
            // even when the action throws, which keeps the timer's active-count check and the
            // selection ranking accurate.
            if (fileService.ThreadSafe)
            {
                try
                {
                    fileOperationProvider.AdjustActiveProviderServiceExecutionCount(FileOperationProvider.AdjustCount.Increment);
                    executeMethodAction(fileOperationProvider);
                }
                finally
                {
                    fileOperationProvider.AdjustQueuedProviderServiceExecutionCount(FileOperationProvider.AdjustCount.Decrement);
                    fileOperationProvider.AdjustActiveProviderServiceExecutionCount(FileOperationProvider.AdjustCount.Decrement);
                }
            }
            else
            {
                NamedLock namedLock;
                // Non-thread-safe services are serialized by the service's IdString across all
                // callers; the NamedLock is disposed when the block ends.
                lock (namedLock = _namedlocker.GetLock(fileService.IdString))
                {
                    using (namedLock)
                    {
                        try
                        {
                            // Assume adding the Guid corresponding to the provider service, is a way to force a service to be thread safe/single threaded.
                            fileOperationProvider.AdjustActiveProviderServiceExecutionCount(FileOperationProvider.AdjustCount.Increment);
                            executeMethodAction(fileOperationProvider);
                        }
                        finally
                        {
                            fileOperationProvider.AdjustQueuedProviderServiceExecutionCount(FileOperationProvider.AdjustCount.Decrement);
                            fileOperationProvider.AdjustActiveProviderServiceExecutionCount(FileOperationProvider.AdjustCount.Decrement);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Serializes calls by source file name before routing, so two operations on the same file
        /// name run one after another whatever the service; different file names still run in
        /// parallel.
        /// </summary>
        internal void ExecuteProviderServiceMethod<T>(SourceFile srcFile, Guid operationProviderServiceId, Action<FileOperationProvider> executeMethodAction) where T : class
        {
            NamedLock namedLock;
            lock (namedLock = _namedlocker.GetLock(srcFile.Name))
            {
                using (namedLock)
                {
                    this.ExecuteProviderServiceMethod<T>(operationProviderServiceId, executeMethodAction);
                }
            }
        }

        /// <summary>
        /// Runs the action against service S on the given instance and retries once after a
        /// RemotingException, first marking the instance RemoteExCaught and repairing it; a second
        /// failure is not retried. Every failure, including a failed repair, is wrapped in a
        /// ProviderException whose message is exceptionMessage formatted with the provider's
        /// display name as argument 0 and exceptionFormatArgs after it.
        /// </summary>
        internal T RetryableServiceCall<T, S>(FileOperationProvider fileOperationProvider, Dictionary<string, string> serviceCallProperties, Func<S, T> action, string exceptionMessage, params object[] exceptionFormatArgs) where S : class
        {
            try
            {
                try
                {
                    S service = fileOperationProvider.GetFileServiceInterface<S>();
                    return action(service);
                }
                catch (System.Runtime.Remoting.RemotingException rex)
                {
                    try
                    {
                        // The RemoteExCaught status keeps RepairFileOperationProvider from taking
                        // its early return for Loaded instances, so the process check and
                        // reactivation run.
                        fileOperationProvider.Status = StatusType.RemoteExCaught;
                        RepairFileOperationProvider(fileOperationProvider);
                    }
                    catch(System.Exception lfex)
                    {
                        // Keeps the repair error's message but attaches the original remoting
                        // exception as inner; the outer catch then wraps it again in a
                        // ProviderException.
                        throw new System.Exception(lfex.Message, rex);
                    }

                    // NOTE: Do not allow Exit command in retried attempts
                    if (serviceCallProperties != null)
                    {
                        // The removal changes the caller's dictionary in place, so the key stays
                        // removed after this call returns.
                        if (serviceCallProperties.ContainsKey("Operation.ExitProviderProcess"))
                            serviceCallProperties.Remove("Operation.ExitProviderProcess");
                    }

                    S service = fileOperationProvider.GetFileServiceInterface<S>();
                    return action(service);
                }
            }
            catch (System.Exception ex)
            {
                // Example: exceptionMessage "{0} failed on {1}" with args ["x.dat"] becomes "Name
                // failed on x.dat" for a provider whose display name is Name.
                var argList = new List<object>(exceptionFormatArgs);
                argList.Insert(0, fileOperationProvider.DisplayName);

                // A PipelineException is replaced by its inner exception so the ProviderException
                // carries the provider's own error.
                if (ex is JALVIREX.AddInFramework.Common.PipelineException)
                {
                    ex = ex.InnerException;
                }
                throw new ProviderException(fileOperationProvider, typeof(S), string.Format(System.Globalization.CultureInfo.CurrentCulture, exceptionMessage, argList.ToArray()), ex);
            }
        }

        /// <summary>
        /// These four callbacks must be assigned before LoadFileOperationProviders; each receives
        /// an object built from the add-in's defaults and returns the one to use from then on.
        /// </summary>
        internal Func<FileOperationProviderConfiguration, FileOperationProviderConfiguration> GetSavedFileOperationProviderConfiguration { private get; set; }

        internal Func<FileReferenceServiceConfiguration, FileReferenceServiceConfiguration> GetSavedFileReferenceServiceConfiguration { private get; set; }

        internal Func<FilePropertyServiceConfiguration, FilePropertyServiceConfiguration> GetSavedFilePropertyServiceConfiguration { private get; set; }

        internal Func<List<ProviderProperty>, List<ProviderProperty>> GetSavedCoreProperties { private get; set; }

        /// <summary>
        /// Builds the core property manager from the core property defaults after
        /// GetSavedCoreProperties has had a chance to substitute stored values. Each property also
        /// gets an sdk definition in CommonUtilsProperty, which UpdateProviderProperty later hands
        /// to the manager, and is added to _allProviderProperties once. When the callback returns
        /// null, the manager is created with no properties.
        /// </summary>
        private void LoadManagerProviderProperties()
        {
            LogMessageBeginAndEnd.Execute(() =>
            {
                // First with the hard-coded CoreProviderProperties or the previously stored.
                var coreProvProps = CoreProviderProperties.Array;
                var savedProps = GetSavedCoreProperties(coreProvProps.ToCoreProviderPropertyArray());
                var coreProperties = new List<sdk.ProviderPropertyDefinition>(); // Core Utils representation, used for the property manager
                var propertyDefaultValues = new List<string>();
                if (savedProps != null) // Don't do anything if we don't have to!
                {
                    foreach (var prop in savedProps)
                    {
                        var propToAdd = new sdk.ProviderPropertyDefinition(prop.Property.Name, prop.Property.Id, prop.Property.DataType, prop.Property.Description, prop.Property.IsPublic, prop.Property.ReadOnly, prop.Property.DefaultValue, new sdk.ProviderPropertyResultDefinition(prop.Property.ResultPropertyName, prop.Property.ResultDataType, prop.Property.ResultIsGlobal));
                        prop.CommonUtilsProperty = propToAdd;
                        coreProperties.Add(propToAdd);
                        // Default values are added in the same order as the definitions, so the
                        // manager can pair them by position.
                        propertyDefaultValues.Add(prop.Property.DefaultValue);
                        if (!_allProviderProperties.Contains(prop))
                        {
                            _allProviderProperties.Add(prop);
                        }
                    }
                }

                // Second with the passed in properties, these are always dynamic
                _providerPropsMgr = new sdk.ProviderPropertyManager(coreProperties.ToArray(), propertyDefaultValues);
            });
        }

        /// <summary>
        /// Merges a service's properties into operationsProperties, using the shared object for any
        /// property already known and registering unknown ones globally, so one property never
        /// exists as two objects. Example: the shared list holds P1 and a service lists an equal P1
        /// and a new P2: the shared P1 is appended if the list lacks it, and P2 is registered and
        /// appended.
        /// </summary>
        private void ExtractProviderProperties(IEnumerable<ProviderProperty> referenceProps,
                                               ref List<ProviderProperty> operationsProperties)
        {
            foreach (var prop in referenceProps)
            {
                var index = _allProviderProperties.IndexOf(prop);
                if (index < 0)
                {
                    _allProviderProperties.Add(prop);
                    operationsProperties.Add(prop);
                }
                else if (operationsProperties.Contains(prop) == false)
                {
                    operationsProperties.Add(_allProviderProperties[index]);
                }
            }
        }

        /// <summary>
        /// Activates every configuration add-in in one shared add-in process, wraps each through
        /// the saved-configuration callbacks, registers its reference and property service
        /// configurations, and then builds each service's merged property list. A token that
        /// activates to null or repeats an id is logged and skipped; one that throws is also
        /// skipped and shuts the shared process, so the next token starts a new one.
        /// </summary>
        private Dictionary<Guid, FileOperationProviderConfiguration> LoadFileOperationProviderConfigurations()
        {
            Dictionary<Guid, FileOperationProviderConfiguration> availableFileOperationsProviderConfigurations = new Dictionary<Guid, FileOperationProviderConfiguration>();
            LogMessageBeginAndEnd.Execute(() =>
            {

                //References: https://msdn.microsoft.com/en-us/library/system.addin.hosting.addintoken.aspx
                var tokens = new List<AddInToken>();

                try
                {
                    // The search runs on a thread-pool task and is waited for; any failure,
                    // including one surfaced by Wait, is logged and leaves the token list empty.
                    var worker = Task.Run(() =>
                    {
                        tokens = AddInStore.FindAddIns(typeof(jalvirex.FileOperationProviders.HostViews.IFileOperationProviderConfiguration),
                            PipelineDirectory,
                            ProviderLookupPaths.ToArray()).ToList();
                    });

                    worker.Wait();
                }
                catch (System.Exception ex)
                {
                    JalvirexRollingLog.Instance.LogError(ex.ToString());
                }

                foreach (var token in tokens)
                {
                    jalvirex.FileOperationProviders.HostViews.IFileOperationProviderConfiguration cfgInstance = null;
                    // The shared configuration process is created lazily, so it is recreated after
                    // a failure cleared it.
                    if (_AddInProcessForConfigurations == null)
                    {
                        _AddInProcessForConfigurations = new AddInProcess();
                    }
                    FileOperationProviderConfiguration fileOperationCfg = null;
                    Dictionary<string, object> logProps = new Dictionary<string, object>();
                    try
                    {
                        // test for correct addin environment type
                        new AddInEnvironment(AppDomain.CurrentDomain);

                        logProps.Add("Name", token.Name);
                        LogMessageBeginAndEnd.Execute(() =>
                        {
                            // Activation loads the configuration add-in into the shared external
                            // process and starts that process if it is not yet running.
                            cfgInstance = token.Activate<jalvirex.FileOperationProviders.HostViews.IFileOperationProviderConfiguration>(_AddInProcessForConfigurations, AddInSecurityLevel.Host);
                            WriteAddInProcessIdentity(cfgInstance, "FileOperationProviderConfiguration", "Hosts all JALVIREX provider cfgs", "", null);
                        }, $"IFileOperationProviderConfiguration Activate: {token.Name}");

                        if (cfgInstance == null)
                        {
                            JalvirexRollingLog.Instance.LogError($"Configuration Instance {token.Name} failed to initialize!");
                            continue;
                        }

                        // The first configuration with a given id wins; later ones are logged and
                        // dropped.
                        if (availableFileOperationsProviderConfigurations.ContainsKey(cfgInstance.UniqueId))
                        {
                            // Duplicate GUIDs indicates a problem in provider design
                            JalvirexRollingLog.Instance.LogError($"Duplicate File Operation Provider Cfg id found: {cfgInstance.UniqueId}");
                            continue;
                        }

                        fileOperationCfg = GetSavedFileOperationProviderConfiguration(new FileOperationProviderConfiguration(cfgInstance));
                        logProps.Add("Id", fileOperationCfg.Id.ToString());
                        // ReferenceService and PropertyService can be null to allow for provider that does not support one or the other
                        jalvirex.FileOperationProviders.HostViews.References.IFileReferenceServiceConfiguration referenceServiceCfg = cfgInstance.FileReferenceServiceConfiguration;
                        if (referenceServiceCfg != null)
                        {
                            var refCfg = GetSavedFileReferenceServiceConfiguration(new FileReferenceServiceConfiguration(fileOperationCfg, fileOperationCfg.Id, fileOperationCfg.DisplayName, referenceServiceCfg));
                            fileOperationCfg.FileReferenceServiceCfg = refCfg;

                            var serviceType = refCfg.FileServiceConfigurationType;

                            // GetOrAdd groups configurations of the same service type across
                            // providers; this bag is what GetFileServiceConfigurationsByExtension
                            // filters.
                            var fservCfg = _fileService_type_to_cfgs.GetOrAdd(serviceType, new ConcurrentBag<FileServiceConfiguration>());
                            fservCfg.Add(refCfg);
                            _fileOperationProviderServiceId_to_serviceCfg.TryAdd(refCfg.ServiceId, refCfg);
                            logProps.Add("RefCfg", "True");
                        }

                        jalvirex.FileOperationProviders.HostViews.FileProperties.IFilePropertyServiceConfiguration propertyServiceCfg = cfgInstance.FilePropertyServiceConfiguration;
                        if (propertyServiceCfg != null)
                        {
                            var propCfg = GetSavedFilePropertyServiceConfiguration(new FilePropertyServiceConfiguration(fileOperationCfg, fileOperationCfg.Id, fileOperationCfg.DisplayName, propertyServiceCfg));
                            fileOperationCfg.FilePropertyServiceCfg = propCfg;

                            var servType = propCfg.FileServiceConfigurationType;

                            var fservCfp = _fileService_type_to_cfgs.GetOrAdd(servType, new ConcurrentBag<FileServiceConfiguration>());
                            fservCfp.Add(propCfg);
                            _fileOperationProviderServiceId_to_serviceCfg.TryAdd(propCfg.ServiceId, propCfg);
                            logProps.Add("PropCfg", "True");
                        }

                    }
                    catch (System.Exception ex)
                    {
                        JalvirexRollingLog.Instance.LogError(ex.ToString());
                        ShutdownAddInProcessForConfigurations();
                        continue;
                    }

                    availableFileOperationsProviderConfigurations.Add(fileOperationCfg.Id, fileOperationCfg);

                    JalvirexRollingLog.Instance.LogInformation($"IFileOperationProviderConfiguration created: {token.Name}", logProps);
                }

                // Ends the shared configuration process once every token has been tried; the
                // shutdown runs in the background.
                ShutdownAddInProcessForConfigurations();

                foreach (var c in availableFileOperationsProviderConfigurations)
                {
                    var cfg = c.Value;
                    List<ProviderProperty> fileOpsProviderProperties = cfg.Properties.ToList();

                    // Walks the provider's properties and replaces each one equal to a known
                    // property with the shared object, registering the rest. Example: the provider
                    // lists P1 and P2 and P1 is already known: this list's copy of P1 is swapped
                    // for the shared P1, and P2 is added to the shared list.
                    for (int i = fileOpsProviderProperties.Count - 1; i >= 0; i--)
                    {
                        var property = fileOpsProviderProperties[i];
                        var index = _allProviderProperties.IndexOf(property);
                        if (index < 0)
                        {
                            _allProviderProperties.Add(property);
                        }
                        else
                        {
                            fileOpsProviderProperties[i] = _allProviderProperties[index];
                        }
                    }

                    var refCfg = cfg.FileReferenceServiceCfg;
                    if (refCfg != null)
                    {
                        IEnumerable<ProviderProperty> referenceProps = refCfg.Properties;
                        ExtractProviderProperties(referenceProps, ref fileOpsProviderProperties);
                        // The same list object is stored for both service ids and then grows with
                        // the property service's properties, so when a provider has both services,
                        // both ids share one list holding the provider, reference and
                        // property-service properties.
                        _fileOperationProviderServiceId_to_properties[refCfg.ServiceId] = fileOpsProviderProperties;
                    }

                    var propCfg = cfg.FilePropertyServiceCfg;
                    if (propCfg != null)
                    {
                        IEnumerable<ProviderProperty> propertyProps = propCfg.Properties;
                        ExtractProviderProperties(propertyProps, ref fileOpsProviderProperties);
                        _fileOperationProviderServiceId_to_properties[propCfg.ServiceId] = fileOpsProviderProperties;
                    }
                }
            });
            return availableFileOperationsProviderConfigurations;
        }

        private void ShutdownAddInProcessForConfigurations()
        {
            var FailedAddInProcessForConfigurations = _AddInProcessForConfigurations;
            _AddInProcessForConfigurations = null;
            // ProcessId is -1 for a process that never started, so there is nothing to shut down;
            // the field is cleared first so later activations create a new process, and errors
            // from the background shutdown are ignored.
            if (FailedAddInProcessForConfigurations != null && FailedAddInProcessForConfigurations.ProcessId != -1)
            {
                var worker = Task.Run(() =>
                {
                    try
                    {
                        FailedAddInProcessForConfigurations.Shutdown();
                    }
                    catch { }
                });
              
            }
        }

        /// <summary>
        /// Finds provider add-in tokens and keeps each one whose qualification UniqueId matches a
        /// loaded configuration, so LoadFileOperationProviderConfigurations must run first. An
        /// exception from the search task propagates to the caller.
        /// </summary>
        private void LoadFileOperationProviderTokens()
        {
            LogMessageBeginAndEnd.Execute(() =>
            {
                //https://msdn.microsoft.com/en-us/library/system.addin.hosting.addintoken.aspx
                var tokens = new List<AddInToken>();

                var worker = Task.Run(() =>
                {
                    tokens = AddInStore.FindAddIns(typeof(jalvirex.FileOperationProviders.HostViews.IFileOperationProvider),
                        PipelineDirectory,
                        ProviderLookupPaths.ToArray()).ToList();
                });

                worker.Wait();

                foreach (var token in tokens)
                {
                    var logProps = new Dictionary<string, object>();
                    logProps.Add("Name", token.Name);
                    // Tokens need qualification data on the add-in segment carrying a UniqueId;
                    // tokens without it are logged and skipped.
                    if (token.QualificationData.TryGetValue(System.AddIn.Pipeline.AddInSegmentType.AddIn, out IDictionary<string, string> qualData) == false)
                    {
                        JalvirexRollingLog.Instance.LogError("IFileOperationProvider Token missing qualification data", logProps);
                        continue;
                    }

                    if (!qualData.TryGetValue("UniqueId", out string uniqueId))
                    {
                        JalvirexRollingLog.Instance.LogError("IFileOperationProvider Token found without a uniqueid", logProps);
                        continue;
                    }

                    logProps.Add("id", uniqueId);

                    //Guid.Empty is considered acceptable

                    var guid = new Guid(uniqueId);
                    // The UniqueId must parse as a Guid, since new Guid throws on other strings;
                    // when several tokens carry the same id, the last one found is kept.
                    if (_availableFileOperationProvider_id_to_Cfg.ContainsKey(guid))
                    {
                        _availableFileOperationProvider_id_to_Tokens[guid] = token;
                        JalvirexRollingLog.Instance.LogInformation($"IFileOperationProvider Token created: {token.Name}", logProps);
                    }
                    else
                    {
                        JalvirexRollingLog.Instance.LogError("IFileOperationProvider Token found without a matching/known file operation provider configuration", logProps);
                    }
                }
            },
            string.Empty);
        }

        /// <summary>
        /// Creates instances for all configurations in parallel, one task per provider, all adding
        /// to one concurrent dictionary; each task logs its own failure so one provider cannot stop
        /// the others, and the method returns once every task has finished.
        /// </summary>
        private ConcurrentDictionary<Guid, ConcurrentBag<FileOperationProvider>> CreateFileOperationProviderInstances()
        {
            ConcurrentDictionary<Guid, ConcurrentBag<FileOperationProvider>> fileOperationProviderInstances = new ConcurrentDictionary<Guid, ConcurrentBag<FileOperationProvider>>();
            LogMessageBeginAndEnd.Execute(() =>
            {
                var tasks = new List<Task>();
                foreach (FileOperationProviderConfiguration fileOperationProviderCfg in _availableFileOperationProvider_id_to_Cfg.Values)
                {
                    // try to instantiate and serve up
                    tasks.Add(Task.Run(() =>
                    {
                        try
                        {
                            CreateFileOperationProviderInstance(fileOperationProviderCfg, fileOperationProviderInstances);
                        }
                        catch (System.Exception ex)
                        {
                            JalvirexRollingLog.Instance.LogError(ex.ToString());
                            return;
                        }
                    }));
                }

                Task.WhenAll(tasks).Wait();
            },
            string.Empty);
            return fileOperationProviderInstances;
        }

        private void CreateFileOperationProviderInstance(FileOperationProviderConfiguration fileOperationProviderCfg, ConcurrentDictionary<Guid, ConcurrentBag<FileOperationProvider>> fileOperationProviderInstances)
        {
            var logProps = new Dictionary<string, object>();
            logProps.Add("Id", fileOperationProviderCfg.Id);
            logProps.Add("Name", fileOperationProviderCfg.DisplayName);
            LogMessageBeginAndEnd.Execute(() =>
            {

                // Disabled providers get no instances and no bag; UpdateProviderEnabled creates
                // them if the provider is enabled later.
                if (fileOperationProviderCfg.Enabled.Value != EnabledStatus.True)
                    return;

                var fopToken = _availableFileOperationProvider_id_to_Tokens.Where(availableProvider => availableProvider.Key.Equals(fileOperationProviderCfg.Id)).Select(availableProvider => availableProvider.Value)?.FirstOrDefault();

                if (fopToken == null)
                {
                    JalvirexRollingLog.Instance.LogError($"Add In Token not found. Id = {fileOperationProviderCfg.Id}", logProps);
                    throw new Exception(string.Format(Resource.FileOperationProviderInstanceEx_AddInTokenNotFound, fileOperationProviderCfg.Id));
                }

                // Providers marked LoadOnDemand get unstarted instances unless the settings force
                // loading everything at start.
                bool loadProvider = (Settings.ForceInitialLoadOfAllProviders || !fileOperationProviderCfg.LoadOnDemand.Value);

                // At least one instance is created: a setting of 0 or -3 gives 1, and 4 gives 4.
                int instances = fileOperationProviderCfg.Instances.Value < 1 ? 1 : fileOperationProviderCfg.Instances.Value;

                JalvirexRollingLog.Instance.LogInformation($"Configured instances to create: {instances} ({fileOperationProviderCfg.DisplayName})", logProps);

                CreateFopInstance(fileOperationProviderCfg, fileOperationProviderInstances, logProps, fopToken, loadProvider, instances);
            },
            "CreateFileOperationProviderInstances Provider=" + fileOperationProviderCfg.DisplayName, JalvirexRollingLog.Instance.RollingLogConfiguration.StandardMessageCategory, string.Empty, EventType.Information, logProps);
        }

        /// <summary>
        /// Creates the requested number of FileOperationProvider wrappers and adds each to the
        /// provider's bag. When loading, each is activated and initialized in an add-in process;
        /// when not, the wrapper holds no add-in and a new unstarted process, and activation waits
        /// for repair.
        /// </summary>
        private void CreateFopInstance(FileOperationProviderConfiguration fileOperationProviderCfg, ConcurrentDictionary<Guid, ConcurrentBag<FileOperationProvider>> fileOperationProviderInstances, Dictionary<string, object> logProps, AddInToken token, bool loadProvider, int instances)
        {
            for (int count = 0; count < instances; count++)
            {
                AddInProcess addinProc = new AddInProcess();
                jalvirex.FileOperationProviders.HostViews.IFileOperationProvider iFileOperationProviderInstance = null;

                if (loadProvider)
                {
                    // With a Single processes setting, an instance created while the bag already
                    // holds one is activated into that existing instance's process, so the loaded
                    // instances share one add-in process.
                    if (fileOperationProviderCfg.Processes.Value == ProcessesType.Single)
                    {
                        //look to see if any other existing instances have a process
                        //if so use it

                        if (fileOperationProviderInstances.TryGetValue(fileOperationProviderCfg.Id, out ConcurrentBag<FileOperationProvider> sharedFileOpProviders) && sharedFileOpProviders.Any())
                        {
                            addinProc = sharedFileOpProviders.First().CurrentAddInProcess;
                        }
                    }

                    LogMessageBeginAndEnd.Execute(() =>
                    {
                        // Activation starts the add-in process if it is not already running and
                        // loads the provider into it.
                        iFileOperationProviderInstance = token.Activate<jalvirex.FileOperationProviders.HostViews.IFileOperationProvider>(addinProc, AddInSecurityLevel.Host);

                        if (iFileOperationProviderInstance != null)
                        {
                            var logger = new CoreLogger(Category.CallFileOperationProvider, Category.FileOperationProvider, token.Name);
                            // Each provider's custom configuration path is the configured location
                            // combined with the token name.
                            var customConfig = new CustomConfiguration(System.IO.Path.Combine(Settings.JalvirexProvidersCustomConfigurationFileLocation, token.Name));

                            var configurationService = new ConfigurationService();
                            var initializationContext = new InitializationContext(logger, customConfig, configurationService);

                            iFileOperationProviderInstance.Initialize(initializationContext);
                        }

                        WriteAddInProcessIdentity(iFileOperationProviderInstance, "FileOperationProvider", token.Name, string.Empty, null);
                    }, $"IFileOperationProvider Activate: {token.Name}", JalvirexRollingLog.Instance.RollingLogConfiguration.StandardMessageCategory, string.Empty, EventType.Information, logProps);

                    // A null activation result ends creation of this provider's remaining
                    // instances through the exception below.
                    if (iFileOperationProviderInstance == null)
                    {
                        JalvirexRollingLog.Instance.LogError($"IFileOperationProvider failed to Activate. Id={fileOperationProviderCfg.Id}", logProps);
                        throw new Exception(string.Format(Resource.CreateFileOperationProviderInstanceError_ActivateFailed, fileOperationProviderCfg.Id));
                    }
                }

                FileOperationProvider fileOperationProvider = new FileOperationProvider(fileOperationProviderCfg, iFileOperationProviderInstance, addinProc, this);
                foreach (var fileService in fileOperationProvider.GetFileServices())
                {
                    try
                    {
                        List<ProviderProperty> propertiesForFileOperationProviderInstance = null;
                        // Services without a merged property list get no properties and no entry
                        // in _property_to_services.
                        if (_fileOperationProviderServiceId_to_properties.TryGetValue(fileService.OperationProviderServiceId, out propertiesForFileOperationProviderInstance))
                        {
                            LogMessageBeginAndEnd.Execute(() =>
                            {
                                fileService.SetProperties(propertiesForFileOperationProviderInstance);
                            }, $"IFileOperationProvider SetProperties: {fileOperationProvider.DisplayName}", JalvirexRollingLog.Instance.RollingLogConfiguration.StandardMessageCategory, string.Empty, EventType.Information, logProps);
                            foreach (var property in propertiesForFileOperationProviderInstance)
                            {
                                // Registering the service under each property lets
                                // UpdateProviderProperty reach this instance later; an entry with
                                // the same service id is overwritten.
                                var services = _property_to_services.GetOrAdd(property, new ConcurrentDictionary<Guid, FileService>());
                                    services[fileService.Id] = fileService;
                            }
                        }
                    }
                    catch (System.Exception ex)
                    {
                        JalvirexRollingLog.Instance.LogError(new Exception("IFileOperationProvider SetProperties failure on Load.", ex), logProps);
                        // The instance is still added to the bag below; a LoadFailure status left
                        // by this call is kept, and selection skips LoadFailure instances.
                        fileOperationProvider.UnloadAndDisableRepair(new Exception(Resource.FileOperationProviderInstanceError_SetPropertiesFailureOnLoad, ex));
                    }
                }

                if (fileOperationProvider.Status != StatusType.LoadFailure)
                {
                    fileOperationProvider.Status = loadProvider ? StatusType.Loaded : StatusType.NotLoaded;
                }

                // GetOrAdd creates the provider's bag on its first instance, so a bag exists only
                // for providers that got at least one instance.
                fileOperationProviderInstances.GetOrAdd(fileOperationProviderCfg.Id, new ConcurrentBag<FileOperationProvider>()).Add(fileOperationProvider);
            }
        }

        /// <summary>
        /// Reactivates an instance through its provider token and reapplies service properties,
        /// ending with Loaded on success and NotLoaded when the token or activation is missing.
        /// Disabled providers are left untouched. Called only from RepairFileOperationProvider,
        /// under that method's named lock.
        /// </summary>
        private void RepairFileOperationProviderInstance(FileOperationProvider fileOperationProvider)
        {
            if (fileOperationProvider.ProviderCfg.Enabled.Value != EnabledStatus.True)
                return;

            fileOperationProvider.Status = StatusType.Loading;

            FileOperationProviderConfiguration fileOperationProviderInstanceCfg = fileOperationProvider.ProviderCfg;

            var logProps = new Dictionary<string, object>();
            logProps.Add("Id", fileOperationProviderInstanceCfg.Id);
            logProps.Add("Name", fileOperationProviderInstanceCfg.DisplayName);
            LogMessageBeginAndEnd.Execute(() =>
                {
                    jalvirex.FileOperationProviders.HostViews.IFileOperationProvider iFileOperationProviderInstance;
                    AddInToken token = _availableFileOperationProvider_id_to_Tokens.Where(availableProvider => availableProvider.Key.Equals(fileOperationProviderInstanceCfg.Id)).Select(availableProvider => availableProvider.Value)?.FirstOrDefault();
                    if (token == null)
                    {
                        JalvirexRollingLog.Instance.LogError($"Add In Token not found. Id = {fileOperationProviderInstanceCfg.Id}", logProps);
                        fileOperationProvider.Status = StatusType.NotLoaded;
                        throw new Exception(string.Format(Resource.FileOperationProviderInstanceEx_AddInTokenNotFound, fileOperationProviderInstanceCfg.Id));
                    }

                    // The current and last processes are compared by process id only.
                    AddInProcess addinProc = fileOperationProvider.CurrentAddInProcess;
                    AddInProcess oldAddInProc = fileOperationProvider.LastAddInProcess;
                    // Activation happens only when the current process differs from the last one
                    // or has never started (id -1); otherwise the existing add-in is kept and only
                    // the status is set to Loaded.
                    if ((addinProc.ProcessId != oldAddInProc.ProcessId) || (addinProc.ProcessId == -1))
                    {
                        iFileOperationProviderInstance = null;

                        // Just one method per provider instance
                        LogMessageBeginAndEnd.Execute(() =>
                        {
                            iFileOperationProviderInstance = token.Activate<jalvirex.FileOperationProviders.HostViews.IFileOperationProvider>(addinProc, AddInSecurityLevel.Host);

                            if (iFileOperationProviderInstance != null)
                            {
                                var logger = new CoreLogger(Category.CallFileOperationProvider, Category.FileOperationProvider, token.Name);
                                var customConfig = new CustomConfiguration(System.IO.Path.Combine(Settings.JalvirexProvidersCustomConfigurationFileLocation, token.Name));

                                var configurationService = new ConfigurationService();

                                var initializationContext = new InitializationContext(logger, customConfig, configurationService);

                                iFileOperationProviderInstance.Initialize(initializationContext);
                            }

                            WriteAddInProcessIdentity(iFileOperationProviderInstance, "FileOperationProvider", token.Name, "", null);

                        }, $"IFileOperationProvider Activate: {token.Name}", JalvirexRollingLog.Instance.RollingLogConfiguration.StandardMessageCategory, string.Empty, EventType.Information, logProps);


                        if (iFileOperationProviderInstance == null)
                        {
                            JalvirexRollingLog.Instance.LogError($"IFileOperationProvider failed to Activate. Id = {fileOperationProviderInstanceCfg.Id}", logProps);
                            fileOperationProvider.Status = StatusType.NotLoaded;
                            throw new Exception(string.Format(Resource.RepairFileOperationProviderInstanceEx_ProviderFailedToActivate, fileOperationProviderInstanceCfg.Id));
                        }

                        // The wrapper is bound to the new process and add-in before its services
                        // are enumerated below.
                        fileOperationProvider.Initialize(addinProc, iFileOperationProviderInstance);

                        foreach (var fileService in fileOperationProvider.GetFileServices())
                        {
                            try
                            {
                                List<ProviderProperty> propertiesForFileOperationProviderInstance = null;
                                if (_fileOperationProviderServiceId_to_properties.TryGetValue(fileService.OperationProviderServiceId, out propertiesForFileOperationProviderInstance))
                                {
                                    LogMessageBeginAndEnd.Execute(() =>
                                    {
                                        fileService.SetProperties(propertiesForFileOperationProviderInstance);
                                    }, $"IFileOperationProvider SetProperties: {fileOperationProviderInstanceCfg.DisplayName}", JalvirexRollingLog.Instance.RollingLogConfiguration.StandardMessageCategory, "", EventType.Information, logProps);
                                    foreach (var property in propertiesForFileOperationProviderInstance)
                                    {
                                        var services = _property_to_services.GetOrAdd(property, new ConcurrentDictionary<Guid, FileService>());
                                            services[fileService.Id] = fileService;
                                    }
                                }
                            }
                            catch (System.Exception ex)
                            {
                                JalvirexRollingLog.Instance.LogError(new Exception("IFileOperationProvider SetProperties failure on Load.", ex), logProps);
                                fileOperationProvider.UnloadAndDisableRepair(new Exception(Resource.FileOperationProviderInstanceError_SetPropertiesFailureOnLoad, ex));
                                // Unlike initial creation, a property failure during repair is
                                // thrown to the caller, so the service call that triggered the
                                // repair fails.
                                throw fileOperationProvider.LoadFailureException;
                            }
                        }
                    }

                    fileOperationProvider.Status = StatusType.Loaded;
                },
            $"RepairFileOperationProviderInstance Provider={fileOperationProviderInstanceCfg.DisplayName}", JalvirexRollingLog.Instance.RollingLogConfiguration.StandardMessageCategory, string.Empty, EventType.Information, logProps);
        }

        /// <summary>
        /// Serializes repair per ProviderKey, so repairs with the same key run one at a time and a
        /// caller that waited finds the status already Loaded and returns. LoadFailure instances
        /// throw their stored exception, and any status other than Loaded leads to a check of the
        /// add-in process.
        /// </summary>
        private void RepairFileOperationProvider(FileOperationProvider fileOperationProvider)
        {
            var process = fileOperationProvider.LastAddInProcess;
            var processId = process.ProcessId;
            var providerKey = fileOperationProvider.ProviderKey;
            NamedLock namedLock;
            lock (namedLock = _namedlocker.GetLock(providerKey))
            {
                using (namedLock)
                {
                    // Load failures not really able to repair at this point.
                    if (fileOperationProvider.Status == StatusType.LoadFailure)
                    {
                        throw fileOperationProvider.LoadFailureException;
                    }

                    // Assume that a loaded provider is ok
                    if (fileOperationProvider.Status == StatusType.Loaded)
                    {
                        return;
                    }

                    // isProcessDead is true when no process with the current add-in process id is
                    // running; processIdIsDead therefore fires for an unstarted process (-1) or an
                    // exited one, and the instance is unloaded and reactivated in either case.
                    bool isProcessDead = !System.Diagnostics.Process.GetProcesses().Any(x => x.Id == fileOperationProvider.CurrentAddInProcess.ProcessId);

                    bool processIdIsDead = ((fileOperationProvider.CurrentAddInProcess.ProcessId == -1) || isProcessDead);
                    // Example: an instance created unloaded has current process id -1, so it is
                    // treated as dead, unloaded and reactivated; a Loaded instance never gets this
                    // far.
                    bool fakeProcessRestart = fileOperationProvider.LastAddInProcess.ProcessId != fileOperationProvider.CurrentAddInProcess.ProcessId;

                    if (processIdIsDead)
                    {
                        fileOperationProvider.Unload();
                    }

                    // A changed process id alone leads to reactivation without Unload first.
                    if (processIdIsDead || fakeProcessRestart)
                    {
                        RepairFileOperationProviderInstance(fileOperationProvider);
                    }
                }
            }
        }

        /// <summary>
        /// Runs on each timer tick once initialization has succeeded. For load-on-demand providers
        /// it unloads the instances that qualify, then drains each filtered-out bag, unloading
        /// instances with no active execution and putting busy ones back for a later tick.
        /// </summary>
        private void CheckForInactiveProviders(object sender, ElapsedEventArgs e)
        {
            if (InitializationStatus != InitializationStatus.Succeeded &&
                InitializationStatus != InitializationStatus.SucceededWithWarning)
            {
                return;
            }

            var currentTime = DateTime.UtcNow;

            lock (CheckForInactiveLock)
            {
                foreach (var item in _fileOperationProvider_id_to_instances)
                {
                    var cachedFopProvider = item.Value;
                  
                    if (cachedFopProvider != null && cachedFopProvider.Any())
                    {
                      
                        // All instances in a bag share one configuration object, so the first one
                        // supplies the settings for the whole bag.
                        FileOperationProviderConfiguration cfgInstance = cachedFopProvider.First().ProviderCfg;

                        var unloadAfterMinutesofInactivity = cfgInstance.UnloadAfterMinutesofInactivity.Value;
                        
                        // Providers that load at start are never unloaded by this part of the
                        // sweep.
                        if (cfgInstance.LoadOnDemand.Value)
                        {
                            //bc only unloading if time > 1 min
                            if (unloadAfterMinutesofInactivity < 1 && cfgInstance.Enabled.Value == EnabledStatus.True)
                            {
                                // A disabled provider with a setting below 1 is not skipped, so
                                // its instances can still be unloaded.
                                continue;
                            }

                            //GetFileReferences can spend a lot of time waiting
                            //Knowing how much time has passed is important, however, does not mean it is ok to unload while busy.

                            IEnumerable<FileOperationProvider> unloadFileOpProvider = cachedFopProvider.Where(x => ((currentTime - x.LastUse).TotalMinutes >= (unloadAfterMinutesofInactivity)) && (x.ActiveServiceExecutionCount <= 0) && ((x.Status == StatusType.Loaded) || (x.Status == StatusType.LoadFailure)) ||
                                                                                        !((x.ActiveServiceExecutionCount > 0) || (x.ProviderCfg.Enabled.Value == EnabledStatus.True)) ||
                                                                                        ((x.ProviderCfg.FileReferenceServiceCfg == null || x.ProviderCfg.FileReferenceServiceCfg.Enabled.Value != EnabledStatus.True) && (x.ProviderCfg.FilePropertyServiceCfg == null || x.ProviderCfg.FilePropertyServiceCfg.Enabled.Value != EnabledStatus.True)));
                            // Because && binds tighter than ||, the filter unloads an instance in
                            // three cases: idle for at least the configured minutes with no active
                            // execution and a Loaded or LoadFailure status; no active execution
                            // while the provider is disabled; or neither service configured and
                            // enabled, regardless of activity. Example: with a 5-minute setting,
                            // an idle Loaded instance last used 6 minutes ago qualifies, one used
                            // 4 minutes ago does not. The filter is deferred and evaluated by the
                            // unload call.
                            UnloadFileOperationProviderInstance(item, unloadFileOpProvider);
                        }
                    }
                }

                foreach(var item in _fileOperationProvider_id_to_filteredOutInstances)
                {
                    var filteredOutFopProvider = item.Value;
                    if (filteredOutFopProvider != null && filteredOutFopProvider.Any())
                    {
                        var unloadFileOpProvider = new List<FileOperationProvider>();
                        var fileOpProviderWaitUnload = new List<FileOperationProvider>();

                        // The bag is emptied first; instances still executing are added back after
                        // the idle ones are unloaded.
                        while (filteredOutFopProvider.TryTake(out FileOperationProvider unloadFop))
                        {
                            if (unloadFop.ActiveServiceExecutionCount > 0)
                            {
                                fileOpProviderWaitUnload.Add(unloadFop);
                            }
                            else
                            { 
                                unloadFileOpProvider.Add(unloadFop);
                            }
                        }

                        UnloadFileOperationProviderInstance(item, unloadFileOpProvider);

                        foreach (var fop in fileOpProviderWaitUnload)
                        {
                            filteredOutFopProvider.Add(fop);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds a log snapshot of an instance; every member access tolerates a null instance or
        /// process.
        /// </summary>
        private static Dictionary<string, object> getLoggingPropsFromFileOperationProvider(FileOperationProvider fop) =>
            new Dictionary<string, object>
            {
                { "ProcessId", fop?.CurrentAddInProcess?.ProcessId },
                { "Name", fop?.DisplayName },
                { "Status", fop?.Status },
                { "LastUse", fop?.LastUse },
                { "ActiveServiceExecutionCount", fop?.ActiveServiceExecutionCount },
                { "ClassId", fop?.ClassId },
                { "IdString", fop?.IdString },
            };

        /// <summary>
        /// With a Single processes setting, every instance in item's bag is unloaded, since they
        /// share one add-in process; otherwise only the given instances are. The first given
        /// instance decides which rule applies, and an empty selection does nothing.
        /// </summary>
        private static void UnloadFileOperationProviderInstance(KeyValuePair<Guid, ConcurrentBag<FileOperationProvider>> item, IEnumerable<FileOperationProvider> fOpsProviders)
        {
            if (fOpsProviders.Any())
            {
                var fileOperationProvider = fOpsProviders.First();

                if (fileOperationProvider.ProviderCfg.Processes.Value == ProcessesType.Single)
                {
                    foreach (var fop in item.Value)
                    { 
                        var props = getLoggingPropsFromFileOperationProvider(fop);
                        props.Add("ProcessType", "Single");
                        JalvirexRollingLog.Instance.LogInformation($"UnloadFileOperationProviderInstance on {fileOperationProvider?.DisplayName}", props);
                        fop.Unload();
                    }
                }
                else
                {
                    foreach (var fop in fOpsProviders)
                    {
                        var props = getLoggingPropsFromFileOperationProvider(fop);
                        props.Add("ProcessType", "PerInstance");
                        JalvirexRollingLog.Instance.LogInformation($"UnloadFileOperationProviderInstance on {fileOperationProvider?.DisplayName}", props);
                        fop.Unload();
                    }
                }
            }
        }

        /// <summary>
        /// Temp fix to address Loading and failure messages not appearing in process object after timeout but successful cfg and import 
        /// </summary>
        private static void ClearAllOrphanedAddinProcessIdentities()
        {
            // Called from SetInitializationSettings before any add-in is activated.
            _assmVersion.ClearAllOrphanedAddInProcessIdentities();
        }

        private static void WriteAddInProcessIdentity(object addin, string dataSourceType, string dataSourceName, string dataSourceInstanceName, IList<string> addLines)
        {
            // The identity entry is keyed by the id of the process that hosts the add-in.
            var process = AddInController.GetAddInController(addin).AddInEnvironment.Process;
            var processBaseId = process.ProcessId;
            // Add-ins that share a process share its identity file, and providers are activated in
            // parallel: the writes take turns, or a colliding one fails that provider's activation.
            lock (_assmVersion)
            {
                _assmVersion.WriteAddInProcessIdentity(processBaseId, dataSourceType, dataSourceName, dataSourceInstanceName, addLines);
            }
        }

        /// <summary>
        /// Identity writer named with a fixed prefix and the executing assembly's four-part version
        /// (Major.Minor.Build.Revision); WriteAddInProcessIdentity also uses it as the lock object
        /// for writes.
        /// </summary>
        private static AddInProcessIdentity _assmVersion = new AddInProcessIdentity(string.Format("JALVIREX-{0}", Assembly.GetExecutingAssembly().GetName().Version.ToString(4)));

        /// <summary>
        /// Handler for FileOperationProvider.UpdatePropertyToServiceMap: in every property's map
        /// that already holds a service with the same Id, the stored FileService is replaced by the
        /// new object, so later property updates reach the current services. Services with no
        /// existing entry are not added, and a null list is ignored.
        /// </summary>
        private void UpdatePropertyToServiceMap(List<FileService> fileServices)
        {
            if (fileServices == null)
            {
                return;
            }

            foreach (var item in _property_to_services.Values)
            {
                foreach (var fs in fileServices)
                {
                    if (item.Keys.Any(s => s.Equals(fs.Id)))
                    {
                        item[fs.Id] = fs;
                    }
                }
            }
        }
    }
}
