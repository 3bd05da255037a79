/*
 * UI tests that drive the explorer's change-order list, detail form, context menu and worklist
 * through the session helper and then check what the server stores or what the controls show.
 * Actions that open a form or menu are sent with PostOnUi. Reads and checks go through OnUi, which
 * returns a value. WaitUntil polls until the UI or server catches up. Most tests first create and
 * save an order, close its form and show the list, and only then act on that order.
 */
using System.Linq;
using System.Windows.Forms;
using Connectivity.Explorer.ChangeOrderFW;
using Connectivity.Explorer.ChangeOrderObjects;
using Connectivity.Explorer.Framework;
using DevExpress.XtraBars;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Xunit;
using static ExplorerClient.Tests.UiSession;

namespace ChangeOrderClient.Tests
{
    /// <summary> Deleting change orders and the change-order list's context menu (092). </summary>
    public partial class ChangeOrderTests
    {
        [Fact]
        public void SaveAndClose_SavesTheNewOrderAndClosesTheDialog()
        {
            // The Create entry of the Actions menu opens a detail form for a new order, which
            // WaitForForm finds by its type name.
            m_session.ClickMenu("ActionsHeader", "CO.Create");
            CODetailForm form = (CODetailForm)m_session.WaitForForm("CODetailForm");
            // The save-and-close bar item is picked by its name from the form's bar manager and
            // clicked.
            m_session.PostOnUi(() => form.BarManager.Items.Cast<BarItem>().First(i => i.Name == "COEdit.SaveAndClose").PerformClick());
            // The server is counted only after the form has hidden, so the save has finished when
            // the assertion runs.
            m_session.WaitUntil(() => !form.Visible);
            // Assert.Single fails on both zero and two orders, so a missed or repeated save shows
            // here.
            Assert.Single(m_server.ChangeOrderService.GetAllChangeOrders());
        }

        [Fact]
        public void NewOrder_IsListedOnceByNumberInTheListShownTwice()
        {
            // A second click on the change-order group shows the same list again.
            m_session.OnUi(() => m_session.App.ExplorerForm.Navigate(new COMaster(), null));
            // Navigating a second time is what the test is about, so both calls must stay.
            m_session.OnUi(() => m_session.App.ExplorerForm.Navigate(new COMaster(), null));
            GridControl grid = m_session.OnUi(() => Named<GridControl>((Control)m_session.App.ExplorerForm.ViewControl, "m_COGridControl"));
            CODetailForm created = CreateAndSave();
            m_session.OnUi(() => created.Close());
            // Rows are read only once the grid has at least one, after the saved order has reached
            // the list.
            m_session.WaitUntil(() => m_session.OnUi(() => ((GridView)grid.MainView).RowCount) > 0);
            // Row 0, column "Number", must hold the stored order's number.
            Assert.Equal(Stored().Num, m_session.OnUi(() => ((GridView)grid.MainView).GetRowCellValue(0, "Number")));
            // The grid's Tag holds its GridDriver, and its single object proves the second
            // navigation added no duplicate row.
            Assert.Single(m_session.OnUi(() => ((GridDriver)grid.Tag).GetObjects().Cast<object>().ToList()));
            // Shown twice, the list hears each change once.
            System.Delegate dataChange = (System.Delegate)typeof(ExplorerApp).GetField("DataChange", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(m_session.App);
            // Exactly one handler may target the current view control; a subscription left by the
            // first navigation would make it two.
            Assert.Single(dataChange.GetInvocationList(), handler => handler.Target == m_session.App.ExplorerForm.ViewControl);
        }

        [Fact]
        public void List_ShownWithAnOrderShowsItsPreviewAndOpensItOnADoubleClick()
        {
            CODetailForm created = CreateAndSave();
            m_session.OnUi(() => created.Close());
            ShowList();
            // The first row, selected as the list opens, shows in the detail pane.
            Assert.IsType<COPreviewTabControl>(m_session.OnUi(() => m_session.App.ExplorerForm.PreviewControl));
            m_session.PostOnUi(() =>
            {
                // The rows are taken from the single DataGridView child of the named grid control.
                DataGridView rows = Named<GridControl>((Control)m_session.App.ExplorerForm.ViewControl, "m_COGridControl").Controls.OfType<DataGridView>().Single();
                // The rectangle of cell (0, 0) gives the first row, and an offset of 2 pixels puts
                // the click inside it.
                System.Drawing.Rectangle cell = rows.GetCellDisplayRectangle(0, 0, false);
                // A click count of 2 marks the event as a double click.
                MouseEventArgs click = new MouseEventArgs(MouseButtons.Left, 2, cell.X + 2, cell.Y + 2, 0);
                // OnMouseDown and OnDoubleClick are protected on Control, so they are invoked by
                // reflection; the mouse-down comes first so the row is hit before the double
                // click.
                typeof(Control).GetMethod("OnMouseDown", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(rows, new object[] { click });
                typeof(Control).GetMethod("OnDoubleClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(rows, new object[] { click });
            });
            // The form found must be a new one, not the closed form from the save.
            Assert.NotSame(created, m_session.WaitForForm("CODetailForm"));
        }

        [Fact]
        public void Delete_FromTheListAfterConfirmingRemovesTheOrder()
        {
            CODetailForm created = CreateAndSave();
            m_session.OnUi(() => created.Close());
            ShowList();
            m_session.ClickMenu("ActionsHeader", "CO.Delete");
            Form box = null;
            // The confirmation box is found by its type name among the open forms, and the
            // assignment inside the lambda keeps it for the next step.
            m_session.WaitUntil(() => (box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name == "MessageBoxForm")) != null);
            // Ampersands are stripped because a mnemonic prefix may be part of the button text.
            m_session.OnUi(() => Descendants(box).OfType<Button>().Single(b => b.Text.Replace("&", "") == "Yes").PerformClick());
            m_session.WaitUntil(() => m_server.ChangeOrderService.GetAllChangeOrders().Length == 0);
            // The worklist tree is checked after the server, because it empties only once the
            // deletion has gone through.
            m_session.WaitUntil(() => m_session.OnUi(() => WorklistTree().Nodes.Count) == 0);
        }

        [Fact]
        public void View_OnTheOrderSelectedInAnItemsChangeOrderTabShowsItReadOnly()
        {
            AddANewItemToANewOrder();
            // The item preview's change-order tab; its order, shown selected when the tab is filled, is picked.
            DevExpress.XtraGrid.GridControl orders = m_session.OnUi(() =>
            {
                // The tab page is found by name and then selected through its parent tab control,
                // so that its grid gets filled.
                DevExpress.XtraTab.XtraTabPage page = Descendants(m_session.App.ExplorerForm.PreviewControl.Control).OfType<DevExpress.XtraTab.XtraTabPage>().Single(p => p.Name == "m_CoWhereUsedPage");
                ((DevExpress.XtraTab.XtraTabControl)page.Parent).SelectedTabPage = page;
                return Descendants(page).OfType<DevExpress.XtraGrid.GridControl>().Single();
            });
            DevExpress.XtraGrid.Views.Grid.GridView view = (DevExpress.XtraGrid.Views.Grid.GridView)orders.MainView;
            // One row is expected, the order the new item was added to.
            m_session.WaitUntil(() => m_session.OnUi(() => view.RowCount) == 1);
            // The grid gets focus so the Actions menu's View entry applies to its selected order.
            m_session.OnUi(() => orders.Focus());
            Assert.True(EnabledInActions("CO.View"));
            m_session.ClickMenu("ActionsHeader", "CO.View");
            CODetailForm shown = (CODetailForm)m_session.WaitForForm("CODetailForm");
            Assert.Equal(Stored().Num, m_session.OnUi(() => shown.ChangeOrder.Number));
            Assert.Equal(ComponentMode.OPEN_READONLY_MODE, m_session.OnUi(() => shown.Mode));
        }

        /// <summary> Right-clicks the change-order list and presses the entry of the selected order's context menu. </summary>
        private ExplorerContextMenu ChooseOnSelectedOrder(string entry)
        {
            DevExpress.XtraGrid.GridControl grid = m_session.OnUi(() => Descendants((COMasterControl)m_session.App.ExplorerForm.ViewControl).OfType<DevExpress.XtraGrid.GridControl>().Single(g => g.Name == "m_COGridControl"));
            // The right-button mouse-up is posted at a point inside the grid, so the test can go
            // on and wait for the menu to appear.
            m_session.PostOnUi(() => typeof(Control).GetMethod("OnMouseUp", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(grid, new object[] { new MouseEventArgs(MouseButtons.Right, 1, 5, 30, 0) }));
            // The menu is the first default configuration for ChangeOrderExplorerObject, the same
            // instance whose Visible flag is then awaited.
            ExplorerContextMenu menu = Connectivity.Common.CommonApp.Instance.ContextManager.GetDefaultConfiguration<ExplorerContextMenu>(typeof(ChangeOrderExplorerObject))[0];
            m_session.WaitUntil(() => menu.Visible);
            // With a null entry the menu stays open, so the caller can read its entries.
            if (entry != null)
                m_session.PostOnUi(() => menu.LinksPersistInfo.Cast<DevExpress.XtraBars.LinkPersistInfo>().First(l => l.Item.Caption == entry).Item.PerformClick());
            return menu;
        }

        [Fact]
        public void ListMenu_OffersOnlyTheActivitiesTheOrdersStateAllows()
        {
            CODetailForm created = CreateAndSave();
            m_session.OnUi(() => created.Close());
            ShowList();
            ExplorerContextMenu menu = ChooseOnSelectedOrder(null);
            // Looks an entry up by caption and reads its Enabled flag on the UI thread.
            System.Func<string, bool> enabled = caption => m_session.OnUi(() => menu.LinksPersistInfo.Cast<DevExpress.XtraBars.LinkPersistInfo>().First(l => l.Item.Caption == caption).Item.Enabled);
            Assert.True(enabled("Submit"));
            // A freshly created order offers Submit but not yet Approve.
            Assert.False(enabled("Approve"));
        }

        [Fact]
        public void SendLink_FromTheListsMenuCopiesTheOrdersWebLink()
        {
            CODetailForm created = CreateAndSave();
            m_session.OnUi(() => created.Close());
            ShowList();
            ChooseOnSelectedOrder("Send Link");
            // The clipboard text is trimmed, and it must end in the stored order's Id.
            m_session.WaitUntil(() => Clipboard.GetText().Trim() == "http://localhost/AutodeskTC/Vault/CO/" + Stored().Id);
        }

        [Fact]
        public void ModifyRoles_FromTheListsMenuOpensTheRolesDialog()
        {
            CODetailForm created = CreateAndSave();
            m_session.OnUi(() => created.Close());
            ShowList();
            ChooseOnSelectedOrder("Modify Roles...");
            // Pressing the cancel button closes the roles dialog without making a change.
            m_session.Close(m_session.WaitForForm("ModifyRoleDialog"), "cancelButton");
        }

        [Fact]
        public void ViewMenu_ChangeOrderWorklistIsListedAndHidesTheWorklist()
        {
            ToolStripMenuItem entry = m_session.OnUi(() =>
            {
                ToolStripMenuItem view = (ToolStripMenuItem)m_session.App.ExplorerForm.MainMenu.Items["ViewHeader"];
                // The View menu is dropped down before its entry is read.
                view.ShowDropDown();
                return (ToolStripMenuItem)view.DropDownItems["CO.ViewWorklist"];
            });
            // Available is checked rather than Visible, because a ToolStripItem reports Visible as
            // false while its parent is not shown.
            Assert.True(m_session.OnUi(() => entry.Available));
            // The panel is the tree's grandparent when that is a GroupBox, otherwise its parent.
            Control panel = m_session.OnUi(() => WorklistTree().Parent.Parent is GroupBox ? WorklistTree().Parent.Parent : WorklistTree().Parent);
            m_session.WaitUntil(() => m_session.OnUi(() => panel.Visible));
            m_session.PostOnUi(() => entry.PerformClick());
            m_session.WaitUntil(() => m_session.OnUi(() => !panel.Visible));
            // A second click toggles the worklist back, which shows that the entry both hides and
            // shows it.
            m_session.PostOnUi(() => entry.PerformClick());
            m_session.WaitUntil(() => m_session.OnUi(() => panel.Visible));
        }

        [Fact]
        public void Respond_InTheActionsMenuOpensItsEntries()
        {
            CODetailForm created = CreateAndSave();
            m_session.OnUi(() => created.Close());
            ShowList();
            ToolStripMenuItem actions = m_session.OnUi(() => (ToolStripMenuItem)m_session.App.ExplorerForm.MainMenu.Items["ActionsHeader"]);
            // Respond is a submenu, and its add-comment entry is clicked without opening it.
            m_session.PostOnUi(() => ((ToolStripMenuItem)actions.DropDownItems["CO.Respond"]).DropDownItems["CO.AddAnytimeComment"].PerformClick());
            CODetailForm form = (CODetailForm)m_session.WaitForForm("CODetailForm");
            Assert.Equal(ComponentMode.ADD_COMMENT_MODE, m_session.OnUi(() => form.Mode));
            // The form is closed so that it does not stay open after the test.
            m_session.OnUi(() => form.Close());
        }
    }
}
