using System.Collections.Generic;

namespace Connectivity.Services.ChangeOrder
{
    /// <summary>The members of a routing or change order, with the role definitions their role ids name.</summary>
    public class RoutingMembers
    {
        public RoutingMembers()
        {
            Members = new List<RoutingMember>();
            RoleDefs = new List<RoutingRoleDef>();
        }

        public List<RoutingMember> Members { get; set; }
        public List<RoutingRoleDef> RoleDefs { get; set; }
    }
}
