/*
 * Drives the main settings window. On construction it configures the rolling log, creates the
 * provider configuration and provider list child view models, and starts loading providers and the
 * product version in the background. The provider list child gets this instance as its parent: it
 * sets ShowProviderConfigDetails through it and reaches the configuration child through
 * ProviderConfigDetails. Two commands ask the configuration service for the server's log path and
 * configuration file and open them through the shell. Errors in the commands and in the background
 * load are written to the rolling log and then passed to HandleException.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Input;
using JALVIREX.Administration.SettingsConsole.Properties;
using JALVIREX.Administration.SettingsConsole.Services;
using JALVIREX.Common.Utils;
using JALVIREX.Logger;
using JALVIREX.Logger.Logging;
using JALVIREX.PresentationFramework;

using Autodesk.PresentationCore.ComponentModel;

namespace JALVIREX.Administration.SettingsConsole.ViewModels
{
    /// <summary>
    ///     View Model implementation of MainWindow.
    /// </summary>
    /// <seealso cref="JALVIREX.PresentationFramework.ViewModelBase" />
    public class MainViewModel : ViewModelBase
    {
        #region Class Members

        /// <summary>
        /// Created on first use by either command and then shared by both; LoadJalvirexVersion
        /// creates its own client instead.
        /// </summary>
        private ConfigurationServiceClient m_configServiceClient;
        private bool m_ShowProviderConfigDetails;
        private string m_JalvirexVersion;
        #endregion //Class Members

        #region Ctors
        public MainViewModel()
        {
            // Runs first so that the log calls below, and any error from the background load, go
            // to a configured rolling log.
            InitializeRollingLog();
            // Must be set before ProviderDetails selects a provider, because selecting one calls
            // Parent.ProviderConfigDetails.LoadProviderConfigurationDetails.
            ProviderConfigDetails = new ProviderConfigurationViewModel();
            ProviderDetails = new ProviderDetailsViewModel(this);
            // Not awaited: the load runs on a pool thread while construction continues, so the
            // commands below are assigned after the load has started.
            InitializeAndLoadAsync();
            JalvirexRollingLog.Instance.LogInformation(string.Format("JALVIREX Settings Console launched."));
            ViewRollingLogLocationCommand = new RelayCommand(OnViewRollingLogLocationCommand);
            ViewConfigFileLocationCommand = new RelayCommand(OnViewConfigFileLocationCommand);
        }
        #endregion //Ctors

        #region Properties
        /// <summary>
        /// Opens Wcf Server rolling log.
        /// </summary>
        public ICommand ViewRollingLogLocationCommand { get; set; }

        /// <summary>
        /// Opens Wcf Server Config file.
        /// </summary>
        public ICommand ViewConfigFileLocationCommand { get; set; }

        /// <summary>
        /// Get/Set ProviderDetails
        /// </summary>
        public ProviderDetailsViewModel ProviderDetails { get; set; }

        /// <summary>
        /// Get/Set ProviderConfigDetails
        /// </summary>
        public ProviderConfigurationViewModel ProviderConfigDetails { get; set; }

        /// <summary>
        /// Identifies if the individual Provider Config Details should be visible.
        /// </summary>
        public Boolean ShowProviderConfigDetails
        {
            get { return m_ShowProviderConfigDetails; }
            set
            {
                m_ShowProviderConfigDetails = value;
                FirePropertyChanged("ShowProviderConfigDetails");
            }
        }

        public string JalvirexVersion
        {
            get
            {
                // The getter returns the stored version inserted into the Resource.VersionLabel
                // format string. Until LoadJalvirexVersion runs the stored value is null, which
                // string.Format inserts as an empty string.
                return string.Format(Resource.VersionLabel, m_JalvirexVersion);
            }
            set
            {
                m_JalvirexVersion = value;
                FirePropertyChanged("JalvirexVersion");
            }
        }

        #endregion //Properties

        #region Methods

        #region Private Methods

        /// <summary>
        /// Opens Wcf Server Rolling Log.
        /// </summary>
        /// <seealso cref="ViewRollingLogLocationCommand"/>
        /// <param name="param">The param.</param>
        private void OnViewRollingLogLocationCommand(object param)
        {
            try
            {
                if (m_configServiceClient == null)
                {
                    m_configServiceClient = new ConfigurationServiceClient();
                }
                // Process.Start hands the returned log path to the shell, which opens it with its
                // associated program.
                Process.Start(m_configServiceClient.GetServerLogPath());
            }
            catch (Exception ex)
            {
                JalvirexRollingLog.Instance.LogError(ex.ToString());
                HandleException(ex.Message);
            }
        }

        /// <summary>
        /// Opens Wcf Server Config File.
        /// </summary>
        /// <seealso cref="ViewConfigFileLocationCommand"/>
        /// <param name="param">The param.</param>
        private void OnViewConfigFileLocationCommand(object param)
        {
            try
            {
                if (m_configServiceClient == null)
                {
                    m_configServiceClient = new ConfigurationServiceClient();
                }
                var path = m_configServiceClient.GetServerConfigurationFile();
                // Only the containing folder is opened, not the file. An empty path, or a bare
                // file name whose directory part is empty, is logged instead.
                if (!string.IsNullOrWhiteSpace(path) && !string.IsNullOrWhiteSpace(Path.GetDirectoryName(path)))
                {
                    ProcessExtension.ProcessStart(Path.GetDirectoryName(path));

                }
                else
                {
                    JalvirexRollingLog.Instance.LogError("Unable to Open Config File Location");
                }
            }
            catch (Exception ex)
            {
                JalvirexRollingLog.Instance.LogError(ex.ToString());
                HandleException(ex.Message);
            }
        }

        private void InitializeRollingLog()
        {
            // A missing RollingLogConfigFile key yields null, which is passed on unchanged.
            string configFile = ConfigurationManager.AppSettings["RollingLogConfigFile"];
            new JalvirexLogNotifications().InitializeRollingLogConfig(configFile);
        }

        private async Task LoadProviderDetailsAsync()
        {
            await ProviderDetails.LoadProviderDetailsAsync();
        }

        private void LoadJalvirexVersion()
        {
            var configClient = new ConfigurationServiceClient();
            // Called only after the providers have loaded; setting JalvirexVersion raises the
            // notification that refreshes the formatted label.
            JalvirexVersion = configClient.GetJalvirexVersion();
        }
        private void OnSelectedServiceItemChanged()
        {
        }

        #endregion //Private Methods

        #region MainViewModel Public Methods

        public Task InitializeAndLoadAsync()
        {
            // StartNew with an async lambda returns the outer task, which completes once the
            // lambda reaches its first unfinished await. Awaiting the returned task therefore does
            // not wait for the version to be loaded.
            return Task.Factory.StartNew(async () =>
            {
                try
                {
                    //Get all providers.
                    await LoadProviderDetailsAsync();
                    // An exception from the provider load skips the version lookup; either failure
                    // is logged and reported in the catch below.
                    LoadJalvirexVersion();
                }
                catch (Exception ex)
                {
                    JalvirexRollingLog.Instance.LogError(ex.ToString());
                    HandleException(ex.Message);
                }
            });
        }

        #endregion

        #endregion
    }
}
