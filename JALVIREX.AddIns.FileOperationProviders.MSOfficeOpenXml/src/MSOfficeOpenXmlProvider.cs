/*
 * Exposes the Open XML add-in to the host. File-property work goes to one FilePropertyProvider
 * created with the provider, and there is no reference service. Each GetProviderConfiguration call
 * builds a new configuration object. The constructor sets up the per-AppDomain culture singleton
 * before the host can call any member.
 */
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References;
using System.AddIn;
using System.AddIn.Pipeline;

namespace JALVIREX.AddIns.FileOperationProviders.MSOfficeOpenXml
{
	[AddIn(
		"Autodesk® JALVIREX plugin for Microsoft® Open XML", Version = "1.0.0.0",
		Description = "Autodesk® JALVIREX plugin for Microsoft® Open XML",
		Publisher = "Autodesk, Inc.")]
	[QualificationData("UniqueId", "{AB50FB9E-5E1E-41B4-9E3E-FF172465BF1A}")]
	public class MSOfficeOpenXmlProvider : FileOperationProviderBase, IFileOperationProvider
	{
		/// <summary>
		/// Created once per provider instance, so every read of FilePropertyService returns this
		/// same object.
		/// </summary>
		private readonly FilePropertyProvider _filePropertyProvider = new FilePropertyProvider();

		internal class AssemblyCultureSingleton : Autodesk.Common.Globalize.AppDomainCultureSingletonBase<AssemblyCultureSingleton>
		{
		}

		public MSOfficeOpenXmlProvider()
		{
			// Runs on every construction and passes no arguments.
			AssemblyCultureSingleton.Initialize(null, null);
		}

		public override IFilePropertyService FilePropertyService => _filePropertyProvider;

		/// <summary>
		/// Null tells the host that this provider offers no file-reference operations.
		/// </summary>
		public override IFileReferenceService FileReferenceService => null;

		public override IFileOperationProviderConfiguration GetProviderConfiguration()
		{
			return new MSOfficeOpenXmlProviderConfiguration();
		}
	}
}
