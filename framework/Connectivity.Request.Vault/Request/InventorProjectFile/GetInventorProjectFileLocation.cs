using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Runtime;

namespace Connectivity.Request.Vault.Request.InventorProjectFile
{
    /// <summary> The vault path of the Inventor project file the administrator set for the vault, or null. </summary>
    public class GetInventorProjectFileLocation : RequestBase
    {
        private readonly Connection m_connection;

        public GetInventorProjectFileLocation(Connection connection)
        {
            m_connection = connection;
        }

        public string Result { get; private set; }

        public override void Execute(RequestContext context)
        {
            Result = m_connection.WebServiceManager.DocumentService.GetInventorProjectFileLocation();
        }
    }
}
