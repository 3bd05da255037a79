using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FilePropertyUtils
{
	///  <summary>
	/// Enables Thumbnail and Block Property customization for providers.
	///  </summary>
	public class FilePropertyServiceCustomConfiguration : IFilePropertyServiceCustomConfiguration
	{
		///---------------------------------------------------------------------
		///
		/// Public properties
		///
		///---------------------------------------------------------------------

		/// <param name="cfgFileLocation">Location of the custom configuration file</param>
		public FilePropertyServiceCustomConfiguration(string cfgFileLocation)
		{
                    this.ProviderCustomConfigurationFilePath = cfgFileLocation;
                    // Block settings are left at their default until Initialize or a caller sets
                    // them.
                    this.BlockPropertyConfiguration = default(BlockPropertyCfg);
		}

		/// <param name="cfgFileLocation">Location of the custom configuration file</param>
		/// <param name="blockPropertyCfg">Block property configuration</param>
		public FilePropertyServiceCustomConfiguration(string cfgFileLocation, BlockPropertyCfg blockPropertyCfg)
		{
                    this.ProviderCustomConfigurationFilePath = cfgFileLocation;
                    this.BlockPropertyConfiguration = blockPropertyCfg;
		}

		public BlockPropertyCfg BlockPropertyConfiguration { get; set; }

		/// <summary>
		/// Read-only after construction; to change the path, build a new configuration object.
		/// </summary>
		public string ProviderCustomConfigurationFilePath { get; }
        } // End of class FilePropertyServiceCustomConfiguration
} // namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FilePropertyUtils
