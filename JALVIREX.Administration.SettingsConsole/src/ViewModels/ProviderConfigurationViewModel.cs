/*
 * Turns the selected provider's configuration into one ordered list of editable items and saves
 * each edit back to the configuration service. LoadProviderConfigurationDetails keeps the
 * provider's live configuration and a clone of it, then walks the configuration by reflection:
 * each property marked with ConfigDescriptionAttribute becomes a typed item, and child sections
 * are walked recursively. Each section's items form a group keyed by display order, the groups are
 * concatenated in key order, and every item is subscribed to item_PropertyChanged. A change to any
 * item sends the whole live configuration to the service; success refreshes the clone, while a
 * refusal or an exception restores the clone and rebuilds the list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using JALVIREX.Administration.SettingsConsole.Models;
using JALVIREX.Logger;
using JALVIREX.PresentationFramework;
using JALVIREX.Service.Contracts;
using JALVIREX.Service.Contracts.Configuration;
using Autodesk.PresentationCore.ComponentModel;
using JALVIREX.Administration.SettingsConsole.Properties;
using JALVIREX.Administration.SettingsConsole.Services;

namespace JALVIREX.Administration.SettingsConsole.ViewModels
{
    /// <summary>
    ///     View Model implementation of ProviderConfigurationViewModel
    /// </summary>
    public class ProviderConfigurationViewModel : ViewModelBase
    {
        /// <summary>
        /// Groups collected during one fill, each keyed by a display order. Child sections add
        /// their groups while the walk recurses, and the top-level group is added afterwards with
        /// key 0.
        /// </summary>
        private readonly List<KeyValuePair<int, List<ProviderConfigItem>>> m_ProviderConfigItemsList = new List<KeyValuePair<int, List<ProviderConfigItem>>>();
        private readonly List<ProviderConfigItem> m_CachedProviderConfigList = new List<ProviderConfigItem>();

        #region Class Members

        private ProviderInfo m_SelectedProvider;
        /// <summary>
        /// The provider's own configuration object, not a copy; this is what item_PropertyChanged
        /// sends to the service.
        /// </summary>
        private ProviderConfig m_SelectedProviderConfig;
        /// <summary>
        /// Last configuration known to be saved; RollbackEdit clones it back into place when a save
        /// fails.
        /// </summary>
        private ProviderConfig m_CachedProviderConfig;
        private ConfigurationServiceClient m_ConfigServiceClient;
        #endregion //Class Members

        #region Ctors

        #endregion //Ctors

        #region Properties
        public EnabledStatusConfig m_ProviderEnable;

        public EnabledStatusConfig ProviderEnable
        {
            get { return m_ProviderEnable; }
            private set
            {
                m_ProviderEnable = value;
                FirePropertyChanged("ProviderEnable");
            }
        }
        private ObservableCollection<ProviderConfigItem> m_ProviderConfigurations;

        /// <summary>
        /// A list of provider configuration items that are visible to the user.
        /// </summary>
        /// <value>
        /// The provider configurations.
        /// </value>
        public ObservableCollection<ProviderConfigItem> ProviderConfigurations
        {
            get { return m_ProviderConfigurations; }
            set
            {
                ChangeProperty("ProviderConfigurations", ref m_ProviderConfigurations, ref value);
            }
        }

        #endregion //Properties

        #region Methods

        #region Commands

        #endregion //Commands

        #region Private Methods

        /// <summary>
        /// Loads the provider configuration details.
        /// </summary>
        /// <seealso cref="ProviderConfigurations"/>
        public void LoadProviderConfigurationDetails(ProviderInfo selectedProvider)
        {
            if (selectedProvider == null)
            {
                throw new ArgumentNullException("selectedProvider");
            }
            m_SelectedProvider = selectedProvider;
            var input = selectedProvider.ProviderConfiguration;

            m_SelectedProviderConfig = input;
            // The clone is the restore point for RollbackEdit, so it is taken before any item can
            // be edited.
            m_CachedProviderConfig = input.Clone();
            ProviderEnable = selectedProvider.Enabled;
            // Replacing the whole collection, rather than editing it, gives the bound view a fresh
            // set of items.
            ProviderConfigurations = FillProviderConfigurationCollection(m_SelectedProviderConfig);
        }


        private ObservableCollection<ProviderConfigItem> FillProviderConfigurationCollection(ProviderConfig input)
        {
            // Clears the previous fill's groups so a new provider's sections do not mix with the
            // old ones.
            m_ProviderConfigItemsList.Clear();
            // The top-level walk starts with the section info for the default ConfigSectionEnum
            // value.
            var lst = GetProviderConfigs(input, ConfigSectionUtils.GetConfigSectionInfo(default(ConfigSectionEnum)));
            m_ProviderConfigItemsList.Add(new KeyValuePair<int, List<ProviderConfigItem>>(0, lst));

            // OrderBy is stable, so equal keys keep insertion order. For example, with child
            // groups keyed 2 and 0: the child keyed 0 comes first (it was added during the walk),
            // then the top-level group (key 0, added last), then the child keyed 2.
            var sorted = m_ProviderConfigItemsList.OrderBy(x => x.Key);
            var items = new List<ProviderConfigItem>();
            foreach (var item in sorted)
            {
                // Subscribing here means a change to any item, in any group, triggers a save.
                item.Value.ForEach(x => x.PropertyChanged += item_PropertyChanged);
                items.AddRange(item.Value);
            }
            return new ObservableCollection<ProviderConfigItem>(items);

        }


        /// <summary>
        /// Returns the leaf items of one object sorted by DisplayOrder; a null object yields an
        /// empty list. Items of child sections are not returned but added to
        /// m_ProviderConfigItemsList as groups of their own.
        /// </summary>
        private List<ProviderConfigItem> GetProviderConfigs(object input, ConfigSectionInfo configSectionInfo)
        {
            if (input == null)
            {
                return new List<ProviderConfigItem>();
            }
            var retList = new List<ProviderConfigItem>();
            foreach (var propInfo in from prop in input.GetType().GetProperties()
                                     where Attribute.IsDefined(prop, typeof(ConfigDescriptionAttribute))
                                     select prop)
            {
                var attr = propInfo.GetCustomAttribute<ConfigDescriptionAttribute>();
                var propName = attr.Name;
                // Child sections are walked whatever their VisibleToUser flag; only the leaf
                // branches below check it.
                if (attr.HasChildren) //This should be a class
                {
                    // The section is looked up by SectionName, falling back to the attribute Name;
                    // if it resolves to the parent's section, the parent's info object is used
                    // instead.
                    var localChildSectionInfo = ConfigSectionUtils.GetConfigSectionInfo(attr.SectionName ?? attr.Name);
                    if (localChildSectionInfo.ConfigSection == configSectionInfo.ConfigSection)
                    {
                        localChildSectionInfo = configSectionInfo;
                    }
                    var obj = propInfo.GetValue(input);
                    if (obj != null)
                    {
                        // A child object with an Enabled property sets the section's EnabledState:
                        // true only when that value is Status.True, false for any other status.
                        var enabledProp = obj.GetType().GetProperty("Enabled");
                        if (enabledProp != null)
                        {
                            var state = enabledProp.GetValue(obj) as EnabledStatusConfig;
                            localChildSectionInfo.EnabledState = state.Value == Status.True;
                        }
                        var lst = GetProviderConfigs(obj, localChildSectionInfo);
                        // A child section with no items adds no group.
                        if (lst.Count >= 1)
                        {
                            // A null EnabledState leaves the items as built; only an explicit
                            // false sets IsEnabled to false on every item in the section.
                            if (localChildSectionInfo.EnabledState != null)
                            {
                                if (!localChildSectionInfo.EnabledState.Value)
                                {
                                    lst.ForEach(x => x.IsEnabled = false);
                                }
                            }
                            m_ProviderConfigItemsList.Add(new KeyValuePair<int, List<ProviderConfigItem>>(attr.DisplayOrder, lst));
                        }
                    }
                }
                else if (attr.VisibleToUser && propInfo.PropertyType.Equals(typeof(IntegerConfig)))
                {
                    var val = propInfo.GetValue(input) as IntegerConfig;
                    var pCfg = new ProviderIntegerCfg(propName, attr, val, configSectionInfo);
                    pCfg.DisplayOrder = attr.DisplayOrder;
                    retList.Add(pCfg);
                    // A second, separate item built from the same values goes into
                    // m_CachedProviderConfigList; the one shown to the user is the first.
                    m_CachedProviderConfigList.Add(new ProviderIntegerCfg(propName, attr, val, configSectionInfo));
                }
                else if (attr.VisibleToUser && propInfo.PropertyType.Equals(typeof(BoolConfig)))
                {
                    var val = propInfo.GetValue(input) as BoolConfig;
                    var pCfg = new ProviderBoolCfg(propName, attr, val, configSectionInfo);
                    pCfg.DisplayOrder = attr.DisplayOrder;
                    retList.Add(pCfg);
                    m_CachedProviderConfigList.Add(new ProviderBoolCfg(propName, attr, val, configSectionInfo));
                }
                else if (attr.VisibleToUser && propInfo.PropertyType.Equals(typeof(EnabledStatusConfig)))
                {
                    var val = propInfo.GetValue(input) as EnabledStatusConfig;
                    var pCfg = new ProviderEnableStatusCfg(propName, attr, val, configSectionInfo);
                    pCfg.DisplayOrder = attr.DisplayOrder;
                    retList.Add(pCfg);
                    m_CachedProviderConfigList.Add(new ProviderEnableStatusCfg(propName, attr, val, configSectionInfo));

                }
                else if (attr.VisibleToUser && propInfo.PropertyType.Equals(typeof(ProcessesTypeConfig)))
                {
                    var val = propInfo.GetValue(input) as ProcessesTypeConfig;
                    var pCfg = new ProviderProcessTypeCfg(propName, attr, val, configSectionInfo);
                    pCfg.DisplayOrder = attr.DisplayOrder;
                    retList.Add(pCfg);
                    m_CachedProviderConfigList.Add(new ProviderProcessTypeCfg(propName, attr, val, configSectionInfo));

                }
                else if (attr.VisibleToUser && propInfo.PropertyType.Equals(typeof(StringsConfig)))
                {
                    var val = propInfo.GetValue(input) as StringsConfig;
                    var pCfg = new ProviderStringCfg(propName, attr, val, configSectionInfo);
                    pCfg.DisplayOrder = attr.DisplayOrder;
                    retList.Add(pCfg);
                    m_CachedProviderConfigList.Add(new ProviderStringCfg(propName, attr, val, configSectionInfo));
                }
            }
            // This orders items only within the group; group order comes from the keys sorted in
            // FillProviderConfigurationCollection.
            return retList.OrderBy(x => x.DisplayOrder).ToList();
        }

        #endregion //Private Methods

        #region MainViewModel Public Methods
        private void ProviderEnable_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            FirePropertyChanged("ProviderEnable");
        }

        /// <summary>
        /// Every property change on any item saves the entire selected configuration, not only the
        /// changed value.
        /// </summary>
        private void item_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (m_SelectedProviderConfig == null)
                return;
            // Set while a save or rollback is running, so changes raised during that work do not
            // start another save.
            if (_stopNotifications) return;
            if (m_ConfigServiceClient == null)
            {
                m_ConfigServiceClient = new ConfigurationServiceClient();
            }
            _stopNotifications = true;
            try
            {
                //Update
                if (m_ConfigServiceClient.UpdateProvider(m_SelectedProviderConfig))
                {
                    // The clone is refreshed only after the service accepts the save, so a later
                    // rollback returns to this state.
                    m_CachedProviderConfig = m_SelectedProviderConfig.Clone();
                }
                else
                {
                    // Rolls back before reporting; the exception path below reports first and then
                    // rolls back.
                    RollbackEdit();
                    HandleException(Resource.ChangesNotSaved);
                }
            }
            catch (Exception ex)
            {
                JalvirexRollingLog.Instance.LogError(ex.ToString());
                HandleException(ex.Message + " " + Resource.ChangesNotSaved);
                RollbackEdit();
            }
            finally
            {
                // Cleared in finally so later edits still save even if the save or the rollback
                // threw.
                _stopNotifications = false;
            }
        }

        private bool _stopNotifications;


        private void RollbackEdit()
        {
            // Cloning again keeps m_CachedProviderConfig untouched, so it remains a valid restore
            // point for further rollbacks.
            m_SelectedProviderConfig = m_CachedProviderConfig.Clone();
            // Puts the restored copy back on the provider so the provider and this view model
            // refer to the same object again.
            m_SelectedProvider.ProviderConfiguration = m_SelectedProviderConfig;
            // Rebuilding the list shows the restored values and subscribes the new items.
            ProviderConfigurations = FillProviderConfigurationCollection(m_SelectedProviderConfig);
        }




        #endregion MainViewModel Public Methods

        #endregion
    }
}
