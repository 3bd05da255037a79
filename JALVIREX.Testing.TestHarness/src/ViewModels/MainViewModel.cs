/*
 * Building the view model without arguments picks the API from the app settings and starts
 * InitializeAsync at once, keeping its task in InitializeTask. Initialization runs in a fixed
 * order: the API is initialized, the WCF service is started in self-host mode, then providers,
 * provider properties and plug-ins are loaded. Plug-ins receive this object as their IPluginHost,
 * read the provider property values through it and report status, timings and result properties
 * back. SetOperationFile is the path by which a file reaches the selected plug-in, and its result
 * then fills those same properties.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Configuration;
using System.Linq;
using System.Threading.Tasks;
using JALVIREX.Client.SDK;
using JALVIREX.Client.SDK.Common;
using JALVIREX.Common.Utils;
using JALVIREX.Logger;
using JALVIREX.PresentationFramework;
using JALVIREX.Service.Contracts;
using JALVIREX.Service.Initializer;
using JALVIREX.Testing.TestHarness.Common;
using JALVIREX.Testing.TestPlugins.Core;
using JALVIREX.Testing.TestPlugins.Core.Currency;
using OperationStatus = JALVIREX.Testing.TestPlugins.Core.OperationStatus;

namespace JALVIREX.Testing.TestHarness.ViewModels
{
    /// <summary>
    /// The harness's main view model and the host of its test plug-ins: it reaches the service
    /// (in the mode of the setting "JALVIREXServiceStartMode"), lists the providers, keeps the
    /// provider properties sent with each operation, runs the selected plug-in's operation on a
    /// file and shows its status, timings, result properties and the process's memory and CPU.
    /// </summary>
    public class MainViewModel : ViewModelBase, IPluginHost
    {
        /// <summary>
        /// Keyed by operation name. InitializeAsync replaces the whole dictionary, and AddPlugin
        /// overwrites an entry that has the same name.
        /// </summary>
        private IDictionary<string, IFileOperationProviderTestPlugin> m_plugins = new Dictionary<string, IFileOperationProviderTestPlugin>();
        private ObservableCollection<ProviderConfig> m_providers = new ObservableCollection<ProviderConfig>();
        private string m_fileName;
        private string m_selectedOperation;
        private OperationStatus m_operationStatus;
        private string m_statusText;
        private OperTimingInfo m_timingInfo;
        private SetFileResult m_lastResult;
        private int m_memoryUsage;
        private int m_cpuUsage;

        /// <summary>Reaches the service as the settings say, then loads the providers and plug-ins.</summary>
        public MainViewModel()
            : this(CreateApi())
        {
            // The chained constructor runs first, so JalvirexApi and FileOperationProperties
            // already exist when InitializeAsync starts. InitializeAsync catches its own
            // exceptions, so this task does not fault.
            InitializeTask = InitializeAsync();
        }

        /// <summary>Works on an API that is already initialized.</summary>
        public MainViewModel(IJalvirexApi jalvirexApi)
        {
            JalvirexApi = jalvirexApi;
            FileOperationProperties = new FileOperationPropertiesViewModel(jalvirexApi);
        }

        public IJalvirexApi JalvirexApi { get; private set; }

        /// <summary>
        /// Stays null when the view model is built on an API passed in, because only the
        /// parameterless constructor starts initialization.
        /// </summary>
        public Task InitializeTask { get; private set; }

        public FileOperationPropertiesViewModel FileOperationProperties { get; private set; }

        public ObservableCollection<ProviderConfig> Providers
        {
            get => m_providers;
            private set => ChangeProperty(nameof(Providers), ref m_providers, ref value);
        }

        /// <summary>The names of the operations (plug-ins) the harness offers.</summary>
        public IEnumerable<string> Operations => m_plugins.Keys;

        public string SelectedOperation
        {
            get => m_selectedOperation;
            set
            {
                ChangeProperty(nameof(SelectedOperation), ref m_selectedOperation, ref value);
                // CurrentPlugin is computed from SelectedOperation, so bindings to it are
                // refreshed here by hand.
                FirePropertyChanged(nameof(CurrentPlugin));
            }
        }

        /// <summary>
        /// Null when nothing is selected or when the selected name is not a key of the current
        /// plug-in dictionary.
        /// </summary>
        public IFileOperationProviderTestPlugin CurrentPlugin =>
            SelectedOperation != null && m_plugins.TryGetValue(SelectedOperation, out var plugin) ? plugin : null;

        public string FileName
        {
            get => m_fileName;
            private set => ChangeProperty(nameof(FileName), ref m_fileName, ref value);
        }

        public OperationStatus OperationStatus
        {
            get => m_operationStatus;
            private set => ChangeProperty(nameof(OperationStatus), ref m_operationStatus, ref value);
        }

        public string StatusText
        {
            get => m_statusText;
            private set => ChangeProperty(nameof(StatusText), ref m_statusText, ref value);
        }

        public OperTimingInfo TimingInfo
        {
            get => m_timingInfo;
            private set => ChangeProperty(nameof(TimingInfo), ref m_timingInfo, ref value);
        }

        public SetFileResult LastResult
        {
            get => m_lastResult;
            private set => ChangeProperty(nameof(LastResult), ref m_lastResult, ref value);
        }

        /// <summary>Private working set in KB.</summary>
        public int MemoryUsage
        {
            get => m_memoryUsage;
            private set => ChangeProperty(nameof(MemoryUsage), ref m_memoryUsage, ref value);
        }

        /// <summary>CPU use in percent of the machine.</summary>
        public int CpuUsage
        {
            get => m_cpuUsage;
            private set => ChangeProperty(nameof(CpuUsage), ref m_cpuUsage, ref value);
        }

        /// <summary>Lists the providers and the provider properties of the service.</summary>
        public void LoadProviders()
        {
            Providers = new ObservableCollection<ProviderConfig>(JalvirexApi.ConfigurationApi.GetAllProviders());
            FileOperationProperties.LoadProperties();
        }

        /// <summary>Adds a plug-in under its operation name (the first one added is selected).</summary>
        public void AddPlugin(string operationName, IFileOperationProviderTestPlugin plugin)
        {
            // A duplicate name replaces the earlier plug-in, and an existing selection is kept.
            m_plugins[operationName] = plugin;
            if (SelectedOperation == null)
            {
                SelectedOperation = operationName;
            }
            // Operations is a view over the dictionary's keys, which raise no change events of
            // their own.
            FirePropertyChanged(nameof(Operations));
        }

        /// <summary>Runs the selected plug-in's operation on the file.</summary>
        public async Task SetOperationFile(string fileName)
        {
            // FileName is recorded even when no plug-in is selected; in that case nothing else
            // changes.
            FileName = fileName;
            var plugin = CurrentPlugin;
            if (plugin == null)
            {
                return;
            }
            NotifyOperationStatus(OperationStatus.Started, "Loading " + fileName + " ...");
            // An exception from the plug-in propagates to the caller before any result field is
            // updated.
            var result = await plugin.SetFileAsync(fileName);
            LastResult = result;
            UpdateElapsedTime(result.TimingInfo);
            UpdateProviderResultProperties(result.ResultProperties);
            // Set last, after the result, timings and output properties. The text is the error
            // message when there is one, otherwise the name of the result's status.
            NotifyOperationStatus(OperationStatus.Completed, string.IsNullOrEmpty(result.ErrorMessage) ? result.Status.ToString() : result.ErrorMessage);
        }

        public void SetProcessStatsAvailable(int memory, int cpu)
        {
            MemoryUsage = memory;
            CpuUsage = cpu;
        }

        #region IPluginHost

        public IDictionary<string, string> GetProviderProperties()
        {
            return FileOperationProperties.GetPropertyValues();
        }

        /// <summary>
        /// Because this method is async void, its exceptions could not reach the caller, so they
        /// are logged and handled here.
        /// </summary>
        public async void NotifyOperationChanged(string operationName, string fileName)
        {
            try
            {
                SelectedOperation = operationName;
                await SetOperationFile(fileName);
            }
            catch (Exception e)
            {
                JalvirexRollingLog.Instance.LogError(e.ToString());
                HandleException(e);
            }
        }

        /// <summary>
        /// Omitting the message clears StatusText to null.
        /// </summary>
        public void NotifyOperationStatus(OperationStatus status, string message = null)
        {
            OperationStatus = status;
            StatusText = message;
        }

        public void UpdateElapsedTime(OperTimingInfo timingInfo)
        {
            TimingInfo = timingInfo;
        }

        public void UpdateProviderResultProperties(IDictionary<string, ProviderPropertyResult> resultProperties)
        {
            FileOperationProperties.SetOutputProperties(resultProperties);
        }

        #endregion

        /// <summary>
        /// A missing or unparsable setting falls back to WindowsService. Enum.TryParse without the
        /// ignore-case flag matches names case-sensitively.
        /// </summary>
        private static JALVIREXServiceStartMode StartMode =>
            Enum.TryParse(ConfigurationManager.AppSettings["JALVIREXServiceStartMode"], out JALVIREXServiceStartMode mode) ? mode : JALVIREXServiceStartMode.WindowsService;

        private static IJalvirexApi CreateApi()
        {
            // Only Direct uses the in-process core API. Every other mode, including SelfHost, goes
            // through the WCF API.
            return StartMode == JALVIREXServiceStartMode.Direct ? (IJalvirexApi)new JalvirexCoreApi() : new JalvirexWcfServiceApi();
        }

        /// <summary>
        /// Initializes the API with the host's settings (as the service starts), starts the service
        /// in this process in self-host mode, then loads the providers and the plug-ins.
        /// </summary>
        private async Task InitializeAsync()
        {
            try
            {
                var rollingLog = new JalvirexLogNotifications().InitializeRollingLogConfig(".");
                var pipelineFolder = string.Empty;
                List<string> providerFolders = null;
                // Fills both locals through their ref parameters, replacing the empty and null
                // starting values.
                JALVIREX.Service.Initializer.Utils.ParseFileProviderConfigSettings(ref pipelineFolder, ref providerFolders);
                var settings = new CoreInitSettings(pipelineFolder, providerFolders, false, rollingLog, ConfigurationManager.AppSettings["JALVIREX.Core.Configuration.ConfigFileLocation"]);
                await JalvirexApi.InitializeAsync(settings);
                // Self-hosting applies only when the API really is the WCF one, so Direct mode
                // never starts a service.
                if (StartMode == JALVIREXServiceStartMode.SelfHost && JalvirexApi is JalvirexWcfServiceApi serviceApi)
                {
                    await serviceApi.StartJalvirexService();
                }
                // Must come after InitializeAsync, because it reads providers and properties
                // through the initialized ConfigurationApi.
                LoadProviders();
                // Replaces any plug-ins added earlier through AddPlugin. The loader is given this
                // view model as the host that plug-ins call back into.
                m_plugins = PluginLoader.Load(ConfigurationManager.AppSettings["TestPlugins"], this, JalvirexApi);
                // Overrides any earlier selection with the first key in enumeration order, or null
                // when no plug-in loaded.
                SelectedOperation = m_plugins.Keys.FirstOrDefault();
                FirePropertyChanged(nameof(Operations));
            }
            catch (Exception e)
            {
                // A failure at any step skips the remaining steps, so providers or plug-ins may
                // stay unloaded.
                JalvirexRollingLog.Instance.LogError(e.ToString());
                HandleException(e);
            }
        }
    }
}
