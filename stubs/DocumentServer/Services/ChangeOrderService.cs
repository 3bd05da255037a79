// Stand-in for the document server's change-order service (Autodesk.Connectivity.WebServices.ChangeOrderService):
// change orders with their items, files and attachments, check-out for edit, the workflow's
// activities done by the holders of the order's routing roles, comments with replies and
// attachments, routings and the activity history, kept in the store. A store's first call lays
// down the default workflow and a default routing that gives every user of the store every role.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Connectivity.WebServices.Store;

namespace Autodesk.Connectivity.WebServices
{
    public partial class ChangeOrderService : ChangeOrderServiceBase
    {
        public const string ErrorActivityRefused = "3000";
        public const string ErrorStateChanged = "3001";
        public const string FileClass = "FILE";
        public const string ItemClass = "ITEM";

        private static readonly string[] s_roleNames =
        {
            "Change Requestor", "Change Administrator", "Responsible Engineer", "Reviewer", "Approver", "Checker", "Notify",
        };

        private static readonly string[] s_stateNames =
        {
            "Create", "Open", "Submitted", "Final Approval", "Approved", "Rejected", "Closed", "Cancelled",
        };

        // name, from state, to state, role
        private static readonly string[][] s_activities =
        {
            new[] { "Submit To Open", "Create", "Open", "Change Requestor" },
            new[] { "Submit", "Open", "Submitted", "Responsible Engineer" },
            new[] { "Fast Track Approve", "Submitted", "Approved", "Change Administrator" },
            new[] { "Review", "Submitted", "Submitted", "Reviewer" },
            new[] { "Submit For Approval", "Submitted", "Final Approval", "Responsible Engineer" },
            new[] { "Withdraw", "Submitted", "Open", "Responsible Engineer" },
            new[] { "Force Approve", "Open", "Approved", "Change Administrator" },
            new[] { "Approve", "Final Approval", "Approved", "Approver" },
            new[] { "Reject", "Final Approval", "Rejected", "Approver" },
            new[] { "Withdraw", "Final Approval", "Open", "Responsible Engineer" },
            new[] { "Re-Work", "Rejected", "Open", "Responsible Engineer" },
            new[] { "Set Effectivity", "Approved", "Closed", "Change Administrator" },
            new[] { "Cancel", "Open", "Cancelled", "Change Administrator" },
            new[] { "Cancel", "Submitted", "Cancelled", "Change Administrator" },
            new[] { "Cancel", "Final Approval", "Cancelled", "Change Administrator" },
            new[] { "Cancel", "Rejected", "Cancelled", "Change Administrator" },
            new[] { "Cancel", "Approved", "Cancelled", "Change Administrator" },
            new[] { "Re-Open", "Closed", "Open", "Change Administrator" },
            new[] { "Re-Open", "Cancelled", "Open", "Change Administrator" },
        };

        #region workflow and routings

        /// <summary>Lays down the default workflow, roles and routing in a store that has none.</summary>
        private static void EnsureWorkflow(StoreData d)
        {
            if (d.Workflows.Count > 0)
                return;
            ChgOrderWorkflow workflow = new ChgOrderWorkflow { Id = d.NewId(), Name = "PS7 Change Order", DispName = "Change Order", IsDflt = true };
            d.Workflows.Add(workflow);
            foreach (string name in s_roleNames)
                d.RoutingRoles.Add(new RoutingRole { Id = d.NewId(), Name = name });
            foreach (string name in s_stateNames)
                d.WorkflowStates.Add(new WorkflowState { Id = d.NewId(), Name = name, DispName = name });
            foreach (string[] a in s_activities)
            {
                d.WorkflowActivities.Add(new ChgOrderActivity
                {
                    Id = d.NewId(), Name = a[0], DispName = a[0],
                    FromStateId = State(d, a[1]).Id, ToStateId = State(d, a[2]).Id,
                    RoleId = d.RoutingRoles.First(r => r.Name == a[3]).Id,
                });
            }
            ChgOrderRouting routing = new ChgOrderRouting { Id = d.NewId(), Name = "Default", WorkflowId = workflow.Id, IsActive = true, IsDflt = true };
            d.Routings.Add(routing);
            long[] allRoles = d.RoutingRoles.Select(r => r.Id).ToArray();
            foreach (StoreUser user in d.Users)
                d.RoutingMembers.Add(new RoutingUserRoles { RoutingId = routing.Id, UserId = user.Id, UserName = user.Name, RoleIds = allRoles });
        }

        private static WorkflowState State(StoreData d, string name)
        {
            return d.WorkflowStates.First(s => s.Name == name);
        }

        private T ReadCO<T>(Func<StoreData, StoreUser, T> read)
        {
            // The first call on a store writes its default workflow.
            if (Read((d, u) => d.Workflows.Count > 0))
                return Read(read);
            return WriteCO(read);
        }

        private T WriteCO<T>(Func<StoreData, StoreUser, T> change)
        {
            return Write((d, u) => { EnsureWorkflow(d); return change(d, u); });
        }

        public ChgOrderWorkflow GetDefaultWorkflow()
        {
            return ReadCO((d, u) => d.Workflows.First(w => w.IsDflt));
        }

        public void SetDefaultWorkflow(long workflowId)
        {
            WriteCO((d, u) =>
            {
                if (d.Workflows.All(w => w.Id != workflowId))
                    throw Fault(ErrorNotFound, "No workflow " + workflowId + ".");
                foreach (ChgOrderWorkflow w in d.Workflows)
                    w.IsDflt = w.Id == workflowId;
                return true;
            });
        }

        public ChgOrderWorkflow[] GetAllActiveWorkflows()
        {
            return ReadCO((d, u) => d.Workflows.ToArray());
        }

        public WorkflowState[] GetWorkflowStates(long workflowId)
        {
            // The workflowId argument is ignored in this stub, which returns every workflow state
            // in the store; the document server returns only the states of the workflow whose id
            // is given.
            return ReadCO((d, u) => d.WorkflowStates.ToArray());
        }

        public ChgOrderActivity[] GetWorkflowActivities(long workflowId)
        {
            // Here too the workflowId is ignored and every activity in the store comes back,
            // whereas the document server returns only the activities of the given workflow.
            return ReadCO((d, u) => d.WorkflowActivities.ToArray());
        }

        public RoutingRole[] GetAllRoutingRoles()
        {
            return ReadCO((d, u) => d.RoutingRoles.ToArray());
        }

        public ChgOrderRouting[] GetRoutingsByWorkflowId(long workflowId)
        {
            return ReadCO((d, u) => d.Routings.Where(r => r.WorkflowId == workflowId).ToArray());
        }

        public ChgOrderRouting AddRouting(string name, bool reqAllAppr, RoutingUserRoles[] members)
        {
            return WriteCO((d, u) =>
            {
                if (d.Routings.Any(r => string.Equals(r.Name, name, StringComparison.OrdinalIgnoreCase)))
                    throw Fault(ErrorAlreadyExists, "A routing " + name + " exists.");
                ChgOrderRouting routing = new ChgOrderRouting { Id = d.NewId(), Name = name, WorkflowId = d.Workflows.First(w => w.IsDflt).Id, ReqAllAppr = reqAllAppr, IsActive = true };
                d.Routings.Add(routing);
                SetMembers(d, routing.Id, 0, members);
                return routing;
            });
        }

        public ChgOrderRouting UpdateRouting(long routingId, bool reqAllAppr, bool isActive)
        {
            return WriteCO((d, u) =>
            {
                ChgOrderRouting routing = FindRouting(d, routingId);
                routing.ReqAllAppr = reqAllAppr;
                routing.IsActive = isActive;
                return routing;
            });
        }

        public void SetDefaultRouting(long routingId)
        {
            WriteCO((d, u) =>
            {
                FindRouting(d, routingId);
                foreach (ChgOrderRouting r in d.Routings)
                    r.IsDflt = r.Id == routingId;
                return true;
            });
        }

        public void DeleteRouting(long routingId)
        {
            WriteCO((d, u) =>
            {
                ChgOrderRouting routing = FindRouting(d, routingId);
                if (routing.IsDflt || d.ChangeOrders.Any(c => c.RoutingId == routingId))
                    throw Fault(ErrorNotSupported, "ChgOrderRouting " + routing.Name + " is in use.");
                d.Routings.Remove(routing);
                d.RoutingMembers.RemoveAll(m => m.RoutingId == routingId && m.ChangeOrderId == 0);
                return true;
            });
        }

        /// <summary>The members of a routing (changeOrderId 0) or of one change order.</summary>
        public RoutingUserRoles[] GetRoutingMembers(long routingId, long changeOrderId)
        {
            return ReadCO((d, u) => d.RoutingMembers.Where(m => m.RoutingId == routingId && m.ChangeOrderId == changeOrderId).ToArray());
        }

        public RoutingUserRoles[] GetChangeOrderMembers(long changeOrderId)
        {
            return ReadCO((d, u) => d.RoutingMembers.Where(m => m.ChangeOrderId == changeOrderId && changeOrderId != 0).ToArray());
        }

        /// <summary>Replaces the members of a routing (changeOrderId 0) or of one change order.</summary>
        public void SetRoutingMembers(long routingId, long changeOrderId, RoutingUserRoles[] members)
        {
            WriteCO((d, u) =>
            {
                FindRouting(d, routingId);
                SetMembers(d, routingId, changeOrderId, members);
                return true;
            });
        }

        public User[] GetAllParticipantUsers()
        {
            return ReadCO((d, u) => d.Users.Select(s => new User { Id = s.Id, Name = s.Name, IsActive = true }).ToArray());
        }

        private static void SetMembers(StoreData d, long routingId, long changeOrderId, RoutingUserRoles[] members)
        {
            d.RoutingMembers.RemoveAll(m => m.RoutingId == routingId && m.ChangeOrderId == changeOrderId);
            foreach (RoutingUserRoles m in members ?? new RoutingUserRoles[0])
            {
                StoreUser user = d.Users.FirstOrDefault(s => s.Id == m.UserId);
                if (user == null)
                    throw Fault(ErrorNotFound, "No user " + m.UserId + ".");
                d.RoutingMembers.Add(new RoutingUserRoles
                {
                    RoutingId = routingId, ChangeOrderId = changeOrderId, UserId = user.Id, UserName = user.Name,
                    RoleIds = (m.RoleIds ?? new long[0]).Distinct().ToArray(),
                });
            }
        }

        private static ChgOrderRouting FindRouting(StoreData d, long routingId)
        {
            ChgOrderRouting routing = d.Routings.FirstOrDefault(r => r.Id == routingId);
            if (routing == null)
                throw Fault(ErrorNotFound, "No routing " + routingId + ".");
            return routing;
        }

        #endregion

        #region change orders

        /// <summary>The next free change-order number.</summary>
        public string GetNextChangeOrderNumber()
        {
            return WriteCO((d, u) => NextNumber(d));
        }

        private static string NextNumber(StoreData d)
        {
            string number;
            do number = "CO" + (d.NextChangeOrderNumber++).ToString("000000");
            while (d.ChangeOrders.Any(c => c.Num == number));
            return number;
        }

        /// <summary>
        /// A new change order in the workflow's first state, on the given routing (its members are
        /// copied to the order), with the items and files it changes, its attachments and comments.
        /// </summary>
        public ChgOrder AddChangeOrder(long routingId, string number, string title, string descr, DateTime apprDeadline,
            long[] itemMasterIds, long[] attachFileIds, long[] fileMasterIds, Msg[] comments)
        {
            return WriteCO((d, u) =>
            {
                ChgOrderRouting routing = FindRouting(d, routingId);
                if (string.IsNullOrEmpty(number))
                    number = NextNumber(d);
                CheckNumber(d, 0, number);
                DateTime now = DateTime.Now;
                ChgOrder co = new ChgOrder
                {
                    Id = d.NewId(), Num = number, Title = title ?? "", Descr = descr ?? "", ApprDeadline = apprDeadline,
                    WorkflowId = routing.WorkflowId, RoutingId = routing.Id, StateId = State(d, "Create").Id, StateEntered = now,
                    CreateDate = now, CreateUserId = u.Id, CreateUserName = u.Name, LastModDate = now,
                };
                d.ChangeOrders.Add(co);
                foreach (RoutingUserRoles m in d.RoutingMembers.Where(m => m.RoutingId == routing.Id && m.ChangeOrderId == 0).ToList())
                    d.RoutingMembers.Add(new RoutingUserRoles { RoutingId = routing.Id, ChangeOrderId = co.Id, UserId = m.UserId, UserName = m.UserName, RoleIds = m.RoleIds });
                SetAssocs(d, co.Id, itemMasterIds, attachFileIds, fileMasterIds);
                AddMsgs(d, u, co, comments);
                return co;
            });
        }

        public ChgOrder[] GetChangeOrdersByIds(long[] ids)
        {
            return ReadCO((d, u) => ids.Select(id => Find(d, id)).ToArray());
        }

        public ChgOrder GetChangeOrderByNumber(string number)
        {
            return ReadCO((d, u) =>
            {
                ChgOrder co = d.ChangeOrders.FirstOrDefault(c => string.Equals(c.Num, number, StringComparison.OrdinalIgnoreCase));
                if (co == null)
                    throw Fault(ErrorNotFound, "No change order " + number + ".");
                return co;
            });
        }

        public ChgOrder[] GetAllChangeOrders()
        {
            return ReadCO((d, u) => d.ChangeOrders.ToArray());
        }

        /// <summary>Checks the order out for edit by the caller.</summary>
        public ChgOrder EditChangeOrder(long id)
        {
            return WriteCO((d, u) =>
            {
                ChgOrder co = Find(d, id);
                if (co.EditUserId != 0 && co.EditUserId != u.Id)
                    throw Fault(ErrorCheckedOut, "Change order " + co.Num + " is in edit by another user.");
                co.EditUserId = u.Id;
                return co;
            });
        }

        /// <summary>Ends the caller's edit without changes.</summary>
        public ChgOrder UndoEditChangeOrder(long id)
        {
            return WriteCO((d, u) =>
            {
                ChgOrder co = Find(d, id);
                if (co.EditUserId == u.Id)
                    co.EditUserId = 0;
                return co;
            });
        }

        /// <summary>Writes the caller's edit: values, items, files, attachments and new comments; the order stays checked out.</summary>
        public ChgOrder UpdateChangeOrder(long id, string number, string title, string descr, DateTime apprDeadline,
            long[] itemMasterIds, long[] attachFileIds, long[] fileMasterIds, Msg[] comments)
        {
            return WriteCO((d, u) =>
            {
                ChgOrder co = Find(d, id);
                if (co.EditUserId != u.Id)
                    throw Fault(ErrorNotCheckedOut, "Change order " + co.Num + " is not in edit.");
                CheckNumber(d, id, number);
                co.Num = number;
                co.Title = title ?? "";
                co.Descr = descr ?? "";
                co.ApprDeadline = apprDeadline;
                co.LastModDate = DateTime.Now;
                SetAssocs(d, co.Id, itemMasterIds, attachFileIds, fileMasterIds);
                AddMsgs(d, u, co, comments);
                return co;
            });
        }

        /// <summary>Deletes change orders; one in edit by another user, or in an activity, is refused unless unconditional.</summary>
        public void DeleteChangeOrders(long[] ids, bool unconditional)
        {
            WriteCO((d, u) =>
            {
                List<ChgOrder> orders = ids.Select(id => Find(d, id)).ToList();
                if (!unconditional)
                {
                    ChgOrder busy = orders.FirstOrDefault(c => (c.EditUserId != 0 && c.EditUserId != u.Id) || c.ActivityUserId != 0);
                    if (busy != null)
                        throw Fault(ErrorCheckedOut, "Change order " + busy.Num + " is in use.");
                }
                foreach (ChgOrder co in orders)
                {
                    d.ChangeOrders.Remove(co);
                    d.ChangeOrderAssocs.RemoveAll(a => a.ChangeOrderId == co.Id);
                    d.ChangeOrderMsgs.RemoveAll(m => m.ChangeOrderId == co.Id);
                    d.ChangeOrderHistory.RemoveAll(h => h.ChangeOrderId == co.Id);
                    d.RoutingMembers.RemoveAll(m => m.ChangeOrderId == co.Id);
                }
                return true;
            });
        }

        public ChangeOrderAssoc[] GetAssociationsByChangeOrderId(long id)
        {
            return ReadCO((d, u) => { Find(d, id); return d.ChangeOrderAssocs.Where(a => a.ChangeOrderId == id).ToArray(); });
        }

        /// <summary>The orders that change or attach the file (any of its versions: by master id).</summary>
        public ChgOrder[] GetChangeOrdersByFileMasterId(long fileMasterId)
        {
            return ReadCO((d, u) => OrdersOf(d, FileClass, fileMasterId));
        }

        public ChgOrder[] GetChangeOrdersByItemMasterId(long itemMasterId)
        {
            return ReadCO((d, u) => OrdersOf(d, ItemClass, itemMasterId));
        }

        private static ChgOrder[] OrdersOf(StoreData d, string entityClass, long masterId)
        {
            HashSet<long> ids = new HashSet<long>(d.ChangeOrderAssocs.Where(a => a.EntityClassId == entityClass && a.MasterId == masterId).Select(a => a.ChangeOrderId));
            return d.ChangeOrders.Where(c => ids.Contains(c.Id)).ToArray();
        }

        private static void SetAssocs(StoreData d, long coId, long[] itemMasterIds, long[] attachFileIds, long[] fileMasterIds)
        {
            d.ChangeOrderAssocs.RemoveAll(a => a.ChangeOrderId == coId);
            foreach (long id in (itemMasterIds ?? new long[0]).Distinct())
            {
                if (d.Items.All(i => i.MasterId != id))
                    throw Fault(ErrorNotFound, "No item " + id + ".");
                d.ChangeOrderAssocs.Add(new ChangeOrderAssoc { ChangeOrderId = coId, EntityClassId = ItemClass, MasterId = id });
            }
            foreach (long id in (fileMasterIds ?? new long[0]).Distinct())
            {
                CheckFileMaster(d, id);
                d.ChangeOrderAssocs.Add(new ChangeOrderAssoc { ChangeOrderId = coId, EntityClassId = FileClass, MasterId = id });
            }
            foreach (long id in (attachFileIds ?? new long[0]).Distinct())
            {
                CheckFileMaster(d, id);
                d.ChangeOrderAssocs.Add(new ChangeOrderAssoc { ChangeOrderId = coId, EntityClassId = FileClass, MasterId = id, IsAttachment = true });
            }
        }

        private static void CheckFileMaster(StoreData d, long masterId)
        {
            if (d.Files.All(f => f.MasterId != masterId))
                throw Fault(ErrorNotFound, "No file " + masterId + ".");
        }

        private static void CheckNumber(StoreData d, long id, string number)
        {
            if (string.IsNullOrEmpty(number))
                throw Fault(ErrorNotSupported, "A change order needs a number.");
            if (d.ChangeOrders.Any(c => c.Id != id && string.Equals(c.Num, number, StringComparison.OrdinalIgnoreCase)))
                throw Fault(ErrorAlreadyExists, "Change order " + number + " exists.");
        }

        private static ChgOrder Find(StoreData d, long id)
        {
            ChgOrder co = d.ChangeOrders.FirstOrDefault(c => c.Id == id);
            if (co == null)
                throw Fault(ErrorNotFound, "No change order " + id + ".");
            return co;
        }

        #endregion

        #region workflow activities

        /// <summary>The activities the caller may do on the order now: those leaving its state whose role the caller holds on it.</summary>
        public ChgOrderActivity[] GetActivitiesByChangeOrderId(long id)
        {
            return ReadCO((d, u) => Allowed(d, u, Find(d, id)).ToArray());
        }

        private static IEnumerable<ChgOrderActivity> Allowed(StoreData d, StoreUser u, ChgOrder co)
        {
            HashSet<long> roles = new HashSet<long>(d.RoutingMembers.Where(m => m.ChangeOrderId == co.Id && m.UserId == u.Id).SelectMany(m => m.RoleIds ?? new long[0]));
            return d.WorkflowActivities.Where(a => a.FromStateId == co.StateId && roles.Contains(a.RoleId));
        }

        /// <summary>Begins an activity: the order must still be in the state the caller saw, and the caller must be allowed the activity.</summary>
        public ChgOrder StartChangeOrderActivity(long id, long activityId, long stateId, DateTime stateEntered)
        {
            return WriteCO((d, u) =>
            {
                ChgOrder co = Find(d, id);
                CheckActivity(d, u, co, activityId, stateId, stateEntered);
                if (co.ActivityUserId != 0 && co.ActivityUserId != u.Id)
                    throw Fault(ErrorCheckedOut, "Change order " + co.Num + " is in an activity by another user.");
                co.ActivityUserId = u.Id;
                co.ActivityId = activityId;
                return co;
            });
        }

        /// <summary>Completes an activity: moves the order to the activity's target state, adds the comments and records the step.</summary>
        public ChgOrder CommitChangeOrderActivity(long id, long activityId, long stateId, DateTime stateEntered, Msg[] comments)
        {
            return WriteCO((d, u) =>
            {
                ChgOrder co = Find(d, id);
                ChgOrderActivity activity = CheckActivity(d, u, co, activityId, stateId, stateEntered);
                if (co.ActivityUserId != 0 && co.ActivityUserId != u.Id)
                    throw Fault(ErrorCheckedOut, "Change order " + co.Num + " is in an activity by another user.");
                AddMsgs(d, u, co, comments);
                DateTime now = DateTime.Now;
                d.ChangeOrderHistory.Add(new ChangeOrderActivityRecord
                {
                    ChangeOrderId = co.Id, ActivityId = activity.Id, ActivityName = activity.Name,
                    FromStateId = co.StateId, ToStateId = activity.ToStateId, UserId = u.Id, UserName = u.Name, Date = now,
                });
                if (co.StateId != activity.ToStateId)
                {
                    co.StateId = activity.ToStateId;
                    co.StateEntered = now;
                }
                co.ActivityUserId = 0;
                co.ActivityId = 0;
                co.LastModDate = now;
                return co;
            });
        }

        /// <summary>Drops a begun activity; the order keeps its state.</summary>
        public ChgOrder CancelChangeOrderActivity(long id, long activityId)
        {
            return WriteCO((d, u) =>
            {
                ChgOrder co = Find(d, id);
                if (co.ActivityUserId == u.Id && co.ActivityId == activityId)
                {
                    co.ActivityUserId = 0;
                    co.ActivityId = 0;
                }
                return co;
            });
        }

        public ChangeOrderActivityRecord[] GetChangeOrderActivityHistory(long id)
        {
            return ReadCO((d, u) => { Find(d, id); return d.ChangeOrderHistory.Where(h => h.ChangeOrderId == id).ToArray(); });
        }

        private static ChgOrderActivity CheckActivity(StoreData d, StoreUser u, ChgOrder co, long activityId, long stateId, DateTime stateEntered)
        {
            if (co.StateId != stateId || co.StateEntered != stateEntered)
                throw Fault(ErrorStateChanged, "Change order " + co.Num + " has changed state.");
            ChgOrderActivity activity = Allowed(d, u, co).FirstOrDefault(a => a.Id == activityId);
            if (activity == null)
                throw Fault(ErrorActivityRefused, "The activity is not allowed on change order " + co.Num + ".");
            if (activity.Name.StartsWith("Submit") && d.ChangeOrderRestrictedClasses.Contains(ItemClass))
            {
                HashSet<long> items = new HashSet<long>(d.ChangeOrderAssocs.Where(a => a.ChangeOrderId == co.Id && a.EntityClassId == ItemClass).Select(a => a.MasterId));
                Item blocked = d.Items.Where(i => items.Contains(i.MasterId) && i.Committed)
                    .GroupBy(i => i.MasterId).Select(g => g.OrderBy(i => i.VerNum).Last())
                    .FirstOrDefault(i => d.ChangeOrderDisallowedItemStateIds.Contains(i.LfCycStateId));
                if (blocked != null)
                    throw Fault(ErrorActivityRefused, "Item " + blocked.ItemNum + " is in a lifecycle state that keeps change order " + co.Num + " from being submitted.");
            }
            return activity;
        }

        #endregion

        #region markup folder

        /// <summary>Where markups of change-order files go: the configuration's name and the folder it names.</summary>
        public string GetMarkupFolderConfiguration()
        {
            return ReadCO((d, u) => d.ChangeOrderMarkupFolderConfig);
        }

        public void SetMarkupFolderConfiguration(string configuration)
        {
            WriteCO((d, u) => d.ChangeOrderMarkupFolderConfig = configuration);
        }

        /// <summary>The markup folder; error 1024 while none is set.</summary>
        public long GetMarkupFolderId()
        {
            return ReadCO((d, u) =>
            {
                if (d.ChangeOrderMarkupFolderId == 0)
                    throw new VaultServiceErrorException(1024, "No markup folder is set.");
                return d.ChangeOrderMarkupFolderId;
            });
        }

        public void SetMarkupFolderId(long folderId)
        {
            WriteCO((d, u) =>
            {
                if (d.Folders.All(f => f.Id != folderId))
                    throw Fault(ErrorNotFound, "No folder " + folderId + ".");
                return d.ChangeOrderMarkupFolderId = folderId;
            });
        }

        #endregion

        #region comments

        /// <summary>Adds a comment (or a reply) to the order, with its attached files.</summary>
        public Msg AddComment(long id, Msg comment)
        {
            return WriteCO((d, u) => AddMsgs(d, u, Find(d, id), new[] { comment }).Single());
        }

        /// <summary>Attaches files to the order outside an edit (markup), with the comments that go with them.</summary>
        public ChgOrder AddMarkup(long id, long[] addFileMasterIds, Msg[] comments)
        {
            return WriteCO((d, u) =>
            {
                ChgOrder co = Find(d, id);
                foreach (long masterId in (addFileMasterIds ?? new long[0]).Distinct())
                {
                    CheckFileMaster(d, masterId);
                    if (!d.ChangeOrderAssocs.Any(a => a.ChangeOrderId == id && a.IsAttachment && a.MasterId == masterId))
                        d.ChangeOrderAssocs.Add(new ChangeOrderAssoc { ChangeOrderId = id, EntityClassId = FileClass, MasterId = masterId, IsAttachment = true });
                }
                AddMsgs(d, u, co, comments);
                return co;
            });
        }

        public Msg[] GetCommentsByChangeOrderId(long id)
        {
            return ReadCO((d, u) => { Find(d, id); return d.ChangeOrderMsgs.Where(m => m.ChangeOrderId == id).ToArray(); });
        }

        private static List<Msg> AddMsgs(StoreData d, StoreUser u, ChgOrder co, Msg[] comments)
        {
            List<Msg> added = new List<Msg>();
            foreach (Msg comment in comments ?? new Msg[0])
            {
                if (comment.ParMsgId != 0 && d.ChangeOrderMsgs.All(m => m.Id != comment.ParMsgId || m.ChangeOrderId != co.Id))
                    throw Fault(ErrorNotFound, "No comment " + comment.ParMsgId + " on change order " + co.Num + ".");
                foreach (long fileId in comment.AttFileIds ?? new long[0])
                {
                    if (d.Files.All(f => f.Id != fileId))
                        throw Fault(ErrorNotFound, "No file " + fileId + ".");
                }
                Msg msg = new Msg
                {
                    Id = d.NewId(), ParMsgId = comment.ParMsgId, ChangeOrderId = co.Id, Subject = comment.Subject ?? "",
                    MsgTxt = comment.MsgTxt ?? "", CreateUserId = u.Id, CreateUserName = u.Name, CreateDate = DateTime.Now,
                    StateName = d.WorkflowStates.First(s => s.Id == co.StateId).Name, AttFileIds = comment.AttFileIds ?? new long[0],
                };
                d.ChangeOrderMsgs.Add(msg);
                added.Add(msg);
            }
            return added;
        }

        #endregion
    }
}
