/*
 * Entry point the add-in pipeline discovers through its AddIn and QualificationData attributes.
 * Its constructor sets up the assembly's culture singleton. It hands out a new
 * FileReferenceProvider and a new ProviderConfig each time they are requested. It offers no file
 * property service and returns null for it.
 */
using System;
using System.AddIn;
using System.AddIn.Pipeline;

using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References;

namespace FeatureCAMProvider
{
	[QualificationData("UniqueId", Identity.ProviderIdString)]
	[AddIn(Identity.ProviderName, Version = Identity.Version, Description = Identity.Description_Provider, Publisher = Identity.Publisher)]
	public class Provider : FileOperationProviderBase, IFileOperationProvider
	{
		/// <summary>
		/// Empty subclass that gives this assembly its own instance of the generic culture
		/// singleton.
		/// </summary>
		internal class AssemblyCultureSingleton : Autodesk.Common.Globalize.AppDomainCultureSingletonBase<AssemblyCultureSingleton>
		{ }

		public Provider()
		{
			Autodesk.Common.Globalize.AppDomainCultureSingletonBase<AssemblyCultureSingleton>.Initialize();
		}

		public override IFileReferenceService FileReferenceService
		{
			get
			{
				return new FileReferenceProvider();
			}
		}

		public override IFilePropertyService FilePropertyService
		{
			get { return null; }
		}

		public override IFileOperationProviderConfiguration GetProviderConfiguration()
		{
			return new ProviderConfig();
		}

	}
}
