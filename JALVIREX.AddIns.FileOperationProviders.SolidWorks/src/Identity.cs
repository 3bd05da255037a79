/*
 * Holds the constant identity and descriptive text used by the add-in attributes and by the
 * configuration's overridden properties.
 */
namespace JALVIREX.AddIns.FileOperationProviders.SolidWorks
{
    using System;

    using JALVIREX.Common.Utils;

    internal static class Identity
    {
        /// <summary>
        /// Attribute arguments must be constants, so the id is kept as a string; ProviderId below
        /// parses it.
        /// </summary>
        public const string ProviderIdString = "{FE735E20-7DE2-4152-9848-E9F5560E2ED1}";

        public const string Version = "1.0.0.0";

        public const string Publisher = "Autodesk, Inc.";

        public const string ProviderName = "Autodesk® JALVIREX plugin for SOLIDWORKS®";

        public const string DisplayName = "Autodesk® JALVIREX plugin for SOLIDWORKS®";

        public const string DescriptionProviderCfg = "Configuration for Autodesk® JALVIREX plugin for SOLIDWORKS®";

        public const string DescriptionProvider = "Autodesk® JALVIREX plugin for SOLIDWORKS®";

        public const string ReleaseInfo = "Compatible with 2021 and below";

        public const string CopyrightInfo = "Copyright 2021 Autodesk, Inc";

        public const string LicenseInfoSource = "";

        public const string Credits = "credits.htm";
       
        /// <summary>
        /// Parsed once at type initialization; a malformed string would make the first use of
        /// Identity throw.
        /// </summary>
        public static readonly Guid ProviderId = new Guid(ProviderIdString);
    }
}
