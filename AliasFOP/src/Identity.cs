using System;

namespace AliasFOP
{
    /// <summary>
    /// Holds the provider's fixed identity values, which the add-in attributes and ProviderConfig
    /// use. ProviderId is parsed once from ProviderIdString, so both forms name the same GUID, and
    /// Provider's QualificationData and FilePropertyProvider.ProviderId reuse that string.
    /// </summary>
    internal static class Identity
    {
        public const string ProviderIdString = "53c042f2-2fcf-41bb-abe9-9c720bf7169f";
#pragma warning disable CA1802 // Use 'static readonly' instead
        public readonly static Guid ProviderId = Guid.Parse(ProviderIdString);
#pragma warning restore CA1802 // Use 'static readonly' instead

        public const string Version = "1.0.0.0";
        public const string Publisher = "";
        public const string ProviderName = "AliasFOP";
        public const string DisplayName = "AliasFOP";
        public const string ReleaseInfo = "Initial Release";
        public const string CopyrightInfo = "Example Software";
        public const string LicenseInfoSource = "";
        public const string Credits = "";
        public const string Description_ProviderCfg = "";
        public const string Description_Provider = "";
    }
}
