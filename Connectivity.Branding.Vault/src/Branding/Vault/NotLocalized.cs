namespace Connectivity.Branding.Vault
{
#pragma warning disable CA1707 // Identifiers should not contain underscores

    /// <summary>
    /// The presence of Vault localization files indicates that the installer has been
    /// localized. The  en-us localization files represent the default case, i.e. what
    /// the installer will look like with no localization. This is why the en-us files
    /// contain placeholders for the localization. 
    /// 
    /// This static class, NotLocalized, contains strings that are
    /// not localized. They are defined here, so that they only appear here; the
    /// localizers will be unaware of them.
    /// </summary>
    public static class NotLocalized
    {
        // Vault versions, release name, time, etc stuff:
        //
        // Search on these Constant Strings to see all the places where they are used
        // for use in analyzing any changes you might want to make.
        //
        // You want to remain consistent within this file so if you change, e.g.  kReleaseNumber, you probably
        // want to also change kVersionNumber as well.   WE try to derive as much as possible.
        //
        // CA1707 Disabled for LBT constant strings
        public const string YearVersion = "2024";
        public const string CopyrightYear = "2023";

        // Release info strings like "2007 SP1"
        public const string InternalReleaseNumber = "29.0";
        /// <summary>
        /// Kept separate from YearVersion, so a help URL can point to a different year from the
        /// product.
        /// </summary>
        public const string HelpUrlRelease = "2024";  // e.g.  "2024"

        // version number for product
        public const string ApiVersionNumber = "17.0";         // i.e. the API version.   In the form vv.vv


        // ----------------------------------------------
        // Flags and switches to compile different bits:
    #pragma warning restore CA1707 // Identifiers should not contain underscores

        private static readonly bool s_isBeta = false;      // beta flag

        // Extra strings for possible tweaking:

        public const string AboutBoxTaxonomyLabel = "";     // e.g."1.12.3.1234"

        // The values will rarely need to change, but can be a handy way to change all of the
        //  build strings at once.
        public const string Autodesk = "Autodesk";
        public const string AutodeskInc = "Autodesk, Inc.";
        public const string Copyright = "Copyright ©";
        public const string CopyrightAutodesk = "Copyright © Autodesk, Inc.";

        // Product Name
        public const string ProductName_VaultBasic = "Vault Basic";
        public const string ProductName_VaultWorkgroup = "Vault Workgroup";
        public const string ProductName_VaultCollaboration = "Vault Collaboration";
        public const string ProductName_VaultProfessional = "Vault Professional";


        public const string CopyrightAutodesk_Year = CopyrightAutodesk + " " + CopyrightYear;

        public const string Copyright_Year_Autodesk = Copyright + "  " + CopyrightYear + " " + AutodeskInc;

        /// <summary>
        /// Example: "Autodesk Vault Basic".
        /// </summary>
        public const string ProductName_Autodesk_VaultBasic = Autodesk + " " + ProductName_VaultBasic;
        public const string ProductName_Autodesk_VaultWorkgroup = Autodesk + " " + ProductName_VaultWorkgroup;
        public const string ProductName_Autodesk_VaultCollaboration = Autodesk + " " + ProductName_VaultCollaboration;
        public const string ProductName_Autodesk_VaultProfessional = Autodesk + " " + ProductName_VaultProfessional;

        /// <summary>
        /// Example: "Vault Basic 2024".
        /// </summary>
        public const string ProductName_VaultBasic_YearVersion = ProductName_VaultBasic + " " + YearVersion;
        public const string ProductName_VaultWorkgroup_YearVersion = ProductName_VaultWorkgroup + " " + YearVersion;
        public const string ProductName_VaultCollaboration_YearVersion = ProductName_VaultCollaboration + " " + YearVersion;
        public const string ProductName_VaultProfessional_YearVersion = ProductName_VaultProfessional + " " + YearVersion;

        /// <summary>
        /// Example: "Autodesk Vault Basic 29.0". RegistryUtils uses these four as registry subkey
        /// names, so the text must match the installed keys exactly.
        /// </summary>
        public const string ProductName_Autodesk_VaultBasic_InternalReleaseNumber = ProductName_Autodesk_VaultBasic + " " + InternalReleaseNumber;
        public const string ProductName_Autodesk_VaultWorkgroup_InternalReleaseNumber = ProductName_Autodesk_VaultWorkgroup + " " + InternalReleaseNumber;
        public const string ProductName_Autodesk_VaultCollaboration_InternalReleaseNumber = ProductName_Autodesk_VaultCollaboration + " " + InternalReleaseNumber;
        public const string ProductName_Autodesk_VaultProfessional_InternalReleaseNumber = ProductName_Autodesk_VaultProfessional + " " + InternalReleaseNumber;



        /// <summary>
        /// Example: "Autodesk Vault Basic 2024".
        /// </summary>
        public const string ProductName_Autodesk_VaultBasic_YearVersion = ProductName_Autodesk_VaultBasic + " " + YearVersion;
        public const string ProductName_Autodesk_VaultWorkgroup_YearVersion = ProductName_Autodesk_VaultWorkgroup + " " + YearVersion;
        public const string ProductName_Autodesk_VaultCollaboration_YearVersion = ProductName_Autodesk_VaultCollaboration + " " + YearVersion;
        public const string ProductName_Autodesk_VaultProfessional_YearVersion = ProductName_Autodesk_VaultProfessional + " " + YearVersion;

        // "2007 Beta" or "2007"
        public const string Beta = "Beta";
        /// <summary>
        /// A static readonly field and not a const, because it depends on s_isBeta. With s_isBeta
        /// false it equals YearVersion, "2024"; with true it would be "2024 Beta".
        /// </summary>
        public static readonly string YearVersionWithPostfix = s_isBeta ? YearVersion + " " + Beta: YearVersion;

        /// <summary>
        /// The trademark line of the edition's About box.
        /// </summary>
        public static string GetTradeMark(VaultProduct product)
        {
            string productName;
            switch (product)
            {
                case VaultProduct.Workgroup: productName = ProductName_Autodesk_VaultWorkgroup; break;
                case VaultProduct.Professional: productName = ProductName_Autodesk_VaultProfessional; break;
                default: productName = ProductName_Autodesk_VaultBasic; break;
            }
            return productName + " is a trademark of " + AutodeskInc;
        }
    }
}
