namespace Connectivity.Branding.Vault
{
    internal static class NotLocalized
    {
 		#region Internal Versioning Strings

        /// <summary>
        /// YearVersion is the base for YearVersionWithPostfix, and every _YearVersion name below
        /// repeats its value as text, so those names must be edited alongside it.
        /// </summary>
        public const string YearVersion = "2024";
        public const string CopyrightYear = "2023";

        /// <remarks>THIS IS THE SOURCE OF TRUTH</remarks>
        public const string InternalReleaseNumber = "29.0";
        /// <summary>
        /// HelpUrlRelease holds the same text as YearVersion but is a separate constant, so the
        /// help release can be set without touching the product year.
        /// </summary>
        public const string HelpUrlRelease = "2024";

        /// <summary>
        /// used by help system
        /// </summary>
        public const string ApiVersionNumber = "17.0";

        #endregion

        #region Taxonomy Label

        public const string AboutBoxTaxonomyLabel = "";

        #endregion
        
        #region Vault Strings

        public const string Autodesk = "Autodesk";
        public const string AutodeskInc = "Autodesk, Inc.";
        public const string Copyright = "Copyright ©";
        public const string CopyrightAutodesk = "Copyright © Autodesk, Inc.";

        /// <summary>
        /// There are four editions, and each short name recurs in the three combined-name groups
        /// below.
        /// </summary>
        public const string ProductName_VaultBasic = "Vault Basic";
        public const string ProductName_VaultWorkgroup = "Vault Workgroup";
        public const string ProductName_VaultCollaboration = "Vault Collaboration";
        public const string ProductName_VaultProfessional = "Vault Professional";

        public const string CopyrightAutodesk_Year = "Copyright © Autodesk, Inc. 2023";

        public const string Copyright_Year_Autodesk = "Copyright ©  2023 Autodesk, Inc.";

        // Plain Autodesk products
        public const string ProductName_Autodesk_VaultBasic = "Autodesk Vault Basic";
        public const string ProductName_Autodesk_VaultWorkgroup = "Autodesk Vault Workgroup";
        public const string ProductName_Autodesk_VaultCollaboration = "Autodesk Vault Collaboration";
        public const string ProductName_Autodesk_VaultProfessional = "Autodesk Vault Professional";

        // Vault products with year version appended
        public const string ProductName_VaultBasic_YearVersion = "Vault Basic 2024";
        public const string ProductName_VaultWorkgroup_YearVersion = "Vault Workgroup 2024";
        public const string ProductName_VaultCollaboration_YearVersion = "Vault Collaboration 2024";
        public const string ProductName_VaultProfessional_YearVersion = "Vault Professional 2024";

        // Plain Autodesk Vault products with internal release number (ex: 14.0)
        public const string ProductName_Autodesk_VaultBasic_InternalReleaseNumber = "Autodesk Vault Basic 29.0";
        /// <summary>
        /// The release number in these names matches InternalReleaseNumber only by repeating its
        /// literal.
        /// </summary>
        public const string ProductName_Autodesk_VaultWorkgroup_InternalReleaseNumber = "Autodesk Vault Workgroup 29.0";
        public const string ProductName_Autodesk_VaultCollaboration_InternalReleaseNumber = "Autodesk Vault Collaboration 29.0";
        public const string ProductName_Autodesk_VaultProfessional_InternalReleaseNumber = "Autodesk Vault Professional 29.0";

        // Autodesk Vault products with year version appended
        public const string ProductName_Autodesk_VaultBasic_YearVersion = "Autodesk Vault Basic 2024";
        public const string ProductName_Autodesk_VaultWorkgroup_YearVersion = "Autodesk Vault Workgroup 2024";
        public const string ProductName_Autodesk_VaultCollaboration_YearVersion = "Autodesk Vault Collaboration 2024";
        public const string ProductName_Autodesk_VaultProfessional_YearVersion = "Autodesk Vault Professional 2024";

        // Additional constants for items which might differ due to project requirements.
        public const string Beta = "Beta";
        /// <summary>
        /// s_isBeta is static readonly rather than const. Static initializers run in textual order,
        /// so it must stay declared above the field that reads it.
        /// </summary>
        private static readonly bool s_isBeta = false;

        /// <summary>
        /// When s_isBeta is false, the result equals YearVersion. When it is true, the result is
        /// YearVersion, a space, then Beta. Because the value is computed at run time, it cannot be
        /// used where a constant is required.
        /// </summary>
        public static readonly string YearVersionWithPostfix = s_isBeta ? $"{YearVersion} {Beta}" : YearVersion;

        #endregion
    }
}
