/*
 * Holds one provider's configuration for the console view. It copies display and about-box text
 * out of a ProviderConfig, exposes the enabled status, and offers commands for an about dialog and
 * for restoring defaults. Changes are applied to the config objects in place and then reported
 * through UpdateEvent; a subscriber that returns false makes the model undo them. Restoring
 * defaults walks the config's attributed properties by reflection. It resets each editable leaf to
 * its default, records the old value in a nested dictionary keyed by attribute name, and uses that
 * dictionary to put the old values back if the update is refused.
 */
using Autodesk.PresentationCore.ComponentModel;
using JALVIREX.Administration.SettingsConsole.Common;
using JALVIREX.Administration.SettingsConsole.ViewModels;
using JALVIREX.PresentationFramework;
using JALVIREX.PresentationFramework.ComponentModel;
using JALVIREX.PresentationFramework.Services;
using JALVIREX.Service.Contracts;
using JALVIREX.Service.Contracts.Configuration;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace JALVIREX.Administration.SettingsConsole.Models
{
    public class ProviderInfo : ModelBase
    {
        /// <summary>
        /// These initial values do not survive construction, because the constructor assigns every
        /// one of them from the ProviderConfig.
        /// </summary>
        private String m_Version = "Unknown";
        private string m_CopyrightInfo = string.Empty;
        private string m_ReleaseInfo = string.Empty;
        private String m_LicenseInfo = string.Empty;
        private String m_Credits = string.Empty;

        private string m_ProviderName;
        private EnabledStatusConfig m_Enabled;
        private ProviderStatus m_Status;
        private ProviderConfig m_ProviderCfg;
        private bool m_ShowContextMenuOnProviderEntry;

        public string AboutTitle
        {
            get { return Resource.Title_About; }
        }

        public ICommand AboutBoxCommand { get; set; }

        public string RestoreDefaultsTitle
        {
            get { return Resource.Title_RestoreDefaults; }
        }

        public ICommand RestoreDefaultsCommand { get; set; }

        /// <summary>
        /// Invoked with this model after Enabled changes and after defaults are restored; a false
        /// result makes the model roll the change back. With several subscribers only the last
        /// handler's return value counts, as for any multicast delegate that returns a value.
        /// </summary>
        internal event UpdateProviderInfoEventHandler UpdateEvent;

        public String ProviderName
        {
            get { return m_ProviderName; }
            private set
            {
                m_ProviderName = value;
                FirePropertyChanged("ProviderName");
            }
        }

        public String Version
        {
            get { return m_Version; }
            private set
            {
                m_Version = value;
                FirePropertyChanged("Version");
            }
        }

        public EnabledStatusConfig Enabled
        {
            get { return m_Enabled; }
            set
            {
                // Captured before any change so a refused update can be undone; oldValue is null
                // when no config object was held yet.
                Status? oldValue = (m_Enabled != null) ? m_Enabled.Value : (Status?)null;
                EnabledStatusConfig oldEnabled = m_Enabled;

                // When either side is null the reference itself is swapped. The constructor always
                // takes this path, since m_Enabled starts null, so the object returned by
                // providerConfig.Enabled is held directly.
                if (m_Enabled == null || value == null)
                {
                    m_Enabled = value;
                }
                else
                {
                    // An equal status returns early, so no update is sent and no change
                    // notification fires. Otherwise the new status is copied into the held object
                    // instead of storing the new object, so every holder of that reference sees
                    // the change.
                    if (m_Enabled.Value == value.Value)
                        return;

                    m_Enabled.Value = value.Value;
                }

                // Example: the held object has status A, a value with status B is set, and the
                // handler returns false. oldValue is A and m_Enabled is non-null, so the held
                // object's status is set back to A.
                if (UpdateEvent != null && UpdateEvent.Invoke(this) == false)
                {
                    // Restores the previous reference when it was replaced, or the previous status
                    // otherwise.
                    if (oldValue == null || m_Enabled == null)
                        m_Enabled = oldEnabled;
                    else
                        m_Enabled.Value = oldValue.Value;
                }

                // Raised after a rollback too, so bindings reread whatever status is in effect.
                FirePropertyChanged("Enabled");
            }
        }

        public ProviderStatus Status
        {
            get { return m_Status; }
            set
            {
                m_Status = value;
                FirePropertyChanged("Status");
            }
        }

        /// <summary>
        /// The restore command reads and resets through this object, so replacing it changes what a
        /// later restore affects.
        /// </summary>
        public ProviderConfig ProviderConfiguration
        {
            get { return m_ProviderCfg; }
            set
            {
                m_ProviderCfg = value;
                FirePropertyChanged("ProviderConfiguration");
            }
        }

        public bool ShowContextMenuOnProviderEntry
        {
            get { return m_ShowContextMenuOnProviderEntry; }
            set
            {
                m_ShowContextMenuOnProviderEntry = value;
                FirePropertyChanged("ShowContextMenuOnProviderEntry");
            }
        }

        public String CopyrightInfo
        {
            get { return m_CopyrightInfo; }
            private set
            {
                m_CopyrightInfo = value;
                FirePropertyChanged("CopyrightInfo");
            }
        }

        public string ReleaseInfo
        {
            get { return m_ReleaseInfo; }
            private set
            {
                m_ReleaseInfo = value;
                FirePropertyChanged("ReleaseInfo");
            }
        }

        public String LicenseInfo
        {
            get { return m_LicenseInfo; }
            private set
            {
                m_LicenseInfo = value;
                FirePropertyChanged("LicenseInfo");
            }
        }

        public String Credits
        {
            get { return m_Credits; }
            private set
            {
                m_Credits = value;
                FirePropertyChanged("Credits");
            }
        }

        /// <summary>
        /// A null config is rejected at once, because every assignment below reads from it.
        /// </summary>
        public ProviderInfo(ProviderConfig providerConfig)
        {
            if (providerConfig == null)
                throw new ArgumentNullException("providerConfig");

            ProviderConfiguration = providerConfig;

            ProviderName = providerConfig.DisplayName;
            // No handler can be attached to UpdateEvent yet, so this only stores the reference and
            // notifies.
            Enabled = providerConfig.Enabled;
            ShowContextMenuOnProviderEntry = (bool)providerConfig.ShowAboutInfo.Value;

            Version = providerConfig.Version;
            CopyrightInfo = providerConfig.Copyright;
            ReleaseInfo = providerConfig.ReleaseInfo;
            LicenseInfo = providerConfig.LicenseInfoSource;
            Credits = providerConfig.Credits;

            // Both commands are created once; their handlers read the current property values each
            // time they run.
            AboutBoxCommand = new RelayCommand(OnAboutBoxCommand);
            RestoreDefaultsCommand = new RelayCommand(OnRestoreSettingsCommand);
        }


        /// <summary>
        /// Builds about-box data from this model's current text and shows it as a modal dialog. Any
        /// exception raised while building or showing it goes to HandleException instead of
        /// escaping the command.
        /// </summary>
        private void OnAboutBoxCommand(object param)
        {
            try
            {
                var aboutBoxInfo = new AboutBoxInfo() { Title = Resource.Title_About, AppName = ProviderName, BuildNumber = Version, CopyrightInfo = CopyrightInfo, ReleaseInfo = ReleaseInfo, LegalNotice = LicenseInfo, Credits = Credits };

                if (ProviderConfiguration.BrandLogo != null)
                {
                    // The logo bytes are decoded only when StreamSource is set between BeginInit
                    // and EndInit.
                    var image = new BitmapImage();

                    var mem = new MemoryStream(ProviderConfiguration.BrandLogo);
                    image.BeginInit();
                    image.StreamSource = mem;
                    image.EndInit();

                    aboutBoxInfo.BrandingLogo = image;
                }
                var viewmodel = new AboutBoxViewModel(aboutBoxInfo);
                IView view = ViewFactory.GetView(ViewNames.AboutBoxView);

                // The dialog is fixed-size, sized to its content, centred on and owned by the main
                // window, and kept out of the taskbar.
                var dialogSettings = DialogSettings.DefaultModal;
                dialogSettings.Title = aboutBoxInfo.Title;
                dialogSettings.Icon = new BitmapImage(new Uri("pack://application:,,,/JALVIREX.PresentationFramework;component/Images/SettingsConsole.png", UriKind.RelativeOrAbsolute));
                dialogSettings.ResizeMode = ResizeMode.NoResize;
                dialogSettings.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                dialogSettings.ShowInTaskbar = false;
                dialogSettings.SizeToContent = SizeToContent.WidthAndHeight;
                dialogSettings.Owner = WindowsManager.Instance.AppMainWindow;

                DialogService.ShowDialog(view, viewmodel, dialogSettings);
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
            }
        }

        /// <summary>
        /// Asks for confirmation, resets the provider's editable settings to their defaults,
        /// reports through UpdateEvent, and writes the recorded values back if the update is
        /// refused.
        /// </summary>
        private void OnRestoreSettingsCommand(object param)
        {
            // Only an explicit No cancels; any other result goes on with the restore.
            if (MessageBoxService.ShowMessage(Resource.RestoreDefaultsConfirmation, Resource.Title_RestoreDefaults,
                MessageButton.YesNo, MessageIcon.Warning) == MessageResult.No)
                return;

            IDictionary<string, object> backupValues = new Dictionary<string, object>();

            // The reset happens here, before any update is sent, so the configuration reachable
            // through this model already holds the defaults when UpdateEvent runs.
            backupValues = BackupAndRestoreAllConfig(ProviderConfiguration);

            // With no subscriber the defaults simply stay in place; on a false result every
            // recorded old value is written back.
            if (UpdateEvent != null && UpdateEvent.Invoke(this) == false)
            {
                RevertAllChanges(ProviderConfiguration, backupValues);
            }
        }

        /// <summary>
        /// Restore all default configuration from a specified object
        /// </summary>
        /// <param name="input">an object which contains all structured configuration</param>
        /// <returns>a dictionary contain all backup values</returns>
        public IDictionary<String, object> BackupAndRestoreAllConfig(object input)
        {
            // Recurses through every public property carrying ConfigDescriptionAttribute.
            // Object-valued settings produce a nested dictionary, and leaf settings visible to the
            // user are reset through BackupAndRestoreConfig. Only settings whose value actually
            // changed get an entry, keyed by the attribute's Name. The result mirrors the config
            // tree but holds just the replaced values.
            var currentvalues = new Dictionary<String, object>();

            // Crawl each property
            foreach (var property in input.GetType().GetProperties().Where(prop => prop.IsDefined(typeof(ConfigDescriptionAttribute))))
            {
                // Get the configuration information
                var configInfo = property.GetCustomAttribute<ConfigDescriptionAttribute>();

                // Get the configuration name
                var key = configInfo.Name;

                if (configInfo.HasChildren) // Config property is object
                {
                    // Get object value
                    var value = property.GetValue(input);

                    // A null child object has nothing to reset and is skipped.
                    if (value != null)
                    {
                        // The recursive call resets the child's settings as a side effect, whether
                        // or not any entry is then added.
                        var dict = BackupAndRestoreAllConfig(value);

                        // Ignore empty-dictionary configurations.
                        if (dict.Any())
                            currentvalues.Add(key, dict);
                    }
                }
                else if (configInfo.VisibleToUser) // Config property is visible to the user
                {
                    // Leaf settings not visible to the user are never reset. A null result,
                    // meaning read-only, already at default, or an unhandled type, is not
                    // recorded.
                    var value = BackupAndRestoreConfig(property, input);
                    if (value != null)
                        currentvalues.Add(key, value);
                }
            }

            // Example: a visible IntegerConfig named Timeout with value 60 and default 30, next to
            // a child holding a BoolConfig Flag that is true with default false, gives {Timeout:
            // 60, Child: {Flag: true}} and leaves the config at 30 and false. Two attributed
            // properties at one level with the same Name make Add throw partway through, after
            // earlier settings were already reset.
            return currentvalues;
        }

        /// <summary>
        /// Revert all changes back to original from output of BackupAndRestoreAllConfig
        /// </summary>
        /// <param name="input"></param>
        /// <param name="currentValues"></param>
        public void RevertAllChanges(object input, IDictionary<String, object> currentValues)
        {
            // Walks the same attributed properties as BackupAndRestoreAllConfig and matches them
            // to the dictionary by attribute Name. Properties with no entry were not changed by
            // the restore and are left alone. outDict receives a leaf value or, for child
            // settings, the nested dictionary.
            object outDict = null;
            // Crawl each property, ignore the readonly option
            foreach (var property in input.GetType().GetProperties().Where(prop => prop.IsDefined(typeof(ConfigDescriptionAttribute))))
            {
                var configInfo = property.GetCustomAttribute<ConfigDescriptionAttribute>();

                // Get the configuration's key name
                if (currentValues.TryGetValue(configInfo.Name, out outDict))
                {
                    if (configInfo.HasChildren) // Config property is object
                    {
                        // Get object value
                        var childInput = property.GetValue(input);
                        if (childInput != null)
                            RevertAllChanges(childInput, ((Dictionary<string, object>)outDict));
                    }
                    else
                    {
                        // Leaf values are written back without a read-only check; only editable
                        // settings were recorded in the first place.
                        RevertChanges(outDict, property, input);
                    }
                }
            }
        }
        /// <summary>
        /// Restore provider config item to default value and return the original value
        /// </summary>
        /// <param name="provConfigOption"></param> current configuration property
        /// <param name="input"></param> input object
        /// <returns></returns>
        public object BackupAndRestoreConfig(PropertyInfo provConfigOption, object input)
        {
            // Returns the value replaced by the default, or null when nothing changed. That covers
            // read-only settings, settings already at their default, and any property type other
            // than the five handled. Matching is on the exact declared property type, so a
            // subclass type goes unhandled. Values come back boxed, so a recorded false or 0 is
            // still non-null and the caller keeps it.
            object value = null;
            // Integer configuration
            if (provConfigOption.PropertyType.Equals(typeof(IntegerConfig)))
            {
                // The property must hold an object: for null the as-cast yields null and reading
                // ReadOnly throws.
                var configItem = provConfigOption.GetValue(input) as IntegerConfig;

                if (configItem.ReadOnly)
                    return value;
                // save original value
                if (!configItem.Value.Equals(configItem.Default))
                {
                    value = configItem.Value;
                    configItem.Value = configItem.Default;
                }
            }
            else if (provConfigOption.PropertyType.Equals(typeof(BoolConfig)))
            {
                var configItem = provConfigOption.GetValue(input) as BoolConfig;

                if (configItem.ReadOnly)
                    return value;
                // save original value
                if (!configItem.Value.Equals(configItem.Default))
                {
                    value = configItem.Value;
                    configItem.Value = configItem.Default;
                }
            }
            else if (provConfigOption.PropertyType.Equals(typeof(EnabledStatusConfig)))
            {
                var configItem = provConfigOption.GetValue(input) as EnabledStatusConfig;

                if (configItem.ReadOnly)
                    return value;
                // save original value
                if (!configItem.Value.Equals(configItem.Default))
                {
                    value = configItem.Value;
                    configItem.Value = configItem.Default;
                }
            }
            else if (provConfigOption.PropertyType.Equals(typeof(ProcessesTypeConfig)))
            {
                var configItem = provConfigOption.GetValue(input) as ProcessesTypeConfig;

                if (configItem.ReadOnly)
                    return value;
                // save original value
                if (!configItem.Value.Equals(configItem.Default))
                {
                    value = configItem.Value;
                    configItem.Value = configItem.Default;
                }
            }
            else if (provConfigOption.PropertyType.Equals(typeof(StringsConfig)))
            {
                var configItem = provConfigOption.GetValue(input) as StringsConfig;

                if (configItem.ReadOnly)
                    return value;
                // save original value
                if (!configItem.Value.Equals(configItem.Default))
                {
                    value = configItem.Value;
                    configItem.Value = configItem.Default;
                }
            }
            return value;
        }
        /// <summary>
        /// Revert provider config item to original value
        /// </summary>
        /// <param name="currentValue"></param>
        /// <param name="provConfigOption"></param>
        /// <param name="input"></param>
        /// <returns></returns>
        public void RevertChanges(object currentValue, PropertyInfo provConfigOption, object input)
        {
            // Integer configuration
            if (provConfigOption.PropertyType.Equals(typeof(IntegerConfig)))
            {
                // Each branch casts the stored object back to the type that the matching branch of
                // BackupAndRestoreConfig boxed; a value of any other type throws
                // InvalidCastException. Unhandled property types are ignored.
                var configItem = provConfigOption.GetValue(input) as IntegerConfig;
                configItem.Value = (int)currentValue;
                return;
            }
            else if (provConfigOption.PropertyType.Equals(typeof(BoolConfig)))
            {
                var configItem = provConfigOption.GetValue(input) as BoolConfig;
                configItem.Value = (bool)currentValue;
                return;
            }
            else if (provConfigOption.PropertyType.Equals(typeof(EnabledStatusConfig)))
            {
                var configItem = provConfigOption.GetValue(input) as EnabledStatusConfig;
                configItem.Value = (Status)currentValue;
                return;
            }
            else if (provConfigOption.PropertyType.Equals(typeof(ProcessesTypeConfig)))
            {
                var configItem = provConfigOption.GetValue(input) as ProcessesTypeConfig;
                configItem.Value = (ProcessesType)currentValue;
                return;
            }
            else if (provConfigOption.PropertyType.Equals(typeof(StringsConfig)))
            {
                var configItem = provConfigOption.GetValue(input) as StringsConfig;
                configItem.Value = (string[])currentValue;
                return;
            }
        }
    }
}
