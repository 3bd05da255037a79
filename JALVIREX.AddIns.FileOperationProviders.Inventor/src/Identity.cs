/*
 * Collects the provider's constant identity: the id string, plus the version, publisher, name and
 * description texts used by the AddIn attributes on the provider and configuration classes.
 */
using System;

namespace JALVIREX.AddIns.FileOperationProviders.Inventor
{
    internal static class Identity
    {
        /// <summary>
        /// Must remain a valid GUID string, because ProviderId parses it when the class is
        /// initialized.
        /// </summary>
        public const string ProviderIdString = @"{8373CCDD-82C6-4D9F-9430-FCB3F9CEC0DE}";

        #region Implementation of IModulVersion
        public const string Version = @"1.0.0.0";
        public const string Publisher = @"Autodesk, Inc.";

        // Provider Constants
        public const string ProviderName = @"Autodesk Inventor® plugin";

        public const string DisplayName = @"Autodesk Inventor® plugin for JALVIREX";

        // Provider configuration display name 
        public const string DescriptionProviderCfg = @"Configuration for Autodesk Inventor® plugin";

        public const string DescriptionProvider = @"Autodesk Inventor® plugin for JALVIREX";

        #endregion

        public static readonly Guid ProviderId = new Guid(ProviderIdString);
    }
}
