/*
 * Checks the main window's Document Management ToolStrip and a few commands that run from it or
 * are called directly. SignedIn seeds two parts and the folder "Other" in the root, and builds the
 * edition from a factory, Workgroup unless a test passes Professional. Grid rows are located by
 * Name, focused or added to the selection, and toolbar items are found by Name across every
 * ToolStrip of the main form. Outcomes are read back from item Available and Enabled flags,
 * dialogs and the DocumentStore.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Connectivity.WebServices;
using Autodesk.Connectivity.WebServices.Store;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;
using Xunit;
using Professional = Connectivity.Application.Product.ApplicationClass;
using Workgroup = Connectivity.Application.VaultPro.ApplicationClass;
using static ExplorerClient.Tests.UiSession;

namespace ExplorerClient.Tests
{
    /// <summary> The document features' (033) Document Management toolbar in the signed-in Workgroup (and Professional) edition. </summary>
    public class DocumentToolbarTests
    {
        /// <summary> The edition (by default Workgroup) with "part.ipt" and "bracket.ipt" in the root folder, beside the folder "Other". </summary>
        private static UiSession SignedIn(Func<System.Drawing.Icon, Connectivity.Application.VaultBase.WinFormsApplication> edition = null)
        {
            // The factory receives the icon and returns the edition's application. The seed is the
            // same for every edition.
            UiSession session = UiSession.Run(edition ?? (icon => new Workgroup(icon)), documents =>
            {
                Folder root = documents.GetFolderRoot();
                documents.AddFile(root.Id, "part.ipt", null, DateTime.Now, null, null, null, null, null, FileClassification.None, false, new byte[] { 1 });
                documents.AddFile(root.Id, "bracket.ipt", null, DateTime.Now, null, null, null, null, null, FileClassification.None, false, new byte[] { 2 });
                documents.AddFolder("Other", root.Id, false);
            });
            session.SignInWith("Administrator", "");
            session.WaitUntil(() => session.App.GetVdfConnection() != null && session.App.ExplorerForm.ViewControl != null);
            return session;
        }

        private static int Row(UiSession session, string name)
        {
            // Returns the grid row index of the item with that Name, whether file or folder.
            // Single throws if none or several match.
            return session.OnUi(() => Enumerable.Range(0, GridViewOf(session).RowCount).Single(i => ((FolderViewControl.Row)GridViewOf(session).GetRow(i)).Name == name));
        }

        private static DevExpress.XtraGrid.Views.Grid.GridView GridViewOf(UiSession session)
        {
            // Called only inside OnUi, because it touches the grid control.
            return ((FolderViewControl)session.App.ExplorerForm.ViewControl).View;
        }

        private static void Select(UiSession session, string name)
        {
            // The row index is looked up first in its own UI call, then focused in a second one.
            int row = Row(session, name);
            session.OnUi(() => GridViewOf(session).FocusedRowHandle = row);
        }

        /// <summary> Clicks the command's button on the main window's Document Management toolbar. </summary>
        internal static void ClickToolbar(UiSession session, string commandId)
        {
            // Searches every ToolStrip placed directly on the main form and clicks the item whose
            // Name is the command id. It is posted because the click may open a modal box.
            session.PostOnUi(() => session.App.ExplorerForm.Controls.OfType<ToolStrip>().SelectMany(s => s.Items.Cast<ToolStripItem>()).Single(i => i.Name == commandId).PerformClick());
        }

        /// <summary> Runs a command the toolbar does not offer (its OnUpdate hides it) on the main window's selection. </summary>
        private static void RunHidden(UiSession session, ExplorerCommand command)
        {
            // Execute is called directly because the hidden toolbar item cannot be clicked.
            session.PostOnUi(() => command.Execute());
        }

        private static ToolStripItem ToolbarItem(UiSession session, string commandId)
        {
            // Same search as ClickToolbar, but synchronous, returning the item for inspecting
            // Available, Enabled or Owner.
            return session.OnUi(() => session.App.ExplorerForm.Controls.OfType<ToolStrip>().SelectMany(s => s.Items.Cast<ToolStripItem>()).Single(i => i.Name == commandId));
        }

        [Fact]
        public void TheToolbarHidesWhatACommandHidesAndDisablesItsCommandsOnSignOut()
        {
            using (UiSession session = SignedIn())
            {
                Select(session, "part.ipt");
                // For part.ipt, both revision-block items are unavailable on the toolbar.
                Assert.False(session.OnUi(() => ToolbarItem(session, "DocumentPS.UpdateRevisionBlock").Available || ToolbarItem(session, "DocumentPS.QueueUpdateRevisionBlock").Available));
                Assert.True(session.OnUi(() => ToolbarItem(session, "DocumentPS.ChangeRevision").Enabled));

                session.OnUi(() => session.App.SignOut());

                // After sign-out, both items are disabled.
                Assert.False(session.OnUi(() => ToolbarItem(session, "DocumentPS.ChangeRevision").Enabled || ToolbarItem(session, "DocumentPS.Delete").Enabled));
            }
        }

        [Fact]
        public void TheToolbarDocksBelowTheMenuBar()
        {
            using (UiSession session = SignedIn())
            {
                ToolStripItem changeState = ToolbarItem(session, "DocumentPS.ChangeState");
                // The toolbar's Top lies below the main menu's Top in client coordinates.
                Assert.True(session.OnUi(() => changeState.Owner.Top > session.App.ExplorerForm.MainMenu.Top));
            }
        }

        private static File Latest(string name)
        {
            return DocumentStore.Read(d => d.Files.Where(f => f.Name == name).OrderByDescending(f => f.VerNum).First());
        }

        [Fact]
        public void UpdateRevisionBlockReportsAFileTypeWithoutRevisionBlock()
        {
            using (UiSession session = SignedIn())
            {
                Select(session, "part.ipt");
                RunHidden(session, new Connectivity.Explorer.DocumentPS.UpdateRevisionBlockCommand());
                Form restrictions = null;
                // The command reports the restriction in a RestrictionsDialog instead of editing
                // the file.
                session.WaitUntil(() => (restrictions = Application.OpenForms.OfType<RestrictionsDialog>().FirstOrDefault(f => f.Visible)) != null);
                session.OnUi(() => restrictions.Close());
                // Closing it leaves the part checked in and at version 1.
                Assert.False(Latest("part.ipt").CheckedOut);
                Assert.Equal(1, Latest("part.ipt").VerNum);
            }
        }

        [Fact]
        public void QueueUpdateRevisionBlockAddsAJobForTheSelectedFile()
        {
            using (UiSession session = SignedIn())
            {
                Select(session, "part.ipt");
                RunHidden(session, new Connectivity.Explorer.DocumentPS.QueueUpdateRevisionBlockJobCommand());
                // Polls until any job exists. Single then also asserts that only one job was
                // queued.
                session.WaitUntil(() => DocumentStore.Read(d => d.Jobs.Any()));
                Job job = DocumentStore.Read(d => d.Jobs.Single());
                // The job type ends with the selected file's extension.
                Assert.Equal("Autodesk.Vault.UpdateRevisionBlock.ipt", job.Typ);
                // The job's FileVersionId parameter is the latest version's id as a string.
                Assert.Equal(Latest("part.ipt").Id.ToString(), job.ParamArray.Single(p => p.Name == "FileVersionId").Val);
            }
        }

        [Fact]
        public void DeleteRemovesTheSelectedFilesFromTheServer()
        {
            using (UiSession session = SignedIn())
            {
                Select(session, "part.ipt");
                int bracket = Row(session, "bracket.ipt");
                // SelectRow adds bracket to the selection while the focus stays on part.ipt, so
                // both files are deleted.
                session.OnUi(() => GridViewOf(session).SelectRow(bracket));
                ClickToolbar(session, "DocumentPS.Delete");
                Form box = null;
                // The confirmation box is matched by its type name MessageBoxForm.
                session.WaitUntil(() => (box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name == "MessageBoxForm")) != null);
                // The "&" is stripped from button texts before comparing, so a mnemonic marker in
                // "Yes" still matches.
                session.OnUi(() => Descendants(box).OfType<Button>().Single(b => b.Text.Replace("&", "") == "Yes").PerformClick());
                // Both files are gone from the store, while the folder "Other" survives.
                session.WaitUntil(() => DocumentStore.Read(d => !d.Files.Any()));
                Assert.True(DocumentStore.Read(d => d.Folders.Any(f => f.Name == "Other")));
                // The list no longer shows the deleted files.
                session.WaitUntil(() => session.OnUi(() => GridViewOf(session).RowCount) == 1);
            }
        }

        [Fact]
        public void TheDetailPaneFollowsARowSelectedBesideTheFocusedOne()
        {
            using (UiSession session = SignedIn())
            {
                Select(session, "part.ipt");
                // Checks whether a page named File.Uses is currently among the preview tabs.
                Func<bool> usesShown = () => session.OnUi(() => session.App.ExplorerForm.PreviewTabs.TabPages.Cast<DevExpress.XtraTab.XtraTabPage>().Any(p => p.Name == "File.Uses"));
                Assert.True(usesShown());

                // Two files selected (the focus stays): no one file's tabs.
                int bracket = Row(session, "bracket.ipt");
                session.OnUi(() => GridViewOf(session).SelectRow(bracket));

                Assert.False(usesShown());
            }
        }

        [Fact]
        public void PasteAsLinkLinksTheCopiedFileIntoTheFolder()
        {
            using (UiSession session = SignedIn(icon => new Professional(icon)))
            {
                Select(session, "part.ipt");
                ClickToolbar(session, "Document.Copy");
                int other = Row(session, "Other");
                // Opening the folder row navigates into Other. The copy made before stays on the
                // clipboard for the paste.
                session.OnUi(() => ((FolderViewControl)session.App.ExplorerForm.ViewControl).OpenRow(other));
                session.WaitUntil(() => session.App.ExplorerForm.CurrentObject.Name == "Other");
                ClickToolbar(session, "DocumentPS.PasteAsLink");
                long folderId = DocumentStore.Read(d => d.Folders.Single(f => f.Name == "Other").Id);
                // A link whose parent is the FLDR entity Other is what the paste produces.
                session.WaitUntil(() => DocumentStore.Read(d => d.Links.Any(l => l.ParentClassId == "FLDR" && l.ParentId == folderId)));
                // The link points at the part's MasterId rather than a version id.
                Assert.Equal(Latest("part.ipt").MasterId, DocumentStore.Read(d => d.Links.Single().ToId));
                // The folder stays open (the tree does not fall back to its root) and lists the linked file.
                Assert.Equal("Other", session.OnUi(() => session.App.ExplorerForm.CurrentObject.Name));
                session.WaitUntil(() => GridViewOf(session).RowCount == 1);
                // Inside Other, the linked part is the only row, at index 0.
                Assert.Equal(0, Row(session, "part.ipt"));

                // Delete of the listed link removes the link, not the file.
                Select(session, "part.ipt");
                ClickToolbar(session, "DocumentPS.Delete");
                Form box = null;
                session.WaitUntil(() => (box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name == "MessageBoxForm")) != null);
                session.OnUi(() => Descendants(box).OfType<Button>().Single(b => b.Text.Replace("&", "") == "Yes").PerformClick());
                session.WaitUntil(() => DocumentStore.Read(d => !d.Links.Any()));
                // The part itself still exists after its link was deleted.
                Assert.True(DocumentStore.Read(d => d.Files.Any(f => f.Name == "part.ipt")));
            }
        }

        [Fact]
        public void TheProfessionalToolbarOffersCopyFolderStructureForTheSelectedFolder()
        {
            using (UiSession session = SignedIn(icon => new Professional(icon)))
            {
                Select(session, "Other");
                // The item only becomes available and enabled once a folder is focused, so the
                // test waits for both.
                session.WaitUntil(() => ToolbarItem(session, "DocumentPS.CopyFolderStructure").Available && ToolbarItem(session, "DocumentPS.CopyFolderStructure").Enabled);
            }
        }
    }
}
