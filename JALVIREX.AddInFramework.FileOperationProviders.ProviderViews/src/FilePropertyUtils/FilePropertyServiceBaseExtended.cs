using System.Collections.Generic;
using System.Configuration;

using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties;
using JALVIREX.Common.Utils;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FilePropertyUtils
{
	/// <summary>
	/// Adds provider specific block property configuration options to the Base class.
	/// </summary>
	public abstract class FilePropertyServiceBaseExtended : FilePropertyServiceBase
	{
		///---------------------------------------------------------------------
		///
		/// Public methods
		///
		///---------------------------------------------------------------------

		/// <summary>
		/// Specifies if the provider has block property information.
		/// </summary>
		public virtual bool SupportsBlockProperty
		{
                    // Derived providers override this to turn on the block filter features; while
                    // it returns false, no block config manager is created.
                    get { return false; }
		}

		/// <summary>
		/// Gets the Block Filter Configuration Manager
		/// </summary>
		public BlockFilterCfgMgr BlockFilterCfgMgr
		{
                    get { return m_blockFilterCfgMgr; }
		}

		///---------------------------------------------------------------------
		///
		/// Private methods
		///
		///---------------------------------------------------------------------

		/// <summary>
		///     Internal method to get the block filter configuration.
		/// </summary>
		/// <returns>The configured block names</returns>
		private List<string> GetBlockFilterConfiguration()
		{
                    if (!this.SupportsBlockProperty)
                    {
                        return new List<string>();
                    }

                    // Requires InitBlockConfigMgr to have created the manager; the
                    // SupportsBlockProperty check above stands in for that.
                    return m_blockFilterCfgMgr.GetBlockConfigNames;
		}

		/// <summary>
		///     Internal method to update the configuration names.
		/// </summary>
		private void UpdateBlockFilterConfiguration(List<string> blockCfgNames)
		{
                    if (!SupportsBlockProperty)
                    {
                        return;
                    }

                    // Writes the block file immediately; the manager is expected to exist once
                    // SupportsBlockProperty is true.
                    m_blockFilterCfgMgr.Update(blockCfgNames);
		}

		/// <summary>
		///     Initializes the block config manager.
		/// </summary>
		private void InitBlockConfigMgr()
		{
                    // Creates the manager only once, and only after a custom configuration is set;
                    // repeated calls keep the first manager.
                    if ((m_blockFilterCfgMgr == null) && (m_customConfig != null))
                    {
                        // Use 'ConfigurationManager' instead of 'ConfigurationSettings' to avoid the
                        // obsolete warning.
                        string blockConfigFile = ConfigurationManager.AppSettings["FilePropertyService.BlockFilterConfigurationFileLocation"];
                        if (string.IsNullOrWhiteSpace(blockConfigFile))
                        {
                            throw new System.ArgumentException(Resource.ConfigFileNameNotSupplied, "configFileName");
                        }

                        if (string.IsNullOrWhiteSpace(m_customConfig.ProviderCustomConfigurationFilePath))
                        {
                            throw new System.ArgumentException(Resource.ConfigFileLocationNotSetUp, "ProviderCustomConfigurationFilePath");
                        }

                        // The block file name from app settings is resolved against the provider
                        // configuration path.
                        var filePath = PathExtension.GetAbsolutePath(m_customConfig.ProviderCustomConfigurationFilePath,
                                                                blockConfigFile, false);
                        m_blockFilterCfgMgr = new BlockFilterCfgMgr(filePath);
                    }
		}

		/// <summary>
		/// Provides an update method to the configuration that allows the provider to update the configuration after
		/// initialization.  This is useful for UI controlled customizations to the configuration.
		/// </summary>
		/// <param name="customConfig">Provider configuration</param>
		public override void UpdateCustomConfiguration(IFilePropertyServiceCustomConfiguration customConfig)
		{
                    if (customConfig != null)
                    {
                        // The incoming configuration is copied into a new object, and its block
                        // names are pushed to the block file straight away.
                        m_customConfig = new FilePropertyServiceCustomConfiguration(customConfig.ProviderCustomConfigurationFilePath,
                                                                                    customConfig.BlockPropertyConfiguration);

                        // Null block filter names on the incoming configuration leave the block
                        // file as it is.
                        if (m_customConfig.BlockPropertyConfiguration.BlockFilterNames != null)
                        {
                            UpdateBlockFilterConfiguration(new List<string>(m_customConfig.BlockPropertyConfiguration.BlockFilterNames));
                        }
                    }
		}

		/// <summary>
		/// Configurable initialization
		/// </summary>
		/// <param name="customConfig">Provider configuration</param>
		public override void Initialize(IFilePropertyServiceCustomConfiguration customConfig)
		{
                    // The base call must run first; m_customConfig is then used below and must
                    // already be set.
                    base.Initialize(customConfig);

                    if (this.SupportsBlockProperty)
                    {
                        InitBlockConfigMgr();

                        // Replaces the block settings with names read from the file, so the file
                        // wins over whatever Initialize was given.
                        m_customConfig.BlockPropertyConfiguration = new BlockPropertyCfg(this.SupportsBlockProperty,
                                                                                            GetBlockFilterConfiguration());
                    }
		}

		///---------------------------------------------------------------------
		///
		/// Private members
		///
		///---------------------------------------------------------------------

		/// <summary>
		/// Manager class that handles management of a block filter configuration file.
		/// </summary>
		private BlockFilterCfgMgr m_blockFilterCfgMgr = null;

	} // End of class FilePropertyServiceBaseExtended
} // End of namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FilePropertyUtils
