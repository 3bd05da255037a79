using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References;
using JALVIREX.SDK.Common;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.ReferenceUtils
{
	/// <summary>
	/// Base class for the File Reference Service configuration.
	/// </summary>
	public abstract class FileReferenceServiceConfigurationBase : IFileReferenceServiceConfiguration
	{
		/// <summary>
		/// Returns the reference service configuration.
		/// </summary>
		/// <returns></returns>
		protected abstract FileReferenceServiceConfig GetFileReferenceServiceConfiguration();

		/// <summary>
		/// Gets the CacheEnabled value.
		/// </summary>
		/// <returns></returns>
		public virtual BoolCfg CacheEnabled
		{
			get
			{
				// The configuration is fetched again on every property read, so a derived class
				// that builds it per call pays that cost for each setting read.
				FileReferenceServiceConfig config = GetFileReferenceServiceConfiguration();
				if( config == null )
				{
					// A missing configuration is treated as an error, never as defaults, so
					// callers must be ready for this exception from any getter.
					throw new ConfigurationNotFoundException( Resource.RefSvcConfigNotFoundException );
				}

				return config.CacheEnabled;
			}
		}

		/// <summary>
		/// Gets the Enabled value.
		/// </summary>
		/// <returns></returns>
		public virtual EnabledStatusCfg Enabled
		{
			get
			{
				FileReferenceServiceConfig config = GetFileReferenceServiceConfiguration();
				if( config == null )
				{
					throw new ConfigurationNotFoundException( Resource.RefSvcConfigNotFoundException );
				}

				return config.Enabled;
			}
		}

		/// <summary>
		/// Gets the FilteredExtensions value.
		/// </summary>
		/// <returns></returns>
		public virtual StringsCfg FilteredExtensions
		{
			get
			{
				FileReferenceServiceConfig config = GetFileReferenceServiceConfiguration();
				if( config == null )
				{
					throw new ConfigurationNotFoundException( Resource.RefSvcConfigNotFoundException );
				}

				return config.FilteredExtensions;
			}
		}

		/// <summary>
		/// Gets the Priority value.
		/// </summary>
		/// <returns></returns>
		public virtual IntegerCfg Priority
		{
			get
			{
				FileReferenceServiceConfig config = GetFileReferenceServiceConfiguration();
				if( config == null )
				{
					throw new ConfigurationNotFoundException( Resource.RefSvcConfigNotFoundException );
				}

				return config.Priority;
			}
		}

		/// <summary>
		/// Gets the SupportedExtensions value.
		/// </summary>
		/// <returns></returns>
		public virtual StringsCfg SupportedExtensions
		{
			get
			{
				FileReferenceServiceConfig config = GetFileReferenceServiceConfiguration();
				if( config == null )
				{
					throw new ConfigurationNotFoundException( Resource.RefSvcConfigNotFoundException );
				}

				return config.SupportedExtensions;
			}
		}

		/// <summary>
		/// Gets the ThreadSafe value.
		/// </summary>
		/// <returns></returns>
		public virtual BoolCfg ThreadSafe
		{
			get
			{
				FileReferenceServiceConfig config = GetFileReferenceServiceConfiguration();
				if( config == null )
				{
					throw new ConfigurationNotFoundException( Resource.RefSvcConfigNotFoundException );
				}

				return config.ThreadSafe;
			}
		}

		/// <summary>
		/// Gets the UnsupportedExtensions value.
		/// </summary>
		/// <returns></returns>
		public virtual StringsCfg UnsupportedExtensions
		{
			get
			{
				FileReferenceServiceConfig config = GetFileReferenceServiceConfiguration();
				if( config == null )
				{
					throw new ConfigurationNotFoundException( Resource.RefSvcConfigNotFoundException );
				}

				return config.UnsupportedExtensions;
			}
		}

		/// <summary>
		/// Gets the set of provider properties.
		/// </summary>
		/// <returns></returns>
		public virtual ProviderProperty[] Properties()
		{
			// By default a configuration contributes no provider properties; null, not an empty
			// array, is returned, so callers must check for null.
			return null;
		}
	}
}
