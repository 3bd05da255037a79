// Stand-in for the document server's change-order tables: the change-order part of the serialized store.
using System.Collections.Generic;

namespace Autodesk.Connectivity.WebServices.Store
{
    public partial class StoreData
    {
        public List<ChgOrder> ChangeOrders = new List<ChgOrder>();
        public List<ChangeOrderAssoc> ChangeOrderAssocs = new List<ChangeOrderAssoc>();
        public List<Msg> ChangeOrderMsgs = new List<Msg>();
        public List<ChangeOrderActivityRecord> ChangeOrderHistory = new List<ChangeOrderActivityRecord>();
        public List<ChgOrderWorkflow> Workflows = new List<ChgOrderWorkflow>();
        public List<WorkflowState> WorkflowStates = new List<WorkflowState>();
        public List<ChgOrderActivity> WorkflowActivities = new List<ChgOrderActivity>();
        public List<RoutingRole> RoutingRoles = new List<RoutingRole>();
        public List<ChgOrderRouting> Routings = new List<ChgOrderRouting>();
        public List<RoutingUserRoles> RoutingMembers = new List<RoutingUserRoles>();
        public long NextChangeOrderNumber = 1;
        public string ChangeOrderMarkupFolderConfig;
        public long ChangeOrderMarkupFolderId;
        public List<long> ChangeOrderDisallowedItemStateIds = new List<long>();
        public List<string> ChangeOrderRestrictedClasses = new List<string>();
        public ChangeOrderEmailTemplate ChangeOrderEmailTemplate;
    }
}
