using System;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Connectivity.WebServices;
using Autodesk.Connectivity.WebServicesTools;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.Item;
using DevExpress.XtraNavBar;
using ExplorerClient.Tests;
using Xunit;
using Professional = Connectivity.Application.Product.ApplicationClass;

namespace ItemClient.Tests
{
    /// <summary> The one signed-in Professional session of this process, which the item tests share. </summary>
    public sealed class SignedInProfessional : IDisposable
    {
        public SignedInProfessional()
        {
            Session = UiSession.Run(icon => new Professional(icon), documents =>
                documents.AddFile(documents.GetFolderRoot().Id, "part.ipt", null, DateTime.Now, null, null, null, null, null, FileClassification.None, false, new byte[] { 1 }));
            Session.SignInWith("Administrator", "");
            Session.WaitUntil(() => Session.App.GetVdfConnection() != null && Session.App.ExplorerForm.ViewControl != null);
            Manager = new WebServiceManager(new UserPasswordCredentials("localhost", "Vault", "Administrator", ""));
        }

        internal UiSession Session { get; private set; }

        public WebServiceManager Manager { get; private set; }

        public void Dispose()
        {
            Manager.Dispose();
            Session.Dispose();
        }
    }

    /// <summary> Items (041) in the signed-in Professional edition (one session per process). </summary>
    public partial class ItemTests : IClassFixture<SignedInProfessional>
    {
        private readonly SignedInProfessional m_app;

        public ItemTests(SignedInProfessional app)
        {
            m_app = app;
        }

        private UiSession Session
        {
            get { return m_app.Session; }
        }

        /// <summary> Opens the new-item dialog from the Actions menu. </summary>
        private EditCreateForm NewItemDialog()
        {
            Session.ClickMenu("ActionsHeader", "Item.Create");
            return (EditCreateForm)Session.WaitForForm("EditCreateForm");
        }

        [Fact]
        public void SignIn_AddsTheItemAndChangeOrderGroupsTheVaultEnables()
        {
            string[] groups = Session.OnUi(() =>
            {
                System.Collections.IEnumerator e = Session.App.ExplorerForm.NavigationControl.Groups;
                System.Collections.Generic.List<string> names = new System.Collections.Generic.List<string>();
                while (e.MoveNext())
                    names.Add(((NavBarGroup)e.Current).Name);
                return names.ToArray();
            });
            Assert.Contains("ItemMasterGroup", groups);
            Assert.Contains("ChangeOrderGroup", groups);
        }

        [Fact]
        public void NewItem_SavedAndClosedFromItsDialog_IsCommittedOnTheServer()
        {
            Assert.True(CreateItem().Committed);
        }

        [Fact]
        public void EditedTitle_IsSavedByTheDialogsSave()
        {
            EditCreateForm form = NewItemDialog();
            string caption = Session.OnUi(() => form.Text);
            Session.OnUi(() => Find<Control>(form, c => c.Name == "m_txtItemTitle").Text = "Bracket");
            Session.PostOnUi(() => form.CommandManager.FindBarItem("ItemEdit.SaveNotVisibleWhenNotAvailable").PerformClick());
            Session.WaitUntil(() => m_app.Manager.ItemService.GetAllLatestItems().Any(i => caption.StartsWith(i.ItemNum + " ") && i.Committed && i.Title == "Bracket"));
            Session.PostOnUi(() => form.SaveAndClose());
            Session.WaitUntil(() => form.IsDisposed);
        }

        [Fact]
        public void AlwaysOnTop_FromTheItemDialogsMenu_ActsOnTheDialog()
        {
            EditCreateForm form = NewItemDialog();
            Session.PostOnUi(() => form.CommandManager.FindBarItem("ItemEdit.AlwaysOnTop").PerformClick());
            Session.WaitUntil(() => Session.OnUi(() => form.TopMost));
            Session.PostOnUi(() => form.SaveAndClose());
            Session.WaitUntil(() => form.IsDisposed);
        }

        /// <summary> Creates an item from the new-item dialog: Save and Close, as the dialog's command runs it, commits it as the dialog closes. </summary>
        private Item CreateItem()
        {
            EditCreateForm form = NewItemDialog();
            string caption = Session.OnUi(() => form.Text);
            Session.PostOnUi(() => form.SaveAndClose());
            Session.WaitUntil(() => form.IsDisposed);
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
                    NavBarGroup group = (NavBarGroup)groups.Current;
                    if (group.Name == name)
                    {
                        navigation.ActiveGroup = (ExplorerNavBarControl.Group)group.Tag;
                        ExplorerTreeView tree = Find<ExplorerTreeView>(group.ControlContainer);
                        tree.FocusedNode = null;
                        tree.FocusedNode = tree.Nodes[0];
                    }
                }
            });
        }

        /// <summary> Shows the item master and selects the item in its grid. </summary>
        private void SelectInItemMaster(Item item)
        {
            ShowGroup("ItemMasterGroup");
            Session.WaitUntil(() => Session.App.ExplorerForm.ViewControl is ItemMasterControl);
            Session.WaitUntil(() => ((ItemMasterControl)Session.App.ExplorerForm.ViewControl).SetSelection(new System.Collections.Generic.List<ItemRevisionExplorerObject>
            {
                new ItemRevisionExplorerObject(Connectivity.Services.Item.ItemServices.Instance.GetTipItemRevision(Session.App.GetVdfConnection(), item.MasterId, true))
            }));
        }

        /// <summary> Presses the button of the given result in the message box the program shows. </summary>
        private void Answer(DialogResult result)
        {
            Form box = null;
            Session.WaitUntil(() => (box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name == "MessageBoxForm")) != null);
            Session.OnUi(() => Find<Button>(box, b => b.Text.Replace("&", "") == result.ToString()).PerformClick());
        }

        /// <summary> The first control of the type (and match) among the control's children at any depth (Controls.Find trips over the dialog's unnamed controls under Mono). </summary>
        private static T Find<T>(Control parent, Func<T, bool> match = null) where T : Control
        {
            foreach (Control child in parent.Controls)
            {
                T found = child is T && (match == null || match((T)child)) ? (T)child : Find<T>(child, match);
                if (found != null)
                    return found;
            }
            return null;
        }

        [Fact]
        public void Delete_TheSelectedItemAfterConfirming_IsGoneFromTheServer()
        {
            Item item = CreateItem();
            SelectInItemMaster(item);
            Session.ClickMenu("ActionsHeader", "Item.Delete");
            Answer(DialogResult.Yes);
            Session.WaitUntil(() => !m_app.Manager.ItemService.GetAllLatestItems().Any(i => i.MasterId == item.MasterId));
        }

        [Fact]
        public void Promote_TheSelectedFile_SavesANewItemLinkedToIt()
        {
            ShowGroup("VaultGroup");
            Session.WaitUntil(() => Session.App.ExplorerForm.ViewControl is FolderViewControl);
            Session.OnUi(() => ((FolderViewControl)Session.App.ExplorerForm.ViewControl).View.FocusedRowHandle = 0);
            Session.ClickMenu("ActionsHeader", "Item.Promote");
            EditCreateForm form = (EditCreateForm)Session.WaitForForm("EditCreateForm");
            Session.PostOnUi(() => form.SaveAndClose());
            Session.WaitUntil(() => form.IsDisposed);
            Item item = m_app.Manager.ItemService.GetAllLatestItems().Single(i => i.Title == "part");
            Assert.Equal("part.ipt", m_app.Manager.ItemService.GetItemFileAssociationsByItemIds(new[] { item.Id }).Single().FileName);
        }
    }
}
