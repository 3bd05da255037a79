/*
 * Drives the document features' dialogs end to end in a signed-in UI session. Each test seeds the
 * document store, runs a command on the UI thread, finds its dialog by name, works the dialog's
 * controls directly or through reflection, and then waits for the effect in the store or the main
 * view. SignedIn creates the Designs folder with part.ipt, lets the test's seed add jobs,
 * lifecycles, revision schemes, categories or properties through a web service manager or the
 * store, signs in, and waits for the connection and view. Commands that show modal dialogs are
 * posted so the test thread can keep waiting. RowNames and Latest read the view and the store for
 * the checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.Connectivity.WebServices;
using Autodesk.Connectivity.WebServices.Store;
using Autodesk.Connectivity.WebServicesTools;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.DocumentPS;
using Connectivity.Explorer.Framework;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using ExplorerClient.Tests;
using Xunit;
using Workgroup = Connectivity.Application.VaultPro.ApplicationClass;
using static ExplorerClient.Tests.UiSession;

namespace DocumentFeatures.Tests
{
    /// <summary>
    /// The document features' (033) own dialogs, opened by their commands in the signed-in client
    /// with the seeded folder "Designs" holding "part.ipt".
    /// </summary>
    public class DocumentDialogTests
    {
        /// <summary>
        /// part.ipt sits in Designs, not in the root. Tests that need the file selected first open
        /// the folder with SelectPart, while the root view's first row is Designs itself.
        /// </summary>
        private static UiSession SignedIn(Action<WebServiceManager, File> seed)
        {
            UiSession session = UiSession.Run(icon => new Workgroup(icon), documents =>
            {
                Folder designs = documents.AddFolder("Designs", documents.GetFolderRoot().Id, false);
                File part = documents.AddFile(designs.Id, "part.ipt", null, DateTime.Now, null, null, null, null, null, FileClassification.None, false, new byte[] { 1 });
                using (WebServiceManager manager = new WebServiceManager(new UserPasswordCredentials("localhost", "Vault", "Administrator", "")))
                    seed(manager, part);
            });
            session.SignInWith("Administrator", "");
            session.WaitUntil(() => session.App.GetVdfConnection() != null && session.App.ExplorerForm.ViewControl != null);
            return session;
        }

        /// <summary>
        /// Reads each row's name from the main folder view on the UI thread. Tests use it as a wait
        /// condition until a folder's contents have loaded.
        /// </summary>
        private static string[] RowNames(UiSession session)
        {
            return session.OnUi(() =>
            {
                FolderViewControl view = (FolderViewControl)session.App.ExplorerForm.ViewControl;
                return Enumerable.Range(0, view.View.RowCount).Select(i => ((FolderViewControl.Row)view.View.GetRow(i)).Name).ToArray();
            });
        }

        /// <summary> Opens "Designs" in the main window and selects "part.ipt". </summary>
        private static void SelectPart(UiSession session)
        {
            session.OnUi(() => session.App.ExplorerForm.OpenObject(new DocFolder(VaultUtils.DocumentService.GetFolderByPath("$/Designs"))));
            // Focusing waits until the view lists exactly part.ipt, so row 0 is the file and not a
            // row left over from the previous folder.
            session.WaitUntil(() => RowNames(session).SequenceEqual(new[] { "part.ipt" }));
            session.OnUi(() => ((FolderViewControl)session.App.ExplorerForm.ViewControl).View.FocusedRowHandle = 0);
        }

        private static File Latest()
        {
            // The newest version by VerNum, where the commands' changes land.
            return DocumentStore.Read(d => d.Files.Where(f => f.Name == "part.ipt").OrderByDescending(f => f.VerNum).First());
        }

        [Fact]
        public void JobQueue_ListsTheQueuedJobAndGoesToItsFilesFolder()
        {
            // Queues one job whose FileVersionId parameter holds the part's file id. Go To Folder
            // is expected to find the file's folder from it.
            using (UiSession session = SignedIn((manager, part) =>
                manager.JobService.AddJob("Autodesk.Vault.DWF.Create.ipt", "Create DWF: part.ipt", new[] { new JobParam { Name = "FileVersionId", Val = part.Id.ToString() } }, 10)))
            {
                session.PostOnUi(() => new ViewJobQueueCommand().Execute());
                Form dialog = session.WaitForForm("JobQueueDialog");
                // The dialog is expected to hold exactly one grid, the job list.
                GridControl grid = session.OnUi(() => Descendants(dialog).OfType<GridControl>().Single());
                GridView view = (GridView)grid.MainView;
                // The jobs fill the grid after the dialog shows, so the test waits for the single
                // row.
                session.WaitUntil(() => view.RowCount == 1);
                // Focus moves off row 0 and back, so a focus change happens even when row 0
                // already held the focus.
                session.OnUi(() => { view.FocusedRowHandle = -1; view.FocusedRowHandle = 0; });
                // OnMouseUp is protected, so it is invoked through reflection with a right click
                // at client point (5, 30) to open the job's context menu. It is posted because the
                // handler opens the menu.
                session.PostOnUi(() => typeof(Control).GetMethod("OnMouseUp", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(grid, new object[] { new MouseEventArgs(MouseButtons.Right, 1, 5, 30, 0) }));
                // The first context menu the client registers by default for jobs. The test waits
                // on it to show rather than looking for it in the dialog.
                ExplorerContextMenu menu = Connectivity.Common.CommonApp.Instance.ContextManager.GetDefaultConfiguration<ExplorerContextMenu>(typeof(ExplorerJob))[0];
                session.WaitUntil(() => menu.Visible);
                // Clicking Go To Folder should open Designs in the main view, whose only row is
                // part.ipt.
                session.PostOnUi(() => menu.LinksPersistInfo.Cast<LinkPersistInfo>().First(l => l.Item.Caption == "Go To Folder").Item.PerformClick());
                session.WaitUntil(() => RowNames(session).SequenceEqual(new[] { "part.ipt" }));
            }
        }

        /// <summary> Take Site Ownership acts on scheduled jobs of the current vault: it is enabled for a selected scheduled job. </summary>
        [Fact]
        public void JobQueue_TakeSiteOwnershipIsEnabledForASelectedScheduledJob()
        {
            using (UiSession session = SignedIn((manager, part) =>
                manager.JobService.AddJob("Autodesk.Vault.DWF.Create.ipt", "Create DWF: part.ipt", new[] { new JobParam { Name = "FileVersionId", Val = part.Id.ToString() } }, 10)))
            {
                session.PostOnUi(() => new ViewJobQueueCommand().Execute());
                Form dialog = session.WaitForForm("JobQueueDialog");
                GridView view = (GridView)session.OnUi(() => Descendants(dialog).OfType<GridControl>().Single()).MainView;
                session.WaitUntil(() => view.RowCount == 1);
                session.OnUi(() => { view.FocusedRowHandle = -1; view.FocusedRowHandle = 0; });
                // The button is a private field of the dialog read through reflection. Its Enabled
                // state is read on the UI thread after the job row has focus.
                BarButtonItem take = (BarButtonItem)typeof(JobQueueDialog).GetField("mTakeSiteOwnershipBarButton", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog);
                Assert.True(session.OnUi(() => take.Enabled));
            }
        }

        [Fact]
        public void CopyFolderStructure_CopiesTheSelectedFolderWithItsSubfolders()
        {
            // Adds a Parts subfolder under Designs, the part's folder.
            using (UiSession session = SignedIn((manager, part) => manager.DocumentService.AddFolder("Parts", part.FolderId, false)))
            {
                // Row 0 of the root view is Designs, the folder the command copies.
                session.OnUi(() => ((FolderViewControl)session.App.ExplorerForm.ViewControl).View.FocusedRowHandle = 0);
                session.PostOnUi(() => new CopyFolderStructureCommand().Execute());
                Form dialog = session.WaitForForm("CopyFolderStructureDialog");
                // Every shown control lies whole within its parent: none is cut off.
                session.OnUi(() => Assert.All(Descendants(dialog).Where(c => c.Visible), c => Assert.True(c.Parent.ClientRectangle.Contains(c.Bounds), c.Name)));
                session.OnUi(() => Descendants(dialog).OfType<SimpleButton>().Single(b => b.Name == "m_simpleButtonCopy").PerformClick());
                // The copy of "Designs" holds a copy of its subfolder.
                session.WaitUntil(() => DocumentStore.Read(d => d.Folders.Count(f => f.Name == "Parts")) == 2);
            }
        }

        [Fact]
        public void NewFolder_CreatedFromTheFolderDialogGetsTheCategoryPickedThere()
        {
            // Category 911 with entity class FLDR is a folder category, and its fixed id lets the
            // final check match it.
            using (UiSession session = SignedIn((manager, part) => DocumentStore.Write(d => d.Cats.Add(new Cat { Id = 911, Name = "Project", SysName = "Project", EntClassId = "FLDR" }))))
            {
                session.PostOnUi(() => new Connectivity.Explorer.DocumentPS.CreateNormalFolderCommand().Execute());
                // The dialog (part 033's, on the base dialog) carries no name of its own.
                Form dialog = null;
                // OpenForms is read on the UI thread inside the wait. The dialog is found by type
                // name and visibility.
                session.WaitUntil(() => (dialog = session.OnUi(() => System.Windows.Forms.Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "CreateFolderForm" && f.Visible))) != null);
                session.OnUi(() =>
                {
                    // The name box is taken as the first TextEdit that is not the category combo,
                    // since the combo is also matched as a TextEdit.
                    Descendants(dialog).OfType<TextEdit>().First(t => !(t is ImageComboBoxEdit)).Text = "Site A";
                    // Exactly one category combo is expected.
                    ImageComboBoxEdit categories = Descendants(dialog).OfType<ImageComboBoxEdit>().Single();
                    categories.SelectedItem = categories.Properties.Items.Cast<DevExpress.XtraEditors.Controls.ImageComboBoxItem>()
                        .Single(i => ((Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.EntityCategory)i.Value).Name == "Project");
                    Descendants(dialog).OfType<Button>().Single(b => b.Text == "OK").PerformClick();
                });
                // Succeeds once a folder named Site A exists with category id 911.
                session.WaitUntil(() => DocumentStore.Read(d => d.Folders.Any(f => f.Name == "Site A" && f.Cat != null && f.Cat.CatId == 911)));
            }
        }

        [Fact]
        public void AddProperty_AddsThePropertyChosenInTheDialogToTheSelectedFile()
        {
            // Adds an active string property definition, Material, with no assignment yet.
            using (UiSession session = SignedIn((manager, part) =>
                DocumentStore.Write(d => d.FilePropDefs.Add(new PropDef { Id = d.NewId(), SysName = "Material", DispName = "Material", Typ = DataType.String, IsAct = true }))))
            {
                SelectPart(session);
                session.PostOnUi(() => new AddPropertyCommand().Execute());
                Form dialog = session.WaitForForm("AddPropertyDialog");
                // The action the Add entry of the Action column's editor writes.
                string add = (string)typeof(AddPropertyDialog).Assembly.GetType("Connectivity.Explorer.DocumentPS.Resource")
                    .GetProperty("AddPropertyDialog_ActionEnum_Add", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
                // The editing runs on the UI thread. The Add text read from the internal resource
                // class is what the row's Action cell must hold.
                session.OnUi(() =>
                {
                    GridView view = (GridView)Descendants(dialog).OfType<GridControl>().Single().MainView;
                    // Row 0 lists Material, the property definition the seed added.
                    Assert.Equal("Material", view.GetRowCellValue(0, "PropertyName"));
                    // A click in the Action cell opens its editor, which the dialog fills with its actions.
                    typeof(DataGridView).GetMethod("OnCellClick", BindingFlags.Instance | BindingFlags.NonPublic)
                        .Invoke(Descendants(dialog).OfType<DataGridView>().Single(), new object[] { new DataGridViewCellEventArgs(1, 0) });
                    // The click leaves a combo as the view's active editor, and its items must
                    // include the Add action.
                    Assert.Contains(add, ((ComboBoxEdit)view.ActiveEditor).Properties.Items);
                    view.SetRowCellValue(0, view.Columns["Action"], add);
                    // OK is clicked only after the row's Action holds Add.
                    Descendants(dialog).OfType<SimpleButton>().Single(b => b.Name == "okButton").PerformClick();
                });
                // Success is exactly one assignment of the store's first file property definition.
                session.WaitUntil(() => DocumentStore.Read(d => d.FilePropDefAssignments.Count(a => a.PropDefId == d.FilePropDefs[0].Id)) == 1);
            }
        }

        /// <summary> Two files with no lifecycle are offered their category's definitions (and None). </summary>
        [Fact]
        public void ChangeState_ChangesTheFilesToTheLifecycleDefinitionPickedInTheDefinitionDialog()
        {
            // Set by the seed so the final check can match files by definition id.
            long basic = 0;
            using (UiSession session = SignedIn((manager, part) =>
            {
                LfCycDef release = manager.LifeCycleService.AddLifeCycleDefinition("Release", "Release", "");
                manager.LifeCycleService.AddLifeCycleState(release.Id, "Work in Progress", "Work in Progress", "", true, false, false, 1);
                basic = manager.LifeCycleService.AddLifeCycleDefinition("Basic", "Basic", "").Id;
                manager.LifeCycleService.AddLifeCycleState(basic, "Draft", "Draft", "", true, false, false, 1);
                // Both definitions go to the part's category, with Release as the default.
                manager.CategoryService.SetCategoryBehaviors(part.Cat.CatId, LifeCycleService.LifecycleBehavior, new[] { release.Id, basic }, release.Id);
                // A second file in the same folder, so the change covers two files.
                manager.DocumentService.AddFile(part.FolderId, "plate.ipt", null, DateTime.Now, null, null, null, null, null, FileClassification.None, false, new byte[] { 1 });
            }))
            {
                // The folder is opened directly rather than through SelectPart, which waits for
                // part.ipt as the only row.
                session.OnUi(() => session.App.ExplorerForm.OpenObject(new DocFolder(VaultUtils.DocumentService.GetFolderByPath("$/Designs"))));
                session.WaitUntil(() => RowNames(session).Length == 2);
                session.OnUi(() =>
                {
                    GridView files = ((FolderViewControl)session.App.ExplorerForm.ViewControl).View;
                    // Focusing row 0 and selecting row 1 puts both files in the selection.
                    files.FocusedRowHandle = 0;
                    files.SelectRow(1);
                });
                session.PostOnUi(() => new ChangeLifecycleStateCommand().Execute());
                Form form = session.WaitForForm("ChangeStateDialog");
                // Posted because the button opens the definition dialog modally.
                session.PostOnUi(() => Descendants(form).OfType<SimpleButton>().Single(b => b.Name == "m_selectNewDefButton").PerformClick());
                Form definitions = session.WaitForForm("ChangeLifecycleDefinitionForm");
                session.OnUi(() =>
                {
                    GridView view = (GridView)Descendants(definitions).OfType<GridControl>().Single().MainView;
                    // LocateByValue gives the handle of the row whose DisplayName is Basic.
                    view.FocusedRowHandle = view.LocateByValue("DisplayName", "Basic");
                    Descendants(definitions).OfType<SimpleButton>().Single(b => b.Name == "m_okButton").PerformClick();
                });
                // Disposed once its ShowDialog has returned and the change dialog has taken the definition.
                session.WaitUntil(() => definitions.IsDisposed);
                // OK on the change dialog is clicked only once the definition dialog is gone.
                session.PostOnUi(() => Descendants(form).OfType<SimpleButton>().Single(b => b.Name == "m_okButton").PerformClick());
                // Both files must end up in Basic.
                session.WaitUntil(() => DocumentStore.Read(d => d.Files.Count(f => f.FileLfCyc != null && f.FileLfCyc.LfCycDefId == basic)) == 2);
            }
        }

        /// <summary> A file put in a new definition is offered the states reachable from its default state, whatever state was picked first. </summary>
        [Fact]
        public void ChangeState_OffersTheStatesOfTheNewDefinitionsDefaultStateAfterAnotherStateIsPicked()
        {
            using (UiSession session = SignedIn((manager, part) =>
            {
                LfCycDef release = manager.LifeCycleService.AddLifeCycleDefinition("Release", "Release", "");
                // The transitions run Work to Review and Review to Released.
                LfCycState work = manager.LifeCycleService.AddLifeCycleState(release.Id, "Work", "Work", "", true, false, false, 1);
                LfCycState review = manager.LifeCycleService.AddLifeCycleState(release.Id, "Review", "Review", "", false, false, false, 2);
                LfCycState released = manager.LifeCycleService.AddLifeCycleState(release.Id, "Released", "Released", "", false, true, false, 3);
                manager.LifeCycleService.AddLifeCycleStateTransition(work.Id, review.Id);
                manager.LifeCycleService.AddLifeCycleStateTransition(review.Id, released.Id);
                // Release is the category's only definition and its default.
                manager.CategoryService.SetCategoryBehaviors(part.Cat.CatId, LifeCycleService.LifecycleBehavior, new[] { release.Id }, release.Id);
            }))
            {
                SelectPart(session);
                session.PostOnUi(() => new ChangeLifecycleStateCommand().Execute());
                Form form = session.WaitForForm("ChangeStateDialog");
                session.PostOnUi(() => Descendants(form).OfType<SimpleButton>().Single(b => b.Name == "m_selectNewDefButton").PerformClick());
                Form definitions = session.WaitForForm("ChangeLifecycleDefinitionForm");
                session.OnUi(() =>
                {
                    GridView view = (GridView)Descendants(definitions).OfType<GridControl>().Single().MainView;
                    view.FocusedRowHandle = view.LocateByValue("DisplayName", "Release");
                    Descendants(definitions).OfType<SimpleButton>().Single(b => b.Name == "m_okButton").PerformClick();
                });
                session.WaitUntil(() => definitions.IsDisposed);
                // The state cell's pick and its list, as the dialog's state combo asks them of the view model.
                string[] offered = session.OnUi(() =>
                {
                    // The view model is a private field reached through reflection, so the test
                    // asks it directly what the state combo would offer.
                    var model = (Connectivity.Explorer.DocumentPS.ViewModel.ChangeLifecycleState)typeof(ChangeStateDialog)
                        .GetField("m_viewModel", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                    var entity = model.Entities.Single();
                    // Review is picked first. The list read afterwards must still come from Work,
                    // the new definition's default state, and not from Review.
                    model.ChangeToStateForEntity(entity, model.GetAvailableStates(entity).Single(s => s.Name == "Review"));
                    return model.GetAvailableStates(entity).Select(s => s.Name).ToArray();
                });
                // Work and Review, the one state reachable from Work. Released, reachable only
                // from Review, is absent.
                Assert.Equal(new[] { "Work", "Review" }, offered);
                // Closed without OK, so nothing is committed.
                session.OnUi(() => form.Close());
                // The command disposes the dialog once its ShowDialog has returned: the session ends after the command.
                session.WaitUntil(() => form.IsDisposed);
            }
        }

        [Fact]
        public void ChangeRevision_RevisesTheFileInTheSchemePickedInTheSchemeDialog()
        {
            // Set by the seed for the final check.
            long numeric = 0;
            using (UiSession session = SignedIn((manager, part) =>
            {
                RevSeq letters = manager.RevisionService.AddRevisionSequence("Letters", new[] { "A", "B", "C" }, 0);
                RevSeq numbers = manager.RevisionService.AddRevisionSequence("Numbers", new[] { "1", "2", "3" }, 0);
                RevDef standard = manager.RevisionService.AddRevisionDefinition("Standard", "", "", letters.Id, letters.Id, letters.Id);
                numeric = manager.RevisionService.AddRevisionDefinition("Numeric", "", "", numbers.Id, numbers.Id, numbers.Id).Id;
                // The category's schemes are Standard and Numeric, with Standard as default, and
                // the file is put at A of Standard.
                manager.CategoryService.SetCategoryBehaviors(part.Cat.CatId, "RevisionScheme", new[] { standard.Id, numeric }, standard.Id);
                manager.DocumentServiceExtensions.UpdateRevisionDefinitionAndNumbers(new[] { part.Id }, new[] { standard.Id }, new[] { "A" }, "");
            }))
            {
                SelectPart(session);
                session.PostOnUi(() => new ChangeRevisionCommand().Execute());
                Form form = session.WaitForForm("ChangeRevisionDialog");
                session.OnUi(() => ((ComboBoxEdit)form.Controls.Find("m_comboBoxEdit", true).Single()).SelectedIndex = 0);
                // Posted because Browse opens the scheme dialog modally.
                session.PostOnUi(() => Descendants(form).OfType<SimpleButton>().Single(b => b.Name == "m_btnBrowse").PerformClick());
                Form schemes = session.WaitForForm("ChangeRevisionDefDialog");
                GridView view = session.OnUi(() => (GridView)Descendants(schemes).OfType<GridControl>().Single().MainView);
                // The file's own scheme, one of its category's, is offered once.
                Assert.Equal(new[] { "Standard", "Numeric" }, session.OnUi(() => Enumerable.Range(0, view.RowCount).Select(i => view.GetDataRow(i)[0].ToString()).ToArray()));
                session.OnUi(() =>
                {
                    // Numeric is found by the first column of the data rows.
                    view.FocusedRowHandle = Enumerable.Range(0, view.RowCount).Single(i => view.GetDataRow(i)[0].ToString() == "Numeric");
                    Descendants(schemes).OfType<SimpleButton>().Single(b => b.Name == "m_btnOK").PerformClick();
                });
                session.WaitUntil(() => schemes.IsDisposed);
                // The file list shows the file's next revision and scheme in its declared columns.
                Assert.Equal(new[] { "1", "Numeric" }, session.OnUi(() => Descendants(form).OfType<ListView>().Single().Items[0].SubItems.Cast<ListViewItem.ListViewSubItem>().Skip(1).Select(i => i.Text).ToArray()));
                // Posted because committing may show further UI.
                session.PostOnUi(() => Descendants(form).OfType<SimpleButton>().Single(b => b.Name == "m_btnOK").PerformClick());
                // Numeric's sequence starts at 1, so the file moves to revision 1 in Numeric.
                session.WaitUntil(() => Latest().RevDefId == numeric && Latest().RevLabel == "1");
            }
        }

        [Fact]
        public void ChangeRevision_RevisesTheFileToTheValueOfThePropertySelectedInThePropertiesDialog()
        {
            using (UiSession session = SignedIn((manager, part) =>
            {
                RevSeq letters = manager.RevisionService.AddRevisionSequence("Letters", new[] { "A", "B", "C" }, 0);
                RevDef standard = manager.RevisionService.AddRevisionDefinition("Standard", "", "", letters.Id, letters.Id, letters.Id);
                // The file starts at revision A of Standard, whose letters run A, B, C.
                manager.DocumentServiceExtensions.UpdateRevisionDefinitionAndNumbers(new[] { part.Id }, new[] { standard.Id }, new[] { "A" }, "");
                DocumentStore.Write(d =>
                {
                    PropDef code = new PropDef { Id = d.NewId(), SysName = "RevisionCode", DispName = "Revision Code", Typ = DataType.String, IsAct = true };
                    d.FilePropDefs.Add(code);
                    // The value C goes on the part.ipt row with the highest Id.
                    d.FilePropValues.Add(new FilePropValue { EntityId = d.Files.Where(f => f.Name == "part.ipt").Max(f => f.Id), PropDefId = code.Id, Val = "C" });
                });
            }))
            {
                SelectPart(session);
                session.PostOnUi(() => new ChangeRevisionCommand().Execute());
                Form form = session.WaitForForm("ChangeRevisionDialog");
                // The last entry revises from the values of the properties chosen in the properties dialog.
                session.PostOnUi(() => ((ComboBoxEdit)form.Controls.Find("m_comboBoxEdit", true).Single()).SelectedIndex = 3);
                // Choosing that entry opens the properties dialog, which is why the selection was
                // posted.
                Form properties = session.WaitForForm("PropertiesSelectionDialog");
                session.OnUi(() =>
                {
                    GridView available = (GridView)Descendants(properties).OfType<GridControl>().Single(g => g.Name == "m_availablePropDefsGrid").MainView;
                    // Row 0 of the available definitions is moved to the chosen list by Add.
                    available.FocusedRowHandle = 0;
                    Descendants(properties).OfType<SimpleButton>().Single(b => b.Name == "m_btnAdd").PerformClick();
                    Descendants(properties).OfType<SimpleButton>().Single(b => b.Name == "m_btnOK").PerformClick();
                });
                // The dialog is waited on until hidden, not until disposed.
                session.WaitUntil(() => !properties.Visible);
                session.PostOnUi(() => Descendants(form).OfType<SimpleButton>().Single(b => b.Name == "m_btnOK").PerformClick());
                // The revision becomes C, the property's value, skipping B.
                session.WaitUntil(() => Latest().RevLabel == "C");
            }
        }

        [Fact]
        public void FolderReport_ReportsTheFilesOfTheSelectedFolderWithTheTemplateChosenInTheReportDialog()
        {
            using (UiSession session = SignedIn((manager, part) => { }))
            {
                // A minimal report template in the session's data folder, with one dataset, Files,
                // holding one field, ClientFileName.
                string template = System.IO.Path.Combine(session.DataFolder, "Files.rdlc");
                System.IO.File.WriteAllText(template, "<Report><DataSets><DataSet Name=\"Files\"><Fields><Field Name=\"ClientFileName\"><DataField>ClientFileName</DataField></Field></Fields></DataSet></DataSets></Report>");
                // Row 0 of the root view is Designs, the folder the report covers.
                session.OnUi(() => ((FolderViewControl)session.App.ExplorerForm.ViewControl).View.FocusedRowHandle = 0);
                Connectivity.Explorer.DocumentPS.Controls.FolderReportsTabControl tab = session.OnUi(() =>
                {
                    DevExpress.XtraTab.XtraTabControl pane = session.App.ExplorerForm.PreviewTabs;
                    // The first preview tab page whose first control is the folder reports tab is
                    // selected so its controls are live.
                    DevExpress.XtraTab.XtraTabPage page = pane.TabPages.Cast<DevExpress.XtraTab.XtraTabPage>().First(p => p.Controls.Count > 0 && p.Controls[0] is Connectivity.Explorer.DocumentPS.Controls.FolderReportsTabControl);
                    pane.SelectedTabPage = page;
                    return (Connectivity.Explorer.DocumentPS.Controls.FolderReportsTabControl)page.Controls[0];
                });
                session.PostOnUi(() =>
                {
                    // Posted because Configure opens the report dialog modally.
                    Descendants(tab).OfType<SimpleButton>().Single(b => b.Name == "btnConfigure").PerformClick();
                });
                Form dialog = session.WaitForForm("FolderReportDialog");
                session.OnUi(() =>
                {
                    // Points the dialog at the template file.
                    Descendants(dialog).OfType<TextEdit>().Single(t => t.Name == "ctlReportLocationTextBox").Text = template;
                    Descendants(dialog).OfType<SimpleButton>().Single(b => b.Name == "okButton").PerformClick();
                });
                // The report counts as shown once the tab's grid has a row whose ClientFileName
                // cell is part.ipt.
                session.WaitUntil(() => Descendants(tab).OfType<DataGridView>().Any(g => g.Rows.Cast<DataGridViewRow>().Any(r => "part.ipt".Equals(r.Cells["ClientFileName"].Value))));
            }
        }
    }
}
