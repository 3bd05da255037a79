/*
 * Pairs a routing role's id and name, both fixed once constructed, with add and delete flags that
 * callers may change later.
 */
namespace Connectivity.Services.ChangeOrder
{
    /// <summary>A routing role.</summary>
    public class RoutingRoleDef
    {
        public RoutingRoleDef(long roleId, string roleName)
        {
            RoleId = roleId;
            RoleName = roleName;
            // Both flags start true until a caller clears them.
            EnableAdd = true;
            EnableDelete = true;
        }

        public long RoleId { get; private set; }
        public string RoleName { get; private set; }
        public bool EnableAdd { get; set; }
        public bool EnableDelete { get; set; }
    }
}
