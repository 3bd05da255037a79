using System.Collections.Generic;
using System.Linq;

namespace Connectivity.Services.ChangeOrder
{
    /// <summary>A member row of the routing grids: the user and the roles the user holds.</summary>
    public partial class RoutingDataForGrid
    {
        public RoutingDataForGrid(string userName, long userId, List<RoutingRoleDataForGrid> roleData)
        {
            UserName = userName;
            UserId = userId;
            RoleData = roleData ?? new List<RoutingRoleDataForGrid>();
        }

        public string UserName { get; private set; }
        public long UserId { get; private set; }
        public List<RoutingRoleDataForGrid> RoleData { get; set; }

        /// <summary>The member's role names, for the grid's role column.</summary>
        public string RoleNames
        {
            get { return string.Join(", ", RoleData.Select(r => r.RoleName)); }
        }

        /// <summary>Rows of the same user are equal (the routing edit compares its rows with the snapshot taken at load).</summary>
        public override bool Equals(object obj)
        {
            RoutingDataForGrid other = obj as RoutingDataForGrid;
            return other != null && other.UserId == UserId;
        }

        public override int GetHashCode()
        {
            return UserId.GetHashCode();
        }
    }
}
