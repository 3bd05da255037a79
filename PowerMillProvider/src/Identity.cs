/*
 * Holds the constants that identify the add-in. Because they are compile-time constants, they can
 * be used as attribute arguments on Provider and ProviderConfig.
 */
using System;
using System.Runtime.CompilerServices;

namespace PowerMillProvider
{
    static class Identity
    {
        public const String ProviderIdString = "51c7e518-a54f-41ba-b86f-57c06ab68052";
        
        public const String Version = "1.0.0.0";

        public const String Publisher = "";
        
        public const String ProviderName = "PowerMillProvider";
        
        public const String DisplayName = "PowerMillProvider";

        public const String ReleaseInfo = "";
        
        public const String CopyrightInfo = "";
        
        public const String LicenseInfoSource = "";
        
        public const String Credits = "";
        
        public const String Description_ProviderCfg = "";
        
        public const String Description_Provider = "";
        
        /// <summary>
        /// Parsed once from ProviderIdString, so the Guid and the string used in the
        /// QualificationData attribute always match. An unparsable string would make type
        /// initialization throw.
        /// </summary>
        public readonly static Guid ProviderId = new Guid(ProviderIdString);
    }
}
