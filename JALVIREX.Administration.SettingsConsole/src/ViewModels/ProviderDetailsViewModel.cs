/*
 * Loads the providers from the configuration service and keeps one of them selected, passing the
 * selection on to the parent's configuration view model. LoadProviderDetailsAsync wraps each
 * provider in a ProviderInfo, subscribes to its UpdateEvent, publishes the list on the UI thread
 * and selects the first provider when nothing is selected yet. Setting SelectedProvider reloads
 * the parent's configuration items at once, and an accepted provider update does the same. Both
 * paths call Parent.ProviderConfigDetails, so the parent must have set it before either runs.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using JALVIREX.Administration.SettingsConsole.Models;
using JALVIREX.Administration.SettingsConsole.Properties;
using JALVIREX.Administration.SettingsConsole.Services;
using JALVIREX.Logger;
using JALVIREX.PresentationFramework;
using JALVIREX.Service.Contracts;
using JALVIREX.Service.Contracts.Configuration;

namespace JALVIREX.Administration.SettingsConsole.ViewModels
{
    /// <summary>
    ///     View Model implementation of ProviderDetailsViewModel
    /// </summary>
    public class ProviderDetailsViewModel : ViewModelBase
    {
        #region Class Members

        private MainViewModel m_Parent;
        private ObservableCollection<ProviderInfo> m_Providers;
        private ProviderInfo m_SelectedProvider;
        private bool m_HasProviders;
        #endregion //Class Members

        #region Ctors
        /// <summary>
        /// Initializes a new instance of the <see cref="ProviderDetailsViewModel"/> class.
        /// </summary>
        /// <param name="parent">The parent view model.</param>
        public ProviderDetailsViewModel(MainViewModel parent)
        {
            if (parent == null)
            {
                throw new ArgumentNullException("parent");
            }
            Parent = parent;
        }
        #endregion //Ctors

        #region Properties

        /// <summary>
        /// Gets the parent.
        /// </summary>
        /// <value> The parent. </value>
        public MainViewModel Parent
        {
            get { return m_Parent; }
            private set { m_Parent = value; }
        }

        /// <summary>
        /// Returns a collection of ProviderInfo
        /// </summary>
        /// <value>The providers.</value>
        public ObservableCollection<ProviderInfo> Providers
        {
            get { return m_Providers; }
            set
            {
                m_Providers = value;
                FirePropertyChanged("Providers");
            }
        }

        /// <summary>
        /// SelectedProvider
        /// </summary>
        public ProviderInfo SelectedProvider
        {
            get { return m_SelectedProvider; }
            // Raises no change notification; it only reloads the parent's configuration items. A
            // null value makes LoadProviderConfigurationDetails throw ArgumentNullException.
            set
            {
                m_SelectedProvider = value;
                OnProviderSelectionChanged();
            }
        }

        /// <summary>
        /// HasProviders
        /// </summary>
        public bool HasProviders
        {
            get { return m_HasProviders; }
            set
            {
                m_HasProviders = value;
                FirePropertyChanged("HasProviders");
            }
        }
        #endregion //Properties


        #region Methods

        /// <summary>
        /// Loads the provider details.
        /// </summary>
        /// <seealso cref="Providers"/>
        public async Task LoadProviderDetailsAsync()
        {
            try
            {
                // Paired with HideProgressIndicator in finally, so the indicator is hidden after
                // success, failure and an empty result.
                ShowProgressIndicator();
                var wcfClient = new ConfigurationServiceClient();
                var availProviders = await wcfClient.GetAllProvidersAsync();
                // A null or empty result counts as no providers; the parent then hides the
                // configuration details and Providers keeps its previous value.
                HasProviders = availProviders != null && availProviders.Any();
                Parent.ShowProviderConfigDetails = HasProviders;
                if (HasProviders)
                {
                    var lstProviders = new List<ProviderInfo>(availProviders.Count());
                    foreach (var prov in availProviders)
                    {
                        var provInfo = new ProviderInfo(prov);
                        // The subscription lets each provider ask this view model to save its
                        // configuration and learn whether the save succeeded.
                        provInfo.UpdateEvent += ProvInfo_UpdateEvent;
                        lstProviders.Add(provInfo);
                    }
                    // This method is started from a pool thread by
                    // MainViewModel.InitializeAndLoadAsync, so the bound collection and the
                    // selection are set through the UI dispatcher; selecting here also loads that
                    // provider's configuration on the UI thread.
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        Providers = new ObservableCollection<ProviderInfo>(lstProviders);
                        // A selection made earlier is kept on reload; only the first load picks
                        // the first provider.
                        if (SelectedProvider == null)
                        {
                            SelectedProvider = Providers.FirstOrDefault();
                        }
                    });
                }
                JalvirexRollingLog.Instance.LogInformation(string.Format("JALVIREX providers loaded."));
            }
            catch (Exception ex)
            {
                JalvirexRollingLog.Instance.LogError(ex.ToString());
                HandleException(ex.Message);
            }
            finally
            {
                HideProgressIndicator();
            }
        }

        /// <summary>
        /// Created on the first provider update and reused by later ones; LoadProviderDetailsAsync
        /// uses its own client.
        /// </summary>
        ConfigurationServiceClient m_configServiceClient;

        /// <summary>
        /// Handles each ProviderInfo's UpdateEvent; the result tells the provider whether its
        /// configuration was saved. A provider with no configuration returns false without
        /// contacting the service.
        /// </summary>
        private Boolean ProvInfo_UpdateEvent(object sender)
        {
            try
            {
                var objProviderInfo = sender as ProviderInfo;
                if (objProviderInfo != null && objProviderInfo.ProviderConfiguration == null)
                    return false;

                if (m_configServiceClient == null)
                {
                    m_configServiceClient = new ConfigurationServiceClient();
                }
                // A save the service refuses is reported and returns false, so the provider's edit
                // is rolled back.
                if (!m_configServiceClient.UpdateProvider(objProviderInfo.ProviderConfiguration))
                {
                    HandleException(Resource.ChangesNotSaved);
                    return false;
                }
                // After a save the service accepts, the configuration items are rebuilt from the
                // currently selected provider, which need not be the sender.
                Parent.ProviderConfigDetails.LoadProviderConfigurationDetails(SelectedProvider);
                return true;
            }
            catch (Exception ex)
            {
                JalvirexRollingLog.Instance.LogError(ex.ToString());
                // Exceptions are logged and reported, and return false just as a refused save
                // does.
                HandleException(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Fires when user changes the provider selection.
        /// </summary>
        private void OnProviderSelectionChanged()
        {
            Parent.ProviderConfigDetails.LoadProviderConfigurationDetails(SelectedProvider);
        }

        #endregion
    }
}
