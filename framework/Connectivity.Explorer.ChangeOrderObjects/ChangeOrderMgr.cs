using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Services.ChangeOrder;

namespace Connectivity.Explorer.ChangeOrderObjects
{
    /// <summary>
    /// The explorer's change-order data manager: the change-order service calls of the commands and
    /// forms, on the running application's connection, with the orders it has read kept by id.
    /// </summary>
    public partial class ChangeOrderMgr
    {
        private static ChangeOrderMgr s_instance;
        private readonly Dictionary<long, ChangeOrder> m_changeOrders = new Dictionary<long, ChangeOrder>();
        private Func<Connection> m_connection = () => Connectivity.Application.VaultBase.ConnectionManager.Instance.Connection;

        /// <summary>The shared manager; set to null to drop it and its kept orders, and the next read makes a new one.</summary>
        public static ChangeOrderMgr Instance
        {
            get { return s_instance ?? (s_instance = new ChangeOrderMgr()); }
            set { s_instance = value; }
        }

        /// <summary>The connection the manager works on: the running application's, unless set.</summary>
        public Connection Connection
        {
            get { return m_connection(); }
            set { Connection connection = value; m_connection = () => connection; }
        }

        private COServices Service
        {
            get { return COServices.Instance; }
        }

        private ChangeOrder Keep(ChangeOrder changeOrder)
        {
            if (changeOrder != null)
                m_changeOrders[changeOrder.Id] = changeOrder;
            return changeOrder;
        }

        #region change orders

        /// <summary>A new, unsaved change order with the next number, on the default workflow and routing.</summary>
        public ChangeOrder PreCreateChangeOrder()
        {
            return Service.NewChangeOrder(Connection);
        }

        public string GetChangeOrderNumberBySchemeId(long schemeId)
        {
            return Service.GetChangeOrderNumberBySchemeId(Connection, schemeId);
        }

        public ChangeOrder AddChangeOrder(long routingId, string number, string title, string description, DateTime approvalDeadline,
            IEnumerable<long> itemMasterIds, IEnumerable<long> attachedFileMasterIds, IEnumerable<long> fileMasterIds,
            IEnumerable propertyItems, IEnumerable relatedItemProperties, List<Message> newMessages, List<MessageEmail> messageEmails)
        {
            ChangeOrder added = Keep(Service.AddChangeOrder(Connection, routingId, number, title, description, approvalDeadline,
                itemMasterIds, attachedFileMasterIds, fileMasterIds, newMessages));
            SaveProperties(added.Id, propertyItems, null, relatedItemProperties);
            return added;
        }

        /// <summary>Writes an order in edit from the changes of the form: added and removed records, new comments and routing members.</summary>
        public ChangeOrder UpdateChangeOrder(long id, string number, string title, string description, DateTime approvalDeadline,
            IEnumerable<long> addedItemMasterIds, IEnumerable<long> deletedItemMasterIds,
            IEnumerable<long> addedAttachFileMasterIds, IEnumerable<long> deletedAttachFileMasterIds,
            IEnumerable<long> addedFileMasterIds, IEnumerable<long> deletedFileMasterIds,
            IEnumerable updatedProperties, IEnumerable deletedProperties, IEnumerable relatedItemProperties, IEnumerable<long> deletedRelatedItemProperties,
            List<Message> newMessages, List<MessageEmail> messageEmails,
            long routingId, List<RoutingRoleMap> addMemberMap, List<RoutingRoleMap> deleteMemberMap)
        {
            ChangeOrder co = Service.GetChangeOrderById(Connection, id);
            co.Number = number;
            co.Title = title;
            co.Description = description;
            co.ApprovalDeadline = approvalDeadline;
            co.AssociatedItemMasterIds = Apply(co.AssociatedItemMasterIds, addedItemMasterIds, deletedItemMasterIds);
            co.AttachedFileMasterIds = Apply(co.AttachedFileMasterIds, addedAttachFileMasterIds, deletedAttachFileMasterIds);
            co.AssociatedFileMasterIds = Apply(co.AssociatedFileMasterIds, addedFileMasterIds, deletedFileMasterIds);
            if ((addMemberMap != null && addMemberMap.Count > 0) || (deleteMemberMap != null && deleteMemberMap.Count > 0))
                Service.AlterRoutingMembers(Connection, co.Routing.Id, co.Id, addMemberMap, deleteMemberMap);
            SaveProperties(id, updatedProperties, deletedProperties, relatedItemProperties);
            return Keep(Service.UpdateChangeOrder(Connection, co, newMessages));
        }

        private static List<long> Apply(List<long> ids, IEnumerable<long> added, IEnumerable<long> deleted)
        {
            List<long> result = ids.Where(i => deleted == null || !deleted.Contains(i)).ToList();
            result.AddRange((added ?? Enumerable.Empty<long>()).Where(i => !result.Contains(i)));
            return result;
        }

        /// <summary>The order by id: read from the server when asked to, else the one kept since it was last read.</summary>
        public ChangeOrder GetChangeOrderById(long id, bool fromServer)
        {
            ChangeOrder co;
            if (!fromServer && m_changeOrders.TryGetValue(id, out co))
                return co;
            return Keep(Service.GetChangeOrderById(Connection, id));
        }

        /// <summary>The order with the number, or null when there is none.</summary>
        public ChangeOrder GetChangeOrderByNumber(string number)
        {
            try
            {
                return Keep(Service.GetChangeOrderByNumber(Connection, number));
            }
            catch (System.Web.Services.Protocols.SoapException)
            {
                return null;
            }
        }

        /// <summary>The order as the server holds it now.</summary>
        public ChangeOrder SyncToLatest(ChangeOrder changeOrder)
        {
            return GetChangeOrderById(changeOrder.Id, true);
        }

        public ChangeOrder EditChangeOrder(long id)
        {
            return Keep(Service.EditChangeOrder(Connection, id));
        }

        public ChangeOrder UndoEditChangeOrder(long id)
        {
            return Keep(Service.UndoEditChangeOrder(Connection, id));
        }

        public void DeleteChangeOrder(ChangeOrder changeOrder)
        {
            // A new order closed before its first save is not on the server: PreCreateChangeOrder makes it in the client only.
            if (changeOrder.Id != 0)
                Service.DeleteChangeOrders(Connection, new[] { changeOrder.Id });
            m_changeOrders.Remove(changeOrder.Id);
        }

        /// <summary>Keeps an order that a grid read.</summary>
        public void UpdateDataMgr(ChangeOrder changeOrder)
        {
            Keep(changeOrder);
        }

        public void Clear()
        {
            m_changeOrders.Clear();
        }

        #endregion

        #region activities

        public ChangeOrder BeginChangeOrderActivity(long id, long activityId, long stateId, DateTime stateEntered)
        {
            return Keep(Service.BeginChangeOrderActivity(Connection, id, activityId, stateId, stateEntered));
        }

        public ChangeOrder CompleteChangeOrderActivity(long id, long activityId, long stateId, DateTime stateEntered,
            List<Message> messages, List<MessageEmail> messageEmails)
        {
            return Keep(Service.CompleteChangeOrderActivity(Connection, id, activityId, stateId, stateEntered, messages));
        }

        /// <summary>Completes the close ("Set Effectivity") activity.</summary>
        public ChangeOrder CompleteChangeOrderCloseActivity(long id, long activityId, long stateId, DateTime stateEntered,
            List<Message> messages, List<MessageEmail> messageEmails)
        {
            return CompleteChangeOrderActivity(id, activityId, stateId, stateEntered, messages, messageEmails);
        }

        public ChangeOrder CancelChangeOrderActivity(long id, long activityId)
        {
            return Keep(Service.CancelChangeOrderActivity(Connection, id, activityId));
        }

        #endregion

        #region routings

        public List<Routing> GetRoutings()
        {
            return Service.GetRoutings(Connection);
        }

        public List<Routing> GetRoutingsByWorklowId(long workflowId)
        {
            return Service.GetRoutings(Connection).Where(r => r.WorkflowId == workflowId).ToList();
        }

        /// <summary>The default routing's id, or -1 when there is none.</summary>
        public long GetDefaultRoutingId()
        {
            Routing routing = Service.GetRoutings(Connection).FirstOrDefault(r => r.IsDefault);
            return routing == null ? -1 : routing.Id;
        }

        public Routing AddRouting(string name, bool reqAllApproval, List<RoutingRoleMap> roleMaps)
        {
            return Service.AddRouting(Connection, name, reqAllApproval, roleMaps);
        }

        public Routing UpdateRouting(long routingId, bool reqAllApproval, bool isActive)
        {
            return Service.UpdateRouting(Connection, routingId, reqAllApproval, isActive);
        }

        public void AlterRoutingMembers(long routingId, List<RoutingRoleMap> addRoleMaps, List<RoutingRoleMap> deleteRoleMaps)
        {
            Service.AlterRoutingMembers(Connection, routingId, 0, addRoleMaps, deleteRoleMaps);
        }

        public RoutingMembers GetRoutingMembersByRoutingId(long routingId)
        {
            return Service.GetRoutingMembersByRoutingId(Connection, routingId);
        }

        public RoutingMembers GetRoutingMembersByChangeOrderId(long changeOrderId)
        {
            return Service.GetRoutingMembersByChangeOrderId(Connection, changeOrderId);
        }

        public List<ChangeOrderParticipant> GetAllParticipantUsers()
        {
            return Service.GetAllParticipantUsers(Connection);
        }

        /// <summary>
        /// Whether every user given roles by the maps (on a routing, -1: a new one) may take part in
        /// routings; the stand-in server has no further limits on who may hold a role.
        /// </summary>
        public bool IsUserAllowedInRole(long routingId, List<RoutingRoleMap> roleMaps)
        {
            HashSet<long> users = new HashSet<long>(Service.GetAllParticipantUsers(Connection).Select(u => u.Id));
            return (roleMaps ?? new List<RoutingRoleMap>()).All(m => users.Contains(m.UserId));
        }

        #endregion
    }
}
