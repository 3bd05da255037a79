namespace Connectivity.Services.ChangeOrder
{
    public partial class RoutingDataForGrid
    {
        /// <summary> Called after RoleData was replaced; RoleNames is read from RoleData, so nothing is kept to update. </summary>
        public void updateRoleName()
        {
        }
    }
}
