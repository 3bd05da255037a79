using System.Collections.Generic;
using System.Linq;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Explorer.Framework;
using Connectivity.Request.Vault.Currency;

namespace Connectivity.Explorer.User.ViewModel
{
    /// <summary> The users and groups of the signed-in vault, as the security pages list them. </summary>
    public class AdminViewModel
    {
        private static Connection Connection
        {
            get { return ExplorerApp.Application == null ? null : ExplorerApp.Application.GetVdfConnection(); }
        }

        public List<Connectivity.Request.Vault.Currency.User> GetAllUsers()
        {
            Connection connection = Connection;
            if (connection == null)
                return new List<Connectivity.Request.Vault.Currency.User>();
            return (connection.WebServiceManager.AdminService.GetAllUsers() ?? new Autodesk.Connectivity.WebServices.User[0])
                .Select(u => new Connectivity.Request.Vault.Currency.User(u.Id, u.Name, null))
                .ToList();
        }

        /// <summary> The names of the user's roles. </summary>
        public List<string> GetRoleNames(long userId)
        {
            Connection connection = Connection;
            return connection == null ? new List<string>()
                : (connection.WebServiceManager.AdminService.GetRolesByUserId(userId) ?? new Autodesk.Connectivity.WebServices.Role[0]).Select(r => r.Name).ToList();
        }

        /// <summary> All groups; with activeOnly the inactive ones are left out. </summary>
        public List<Group> GetAllGroups(bool activeOnly)
        {
            Connection connection = Connection;
            if (connection == null)
                return new List<Group>();
            return (connection.WebServiceManager.AdminService.GetAllGroups() ?? new Autodesk.Connectivity.WebServices.Group[0])
                .Where(g => !activeOnly || g.IsActive)
                .Select(g => new Group(g.Id, g.Name, g.IsActive))
                .ToList();
        }
    }
}
