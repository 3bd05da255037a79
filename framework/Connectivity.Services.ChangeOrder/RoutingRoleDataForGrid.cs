namespace Connectivity.Services.ChangeOrder
{
    /// <summary>A role row of the routing grids; equal when the role ids match, sorted by name.</summary>
    public class RoutingRoleDataForGrid : System.IComparable<RoutingRoleDataForGrid>
    {
        public RoutingRoleDataForGrid(string roleName, long roleId, bool enableAdd, bool enableDelete)
        {
            RoleName = roleName;
            RoleId = roleId;
            EnableAdd = enableAdd;
            EnableDelete = enableDelete;
        }

        public string RoleName { get; private set; }
        public long RoleId { get; private set; }
        public bool EnableAdd { get; private set; }
        public bool EnableDelete { get; private set; }

        /// <summary>The role may be given to a member.</summary>
        public bool Addable
        {
            get { return EnableAdd; }
        }

        /// <summary>The role may be taken from a member.</summary>
        public bool Removable
        {
            get { return EnableDelete; }
        }

        public override bool Equals(object obj)
        {
            RoutingRoleDataForGrid other = obj as RoutingRoleDataForGrid;
            return other != null && other.RoleId == RoleId;
        }

        public override int GetHashCode()
        {
            return RoleId.GetHashCode();
        }

        public int CompareTo(RoutingRoleDataForGrid other)
        {
            return other == null ? 1 : string.Compare(RoleName, other.RoleName, System.StringComparison.CurrentCulture);
        }

        public override string ToString()
        {
            return RoleName;
        }
    }
}
