/*
 * Keeps the provider's identity and metadata as constants, so the add-in attributes, which accept
 * only constant values, and the configuration properties read the same values.
 */
using System;
using System.AddIn;

namespace FeatureCAMProvider
{
	// This holds the assembly metadata for the provider

	internal static class Identity
	{
		public const string ProviderIdString = "b54ff45e-3fd5-4187-9c91-708510e3d3c0";
		/// <summary>
		/// Parsed from the string constant so the attribute value and the runtime Guid cannot drift
		/// apart.
		/// </summary>
		public static readonly Guid ProviderId = new Guid(ProviderIdString);

		public const string Version = "1.0.0.0";
		public const string Publisher = "";

		public const string ProviderName = "FeatureCAMProvider";
		public const string DisplayName = "FeatureCAMProvider";
		public const string ReleaseInfo = "";
		public const string CopyrightInfo = "";
		public const string LicenseInfoSource = "";
		public const string Credits = "";
		public const string Description_ProviderCfg = "";
		public const string Description_Provider = "";
	}
}
