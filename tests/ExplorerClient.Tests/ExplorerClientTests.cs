/*
 * Tests that drive the Workgroup and Basic application classes through UiSession, which runs each
 * edition on its own UI thread and makes every read and click through the main window's Invoke.
 * Each test owns its session in a using block, so Dispose closes any dialogs and the main window
 * and removes the data folder even when an assertion fails. Seed fills the document server before
 * the UI thread starts. GridNames and FolderTree read the file grid and the folder tree, and
 * SignedInBasic gives a signed-in Basic session. Results are checked in the window, in the private
 * plug-in list read by reflection, and in the store's session count.
 */
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.Connectivity.WebServices;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;
using DevExpress.XtraTreeList;
using Xunit;
using Basic = Connectivity.Application.Vault.ApplicationClass;
using Workgroup = Connectivity.Application.VaultPro.ApplicationClass;

namespace ExplorerClient.Tests
{
    /// <summary>
    /// The jobs of the explorer client, run through the editions' application classes under Xvfb.
    /// The Basic edition's licence check refuses, so its browsing jobs start behind the check.
    /// </summary>
    public class ExplorerClientTests
    {
        /// <summary> A folder "Designs" holding "Parts" and "part.ipt", and "readme.txt" at the root. </summary>
        private static void Seed(DocumentService documents)
        {
            // Seed is passed to Start, which runs it through a fresh DocumentService before the UI
            // thread starts, so the first browse already finds this data. The root listing is
            // "Designs" then "readme.txt", and "Designs" holds "Parts" then "part.ipt".
            Folder root = documents.GetFolderRoot();
            Folder designs = documents.AddFolder("Designs", root.Id, false);
            documents.AddFolder("Parts", designs.Id, false);
            documents.AddFile(designs.Id, "part.ipt", null, DateTime.Now, null, null, null, null, null, FileClassification.None, false, new byte[] { 1 });
            documents.AddFile(root.Id, "readme.txt", null, DateTime.Now, null, null, null, null, null, FileClassification.None, false, new byte[] { 2 });
        }

        /// <summary>
        /// Reads each grid row's Name in row order inside one OnUi call, so the grid is only
        /// touched on the UI thread. If no view is shown (for example after sign-out, when
        /// ViewControl is null), reading view.View throws.
        /// </summary>
        private static string[] GridNames(UiSession session)
        {
            return session.OnUi(() =>
            {
                FolderViewControl view = (FolderViewControl)session.App.ExplorerForm.ViewControl;
                return Enumerable.Range(0, view.View.RowCount).Select(i => ((FolderViewControl.Row)view.View.GetRow(i)).Name).ToArray();
            });
        }

        /// <summary>
        /// Searches the navigation control at every depth for the single control named
        /// "FolderTree"; Single throws if there is none or more than one. This helper does not
        /// marshal itself, so every caller uses it inside OnUi.
        /// </summary>
        private static TreeList FolderTree(UiSession session)
        {
            return (TreeList)session.App.ExplorerForm.NavigationControl.Controls.Find("FolderTree", true).Single();
        }

        /// <summary>
        /// RunBehindCheck starts the message loop without Run, so the program's own sign-in never
        /// opens. The sign-in command is therefore posted here, without waiting, because its dialog
        /// is modal and would block an Invoke; SignInWith then fills that dialog.
        /// </summary>
        private static UiSession SignedInBasic()
        {
            UiSession session = UiSession.RunBehindCheck(icon => new Basic(icon), Seed);
            session.PostOnUi(() => new Connectivity.Application.VaultBase.SignInCommand(false).Execute());
            session.SignInWith("Administrator", "");
            // The connection appears before the view is built, so both are awaited; the browsing
            // tests read the grid right away.
            session.WaitUntil(() => session.App.GetVdfConnection() != null && session.App.ExplorerForm.ViewControl != null);
            return session;
        }

        [Fact]
        public void Workgroup_StartsWithMainWindowAndSignInDialog()
        {
            // Run takes the program's path, so the sign-in dialog opens on its own at start.
            using (UiSession session = UiSession.Run(icon => new Workgroup(icon)))
            {
                Form login = session.WaitForForm("LoginDialog");
                Assert.Equal("Vault Workgroup 2024", session.OnUi(() => session.App.ExplorerForm.Text));
                Assert.True(session.OnUi(() => session.App.ExplorerForm.Visible));
                Assert.Equal(new[] { "FileHeader", "ActionsHeader", "ToolsHeader", "HelpHeader" },
                    session.OnUi(() => session.App.ExplorerForm.MainMenu.Items.Cast<ToolStripItem>().Select(i => i.Name).ToArray()));
                // The sign-in is cancelled first, and then Exit ends Run. WaitForExit joins the UI
                // thread within the timeout and rethrows anything the thread caught.
                session.Close(login, "Cancel");
                session.ClickMenu("FileHeader", "Vault.Exit");
                session.WaitForExit();
            }
        }

        [Fact]
        public void Basic_RefusesWithoutEntitlementAndExitsUninitializingPlugins()
        {
            using (UiSession session = UiSession.Run(icon => new Basic(icon)))
            {
                Form error = session.WaitForForm("ErrorDialog");
                // The refusal comes as an ErrorDialog whose Message must contain "licence".
                Assert.Contains("licence", session.OnUi(() => ((Autodesk.DataManagement.Client.Framework.Forms.ErrorDialog)error).Message));
                // OK ends the application (the class's Application.Exit).
                session.OnUi(() => ((Button)error.Controls["OK"]).PerformClick());
                session.WaitForExit();
                // The plug-in list is private and, in this edition, an ArrayList. After exit it
                // must still hold the plug-ins, but each one must report Initialized false.
                ArrayList plugins = (ArrayList)typeof(Basic).GetField("m_initializedPlugins", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(session.App);
                Assert.NotEmpty(plugins);
                Assert.All(plugins.Cast<VaultApplicationPlugin>(), p => Assert.False(p.Initialized));
            }
        }

        [Fact]
        public void SignIn_GoodUserConnects()
        {
            using (UiSession session = UiSession.Run(icon => new Workgroup(icon)))
            {
                // No seed is needed, because only the connection's user name and the store's
                // session count are checked.
                session.SignInWith("Administrator", "");
                session.WaitUntil(() => session.App.GetVdfConnection() != null);
                Assert.Equal("Administrator", session.OnUi(() => session.App.GetVdfConnection().UserName));
                // Exactly one session is recorded in the server's store after a single sign-in.
                Assert.Equal(1, session.StoreSessions());
            }
        }

        [Fact]
        public void Workgroup_SignedInLoadsDocumentFeaturesAndBrowses()
        {
            using (UiSession session = UiSession.Run(icon => new Workgroup(icon), Seed))
            {
                session.SignInWith("Administrator", "");
                session.WaitUntil(() => session.App.GetVdfConnection() != null && session.App.ExplorerForm.ViewControl != null);
                ArrayList plugins = (ArrayList)typeof(Workgroup).GetField("m_initializedPlugins", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(session.App);
                // The Workgroup list must include the document plug-in, which is matched by its
                // full type name because that type is not referenced here.
                Assert.Contains(plugins.Cast<object>(), p => p.GetType().FullName == "Connectivity.Explorer.DocumentPS.VaultApplicationPlugin");
                // The root is listed with the folder first, then the file.
                Assert.Equal(new[] { "Designs", "readme.txt" }, GridNames(session));
            }
        }

        [Fact]
        public void SignIn_WrongPasswordIsRefused()
        {
            using (UiSession session = UiSession.Run(icon => new Workgroup(icon)))
            {
                // A refused sign-in opens a modal ErrorDialog; SignInWith posted the OK click, so
                // the test is free to wait for it.
                session.SignInWith("Administrator", "wrong");
                Form error = session.WaitForForm("ErrorDialog");
                session.Close(error, "OK");
                // After the error is dismissed, the sign-in dialog is still shown for another try,
                // no connection exists, and the store holds no session.
                Assert.NotNull(session.OnUi(() => UiSession.FindForm("LoginDialog")));
                Assert.Null(session.OnUi(() => session.App.GetVdfConnection()));
                Assert.Equal(0, session.StoreSessions());
            }
        }

        [Fact]
        public void Browse_FolderTreeAndFileListShowTheStore()
        {
            using (UiSession session = SignedInBasic())
            {
                // The focused node is the root, whose first column shows "$".
                Assert.Equal("$", session.OnUi(() => FolderTree(session).FocusedNode.GetValue(0)));
                Assert.Equal(new[] { "Designs", "readme.txt" }, GridNames(session));
                // Expanding the root loads only its subfolders; "readme.txt" is a file and does
                // not appear in the tree.
                session.OnUi(() => FolderTree(session).FocusedNode.Expanded = true);
                Assert.Equal(new object[] { "Designs" }, session.OnUi(() => FolderTree(session).FocusedNode.Nodes.Select(n => n.GetValue(0)).ToArray()));
            }
        }

        [Fact]
        public void FolderTree_ExpandedCollapsedAndExpandedAgain_ListsEachSubFolderOnce()
        {
            using (UiSession session = SignedInBasic())
            {
                // All three changes run in one UI call, and exactly one "Designs" child must
                // remain, so expanding a second time must not add the children again.
                Assert.Equal(new object[] { "Designs" }, session.OnUi(() =>
                {
                    TreeList tree = FolderTree(session);
                    tree.FocusedNode.Expanded = true;
                    tree.FocusedNode.Expanded = false;
                    tree.FocusedNode.Expanded = true;
                    return tree.FocusedNode.Nodes.Select(n => n.GetValue(0)).ToArray();
                }));
            }
        }

        [Fact]
        public void OpenFolder_ShowsItsContents()
        {
            using (UiSession session = SignedInBasic())
            {
                // Opening row 0 (the "Designs" folder) moves the tree focus to that folder and
                // fills the grid with its contents, subfolder "Parts" before file "part.ipt".
                session.OnUi(() => ((FolderViewControl)session.App.ExplorerForm.ViewControl).OpenRow(0));
                Assert.Equal("Designs", session.OnUi(() => FolderTree(session).FocusedNode.GetValue(0)));
                Assert.Equal(new[] { "Parts", "part.ipt" }, GridNames(session));
            }
        }

        [Fact]
        public void About_ShowsTheEditionAndVersion()
        {
            using (UiSession session = UiSession.Run(icon => new Workgroup(icon)))
            {
                // The sign-in is cancelled, and About is opened from the Help menu entry
                // "VaultPro.About", which is the entry's name in the Workgroup edition.
                session.Close(session.WaitForForm("LoginDialog"), "Cancel");
                session.ClickMenu("HelpHeader", "VaultPro.About");
                Form about = session.WaitForForm("AboutForm");
                Assert.Equal("About Vault Workgroup", session.OnUi(() => about.Text));
                Assert.Equal("Vault Workgroup 2024", session.OnUi(() => about.Controls["ApplicationName"].Text));
                // Only the "Version " prefix is checked, so the number itself can change.
                Assert.StartsWith("Version ", session.OnUi(() => about.Controls["Version"].Text));
                session.Close(about, "OK");
            }
        }

        [Fact]
        public void SignOut_EndsTheSessionAndEmptiesTheWindow()
        {
            using (UiSession session = SignedInBasic())
            {
                // The sign-out is posted from the File menu, and the connection is awaited to
                // become null. After that the tree has no nodes, no view is shown and the store
                // holds no session.
                session.ClickMenu("FileHeader", "Vault.SignOut");
                session.WaitUntil(() => session.App.GetVdfConnection() == null);
                Assert.Equal(0, session.OnUi(() => FolderTree(session).Nodes.Count));
                Assert.Null(session.OnUi(() => session.App.ExplorerForm.ViewControl));
                Assert.Equal(0, session.StoreSessions());
            }
        }

        [Fact]
        public void Exit_SignsOutAndEndsTheApplication()
        {
            using (UiSession session = UiSession.Run(icon => new Workgroup(icon)))
            {
                // The test signs in first, so the zero session count after exit shows that Exit
                // also ends the session in the store.
                session.SignInWith("Administrator", "");
                session.WaitUntil(() => session.App.GetVdfConnection() != null);
                session.ClickMenu("FileHeader", "Vault.Exit");
                session.WaitForExit();
                Assert.Equal(0, session.StoreSessions());
            }
        }
    }
}
