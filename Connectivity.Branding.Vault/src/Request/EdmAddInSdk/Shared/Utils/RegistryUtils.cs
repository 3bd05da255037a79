/*
 * Builds HKEY_LOCAL_MACHINE subkey paths for each Vault edition and reads a named value from them.
 * Each qualified key is the PLM prefix plus an edition name with the internal release number, for
 * example SOFTWARE\Autodesk\PLM\ plus "Autodesk Vault Basic 29.0".
 */
using Microsoft.Win32;

using Connectivity.Branding.Vault;
using Connectivity.Request.Runtime;

namespace Connectivity.Request.EdmAddInSdk.Shared.Utils
{
    internal class RegistryUtils
    {
        private RequestContext m_rContext;

        public const string ExecutableKey = "Executable";
        /// <summary>
        /// Derived at compile time from NotLocalized, so changing its product names or
        /// InternalReleaseNumber changes which registry keys are searched.
        /// </summary>
        public const string VaultKey = NotLocalized.ProductName_Autodesk_VaultBasic_InternalReleaseNumber;
        public const string WorkgroupKey = NotLocalized.ProductName_Autodesk_VaultWorkgroup_InternalReleaseNumber;
        public const string CollaborationKey = NotLocalized.ProductName_Autodesk_VaultCollaboration_InternalReleaseNumber;
        /// <summary>
        /// ManufacturingKey uses the Professional product name.
        /// </summary>
        public const string ManufacturingKey = NotLocalized.ProductName_Autodesk_VaultProfessional_InternalReleaseNumber;

        internal RegistryUtils(RequestContext rContext)
        {
            m_rContext = rContext;
        }

        public string QualifiedVaultKey
        {
            get { return VaultFamilyLocationKey + VaultKey; }
        }

        public string QualifiedWorkgroupKey
        {
            get { return VaultFamilyLocationKey + WorkgroupKey; }
        }

        public string QualifiedCollaborationKey
        {
            get { return VaultFamilyLocationKey + CollaborationKey; }
        }

        public string QualifiedManufacturingKey
        {
            get { return VaultFamilyLocationKey + ManufacturingKey; }
        }

        public string VaultFamilyLocationKey
        {
            get { return @"SOFTWARE\Autodesk\PLM\"; }
        }
        
        public object GetLocalMachineSubkeyValue(string subkeyName, string valueName)
        {
            // OpenSubKey opens the key read-only and returns null when it does not exist, and
            // GetValue returns null for a missing value, so callers get null in both cases.
            RegistryKey subKey = Registry.LocalMachine.OpenSubKey(subkeyName);
            if (subKey != null)
                return subKey.GetValue(valueName);

            return null;
        }
    }
}
