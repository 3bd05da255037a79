using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web.Services.Protocols;
using Autodesk.Connectivity.WebServices;
using Autodesk.Connectivity.WebServices.Store;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Library;
using Autodesk.DataManagement.Client.Framework.Vault.Results;
using Connectivity.Explorer.ChangeOrderObjects;
using Connectivity.Services.ChangeOrder;
using Xunit;
using ChangeOrder = Connectivity.Services.ChangeOrder.ChangeOrder;
using Message = Connectivity.Services.ChangeOrder.Message;
using Routing = Connectivity.Services.ChangeOrder.Routing;
using Activity = Connectivity.Services.ChangeOrder.Activity;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ChangeOrders.Tests
{
    /// <summary>
    /// The change-order jobs of the explorer client (092) as they reach the server: through the
    /// change-order service library, against the document server stand-in in a fresh data folder.
    /// </summary>
    public class ChangeOrderServicesTests : IDisposable
    {
        private readonly string m_dataFolder = Path.Combine(Path.GetTempPath(), "co-test-" + Guid.NewGuid().ToString("N"));
        private readonly Connection m_connection;
        private readonly COServices m_co = COServices.Instance;

        public ChangeOrderServicesTests()
        {
            Environment.SetEnvironmentVariable(DocumentStore.DataFolderSetting, m_dataFolder);
            m_connection = LogIn(DocumentStore.AdministratorName);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable(DocumentStore.DataFolderSetting, null);
            if (Directory.Exists(m_dataFolder))
                Directory.Delete(m_dataFolder, true);
        }

        private static Connection LogIn(string user)
        {
            LogInResult result = ConnectionManager.LogIn("localhost", DocumentStore.DefaultVaultName, user, "", AuthenticationFlags.Standard, null);
            Assert.True(result.Success);
            return result.Connection;
        }

        /// <summary>A second user of the store (the stand-in has no user administration).</summary>
        private static Connection AddUser(string name)
        {
            DocumentStore.Write(d => { d.Users.Add(new StoreUser { Id = d.NewId(), Name = name, Password = "" }); return true; });
            return LogIn(name);
        }

        private Autodesk.Connectivity.WebServices.File AddFile(string name)
        {
            DocumentService documents = m_connection.WebServiceManager.DocumentService;
            return documents.AddFile(documents.GetFolderRoot().Id, name, "", DateTime.Now, new long[0], new string[0],
                new long[0], new string[0], null, FileClassification.None, false, new byte[] { 1 });
        }

        private Item AddItem(string title)
        {
            ItemService items = m_connection.WebServiceManager.ItemService;
            Item item = items.AddItemRevision(0);
            item.Title = title;
            return items.UpdateAndCommitItems(new[] { item }).Single();
        }

        private ChangeOrder Create(string title, IEnumerable<long> items = null, IEnumerable<long> attached = null, IEnumerable<long> files = null)
        {
            ChangeOrder draft = m_co.NewChangeOrder(m_connection);
            return m_co.AddChangeOrder(m_connection, draft.Routing.Id, draft.Number, title, "", draft.ApprovalDeadline,
                items, attached, files, null);
        }

        private ChangeOrder Do(ChangeOrder co, string activityName, Connection connection = null, string comment = null)
        {
            connection = connection ?? m_connection;
            co = m_co.GetChangeOrderById(connection, co.Id);
            Activity activity = co.Activities.First(a => a.Name == activityName);
            co = m_co.BeginChangeOrderActivity(connection, co.Id, activity.Id, co.StateId, co.StateEnteredDate);
            List<Message> comments = new List<Message>();
            if (comment != null)
                comments.Add(new Message(connection.UserName, connection.UserID) { Title = activityName, Content = comment });
            return m_co.CompleteChangeOrderActivity(connection, co.Id, activity.Id, co.StateId, co.StateEnteredDate, comments);
        }

        [Fact]
        public void CreateChangeOrderWithItemsFilesAndAttachments()
        {
            Item item = AddItem("bracket");
            var file = AddFile("bracket.ipt");
            var attachment = AddFile("request.pdf");

            ChangeOrder draft = m_co.NewChangeOrder(m_connection);
            Assert.Equal("Default", draft.Routing.Name);
            ChangeOrder co = Create("New bracket", new[] { item.MasterId }, new[] { attachment.MasterId }, new[] { file.MasterId });

            ChangeOrder read = m_co.GetChangeOrderByNumber(m_connection, co.Number);
            Assert.Equal(co.Id, read.Id);
            Assert.Equal("Create", read.StateName);
            Assert.Equal(new[] { item.MasterId }, read.AssociatedItemMasterIds);
            Assert.Equal(new[] { item.Id }, read.ItemIterationIds);
            Assert.Equal(new[] { file.MasterId }, read.AssociatedFileMasterIds);
            Assert.Equal(new[] { attachment.MasterId }, read.AttachedFileMasterIds);
            // Where used in change orders, from the file and the item.
            Assert.False(m_co.GetChangeOrderFilesByFileMasterId(m_connection, file.MasterId).Single().IsAttachment);
            Assert.True(m_co.GetChangeOrderFilesByFileMasterId(m_connection, attachment.MasterId).Single().IsAttachment);
            Assert.Equal(co.Id, m_co.GetChangeOrderItemRevisionsByItemId(m_connection, item.MasterId).Single().ChangeOrder.Id);
            // A second order cannot take the same number.
            Assert.Throws<SoapException>(() => m_co.AddChangeOrder(m_connection, draft.Routing.Id, co.Number, "again", "",
                draft.ApprovalDeadline, null, null, null, null));
        }

        [Fact]
        public void RouteThroughWorkflowToClosedAndReopen()
        {
            ChangeOrder co = Create("Route me");
            co = Do(co, "Submit To Open");
            Assert.Equal("Open", co.StateName);
            co = Do(co, "Submit", comment: "please review");
            Assert.Equal("Submitted", co.StateName);
            Assert.Equal(DocumentStore.AdministratorName, co.SubmittedByUserName);
            co = Do(co, "Review", comment: "looks right");
            co = Do(co, "Submit For Approval");
            Assert.Equal("Final Approval", co.StateName);
            co = Do(co, "Approve");
            Assert.Equal("Approved", co.StateName);
            co = Do(co, "Set Effectivity");
            Assert.Equal("Closed", co.StateName);
            Assert.Equal(new[] { "Re-Open" }, co.Activities.Select(a => a.Name).ToArray());
            co = Do(co, "Re-Open");
            Assert.Equal("Open", co.StateName);

            var history = m_co.GetChangeOrderActivityHistory(m_connection, co.Id);
            Assert.Equal(new[] { "Submit To Open", "Submit", "Review", "Submit For Approval", "Approve", "Set Effectivity", "Re-Open" }, history.Select(h => h.DispName).ToArray());
            Assert.Equal(new[] { "Create", "Open", "Submitted", "Submitted", "Final Approval", "Approved", "Closed" }, history.Select(h => h.StateDisplayName).ToArray());
            WorkflowInfo info = m_co.GetWorkflowInfo(m_connection, co.Workflow.Id);
            Assert.Equal("Submitted", info.StateDisplayName("Submitted"));
            Assert.Equal(string.Empty, info.StateDisplayName("Check"));
        }

        [Fact]
        public void RejectReworkWithdrawFastTrackAndCancel()
        {
            ChangeOrder co = Do(Do(Do(Create("Reject me"), "Submit To Open"), "Submit"), "Submit For Approval");
            co = Do(co, "Reject", comment: "wrong part");
            Assert.Equal("Rejected", co.StateName);
            co = Do(co, "Re-Work");
            co = Do(co, "Submit");
            co = Do(co, "Withdraw");
            Assert.Equal("Open", co.StateName);
            co = Do(co, "Fast Track Approve");
            Assert.Equal("Approved", co.StateName);
            co = Do(co, "Cancel");
            Assert.Equal("Cancelled", co.StateName);
        }

        [Fact]
        public void ActivityOnStaleStateIsRefusedAndCancelKeepsState()
        {
            ChangeOrder co = Do(Create("Stale"), "Submit To Open");
            Activity submit = co.Activities.Single(a => a.Name == "Submit");
            m_co.BeginChangeOrderActivity(m_connection, co.Id, submit.Id, co.StateId, co.StateEnteredDate);
            co = m_co.CancelChangeOrderActivity(m_connection, co.Id, submit.Id);
            Assert.Equal("Open", co.StateName);

            ChangeOrder seen = co;
            Do(co, "Submit");
            // The user acts on what the grid showed before someone else moved the order on.
            Assert.Throws<SoapException>(() => m_co.BeginChangeOrderActivity(m_connection, seen.Id, submit.Id, seen.StateId, seen.StateEnteredDate));
        }

        [Fact]
        public void RoutingRolesDecideWhoMayAct()
        {
            // Created before the store's first change-order call, so the default routing gives the user every role.
            Connection reviewer = AddUser("Reviewer1");
            RoutingMembers defaults = m_co.GetRoutingMembersByRoutingId(m_connection, m_co.GetRoutings(m_connection).Single().Id);
            long reviewerRole = defaults.RoleDefs.Single(r => r.RoleName == "Reviewer").RoleId;
            Routing review = m_co.AddRouting(m_connection, "Review only", false, new[]
            {
                new RoutingRoleMap { UserId = m_connection.UserID, RoleIds = defaults.RoleDefs.Select(r => r.RoleId).ToArray() },
                new RoutingRoleMap { UserId = reviewer.UserID, RoleIds = new[] { reviewerRole } },
            });

            ChangeOrder draft = m_co.NewChangeOrder(m_connection);
            ChangeOrder co = m_co.AddChangeOrder(m_connection, review.Id, draft.Number, "Roles", "", draft.ApprovalDeadline, null, null, null, null);
            co = Do(Do(co, "Submit To Open"), "Submit");

            Assert.Equal(new[] { "Review" }, m_co.GetChangeOrderById(reviewer, co.Id).Activities.Select(a => a.Name).ToArray());
            ChangeOrderMgr.Instance.Connection = reviewer;
            WorkListManager.Instance.Reload();
            Assert.Equal(new[] { co.Id }, WorkListManager.Instance.ChangeOrders.Keys.ToArray());
            co = Do(co, "Submit For Approval");
            Assert.Empty(m_co.GetChangeOrderById(reviewer, co.Id).Activities);
            Activity approve = co.Activities.Single(a => a.Name == "Approve");
            Assert.Throws<SoapException>(() => m_co.BeginChangeOrderActivity(reviewer, co.Id, approve.Id, co.StateId, co.StateEnteredDate));

            // The administrator gives the reviewer the approver role on this order.
            long approverRole = defaults.RoleDefs.Single(r => r.RoleName == "Approver").RoleId;
            m_co.AlterRoutingMembers(m_connection, review.Id, co.Id, new[] { new RoutingRoleMap { UserId = reviewer.UserID, RoleIds = new[] { approverRole } } }, null);
            Assert.Equal("Approved", Do(co, "Approve", reviewer).StateName);
            Assert.Equal(2, m_co.GetRoutingMembersByChangeOrderId(m_connection, co.Id).Members.Single(m => m.UserId == reviewer.UserID).RoleIds.Length);
        }

        [Fact]
        public void CommentsWithRepliesAndAttachments()
        {
            var markup = AddFile("markup.dwf");
            ChangeOrder co = Create("Comments");
            // The comments board sends what was written on it since it was read.
            MessageBoard draft = co.MsgBoard(m_connection);
            draft.CreateMessage(new Message(m_connection.UserName, m_connection.UserID) { Title = "Question", Content = "Which bolt?", AttachFileIds = { markup.Id } });
            Message root = m_co.AddComment(m_connection, co.Id, draft.NewMessages, new List<MessageEmail>()).Single();
            MessageBoard reread = m_co.GetChangeOrderById(m_connection, co.Id).MsgBoard(m_connection);
            reread.ReplyMessage(reread.RootMessages.Single(), new Message(m_connection.UserName, m_connection.UserID) { Content = "M8" });
            m_co.AddComment(m_connection, co.Id, reread.NewMessages, new List<MessageEmail>());

            MessageBoard board = m_co.GetChangeOrderById(m_connection, co.Id).MsgBoard(m_connection);
            Message read = board.RootMessages.Single();
            Assert.Equal("Which bolt?", read.Content);
            Assert.Equal("Create", read.State);
            Assert.Equal(new[] { markup.Id }, read.AttachFileIds);
            Assert.Equal("M8", read.ChildMessages.Single().Content);
            // A reply to a comment of no order, or an attachment that is no file, is refused.
            Assert.Throws<SoapException>(() => m_co.AddComment(m_connection, co.Id, new List<Message> { new Message("x", 1) { ParentID = 999999 } }, null));
            Assert.Throws<SoapException>(() => m_co.AddComment(m_connection, co.Id, new List<Message> { new Message("x", 1) { AttachFileIds = { 999999 } } }, null));
        }

        [Fact]
        public void MarkupAttachesFilesIntoTheConfiguredFolder()
        {
            var markup = AddFile("markup.dwf");
            ChangeOrder co = Create("Markup");
            DocumentService documents = m_connection.WebServiceManager.DocumentService;
            Folder markups = documents.AddFolder("Markups", documents.GetFolderRoot().Id, false);

            Assert.Equal(ChangeOrderMarkupFolderConfig.None, m_co.GetChangeOrderMarkupFolderConfiguration(m_connection));
            m_co.SetChangeOrderMarkupFolderConfiguration(m_connection, ChangeOrderMarkupFolderConfig.Configure);
            m_co.SetChangeOrderMarkupFolderId(m_connection, markups.Id);
            // The detail form asks under another name for the same setting.
            Assert.Equal(ChangeOrderMarkupFolderConfig.Changeorder, m_co.GetChangeOrderMarkupFolderConfiguration(m_connection));
            Assert.Equal(markups.Id, m_co.GetChangeOrderMarkupFolderId(m_connection));

            MessageBoard board = co.MsgBoard(m_connection);
            board.CreateMessage(new Message(m_connection.UserName, m_connection.UserID) { Content = "see markup" });
            m_co.AddMarkup(m_connection, co.Id, new List<long> { markup.MasterId }, board.NewAddServerState, new List<MessageEmail>());
            ChangeOrder read = m_co.GetChangeOrderById(m_connection, co.Id);
            Assert.Equal(new[] { markup.MasterId }, read.AttachedFileMasterIds);
            Assert.Equal("see markup", read.MsgBoard(m_connection).RootMessages.Single().Content);
        }

        [Fact]
        public void EditAddsAndRemovesRecordsAndLocksOutOthers()
        {
            Connection other = AddUser("Other");
            Item item = AddItem("shaft");
            var file = AddFile("shaft.ipt");
            ChangeOrder co = Create("Edit me", files: new[] { file.MasterId });
            ChangeOrderMgr manager = ChangeOrderMgr.Instance;
            manager.Connection = m_connection;

            co = manager.EditChangeOrder(co.Id);
            Assert.True(co.Locked);
            Assert.Throws<SoapException>(() => m_co.EditChangeOrder(other, co.Id));
            // The detail form sends what it added and removed.
            co = manager.UpdateChangeOrder(co.Id, co.Number, "Edited", co.Description, co.ApprovalDeadline,
                new[] { item.MasterId }, null, null, null, null, new[] { file.MasterId }, null, null, null, null,
                new List<Message>(), new List<MessageEmail>(), co.Routing.Id, null, null);
            Assert.Equal(new[] { item.MasterId }, co.AssociatedItemMasterIds);
            Assert.Empty(co.AssociatedFileMasterIds);
            manager.UndoEditChangeOrder(co.Id);
            Assert.Equal("Edited", m_co.EditChangeOrder(other, co.Id).Title);
            // An order in edit by someone else can't be updated or deleted, except unconditionally.
            Assert.Throws<SoapException>(() => m_co.UpdateChangeOrder(m_connection, co, null));
            Assert.Throws<SoapException>(() => manager.DeleteChangeOrder(co));
            m_co.DeleteChangeOrdersUnconditional(m_connection, new[] { co.Id });
            Assert.Empty(m_co.GetAllChangeOrders(m_connection));
        }

        [Fact]
        public void AdminRestrictsSubmitAndSetsTheNotificationTemplate()
        {
            ItemService items = m_connection.WebServiceManager.ItemService;
            Item item = items.AddItemRevision(0);
            item.LfCycStateId = 42;
            item = items.UpdateAndCommitItems(new[] { item }).Single();
            ChangeOrder co = Do(Create("Restricted", new[] { item.MasterId }), "Submit To Open");

            ChangeOrderService service = m_connection.WebServiceManager.ChangeOrderService;
            service.SetDisallowedItemLifeCycleStatesForSubmitActivities(new long[] { 42 });
            service.SetDisallowedLifeCycleStatesForSubmitActivitiesEnabled("ITEM", true);
            Assert.Throws<SoapException>(() => Do(co, "Submit"));
            service.SetDisallowedLifeCycleStatesForSubmitActivitiesEnabled("ITEM", false);
            Assert.Equal("Submitted", Do(co, "Submit").StateName);

            Assert.Contains(co.Number, m_co.GetDefaultForumMessageEmailMessage(m_connection, co.Id, co.Number, "Open", true).Subject);
            service.SaveEmailTemplate("CO " + ChangeOrderServiceBase.NumberField, "now " + ChangeOrderServiceBase.StateField, null, null, null);
            EmailMsg mail = m_co.GetDefaultForumMessageEmailMessage(m_connection, co.Id, co.Number, "Submitted", true);
            Assert.Equal("CO " + co.Number, mail.Subject);
            Assert.Equal("now Submitted", mail.Body);
        }
    }
}
