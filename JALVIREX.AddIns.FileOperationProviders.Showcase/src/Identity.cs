/*
 * Holds the constant identity strings used by the provider's add-in attributes and configuration.
 * The provider id string is also parsed once into a Guid for code that needs the typed id.
 */
using System;

namespace JALVIREX.AddIns.FileOperationProviders.Showcase
{
    internal static class Identity
    {
        public const string ProviderIdString = "{E0AFF62A-CEB7-4B2E-B710-90AD2CB8BFD4}";
        public const string Version = "1.0.0.0";
        public const string Publisher = "Autodesk, Inc.";

        public const string ProviderName = "Autodesk Showcase® plugin";

        public const string DisplayName = "Autodesk Showcase® plugin for JALVIREX";
        public const string DescriptionProviderCfg = "Configuration for Autodesk Showcase® plugin";
        public const string DescriptionProvider = "Autodesk Showcase® plugin for JALVIREX";

        /// <summary>
        /// Parsed from ProviderIdString, so the Guid and the attribute string always name the same
        /// id.
        /// </summary>
        public static readonly Guid ProviderId = new Guid(ProviderIdString);
    }
}
