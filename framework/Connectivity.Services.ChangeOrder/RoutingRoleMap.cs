namespace Connectivity.Services.ChangeOrder
{
    /// <summary>Roles given to (or taken from) one user on a routing or change order.</summary>
    public class RoutingRoleMap
    {
        public long UserId { get; set; }
        public long[] RoleIds { get; set; }
    }
}
