/*
 * Finds the signed-in user of a connection by its session user id among all the server's users. It
 * hands that user out as the request's own User with id, name and email.
 */
using System.Linq;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Runtime;

namespace Connectivity.Request.Vault.Request.User
{
    /// <summary> Reads the signed-in user of the connection. </summary>
    public class GetCurrentLoggedUser : RequestBase
    {
        private readonly Connection m_connection;

        public GetCurrentLoggedUser(Connection connection)
        {
            m_connection = connection;
        }

        public Connectivity.Request.Vault.Currency.User Result { get; private set; }

        public override void Execute(RequestContext context)
        {
            long userId = m_connection.WebServiceManager.UserId;
            // Loads every user and takes the first with the session's id; First throws
            // InvalidOperationException when none matches.
            Autodesk.Connectivity.WebServices.User user = m_connection.WebServiceManager.AdminService.GetAllUsers().First(u => u.Id == userId);
            Result = new Connectivity.Request.Vault.Currency.User(user.Id, user.Name, user.Email);
        }
    }
}
