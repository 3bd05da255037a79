/*
 * Resolves, when executed, the display string for the entity that holds a link and leaves it in
 * Result. The constructor only stores the connection and the entity, so Result stays null until
 * Execute has run.
 */
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Runtime;

namespace Connectivity.Request.Document.Request.Links
{
    /// <summary> The path shown for the entity that holds a link: a folder's full path, else the entity's name. </summary>
    public class GetLinkParentDisplayPath : RequestBase
    {
        private readonly Connection m_connection;
        private readonly IEntity m_parent;

        public GetLinkParentDisplayPath(Connection connection, IEntity parent)
        {
            m_connection = connection;
            m_parent = parent;
        }

        public string Result { get; private set; }

        public override void Execute(RequestContext context)
        {
            // A null parent gives an empty string, not null. Only an exact "FLDR" class id costs a
            // server lookup by master id; every other class uses the name the entity already
            // carries.
            if (m_parent == null)
                Result = string.Empty;
            else if (m_parent.ServerEntityClassId == "FLDR")
                Result = m_connection.WebServiceManager.DocumentService.GetFolderById(m_parent.EntityMasterId).FullName;
            else
                Result = m_parent.EntityName;
        }
    }
}
