/*
 * Holds the constant identity and descriptive metadata used by the add-in attributes and the
 * configuration class.
 */
using System;

namespace JALVIREX.AddIns.FileOperationProviders.MSOffice
{
    internal static class Identity
    {
        // {E8C8CD53-69A5-4D51-AB48-9C279120D44B}
        public static readonly Guid ProviderId = new Guid("{E8C8CD53-69A5-4D51-AB48-9C279120D44B}");
        /// <summary>
        /// Must hold the same value as ProviderId; the string form is a constant so that attributes
        /// can use it, which a readonly Guid field cannot.
        /// </summary>
        public const string ProviderIdString = "{E8C8CD53-69A5-4D51-AB48-9C279120D44B}";

        public const string Version = "1.0.0.0";
        public const string Publisher = "Example Corp.";

        public const string ProviderName = "Example Corp® JALVIREX plugin for Microsoft® Office";
        public const string DisplayName = "Example Corp® JALVIREX plugin for Microsoft® Office";
        public const string DescriptionProviderCfg = "Configuration for Example Corp® JALVIREX plugin for Microsoft® Office";
        public const string DescriptionProvider = "Example Corp® JALVIREX plugin for Microsoft® Office";
        public const string ReleaseInfo = "Compatible with 2007 and below";
        public const string CopyrightInfo = "Copyright 2021 Example Corp";
        public const string LicenseInfoSource = "";
        /// <summary>
        /// A file name that MSOfficeProviderConfiguration combines with the executing assembly's
        /// directory.
        /// </summary>
        public const string Credits = "credits.htm";
    }
}
