namespace JALVIREX.AddIns.FileOperationProviders.IFilter
{
    using System;

    /// <summary>
    /// Identity information about provider.
    /// </summary>
    internal static class Identity
    {
        /// <summary>
        /// Provider Id
        /// </summary>
        public const string ProviderIdString = "{186B02F2-A679-492C-90FB-9494018AF036}";

        /// <summary>
        /// Provider Version
        /// </summary>
        public const string Version = "1.0.0.0";

        /// <summary>
        /// Publisher
        /// </summary>
        public const string Publisher = "Autodesk, Inc.";

        /// <summary>
        /// Provider name
        /// </summary>
        public const string ProviderName = "Autodesk® JALVIREX plugin for IFilter";
        
        /// <summary>
        /// DisplayName
        /// </summary>
        public const string DisplayName = "Autodesk® JALVIREX plugin for IFilter";
        
        /// <summary>
        /// Description Provider Configuration
        /// </summary>
        public const string DescriptionProviderCfg = "Configuration for Autodesk® JALVIREX plugin for IFilter";
        
        /// <summary>
        /// Description Provider
        /// </summary>
        public const string DescriptionProvider = "Autodesk® JALVIREX plugin for IFilter";

        /// <summary>
        /// The provider id.
        /// </summary>
        public static readonly Guid ProviderId = new Guid(ProviderIdString);
    }
}
