/*
 * Converts between this folder wrapper and the client framework's folder and web-service folder
 * types. The constructor copies a server folder into a proxy folder field by field.
 * ConvertToVdfIEntity fetches the folder again by id, and ServerState copies the proxy back into a
 * web-service folder. AddFolder first points the shared proxy security context at the connection,
 * then calls the overload without a connection.
 */
using Connectivity.Proxies.Utils;
using VaultConnection = Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections.Connection;
using VaultFolder = Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.Folder;

namespace Connectivity.Services.Document
{
    public partial class Folder
    {
        /// <summary> The folder of the client framework's folder (its server record). </summary>
        public Folder(VaultFolder vaultFolder)
            : this(ToProxy(vaultFolder.ServerFolder))
        {
        }

        /// <summary> Adds a sub-folder under the connection's session. </summary>
        public Folder AddFolder(VaultConnection connection, string name, bool isLib)
        {
            UseConnection(connection);
            return AddFolder(name, isLib);
        }

        /// <summary> The folder as the client framework's folder. </summary>
        public Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.IEntity ConvertToVdfIEntity(VaultConnection connection)
        {
            // The folder is read again from the server by Id, so the result reflects the server's
            // current record rather than this wrapper's proxy.
            return new VaultFolder(connection, connection.WebServiceManager.DocumentService.GetFolderById(Id));
        }

        /// <summary> The folder's server record as the client framework's web services give it. </summary>
        public Autodesk.Connectivity.WebServices.Folder ServerState
        {
            get
            {
                // Eight fields are copied back. Create date, creator, UNC name and category are
                // left unset on the returned folder.
                return new Autodesk.Connectivity.WebServices.Folder
                {
                    Id = m_folderProxy.Id, ParId = m_folderProxy.ParId, Name = m_folderProxy.Name, FullName = m_folderProxy.FullName,
                    NumClds = m_folderProxy.NumClds, IsLib = m_folderProxy.IsLib, Cloaked = m_folderProxy.Cloaked, Locked = m_folderProxy.Locked
                };
            }
        }

        private static void UseConnection(VaultConnection connection)
        {
            SecurityContext current = CommonProxyInfo.Instance.SecurityContext;
            // The context is replaced only when it is missing or its ticket or vault differs. It
            // lives on the shared static instance, so the change holds for every later call.
            if (current != null && current.Ticket == connection.Ticket && current.KnowledgeVault == connection.Vault)
                return;
            CommonProxyInfo.Instance.SecurityContext = new SecurityContext(connection.Server, connection.Vault, connection.UserName, null)
            {
                Ticket = connection.Ticket,
                UserID = connection.UserID
            };
        }

        /// <summary>
        /// A null category stays null, and CategoryInfo then reports it as category 0 with no name.
        /// </summary>
        private static Proxies.Document.DocumentServiceProxy.Folder ToProxy(Autodesk.Connectivity.WebServices.Folder folder)
        {
            return new Proxies.Document.DocumentServiceProxy.Folder
            {
                Id = folder.Id,
                ParId = folder.ParId,
                Name = folder.Name,
                FullName = folder.FullName,
                FullUncName = folder.FullUncName,
                CreateDate = folder.CreateDate,
                CreateUserId = folder.CreateUserId,
                CreateUserName = folder.CreateUserName,
                NumClds = folder.NumClds,
                IsLib = folder.IsLib,
                Cloaked = folder.Cloaked,
                Locked = folder.Locked,
                Cat = folder.Cat == null ? null : new Proxies.Document.DocumentServiceProxy.CatInfo { CatId = folder.Cat.CatId, CatName = folder.Cat.CatName }
            };
        }
    }
}
