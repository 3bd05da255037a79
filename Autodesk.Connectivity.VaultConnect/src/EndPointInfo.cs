/*
 * Resolves the service base addresses for a chosen environment and derives REST client settings
 * from them. The constructor picks a fixed pair of addresses for each EndPointType, lets
 * application settings replace either one, and then builds RestOptions from the final
 * ForgeSimpleShareURI, so every property is ready once construction returns.
 */
using Autodesk.Connectivity.WebServicesTools;
using Autodesk.Http;
using System;
using System.Configuration;
using System.Threading;

namespace Autodesk.Connectivity.VaultConnect
{
	public class EndPointInfo
	{
		public EndPointType EndPointType
		{
			get;
			private set;
		}

		public Uri ForgeSimpleShareURI
		{
			get;
			set;
		}

		public Uri SharedViewsURI
		{
			get;
			set;
		}

		public RestClientOptions RestOptions
		{
			get;
			set;
		}

		/// <summary>
		/// Defaults to the RC environment when no type is given.
		/// </summary>
		public EndPointInfo()
		  : this(EndPointType.RC)
		{
		}

		public EndPointInfo(EndPointType endPointType)
		{
			EndPointType = endPointType;
			InitializeEnvironementInfo();
		}

		private void InitializeEnvironementInfo()
		{
			switch (EndPointType)
			{
				case EndPointType.Test:
					ForgeSimpleShareURI = new Uri("https://developer-dev.api.autodesk.com");
					SharedViewsURI = new Uri("https://sharedviewspanel-dev.autodesk.com");
					break;

				case EndPointType.RC:
					ForgeSimpleShareURI = new Uri("https://developer-stg.api.autodesk.com");
					SharedViewsURI = new Uri("https://sharedviewspanel-staging.autodesk.com");
					break;

				case EndPointType.Prod:
					ForgeSimpleShareURI = new Uri("https://developer.api.autodesk.com");
					SharedViewsURI = new Uri("https://sharedviewspanel.autodesk.com");
					break;

				default:
					// Any EndPointType value other than Test, RC and Prod aborts construction.
					throw new ArgumentOutOfRangeException("EndPointType");
			}
			// A non-empty app setting replaces the built-in address; a malformed value makes the
			// Uri constructor throw.
			string forgeSimpleShareUriSetting = ConfigurationManager.AppSettings["ForgeSimpleShareURI"];
			if (!string.IsNullOrEmpty(forgeSimpleShareUriSetting))
			{
				ForgeSimpleShareURI = new Uri(forgeSimpleShareUriSetting);
			}
			string sharedViewsUriSetting = ConfigurationManager.AppSettings["SharedViewsURI"];
			if (!string.IsNullOrEmpty(sharedViewsUriSetting))
			{
				SharedViewsURI = new Uri(sharedViewsUriSetting);
			}
			// Built after the overrides so the scheme, host and port follow any configured
			// ForgeSimpleShareURI.
			RestClientOptions restClientOptions = new RestClientOptions();
			restClientOptions.Host = new UriFragment
			{
				Scheme = ForgeSimpleShareURI.Scheme,
				Host = ForgeSimpleShareURI.Host,
				Port = ForgeSimpleShareURI.Port
			};
			// No client-side timeout, so long uploads that use RestOptions are not cut off by the
			// client.
			restClientOptions.Timeout = Timeout.InfiniteTimeSpan;
			RestOptions = restClientOptions;
		}
	}
}
