using System;

namespace FenviTro
{
    /// <summary>
    /// These are const so they can be used as AddIn and QualificationData attribute arguments,
    /// which need compile-time constants.
    /// </summary>
    internal static class Identity
    {
        // !!!!!!! THESE GUIDs & IDs NEED TO STAY UNCHANGED ONCE YOU COMPILE A DLL !!!!!!!

        // The identifier string is the same as the one used for the QualificationData
        // placed on the provider class.
        public const string ProviderIdString = "ef401981-2074-4d42-845d-b88c56017e10";

        /// <summary>
        /// Shared by both AddIn attributes and by ProviderConfig.Version.
        /// </summary>
        public const string Version = "1.0.0.0";
        public const string Publisher = "";
        // used for the file tab when you select file, or right click and see properties
        public const string ProviderName = "FenviTro";
        // Set the display name for the add-In, this will be shown in the add-In UI such as "Manage Add-ins".
        public const string DisplayName = "FenviTro";
        public const string ReleaseInfo = "";
        public const string CopyrightInfo = "";
        public const string LicenseInfoSource = "";
        public const string Credits = "";

        #region Shown in AddOn Manager Details Tab
        /// <summary>
        /// Used as the AddIn Description on both Provider and ProviderConfig.
        /// </summary>
        public const string Description_ProviderCfg = "";
        public const string Description_Provider = "";
        #endregion


        #region "IDs generated for you"
        // If these id's are changed the provider details will fail to be requested
        public static readonly Guid ProviderId = new Guid(ProviderIdString);
        #endregion
    }
}
