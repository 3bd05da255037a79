/*
 * Holds the constant identity values that the add-in attributes and ProviderConfig read to
 * register and describe the provider.
 */
#pragma warning disable S2743
// ReSharper disable IdentifierTypo

using System;

namespace PowerInspectProvider
{
    internal static class Identity
    {
        /// <summary>
        /// This must stay a const string, because attribute arguments such as QualificationData
        /// accept only compile-time constants.
        /// </summary>
        public const string ProviderIdString = "79056583-0349-48fc-9418-f9c5c6d3bf33";
        public const string Version = "1.0.0.0";
        public const string Publisher = "";
        public const string ProviderName = "PowerInspectProvider";
        public const string DisplayName = "PowerInspectProvider";
        public const string ReleaseInfo = "";
        public const string CopyrightInfo = "";
        public const string LicenseInfoSource = "";
        public const string Credits = "";
        public const string Description_ProviderCfg = "";
        public const string Description_Provider = "";

        /// <summary>
        /// Parsed once during type initialization. A malformed ProviderIdString would make the type
        /// initializer throw.
        /// </summary>
        public static readonly Guid ProviderId = new Guid(ProviderIdString);
    }
}
