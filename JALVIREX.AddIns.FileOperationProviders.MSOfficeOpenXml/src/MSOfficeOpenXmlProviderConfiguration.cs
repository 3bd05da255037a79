/*
 * Describes the add-in to the host: display name, icon, id, release and credits text. It also
 * hands over one ProviderConfiguration shared by all instances. The static constructor builds that
 * shared configuration first and then tries to load the icon. If loading the icon throws, the icon
 * field stays null and the type still initializes.
 */
using System;
using System.IO;
using System.IO.Packaging;
using System.AddIn;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.Log;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References;
using JALVIREX.Addins.Common.Utils;
using Autodesk.Common.ExtensionMethods;


namespace JALVIREX.AddIns.FileOperationProviders.MSOfficeOpenXml
{
  [AddIn(
		"Autodesk® JALVIREX plugin for Microsoft® Open XML", Version = "1.0.0.0",
		Description = "Configuration for Autodesk® JALVIREX plugin for Microsoft® Open XML",
		Publisher = "Autodesk, Inc.")]
  public class MSOfficeOpenXmlProviderConfiguration : ProviderConfigurationBase, IFileOperationProviderConfiguration
  {
    static MSOfficeOpenXmlProviderConfiguration()
    {
      Configuration = new ProviderConfiguration();
      try
      {
        // Any failure here leaves _icon null, and Icon then returns null.
        _icon = Resource.file.ToByteArray();
      }
      catch
      {
        //If the icon can't be loaded, just use the default one.
      }
    }

    public override string DisplayName
    {
      get { return "Autodesk® JALVIREX plugin for Microsoft® Open XML"; }
    }

    public override byte[] Icon
    {
      get { return _icon; }
    }

    public override Guid UniqueId
    {
      get { return Identity.ProviderId; }
    }

    /// <summary>
    /// Matches the provider's null FileReferenceService: there is no reference configuration to
    /// describe.
    /// </summary>
    public override IFileReferenceServiceConfiguration FileReferenceServiceConfiguration => null;

    /// <summary>
    /// Expression-bodied, so each read builds a new FilePropertyServiceConfig.
    /// </summary>
    public override IFilePropertyServiceConfiguration FilePropertyServiceConfiguration =>
      new FilePropertyServiceConfig();

    protected override ProviderConfiguration GetProviderConfiguration()
    {
      return Configuration;
    }

    public override string ReleaseInfo => 
			"Compatible with 2007 to 2016.";

    public override string Copyright => "Copyright 2021 Autodesk, Inc";

    public override string LicenseInfoSource => "";

    /// <summary>
    /// Resolved against the directory of the running assembly, so credits.htm must sit beside the
    /// add-in binary.
    /// </summary>
    public override string Credits => Path.Combine(JALVIREX.Common.Utils.PathExtension.GetExecutingAssemblyDirectory(), "credits.htm");

    private static readonly Byte[] _icon;

    /// <summary>
    /// Set once by the static constructor and returned by every instance's
    /// GetProviderConfiguration.
    /// </summary>
    internal static readonly ProviderConfiguration Configuration;
  }
}
