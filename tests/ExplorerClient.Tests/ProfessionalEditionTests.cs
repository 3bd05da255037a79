/*
 * Tests for the Professional edition: which plug-ins load after sign-in and whether the root can
 * be browsed, sign-out while the item master or change-order view is shown, a static check of the
 * command configuration embedded in the edition's assembly, and creating a custom object
 * definition from the administration dialog. The UI tests use UiSession the same way as the other
 * editions' tests. The configuration test loads only the XML and reflects over the handler types,
 * without starting the application.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.Connectivity.WebServices.Store;
using Autodesk.Connectivity.WebServices;
using Autodesk.Connectivity.WebServicesTools;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;
using DevExpress.XtraEditors;
using Xunit;
using Professional = Connectivity.Application.Product.ApplicationClass;

namespace ExplorerClient.Tests
{
    /// <summary> The Professional edition (054): its plug-ins, browsing, and the commands of its configuration. </summary>
    public class ProfessionalEditionTests
    {
        /// <summary>
        /// The manifest resource name passed to LoadResourceConfiguration with the Professional
        /// assembly.
        /// </summary>
        private const string ConfigurationResource = "Connectivity.Explorer.Product.Configurations.ProductstreamCommandConfiguration.xml";

        /// <summary>
        /// Only the root is seeded here: one folder and one file, which are listed in that order.
        /// </summary>
        private static void Seed(DocumentService documents)
        {
            Folder root = documents.GetFolderRoot();
            documents.AddFolder("Designs", root.Id, false);
            documents.AddFile(root.Id, "readme.txt", null, DateTime.Now, null, null, null, null, null, FileClassification.None, false, new byte[] { 2 });
        }

        [Fact]
        public void Professional_SignedInLoadsItemAndChangeOrderPluginsAndBrowses()
        {
            using (UiSession session = UiSession.Run(icon => new Professional(icon), Seed))
            {
                session.SignInWith("Administrator", "");
                session.WaitUntil(() => session.App.GetVdfConnection() != null && session.App.ExplorerForm.ViewControl != null);
                // In this edition the private field is a List of IVaultApplicationBasePlugin, not
                // an ArrayList, so the cast differs from the other editions' tests.
                var plugins = (List<IVaultApplicationBasePlugin>)typeof(Professional).GetField("m_initializedPlugins", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(session.App);
                string[] names = plugins.Select(p => p.GetType().FullName).ToArray();
                Assert.Contains("Connectivity.Explorer.DocumentPS.VaultApplicationPlugin", names);
                Assert.Contains("Connectivity.Explorer.Item.VaultApplicationPlugin", names);
                Assert.Contains("Connectivity.Explorer.ChangeOrderFW.VaultApplicationPlugin", names);
                Assert.Equal("Vault Professional 2024", session.OnUi(() => session.App.ExplorerForm.Text));
                // Reads the grid rows the same way as GridNames in the other editions' tests.
                Assert.Equal(new[] { "Designs", "readme.txt" }, session.OnUi(() =>
                {
                    FolderViewControl view = (FolderViewControl)session.App.ExplorerForm.ViewControl;
                    return Enumerable.Range(0, view.View.RowCount).Select(i => ((FolderViewControl.Row)view.View.GetRow(i)).Name).ToArray();
                }));
            }
        }

        [Fact]
        public void SignOut_AfterTheItemMasterWasShownAndAnotherGroupChosen_ShowsNoMessage()
        {
            using (UiSession session = UiSession.Run(icon => new Professional(icon), documents =>
            {
                // The seed signs in to the item service and adds and commits one item revision in
                // the first category of entity class "ITEM", so the item master has a row to show.
                // Indexing [0] throws if the server returns no category.
                using (WebServiceManager manager = new WebServiceManager(new UserPasswordCredentials("localhost", "Vault", "Administrator", "")))
                    manager.ItemService.UpdateAndCommitItems(new[] { manager.ItemService.AddItemRevision(manager.CategoryService.GetCategoriesByEntityClassId("ITEM", true)[0].Id) });
            }))
            {
                session.SignInWith("Administrator", "");
                session.WaitUntil(() => session.App.GetVdfConnection() != null && session.App.ExplorerForm.ViewControl != null);
                // Walks the navigation bar's groups and activates the one whose Name matches,
                // using the group object kept in its Tag; a name with no match changes nothing.
                Action<string> show = name => session.OnUi(() =>
                {
                    ExplorerNavBarControl navigation = session.App.ExplorerForm.NavigationControl;
                    for (System.Collections.IEnumerator groups = navigation.Groups; groups.MoveNext(); )
                        if (((DevExpress.XtraNavBar.NavBarGroup)groups.Current).Name == name)
                            navigation.ActiveGroup = (ExplorerNavBarControl.Group)((DevExpress.XtraNavBar.NavBarGroup)groups.Current).Tag;
                });
                show("ItemMasterGroup");
                // The view is matched by its type name, because the item master control type is
                // not referenced from this project.
                session.WaitUntil(() => session.App.ExplorerForm.ViewControl.GetType().Name == "ItemMasterControl");
                show("VaultGroup");
                // The sign-out is posted rather than invoked, because a modal message it opened
                // would block an Invoke; the assertion below then sees any such box among the
                // visible forms.
                session.PostOnUi(() => session.App.SignOut());
                // Run after the sign-out, or within the loop of a message it shows.
                Assert.Equal(new Form[] { session.App.ExplorerForm }, session.OnUi(() => Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToArray()));
            }
        }

        [Fact]
        public void SignOut_WithTheChangeOrdersOrTheItemMasterShown_LeavesNoView()
        {
            using (UiSession session = UiSession.Run(icon => new Professional(icon)))
            {
                // On the first pass the sign-in dialog comes from Run. On the second pass the
                // previous pass has signed out, so SignIn(false) is posted to open the dialog
                // again.
                foreach (string group in new[] { "ChangeOrderGroup", "ItemMasterGroup" })
                {
                    if (group != "ChangeOrderGroup")
                        session.PostOnUi(() => session.App.SignIn(false));
                    session.SignInWith("Administrator", "");
                    session.WaitUntil(() => session.App.GetVdfConnection() != null && session.App.ExplorerForm.ViewControl != null);
                    session.OnUi(() =>
                    {
                        ExplorerNavBarControl navigation = session.App.ExplorerForm.NavigationControl;
                        for (System.Collections.IEnumerator groups = navigation.Groups; groups.MoveNext(); )
                            if (((DevExpress.XtraNavBar.NavBarGroup)groups.Current).Name == group)
                                navigation.ActiveGroup = (ExplorerNavBarControl.Group)((DevExpress.XtraNavBar.NavBarGroup)groups.Current).Tag;
                    });
                    // The wait ends once the chosen group has replaced the folder grid with its
                    // own view.
                    session.WaitUntil(() => !(session.App.ExplorerForm.ViewControl is FolderViewControl));
                    session.PostOnUi(() => session.App.SignOut());
                    // The test waits until the connection is gone before it asserts that no view
                    // is left.
                    session.WaitUntil(() => session.App.GetVdfConnection() == null);
                    // The signed-out window lists nothing (the list's search would run without a connection).
                    Assert.Null(session.OnUi(() => session.App.ExplorerForm.ViewControl));
                }
            }
        }

        /// <summary> Every entry of the edition's menus names a command, and every command names a handler class the plug-ins hold. </summary>
        [Fact]
        public void Configuration_MenusNameCommandsAndCommandsNameHandlers()
        {
            // Loads the embedded XML into a CommandConfiguration; no session or window is
            // involved.
            CommandConfiguration configuration = new CommandConfiguration();
            configuration.LoadResourceConfiguration(typeof(Professional).Assembly, ConfigurationResource);
            // The function is first assigned null so that the lambda can call itself. It yields
            // each menu item, then all of its descendants in depth-first order.
            Func<CommandConfiguration.MenuItem, IEnumerable<CommandConfiguration.MenuItem>> flatten = null;
            flatten = m => new[] { m }.Concat(m.MenuItems.SelectMany(flatten));
            // Entries with a null CommandID are skipped. The remaining IDs that FindCommand cannot
            // resolve are collected, so a failure lists every one of them at once.
            string[] missing = configuration.Menus.SelectMany(flatten).Where(m => m.CommandID != null && configuration.FindCommand(m.CommandID) == null).Select(m => m.CommandID).ToArray();
            Assert.Empty(missing);
            foreach (CommandConfiguration.Command command in configuration.Commands)
            {
                // Handler is split at the first comma only, into an assembly name and a type name.
                // For example, "A,B.C,D" gives "A" and "B.C,D". A Handler with no comma leaves
                // parts with one element, so parts[1] throws.
                string[] parts = command.Handler.Split(new[] { ',' }, 2);
                Type type = Assembly.Load(parts[0]).GetType(parts[1], false);
                // The handler must be a concrete ExplorerCommand; the message names the command ID
                // and the handler text.
                Assert.True(type != null && typeof(ExplorerCommand).IsAssignableFrom(type) && !type.IsAbstract, command.ID + ": " + command.Handler);
                // A go-to command is made with the combo box of its toolbar box.
                Type[] arguments = typeof(GotoCommand).IsAssignableFrom(type) ? new[] { typeof(DevExpress.XtraEditors.Repository.RepositoryItemComboBox) } : command.Param == null ? Type.EmptyTypes : new[] { typeof(string) };
                // The expected public constructor depends on the type: a GotoCommand takes a
                // RepositoryItemComboBox; any other command takes a string when Param is set, and
                // otherwise no arguments.
                Assert.NotNull(type.GetConstructor(arguments));
            }
            // Each context and dialog menu named here must exist in the configuration.
            foreach (string menu in new[] { "COMaster.ContextMenu", "CO.ContextMenu", "CO.CommentsContextMenu", "CO.AssociatedItemContextMenu", "CO.AssociatedFileContextMenu", "CO.FileAssociatedItemsContextMenu", "ItemMaster.ContextMenu", "Item.ContextMenu", "COEdit.DialogMenu" })
                Assert.NotNull(configuration.FindMenu(menu));
            // "CO.Delete" must be defined as a command.
            Assert.NotNull(configuration.FindCommand("CO.Delete"));
        }

        /// <summary> The Custom Objects page of the administration dialog opens the definitions, where a new one with the default icon is saved on the server. </summary>
        [Fact]
        public void CustomObjects_NewDefinitionMadeFromTheAdminPage_IsSavedWithItsIcon()
        {
            using (UiSession session = UiSession.Run(icon => new Professional(icon)))
            {
                session.SignInWith("Administrator", "");
                session.WaitUntil(() => session.App.GetVdfConnection() != null && session.App.ExplorerForm.ViewControl != null);
                // Opens the settings dialog if it is not open, selects the
                // "CustomObjectsAdminPage" tab and returns the first control on that page.
                Control page = session.OpenAdminPage("CustomObjectsAdminPage");
                // The click is posted because the button opens the definitions form as a modal
                // dialog.
                session.PostOnUi(() => UiSession.Named<Button>(page, "m_customObjectsButton").PerformClick());
                Form definitions = session.WaitForForm("CustomObjectsForm");
                // The New button is a ToolStripItem, not a Control, so it is found among the items
                // of the form's tool strips.
                session.PostOnUi(() => UiSession.Descendants(definitions).OfType<ToolStrip>().SelectMany(s => s.Items.Cast<ToolStripItem>()).First(i => i.Name == "m_newCustomObjectBarButton").PerformClick());
                Form edit = session.WaitForForm("CustomObjectsEditForm");
                session.OnUi(() =>
                {
                    UiSession.Named<Control>(edit, "m_displayNameTextBox").Text = "Project";
                    UiSession.Named<Control>(edit, "m_pluralNameTextBox").Text = "Projects";
                    // With the default icon checked, the saved definition must carry icon bytes,
                    // which the assertion below checks as non-empty.
                    UiSession.Named<CheckEdit>(edit, "m_useDefaultIconCheckBox").Checked = true;
                });
                session.PostOnUi(() => UiSession.Named<Button>(edit, "m_okButton").PerformClick());
                session.WaitUntil(() => !edit.Visible);
                // The test reads the store directly once the edit form has hidden; Single also
                // requires that exactly one definition was saved.
                CustEntDef saved = DocumentStore.Read(d => d.CustEntDefs.Single());
                Assert.Equal(new[] { "Project", "Projects" }, new[] { saved.DispName, saved.DispNamePlural });
                Assert.NotEmpty(saved.Icon);
                // The definitions grid must show the new definition as its only row after the edit
                // form closes.
                Assert.Equal(1, session.OnUi(() => ((DevExpress.XtraGrid.Views.Grid.GridView)UiSession.Named<DevExpress.XtraGrid.GridControl>(definitions, "m_customObjectsGridControl").MainView).RowCount));
            }
        }
    }
}
