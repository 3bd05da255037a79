using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.ExtensionMethods;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FilePropertyUtils;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.Log;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.ReferenceUtils;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Reflection;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderViews
{
    /// <summary>
    /// Provides methods for getting configuration settings from the configuration file.
    /// </summary>
    public class ProviderConfiguration
	{
        private readonly Configuration _config;

        /// <summary>
        /// Initializes a new instance of the <see cref="ProviderConfiguration"/> class.
        /// </summary>
        public ProviderConfiguration()
		{
            // Any failure opening the file leaves _config null. All settings then read as null and
            // fall back to their defaults, and construction still succeeds.
            try
			{
                // The calling assembly is whoever invoked this constructor, so the config file is
                // the one next to that assembly, not the host executable.
                string location = Assembly.GetCallingAssembly().Location;
				_config = ConfigurationManager.OpenExeConfiguration(location);
			}
			catch
			{ }
			// The nested helpers keep a reference to this instance and read settings lazily, so
			// _config must be assigned first.
			Provider = new ProviderConfig(this);
			ReferenceService = new FileReferenceServiceConfig(this);
            FilePropertyService = new FilePropertyServiceConfig(this);
		}

        /// <summary>
        /// Gets the provider configuration.
        /// </summary>
        /// <value>The provider configuration.</value>
        public ProviderConfig Provider { get; private set; }
        /// <summary>
        /// Gets the file reference service configuration.
        /// </summary>
        /// <value>The file reference service configuration.</value>
        public FileReferenceServiceConfig ReferenceService { get; private set; }
        /// <summary>
        /// Gets the file property service configuration.
        /// </summary>
        /// <value>The file property service configuration.</value>
        public FilePropertyServiceConfig FilePropertyService { get; private set; }
        /// <summary>
        /// Gets the configuration file.
        /// </summary>
        /// <value>The configuration file.</value>
        public Configuration ConfigFile
		{
			get { return _config; }
		}

		/// <summary>
		/// Gets the application setting value.
		/// </summary>
		/// <param name="key">The key to read.</param>
		/// <returns>The configuration value or NULL.</returns>
		public string GetAppSettingValue(string key)
		{
			if (_config != null)
			{
				try
				{
					// A missing key makes the indexer return null, and the resulting exception is
					// swallowed. Absent keys and unreadable files therefore both yield null.
					return _config.AppSettings.Settings[key].Value;
				}
				catch
				{ }
			}
			return null;
		}

        /// <summary>
        /// A utility class that gets provider configurations.
        /// </summary>
        public class ProviderConfig
        {
            private ProviderConfiguration _cfg;

            internal ProviderConfig(ProviderConfiguration cfg)
            {
                _cfg = cfg;
            }

            /// <summary>
            /// Gets the enabled.
            /// </summary>
            /// <value>The enabled.</value>
            public EnabledStatusCfg Enabled
            {
                // Each property get reads the settings again and builds a new struct. Nothing is
                // cached.
                get { return _cfg.CreateEnableStatusCfg("Provider.Enabled"); }
            }

            /// <summary>
            /// Gets the instances.
            /// </summary>
            /// <value>The instances.</value>
            public IntegerCfg Instances
            {
                get { return _cfg.CreateIntegerCfg("Provider.Instances"); }
            }

			/// <summary>
			/// Gets a boolean list of process types.
			/// </summary>
			/// <value>A list of process types.</value>
			/// <remarks>"Provider.Processes.ReadOnly", "Provider.Processes.Default",  and "Provider.Processes.Options" global settings provide the following results:</remarks>
			public ProcessesTypeCfg Processes
			{
				get
				{
					bool readOnly;
					// A missing or unparsable value means the setting is not read-only.
					if (!bool.TryParse(_cfg.GetAppSettingValue("Provider.Processes.ReadOnly"), out readOnly))
						readOnly = false;

					ProcessesType defaultValue;
					// Enum names are matched case-insensitively. A missing or invalid value
					// becomes Single.
					if (!System.Enum.TryParse(_cfg.GetAppSettingValue("Provider.Processes.Default"), true,  out defaultValue))
						defaultValue = ProcessesType.Single;

					var options = new List<ProcessesType>();
					var optionsSetting = _cfg.GetAppSettingValue("Provider.Processes.Options");
					if (optionsSetting != null)
					{
						// Items are not trimmed, and any item that does not parse becomes Single.
						// For example, "PerInstance,bogus" yields PerInstance and Single.
						foreach (var option in optionsSetting.Split(','))
						{
							ProcessesType outOption;
							if (!System.Enum.TryParse(option, true, out outOption))
								outOption = ProcessesType.Single;

							options.Add(outOption);
						}
					}
					else
						options.AddRange(new List<ProcessesType>() { ProcessesType.PerInstance, ProcessesType.Single });

					// Duplicates are removed while keeping first-seen order. The parsed default
					// serves as both the value and the default, and it need not appear in the
					// options.
					return new ProcessesTypeCfg(options.Distinct().ToList(), defaultValue, readOnly, defaultValue);
				}
			}

			/// <summary>
			/// Gets the lazy load setting.
			/// </summary>
			/// <value>The lazy load setting.</value>
			public BoolCfg LoadOnDemand
            {
                get { return _cfg.CreateBoolCfg("Provider.LoadOnDemand"); }
            }

            /// <summary>
            /// Gets the show about information.
            /// </summary>
            /// <value>The show about information.</value>
            public BoolCfg ShowAboutInfo
            {
                get { return _cfg.CreateBoolCfg("Provider.ShowAboutInfo"); }
            }

            /// <summary>
            /// Gets the unload after minutesof inactivity.
            /// </summary>
            /// <value>The unload after minutesof inactivity.</value>
            public IntegerCfg UnloadAfterMinutesOfInactivity
            {
                // The key spelling "Provider.UnloadAfterMinutesofInactivity" must match the
                // configuration file entry.
                get { return _cfg.CreateIntegerCfg("Provider.UnloadAfterMinutesofInactivity"); }
            }
        }
    }
}
