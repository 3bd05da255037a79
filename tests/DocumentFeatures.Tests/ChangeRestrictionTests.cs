/*
 * Runs the change state, change revision and change category commands in a UI session against a
 * seeded document store, and checks what stops each one from changing part.ipt. The stoppers are a
 * vault rule tying state changes to change orders, a check-out made before the command, a
 * check-out by another user while the command's dialog is open, and a revision sequence that is
 * used up. SignedInWithPartSelected adds the file, runs the test's seed action, signs in, waits
 * for the connection and view, and focuses the file. Afterwards Latest reads the newest version
 * from the store to show that nothing changed.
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
using Connectivity.Explorer.Framework;
using DevExpress.XtraEditors;
using ExplorerClient.Tests;
using Xunit;
using LifecycleState = Connectivity.Request.Foundation.Currency.LifecycleState;
using Workgroup = Connectivity.Application.VaultPro.ApplicationClass;

namespace DocumentFeatures.Tests
{
    /// <summary>
    /// What keeps the change state, revision and category commands (033) from changing a file, in
    /// the signed-in Workgroup edition with the seeded file "part.ipt" selected.
    /// </summary>
    public class ChangeRestrictionTests
    {
        /// <summary>
        /// The seed runs inside Run's store callback, with a web service manager signed in as
        /// Administrator. That lets it build lifecycles, revisions, categories or check-outs around
        /// the file just added.
        /// </summary>
        private static UiSession SignedInWithPartSelected(Action<WebServiceManager, File> seed)
        {
            UiSession session = UiSession.Run(icon => new Workgroup(icon), documents =>
            {
                File part = documents.AddFile(documents.GetFolderRoot().Id, "part.ipt", null, DateTime.Now, null, null, null, null, null, FileClassification.None, false, new byte[] { 1 });
                using (WebServiceManager manager = new WebServiceManager(new UserPasswordCredentials("localhost", "Vault", "Administrator", "")))
                    seed(manager, part);
            });
            session.SignInWith("Administrator", "");
            // Commands read the selection from the folder view, so the test waits for both the
            // connection and the view control before focusing a row.
            session.WaitUntil(() => session.App.GetVdfConnection() != null && session.App.ExplorerForm.ViewControl != null);
            // Row 0 is part.ipt, the only item this setup adds to the root.
            session.OnUi(() => ((FolderViewControl)session.App.ExplorerForm.ViewControl).View.FocusedRowHandle = 0);
            return session;
        }

        /// <summary> "part.ipt" in Work in Progress of the Release lifecycle, which leads on to Released. </summary>
        private static void InRelease(WebServiceManager manager, File part)
        {
            // Work in Progress is the state the file is put in, and its one transition leads to
            // Released.
            LfCycDef release = manager.LifeCycleService.AddLifeCycleDefinition("Release", "Release", "");
            LfCycState work = manager.LifeCycleService.AddLifeCycleState(release.Id, "Work in Progress", "Work in Progress", "", true, false, false, 1);
            LfCycState released = manager.LifeCycleService.AddLifeCycleState(release.Id, "Released", "Released", "", false, true, false, 2);
            manager.LifeCycleService.AddLifeCycleStateTransition(work.Id, released.Id);
            manager.DocumentServiceExtensions.UpdateFileLifeCycleDefinitions(new[] { part.MasterId }, new[] { release.Id }, new[] { work.Id }, "");
        }

        /// <summary> "part.ipt" at the revision of the Standard scheme, whose letters run A, B, C. </summary>
        private static void AtRevision(WebServiceManager manager, File part, string revision)
        {
            // The sequence runs A, B, C. A file at C has no next letter, which the used-up test
            // relies on.
            RevSeq letters = manager.RevisionService.AddRevisionSequence("Letters", new[] { "A", "B", "C" }, 0);
            RevDef standard = manager.RevisionService.AddRevisionDefinition("Standard", "", "", letters.Id, letters.Id, letters.Id);
            manager.DocumentServiceExtensions.UpdateRevisionDefinitionAndNumbers(new[] { part.Id }, new[] { standard.Id }, new[] { revision }, "");
        }

        private static File Latest()
        {
            // The highest VerNum is the newest version, so a change that had gone through would
            // show there.
            return DocumentStore.Read(d => d.Files.Where(f => f.Name == "part.ipt").OrderByDescending(f => f.VerNum).First());
        }

        /// <summary> Another user's check-out while the command's dialog is open. </summary>
        private static void CheckOutMeanwhile()
        {
            // Marks the newest version as checked out directly in the store, so the client's
            // checks passed when the dialog opened and only the commit can notice.
            DocumentStore.Write(d => d.Files.Where(f => f.Name == "part.ipt").OrderByDescending(f => f.VerNum).First().CheckedOut = true);
        }

        private static T Find<T>(Control control) where T : Control
        {
            // Depth first: returns the control itself if it is a T, otherwise the first match
            // among its children in order, or null when none matches.
            return control as T ?? control.Controls.Cast<Control>().Select(Find<T>).FirstOrDefault(c => c != null);
        }

        private static void WaitForMessageBox(UiSession session)
        {
            // Any visible form whose type name is MessageBoxForm counts.
            session.WaitUntil(() => Application.OpenForms.Cast<Form>().Any(f => f.Visible && f.GetType().Name == "MessageBoxForm"));
        }

        /// <summary> The file the restrictions dialog that the command shows names; closes the dialog. </summary>
        private static string RestrictedName(UiSession session)
        {
            RestrictionsDialog dialog = null;
            // The dialog is assigned inside the predicate, so the one found is kept once the wait
            // ends.
            session.WaitUntil(() => (dialog = Application.OpenForms.OfType<RestrictionsDialog>().FirstOrDefault(f => f.Visible)) != null);
            // The first item of the dialog's list names the restricted file.
            string name = session.OnUi(() => Find<ListView>(dialog).Items[0].Text);
            // Setting DialogResult closes the modal dialog so the command can return.
            session.OnUi(() => dialog.DialogResult = DialogResult.OK);
            return name;
        }

        [Fact]
        public void StateChangeIsRefusedWhenTheVaultRestrictsItToChangeOrders()
        {
            using (UiSession session = SignedInWithPartSelected((manager, part) =>
            {
                InRelease(manager, part);
                // The vault rule allows state changes only when they are linked to a change order.
                manager.DocumentServiceExtensions.SetRestrictFileLifeCycleStateChangeToChangeOrder(RestrictLifecycleChange.Allow_LinkedToChangeOrderOnly);
            }))
            {
                // Posted rather than run, because Execute shows modal UI and the test thread must
                // go on waiting.
                session.PostOnUi(() => new ChangeLifecycleStateCommand().Execute());
                WaitForMessageBox(session);
                // The state dialog never opened, so the refusal came before it.
                Assert.Null(UiSession.FindForm("ChangeStateDialog"));
            }
        }

        [Fact]
        public void StateChangeIsDisabledForACheckedOutFile()
        {
            using (UiSession session = SignedInWithPartSelected((manager, part) =>
                manager.DocumentService.CheckoutFile(part.FolderId, part.Id, CheckoutFileOptions.Master, Environment.MachineName, "", "edit", false, true, out byte[] _)))
            {
                // GetState alone is checked: the check-out made during seeding is expected to
                // leave the command disabled.
                Assert.False(session.OnUi(() => new ChangeLifecycleStateCommand().GetState().Enabled));
            }
        }

        [Fact]
        public void StateChangeOfAFileCheckedOutMeanwhileShowsTheServersRestriction()
        {
            using (UiSession session = SignedInWithPartSelected(InRelease))
            {
                session.PostOnUi(() => new ChangeLifecycleStateCommand().Execute());
                Form form = session.WaitForForm("ChangeStateDialog");
                // The check-out happens after the dialog opened, so the restriction can only come
                // from the server when OK commits.
                CheckOutMeanwhile();
                session.OnUi(() =>
                {
                    ComboBoxEdit states = (ComboBoxEdit)form.Controls.Find("m_changeStateComboBoxEdit", true).Single();
                    // Released is the one state reachable from Work in Progress.
                    states.SelectedItem = states.Properties.Items.Cast<object>().Single(i => i is LifecycleState && ((LifecycleState)i).Name == "Released");
                    ((SimpleButton)form.Controls.Find("m_okButton", true).Single()).PerformClick();
                });
                Assert.Equal("part.ipt", RestrictedName(session));
                // The file keeps its state.
                Assert.Equal("Work in Progress", Latest().FileLfCyc.LfCycStateName);
            }
        }

        [Fact]
        public void RevisionChangeOfAFileCheckedOutMeanwhileShowsTheServersRestriction()
        {
            // The file starts at A, so a next revision exists and the only stopper is the
            // check-out.
            using (UiSession session = SignedInWithPartSelected((manager, part) => AtRevision(manager, part, "A")))
            {
                session.PostOnUi(() => new ChangeRevisionCommand().Execute());
                Form form = session.WaitForForm("ChangeRevisionDialog");
                CheckOutMeanwhile();
                session.OnUi(() =>
                {
                    ((ComboBoxEdit)form.Controls.Find("m_comboBoxEdit", true).Single()).SelectedIndex = 0;
                    ((SimpleButton)form.Controls.Find("m_btnOK", true).Single()).PerformClick();
                });
                Assert.Equal("part.ipt", RestrictedName(session));
                // The revision is still A.
                Assert.Equal("A", Latest().RevLabel);
            }
        }

        [Fact]
        public void RevisionChangeOfAFileWhoseSequenceIsUsedUpRevisesNothing()
        {
            // C is the last letter of the sequence, so no next revision remains.
            using (UiSession session = SignedInWithPartSelected((manager, part) => AtRevision(manager, part, "C")))
            {
                session.PostOnUi(() => new ChangeRevisionCommand().Execute());
                Form form = session.WaitForForm("ChangeRevisionDialog");
                session.OnUi(() => ((ComboBoxEdit)form.Controls.Find("m_comboBoxEdit", true).Single()).SelectedIndex = 0);
                // No next revision is left, so OK tells that no revision changed and keeps the dialog open.
                session.PostOnUi(() => ((SimpleButton)form.Controls.Find("m_btnOK", true).Single()).PerformClick());
                // The click is posted because it shows a modal message box.
                WaitForMessageBox(session);
                // The dialog stays open and the file stays at C.
                Assert.NotNull(UiSession.FindForm("ChangeRevisionDialog"));
                Assert.Equal("C", Latest().RevLabel);
            }
        }

        [Fact]
        public void CategoryChangeOfAFileCheckedOutMeanwhileShowsTheServersRestriction()
        {
            // Adds an Engineering file category straight to the store, while the file itself stays
            // in its Base category.
            using (UiSession session = SignedInWithPartSelected((manager, part) =>
                DocumentStore.Write(d => d.Cats.Add(new Cat { Id = d.NewId(), Name = "Engineering", SysName = "Engineering", EntClassId = "FILE" }))))
            {
                session.PostOnUi(() => new ChangeCategoryCommand().Execute());
                Form form = session.WaitForForm("ChangeCategoryForm");
                CheckOutMeanwhile();
                session.OnUi(() =>
                {
                    ImageComboBoxEdit categories = (ImageComboBoxEdit)form.Controls.Find("m_comboBoxEdit", true).Single();
                    // Picks the item whose value is the Engineering category.
                    categories.SelectedItem = categories.Properties.Items.Single(i => i.Value is EntityCategory && ((EntityCategory)i.Value).Name == "Engineering");
                    ((Button)form.Controls.Find("m_btnOK", true).Single()).PerformClick();
                });
                Assert.Equal("part.ipt", RestrictedName(session));
                // The file is still in Base, so the category change was refused.
                Assert.Equal("Base", Latest().Cat.CatName);
            }
        }
    }
}
