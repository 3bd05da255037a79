using System;
using System.Collections.Generic;
using JALVIREX.SDK.Common;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.ExtensionMethods;


namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.ReferenceUtils
{
	/// <summary>
	/// Describes a File Reference Service configuration.<br/>
	/// Use methods in this class to just supply the required details for the provider and leave the common code to MAKE this.
	/// </summary>
	public class FileReferenceServiceConfig
	{
		private ProviderConfiguration _cfg;

		internal FileReferenceServiceConfig( ProviderConfiguration cfg )
		{
			_cfg = cfg;
		}

		/// <summary>
		/// Gets a value indicating whether the Reference Service can be used. &lt;--  Use this instead of the SupportsService....
		/// </summary>
		public EnabledStatusCfg Enabled
		{
			get
			{
				// Each read builds a new configuration object from the provider settings under the
				// ReferenceService prefix.
				return _cfg.CreateEnableStatusCfg( "ReferenceService.Enabled" );
			}
		}

		/// <summary>
		/// Gets a value indicating whether caching of the Reference Service results is enabled.
		/// </summary>
		public BoolCfg CacheEnabled
		{
			get
			{
				return _cfg.CreateBoolCfg( "ReferenceService.CacheEnabled" );
			}
		}

		/// <summary>
		/// Gets a comma separated list of file EXTENSIONS that are supported in this ReferenceService.
		/// </summary>
		public StringsCfg SupportedExtensions
		{
			get
			{
				return Extensions( "ReferenceService.SupportedExtensions" );
			}
		}

		/// <summary>
		/// Gets a comma separated list of file EXTENSIONS that are not supported in this ReferenceService.
		/// </summary>
		public StringsCfg UnsupportedExtensions
		{
			get
			{
				return Extensions( "ReferenceService.UnsupportedExtensions" );
			}
		}

		/// <summary>
		/// Gets a comma separated list of file EXTENSIONS that are filtered in this ReferenceService.
		/// </summary>
		public StringsCfg FilteredExtensions
		{
			get
			{
				return Extensions( "ReferenceService.FilteredExtensions" );
			}
		}

		/// <summary>
		/// Gets the service priority of the Reference service.
		/// </summary>
		public IntegerCfg Priority
		{
			get
			{
				return _cfg.CreateIntegerCfg( "ReferenceService.Priority" );
			}
		}

		/// <summary>
		/// Gets a value indicating if the provider is thread safe.
		/// </summary>
		public BoolCfg ThreadSafe
		{
			get
			{
				return _cfg.CreateBoolCfg( "ReferenceService.ThreadSafe" );
			}
		}

		private StringsCfg Extensions( string settingName )
		{
			var list = new List<string>();

			// get the default configuration values
			var list1 = _cfg.GetAppSettingValue( settingName + ".Default" );
			if( !string.IsNullOrWhiteSpace( list1 ) )
			{
				// Values are lower-cased, trimmed and stripped of leading asterisks before
				// de-duplication, so " *.DWG" and "dwg" become one entry, ".dwg" and "dwg"
				// respectively.
				foreach( var item in list1.Split( ',' ) )
				{
					var val = item.ToLower( System.Globalization.CultureInfo.CurrentCulture ).Trim();

					// strip off any leading asterisk.
					val = val.TrimStart( '*' );

					// Duplicates are dropped after normalisation, and the first occurrence keeps
					// its position.
					if( !list.Contains( val ) )
						list.Add( val );
				}
			}

			var ro = false;
			// A missing or unparseable ReadOnly setting counts as not read-only.
			if( !Boolean.TryParse( _cfg.GetAppSettingValue( settingName + ".ReadOnly" ), out ro ) )
				ro = false;

			// The same list instance is passed as both values, so the current and default values
			// start out identical.
			return new StringsCfg( list, ro, list );
		}
	}
}
