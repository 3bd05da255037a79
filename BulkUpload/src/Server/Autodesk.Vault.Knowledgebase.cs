/*
 * Wraps a KnowledgeVault record to expose its name and gives static access to vault-level
 * settings. Whether unique file names apply is checked through VaultCoreServicesGateWay on a
 * connection the caller supplies. The stored publish options are read and written on the
 * connection held by LoginHelper.Instance.
 */
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Internal.ConnectionServiceMethods;

namespace BulkUpload.Server
{
    /// <summary>
    /// This is a wrapper of the Autodesk.Connectivity.WebServices.KnowledgeVault
    /// </summary>

    public class SvrKnowledgeVault
    {
        // member field
        private KnowledgeVault m_knowledgeVault;

        public SvrKnowledgeVault(KnowledgeVault knowledgeVault)
        {
            m_knowledgeVault = knowledgeVault;
        }

        public static bool IsUniqueFileNameApplied(Connection vdfConn)
        {
            return VaultCoreServicesGateWay.IsUniqueFileNameApplied(vdfConn);
        }

        public string Name
        {
            get { return m_knowledgeVault.Name; }
        }

        // PublishOptionsR18
        const string m_publishOptionStorageName = "PublishOptionsR18";
        public static string PublishOptions
        {
            get
            {
                // Both accessors use the connection from LoginHelper.Instance, so a login must
                // exist before either is called, and both share the one fixed option name.
                return KnowledgeVaultServiceMethods.GetVaultOption(LoginHelper.Instance.Connection, m_publishOptionStorageName);
            }
            set
            {
                KnowledgeVaultServiceMethods.SetVaultOption(LoginHelper.Instance.Connection, m_publishOptionStorageName, value);
            }
        }
    }//class
}//namespace
