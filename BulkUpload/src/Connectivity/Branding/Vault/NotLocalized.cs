namespace Connectivity.Branding.Vault
{
    /// <summary>
    /// This class contains constants and properties that should not be localized.
    /// </summary>
    internal static class NotLocalized
    {
        #region Branding

        /// <summary>
        /// YearVersion is the string that identifies the release year of the product.
        /// In resources.h it is defined as IDS_TOP_LEVEL_NODE_NAME= "". For example "2020".
        /// </summary>
        public const string YearVersion = "2024";

        /// <summary>
        /// Defines the end year value used in the copyright display of the
        /// product. In resources.h it is defined as IDS_COPYRIGHT_YEAR=". For example "2019".
        /// </summary>
        public const string CopyrightYear = "2023";

        ///////////////////////////////////////////////////////////////////////////////////
        //   DO NOT CHANGE "InternalReleaseNumber" without talking to your program manager!!!!!
        //   Changing it may cause instability if we release client/servers that
        //   may incorrectly think they've got a correct "version" implementation
        //   Also - this is used as input into the Checksum for file verification.
        //   If you change it - then all of our components will fail checksum verification at run-time.
        ///////////////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// InternalReleaseNumber is a number defined during program development.
        /// It is used as input to the file verification Checksum routine and
        /// should not be changed without program manager approval. In resources.h
        /// it is defined as IDS_PRODUCT_VERSION "". For example "8.0".
        /// Note: NAV code IDS_PRODUCT_VERSION part for vault server is "9.0.-1.9708",
        /// should be different from this value.
        /// </summary>
        public const string InternalReleaseNumber = "29.0";

        /// <summary>
        /// HelpUrlRelease is the release string that identifies the product to the help system.
        /// In resources.h it is defined as IDS_HELP_URL_RELEASE "". For example "2019".
        /// </summary>
        public const string HelpUrlRelease = "2024";

        /// <summary>
        /// ApiVersionNumber is a number defined during program development.
        /// It is used for the version of the API for this release of the program.
        /// In resources.h it is defined as IDS_API_VERSION_NUMBER "14.0.0.0". 
        /// For example "10.0.0.0".
        /// Note: Might be changed independently from the InternalReleaseNumber.
        /// </summary>
        public const string ApiVersionNumber = "17.0";

        /// <summary>
        /// AboutBoxTaxonomyLabel is the probably unused label for the build tag.
        /// </summary>
        public const string AboutBoxTaxonomyLabel = "";

        #endregion

        #region Copyright and Marketing Names

        // Marketing Names
        public const string Autodesk = "Autodesk";
        public const string AutodeskInc = "Autodesk, Inc.";
        public const string Copyright = "Copyright ©";
        public const string CopyrightAutodesk = "Copyright © Autodesk, Inc.";

        // Short names
        public const string ProductName_VaultBasic = "Vault Basic";
        public const string ProductName_VaultWorkgroup = "Vault Workgroup";
        public const string ProductName_VaultCollaboration = "Vault Collaboration";
        public const string ProductName_VaultProfessional = "Vault Professional";

        // Copyrighted product marketing names
        public const string CopyrightAutodesk_Year = "Copyright © Autodesk, Inc. 2023";
        public const string Copyright_Year_Autodesk = "Copyright ©  2023 Autodesk, Inc.";
        public const string ProductName_Autodesk_VaultBasic = "Autodesk Vault Basic";
        public const string ProductName_Autodesk_VaultWorkgroup = "Autodesk Vault Workgroup";
        public const string ProductName_Autodesk_VaultCollaboration = "Autodesk Vault Collaboration";
        public const string ProductName_Autodesk_VaultProfessional = "Autodesk Vault Professional";
        public const string ProductName_VaultBasic_YearVersion = "Vault Basic 2024";
        public const string ProductName_VaultWorkgroup_YearVersion = "Vault Workgroup 2024";
        public const string ProductName_VaultCollaboration_YearVersion = "Vault Collaboration 2024";
        public const string ProductName_VaultProfessional_YearVersion = "Vault Professional 2024";
        /// <summary>
        /// Embeds the InternalReleaseNumber value as literal text, so changing that constant does
        /// not change these names.
        /// </summary>
        public const string ProductName_Autodesk_VaultBasic_InternalReleaseNumber = "Autodesk Vault Basic 29.0";
        public const string ProductName_Autodesk_VaultWorkgroup_InternalReleaseNumber = "Autodesk Vault Workgroup 29.0";
        public const string ProductName_Autodesk_VaultCollaboration_InternalReleaseNumber = "Autodesk Vault Collaboration 29.0";
        public const string ProductName_Autodesk_VaultProfessional_InternalReleaseNumber = "Autodesk Vault Professional 29.0";
        public const string ProductName_Autodesk_VaultBasic_YearVersion = "Autodesk Vault Basic 2024";
        public const string ProductName_Autodesk_VaultWorkgroup_YearVersion = "Autodesk Vault Workgroup 2024";
        public const string ProductName_Autodesk_VaultCollaboration_YearVersion = "Autodesk Vault Collaboration 2024";
        public const string ProductName_Autodesk_VaultProfessional_YearVersion = "Autodesk Vault Professional 2024";

        public const string Beta = "Beta"; // Don't localize

        private static readonly bool s_isBeta = false;
        /// <summary>
        /// s_isBeta is a readonly false, so the value is always the plain year.
        /// </summary>
        public static readonly string YearVersionWithPostfix = s_isBeta ? "2024 Beta" : "2024"; // Don't localize

        #endregion
    }
}
