/*
 * Tests the document change commands of the Workgroup client: category, lifecycle state, rollback
 * of a state change and revision. Each test starts its own session on a server seeded by a
 * callback, selects the first file, drives the command's dialog on the UI thread and polls the
 * document store. It waits until the newest version of part.ipt shows the change. Lifecycles and
 * revision schemes are set up over the web services as Administrator, and the using blocks end
 * each session.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Connectivity.WebServices;
using Autodesk.Connectivity.WebServices.Store;
using Autodesk.Connectivity.WebServicesTools;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.DocumentPS;
using DevExpress.XtraEditors;
using LifecycleState = Connectivity.Request.Foundation.Currency.LifecycleState;
using Xunit;
using Workgroup = Connectivity.Application.VaultPro.ApplicationClass;

namespace ExplorerClient.Tests
{
    /// <summary> The document features' (033) change commands on the main window's files, in the signed-in Workgroup edition. </summary>
    public class ChangeStateCommandTests
    {
        /// <summary> The Workgroup edition, signed in, with the seeded server's first file selected in the main window. </summary>
        private static UiSession SignedInWithAFileSelected(Action<DocumentService> seed)
        {
            // The seed callback runs against the server's document service, so files and
            // definitions exist before sign-in.
            UiSession session = UiSession.Run(icon => new Workgroup(icon), seed);
            session.SignInWith("Administrator", "");
            session.WaitUntil(() => session.App.GetVdfConnection() != null && session.App.ExplorerForm.ViewControl != null);
            // Focuses row 0, which becomes the selection the toolbar commands act on.
            session.OnUi(() => ((FolderViewControl)session.App.ExplorerForm.ViewControl).View.FocusedRowHandle = 0);
            return session;
        }

        private static File Latest()
        {
            // Changes are read from the newest version, so the highest VerNum is taken. First
            // throws if part.ipt is missing.
            return DocumentStore.Read(d => d.Files.Where(f => f.Name == "part.ipt").OrderByDescending(f => f.VerNum).First());
        }

        /// <summary> Gives the files the lifecycle Release, in its first state Work in Progress, with a transition to the state named. </summary>
        private static void AddReleaseLifecycle(string nextState, params File[] files)
        {
            using (WebServiceManager manager = new WebServiceManager(new UserPasswordCredentials("localhost", "Vault", "Administrator", "")))
            {
                // The definition gets two states, Work in Progress and the named one. The only
                // transition goes from the first state to the second.
                LfCycDef release = manager.LifeCycleService.AddLifeCycleDefinition("Release", "Release", "");
                LfCycState work = manager.LifeCycleService.AddLifeCycleState(release.Id, "Work in Progress", "Work in Progress", "", true, false, false, 1);
                LfCycState next = manager.LifeCycleService.AddLifeCycleState(release.Id, nextState, nextState, "", false, true, false, 2);
                manager.LifeCycleService.AddLifeCycleStateTransition(work.Id, next.Id);
                // Three parallel arrays with one entry per file: its master, the Release
                // definition and the Work in Progress state.
                manager.DocumentServiceExtensions.UpdateFileLifeCycleDefinitions(files.Select(f => f.MasterId).ToArray(), files.Select(f => release.Id).ToArray(), files.Select(f => work.Id).ToArray(), "");
            }
        }

        /// <summary> The toolbar's Change State on the selection, to the state named (with the comment, if one is given), with OK. </summary>
        private static void ChangeStateTo(UiSession session, string state, string comment = null)
        {
            // Opens the dialog from the toolbar and waits until the form is shown.
            DocumentToolbarTests.ClickToolbar(session, "DocumentPS.ChangeState");
            Form form = session.WaitForForm("ChangeStateDialog");
            session.OnUi(() =>
            {
                ComboBoxEdit states = (ComboBoxEdit)form.Controls.Find("m_changeStateComboBoxEdit", true).Single();
                // Single throws unless exactly one offered item is a LifecycleState with the name.
                states.SelectedItem = states.Properties.Items.Cast<object>().Single(i => i is LifecycleState && ((LifecycleState)i).Name == state);
                if (comment != null)
                    ((MultilinedComboBox)form.Controls.Find("m_commentMultilinedComboBox", true).Single()).Text = comment;
                ((SimpleButton)form.Controls.Find("m_okButton", true).Single()).PerformClick();
            });
        }

        [Fact]
        public void ChangeCategoryOfASelectedFileChangesItOnTheServer()
        {
            using (UiSession session = SignedInWithAFileSelected(documents =>
            {
                documents.AddFile(documents.GetFolderRoot().Id, "part.ipt", null, DateTime.Now, null, null, null, null, null, FileClassification.None, false, new byte[] { 1 });
                // The category is written straight into the document store, for the FILE entity
                // class, so the dialog can offer it.
                DocumentStore.Write(d => d.Cats.Add(new Cat { Id = d.NewId(), Name = "Engineering", SysName = "Engineering", EntClassId = "FILE" }));
            }))
            {
                DocumentToolbarTests.ClickToolbar(session, "DocumentPS.ChangeCategory");
                Form form = session.WaitForForm("ChangeCategoryForm");
                session.OnUi(() =>
                {
                    ImageComboBoxEdit categories = (ImageComboBoxEdit)form.Controls.Find("m_comboBoxEdit", true).Single();
                    // Picks the entry whose value is the Engineering category; Single fails on
                    // none or several.
                    categories.SelectedItem = categories.Properties.Items.Single(i => i.Value is EntityCategory && ((EntityCategory)i.Value).Name == "Engineering");
                    ((Button)form.Controls.Find("m_btnOK", true).Single()).PerformClick();
                });
                // Polled because the change reaches the store after the dialog has closed.
                session.WaitUntil(() => Latest().Cat.CatName == "Engineering");
            }
        }

        [Fact]
        public void ChangeLifecycleStateOfASelectedFileChangesItOnTheServer()
        {
            using (UiSession session = SignedInWithAFileSelected(documents =>
            {
                AddReleaseLifecycle("Released", documents.AddFile(documents.GetFolderRoot().Id, "part.ipt", null, DateTime.Now, null, null, null, null, null, FileClassification.None, false, new byte[] { 1 }));
            }))
            {
                ChangeStateTo(session, "Released");
                // The one-byte file was given Release in Work in Progress, so Released is
                // reachable through the only transition.
                session.WaitUntil(() => Latest().FileLfCyc.LfCycStateName == "Released");
            }
        }

        [Fact]
        public void ChangeOfStateWithACommentIsAVersionThatRollbackReturnsFrom()
        {
            using (UiSession session = SignedInWithAFileSelected(documents =>
            {
                AddReleaseLifecycle("Released", documents.AddFile(documents.GetFolderRoot().Id, "part.ipt", null, DateTime.Now, null, null, null, null, null, FileClassification.None, false, new byte[] { 1 }));
            }))
            {
                ChangeStateTo(session, "Released", "approved for build");
                session.WaitUntil(() => Latest().FileLfCyc.LfCycStateName == "Released");
                // The comment typed in the dialog is stored on the newest version.
                Assert.Equal("approved for build", Latest().Comm);
                // Rollback is started from the Actions menu on the same selection.
                session.ClickMenu("ActionsHeader", "DocumentPS.RollbackLifecycle");
                Connectivity.Explorer.Framework.RestrictionsDialog confirm = null;
                session.WaitUntil(() => (confirm = Application.OpenForms.OfType<Connectivity.Explorer.Framework.RestrictionsDialog>().FirstOrDefault(f => f.Visible)) != null);
                // Setting DialogResult closes the confirmation with Yes, as pressing the button
                // would.
                session.OnUi(() => confirm.DialogResult = DialogResult.Yes);
                // The rollback returns the file to the state it had before the change.
                session.WaitUntil(() => Latest().FileLfCyc.LfCycStateName == "Work in Progress");
            }
        }

        [Fact]
        public void ChangeRevisionOfASelectedFileChangesItOnTheServer()
        {
            using (UiSession session = SignedInWithAFileSelected(documents =>
            {
                File part = documents.AddFile(documents.GetFolderRoot().Id, "part.ipt", null, DateTime.Now, null, null, null, null, null, FileClassification.None, false, new byte[] { 1 });
                using (WebServiceManager manager = new WebServiceManager(new UserPasswordCredentials("localhost", "Vault", "Administrator", "")))
                {
                    // The sequence runs A, B, C. The definition uses it for all three sequence
                    // arguments, and the file starts at A.
                    RevSeq letters = manager.RevisionService.AddRevisionSequence("Letters", new[] { "A", "B", "C" }, 0);
                    RevDef standard = manager.RevisionService.AddRevisionDefinition("Standard", "", "", letters.Id, letters.Id, letters.Id);
                    manager.DocumentServiceExtensions.UpdateRevisionDefinitionAndNumbers(new[] { part.Id }, new[] { standard.Id }, new[] { "A" }, "");
                }
            }))
            {
                DocumentToolbarTests.ClickToolbar(session, "DocumentPS.ChangeRevision");
                Form form = session.WaitForForm("ChangeRevisionDialog");
                session.OnUi(() =>
                {
                    ((ComboBoxEdit)form.Controls.Find("m_comboBoxEdit", true).Single()).SelectedIndex = 0;
                    ((SimpleButton)form.Controls.Find("m_btnOK", true).Single()).PerformClick();
                });
                session.WaitUntil(() => Latest().RevLabel == "B");
            }
        }

        [Fact]
        public void TwoSelectedFilesStaySelectedOnceTheListFollowsAChangeOfState()
        {
            using (UiSession session = SignedInWithAFileSelected(documents =>
            {
                File part = documents.AddFile(documents.GetFolderRoot().Id, "part.ipt", null, DateTime.Now, null, null, null, null, null, FileClassification.None, false, new byte[] { 1 });
                File bracket = documents.AddFile(documents.GetFolderRoot().Id, "bracket.ipt", null, DateTime.Now, null, null, null, null, null, FileClassification.None, false, new byte[] { 2 });
                AddReleaseLifecycle("Approved", part, bracket);
            }))
            {
                DevExpress.XtraGrid.Views.Grid.GridView view = session.OnUi(() => ((FolderViewControl)session.App.ExplorerForm.ViewControl).View);
                // Row 1 is added to the focused row 0, so both files are selected.
                session.OnUi(() => view.SelectRow(1));
                // The data source reference is kept to tell when the list has been rebuilt after
                // the change.
                object listed = session.OnUi(() => view.GridControl.DataSource);
                ChangeStateTo(session, "Approved");
                // A new data source object means the list has followed the state change. Only then
                // is the selection checked.
                session.WaitUntil(() => session.OnUi(() => view.GridControl.DataSource) != listed);
                // Both rows, 0 and 1, must still be selected after the rebuild.
                Assert.Equal(new[] { 0, 1 }, session.OnUi(() => view.GetSelectedRows()));
            }
        }

        [Fact]
        public void ChangeRevisionOpensForAFileWithoutARevisionScheme()
        {
            using (UiSession session = SignedInWithAFileSelected(documents =>
                documents.AddFile(documents.GetFolderRoot().Id, "part.ipt", null, DateTime.Now, null, null, null, null, null, FileClassification.None, false, new byte[] { 1 })))
            {
                DocumentToolbarTests.ClickToolbar(session, "DocumentPS.ChangeRevision");
                // The test passes once the dialog appears, and closing it leaves the file
                // unchanged.
                Form form = session.WaitForForm("ChangeRevisionDialog");
                session.OnUi(() => form.Close());
            }
        }
    }
}
