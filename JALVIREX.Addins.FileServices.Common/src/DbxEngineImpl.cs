/*
 * Keeps one process-wide DBX engine host started and matched to the provider's settings.
 * GetInstance creates the single instance on first use and calls Initialize every time: the first
 * call starts the host with the search paths and the two registry product keys, and later calls
 * compare the stored settings with the new ones. If any of those three values or six flags differ,
 * the new manager becomes the stored one, but the host is updated only when one of the three
 * engine values changed. DbxPropertiesUpdated refreshes the host from the stored manager when a
 * changed property names one of those three keys.
 */
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;
using JALVIREX.SDK.Common;
using System;

namespace JALVIREX.Addins.FileServices.Common.DbxUtils
{
    internal class DbxEngineImpl
    {
        /// <summary>
        /// Set by the constructor and afterwards replaced only when Initialize finds a changed
        /// setting, so it can hold an older manager than the last one passed to GetInstance.
        /// </summary>
        public JALVIREX.SDK.Common.ProviderPropertyManagerInstance PropertyManagerInstance
        {
            get { return _propertyManagerInstance; }
            private set { _propertyManagerInstance = value; }
        }

        /// <summary>
        /// Creation and Initialize run under one lock, so only one instance is built, concurrent
        /// callers start the engine once and compare or refresh settings one at a time.
        /// </summary>
        public static DbxEngineImpl GetInstance(ProviderPropertyManagerInstance propertyManagerInstance)
        {
            lock (_lock)
            {
                // The manager passed on first creation becomes the stored one, and Initialize then
                // starts the host from it because _initialized is still false.
                if (_instance == null)
                    _instance = new DbxEngineImpl(propertyManagerInstance);

                // Runs on every call, so a later caller with different settings updates the shared
                // instance instead of getting a new one.
                _instance.Initialize(propertyManagerInstance);
            }
            return _instance;
        }

        private DbxEngineImpl(ProviderPropertyManagerInstance propertyManagerInstance)
        {
            PropertyManagerInstance = propertyManagerInstance;
        }

        /// <summary>
        /// Cleans up the host only if InitializeObjectDBX had completed and set _initialized.
        /// </summary>
        ~DbxEngineImpl()
        {
            if (_initialized)
            {
                // Free all resources associated with DBX library.
                UnInitializeObjectDBX();
            }
        }

        public void DbxPropertiesUpdated(ProviderProperty[] properties)
        {
            // Checks the stored manager, not the argument, because the refresh reads its values
            // from the stored manager.
            if (_propertyManagerInstance == null)
            {
                return;
            }

            bool updateDbxEngineProperties = false;
            // Names match ignoring case, e.g. "autocad.searchpaths" matches SearchPaths. The six
            // flags alone do not trigger an update here, and the loop stops at the first match
            // because one update sends all three values.
            foreach (ProviderProperty property in properties)
            {
                if (String.Compare(property.Name, DbxPropertyNames.SearchPaths, System.StringComparison.InvariantCultureIgnoreCase) == 0 ||
                    String.Compare(property.Name, DbxPropertyNames.MachineRegistryProductKey, System.StringComparison.InvariantCultureIgnoreCase) == 0 ||
                    String.Compare(property.Name, DbxPropertyNames.UserRegistryProductKey, System.StringComparison.InvariantCultureIgnoreCase) == 0)
                {
                    updateDbxEngineProperties = true;
                    break;
                }
            }

            if (updateDbxEngineProperties)
            {
                // The values sent come from the stored manager, not from the properties array; the
                // array only decides whether to refresh.
                UpdateObjectDBXProperties();
            }
        }

        private void Initialize(ProviderPropertyManagerInstance propertyManagerInstance)
        {
            // Throwing here leaves _initialized and the stored manager unchanged.
            if (propertyManagerInstance == null)
            {
                throw new ArgumentNullException(nameof(propertyManagerInstance));
            }

            if (_initialized)
            {
                // If the engine has already been initialized and properties have changed
                // then determine if any properties used to initialize Engine have changes.
                // The DBX Engine will be reinitialized when this occurs.

                bool fileServiceEngineInitializationPropertiesModified = false;
                if (PropertiesModified(propertyManagerInstance, out fileServiceEngineInitializationPropertiesModified))
                {
                    // Replaced when any of the nine compared settings differ, so later comparisons
                    // and refreshes use the new values. When nothing differs, the old manager
                    // object is kept.
                    _propertyManagerInstance = propertyManagerInstance;

                    if (fileServiceEngineInitializationPropertiesModified)
                    {
                        // Only a change to the search paths or a registry product key reaches the
                        // host. A change to one of the six flags only replaces the stored manager.
                        UpdateObjectDBXProperties();
                    }
                }
            }
            else
            {
                // Engine must be initialized first.
                InitializeObjectDBX();
                // Set only after the host call returns, so if InitializeHostApp throws, the next
                // GetInstance tries again and the finalizer skips cleanup.
                _initialized = true;
            }
        }

        /// <summary>
        /// Checks if properties, all or any of properties from FileService provider, has changed.
        /// </summary>
        /// <param name="propertyManagerInstance">The ProviderPropertyManagerInstance object having FileService provider properties.</param>
        /// <param name="objectDBXPropertiesModified">To check if any properties used to initialize Engine
        /// have changes.</param>
        /// <returns>true- if any of the properties from FileService provider has changed, otherwise false.</returns>
        private bool PropertiesModified(ProviderPropertyManagerInstance propertyManagerInstance, out bool objectDBXPropertiesModified)
        {
            // Null values count as empty, so null and "" compare equal, and the comparison ignores
            // case: "C:\Fonts" against "c:\fonts" is not a change.
            string currentSearchPaths = _propertyManagerInstance.GetProperty(DbxPropertyNames.SearchPaths).GetValueAsString() ?? string.Empty;
            string newSearchPaths = propertyManagerInstance.GetProperty(DbxPropertyNames.SearchPaths).GetValueAsString() ?? string.Empty;

            string currentMachineRegProductKey = _propertyManagerInstance.GetProperty(DbxPropertyNames.MachineRegistryProductKey).GetValueAsString() ?? string.Empty;
            string newMachineRegProductKey = propertyManagerInstance.GetProperty(DbxPropertyNames.MachineRegistryProductKey).GetValueAsString() ?? string.Empty;

            string currentUserRegProductKey = _propertyManagerInstance.GetProperty(DbxPropertyNames.UserRegistryProductKey).GetValueAsString() ?? string.Empty;
            string newUserRegProductKey = propertyManagerInstance.GetProperty(DbxPropertyNames.UserRegistryProductKey).GetValueAsString() ?? string.Empty;

            objectDBXPropertiesModified =
                ((string.Compare(currentSearchPaths, newSearchPaths, System.StringComparison.InvariantCultureIgnoreCase) != 0) ||
                 (string.Compare(currentMachineRegProductKey, newMachineRegProductKey, System.StringComparison.InvariantCultureIgnoreCase) != 0) ||
                 (string.Compare(currentUserRegProductKey, newUserRegProductKey, System.StringComparison.InvariantCultureIgnoreCase) != 0));

            // The out value covers only the three engine settings, while the return value also
            // covers the six flags. So true with a false out value means only flags changed.
            return (DependsSettingPropertiesModified(propertyManagerInstance) || objectDBXPropertiesModified);
        }

        private bool DependsSettingPropertiesModified(ProviderPropertyManagerInstance propertyManagerInstance)
        {
            // Both managers are read for each flag and compared by value. These flags decide only
            // whether the stored manager is replaced, never whether the host is updated.
            bool currentFontIncluded = _propertyManagerInstance.GetProperty(DbxPropertyNames.IncludeFontFiles).GetValueAsBool();
            bool newFontIncluded = propertyManagerInstance.GetProperty(DbxPropertyNames.IncludeFontFiles).GetValueAsBool();
            bool currentPlotIncluded = _propertyManagerInstance.GetProperty(DbxPropertyNames.IncludePlotFiles).GetValueAsBool();
            bool newPlotIncluded = propertyManagerInstance.GetProperty(DbxPropertyNames.IncludePlotFiles).GetValueAsBool();
            bool currentPhotometricsIncluded = _propertyManagerInstance.GetProperty(DbxPropertyNames.IncludePhotoMetricFiles).GetValueAsBool();
            bool newPhotometricsIncluded = propertyManagerInstance.GetProperty(DbxPropertyNames.IncludePhotoMetricFiles).GetValueAsBool();
            bool currentMaterialTextureIncluded = _propertyManagerInstance.GetProperty(DbxPropertyNames.IncludeMaterialTextureFiles).GetValueAsBool();
            bool newMaterialTextureIncluded = propertyManagerInstance.GetProperty(DbxPropertyNames.IncludeMaterialTextureFiles).GetValueAsBool();
            bool currentStoredPaths = _propertyManagerInstance.GetProperty(DbxPropertyNames.UseStoredPaths).GetValueAsBool();
            bool newStoredPaths = propertyManagerInstance.GetProperty(DbxPropertyNames.UseStoredPaths).GetValueAsBool();

            bool currentReferenceMetadata = _propertyManagerInstance.GetProperty(DbxPropertyNames.IncludeReferenceMetadata).GetValueAsBool();
            bool newReferenceMetadata = propertyManagerInstance.GetProperty(DbxPropertyNames.IncludeReferenceMetadata).GetValueAsBool();
            return (currentFontIncluded != newFontIncluded ||
                    currentMaterialTextureIncluded != newMaterialTextureIncluded ||
                    currentPhotometricsIncluded != newPhotometricsIncluded ||
                    currentPlotIncluded != newPlotIncluded ||
                    currentReferenceMetadata != newReferenceMetadata ||
                    currentStoredPaths != newStoredPaths);
        }

        /// <summary>
        /// Null values become empty strings, so the host always receives non-null strings. Whatever
        /// the ref arguments held on entry is overwritten.
        /// </summary>
        private void GetObjectDBXProperties(ref string searchPaths, ref string machineRegProductKey, ref string userRegProductKey)
        {
            ProviderPropertyValue providerPropertyValue = _propertyManagerInstance.GetProperty(DbxPropertyNames.SearchPaths);
            searchPaths = providerPropertyValue.GetValueAsString() ?? string.Empty;
            providerPropertyValue = _propertyManagerInstance.GetProperty(DbxPropertyNames.MachineRegistryProductKey);
            machineRegProductKey = providerPropertyValue.GetValueAsString() ?? string.Empty;
            providerPropertyValue = _propertyManagerInstance.GetProperty(DbxPropertyNames.UserRegistryProductKey);
            userRegProductKey = providerPropertyValue.GetValueAsString() ?? string.Empty;
        }

        /// <summary>
        /// Sends the stored settings through UpdateHostAppParam once the host is running.
        /// InitializeObjectDBX reads the same three values, but only for the first start.
        /// </summary>
        private void UpdateObjectDBXProperties()
        {
           
            string searchPaths = string.Empty;
            string machineRegProductKey = null;
            string userRegProductKey = null;

            GetObjectDBXProperties(ref searchPaths, ref machineRegProductKey, ref userRegProductKey);
            DBXEngineWrapper.AutoCADUtility.UpdateHostAppParam(searchPaths, machineRegProductKey, userRegProductKey);
        }

        private void InitializeObjectDBX()
        {
            string searchPaths = string.Empty;
            string machineRegProductKey = null;
            string userRegProductKey = null;

            GetObjectDBXProperties(ref searchPaths, ref machineRegProductKey, ref userRegProductKey);
            DBXEngineWrapper.AutoCADUtility.InitializeHostApp(searchPaths, machineRegProductKey, userRegProductKey);
        }

        private void UnInitializeObjectDBX()
        {
            DBXEngineWrapper.AutoCADUtility.CleanupHostApp();
        }

        /// <summary>
        /// Read by the comparison, refresh and start paths, and shared by every caller through the
        /// single instance.
        /// </summary>
        private ProviderPropertyManagerInstance _propertyManagerInstance;
        private bool _initialized = false;

        /// <summary>
        /// Created lazily under _lock and never cleared here, so every caller gets the same engine.
        /// </summary>
        private static DbxEngineImpl _instance = null;
        private static readonly object _lock = new object();
    }
}
