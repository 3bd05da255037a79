namespace Connectivity.Services.ChangeOrder
{
    /// <summary>One user on a routing or change order, with the ids of the roles the user holds.</summary>
    public class RoutingMember
    {
        public long UserId { get; set; }
        public string UserName { get; set; }
        public long[] RoleIds { get; set; }
    }
}
