/*
 * Turns the server's change-order web service into client change orders and helper records. Each
 * method reads the service from the given connection. Every change order the server returns goes
 * through Wrap, which makes further calls for its state, associations, submit record, workflow,
 * routing, current activities and latest item and file versions, so reading many orders costs
 * several calls per order. Before any write, id lists are deduplicated and null lists sent as
 * empty arrays. Routing membership changes read the current members, merge additions and removals
 * locally and write the whole set back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using WS = Autodesk.Connectivity.WebServices;

namespace Connectivity.Services.ChangeOrder
{
    /// <summary>
    /// The client's change-order service: change orders, their workflow activities, comments,
    /// associated records and routings, through the server's change-order service.
    /// </summary>
    public class ChangeOrderServiceGateway
    {
        /// <summary>
        /// Looked up on every call, so each method works with whatever connection it is given.
        /// </summary>
        private static WS.ChangeOrderService Service(Connection connection)
        {
            return connection.WebServiceManager.ChangeOrderService;
        }

        #region change orders

        /// <summary>A new, unsaved change order with the next free number on the default workflow.</summary>
        public ChangeOrder NewChangeOrder(Connection connection)
        {
            WS.ChangeOrderService service = Service(connection);
            // Nothing is saved here. The number is taken from the server now and the workflow is
            // the server default. The routing is the first one marked default among that
            // workflow's routings, or null when none is.
            return new ChangeOrder
            {
                Number = service.GetNextChangeOrderNumber(),
                Workflow = GetDefaultWorkflow(connection),
                Routing = GetRoutings(connection).FirstOrDefault(r => r.IsDefault),
                CreateUserName = connection.UserName,
            };
        }

        /// <summary>Saves a new change order with its items, files, attachments and new comments.</summary>
        public ChangeOrder AddChangeOrder(Connection connection, long routingId, string number, string title, string description,
            DateTime approvalDeadline, IEnumerable<long> itemMasterIds, IEnumerable<long> attachedFileMasterIds,
            IEnumerable<long> fileMasterIds, IEnumerable<Message> comments)
        {
            // Each id list goes through Ids, so duplicates are dropped and a null list becomes
            // empty; null comments likewise become an empty array.
            WS.ChgOrder co = Service(connection).AddChangeOrder(routingId, number, title, description, approvalDeadline,
                Ids(itemMasterIds), Ids(attachedFileMasterIds), Ids(fileMasterIds), Msgs(comments));
            return Wrap(connection, co);
        }

        /// <summary>Writes an order in edit: values, items, files, attachments and new comments.</summary>
        public ChangeOrder UpdateChangeOrder(Connection connection, ChangeOrder changeOrder, IEnumerable<Message> comments)
        {
            // The file lists are passed in the same order as in AddChangeOrder: items,
            // attachments, then changed files.
            WS.ChgOrder co = Service(connection).UpdateChangeOrder(changeOrder.Id, changeOrder.Number, changeOrder.Title,
                changeOrder.Description, changeOrder.ApprovalDeadline, Ids(changeOrder.AssociatedItemMasterIds),
                Ids(changeOrder.AttachedFileMasterIds), Ids(changeOrder.AssociatedFileMasterIds), Msgs(comments));
            return Wrap(connection, co);
        }

        public ChangeOrder GetChangeOrderById(Connection connection, long id)
        {
            // Single throws when the server returns no order or more than one for the id.
            return Wrap(connection, Service(connection).GetChangeOrdersByIds(new[] { id }).Single());
        }

        public ChangeOrder GetChangeOrderGroupById(Connection connection, long id)
        {
            // A group lookup gives the same result as the plain lookup by id.
            return GetChangeOrderById(connection, id);
        }

        public ChangeOrder GetChangeOrderByNumber(Connection connection, string number)
        {
            return Wrap(connection, Service(connection).GetChangeOrderByNumber(number));
        }

        /// <summary>All change orders (the master grid and worklist filter them).</summary>
        public List<ChangeOrder> GetAllChangeOrders(Connection connection)
        {
            // Every order is wrapped, so this makes several server calls per order on top of the
            // one list call.
            return Service(connection).GetAllChangeOrders().Select(c => Wrap(connection, c)).ToList();
        }

        /// <summary>The change orders in which the signed-in user has an activity to do.</summary>
        public List<ChangeOrder> GetWorklist(Connection connection)
        {
            // Activities come from the server's per-order activity call in Wrap, so an order joins
            // the worklist exactly when that call returns at least one activity.
            return GetAllChangeOrders(connection).Where(c => c.Activities.Count > 0).ToList();
        }

        public ChangeOrder EditChangeOrder(Connection connection, long id)
        {
            // The order the server returns is wrapped, so Locked follows the edit user the server
            // then records.
            return Wrap(connection, Service(connection).EditChangeOrder(id));
        }

        public ChangeOrder UndoEditChangeOrder(Connection connection, long id)
        {
            return Wrap(connection, Service(connection).UndoEditChangeOrder(id));
        }

        public void DeleteChangeOrders(Connection connection, IEnumerable<long> ids)
        {
            // Passes false for the service's flag, where DeleteChangeOrdersUnconditional below
            // passes true.
            Service(connection).DeleteChangeOrders(Ids(ids), false);
        }

        public void DeleteChangeOrdersUnconditional(Connection connection, IEnumerable<long> ids)
        {
            Service(connection).DeleteChangeOrders(Ids(ids), true);
        }

        /// <summary>The change orders that change or attach the file, for its "where used in change orders" tab.</summary>
        public List<ChangeOrderFile> GetChangeOrderFilesByFileMasterId(Connection connection, long fileMasterId)
        {
            WS.ChangeOrderService service = Service(connection);
            // One latest version id serves all rows, since it depends only on the file.
            long versionId = connection.WebServiceManager.DocumentService.GetLatestFileByMasterId(fileMasterId).Id;
            return service.GetChangeOrdersByFileMasterId(fileMasterId).Select(c =>
            {
                // A row is marked as an attachment when any association of that order with this
                // master id is one; this costs one association call per order.
                bool attached = service.GetAssociationsByChangeOrderId(c.Id).Any(a => a.MasterId == fileMasterId && a.IsAttachment);
                return new ChangeOrderFile(Wrap(connection, c), fileMasterId, versionId, attached);
            }).ToList();
        }

        /// <summary>The change orders that change the item, for its "where used in change orders" tab.</summary>
        public List<ChangeOrderItemRevision> GetChangeOrderItemRevisionsByItemId(Connection connection, long itemMasterId)
        {
            return Service(connection).GetChangeOrdersByItemMasterId(itemMasterId)
                .Select(c => new ChangeOrderItemRevision(Wrap(connection, c), itemMasterId)).ToList();
        }

        #endregion

        #region workflow

        public Workflow GetDefaultWorkflow(Connection connection)
        {
            return new Workflow(Service(connection).GetDefaultWorkflow());
        }

        public void SetDefaultWorkflow(Connection connection, long workflowId)
        {
            Service(connection).SetDefaultWorkflow(workflowId);
        }

        public List<Workflow> GetAllActiveWorkflows(Connection connection)
        {
            return Service(connection).GetAllActiveWorkflows().Select(w => new Workflow(w)).ToList();
        }

        public WorkflowInfo GetWorkflowInfo(Connection connection, long workflowId)
        {
            WS.ChangeOrderService service = Service(connection);
            // First throws when the id is not among the active workflows, so an inactive workflow
            // cannot be described here.
            Workflow workflow = new Workflow(service.GetAllActiveWorkflows().First(w => w.Id == workflowId));
            return new WorkflowInfo(workflow, service.GetWorkflowStates(workflowId), service.GetWorkflowActivities(workflowId));
        }

        public ChangeOrder BeginChangeOrderActivity(Connection connection, long id, long activityId, long stateId, DateTime stateEntered)
        {
            return Wrap(connection, Service(connection).StartChangeOrderActivity(id, activityId, stateId, stateEntered));
        }

        public ChangeOrder CompleteChangeOrderActivity(Connection connection, long id, long activityId, long stateId, DateTime stateEntered,
            IEnumerable<Message> comments)
        {
            // Comments go through Msgs, so a null list is sent as an empty array.
            return Wrap(connection, Service(connection).CommitChangeOrderActivity(id, activityId, stateId, stateEntered, Msgs(comments)));
        }

        public ChangeOrder CancelChangeOrderActivity(Connection connection, long id, long activityId)
        {
            return Wrap(connection, Service(connection).CancelChangeOrderActivity(id, activityId));
        }

        /// <summary>The activities done on the order, oldest first, each with the state it was done in.</summary>
        public List<ActivityHistory> GetChangeOrderActivityHistory(Connection connection, long id)
        {
            WS.ChangeOrderService service = Service(connection);
            WS.ChgOrder co = service.GetChangeOrdersByIds(new[] { id }).Single();
            // States and activities are read from the order's current workflow, and each history
            // record is looked up there by id; First throws if a record names a state or activity
            // that workflow does not list.
            WS.WorkflowState[] states = service.GetWorkflowStates(co.WorkflowId);
            WS.ChgOrderActivity[] activities = service.GetWorkflowActivities(co.WorkflowId);
            return service.GetChangeOrderActivityHistory(id).Select(h => new ActivityHistory(h.FromStateId, states.First(s => s.Id == h.FromStateId).DispName, h.Date)
            {
                ActivityId = h.ActivityId,
                DispName = activities.First(a => a.Id == h.ActivityId).DispName,
                UserID = h.UserId,
                UserName = h.UserName,
            }).ToList();
        }

        #endregion

        #region comments

        /// <summary>Adds new comments and replies, with their attached files, outside any activity.</summary>
        public List<Message> AddComment(Connection connection, long id, List<Message> messages, List<MessageEmail> messageEmails)
        {
            WS.ChangeOrderService service = Service(connection);
            // Each message is sent by its own call, in list order, and the message the server
            // returns takes its place; a null list returns an empty list without any call.
            return (messages ?? new List<Message>()).Select(m => new Message(service.AddComment(id, m.ToServer()))).ToList();
        }

        /// <summary>Attaches the added files (master ids) to the order, with the new comments.</summary>
        public void AddMarkup(Connection connection, long id, List<long> addFileMasterIds, List<Message> messages, List<MessageEmail> messageEmails)
        {
            Service(connection).AddMarkup(id, Ids(addFileMasterIds), Msgs(messages));
        }

        /// <summary>Whether comments can be sent as mail notifications.</summary>
        public bool CheckMessageEmailEnabled(Connection connection)
        {
            return Service(connection).IsEmailEnabled();
        }

        /// <summary>The notification mail of a comment on the order: the saved template (else the server's default) filled with its number and state.</summary>
        public WS.EmailMsg GetDefaultForumMessageEmailMessage(Connection connection, long changeOrderId, string number, string stateName, bool isNewComment)
        {
            WS.ChangeOrderService service = Service(connection);
            // The saved template is used when the server returns one; a null result falls back to
            // the server's default template.
            WS.ChangeOrderEmailTemplate template = service.GetEmailTemplate() ?? service.GetDefaultEmailTemplate();
            // Every occurrence of the number field, then of the state field, is replaced in
            // subject and body; a null subject or body becomes empty first.
            Func<string, string> fill = text => (text ?? string.Empty)
                .Replace(WS.ChangeOrderServiceBase.NumberField, number).Replace(WS.ChangeOrderServiceBase.StateField, stateName);
            return new WS.EmailMsg { Subject = fill(template.Subject), Body = fill(template.Body) };
        }

        #endregion

        #region markup folder

        /// <summary>Where markups of change-order files are kept; None until an administrator sets it.</summary>
        public ChangeOrderMarkupFolderConfig GetChangeOrderMarkupFolderConfiguration(Connection connection)
        {
            string value = Service(connection).GetMarkupFolderConfiguration();
            ChangeOrderMarkupFolderConfig config;
            // This TryParse overload accepts any of the enum's names, case-sensitively, so an
            // alias such as SINGLE_FOLDER reads back as the same value as Configure. It also
            // accepts numeric strings. A null value or an unrecognised name gives None.
            return Enum.TryParse(value, out config) ? config : ChangeOrderMarkupFolderConfig.None;
        }

        public void SetChangeOrderMarkupFolderConfiguration(Connection connection, ChangeOrderMarkupFolderConfig config)
        {
            // For values with several names, the language does not fix which name ToString writes,
            // but the getter's TryParse maps any of them back to the same value.
            Service(connection).SetMarkupFolderConfiguration(config.ToString());
        }

        public long GetChangeOrderMarkupFolderId(Connection connection)
        {
            return Service(connection).GetMarkupFolderId();
        }

        public void SetChangeOrderMarkupFolderId(Connection connection, long folderId)
        {
            Service(connection).SetMarkupFolderId(folderId);
        }

        #endregion

        #region routings

        public List<Routing> GetRoutings(Connection connection)
        {
            WS.ChangeOrderService service = Service(connection);
            // A routing counts as in use when any change order, of any workflow, refers to its id;
            // only routings of the default workflow are listed.
            HashSet<long> inUse = new HashSet<long>(service.GetAllChangeOrders().Select(c => c.RoutingId));
            return service.GetRoutingsByWorkflowId(service.GetDefaultWorkflow().Id).Select(r => new Routing(r) { IsInUse = inUse.Contains(r.Id) }).ToList();
        }

        public Routing AddRouting(Connection connection, string name, bool reqAllApproval, IEnumerable<RoutingRoleMap> roleMaps)
        {
            // Role maps go through ToServer, so several entries for one user are merged into one.
            return new Routing(Service(connection).AddRouting(name, reqAllApproval, ToServer(roleMaps)));
        }

        public Routing UpdateRouting(Connection connection, long routingId, bool reqAllApproval, bool isActive)
        {
            return new Routing(Service(connection).UpdateRouting(routingId, reqAllApproval, isActive));
        }

        public RoutingMembers GetRoutingMembersByRoutingId(Connection connection, long routingId)
        {
            // Change order id 0 asks for the routing's own members, as in AlterRoutingMembers.
            return Members(connection, Service(connection).GetRoutingMembers(routingId, 0));
        }

        public RoutingMembers GetRoutingMembersByChangeOrderId(Connection connection, long changeOrderId)
        {
            return Members(connection, Service(connection).GetChangeOrderMembers(changeOrderId));
        }

        /// <summary>Gives and takes roles on a routing (changeOrderId 0) or on one change order.</summary>
        public void AlterRoutingMembers(Connection connection, long routingId, long changeOrderId,
            IEnumerable<RoutingRoleMap> addRoleMaps, IEnumerable<RoutingRoleMap> deleteRoleMaps)
        {
            WS.ChangeOrderService service = Service(connection);
            // The current members are the starting point; ToDictionary throws if the server lists
            // one user twice, and a null role array counts as no roles.
            Dictionary<long, HashSet<long>> roles = service.GetRoutingMembers(routingId, changeOrderId)
                .ToDictionary(m => m.UserId, m => new HashSet<long>(m.RoleIds ?? new long[0]));
            // Removals are applied before additions, so a role named in both lists is kept;
            // removals for a user with no current entry are ignored.
            foreach (RoutingRoleMap del in deleteRoleMaps ?? new RoutingRoleMap[0])
            {
                if (roles.ContainsKey(del.UserId))
                    roles[del.UserId].ExceptWith(del.RoleIds ?? new long[0]);
            }
            foreach (RoutingRoleMap add in addRoleMaps ?? new RoutingRoleMap[0])
            {
                if (!roles.ContainsKey(add.UserId))
                    roles[add.UserId] = new HashSet<long>();
                roles[add.UserId].UnionWith(add.RoleIds ?? new long[0]);
            }
            // Users left with no roles are dropped, so removing all of a user's roles takes the
            // user off. Example: user 5 with roles {1, 2}, removal {2} and addition {3} is written
            // as {1, 3}.
            List<RoutingRoleMap> maps = roles.Where(r => r.Value.Count > 0)
                .Select(r => new RoutingRoleMap { UserId = r.Key, RoleIds = r.Value.ToArray() }).ToList();
            // The whole merged set is sent in one call, not just the changes.
            service.SetRoutingMembers(routingId, changeOrderId, ToServer(maps));
        }

        /// <summary>The users that can take part in routings.</summary>
        public List<ChangeOrderParticipant> GetAllParticipantUsers(Connection connection)
        {
            return Service(connection).GetAllParticipantUsers().Select(u => new ChangeOrderParticipant(u.Id, u.Name)).ToList();
        }

        private static RoutingMembers Members(Connection connection, IEnumerable<WS.RoutingUserRoles> members)
        {
            RoutingMembers result = new RoutingMembers();
            // Role definitions are read again on every call and returned with the members.
            result.RoleDefs = Service(connection).GetAllRoutingRoles().Select(r => new RoutingRoleDef(r.Id, r.Name)).ToList();
            result.Members = members.Select(m => new RoutingMember { UserId = m.UserId, UserName = m.UserName, RoleIds = m.RoleIds }).ToList();
            return result;
        }

        private static WS.RoutingUserRoles[] ToServer(IEnumerable<RoutingRoleMap> maps)
        {
            // Entries for the same user are merged and their roles made distinct. Example: user 1
            // with [1] and user 1 with [1, 2] become one entry with [1, 2]; a null role array adds
            // nothing.
            return (maps ?? new RoutingRoleMap[0]).GroupBy(m => m.UserId)
                .Select(g => new WS.RoutingUserRoles { UserId = g.Key, RoleIds = g.SelectMany(m => m.RoleIds ?? new long[0]).Distinct().ToArray() }).ToArray();
        }

        #endregion

        private static long[] Ids(IEnumerable<long> ids)
        {
            // Distinct keeps the first occurrence of each id, in the original order; null gives an
            // empty array.
            return ids == null ? new long[0] : ids.Distinct().ToArray();
        }

        private static WS.Msg[] Msgs(IEnumerable<Message> comments)
        {
            return comments == null ? new WS.Msg[0] : comments.Select(m => m.ToServer()).ToArray();
        }

        /// <summary>The client's view of a server change order, with what its user may do on it now.</summary>
        private static ChangeOrder Wrap(Connection connection, WS.ChgOrder co)
        {
            WS.ChangeOrderService service = Service(connection);
            // First throws if the order's state is not among its workflow's states.
            WS.WorkflowState state = service.GetWorkflowStates(co.WorkflowId).First(s => s.Id == co.StateId);
            WS.ChangeOrderAssoc[] assocs = service.GetAssociationsByChangeOrderId(co.Id);
            // The submitter and submit date come from the last history record named exactly
            // Submit; with none, both stay at their defaults.
            WS.ChangeOrderActivityRecord submit = service.GetChangeOrderActivityHistory(co.Id).LastOrDefault(h => h.ActivityName == "Submit");
            // ForumId is set to the order id, and Locked is true whenever the server records any
            // edit user. The routing is null when the order's routing id is not among its
            // workflow's routings. Items are associations of the item class. Changed files are
            // file-class associations that are not attachments. Attachments are any association
            // marked as one, whatever its class.
            ChangeOrder result = new ChangeOrder
            {
                Id = co.Id, ForumId = co.Id, Number = co.Num, Title = co.Title, Description = co.Descr, ApprovalDeadline = co.ApprDeadline,
                CreatedDate = co.CreateDate, CreateUserName = co.CreateUserName, StateId = co.StateId, StateName = state.Name,
                StateDisplayName = state.DispName, StateEnteredDate = co.StateEntered, Locked = co.EditUserId != 0,
                Workflow = new Workflow(service.GetAllActiveWorkflows().First(w => w.Id == co.WorkflowId)),
                Routing = service.GetRoutingsByWorkflowId(co.WorkflowId).Where(r => r.Id == co.RoutingId).Select(r => new Routing(r)).FirstOrDefault(),
                Activities = service.GetActivitiesByChangeOrderId(co.Id).Select(a => new Activity(a)).ToList(),
                AssociatedItemMasterIds = assocs.Where(a => a.EntityClassId == WS.ChangeOrderService.ItemClass).Select(a => a.MasterId).ToList(),
                AssociatedFileMasterIds = assocs.Where(a => a.EntityClassId == WS.ChangeOrderService.FileClass && !a.IsAttachment).Select(a => a.MasterId).ToList(),
                AttachedFileMasterIds = assocs.Where(a => a.IsAttachment).Select(a => a.MasterId).ToList(),
            };
            if (submit != null)
            {
                result.SubmittedByUserName = submit.UserName;
                result.SubmitEnteredDate = submit.Date;
            }
            // The latest-version lookups run only for non-empty lists; otherwise the empty lists
            // set by the constructor remain.
            if (result.AssociatedItemMasterIds.Count > 0)
                result.ItemIterationIds = connection.WebServiceManager.ItemService.GetLatestItemsByItemMasterIds(result.AssociatedItemMasterIds.ToArray()).Select(i => i.Id).ToList();
            if (result.AssociatedFileMasterIds.Count > 0)
                result.FileVersionIds = connection.WebServiceManager.DocumentService.GetLatestFilesByMasterIds(result.AssociatedFileMasterIds.ToArray()).Select(f => f.Id).ToList();
            if (result.AttachedFileMasterIds.Count > 0)
                result.AttachedFileVersionIds = connection.WebServiceManager.DocumentService.GetLatestFilesByMasterIds(result.AttachedFileMasterIds.ToArray()).Select(f => f.Id).ToList();
            return result;
        }
    }
}
