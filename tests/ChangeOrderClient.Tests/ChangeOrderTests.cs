/*
 * UI tests of change orders. Each test gets a new UiSession running the application against a
 * server seeded with one file, part.ipt, in the root folder. The session signs in as Administrator
 * and waits for the connection and main view. A second WebServiceManager talks straight to the
 * server to read orders, states, comments, associations and settings. Helpers drive the UI the way
 * a user would: menu clicks, dialogs found by name, comment dialogs answered, and protected mouse
 * handlers raised by reflection. Calls whose result is needed use OnUi, while clicks that open a
 * dialog the test then waits for go through PostOnUi. The order moves from Create to Open on its
 * first Submit, then to Submitted and Final Approval on later Submits.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.Connectivity.WebServices;
using Autodesk.Connectivity.WebServices.Store;
using Autodesk.Connectivity.WebServicesTools;
using Connectivity.Explorer.ChangeOrderFW;
using Connectivity.Explorer.ChangeOrderFW.Admin;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.ChangeOrderObjects;
using Connectivity.Services.ChangeOrder;
using Connectivity.Explorer.DocumentPS;
using Connectivity.Explorer.Framework;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraNavBar;
using ExplorerClient.Tests;
using Xunit;
using Professional = Connectivity.Application.Product.ApplicationClass;
using static ExplorerClient.Tests.UiSession;

namespace ChangeOrderClient.Tests
{
    /// <summary> Change orders (092) in the signed-in Professional edition, one session per test. </summary>
    public partial class ChangeOrderTests : IDisposable
    {
        /// <summary>
        /// The seed adds part.ipt to the root folder with one byte of content and no
        /// classification.
        /// </summary>
        private readonly UiSession m_session = UiSession.Run(icon => new Professional(icon), documents =>
            documents.AddFile(documents.GetFolderRoot().Id, "part.ipt", null, DateTime.Now, null, null, null, null, null, FileClassification.None, false, new byte[] { 1 }));
        private readonly WebServiceManager m_server;

        public ChangeOrderTests()
        {
            m_session.SignInWith("Administrator", "");
            // Waits until both the connection and the main view exist before any test opens a
            // menu.
            m_session.WaitUntil(() => m_session.App.GetVdfConnection() != null && m_session.App.ExplorerForm.ViewControl != null);
            // A separate connection with the same credentials, used only to read and change server
            // state.
            m_server = new WebServiceManager(new UserPasswordCredentials("localhost", "Vault", "Administrator", ""));
        }

        public void Dispose()
        {
            m_server.Dispose();
            m_session.Dispose();
        }

        /// <summary> Actions > New Change Order, then the dialog's Save (as its toolbar button runs it); the dialog stays open. </summary>
        private CODetailForm CreateAndSave()
        {
            // Saves through the dialog's SaveForm and waits until the server holds at least one
            // order. The dialog stays open and is returned for further commands.
            m_session.ClickMenu("ActionsHeader", "CO.Create");
            CODetailForm form = (CODetailForm)m_session.WaitForForm("CODetailForm");
            m_session.PostOnUi(() => form.SaveForm());
            m_session.WaitUntil(() => m_server.ChangeOrderService.GetAllChangeOrders().Length > 0);
            return form;
        }

        /// <summary> A new order's dialog closed before any save leaves no order and no error (the dialog is disposed). </summary>
        [Fact]
        public void Create_ClosedBeforeSavingLeavesNoOrder()
        {
            m_session.ClickMenu("ActionsHeader", "CO.Create");
            CODetailForm form = (CODetailForm)m_session.WaitForForm("CODetailForm");
            // Close runs on the UI thread, and the test waits for disposal before checking that
            // the server has no order.
            m_session.OnUi(() => form.Close());
            m_session.WaitUntil(() => form.IsDisposed);
            Assert.Empty(m_server.ChangeOrderService.GetAllChangeOrders());
        }

        /// <summary> A new order's dialog (Create state) shows its tool bar's Approve as the command's state says: disabled. </summary>
        [Fact]
        public void Approve_InANewOrdersDialog_IsDisabled()
        {
            m_session.ClickMenu("ActionsHeader", "CO.Create");
            CODetailForm form = (CODetailForm)m_session.WaitForForm("CODetailForm");
            // Polls until the toolbar item named "CO.Approve" reads as disabled. The test fails if
            // that never happens.
            m_session.WaitUntil(() => m_session.OnUi(() => !form.BarManager.Items.Cast<BarItem>().First(i => i.Name == "CO.Approve").Enabled));
        }

        private ChgOrder Stored()
        {
            // Single throws unless the server holds exactly one order, so helpers built on it
            // assume a single order.
            return m_server.ChangeOrderService.GetAllChangeOrders().Single();
        }

        private string StateName()
        {
            ChgOrder co = Stored();
            // Resolves the order's state id to a name through the states of the order's own
            // workflow.
            return m_server.ChangeOrderService.GetWorkflowStates(co.WorkflowId).First(s => s.Id == co.StateId).Name;
        }

        /// <summary> Answers the activity's comment dialog with the title. </summary>
        private void AnswerComment(string title)
        {
            Form comment = m_session.WaitForForm("CommentActionDialog");
            // Fills the title box and clicks OK on the UI thread, then waits until the dialog is
            // hidden.
            m_session.OnUi(() => comment.Controls.Find("m_textTitle", true)[0].Text = title);
            m_session.OnUi(() => ((Button)comment.Controls.Find("m_OkButton", true)[0]).PerformClick());
            m_session.WaitUntil(() => !comment.Visible);
        }

        /// <summary> Presses a command of the change-order dialog's tool bar and answers its comment dialog. </summary>
        private void RunWithComment(CODetailForm form, string commandId, string title)
        {
            // Posted, because the click opens the comment dialog, which AnswerComment waits for
            // next.
            m_session.PostOnUi(() => form.BarManager.Items.Cast<BarItem>().First(i => i.Name == commandId).PerformClick());
            AnswerComment(title);
        }

        /// <summary> Shows the change-order list in the main window (as the change-order group's tree does), with its order selected. </summary>
        private void ShowList()
        {
            // Navigating to the change-order list is enough; the wait ends once the list has an
            // order selected.
            m_session.OnUi(() => m_session.App.ExplorerForm.Navigate(new COMaster(), null));
            m_session.WaitUntil(() => m_session.App.ExplorerForm.ViewControl.SelectionSet.GetSingleSelection() is ChangeOrderExplorerObject);
        }

        /// <summary> Runs an Actions command on the order selected in the list and answers its comment dialog. </summary>
        private void RunFromList(string commandId, string title)
        {
            ShowList();
            m_session.ClickMenu("ActionsHeader", commandId);
            AnswerComment(title);
        }

        /// <summary> A new order submitted from its dialog to Open, then from the list to Submitted. </summary>
        private void ToSubmitted()
        {
            // The Submit from the dialog moves the new order from Create to Open, and the Submit
            // from the list moves it from Open to Submitted.
            RunWithComment(CreateAndSave(), "CO.Submit", "ready");
            m_session.WaitUntil(() => StateName() == "Open");
            RunFromList("CO.Submit", "please review");
            m_session.WaitUntil(() => StateName() == "Submitted");
        }

        /// <summary> A submitted order, then submitted from the list for approval. </summary>
        private void ToFinalApproval()
        {
            ToSubmitted();
            // A third Submit moves the order from Submitted to Final Approval.
            RunFromList("CO.Submit", "reviewed");
            m_session.WaitUntil(() => StateName() == "Final Approval");
        }

        [Fact]
        public void ApproveCloseAndReopen_FromTheList()
        {
            // Approve, Close and Reopen run in turn, and Reopen brings the order back to Open.
            ToFinalApproval();
            RunFromList("CO.Approve", "approved");
            m_session.WaitUntil(() => StateName() == "Approved");
            RunFromList("CO.Close", "in effect");
            m_session.WaitUntil(() => StateName() == "Closed");
            RunFromList("CO.Reopen", "one more change");
            m_session.WaitUntil(() => StateName() == "Open");
        }

        /// <summary> Whether the Actions entry is enabled when the menu opens on the order selected in the list. </summary>
        private bool EnabledOnList(string commandId)
        {
            ShowList();
            return EnabledInActions(commandId);
        }

        /// <summary> Whether the Actions entry is enabled when the menu opens. </summary>
        private bool EnabledInActions(string commandId)
        {
            return m_session.OnUi(() =>
            {
                ToolStripMenuItem actions = (ToolStripMenuItem)m_session.App.ExplorerForm.MainMenu.Items["ActionsHeader"];
                // The menu is opened so that it refreshes its items' enabled state. The state is
                // read while the menu is open, then the menu is hidden again.
                actions.ShowDropDown();
                bool enabled = actions.DropDownItems[commandId].Enabled;
                actions.HideDropDown();
                return enabled;
            });
        }

        [Fact]
        public void Approve_IsOfferedOnlyToAUserWithTheApproverRole()
        {
            ToFinalApproval();
            Assert.True(EnabledOnList("CO.Approve"));
            // A user added after the order was routed holds no role on it (the stand-in has no user administration).
            DocumentStore.Write(d => { d.Users.Add(new StoreUser { Id = d.NewId(), Name = "Reviewer", Password = "" }); return true; });
            m_session.OnUi(() => ((Connectivity.Application.VaultBase.ApplicationClass)m_session.App).SignOut());
            // Posted, because signing in shows a dialog that SignInWith then answers as
            // "Reviewer".
            m_session.PostOnUi(() => ((Connectivity.Application.VaultBase.ApplicationClass)m_session.App).SignIn(false));
            m_session.SignInWith("Reviewer", "");
            // Waits until the connection's user name has changed, so the next menu check sees the
            // new user's rights.
            m_session.WaitUntil(() => m_session.App.GetVdfConnection() != null && m_session.App.GetVdfConnection().UserName == "Reviewer");
            Assert.False(EnabledOnList("CO.Approve"));
        }

        [Fact]
        public void Reject_FromTheListWithTheReason()
        {
            ToFinalApproval();
            RunFromList("CO.Reject", "wrong part");
            m_session.WaitUntil(() => StateName() == "Rejected");
            // The reject reason is stored as a comment whose Subject is the typed title.
            Assert.Contains("wrong part", m_server.ChangeOrderService.GetCommentsByChangeOrderId(Stored().Id).Select(m => m.Subject));
        }

        [Fact]
        public void Review_ACommentAddedFromTheEditDialogIsKeptWithItsState()
        {
            ToSubmitted();
            ShowList();
            m_session.ClickMenu("ActionsHeader", "CO.Edit");
            RunWithComment((CODetailForm)m_session.WaitForForm("CODetailForm"), "CO.AddComment", "looks right");
            // Three comments are expected: "ready" and "please review" from the two Submits, plus
            // the review.
            m_session.WaitUntil(() => m_server.ChangeOrderService.GetCommentsByChangeOrderId(Stored().Id).Length == 3);
            Msg review = m_server.ChangeOrderService.GetCommentsByChangeOrderId(Stored().Id).Single(m => m.Subject == "looks right");
            // The comment records the state it was added in, and adding it leaves the order in
            // Submitted.
            Assert.Equal("Submitted", review.StateName);
            Assert.Equal("Submitted", StateName());
        }

        /// <summary> Edit on the order selected in the list, then a right-click on the first comment of the dialog's Comments tab; the comment menu is returned once shown. </summary>
        private ExplorerContextMenu EditAndRightClickTheFirstComment(out CODetailForm form, out DevExpress.XtraTreeList.TreeList tree)
        {
            // C# lambdas cannot capture out parameters, so the form and tree are also held in
            // locals that the lambdas use.
            ShowList();
            m_session.ClickMenu("ActionsHeader", "CO.Edit");
            CODetailForm dialog = form = (CODetailForm)m_session.WaitForForm("CODetailForm");
            COCommentsBoardControl board = m_session.OnUi(() => dialog.TabControl.CommentsControl.MessageBoardControl);
            DevExpress.XtraTreeList.TreeList comments = tree = m_session.OnUi(() => Descendants(board).OfType<DevExpress.XtraTreeList.TreeList>().First());
            m_session.OnUi(() =>
            {
                DevExpress.XtraTab.XtraTabPage page = Descendants(dialog).OfType<DevExpress.XtraTab.XtraTabPage>().First(p => p.Name == "m_commentsPage");
                ((DevExpress.XtraTab.XtraTabControl)page.Parent).SelectedTabPage = page;
            });
            m_session.WaitUntil(() => m_session.OnUi(() => comments.Nodes.Count) > 0);
            // Focus is cleared before the first node is set, so the focused node always changes
            // and its handlers run.
            m_session.OnUi(() => { comments.Focus(); comments.FocusedNode = null; comments.FocusedNode = comments.Nodes[0]; });
            // Raises the protected OnMouseUp with a right click at (5,5) on the tree's inner
            // TreeView, as the control receives a real click.
            m_session.PostOnUi(() => typeof(Control).GetMethod("OnMouseUp", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(Descendants(comments).OfType<TreeView>().Single(), new object[] { new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0) }));
            // The menu shown is the default context menu configured for comment objects, and the
            // wait ends once it is visible.
            ExplorerContextMenu menu = Connectivity.Common.CommonApp.Instance.ContextManager
                .GetDefaultConfiguration<ExplorerContextMenu>(typeof(Connectivity.Explorer.ChangeOrderObjects.Forum.MessageExplorerObject))[0];
            m_session.WaitUntil(() => m_session.OnUi(() => menu.Visible));
            return menu;
        }

        [Fact]
        public void Reply_FromTheCommentsRightClickMenu_IsStoredUnderTheComment()
        {
            RunWithComment(CreateAndSave(), "CO.Submit", "ready");
            m_session.WaitUntil(() => StateName() == "Open");
            CODetailForm form;
            DevExpress.XtraTreeList.TreeList tree;
            ExplorerContextMenu menu = EditAndRightClickTheFirstComment(out form, out tree);
            // Column 0 of the first node holds the comment's title.
            Assert.Equal("ready", m_session.OnUi(() => tree.Nodes[0].GetValue(0)));
            m_session.PostOnUi(() => menu.LinksPersistInfo.Cast<LinkPersistInfo>().First(l => l.Item.Caption == "Reply...").Item.PerformClick());
            AnswerComment("agreed");
            // The reply first appears as a child node of the comment; it reaches the server only
            // on SaveForm.
            m_session.WaitUntil(() => tree.Nodes[0].Nodes.Count == 1);
            m_session.PostOnUi(() => form.SaveForm());
            m_session.WaitUntil(() => m_server.ChangeOrderService.GetCommentsByChangeOrderId(Stored().Id).Length == 2);
            Msg[] comments = m_server.ChangeOrderService.GetCommentsByChangeOrderId(Stored().Id);
            // The reply's ParMsgId is the id of the comment it answers.
            Assert.Equal(comments.Single(m => m.Subject == "ready").Id, comments.Single(m => m.Subject == "agreed").ParMsgId);
        }

        /// <summary> A reply's typed text stays when the replied comment, too long to quote, is brought in with the original-message button. </summary>
        [Fact]
        public void Reply_TheTypedTextStaysWhenALongCommentIsBroughtIn()
        {
            CODetailForm created = CreateAndSave();
            m_session.PostOnUi(() => created.BarManager.Items.Cast<BarItem>().First(i => i.Name == "CO.Submit").PerformClick());
            Form first = m_session.WaitForForm("CommentActionDialog");
            // Gives the first comment a body of 3790 characters.
            m_session.OnUi(() => first.Controls.Find("m_textComment", true)[0].Text = new string('x', 3790));
            AnswerComment("ready");
            m_session.WaitUntil(() => StateName() == "Open");
            CODetailForm form;
            DevExpress.XtraTreeList.TreeList tree;
            ExplorerContextMenu menu = EditAndRightClickTheFirstComment(out form, out tree);
            m_session.PostOnUi(() => menu.LinksPersistInfo.Cast<LinkPersistInfo>().First(l => l.Item.Caption == "Reply...").Item.PerformClick());
            Form reply = m_session.WaitForForm("CommentActionDialog");
            Control text = m_session.OnUi(() => reply.Controls.Find("m_textComment", true)[0]);
            m_session.OnUi(() => text.Text = "agreed");
            m_session.OnUi(() => ((Button)reply.Controls.Find("m_originalMsgButton", true)[0]).PerformClick());
            // The original-message button must leave the reply's typed text unchanged.
            Assert.Equal("agreed", m_session.OnUi(() => text.Text));
        }

        /// <summary> The comment menu's Add Comment (the Review activity, as on the dialog's tool bar) acts on the dialog's order: enabled once submitted, and the comment is stored. </summary>
        [Fact]
        public void AddComment_FromTheCommentsRightClickMenuOfASubmittedOrderIsStored()
        {
            ToSubmitted();
            CODetailForm form;
            DevExpress.XtraTreeList.TreeList tree;
            // The item is looked up by caption in the menu's links. It must already be enabled on
            // a submitted order.
            BarItem add = EditAndRightClickTheFirstComment(out form, out tree).LinksPersistInfo.Cast<LinkPersistInfo>().First(l => l.Item.Caption == "Add Comment...").Item;
            Assert.True(m_session.OnUi(() => add.Enabled));
            m_session.PostOnUi(() => add.PerformClick());
            AnswerComment("looks right");
            m_session.WaitUntil(() => m_server.ChangeOrderService.GetCommentsByChangeOrderId(Stored().Id).Any(m => m.Subject == "looks right"));
        }

        /// <summary> A state's summary (the Status tab's double-click) dates it by the step that left it: Open by the Submit to Submitted. </summary>
        [Fact]
        public void StatusSummary_DatesAStateByTheStepThatLeftIt()
        {
            RunWithComment(CreateAndSave(), "CO.Submit", "ready");
            m_session.WaitUntil(() => StateName() == "Open");
            // The summary shows whole seconds: the Submit is a second after the order entered Open.
            System.Threading.Thread.Sleep(1100);
            RunFromList("CO.Submit", "please review");
            m_session.WaitUntil(() => StateName() == "Submitted");
            long id = Stored().Id;
            // Builds the summary dialog for state "Open" directly from the order's activity
            // history, routing members and workflow.
            string[] summary = m_session.OnUi(() =>
            {
                var connection = ChangeOrderMgr.Instance.Connection;
                var co = ChangeOrderMgr.Instance.GetChangeOrderById(id, true);
                var history = COServices.Instance.GetChangeOrderActivityHistory(connection, id);
                using (StatusSummaryDialog dialog = new StatusSummaryDialog(history, "Open", co,
                    ChangeOrderMgr.Instance.GetRoutingMembersByChangeOrderId(id), COServices.Instance.GetWorkflowInfo(connection, co.Workflow.Id)))
                    return new[] { Descendants(dialog).OfType<RichTextBox>().Single().Text, "Date: " + history.Single(h => h.DispName == "Submit").ExecTime };
            });
            Assert.Contains(summary[1], summary[0]);
        }

        /// <summary> The tree of the worklist panel in the navigation pane's first group (All Folders). </summary>
        private TreeView WorklistTree()
        {
            // The first navigation group is reached through the enumerator. Its Tag holds the
            // explorer group, whose single worklist control holds the tree.
            System.Collections.IEnumerator groups = m_session.App.ExplorerForm.NavigationControl.Groups;
            groups.MoveNext();
            ExplorerNavBarControl.Group group = (ExplorerNavBarControl.Group)((NavBarGroup)groups.Current).Tag;
            COWorklistControl worklist = group.Panels.Cast<ExplorerCustomNavPane.CustomNavItem>().Select(p => p.ExplorerControl).OfType<COWorklistControl>().Single();
            return worklist.Controls.OfType<TreeView>().Single();
        }

        [Fact]
        public void Worklist_ListsTheOrdersThatNeedTheUsersActionAndOpensOneOnClick()
        {
            RunWithComment(CreateAndSave(), "CO.Submit", "ready");
            m_session.WaitUntil(() => StateName() == "Open");
            RunWithComment(CreateAndSave(), "CO.Submit", "ready too");
            // The later order is the one with the highest id.
            ChgOrder second = m_server.ChangeOrderService.GetAllChangeOrders().OrderBy(c => c.Id).Last();
            // Each order awaiting the user's action gets one worklist entry.
            m_session.WaitUntil(() => WorklistTree().Nodes.Count == 2);
            // An entry's text is the order number followed by " (due ".
            TreeNode entry = m_session.OnUi(() => WorklistTree().Nodes.Cast<TreeNode>().Single(n => n.Text.StartsWith(second.Num + " (due ")));
            // A mouse press on the entry, as the tree raises it.
            m_session.PostOnUi(() => typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(entry.TreeView, new object[] { new MouseEventArgs(MouseButtons.Left, 1, entry.Bounds.X + 1, entry.Bounds.Y + 1, 0) }));
            // The click must switch the main view to the change-order list with the second order
            // selected.
            m_session.WaitUntil(() => m_session.App.ExplorerForm.ViewControl is COMasterControl
                && m_session.App.ExplorerForm.ViewControl.SelectionSet.GetSingleSelection() is ChangeOrderExplorerObject selected && selected.ChangeOrder.Id == second.Id);
        }

        [Fact]
        public void Cancel_FromTheListAfterTheWarning()
        {
            RunWithComment(CreateAndSave(), "CO.Submit", "ready");
            m_session.WaitUntil(() => StateName() == "Open");
            ShowList();
            m_session.ClickMenu("ActionsHeader", "CO.Cancel");
            m_session.WaitUntil(() => Application.OpenForms.OfType<RollbackLifecycleForm>().Any(f => f.Visible));
            // Setting DialogResult on the modal warning closes it with OK. The comment dialog for
            // the cancel follows.
            m_session.PostOnUi(() => Application.OpenForms.OfType<RollbackLifecycleForm>().Single().DialogResult = DialogResult.OK);
            AnswerComment("not needed");
            m_session.WaitUntil(() => StateName() == "Cancelled");
        }

        /// <summary> Cancel declined at the warning: the order stays Open, with no activity left begun on it. </summary>
        [Fact]
        public void Cancel_DeclinedAtTheWarningLeavesNoActivityBegun()
        {
            RunWithComment(CreateAndSave(), "CO.Submit", "ready");
            m_session.WaitUntil(() => StateName() == "Open");
            ShowList();
            m_session.ClickMenu("ActionsHeader", "CO.Cancel");
            m_session.WaitUntil(() => Application.OpenForms.OfType<RollbackLifecycleForm>().Any(f => f.Visible));
            m_session.PostOnUi(() => Application.OpenForms.OfType<RollbackLifecycleForm>().Single().DialogResult = DialogResult.Cancel);
            // After the warning is declined, the stored ActivityUserId must return to 0 and the
            // state must stay Open.
            m_session.WaitUntil(() => Stored().ActivityUserId == 0);
            Assert.Equal("Open", StateName());
        }

        [Fact]
        public void Withdraw_FromTheListTakesTheSubmittedOrderBackToOpen()
        {
            ToSubmitted();
            RunFromList("CO.Withdraw", "not yet");
            m_session.WaitUntil(() => StateName() == "Open");
        }

        [Fact]
        public void FastTrack_FromTheListApprovesTheSubmittedOrder()
        {
            ToSubmitted();
            RunFromList("CO.FastTrack", "urgent");
            // Fast track moves a submitted order straight to Approved.
            m_session.WaitUntil(() => StateName() == "Approved");
        }

        [Fact]
        public void NewChangeOrder_SavedFromTheDialogIsStoredOnTheServer()
        {
            m_session.ClickMenu("ActionsHeader", "CO.Create");
            CODetailForm form = (CODetailForm)m_session.WaitForForm("CODetailForm");
            // The dialog's title holds the number given to the new order, which must be the number
            // stored.
            string number = m_session.OnUi(() => form.Text);
            m_session.PostOnUi(() => form.SaveForm());
            m_session.WaitUntil(() => m_server.ChangeOrderService.GetAllChangeOrders().Length > 0);
            Assert.Equal(number, Stored().Num);
        }

        [Fact]
        public void Submit_FromTheDialogOpensTheOrderWithTheComment()
        {
            CODetailForm form = CreateAndSave();
            RunWithComment(form, "CO.Submit", "ready");
            m_session.WaitUntil(() => StateName() == "Open");
            // The Submit's comment is the order's only comment.
            Assert.Equal("ready", m_server.ChangeOrderService.GetCommentsByChangeOrderId(Stored().Id).Single().Subject);
        }

        [Fact]
        public void EditRouting_FromTheListOpensTheOrdersRoutingWithItsParticipants()
        {
            RunWithComment(CreateAndSave(), "CO.Submit", "ready");
            ShowList();
            m_session.ClickMenu("ActionsHeader", "CO.EditRouting");
            Form form = m_session.WaitForForm("EditRoutingForm");
            // The expected name is that of the routing the stored order uses, found among the
            // routings of its workflow.
            string routing = m_server.ChangeOrderService.GetRoutingsByWorkflowId(Stored().WorkflowId).Single(r => r.Id == Stored().RoutingId).Name;
            m_session.WaitUntil(() => m_session.OnUi(() => Descendants(form).Single(c => c.Name == "m_routingCombo").Text) == routing);
            DevExpress.XtraGrid.GridControl participants = m_session.OnUi(() => Descendants(form).OfType<DevExpress.XtraGrid.GridControl>().Single(g => g.Name == "m_routingParticipantsGrid"));
            // A single participant, the signed-in Administrator, is expected.
            Assert.Equal(1, m_session.OnUi(() => ((DevExpress.XtraGrid.Views.Grid.GridView)participants.MainView).RowCount));
            m_session.OnUi(() => form.Close());
        }

        [Fact]
        public void RoutingTab_OfTheOrderDialogListsTheRoutingsParticipants()
        {
            CODetailForm form = CreateAndSave();
            DevExpress.XtraGrid.Views.Grid.GridView members = m_session.OnUi(() =>
            {
                DevExpress.XtraTab.XtraTabPage page = Descendants(form).OfType<DevExpress.XtraTab.XtraTabPage>().First(p => p.Name == "m_routingPage");
                ((DevExpress.XtraTab.XtraTabControl)page.Parent).SelectedTabPage = page;
                // Selects the Routing tab on the UI thread, then returns its grid view for
                // polling.
                return (DevExpress.XtraGrid.Views.Grid.GridView)Descendants(page).OfType<DevExpress.XtraGrid.GridControl>().Single().MainView;
            });
            m_session.WaitUntil(() => m_session.OnUi(() => members.RowCount) == 1);
            Assert.Equal("Administrator", m_session.OnUi(() => members.GetRowCellValue(0, "UserName")));
            // The user and role columns take their captions after binding; the user id column is hidden.
            Assert.Equal(new[] { "User", "Roles" }, m_session.OnUi(() => Descendants(members.GridControl).OfType<DataGridView>().Single().Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).Select(c => c.HeaderText).ToArray()));
        }

        /// <summary> Selects the first file of the main view and saves a new order for it (Actions > Create for Record). </summary>
        private void CreateForTheFirstFile()
        {
            // Row handle 0 focuses the first row, the seeded part.ipt.
            m_session.OnUi(() => ((FolderViewControl)m_session.App.ExplorerForm.ViewControl).View.FocusedRowHandle = 0);
            m_session.ClickMenu("ActionsHeader", "CO.CreateForRecord");
            CODetailForm form = (CODetailForm)m_session.WaitForForm("CODetailForm");
            m_session.PostOnUi(() => form.SaveForm());
            m_session.WaitUntil(() => m_server.ChangeOrderService.GetAllChangeOrders().Length > 0);
        }

        /// <summary> Actions > Add to Change Order on the selection, picking the order listed first in the find window. </summary>
        private void AddToTheOrderPickedInTheFindWindow()
        {
            m_session.ClickMenu("ActionsHeader", "CO.AddToChangeOrder");
            AdvancedSearchForm find = null;
            m_session.WaitUntil(() => (find = Application.OpenForms.OfType<AdvancedSearchForm>().FirstOrDefault(f => f.Visible)) != null);
            // OK stays disabled until an order is picked in the results list.
            Assert.False(m_session.OnUi(() => ((Button)find.AcceptButton).Enabled));
            // Picks the first result and accepts on the UI thread.
            m_session.OnUi(() => { Descendants(find).OfType<ListBox>().Single().SelectedIndex = 0; ((Button)find.AcceptButton).PerformClick(); });
        }

        [Fact]
        public void AddToChangeOrder_TheSelectedFileIsAddedToTheOrderPickedInTheFindWindow()
        {
            CODetailForm created = CreateAndSave();
            m_session.OnUi(() => created.Close());
            m_session.OnUi(() => ((FolderViewControl)m_session.App.ExplorerForm.ViewControl).View.FocusedRowHandle = 0);
            AddToTheOrderPickedInTheFindWindow();
            m_session.WaitUntil(() => m_server.ChangeOrderService.GetAssociationsByChangeOrderId(Stored().Id).Length == 1);
            File part = m_server.DocumentService.GetLatestFilesByFolderId(m_server.DocumentService.GetFolderRoot().Id, false).Single();
            // The association is made by the file's MasterId, not by a version id.
            Assert.Equal(part.MasterId, m_server.ChangeOrderService.GetAssociationsByChangeOrderId(Stored().Id).Single().MasterId);
        }

        [Fact]
        public void AddToChangeOrder_ADoubleClickOnTheOrderInTheFindWindowAddsTheSelectedFileToIt()
        {
            CODetailForm created = CreateAndSave();
            m_session.OnUi(() => created.Close());
            m_session.OnUi(() => ((FolderViewControl)m_session.App.ExplorerForm.ViewControl).View.FocusedRowHandle = 0);
            m_session.ClickMenu("ActionsHeader", "CO.AddToChangeOrder");
            AdvancedSearchForm find = null;
            m_session.WaitUntil(() => (find = Application.OpenForms.OfType<AdvancedSearchForm>().FirstOrDefault(f => f.Visible)) != null);
            m_session.OnUi(() =>
            {
                ListBox results = Descendants(find).OfType<ListBox>().Single();
                results.SelectedIndex = 0;
                // The double-click alone must add the file; OK is never pressed.
                typeof(Control).GetMethod("OnDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(results, new object[] { EventArgs.Empty });
            });
            m_session.WaitUntil(() => m_server.ChangeOrderService.GetAssociationsByChangeOrderId(Stored().Id).Length == 1);
        }

        [Fact]
        public void AddToChangeOrder_TheItemSelectedInTheItemMasterIsAddedToTheOrder()
        {
            Item item = AddANewItemToANewOrder();
            Assert.Equal(item.MasterId, m_server.ChangeOrderService.GetAssociationsByChangeOrderId(Stored().Id).Single().MasterId);
        }

        /// <summary> Saves a new order, then adds to it, in the item master, an item saved on the server. </summary>
        private Item AddANewItemToANewOrder()
        {
            CODetailForm created = CreateAndSave();
            m_session.OnUi(() => created.Close());
            // The item is saved on the server (the item dialog's save is the item client's job).
            Item item = m_server.ItemService.UpdateAndCommitItems(new[] { m_server.ItemService.AddItemRevision(m_server.CategoryService.GetCategoriesByEntityClassId("ITEM", true)[0].Id) }).Single();
            m_session.OnUi(() => m_session.App.ExplorerForm.Navigate(new Connectivity.Explorer.Item.ItemMaster(), null));
            // The condition also selects the item. It is retried until the item master view exists
            // and SetSelection returns true.
            m_session.WaitUntil(() => m_session.App.ExplorerForm.ViewControl is Connectivity.Explorer.Item.ItemMasterControl master && master.SetSelection(
                new System.Collections.Generic.List<Connectivity.Explorer.Item.ItemRevisionExplorerObject> { new Connectivity.Explorer.Item.ItemRevisionExplorerObject(
                    Connectivity.Services.Item.ItemServices.Instance.GetTipItemRevision(m_session.App.GetVdfConnection(), item.MasterId, true)) }));
            AddToTheOrderPickedInTheFindWindow();
            m_session.WaitUntil(() => m_server.ChangeOrderService.GetAssociationsByChangeOrderId(Stored().Id).Length == 1);
            return item;
        }

        [Fact]
        public void AddRelatedItems_ReturnsTheChildNotYetOnTheOrderAndNotTheOneOnIt()
        {
            Connectivity.Services.Item.ItemServices items = Connectivity.Services.Item.ItemServices.Instance;
            var connection = m_session.App.GetVdfConnection();
            System.Func<string, Connectivity.Services.Item.ItemRevision> newItem = title =>
            {
                Connectivity.Services.Item.ItemRevision item = items.CreateItemRevision(connection, 0);
                item.Title = title;
                return items.UpdateAndCommitItems(connection, new System.Collections.Generic.List<Connectivity.Services.Item.ItemRevision> { item }).Single();
            };
            // Three items are made: frame becomes the parent, rail and bolt its children.
            Connectivity.Services.Item.ItemRevision parent = newItem("frame"), onOrder = newItem("rail"), notOnOrder = newItem("bolt");
            Connectivity.Services.Item.ItemRevision edit = items.EditItemRevision(connection, parent);
            // Both children are added to the frame's working bill of materials, at positions 1 and
            // 2.
            items.UpdateItemBOMAssociations(connection, edit.IterationID, new System.Collections.Generic.List<ItemAssocParam> {
                new ItemAssocParam { CldItemID = onOrder.IterationID, Quant = 1, IsIncluded = true, BOMOrder = 1, EditAct = BOMEditAction.ADD },
                new ItemAssocParam { CldItemID = notOnOrder.IterationID, Quant = 1, IsIncluded = true, BOMOrder = 2, EditAct = BOMEditAction.ADD } },
                Connectivity.Services.Item.BOMLinkAndRevisions.BOMViewEditOptions.WORKING);
            parent = items.UpdateAndCommitItems(connection, new System.Collections.Generic.List<Connectivity.Services.Item.ItemRevision> { edit }).Single();
            Connectivity.Services.ChangeOrder.ChangeOrder order = new Connectivity.Services.ChangeOrder.ChangeOrder();
            // The order already holds the frame and the rail.
            order.ItemIterationIds.AddRange(new[] { parent.IterationID, onOrder.IterationID });
            AddRelatedItemsForm form = m_session.OnUi(() => new AddRelatedItemsForm(order, parent, Connectivity.Explorer.ChangeOrderFW.ComponentMode.RELATIONMODE, new Connectivity.Explorer.Item.ItemDataMgr()));
            m_session.OnUi(() => form.Show());
            // Only bolt's master id is expected, as the child the order does not yet hold.
            Assert.Equal(new[] { notOnOrder.MasterID }, m_session.OnUi(() => form.GetAddedItemRevisions().Select(r => r.MasterID).ToArray()));
            m_session.OnUi(() => form.Close());
        }

        [Fact]
        public void GoToFolder_FromARecordOfTheOrderShowsTheFilesFolder()
        {
            CreateForTheFirstFile();
            CODetailForm form = (CODetailForm)m_session.WaitForForm("CODetailForm");
            ShowList();
            DevExpress.XtraGrid.GridControl records = m_session.OnUi(() =>
            {
                DevExpress.XtraTab.XtraTabPage page = Descendants(form).OfType<DevExpress.XtraTab.XtraTabPage>().First(p => p.Name == "m_associatedRecordsPage");
                ((DevExpress.XtraTab.XtraTabControl)page.Parent).SelectedTabPage = page;
                return Descendants(form.TabControl.RecordsTabControl).OfType<DevExpress.XtraGrid.GridControl>().Single();
            });
            DevExpress.XtraGrid.Views.Grid.GridView view = (DevExpress.XtraGrid.Views.Grid.GridView)records.MainView;
            m_session.WaitUntil(() => view.RowCount == 1);
            // Setting the focus to -1 first makes the move to row 0 a real change.
            m_session.OnUi(() => { view.FocusedRowHandle = -1; view.FocusedRowHandle = 0; });
            m_session.PostOnUi(() => typeof(Control).GetMethod("OnMouseUp", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(records, new object[] { new MouseEventArgs(MouseButtons.Right, 1, 5, 30, 0) }));
            // This is the context menu configured for a file record on an order. Its Go To Folder
            // entry must switch the main view to the folder view.
            ExplorerContextMenu menu = Connectivity.Common.CommonApp.Instance.ContextManager.GetDefaultConfiguration<ExplorerContextMenu>(typeof(COAssociatedRecordFile))[0];
            m_session.WaitUntil(() => menu.Visible);
            m_session.PostOnUi(() => menu.LinksPersistInfo.Cast<LinkPersistInfo>().First(l => l.Item.Caption == "Go To Folder").Item.PerformClick());
            m_session.WaitUntil(() => m_session.App.ExplorerForm.ViewControl is FolderViewControl);
        }

        [Fact]
        public void RecordsTab_ListsTheFilesValuesUnderColumnsOfDistinctCaptions()
        {
            CreateForTheFirstFile();
            CODetailForm form = (CODetailForm)m_session.WaitForForm("CODetailForm");
            GridView view = m_session.OnUi(() =>
            {
                DevExpress.XtraTab.XtraTabPage page = Descendants(form).OfType<DevExpress.XtraTab.XtraTabPage>().First(p => p.Name == "m_associatedRecordsPage");
                ((DevExpress.XtraTab.XtraTabControl)page.Parent).SelectedTabPage = page;
                return (GridView)Descendants(form.TabControl.RecordsTabControl).OfType<DevExpress.XtraGrid.GridControl>().Single().MainView;
            });
            m_session.WaitUntil(() => m_session.OnUi(() => view.RowCount) == 1);
            System.Collections.Generic.List<string> captions = m_session.OnUi(() => view.Columns.Cast<DevExpress.XtraGrid.Columns.GridColumn>().Select(c => c.Caption).ToList());
            // The column captions are equal to their distinct values only when no caption repeats.
            Assert.Equal(captions.Distinct(), captions);
            // The single record row holds part.ipt's file name.
            Assert.Equal("part.ipt", m_session.OnUi(() => view.GetRowCellValue(0, "ClientFileName")));
        }

        [Fact]
        public void StatusTab_ADoubleClickOnAVisitedStateShowsItsSummary()
        {
            RunWithComment(CreateAndSave(), "CO.Submit", "ready");
            m_session.WaitUntil(() => StateName() == "Open");
            ShowList();
            // The detail pane shows the list's selection (as a click on the selected order does).
            m_session.OnUi(() => m_session.App.ExplorerForm.ShowDetails(m_session.App.ExplorerForm.ViewControl.SelectionSet));
            DevExpress.XtraTab.XtraTabPage page = null;
            m_session.WaitUntil(() => m_session.OnUi(() => m_session.App.ExplorerForm.PreviewControl != null
                && (page = Descendants(m_session.App.ExplorerForm.PreviewControl.Control).OfType<DevExpress.XtraTab.XtraTabPage>().SingleOrDefault(p => p.Name == "m_statusPage")) != null));
            COStatusControl status = m_session.OnUi(() =>
            {
                ((DevExpress.XtraTab.XtraTabControl)page.Parent).SelectedTabPage = page;
                return Descendants(page).OfType<COStatusControl>().Single();
            });
            // The Create state's box (left of Open's) in the diagram drawn where the control places it.
            m_session.PostOnUi(() =>
            {
                status.Refresh();
                // The click point is offset from the diagram origin stored in two private fields.
                // A mouse move to that point comes before a press with a click count of 2.
                int x = 50 + (int)typeof(COStatusControl).GetField("m_statusDiagramXPos", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(status);
                int y = 100 + (int)typeof(COStatusControl).GetField("m_statusDiagramYPos", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(status);
                typeof(Control).GetMethod("OnMouseMove", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(status, new object[] { new MouseEventArgs(MouseButtons.None, 0, x, y, 0) });
                typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(status, new object[] { new MouseEventArgs(MouseButtons.Left, 2, x, y, 0) });
            });
            Form summary = m_session.WaitForForm("StatusSummaryDialog");
            // The summary opened must be for the Create state.
            Assert.StartsWith("State: Create", m_session.OnUi(() => Descendants(summary).OfType<RichTextBox>().Single().Text));
            m_session.OnUi(() => summary.Close());
        }

        [Fact]
        public void StatusTab_TheCheckerLayoutNamesTheArrowsOutOfCreateAndOpenAsThePlainLayoutDoes()
        {
            ChgOrderWorkflow workflow = m_server.ChangeOrderService.GetDefaultWorkflow();
            System.Func<string, string[]> firstTwoArrows = name => m_session.OnUi(() =>
            {
                COStatusControl status = new COStatusControl();
                // Draws the default workflow under a given name, with the same id and display
                // name. The private diagram's shape list is then read, and the texts of its first
                // two transition arrows are taken.
                status.DrawDiagrams(new Workflow(new ChgOrderWorkflow { Id = workflow.Id, Name = name, DispName = workflow.DispName }));
                object diagram = typeof(COStatusControl).GetField("m_diagram", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(status);
                System.Collections.Generic.List<GraphicObject> shapes = (System.Collections.Generic.List<GraphicObject>)diagram.GetType().GetField("m_graphicObjectList", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(diagram);
                return shapes.OfType<TransitionGraphicObject>().Take(2).Select(t => t.Text).ToArray();
            });
            Assert.Equal(new[] { "Submit To Open", "Submit" }, firstTwoArrows("PS7 Change Order"));
            // The checker-named workflow must label those arrows exactly as the plain one does.
            Assert.Equal(firstTwoArrows("PS7 Change Order"), firstTwoArrows("PS7 Change Order Checker"));
        }

        [Fact]
        public void ChangeOrderTab_OfAFileOnAnOrder_ListsTheOrder()
        {
            CreateForTheFirstFile();
            FileCOWhereUsedControl tab = m_session.OnUi(() =>
            {
                DevExpress.XtraTab.XtraTabControl pane = m_session.App.ExplorerForm.PreviewTabs;
                // The preview tab used is the one whose first control is the where-used control
                // for orders. A row appears once the file is on an order.
                DevExpress.XtraTab.XtraTabPage page = pane.TabPages.Cast<DevExpress.XtraTab.XtraTabPage>().Single(p => p.Controls.Count > 0 && p.Controls[0] is FileCOWhereUsedControl);
                pane.SelectedTabPage = page;
                return (FileCOWhereUsedControl)page.Controls[0];
            });
            m_session.WaitUntil(() => m_session.OnUi(() => ((DevExpress.XtraGrid.Views.Grid.GridView)Descendants(tab).OfType<DevExpress.XtraGrid.GridControl>().Single().MainView).RowCount) == 1);
        }

        [Fact]
        public void MasterGrid_DoubleClickOnAnOrderOpensIt()
        {
            CODetailForm created = CreateAndSave();
            m_session.OnUi(() => created.Close());
            ShowList();
            DevExpress.XtraGrid.GridControl grid = m_session.OnUi(() => Descendants((COMasterControl)m_session.App.ExplorerForm.ViewControl).OfType<DevExpress.XtraGrid.GridControl>().Single(g => g.Name == "m_COGridControl"));
            m_session.PostOnUi(() =>
            {
                // A press with a click count of 2 is followed by OnDoubleClick at (5,30) on the
                // grid.
                typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { new MouseEventArgs(MouseButtons.Left, 2, 5, 30, 0) });
                typeof(Control).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { EventArgs.Empty });
            });
            CODetailForm opened = (CODetailForm)m_session.WaitForForm("CODetailForm");
            // A new dialog must open for the order, not the one used to create it.
            Assert.NotSame(created, opened);
            Assert.Equal(Stored().Id, m_session.OnUi(() => opened.ChangeOrder.Id));
        }

        [Fact]
        public void AdminOptions_RestrictWorkflowAppliesToFileRecords()
        {
            Control page = m_session.OpenAdminPage("ChangeOrderGlobalAdminPage");
            m_session.PostOnUi(() => ((Button)Descendants(page).Single(c => c.Name == "m_configureBtn")).PerformClick());
            Form dialog = m_session.WaitForForm("RestrictECOWorkflow");
            m_session.OnUi(() => ((CheckBox)Descendants(dialog).Single(c => c.Name == "applyToFileRecordsCheckbox")).Checked = true);
            m_session.OnUi(() => ((Button)Descendants(dialog).Single(c => c.Name == "okButton")).PerformClick());
            m_session.WaitUntil(() => !dialog.Visible);
            // The cast reaches a setting that the plain service type does not expose, read here
            // for the "FILE" class.
            Assert.True(((ChangeOrderServiceBase)m_server.ChangeOrderService).GetDisallowedLifeCycleStatesForSubmitActivitiesEnabled("FILE"));
        }

        [Fact]
        public void AdminEnablement_TurnsChangeOrdersOff()
        {
            Control page = m_session.OpenAdminPage("ChangeOrderGlobalAdminPage");
            m_session.PostOnUi(() => ((Button)Descendants(page).Single(c => c.Name == "m_enableButton")).PerformClick());
            Form dialog = m_session.WaitForForm("EnablementSettings");
            m_session.OnUi(() => ((CheckBox)Descendants(dialog).Single(c => c.Name == "coNoRadioButton")).Checked = true);
            m_session.OnUi(() => ((Button)Descendants(dialog).Single(c => c.Name == "closeButton")).PerformClick());
            m_session.WaitUntil(() => !dialog.Visible);
            // The server keeps the option as the string "False".
            Assert.Equal("False", m_server.KnowledgeVaultService.GetVaultOption("ChangeOrderEnable"));
        }

        /// <summary>
        /// Finds the button by Name among all descendants. Single throws if there are none or
        /// several.
        /// </summary>
        private static void Press(Control parent, string button)
        {
            ((Button)Descendants(parent).Single(c => c.Name == button)).PerformClick();
        }

        /// <summary> Edit Roles: Add >> adds the role shown selected as the dialog opens (the dialog's focused grid enables it). </summary>
        [Fact]
        public void EditRoles_AddAddsTheFirstRoleShownSelected()
        {
            // Approver is offered but not held; Reviewer is both offered and held.
            RoutingRoleDataForGrid approver = new RoutingRoleDataForGrid("Approver", 1, true, true);
            System.Collections.Generic.List<RoutingRoleDataForGrid> roles = new System.Collections.Generic.List<RoutingRoleDataForGrid> { new RoutingRoleDataForGrid("Reviewer", 2, true, true) };
            RoutingRoleForm form = m_session.OnUi(() => new RoutingRoleForm(new System.Collections.Generic.List<RoutingDataForGrid> { new RoutingDataForGrid("Administrator", 1, roles) },
                new System.Collections.Generic.List<RoutingRoleDataForGrid> { approver, roles[0] }, roles));
            // Posted, because ShowDialog blocks until the dialog closes.
            m_session.PostOnUi(() => form.ShowDialog());
            m_session.WaitUntil(() => form.Visible && Descendants(form).Single(c => c.Name == "m_addBtn").Enabled);
            m_session.OnUi(() => Press(form, "m_addBtn"));
            // Add puts Approver into the list given to the form, so the test reads the change from
            // that list.
            Assert.Contains(approver, roles);
            m_session.OnUi(() => form.Close());
        }

        /// <summary> Define Routing on the admin page, then the routing dialog's button (Add or Edit) that opens a routing's edit dialog. </summary>
        private Form OpenRoutingEdit(string button, out Form routings)
        {
            // The routing list is also returned through an out parameter. Lambdas cannot capture
            // it, so a local is assigned as well.
            Control page = m_session.OpenAdminPage("ChangeOrderGlobalAdminPage");
            m_session.PostOnUi(() => Press(page, "m_defineButton"));
            Form list = routings = m_session.WaitForForm("RoutingForm");
            m_session.PostOnUi(() => Press(list, button));
            return m_session.WaitForForm("AdminEditRoutingForm");
        }

        /// <summary> Define Routing > Edit: a role taken from a participant in Edit Roles is stored at Done. </summary>
        [Fact]
        public void AdminRouting_ARoleRemovedInEditRolesIsStoredAtDone()
        {
            Form routings;
            Form edit = OpenRoutingEdit("m_editBtn", out routings);
            DevExpress.XtraGrid.Views.Grid.GridView participants = m_session.OnUi(() => (DevExpress.XtraGrid.Views.Grid.GridView)Descendants(edit).OfType<DevExpress.XtraGrid.GridControl>().Single(g => g.Name == "m_routingParticipantsGrid").MainView);
            m_session.WaitUntil(() => m_session.OnUi(() => participants.RowCount) == 1);
            m_session.OnUi(() => participants.FocusedRowHandle = 0);
            m_session.PostOnUi(() => Press(edit, "m_editRoles"));
            Form roles = m_session.WaitForForm("RoutingRoleForm");
            // Row 1 is the participant's second role, which Remove then takes away.
            m_session.OnUi(() => ((DevExpress.XtraGrid.Views.Grid.GridView)Descendants(roles).OfType<DevExpress.XtraGrid.GridControl>().Single(g => g.Name == "m_selectedRoleGrid").MainView).FocusedRowHandle = 1);
            m_session.OnUi(() => Press(roles, "m_removeBtn"));
            m_session.OnUi(() => Press(roles, "m_ok"));
            m_session.WaitUntil(() => !roles.Visible);
            m_session.OnUi(() => Press(edit, "m_doneBtn"));
            m_session.WaitUntil(() => !edit.Visible);
            long routing = m_server.ChangeOrderService.GetRoutingsByWorkflowId(m_server.ChangeOrderService.GetDefaultWorkflow().Id).Single().Id;
            // Expects the participant to hold one fewer role than the number of all routing roles.
            Assert.Equal(m_server.ChangeOrderService.GetAllRoutingRoles().Length - 1, m_server.ChangeOrderService.GetRoutingMembers(routing, 0).Single().RoleIds.Length);
            // Cancel closes the routing list only after Done on the edit dialog has stored the
            // change.
            m_session.OnUi(() => Press(routings, "m_cancelBtn"));
        }

        [Fact]
        public void AdminRouting_ARoutingAddedInTheRoutingDialogIsStored()
        {
            Form routings;
            Form edit = OpenRoutingEdit("m_addBtn", out routings);
            m_session.OnUi(() => Descendants(edit).Single(c => c.Name == "m_NameTextEdit").Text = "Fast track");
            m_session.OnUi(() => Press(edit, "m_doneBtn"));
            m_session.WaitUntil(() => !edit.Visible);
            DevExpress.XtraGrid.Views.Grid.GridView all = m_session.OnUi(() => (DevExpress.XtraGrid.Views.Grid.GridView)Descendants(routings).OfType<DevExpress.XtraGrid.GridControl>().Single(g => g.Name == "m_allRoutingGrid").MainView);
            // The new routing must be listed in the dialog before Done, and stored on the server
            // after Done.
            Assert.Contains("Fast track", m_session.OnUi(() => Enumerable.Range(0, all.RowCount).Select(i => Convert.ToString(all.GetRowCellValue(i, "Name"))).ToList()));
            m_session.OnUi(() => Press(routings, "m_doneBtn"));
            m_session.WaitUntil(() => !routings.Visible);
            long workflow = m_server.ChangeOrderService.GetDefaultWorkflow().Id;
            Assert.Contains("Fast track", m_server.ChangeOrderService.GetRoutingsByWorkflowId(workflow).Select(r => r.Name));
        }

        [Fact]
        public void NumberingScheme_TheNumberPickedInTheSchemesDialogIsSaved()
        {
            m_session.ClickMenu("ActionsHeader", "CO.Create");
            CODetailForm form = (CODetailForm)m_session.WaitForForm("CODetailForm");
            string first = m_session.OnUi(() => form.Text);
            m_session.PostOnUi(() => Press(form, "m_schemesBtn"));
            Form schemes = m_session.WaitForForm("NumberingSchemesListDialog");
            m_session.OnUi(() => Press(schemes, "m_okBtn"));
            m_session.WaitUntil(() => !schemes.Visible);
            string picked = m_session.OnUi(() => form.Text);
            // OK in the schemes dialog must give the order a new number, and that number must be
            // saved.
            Assert.NotEqual(first, picked);
            m_session.PostOnUi(() => form.SaveForm());
            m_session.WaitUntil(() => m_server.ChangeOrderService.GetAllChangeOrders().Length > 0);
            Assert.Equal(picked, Stored().Num);
        }

        [Fact]
        public void AdminMarkupFolder_TheFolderPickedInTheFolderDialogIsStored()
        {
            Folder markups = m_server.DocumentService.AddFolder("Markups", m_server.DocumentService.GetFolderRoot().Id, false);
            Control page = m_session.OpenAdminPage("ChangeOrderGlobalAdminPage");
            m_session.OnUi(() => ((CheckBox)Descendants(page).Single(c => c.Name == "m_configureMarkupFolder")).Checked = true);
            m_session.PostOnUi(() => Press(Descendants(page).OfType<ChangeOrderMarkupFolderControl>().Single(), "m_configureButton"));
            SelectFolderDialog dialog = null;
            m_session.WaitUntil(() => (dialog = Application.OpenForms.OfType<SelectFolderDialog>().FirstOrDefault(f => f.Visible)) != null);
            m_session.OnUi(() =>
            {
                TreeView tree = Descendants(dialog).OfType<TreeView>().Single();
                tree.Nodes[0].Expand();
                // Expands the root node, selects its Markups child and accepts.
                tree.SelectedNode = tree.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == "Markups");
                ((Button)dialog.AcceptButton).PerformClick();
            });
            // The panel disposes of the dialog once it has stored the folder.
            m_session.WaitUntil(() => dialog.IsDisposed);
            // The stored markup folder id must be that of the new Markups folder.
            Assert.Equal(markups.Id, m_server.ChangeOrderService.GetMarkupFolderId());
        }

        [Fact]
        public void AdminProperties_APropertyCreatedInThePropertiesDialogIsStoredAndListedWithItsDataType()
        {
            Control page = m_session.OpenAdminPage("ChangeOrderGlobalAdminPage");
            m_session.PostOnUi(() => Press(page, "m_buttonProperties"));
            Form properties = m_session.WaitForForm("UserDefinedPropertiesDialog");
            m_session.PostOnUi(() => Press(properties, "m_newButton"));
            Form create = null;
            m_session.WaitUntil(() => (create = Application.OpenForms.OfType<Connectivity.Explorer.ChangeOrderFW.Admin.Dialogs.ChangeOrderConfigurePropertyDialog>().FirstOrDefault(f => f.Visible)) != null);
            // A new property starts as Text. Picking index 1 gives Number, as the list then shows.
            Assert.Equal("Text", m_session.OnUi(() => Descendants(create).OfType<ComboBox>().Single().Text));
            m_session.OnUi(() => Descendants(create).OfType<TextBox>().First().Text = "Reason");
            m_session.OnUi(() => Descendants(create).OfType<ComboBox>().Single().SelectedIndex = 1);
            m_session.OnUi(() => ((Button)create.AcceptButton).PerformClick());
            m_session.WaitUntil(() => !create.Visible);
            GridView list = m_session.OnUi(() => (GridView)Named<DevExpress.XtraGrid.GridControl>(properties, "m_propertiesGridControl").MainView);
            m_session.WaitUntil(() => m_session.OnUi(() => list.RowCount) == 1);
            Assert.Equal("Number", m_session.OnUi(() => list.GetRowCellValue(0, "DataType")));
            m_session.OnUi(() => Press(properties, "m_closeButton"));
            // The new property is stored under entity class "CO_ITEM_ROW".
            Assert.Contains("Reason", m_server.ChangeOrderService.GetPropertyDefinitionsByEntityClassId("CO_ITEM_ROW").Select(p => p.DispName));
        }

        [Fact]
        public void CreateForRecord_TheSelectedFileIsOnTheSavedOrder()
        {
            CreateForTheFirstFile();
            File part = m_server.DocumentService.GetLatestFilesByFolderId(m_server.DocumentService.GetFolderRoot().Id, false).Single();
            ChangeOrderAssoc assoc = m_server.ChangeOrderService.GetAssociationsByChangeOrderId(Stored().Id).Single();
            Assert.Equal(part.MasterId, assoc.MasterId);
            // The selected file becomes a record on the order, not an attachment.
            Assert.False(assoc.IsAttachment);
        }

        /// <summary> The shown dialog whose title is the text (the system dialogs have no name). </summary>
        private Form WaitForTitled(string text)
        {
            Form form = null;
            // Waits for the first visible form with the given title.
            m_session.WaitUntil(() => (form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.Text == text)) != null);
            return form;
        }

        [Fact]
        public void PrintSummary_PrintedToAFileHoldsTheChosenSections()
        {
            CODetailForm created = CreateAndSave();
            m_session.OnUi(() => created.Close());
            ShowList();
            m_session.ClickMenu("ActionsHeader", "CO.Print");
            Form summary = m_session.WaitForForm("PrintCOSummaryDialog");
            m_session.OnUi(() => ((CheckBox)Descendants(summary).Single(c => c.Name == "m_propertyListChkBox")).Checked = true);
            m_session.OnUi(() => Press(summary, "m_doneBtn"));
            Form print = WaitForTitled("Print");
            m_session.OnUi(() =>
            {
                // "&e" marks the mnemonic letter in the checkbox text.
                Descendants(print).OfType<CheckBox>().Single(c => c.Text == "Print to fil&e").Checked = true;
                Descendants(print).OfType<Button>().Single(b => b.Text == "OK").PerformClick();
            });
            Form save = WaitForTitled("Print to File");
            string path = System.IO.Path.Combine(m_session.DataFolder, "summary.txt");
            m_session.OnUi(() =>
            {
                // The combo whose text ends in ".txt" is the file name box. The path points into
                // the session's data folder.
                Descendants(save).OfType<ComboBox>().Single(c => c.Text.EndsWith(".txt")).Text = path;
                Descendants(save).OfType<Button>().Single(b => b.Text == "Save").PerformClick();
            });
            m_session.WaitUntil(() => System.IO.File.Exists(path));
            // The printed summary must include the order's number.
            Assert.Contains("Number: " + Stored().Num, System.IO.File.ReadAllText(path));
        }

        /// <summary> Each shown child of the control lies inside it, clear of the others. </summary>
        private static void AssertLaidOut(Control parent)
        {
            // Only visible children are checked. Each must lie inside the parent's client area and
            // overlap no other visible child, and each pair is checked from both sides.
            Control[] shown = parent.Controls.Cast<Control>().Where(c => c.Visible).ToArray();
            foreach (Control control in shown)
            {
                Assert.True(parent.ClientRectangle.Contains(control.Bounds), control.Name + " lies outside " + parent.Name);
                Assert.DoesNotContain(shown, other => other != control && other.Bounds.IntersectsWith(control.Bounds));
            }
        }

        [Fact]
        public void AdminNotifications_TheLaidOutDialogListsTheRolesAndClosesOnOK()
        {
            Control page = m_session.OpenAdminPage("ChangeOrderGlobalAdminPage");
            Control panel = m_session.OnUi(() => Descendants(page).OfType<ChangeOrderNotificationControl>().Single());
            m_session.OnUi(() => AssertLaidOut(panel));
            m_session.PostOnUi(() => Press(panel, "m_configureButton"));
            Form dialog = m_session.WaitForForm("ConfigureNotificationDialog");
            DevExpress.XtraGrid.GridControl grid = m_session.OnUi(() => Descendants(dialog).OfType<DevExpress.XtraGrid.GridControl>().Single());
            // The dialog's grid lists six rows.
            m_session.WaitUntil(() => ((DevExpress.XtraGrid.Views.Grid.GridView)grid.MainView).RowCount == 6);
            m_session.OnUi(() => AssertLaidOut(dialog));
            m_session.OnUi(() => Press(dialog, "m_okButton"));
            m_session.WaitUntil(() => !dialog.Visible);
        }

        [Fact]
        public void AdminWorkflow_ThePanelShowsTheServersDefaultWorkflow()
        {
            Control page = m_session.OpenAdminPage("ChangeOrderGlobalAdminPage");
            DevExpress.XtraEditors.ComboBoxEdit combo = m_session.OnUi(() => Descendants(page).OfType<DevExpress.XtraEditors.ComboBoxEdit>().Single(c => c.Name == "m_workflowComboBox"));
            Assert.Equal(1, m_session.OnUi(() => combo.Properties.Items.Count));
            // The panel lists a single workflow, the server's default, named "Standard Workflow".
            Assert.Equal("Standard Workflow", m_session.OnUi(() => combo.SelectedItem.ToString()));
        }

        [Fact]
        public void CommentAttachment_AFileOfTheOrderIsAttachedToANewComment()
        {
            File part = m_server.DocumentService.GetLatestFilesByFolderId(m_server.DocumentService.GetFolderRoot().Id, false).Single();
            long routing = m_server.ChangeOrderService.GetRoutingsByWorkflowId(m_server.ChangeOrderService.GetDefaultWorkflow().Id).Single().Id;
            // The order is made on the server with part.ipt's master id in its file list.
            m_server.ChangeOrderService.AddChangeOrder(routing, null, "with drawing", "", DateTime.Now.AddDays(7), null, new[] { part.MasterId }, null, null);
            ShowList();
            m_session.ClickMenu("ActionsHeader", "CO.AddAnytimeComment");
            CODetailForm form = (CODetailForm)m_session.WaitForForm("CODetailForm");
            m_session.PostOnUi(() => Press(form.TabControl.CommentsControl, "m_addCommentButton"));
            Form comment = m_session.WaitForForm("CommentActionDialog");
            // The attach button and the original-message button must not overlap.
            Assert.False(m_session.OnUi(() => comment.Controls.Find("m_attachFileButton", true)[0].Bounds.IntersectsWith(comment.Controls.Find("m_originalMsgButton", true)[0].Bounds)));
            m_session.PostOnUi(() => Press(comment, "m_attachFileButton"));
            Form files = m_session.WaitForForm("AttachedFilesDialog");
            // The "Change Order" button opens a list of the files on the order.
            m_session.PostOnUi(() => Descendants(files).OfType<Button>().Single(b => b.Text == "Change Order").PerformClick());
            Form picker = m_session.WaitForForm("AuxFilesForm");
            m_session.OnUi(() => { ((CheckedListBox)Descendants(picker).Single(c => c.Name == "m_auxFilesList")).SetItemChecked(0, true); Press(picker, "m_okButton"); });
            // Each dialog's caller goes on once the dialog's modal loop has returned.
            m_session.WaitUntil(() => picker.IsDisposed);
            m_session.OnUi(() => Press(files, "okButton"));
            m_session.WaitUntil(() => Descendants(comment).OfType<CommentActionControl>().Single().AttachFileIds.Count == 1);
            AnswerComment("see the drawing");
            m_session.WaitUntil(() => Descendants(form.TabControl.CommentsControl.MessageBoardControl).OfType<DevExpress.XtraTreeList.TreeList>().First().Nodes.Count == 1);
            m_session.PostOnUi(() => form.SaveForm());
            m_session.WaitUntil(() => m_server.ChangeOrderService.GetCommentsByChangeOrderId(Stored().Id).Length == 1);
            // The stored comment carries the file's version id (part.Id), not its master id.
            Assert.Equal(new[] { part.Id }, m_server.ChangeOrderService.GetCommentsByChangeOrderId(Stored().Id).Single().AttFileIds);
        }

        /// <summary> A new order with part.ipt attached and a comment attaching it, selected in the list; its preview's Comments tab is shown and its tree returned once it lists the comment. </summary>
        private DevExpress.XtraTreeList.TreeList ShowPreviewComments()
        {
            File part = m_server.DocumentService.GetLatestFilesByFolderId(m_server.DocumentService.GetFolderRoot().Id, false).Single();
            long routing = m_server.ChangeOrderService.GetRoutingsByWorkflowId(m_server.ChangeOrderService.GetDefaultWorkflow().Id).Single().Id;
            // The order is created already holding part.ipt and one comment that attaches it.
            m_server.ChangeOrderService.AddChangeOrder(routing, null, "with drawing", "", DateTime.Now.AddDays(7), null, new[] { part.MasterId }, null,
                new[] { new Msg { Subject = "see the drawing", AttFileIds = new[] { part.Id } } });
            ShowList();
            // The detail pane shows the list's selection (as a click on the selected order does).
            m_session.OnUi(() => m_session.App.ExplorerForm.ShowDetails(m_session.App.ExplorerForm.ViewControl.SelectionSet));
            // Waits until the preview pane holds the change-order preview.
            m_session.WaitUntil(() => m_session.App.ExplorerForm.PreviewControl is COPreviewTabControl);
            DevExpress.XtraTreeList.TreeList tree = m_session.OnUi(() =>
            {
                COPreviewTabControl preview = (COPreviewTabControl)m_session.App.ExplorerForm.PreviewControl;
                DevExpress.XtraTab.XtraTabPage comments = Descendants(preview).OfType<DevExpress.XtraTab.XtraTabPage>().First(p => p.Name == "m_commentsPage");
                ((DevExpress.XtraTab.XtraTabControl)comments.Parent).SelectedTabPage = comments;
                return Descendants(preview.CommentsControl.MessageBoardControl).OfType<DevExpress.XtraTreeList.TreeList>().First();
            });
            m_session.WaitUntil(() => tree.Nodes.Count == 1);
            return tree;
        }

        /// <summary> The preview saves nothing, so its Comments tab offers no Add Comment (the order's dialog, whose Save stores the comment, does). </summary>
        [Fact]
        public void PreviewCommentsTab_OffersNoAddCommentButton()
        {
            ShowPreviewComments();
            COPreviewTabControl preview = m_session.OnUi(() => (COPreviewTabControl)m_session.App.ExplorerForm.PreviewControl);
            // The Add Comment button exists on the preview's Comments tab but is disabled.
            Assert.False(m_session.OnUi(() => Named<Control>(preview.CommentsControl, "m_addCommentButton").Enabled));
        }

        [Fact]
        public void PreviewCommentsTab_ShowsItsColumnHeadersTheFirstTime()
        {
            DevExpress.XtraTreeList.TreeList tree = ShowPreviewComments();
            // The tree's column header (Comment, Created By, Created, State, Text).
            Assert.True(m_session.OnUi(() => Descendants(tree).OfType<Panel>().Single().Visible));
        }

        [Fact]
        public void PreviewCommentsTab_OpenAttachmentOpensTheCommentsFilesAndActionsActOnTheOrderShown()
        {
            DevExpress.XtraTreeList.TreeList tree = ShowPreviewComments();
            m_session.OnUi(() => { tree.Focus(); tree.FocusedNode = null; tree.FocusedNode = tree.Nodes[0]; });
            // With a comment focused in the preview, Submit in Actions is enabled for the order
            // the preview shows.
            Assert.True(EnabledInActions("CO.Submit"));
            m_session.PostOnUi(() => typeof(Control).GetMethod("OnMouseUp", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(Descendants(tree).OfType<TreeView>().Single(), new object[] { new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0) }));
            ExplorerContextMenu menu = Connectivity.Common.CommonApp.Instance.ContextManager
                .GetDefaultConfiguration<ExplorerContextMenu>(typeof(Connectivity.Explorer.ChangeOrderObjects.Forum.MessageExplorerObject))[0];
            m_session.WaitUntil(() => m_session.OnUi(() => menu.Visible));
            m_session.PostOnUi(() => menu.LinksPersistInfo.Cast<LinkPersistInfo>().First(l => l.Item.Caption == "Open Attachment").Item.PerformClick());
            Form files = m_session.WaitForForm("AttachedFilesDialog");
            // The attached-files dialog title includes the comment's subject.
            Assert.Contains("see the drawing", m_session.OnUi(() => files.Text));
            m_session.OnUi(() => Press(files, "cancelButton"));
            m_session.WaitUntil(() => !files.Visible);
        }
    }

    /// <summary> The reasons shown for the change-order restrictions the server reports (092). </summary>
    public class ChangeOrderRestrictionTests
    {
        [Fact]
        public void ItemStateMustBeWorkInProgress_IsShownWithTheState()
        {
            // The restriction text uses the first argument, "Item 100001". The reason uses the
            // fourth, the state name "Work in Progress".
            CORestrictionUtility.GenerateRestrictionAndReason(new Autodesk.DataManagement.Client.Framework.Currency.ExceptionRestriction(
                (long)ChangeOrderRestrictionCodes.ItemStateMustBeWIP, new System.Collections.Generic.List<string> { "100001", "", "", "Work in Progress" }), out string restriction, out string reason);
            Assert.Equal("Item 100001", restriction);
            Assert.Equal("The item must be in the Work in Progress state.", reason);
        }
    }
}
