/*
 * Provides the shared signed-in session and the base helpers for the item tests, along with tests
 * of the item dialog, BOM editing and item commands. SignedInProfessional starts the client, seeds
 * one file, signs in and opens a web service manager. xUnit builds it once for the partial
 * ItemTests class and disposes it after the last test. The helpers open the new-item dialog,
 * select groups and items, answer dialogs and click BOM rows through reflection on protected mouse
 * handlers. The tests use them, then check the result on the server through the manager. Each step
 * on the UI thread is run with Session.OnUi or posted with Session.PostOnUi, and each awaited
 * state is polled with Session.WaitUntil.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Connectivity.WebServices;
using Autodesk.Connectivity.WebServicesTools;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.Item;
using DevExpress.XtraEditors;
using DevExpress.XtraNavBar;
using ExplorerClient.Tests;
using Xunit;
using Professional = Connectivity.Application.Product.ApplicationClass;

namespace ItemClient.Tests
{
    /// <summary> The one signed-in Professional session of this process, which the item tests share. </summary>
    public sealed class SignedInProfessional : IDisposable
    {
        /// <summary>
        /// Builds the fixture: starts the client, signs in and waits until the main window is
        /// usable.
        /// </summary>
        public SignedInProfessional()
        {
            // The second delegate seeds "part.ipt" in the root folder. The Promote test expects an
            // item titled "part" from this file.
            Session = UiSession.Run(icon => new Professional(icon), documents =>
                documents.AddFile(documents.GetFolderRoot().Id, "part.ipt", null, DateTime.Now, null, null, null, null, null, FileClassification.None, false, new byte[] { 1 }));
            // Signs in as Administrator with an empty password.
            Session.SignInWith("Administrator", "");
            // Waits until both the connection and the main view exist, so every test can start
            // from a shown view.
            Session.WaitUntil(() => Session.App.GetVdfConnection() != null && Session.App.ExplorerForm.ViewControl != null);
            // A separate web service manager with the same account, for setting up data and
            // checking results directly on the server.
            Manager = new WebServiceManager(new UserPasswordCredentials("localhost", "Vault", "Administrator", ""));
        }

        internal UiSession Session { get; private set; }

        public WebServiceManager Manager { get; private set; }

        public void Dispose()
        {
            // Disposes the manager first, then the UI session.
            Manager.Dispose();
            Session.Dispose();
        }
    }

    /// <summary> Items (041) in the signed-in Professional edition (one session per process). </summary>
    public partial class ItemTests : IClassFixture<SignedInProfessional>
    {
        /// <summary>
        /// The one fixture instance xUnit passes to every test in the class.
        /// </summary>
        private readonly SignedInProfessional m_app;

        public ItemTests(SignedInProfessional app)
        {
            m_app = app;
        }

        /// <summary>
        /// Shortcut to the fixture's UI session, used by every test and helper.
        /// </summary>
        private UiSession Session
        {
            get { return m_app.Session; }
        }

        /// <summary> Opens the new-item dialog from the Actions menu. </summary>
        private EditCreateForm NewItemDialog()
        {
            // The Actions menu's Item.Create entry opens the dialog. WaitForForm returns it by its
            // type name.
            Session.ClickMenu("ActionsHeader", "Item.Create");
            return (EditCreateForm)Session.WaitForForm("EditCreateForm");
        }

        [Fact]
        public void SignIn_AddsTheItemAndChangeOrderGroupsTheVaultEnables()
        {
            string[] groups = Session.OnUi(() =>
            {
                // Groups is a plain non-generic IEnumerator, so it is walked with MoveNext instead
                // of LINQ.
                System.Collections.IEnumerator e = Session.App.ExplorerForm.NavigationControl.Groups;
                System.Collections.Generic.List<string> names = new System.Collections.Generic.List<string>();
                while (e.MoveNext())
                    names.Add(((NavBarGroup)e.Current).Name);
                return names.ToArray();
            });
            // Both groups must be present after sign-in.
            Assert.Contains("ItemMasterGroup", groups);
            Assert.Contains("ChangeOrderGroup", groups);
        }

        [Fact]
        public void NewItem_SavedAndClosedFromItsDialog_IsCommittedOnTheServer()
        {
            // CreateItem returns the server's latest state of the new item, which must be
            // committed.
            Assert.True(CreateItem().Committed);
        }

        [Fact]
        public void EditedTitle_IsSavedByTheDialogsSave()
        {
            EditCreateForm form = NewItemDialog();
            // The caption is read before the save. It starts with the new item's number, which
            // identifies the item on the server.
            string caption = Session.OnUi(() => form.Text);
            // Types the title into the General tab's title box, found by control name.
            Session.OnUi(() => Find<Control>(form, c => c.Name == "m_txtItemTitle").Text = "Bracket");
            // This Save entry keeps the dialog open after saving.
            Session.PostOnUi(() => form.CommandManager.FindBarItem("ItemEdit.SaveNotVisibleWhenNotAvailable").PerformClick());
            // Polls until the server's latest items include this item, committed with the typed
            // title.
            Session.WaitUntil(() => m_app.Manager.ItemService.GetAllLatestItems().Any(i => caption.StartsWith(i.ItemNum + " ") && i.Committed && i.Title == "Bracket"));
            // The save's own dialogs keep the form disabled until they close, and a disabled form ignores Close.
            Session.WaitUntil(() => form.Enabled);
            Session.PostOnUi(() => form.SaveAndClose());
            Session.WaitUntil(() => form.IsDisposed);
        }

        [Fact]
        public void Units_OfANewItem_ShowTheUnitsName()
        {
            EditCreateForm form = NewItemDialog();
            // A new item's unit box shows the unit's name, "Each", not an id.
            Assert.Equal("Each", Session.OnUi(() => Find<Control>(form, c => c.Name == "m_comboUnit").Text));
            Session.PostOnUi(() => form.SaveAndClose());
            Session.WaitUntil(() => form.IsDisposed);
        }

        [Fact]
        public void Units_OfAnItemShownAgainInItsDialog_AreListedOnce()
        {
            EditCreateForm form = NewItemDialog();
            string caption = Session.OnUi(() => form.Text);
            // Saves without closing, so the dialog stays open with a committed item.
            Session.PostOnUi(() => form.CommandManager.FindBarItem("ItemEdit.SaveNotVisibleWhenNotAvailable").PerformClick());
            Session.WaitUntil(() => m_app.Manager.ItemService.GetAllLatestItems().Any(i => caption.StartsWith(i.ItemNum + " ") && i.Committed));
            Session.WaitUntil(() => form.Enabled);
            // As a pick in the General tab's revision box does: the revision is shown again.
            Session.OnUi(() => form.TabControl.GeneralControl.SetItemRevision(
                new ItemRevisionExplorerObject(((ItemDataMgr)form.ExplorerDataModel).GetTargetItemRevision(true)), false));
            // Collects the unit box's items after the revision has been shown twice.
            object[] units = Session.OnUi(() => Find<ComboBoxEdit>(form, c => c.Name == "m_comboUnit").Properties.Items.Cast<object>().ToArray());
            Session.PostOnUi(() => form.SaveAndClose());
            Session.WaitUntil(() => form.IsDisposed);
            // The count of distinct texts equals the item count only when no unit is listed twice.
            // For example, [Each, Each] gives 1 against 2 and fails.
            Assert.Equal(units.Select(u => u.ToString()).Distinct().Count(), units.Length);
        }

        [Fact]
        public void AlwaysOnTop_FromTheItemDialogsMenu_ActsOnTheDialog()
        {
            EditCreateForm form = NewItemDialog();
            Session.PostOnUi(() => form.CommandManager.FindBarItem("ItemEdit.AlwaysOnTop").PerformClick());
            // TopMost is read on the UI thread until the command has applied it to the dialog.
            Session.WaitUntil(() => Session.OnUi(() => form.TopMost));
            // The View menu's entry shows its check mark, as the command's state says.
            Session.WaitUntil(() => form.Controls.OfType<ToolStrip>().SelectMany(s => s.Items.OfType<ToolStripDropDownButton>())
                .Single(b => b.Name == "ItemEdit.ViewHeader").DropDownItems["ItemEdit.AlwaysOnTop"] is ToolStripMenuItem entry && entry.Checked);
            Session.PostOnUi(() => form.SaveAndClose());
            Session.WaitUntil(() => form.IsDisposed);
        }

        [Fact]
        public void SaveAndClose_FromTheFileMenusEntryReadingSo_ClosesTheDialog()
        {
            EditCreateForm form = NewItemDialog();
            Session.OnUi(() => Find<Control>(form, c => c.Name == "m_txtItemTitle").Text = "Plate");
            // As after a Save and Close: the File menu's Save entry reads Save and Close.
            Session.OnUi(() => form.SetSaveAndCloseInfo());
            try
            {
                // The composite Save entry reads Save and Close and closes the dialog after
                // saving.
                Session.PostOnUi(() => form.CommandManager.FindBarItem("ItemEdit.SaveCompositeNotVisibleWhenNotAvailable").PerformClick());
                Session.WaitUntil(() => form.IsDisposed);
            }
            finally
            {
                SaveItemShownInMenu.IsSaveAndClose = false;
            }
        }

        [Fact]
        public void MenuBar_OfTheItemDialog_IsAboveItsToolBars()
        {
            EditCreateForm form = NewItemDialog();
            // The toolstrip with the smallest Top is the highest one on the form, and it must hold
            // the File menu.
            ToolStrip top = Session.OnUi(() => form.Controls.OfType<ToolStrip>().OrderBy(s => s.Top).First());
            Assert.NotNull(Session.OnUi(() => top.Items["ItemEdit.FileHeader"]));
            Session.PostOnUi(() => form.SaveAndClose());
            Session.WaitUntil(() => form.IsDisposed);
        }

        [Fact]
        public void SelectionSet_OfTheItemDialogsTabsOnTheBomTab_IsTheDialogsBomSelection()
        {
            // The main window shows a folder, so its preview is no item preview.
            ShowGroup("VaultGroup");
            // The wait makes sure the folder view is shown before the dialog opens.
            Session.WaitUntil(() => Session.App.ExplorerForm.ViewControl is FolderViewControl);
            EditCreateForm form = NewItemDialog();
            bool same = Session.OnUi(() =>
            {
                DevExpress.XtraTab.XtraTabControl tabs = Find<DevExpress.XtraTab.XtraTabControl>(form);
                tabs.SelectedTabPage = tabs.TabPages.Cast<DevExpress.XtraTab.XtraTabPage>().Single(p => p.Name == "m_BomPage");
                // ReferenceEquals requires the very same SelectionSet instance, not an equal one.
                return ReferenceEquals(form.TabControl.BomControl.SelectionSet, ((IExplorerControl)form.TabControl).SelectionSet);
            });
            Session.PostOnUi(() => form.SaveAndClose());
            Session.WaitUntil(() => form.IsDisposed);
            // The result is asserted only after the dialog has closed, so a failure doesn't leave
            // the dialog open for later tests.
            Assert.True(same);
        }

        [Fact]
        public void Promote_IsNotOfferedForAnItemSelectedInTheItemMaster()
        {
            SelectInItemMaster(CreateItem());
            // A new PromoteCommand reads its state from the current selection, here an item in the
            // item master.
            Assert.False(Session.OnUi(() => new PromoteCommand().GetState().Enabled));
        }

        [Fact]
        public void Close_FromTheItemDialogsFileMenuShown_ClosesTheDialog()
        {
            EditCreateForm form = NewItemDialog();
            // Presses the Exit entry of the File menu's dropdown directly.
            Session.PostOnUi(() => form.Controls.OfType<ToolStrip>().SelectMany(s => s.Items.OfType<ToolStripDropDownButton>())
                .Single(b => b.Name == "ItemEdit.FileHeader").DropDownItems["ItemEdit.Exit"].PerformClick());
            // The prompt that follows is answered No, and the dialog must still close.
            Answer(DialogResult.No);
            Session.WaitUntil(() => form.IsDisposed);
        }

        [Fact]
        public void CancelEdit_OfANewItemNeverSaved_ClosesTheDialogWithNoMessage()
        {
            EditCreateForm form = NewItemDialog();
            Session.OnUi(() => Find<Control>(form, c => c.Name == "m_txtItemTitle").Text = "Dropped");
            Session.PostOnUi(() => form.CommandManager.FindBarItem("ItemEdit.ExitEdit").PerformClick());
            // The cancel's confirmation is answered OK.
            Answer(DialogResult.OK);
            Session.WaitUntil(() => form.IsDisposed);
            // Lists the type names of the visible forms and requires that no message box is still
            // shown after the dialog closed.
            Assert.DoesNotContain(Session.OnUi(() => Application.OpenForms.Cast<Form>().Where(f => f.Visible).Select(f => f.GetType().Name).ToList()), n => n == "MessageBoxForm");
        }

        [Fact]
        public void Edit_AfterAChangeDroppedByCancelEdit_StartsWithNothingToSave()
        {
            EditCreateForm form = NewItemDialog();
            string caption = Session.OnUi(() => form.Text);
            // Saves without closing, so the later Cancel Edit has a committed item to return to.
            Session.PostOnUi(() => form.CommandManager.FindBarItem("ItemEdit.SaveNotVisibleWhenNotAvailable").PerformClick());
            Session.WaitUntil(() => m_app.Manager.ItemService.GetAllLatestItems().Any(i => caption.StartsWith(i.ItemNum + " ") && i.Committed));
            Session.WaitUntil(() => form.Enabled);
            // Changes the revision description, a change that Cancel Edit then drops.
            Session.OnUi(() => Find<Control>(form, c => c.Name == "m_txtItemRevDescription").Text = "Dropped");
            Session.PostOnUi(() => form.CommandManager.FindBarItem("ItemEdit.ExitEdit").PerformClick());
            // No drops the change.
            Answer(DialogResult.No);
            // Waits until the dialog has left edit mode and is enabled again.
            Session.WaitUntil(() => !form.IsInEditMode() && form.Enabled);
            Session.PostOnUi(() => form.CommandManager.FindBarItem("ItemEdit.Edit").PerformClick());
            // Edit must have started and the dialog must be enabled before IsDirty is read.
            Session.WaitUntil(() => form.IsInEditMode() && form.Enabled);
            bool dirty = Session.OnUi(() => form.IsDirty);
            Session.PostOnUi(() => form.Close());
            // A dirty dialog asks before closing. The prompt is answered No, so the dialog still
            // closes and the assertion reports the failure instead of the test waiting forever.
            if (dirty)
                Answer(DialogResult.No);
            Session.WaitUntil(() => form.IsDisposed);
            Assert.False(dirty);
        }

        /// <summary> Creates an item from the new-item dialog: Save and Close, as the dialog's command runs it, commits it as the dialog closes. </summary>
        private Item CreateItem()
        {
            EditCreateForm form = NewItemDialog();
            // The caption is read before closing. Once the dialog is disposed, the caption still
            // identifies the item.
            string caption = Session.OnUi(() => form.Text);
            Session.PostOnUi(() => form.SaveAndClose());
            Session.WaitUntil(() => form.IsDisposed);
            // Single needs exactly one latest item whose number plus a space starts the caption.
            // For example, a caption "1001 Bracket" matches number "1001" but not "100", since
            // "100 " is no prefix of it.
            return m_app.Manager.ItemService.GetAllLatestItems().Single(i => caption.StartsWith(i.ItemNum + " "));
        }

        /// <summary> Shows the root of the navigation group's tree in the main view. </summary>
        private void ShowGroup(string name)
        {
            Session.OnUi(() =>
            {
                ExplorerNavBarControl navigation = Session.App.ExplorerForm.NavigationControl;
                System.Collections.IEnumerator groups = navigation.Groups;
                while (groups.MoveNext())
                {
                    // Each group's Name is compared. Only the matching group becomes active and
                    // gets its tree refocused.
                    NavBarGroup group = (NavBarGroup)groups.Current;
                    if (group.Name == name)
                    {
                        // The NavBarGroup's Tag holds the explorer's own group object, which
                        // ActiveGroup takes.
                        navigation.ActiveGroup = (ExplorerNavBarControl.Group)group.Tag;
                        ExplorerTreeView tree = Find<ExplorerTreeView>(group.ControlContainer);
                        // Clearing the focus first makes setting the root a real change, even when
                        // the root was already focused, so its view is shown again.
                        tree.FocusedNode = null;
                        tree.FocusedNode = tree.Nodes[0];
                    }
                }
            });
        }

        [Fact]
        public void NavigationGroup_ChosenAgain_ShowsItsViewAgain()
        {
            // Shows the item master first, so that choosing it again later is a real return to it.
            ShowGroup("ItemMasterGroup");
            Session.WaitUntil(() => Session.App.ExplorerForm.ViewControl is ItemMasterControl);
            ShowGroup("AllFoldersGroup");
            Session.WaitUntil(() => !(Session.App.ExplorerForm.ViewControl is ItemMasterControl));
            // Only the group is chosen: its tree keeps the node focused before.
            Session.OnUi(() =>
            {
                ExplorerNavBarControl navigation = Session.App.ExplorerForm.NavigationControl;
                // Only ActiveGroup is set here, and the group tree's focused node is left
                // untouched.
                for (System.Collections.IEnumerator groups = navigation.Groups; groups.MoveNext(); )
                    if (((NavBarGroup)groups.Current).Name == "ItemMasterGroup")
                        navigation.ActiveGroup = (ExplorerNavBarControl.Group)((NavBarGroup)groups.Current).Tag;
            });
            // Setting the active group alone must bring the item master view back.
            Session.WaitUntil(() => Session.App.ExplorerForm.ViewControl is ItemMasterControl);
        }

        /// <summary> Shows the item master and selects the item in its grid. </summary>
        private void SelectInItemMaster(Item item)
        {
            // Shows the item master and waits until it is the main view, before anything is
            // selected.
            ShowGroup("ItemMasterGroup");
            Session.WaitUntil(() => Session.App.ExplorerForm.ViewControl is ItemMasterControl);
            // SetSelection returns whether it selected the rows, so WaitUntil retries it until it
            // returns true. The row is the item's tip revision, looked up by master id.
            Session.WaitUntil(() => ((ItemMasterControl)Session.App.ExplorerForm.ViewControl).SetSelection(new System.Collections.Generic.List<ItemRevisionExplorerObject>
            {
                new ItemRevisionExplorerObject(Connectivity.Services.Item.ItemServices.Instance.GetTipItemRevision(Session.App.GetVdfConnection(), item.MasterId, true))
            }));
        }

        /// <summary> Presses the button of the given result in the message box the program shows. </summary>
        private void Answer(DialogResult result)
        {
            // The result's name is used as the button text. For example, DialogResult.Yes looks
            // for a button reading "Yes".
            Answer("MessageBoxForm", result.ToString());
        }

        /// <summary> Presses the button of the given text in the shown dialog of the given type. </summary>
        private void Answer(string dialogType, string button)
        {
            Form box = null;
            // Keeps the first visible open form whose type name matches.
            Session.WaitUntil(() => (box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name == dialogType)) != null);
            // Mnemonic ampersands are dropped before comparing, so "&Yes" matches "Yes". Find
            // returns null when no button matches, and the click then throws.
            Session.OnUi(() => Find<Button>(box, b => b.Text.Replace("&", "") == button).PerformClick());
        }

        /// <summary> The first control of the type (and match) among the control's children at any depth (Controls.Find trips over the dialog's unnamed controls under Mono). </summary>
        private static T Find<T>(Control parent, Func<T, bool> match = null) where T : Control
        {
            // Searches depth-first in child order. A control of type T that fails match still has
            // its children searched.
            foreach (Control child in parent.Controls)
            {
                // Takes the child itself when it is a T that passes match. Otherwise it takes the
                // first match found beneath that child.
                T found = child is T && (match == null || match((T)child)) ? (T)child : Find<T>(child, match);
                if (found != null)
                    return found;
            }
            // Null when nothing at any depth matches. Callers use the result directly.
            return null;
        }

        [Fact]
        public void Delete_TheSelectedItemAfterConfirming_IsGoneFromTheServer()
        {
            Item item = CreateItem();
            SelectInItemMaster(item);
            Session.ClickMenu("ActionsHeader", "Item.Delete");
            // Delete asks in a message box, and Yes confirms.
            Answer(DialogResult.Yes);
            // Polls until no latest item on the server has this master id.
            Session.WaitUntil(() => !m_app.Manager.ItemService.GetAllLatestItems().Any(i => i.MasterId == item.MasterId));
        }

        [Fact]
        public void ChangeState_OfTheSelectedItem_MovesItToTheChosenState()
        {
            Item item = CreateItem();
            LfCycDef release = m_app.Manager.LifeCycleService.AddLifeCycleDefinition("Item Release", "Item Release", "");
            LfCycState work = m_app.Manager.LifeCycleService.AddLifeCycleState(release.Id, "Work in Progress", "Work in Progress", "", true, false, false, 1);
            LfCycState released = m_app.Manager.LifeCycleService.AddLifeCycleState(release.Id, "Released", "Released", "", false, true, false, 2);
            // The transition from work to released, the one state change the dialog is then asked
            // to make.
            m_app.Manager.LifeCycleService.AddLifeCycleStateTransition(work.Id, released.Id);
            // Gives the item the new definition, with work as its state.
            m_app.Manager.ItemService.UpdateItemLifeCycleDefinitions(new[] { item.MasterId }, new[] { release.Id }, new[] { work.Id }, "");
            SelectInItemMaster(item);
            Session.ClickMenu("ActionsHeader", "Item.ChangeState");
            Form form = Session.WaitForForm("ChangeStateDialog");
            Session.OnUi(() =>
            {
                ComboBoxEdit states = Find<ComboBoxEdit>(form, c => c.Name == "m_changeStateComboBoxEdit");
                // Picks Released by its displayed text. Single fails if it is missing or listed
                // twice.
                states.SelectedItem = states.Properties.Items.Cast<object>().Single(i => i.ToString() == "Released");
                Find<SimpleButton>(form, b => b.Name == "m_okButton").PerformClick();
            });
            // Polls until the item's latest version is in the released state.
            Session.WaitUntil(() => m_app.Manager.ItemService.GetLatestItemsByItemMasterIds(new[] { item.MasterId }).Single().LfCycStateId == released.Id);
        }

        [Fact]
        public void ChangeNumber_OfTheSelectedItem_SavesTheNumberTheSchemeGives()
        {
            Item item = CreateItem();
            SelectInItemMaster(item);
            Session.ClickMenu("ActionsHeader", "Item.ChangeNumber");
            Form form = Session.WaitForForm("ChangeItemNumberForm");
            // OK is pressed with the number the scheme put in the form. No number is typed.
            Session.PostOnUi(() => Find<SimpleButton>(form, b => b.Name == "m_buttonOK").PerformClick());
            Session.WaitUntil(() => form.IsDisposed);
            Item renumbered = m_app.Manager.ItemService.GetLatestItemsByItemMasterIds(new[] { item.MasterId }).Single();
            // The renumbered item must be committed under a number different from its first one.
            Assert.True(renumbered.Committed && renumbered.ItemNum != item.ItemNum);
        }

        /// <summary> Opens the new-item dialog (typing the title given on its General tab) on its BOM tab and adds a row from a new item with the tab's Add Row from New Item; returns the BOM tree. </summary>
        private DevExpress.XtraTreeList.TreeList NewItemWithARow(out EditCreateForm form, string title = null)
        {
            // C# forbids using an out parameter inside a lambda. The dialog local holds the same
            // form so the lambdas below can use it.
            EditCreateForm dialog = form = NewItemDialog();
            // Types the title only when one is given.
            if (title != null)
                Session.OnUi(() => Find<Control>(dialog, c => c.Name == "m_txtItemTitle").Text = title);
            DevExpress.XtraTreeList.TreeList tree = Session.OnUi(() =>
            {
                DevExpress.XtraTab.XtraTabControl tabs = Find<DevExpress.XtraTab.XtraTabControl>(dialog);
                tabs.SelectedTabPage = tabs.TabPages.Cast<DevExpress.XtraTab.XtraTabPage>().Single(p => p.Name == "m_BomPage");
                return Find<DevExpress.XtraTreeList.TreeList>(dialog.TabControl.BomControl);
            });
            // Focuses and expands the root, the new item itself, so Add Row from New Item adds
            // under it.
            Session.OnUi(() => { tree.Focus(); tree.FocusedNode = tree.Nodes[0]; tree.Nodes[0].Expanded = true; });
            // Waits for an enabled tree with no rows yet, so the single row counted next is the
            // one added.
            Session.WaitUntil(() => tree.Enabled && tree.Nodes[0].Nodes.Count == 0);
            Session.PostOnUi(() => dialog.CommandManager.FindBarItem("Item.AddRowFromNewItem").PerformClick());
            // The row counts as added once its node carries an ItemUIObject in its Tag.
            Session.WaitUntil(() => tree.Nodes[0].Nodes.Count == 1 && tree.Nodes[0].Nodes[0].Tag is ItemUIObject);
            return tree;
        }

        /// <summary> The same, saved with the dialog's Save (the dialog stays open for edit). </summary>
        private DevExpress.XtraTreeList.TreeList SavedItemWithARow(out EditCreateForm form)
        {
            DevExpress.XtraTreeList.TreeList tree = NewItemWithARow(out form);
            // Same out-parameter alias as above, for the lambdas below.
            EditCreateForm dialog = form;
            string caption = Session.OnUi(() => dialog.Text);
            Session.PostOnUi(() => dialog.CommandManager.FindBarItem("ItemEdit.SaveNotVisibleWhenNotAvailable").PerformClick());
            // Polls until the item is committed with exactly one BOM row on the server, matched by
            // the caption's number prefix.
            Session.WaitUntil(() => m_app.Manager.ItemService.GetAllLatestItems().Any(i => caption.StartsWith(i.ItemNum + " ") && i.Committed
                && m_app.Manager.ItemService.GetItemBOMAssociationsByItemIds(new[] { i.Id }, false).Length == 1));
            // Waits until the tree is enabled again after the save and shows the row with its
            // ItemUIObject.
            Session.WaitUntil(() => tree.Enabled && tree.Nodes[0].Nodes.Count == 1 && tree.Nodes[0].Nodes[0].Tag is ItemUIObject);
            return tree;
        }

        /// <summary> Saves and closes the dialog; the BOM rows of the item it saved. </summary>
        private ItemAssoc[] SaveAndCloseRows(EditCreateForm form)
        {
            string caption = Session.OnUi(() => form.Text);
            Session.PostOnUi(() => form.SaveAndClose());
            Session.WaitUntil(() => form.IsDisposed);
            // The parent is found by the caption's number prefix, and its latest version's id
            // gives the saved rows.
            Item parent = m_app.Manager.ItemService.GetAllLatestItems().Single(i => caption.StartsWith(i.ItemNum + " "));
            return m_app.Manager.ItemService.GetItemBOMAssociationsByItemIds(new[] { parent.Id }, false);
        }

        [Fact]
        public void TitleAndBomRow_EnteredInTheItemDialog_AreSavedTogether()
        {
            EditCreateForm form;
            NewItemWithARow(out form, "Bracket");
            EditCreateForm dialog = form;
            // The BOM control stays on its own tab page (the preview sets only its logical parent).
            Assert.Equal("m_BomPage", Session.OnUi(() => ((Control)dialog.TabControl.BomControl).Parent.Parent.Name));
            string caption = Session.OnUi(() => dialog.Text);
            // Exactly one BOM row is saved along with the title.
            Assert.Single(SaveAndCloseRows(form));
            Assert.Equal("Bracket", m_app.Manager.ItemService.GetAllLatestItems().Single(i => caption.StartsWith(i.ItemNum + " ")).Title);
        }

        [Fact]
        public void BomRemoveRow_AfterConfirming_SavesTheBomWithoutIt()
        {
            EditCreateForm form;
            DevExpress.XtraTreeList.TreeList tree = SavedItemWithARow(out form);
            // A left click selects the row, so Remove Row applies to it.
            Click(tree, MouseButtons.Left);
            Session.WaitUntil(() => Session.OnUi(() => form.CommandManager.FindBarItem("Item.RemoveRow").Enabled));
            Session.PostOnUi(() => form.CommandManager.FindBarItem("Item.RemoveRow").PerformClick());
            Answer("PromptDialog", "Yes");
            Session.WaitUntil(() => tree.Nodes[0].Nodes.Count == 0);
            // After the save the item has no BOM rows on the server.
            Assert.Empty(SaveAndCloseRows(form));
        }

        [Fact]
        public void BomChangeQuantity_FromTheQuantityMenu_SavesTheRowsNewQuantity()
        {
            EditCreateForm form;
            DevExpress.XtraTreeList.TreeList tree = SavedItemWithARow(out form);
            // A right-click on the row opens its context menu.
            Click(tree, MouseButtons.Right);
            Choose("Change Quantity...");
            Form quantity = null;
            Session.WaitUntil(() => (quantity = Application.OpenForms.OfType<BOMChangeQtyForm>().FirstOrDefault(f => f.Visible)) != null);
            Session.OnUi(() =>
            {
                // Types 3 into the form's only text box, then presses the button reading OK.
                Find<TextEdit>(quantity).Text = "3";
                Find<Button>(quantity, b => b.Text == "OK").PerformClick();
            });
            Session.WaitUntil(() => quantity.IsDisposed);
            // The saved row's quantity must be 3.
            Assert.Equal(3, SaveAndCloseRows(form).Single().Quant);
        }

        [Fact]
        public void BomIncludedCell_ClickedOnASavedRow_SavesTheRowTurnedOff()
        {
            EditCreateForm form;
            DevExpress.XtraTreeList.TreeList tree = SavedItemWithARow(out form);
            Click(tree, MouseButtons.Left, "ItemIncluded_BomRow");
            // The saved row stays in the BOM with IsIncluded false.
            Assert.False(SaveAndCloseRows(form).Single().IsIncluded);
        }

        [Fact]
        public void BomRowMenu_OfARowNotYetSaved_DisablesGoToItem()
        {
            EditCreateForm form;
            DevExpress.XtraTreeList.TreeList tree = NewItemWithARow(out form);
            // Right-clicks an unsaved row in its item-number column to open the row's menu.
            Click(tree, MouseButtons.Right, "ItemDetailId_BomRow");
            // Takes the last "Go To Item" bar item, the one belonging to the menu just opened.
            Assert.False(Session.OnUi(() => Session.App.ExplorerForm.BarManager.Items.Cast<DevExpress.XtraBars.BarItem>().Last(i => i.Caption == "Go To Item").Enabled));
            Session.PostOnUi(() => form.SaveAndClose());
            Session.WaitUntil(() => form.IsDisposed);
        }

        [Fact]
        public void BomTurnRowOff_OnARowFromANewItem_DropsTheRowAndTheItemSaves()
        {
            EditCreateForm form;
            DevExpress.XtraTreeList.TreeList tree = NewItemWithARow(out form);
            // Opens the row menu from the Included column.
            Click(tree, MouseButtons.Right, "ItemIncluded_BomRow");
            Choose("Turn Row Off");
            // A row from a new, unsaved item leaves the tree entirely when turned off.
            Session.WaitUntil(() => tree.Nodes[0].Nodes.Count == 0);
            Assert.Empty(SaveAndCloseRows(form));
        }

        [Fact]
        public void BomRowMenu_OfARowRightClickedWhileTheRootIsSelected_TurnsThatRowOff()
        {
            EditCreateForm form;
            DevExpress.XtraTreeList.TreeList tree = SavedItemWithARow(out form);
            Session.OnUi(() =>
            {
                tree.Focus();
                tree.FocusedNode = tree.Nodes[0];
                TreeView view = Find<TreeView>(tree);
                // The x offset of the ItemDetailId column is the sum of the widths of the visible
                // columns before it. For example, widths 120 and 80 give 200, and the click lands
                // at 202.
                int x = tree.Columns.Where(c => c.Visible).TakeWhile(c => c.FieldName != "ItemDetailId_BomRow").Sum(c => c.Width);
                // Both mouse down and mouse up are raised at the row's point while the root stays
                // focused. The menu must still act on the row under the pointer.
                foreach (string raise in new[] { "OnMouseDown", "OnMouseUp" })
                    typeof(Control).GetMethod(raise, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                        .Invoke(view, new object[] { new MouseEventArgs(MouseButtons.Right, 1, x + 2, view.Nodes[0].Nodes[0].Bounds.Y + 2, 0) });
            });
            Choose("Turn Row Off");
            // The saved row stays in the BOM with IsIncluded false.
            Assert.False(SaveAndCloseRows(form).Single().IsIncluded);
        }

        /// <summary> Clicks the BOM row added, in the given column or its first (a right-click opens its context menu). </summary>
        private void Click(DevExpress.XtraTreeList.TreeList tree, MouseButtons button, string column = null)
        {
            Session.OnUi(() =>
            {
                tree.Focus();
                // Focuses the only row under the root, so its node is the TreeView's selected one.
                tree.FocusedNode = tree.Nodes[0].Nodes[0];
                TreeView view = Find<TreeView>(tree);
                // The selected node's bounds give the row's y position. With no column given, they
                // also give its x position.
                System.Drawing.Rectangle row = view.SelectedNode.Bounds;
                // Sums the widths of the visible columns before the named one, as in the
                // right-click test above. The click goes 2 pixels inside that point.
                int x = column == null ? row.X : tree.Columns.Where(c => c.Visible).TakeWhile(c => c.FieldName != column).Sum(c => c.Width);
                typeof(Control).GetMethod("OnMouseUp", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(view, new object[] { new MouseEventArgs(button, 1, x + 2, row.Y + 2, 0) });
            });
        }

        /// <summary> Presses the entry of the context menu opened last. </summary>
        private void Choose(string entry)
        {
            // Last picks the newest bar item with this caption, which belongs to the context menu
            // opened last.
            Session.PostOnUi(() => Session.App.ExplorerForm.BarManager.Items.Cast<DevExpress.XtraBars.BarItem>().Last(i => i.Caption == entry).PerformClick());
        }

        [Fact]
        public void Purge_FromTheItemsMenu_DeletesItsOlderVersionsAndShowsTheResult()
        {
            Item item = CreateItem();
            Item edit = m_app.Manager.ItemService.EditItem(item.MasterId);
            // Committing an edit adds a second version, which gives Purge an older version to
            // delete.
            m_app.Manager.ItemService.UpdateAndCommitItems(new[] { edit });
            SelectInItemMaster(item);
            // Right-clicks the item master's grid, in the same way as ChooseOnSelectedItem.
            Session.PostOnUi(() => typeof(Control).GetMethod("OnMouseUp", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(Find<DevExpress.XtraGrid.GridControl>(Session.App.ExplorerForm.ViewControl.Control), new object[] { new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0) }));
            Connectivity.Explorer.Framework.ExplorerContextMenu menu = Connectivity.Common.CommonApp.Instance.ContextManager
                .GetDefaultConfiguration<Connectivity.Explorer.Framework.ExplorerContextMenu>(typeof(ItemRevisionExplorerObject))[0];
            Session.WaitUntil(() => menu.Visible);
            Session.PostOnUi(() => menu.LinksPersistInfo.Cast<DevExpress.XtraBars.LinkPersistInfo>().First(l => l.Item.Caption == "Purge...").Item.PerformClick());
            // The purge form is confirmed with OK, and a result form follows.
            Answer("PurgeItemsForm", "OK");
            Form result = Session.WaitForForm("PurgeItemResultForm");
            // After the purge, the history of the item master holds one entry.
            Assert.Single(m_app.Manager.ItemService.GetItemHistoryByItemMasterId(item.MasterId));
            // Closes the result form with its close button.
            Session.Close(result, "m_closeButton");
        }

        [Fact]
        public void Promote_TheSelectedFile_SavesANewItemLinkedToIt()
        {
            ShowGroup("VaultGroup");
            Session.WaitUntil(() => Session.App.ExplorerForm.ViewControl is FolderViewControl);
            // Focuses the first row of the folder grid as the file to promote.
            Session.OnUi(() => ((FolderViewControl)Session.App.ExplorerForm.ViewControl).View.FocusedRowHandle = 0);
            Session.ClickMenu("ActionsHeader", "Item.Promote");
            EditCreateForm form = (EditCreateForm)Session.WaitForForm("EditCreateForm");
            Session.PostOnUi(() => form.SaveAndClose());
            Session.WaitUntil(() => form.IsDisposed);
            // The promoted item takes its title from the file name without extension. Single fails
            // if no item, or more than one, has that title.
            Item item = m_app.Manager.ItemService.GetAllLatestItems().Single(i => i.Title == "part");
            Assert.Equal("part.ipt", m_app.Manager.ItemService.GetItemFileAssociationsByItemIds(new[] { item.Id }).Single().FileName);
        }

        [Fact]
        public void Promote_TwoSelectedFiles_SavesAnItemForEach()
        {
            DocumentService documents = m_app.Manager.DocumentService;
            // Two files whose names start with z, so they can be found among the rows in the
            // folder grid.
            foreach (string name in new[] { "zbolt.ipt", "znut.ipt" })
                documents.AddFile(documents.GetFolderRoot().Id, name, null, DateTime.Now, null, null, null, null, null, FileClassification.None, false, new byte[] { 1 });
            // Switches to the item master and then back, so the vault group's view is shown again
            // and lists the files just added.
            ShowGroup("ItemMasterGroup");
            ShowGroup("VaultGroup");
            Func<int[]> rows = () =>
            {
                FolderViewControl folder = Session.App.ExplorerForm.ViewControl as FolderViewControl;
                // The row indexes whose names start with z. This is empty while the main view is
                // not the folder view.
                return folder == null ? new int[0] : Enumerable.Range(0, folder.View.RowCount).Where(i => ((FolderViewControl.Row)folder.View.GetRow(i)).Name.StartsWith("z")).ToArray();
            };
            Session.WaitUntil(() => rows().Length == 2);
            Session.OnUi(() =>
            {
                int[] promoted = rows();
                DevExpress.XtraGrid.Views.Grid.GridView view = ((FolderViewControl)Session.App.ExplorerForm.ViewControl).View;
                // Focusing one row and selecting the other leaves both files selected for Promote.
                view.FocusedRowHandle = promoted[0];
                view.SelectRow(promoted[1]);
            });
            Session.ClickMenu("ActionsHeader", "Item.Promote");
            // Polls until the server has a committed item for each of the two files, found by
            // their titles.
            Session.WaitUntil(() => m_app.Manager.ItemService.GetAllLatestItems().Count(i => (i.Title == "zbolt" || i.Title == "znut") && i.Committed) == 2);
        }
    }
}
