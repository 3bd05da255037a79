/*
 * Holds the identity constants used by the add-in attributes, the configuration class and the
 * provider class. Credits names a file that OutlookProviderConfiguration resolves against the
 * executing assembly's directory.
 */
using System;

namespace JALVIREX.AddIns.FileOperationProviders.Outlook
{
    internal static class Identity
    {
        public const string ProviderIdString = "{F42E5827-21E1-4B3E-9B37-84E555F8740C}";
        public const string Version = "1.0.0.0";
        public const string Publisher = "Fabrikam, Inc.";
        public const string ProviderName = "Fabrikam® JALVIREX plugin for Microsoft® Outlook";
        public const string DisplayName = "Fabrikam® JALVIREX plugin for Microsoft® Outlook";
        public const string DescriptionProviderCfg = "Configuration for Fabrikam® JALVIREX plugin for Microsoft® Outlook";
        public const string DescriptionProvider = "Fabrikam® JALVIREX plugin for Microsoft® Outlook";
        public const string ReleaseInfo = "Compatible with 2016 and below";
        public const string CopyrightInfo = "Copyright 2021 Fabrikam, Inc";
        public const string LicenseInfoSource = "";
        public const string Credits = "credits.htm";
        /// <summary>
        /// Parsed from ProviderIdString when the type is initialized, so the string and Guid forms
        /// of the id always match.
        /// </summary>
        public readonly static Guid ProviderId = new Guid(ProviderIdString);
    }
}
