/*
 * Describes the provider to the framework. The display name, version and unique id come from
 * Identity, and the logo comes from an embedded resource. The shared static Configuration object
 * backs both this class and FileReferenceServiceConfig. Only the reference service is configured;
 * the property service configuration is null.
 */
using System;
using System.AddIn;

using Autodesk.Common.ExtensionMethods;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References;

namespace FeatureCAMProvider
{
	[AddIn(Identity.ProviderName, Version = Identity.Version, Description = Identity.Description_ProviderCfg, Publisher = Identity.Publisher)]
	public class ProviderConfig : ProviderConfigurationBase, IFileOperationProviderConfiguration
	{
		internal static readonly ProviderConfiguration Configuration = new ProviderConfiguration();

		private static readonly byte[] brandLogo;

		static ProviderConfig()
		{

			// Any failure reading the resource is swallowed, which leaves brandLogo null so type
			// initialization still succeeds and BrandLogo returns null.
			try
			{
				brandLogo = Resource.file.ToByteArray();
			}
			catch { }
		}

		public override string DisplayName
		{
			get { return Identity.ProviderName; }
		}

		public override byte[] BrandLogo { get { return brandLogo; } }

		public override Guid UniqueId
		{
			get { return Identity.ProviderId; }
		}
		
		public override string Version
		{
		  get { return Identity.Version; }
		}
		
		protected override ProviderConfiguration GetProviderConfiguration()
		{
			return Configuration;

		}

		public override IFileReferenceServiceConfiguration FileReferenceServiceConfiguration
		{
			get
			{
				return new FileReferenceServiceConfig();

			}
		}

		public override IFilePropertyServiceConfiguration FilePropertyServiceConfiguration
		{
			get { return null; }
		}
	}
}
