// Stand-in for the document server's sign-in service (Autodesk.Connectivity.WebServices.AuthService):
// a plain user name and password check against the users of the store; no other identity provider.
using System;
using System.Linq;
using Autodesk.Connectivity.WebServices.Store;

namespace Autodesk.Connectivity.WebServices
{
    public partial class AuthService : WebServiceBase
    {
        /// <summary>
        /// Signs in to the vault; on success SecurityHeaderValue holds the new ticket and user id.
        /// Refuses an unknown user, a wrong password or an unknown vault.
        /// </summary>
        public void SignIn(string dataServer, string userName, string userPassword, string knowledgeVault)
        {
            SecurityHeaderValue = DocumentStore.Write(d =>
            {
                StoreUser user = d.Users.FirstOrDefault(u => string.Equals(u.Name, userName, StringComparison.OrdinalIgnoreCase));
                if (user == null || user.Password != (userPassword ?? ""))
                    throw Fault(ErrorSignInRefused, "Unknown user name or wrong password.");
                if (!string.IsNullOrEmpty(knowledgeVault) && !string.Equals(knowledgeVault, d.VaultName, StringComparison.OrdinalIgnoreCase))
                    throw Fault(ErrorSignInRefused, "Unknown vault " + knowledgeVault + ".");
                StoreSession session = new StoreSession { Ticket = Guid.NewGuid().ToString(), UserId = user.Id };
                d.Sessions.Add(session);
                return new SecurityHeader { Ticket = session.Ticket, UserId = user.Id };
            });
        }

        /// <summary>Ends the session of the current ticket.</summary>
        public void SignOut()
        {
            string ticket = SecurityHeaderValue == null ? null : SecurityHeaderValue.Ticket;
            DocumentStore.Write(d => { d.Sessions.RemoveAll(s => s.Ticket == ticket); });
        }
    }

    public partial class SecurityService : WebServiceBase
    {
        /// <summary>Sign-in in the form of the older security service: returns the ticket.</summary>
        public string SignIn(string userName, string userPassword, string knowledgeVault, out long userId)
        {
            AuthService auth = new AuthService();
            auth.SignIn(null, userName, userPassword, knowledgeVault);
            userId = auth.SecurityHeaderValue.UserId;
            return auth.SecurityHeaderValue.Ticket;
        }

        public void SignOut()
        {
            new AuthService { SecurityHeaderValue = SecurityHeaderValue }.SignOut();
        }
    }
}
