// Stand-in for the document server's user administration calls (roles, permissions, groups). The
// store keeps users only: the administrator created with the store holds the administrator role,
// which grants every permission of the catalog below; the store has no groups.
using System.Linq;

namespace Autodesk.Connectivity.WebServices
{
    public partial class AdminService
    {
        public const long AdministratorRoleId = 1;

        /// <summary>The server's permission ids (1 to 100).</summary>
        private static Permis[] AllPermissions()
        {
            return Enumerable.Range(1, 100).Select(i => new Permis { Id = i, Descr = "Permission " + i }).ToArray();
        }

        private static bool IsAdministrator(Store.StoreData data, long userId)
        {
            return data.Users.Any(u => u.Id == userId && u.Name == Store.DocumentStore.AdministratorName);
        }

        public Role[] GetRolesByUserId(long userId)
        {
            return Read((d, u) => IsAdministrator(d, userId)
                ? new[] { new Role { Id = AdministratorRoleId, Name = "Administrator", Descr = "Administers the vault." } }
                : new Role[0]);
        }

        public Permis[] GetPermissionsByUserId(long userId)
        {
            return Read((d, u) => IsAdministrator(d, userId) ? AllPermissions() : new Permis[0]);
        }

        public User[] GetAllUsers()
        {
            return Read((d, u) => d.Users.Select(s => new User { Id = s.Id, Name = s.Name, IsActive = true }).ToArray());
        }

        public Group[] GetAllGroups()
        {
            return Read((d, u) => new Group[0]);
        }

        public GroupInfo[] GetGroupInfosByGroupIds(long[] groupIds)
        {
            return Read((d, u) =>
            {
                if (groupIds != null && groupIds.Length > 0)
                    throw Fault(ErrorNotFound, "No such group.");
                return new GroupInfo[0];
            });
        }
    }
}
