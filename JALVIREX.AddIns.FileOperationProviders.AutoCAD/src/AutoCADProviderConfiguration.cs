/*
 * Gives the provider its display name, icon and identifier, and owns the one ProviderConfiguration
 * shared by the whole add-in. The static constructor creates that configuration and loads the icon
 * once. The service configuration classes read their sections from it through the internal
 * Configuration field. Identity holds the constants used by the add-in attributes and by the
 * providers.
 */
using System;
using System.AddIn;

using Autodesk.Common.ExtensionMethods;

using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References;

namespace JALVIREX.AddIns.FileOperationProviders.AutoCAD
{
    [AddIn("Autodesk AutoCAD® plugin", Version = "1.0.0.0", Description = "Configuration for Autodesk AutoCAD® plugin", Publisher = "Autodesk, Inc.")]
    public class AutoCADProviderConfiguration : ProviderConfigurationBase, IFileOperationProviderConfiguration
    {
        private static readonly byte[] _icon;

        static AutoCADProviderConfiguration()
        {
            Configuration = new ProviderConfiguration();

            // Any failure loading the icon is swallowed, leaving _icon null so Icon returns null
            // and the type still initialises.
            try
            {
                _icon = Resource.file.ToByteArray();
            }
            catch
            {
            }
        }

        public override string DisplayName => @"Autodesk AutoCAD® plugin for JALVIREX";

        public override byte[] Icon => _icon;

        public override Guid UniqueId => Identity.ProviderId;

        internal static readonly ProviderConfiguration Configuration;

        /// <summary>
        /// A new configuration object is made on each access.
        /// </summary>
        public override IFileReferenceServiceConfiguration FileReferenceServiceConfiguration => new FileReferenceServiceConfig();

        public override IFilePropertyServiceConfiguration FilePropertyServiceConfiguration => new FilePropertyServiceConfig();

        protected override ProviderConfiguration GetProviderConfiguration()
        {
            return Configuration;
        }
    }

    static class Identity
    {
        public const string ProviderIdString = "{E0AFF62A-CEB7-4B2E-B710-90AD2CB8BFD3}";
        public const string Version = "1.0.0.0";
        public const string Publisher = "Autodesk, Inc.";
        public const string ProviderName = "Autodesk AutoCAD® plugin";
        public const string DisplayName = "Autodesk AutoCAD® plugin for JALVIREX";
        public const string DescriptionProviderCfg = "Configuration for Autodesk AutoCAD® plugin";

        public const string DescriptionProvider = "Autodesk AutoCAD® plugin for JALVIREX";

        /// <summary>
        /// Parsed once from ProviderIdString, which must stay a valid GUID string or initialising
        /// Identity throws.
        /// </summary>
        public static readonly Guid ProviderId = new Guid(ProviderIdString);
    }
}
