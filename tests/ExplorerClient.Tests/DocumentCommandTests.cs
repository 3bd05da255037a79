/*
 * Starts the Workgroup edition in a UiSession with a seeded document store, signs in as
 * Administrator, focuses a file in the folder grid and then drives a detail tab or an Actions menu
 * command. Results are checked in the DocumentStore, in dialogs or in files written to disk.
 * Seeding runs before sign-in, and SignedIn waits for the connection and the view control, so
 * Select can only follow it. Every control access goes through OnUi. PostOnUi is used where the
 * action opens a modal form, which the test then waits for and answers through WaitFor and Answer.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.Connectivity.WebServices;
using Autodesk.Connectivity.WebServices.Store;
using Connectivity.Common;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Document.Controls;
using Connectivity.Explorer.Document.Services;
using Connectivity.Explorer.DocumentPS;
using Connectivity.Explorer.Framework;
using Xunit;
using File = Autodesk.Connectivity.WebServices.File;
using Workgroup = Connectivity.Application.VaultPro.ApplicationClass;

namespace ExplorerClient.Tests
{
    /// <summary>
    /// The document features' (033) file jobs in the signed-in Workgroup edition: the History, Uses and
    /// Where Used tabs, attachments, synchronize properties, lifecycle rollback and the transmittal
    /// reports of Send To and Pack and Go.
    /// </summary>
    public class DocumentCommandTests
    {
        /// <summary> "assembly.iam" attaching "part.ipt"; "bracket.ipt" at version 2, Released, after version 1 in Work in Progress. </summary>
        private static void Seed(DocumentService documents)
        {
            // Every seeded file and template goes into the root folder, so all of them are rows of
            // the grid that Select searches.
            Folder root = documents.GetFolderRoot();
            // Each file gets a distinct one-byte content. AddFile creates version 1 of each.
            File part = documents.AddFile(root.Id, "part.ipt", null, DateTime.Now, null, null, null, null, null, FileClassification.None, false, new byte[] { 1 });
            File assembly = documents.AddFile(root.Id, "assembly.iam", null, DateTime.Now, null, null, null, null, null, FileClassification.None, false, new byte[] { 2 });
            // The Attachment association from the assembly to version 1 of the part gives the Uses
            // tab one direct child and the part's Where Used tab one direct parent.
            documents.AddDesignRepresentationFileAttachment(assembly.Id, new FileAssocParam { CldFileId = part.Id, Typ = AssociationType.Attachment, Source = "part.ipt" });
            // The transmittal template is stored in the vault and declares the report parameters
            // Report_Action and Report_Source. The Send To and Pack and Go tests look for these
            // names in the report that is written.
            documents.AddFile(root.Id, "Transmittal.rdlc", null, DateTime.Now, null, null, null, null, null, FileClassification.None, false, System.Text.Encoding.UTF8.GetBytes(
                "<Report xmlns=\"http://schemas.microsoft.com/sqlserver/reporting/2010/01/reportdefinition\"><ReportParameters><ReportParameter Name=\"Report_Action\" /><ReportParameter Name=\"Report_Source\" /></ReportParameters></Report>"));
            File bracket = documents.AddFile(root.Id, "bracket.ipt", null, DateTime.Now, null, null, null, null, null, FileClassification.None, false, new byte[] { 3 });
            // The checked-out content returned through the out parameter is discarded. The
            // checkout is only needed so that the check-in below is accepted.
            documents.CheckoutFile(root.Id, bracket.Id, CheckoutFileOptions.Master, Environment.MachineName, "", "edit", false, true, out byte[] _);
            // Checking in by MasterId adds version 2 of bracket.ipt, giving the History tab two
            // rows and the lifecycle two states to roll between.
            documents.CheckinFile(bracket.MasterId, "edited", false, DateTime.Now, null, null, null, null, null, false, null, FileClassification.None, false, new byte[] { 4 });
            // The lifecycle is written straight into the store rather than through the service
            // calls used above.
            DocumentStore.Write(d =>
            {
                // Definition 900 has state 901, the default "Work in Progress", and state 902, the
                // released state. The rollback test waits for the state id 901.
                d.LfCycDefs.Add(new LfCycDef
                {
                    Id = 900, Name = "Release", DispName = "Release", StateArray = new[]
                    {
                        new LfCycState { Id = 901, LfCycDefId = 900, Name = "Work in Progress", IsDflt = true },
                        new LfCycState { Id = 902, LfCycDefId = 900, Name = "Released", IsReleasedState = true }
                    }
                });
                // Only bracket's versions get a lifecycle: version 1 goes to 901, and version 2
                // goes to 902 with Consume set. part.ipt keeps a null FileLfCyc, which the
                // refused-rollback test relies on.
                foreach (File version in d.Files.Where(f => f.MasterId == bracket.MasterId))
                    version.FileLfCyc = version.VerNum == 1
                        ? new FileLfCyc { LfCycDefId = 900, LfCycStateId = 901, LfCycStateName = "Work in Progress" }
                        : new FileLfCyc { LfCycDefId = 900, LfCycStateId = 902, LfCycStateName = "Released", Consume = true };
            });
        }

        /// <summary>
        /// A custom seed replaces Seed entirely, so a test that needs the standard files calls Seed
        /// itself first.
        /// </summary>
        private static UiSession SignedIn(Action<DocumentService> seed = null)
        {
            UiSession session = UiSession.Run(icon => new Workgroup(icon), seed ?? Seed);
            session.SignInWith("Administrator", "");
            // Until both the connection and the grid exist, Select and ClickMenu would find
            // nothing to act on.
            session.WaitUntil(() => session.App.GetVdfConnection() != null && session.App.ExplorerForm.ViewControl != null);
            return session;
        }

        private static void Select(UiSession session, string name)
        {
            session.OnUi(() =>
            {
                FolderViewControl grid = (FolderViewControl)session.App.ExplorerForm.ViewControl;
                // Focusing the row is what drives the detail pane and the commands. Single throws
                // if the name is missing or appears on two rows.
                grid.View.FocusedRowHandle = Enumerable.Range(0, grid.View.RowCount).Single(i => ((FolderViewControl.Row)grid.View.GetRow(i)).Name == name);
            });
        }

        private static T WaitFor<T>(UiSession session) where T : Form
        {
            T form = null;
            // The assignment inside the predicate keeps the first visible form of type T once
            // polling succeeds. Hidden forms of the same type are skipped.
            session.WaitUntil(() => (form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible)) != null);
            return form;
        }

        private static void Answer(UiSession session, Form form, DialogResult result)
        {
            // Setting DialogResult closes the modal form. Waiting until it is hidden lets the
            // command that showed it continue before the caller asserts.
            session.OnUi(() => form.DialogResult = result);
            session.WaitUntil(() => !form.Visible);
        }

        private static File Latest(string name)
        {
            // Returns the highest VerNum among all stored versions with that name. First throws if
            // no such file exists.
            return DocumentStore.Read(d => d.Files.Where(f => f.Name == name).OrderByDescending(f => f.VerNum).First());
        }

        /// <summary> The file tab registered under the id, created and shown for the selection as the detail pane does. </summary>
        /// <summary> Shows the detail pane's page of the selected file that the plug-ins registered under the id. </summary>
        private static IExplorerControl ShowTab(UiSession session, string id)
        {
            // Finds the page by Name among the preview tabs, selects it and returns its first
            // child as the tab control. Single throws when no tab with that id is registered for
            // the current selection.
            return session.OnUi(() =>
            {
                DevExpress.XtraTab.XtraTabControl pane = session.App.ExplorerForm.PreviewTabs;
                DevExpress.XtraTab.XtraTabPage page = pane.TabPages.Cast<DevExpress.XtraTab.XtraTabPage>().Single(p => p.Name == id);
                pane.SelectedTabPage = page;
                return (IExplorerControl)page.Controls[0];
            });
        }

        private static T Find<T>(Control control) where T : Control
        {
            // Depth-first search: returns the control itself if it is a T, otherwise the first
            // match found in its children, taken in order. Returns null when none is found.
            return control as T ?? control.Controls.Cast<Control>().Select(Find<T>).FirstOrDefault(c => c != null);
        }

        [Fact]
        public void UsesAndWhereUsedTabsShowTheAttachedFileAndItsParent()
        {
            // Each test owns a fresh session, and disposing it ends that session.
            using (UiSession session = SignedIn())
            {
                Select(session, "assembly.iam");
                IExplorerControl uses = ShowTab(session, "File.Uses");
                Assert.IsType<FileRevisionUsesTabControl>(uses);
                // The one direct child is the attached part.ipt.
                Assert.Equal(1, session.OnUi(() => Find<FileUsesTree>(uses.Control).DirectChildrenCount));

                Select(session, "part.ipt");
                IExplorerControl whereUsed = ShowTab(session, "File.WhereUsed");
                Assert.IsType<FileRevisionWhereUsedTabControl>(whereUsed);
                // The one direct parent is assembly.iam, through the attachment made in Seed.
                Assert.Equal(1, session.OnUi(() => Find<Connectivity.Explorer.Foundation.Controls.EntityWhereUsedTree>(whereUsed.Control).DirectParents));
            }
        }

        [Fact]
        public void WhereUsedTabListsTheParentOfAnEarlierVersion()
        {
            // Seed runs first, then part.ipt gets a version 2. The assembly's attachment still
            // points at version 1.
            using (UiSession session = SignedIn(documents =>
            {
                Seed(documents);
                // Latest reads the store directly, so it already works inside the seed callback.
                File part = Latest("part.ipt");
                documents.CheckoutFile(part.FolderId, part.Id, CheckoutFileOptions.Master, Environment.MachineName, "", "edit", false, true, out byte[] _);
                documents.CheckinFile(part.MasterId, "edited", false, DateTime.Now, null, null, null, null, null, false, null, FileClassification.None, false, new byte[] { 5 });
            }))
            {
                Select(session, "part.ipt");
                IExplorerControl whereUsed = ShowTab(session, "File.WhereUsed");
                // The parent is still found, although it is attached to version 1 and not to the
                // latest version that is listed.
                Assert.Equal(1, session.OnUi(() => Find<Connectivity.Explorer.Foundation.Controls.EntityWhereUsedTree>(whereUsed.Control).DirectParents));
            }
        }

        [Fact]
        public void HistoryTabListsTheVersionsThatTheChosenFilterKeeps()
        {
            using (UiSession session = SignedIn())
            {
                Select(session, "bracket.ipt");
                IExplorerControl history = ShowTab(session, "File.History");
                DevExpress.XtraGrid.Views.Grid.GridView grid = session.OnUi(() => (DevExpress.XtraGrid.Views.Grid.GridView)Find<DevExpress.XtraGrid.GridControl>(history.Control).MainView);
                // Reads the VersionNumber cell of every row in grid order on each call, so it
                // reflects the current filter.
                Func<int[]> listed = () => session.OnUi(() => Enumerable.Range(0, grid.RowCount).Select(i => (int)grid.GetRowCellValue(i, "VersionNumber")).ToArray());
                // With the default filter, both versions are shown, newest first.
                Assert.Equal(new[] { 2, 1 }, listed());

                // 033's filter keeps the tip of the revision: version 1 is neither it nor consumable.
                session.OnUi(() => Find<DevExpress.XtraEditors.ComboBoxEdit>(history.Control).SelectedItem = new HistoryPanelProvider().DisplayName);
                // Only the released, consumable version 2 remains after choosing the provider's
                // filter.
                Assert.Equal(new[] { 2 }, listed());
            }
        }

        [Fact]
        public void SignOutWithTheLastFileTabShownLeavesTheGeneralPageShown()
        {
            using (UiSession session = SignedIn())
            {
                Select(session, "part.ipt");
                // The Where Used page is left selected just before signing out.
                ShowTab(session, "File.WhereUsed");
                session.OnUi(() => session.App.SignOut());
                // After sign-out, the selected preview page falls back to the page named
                // GeneralTab.
                Assert.Equal("GeneralTab", session.OnUi(() => session.App.ExplorerForm.PreviewTabs.SelectedTabPage.Name));
            }
        }

        [Fact]
        public void AttachmentsCommandChecksTheFileOutForItsDialogAndInAgain()
        {
            using (UiSession session = SignedIn())
            {
                Select(session, "assembly.iam");
                // Execute is posted because it shows the modal attachments form. A blocking OnUi
                // call would not return until that form closed.
                session.PostOnUi(() => CommonApp.Instance.Services.Get<IAttachmentProviderService>().Provider.Execute());
                RevAttachmentsForm form = WaitFor<RevAttachmentsForm>(session);
                // While the form is open, the assembly's latest version is checked out.
                Assert.True(Latest("assembly.iam").CheckedOut);
                Answer(session, form, DialogResult.OK);
                // Accepting the form checks the file in again, which is observed as a new version
                // 2 that is no longer checked out.
                session.WaitUntil(() => !Latest("assembly.iam").CheckedOut);
                Assert.Equal(2, Latest("assembly.iam").VerNum);
            }
        }

        [Fact]
        public void SynchronizePropertiesRunsForTheCheckedFiles()
        {
            using (UiSession session = SignedIn())
            {
                Select(session, "part.ipt");
                // Opens the Actions menu and clicks the item registered under that command id.
                session.ClickMenu("ActionsHeader", "DocumentPS.SynchronizeProperties");
                SynchronizePropertiesDialog dialog = WaitFor<SynchronizePropertiesDialog>(session);
                // The dialog's checked list holds exactly the focused file.
                Assert.Equal(new[] { "part.ipt" }, session.OnUi(() => dialog.CheckedFileVersionsList.Select(v => v.Name).ToArray()));
                Answer(session, dialog, DialogResult.OK);
                // No CAD host is installed to write the properties into the file, so no new version comes of it.
                Assert.Null(UiSession.FindForm("ErrorDialog"));
                Assert.Equal(1, Latest("part.ipt").VerNum);
            }
        }

        [Fact]
        public void SynchronizePropertiesShowsTheNewVersionInTheListAtOnce()
        {
            using (UiSession session = SignedIn(documents =>
            {
                // The content is one tab-separated PROP line. Its second and third fields match
                // the two halves of the moniker below, split at "!". Its value "Plate" differs
                // from the stored Title "Base plate".
                File plate = documents.AddFile(documents.GetFolderRoot().Id, "plate.dwg", null, DateTime.Now, null, null, null, null, null, FileClassification.None, false,
                    System.Text.Encoding.UTF8.GetBytes("PROP\t{F29F85E0-4FF9-1068-AB91-08002B27B3D9}\t2\tString\tPlate"));
                DocumentStore.Write(d =>
                {
                    // Title is a new active string property definition, given a fresh id from the
                    // store.
                    PropDef title = new PropDef { Id = d.NewId(), SysName = "Title", DispName = "Title", Typ = DataType.String, IsAct = true };
                    d.FilePropDefs.Add(title);
                    d.FilePropValues.Add(new FilePropValue { EntityId = plate.Id, PropDefId = title.Id, Val = "Base plate" });
                    // CtntSrcs[0] below refers to this "dwg" source only while it is the only
                    // content source in the store.
                    d.CtntSrcs.Add(new CtntSrc { Id = d.NewId(), SysName = "dwg" });
                    // Maps Title for the FILE class in both directions to the content source's
                    // property with the same moniker.
                    d.PropDefMappings.Add(new PropDefMapping { PropDefId = title.Id, Cfg = new EntClassCtntSrcPropCfg { EntClassId = "FILE",
                        CtntSrcPropDefArray = new[] { new CtntSrcPropDef { CtntSrcId = d.CtntSrcs[0].Id, DispName = "Title", Moniker = "{F29F85E0-4FF9-1068-AB91-08002B27B3D9}!2" } },
                        MapDirectionArray = new[] { MappingDirection.ReadAndWrite } } });
                });
            }))
            {
                Select(session, "plate.dwg");
                session.ClickMenu("ActionsHeader", "DocumentPS.SynchronizeProperties");
                Answer(session, WaitFor<SynchronizePropertiesDialog>(session), DialogResult.OK);
                // Here the synchronization does produce version 2, unlike the part without a
                // mapping in the test above.
                session.WaitUntil(() => Latest("plate.dwg").VerNum == 2);
                FolderViewControl grid = session.OnUi(() => (FolderViewControl)session.App.ExplorerForm.ViewControl);
                // plate.dwg is the only file of this seed, so row 0 is plate.dwg. Its Version
                // shows "2" without any manual refresh.
                Assert.Equal("2", session.OnUi(() => ((FolderViewControl.Row)grid.View.GetRow(0)).Version));
            }
        }

        /// <summary> Runs a file transfer command of the Actions menu on the selection into a new folder, answering Mono's folder browser; the transmittal report's text. </summary>
        private static string TransferAndReadReport(UiSession session, string commandId)
        {
            // Creates the "package" folder under the session's data folder, or reuses it if it
            // already exists.
            string target = Directory.CreateDirectory(Path.Combine(session.DataFolder, "package")).FullName;
            session.ClickMenu("ActionsHeader", commandId);
            Form browse = null;
            // The folder browser is found among the open forms by its title "Browse For Folder".
            session.WaitUntil(() => (browse = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.Text == "Browse For Folder")) != null);
            session.OnUi(() =>
            {
                ((FolderBrowserDialog)browse.GetType().GetField("owner", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(browse)).SelectedPath = target;
                browse.DialogResult = DialogResult.OK;
            });
            // Waits until exactly one transmittal report exists in the target folder. Its text is
            // returned for the callers to search.
            session.WaitUntil(() => Directory.GetFiles(target, "Transmittal_*.pdf").Length == 1);
            return System.IO.File.ReadAllText(Directory.GetFiles(target, "Transmittal_*.pdf")[0]);
        }

        [Fact]
        public void SendToWritesTheTransmittalReportOfTheTemplateIntoTheFolder()
        {
            using (UiSession session = SignedIn())
            {
                Select(session, "part.ipt");
                string report = TransferAndReadReport(session, "Document.SendTo");
                // The template's Report_Action parameter carries the command's name.
                Assert.Contains("Report_Action: Send To", report);
                // Report_Source ends with the transferred file's name.
                Assert.Matches("Report_Source: .*part.ipt", report);
            }
        }

        [Fact]
        public void PackAndGoWritesTheTransmittalReportTheUserAppendsInItsDialog()
        {
            using (UiSession session = SignedIn())
            {
                Select(session, "assembly.iam");
                string target = Directory.CreateDirectory(Path.Combine(session.DataFolder, "package")).FullName;
                session.ClickMenu("ActionsHeader", "Document.PackAndGo");
                Form dialog = null;
                // Unlike Send To, Pack and Go asks for its destination in its own dialog, found by
                // its title.
                session.WaitUntil(() => (dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.Text == "Pack and Go")) != null);
                session.OnUi(() =>
                {
                    // The first TextBox of the dialog takes the destination folder.
                    dialog.Controls.OfType<TextBox>().First().Text = target;
                    // The dialog's only CheckEdit is ticked. The test's name ties this box to
                    // appending the transmittal report.
                    UiSession.Descendants(dialog).OfType<DevExpress.XtraEditors.CheckEdit>().Single().Checked = true;
                    dialog.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();
                });
                // The report shows up in the chosen destination once the dialog's OK is processed.
                session.WaitUntil(() => Directory.GetFiles(target, "Transmittal_*.pdf").Length == 1);
                Assert.Contains("Report_Action: Pack and Go", System.IO.File.ReadAllText(Directory.GetFiles(target, "Transmittal_*.pdf")[0]));
            }
        }

        [Fact]
        public void PackAndGoWritesTheReportOfTheTemplatePickedFromALocalFile()
        {
            using (UiSession session = SignedIn())
            {
                Select(session, "part.ipt");
                string target = Directory.CreateDirectory(Path.Combine(session.DataFolder, "package")).FullName;
                // The local template declares only Report_Source, not Report_Action, unlike the
                // vault's Transmittal.rdlc.
                string template = Path.Combine(session.DataFolder, "Local.rdlc");
                System.IO.File.WriteAllText(template, "<Report xmlns=\"http://schemas.microsoft.com/sqlserver/reporting/2010/01/reportdefinition\"><ReportParameters><ReportParameter Name=\"Report_Source\" /></ReportParameters></Report>");
                session.ClickMenu("ActionsHeader", "Document.PackAndGo");
                Form dialog = null;
                session.WaitUntil(() => (dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.Text == "Pack and Go")) != null);
                DevExpress.XtraEditors.ComboBoxEdit templates = session.OnUi(() => UiSession.Descendants(dialog).OfType<DevExpress.XtraEditors.ComboBoxEdit>().Single());
                // Posted because choosing the open-from-local item shows a modal file dialog.
                session.PostOnUi(() => templates.SelectedItem = templates.Properties.Items.OfType<OpenFromLocalTemplateItem>().Single());
                // Mono's file dialog, answered with the template's path.
                Form open = null;
                session.WaitUntil(() => (open = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.Text == "Select Template")) != null);
                session.OnUi(() =>
                {
                    // Reaches the FileDialog through the form's private "owner" field. The path is
                    // then typed into its private file-name box, and its open button is clicked.
                    FileDialog files = (FileDialog)open.GetType().GetField("owner", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(open);
                    ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(files)).Text = template;
                    ((Button)typeof(FileDialog).GetField("openSaveButton", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(files)).PerformClick();
                });
                // The Pack and Go dialog is filled only after the file dialog has closed.
                session.WaitUntil(() => !open.Visible);
                session.OnUi(() =>
                {
                    dialog.Controls.OfType<TextBox>().First().Text = target;
                    UiSession.Descendants(dialog).OfType<DevExpress.XtraEditors.CheckEdit>().Single().Checked = true;
                    dialog.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();
                });
                // Waits for the report to be written, so the path can be dropped from the recent
                // list afterwards.
                session.WaitUntil(() => Directory.GetFiles(target, "Transmittal_*.pdf").Length == 1);
                // The process's later sessions offer the recent templates first: this one is dropped again.
                session.OnUi(() => FrequentlyUsedTemplatePathes.Instance.Pathes.RemoveAll(p => Path.GetFileName(p.Path) == "Local.rdlc"));
                // Only the local template's parameter is in the report.
                Assert.DoesNotContain("Report_Action", System.IO.File.ReadAllText(Directory.GetFiles(target, "Transmittal_*.pdf")[0]));
            }
        }

        [Fact]
        public void RollbackLifecycleReturnsTheFileToItsPreviousState()
        {
            using (UiSession session = SignedIn())
            {
                Select(session, "bracket.ipt");
                session.ClickMenu("ActionsHeader", "DocumentPS.RollbackLifecycle");
                // The RestrictionsDialog asks for confirmation, and Yes lets the rollback proceed.
                Answer(session, WaitFor<RestrictionsDialog>(session), DialogResult.Yes);
                // Version 2 was Released (902). The rollback brings the latest version back to
                // 901, the state of version 1.
                session.WaitUntil(() => Latest("bracket.ipt").FileLfCyc.LfCycStateId == 901);
            }
        }

        [Fact]
        public void RollbackOfAFileWithoutAnEarlierStateIsRefused()
        {
            using (UiSession session = SignedIn())
            {
                Select(session, "part.ipt");
                session.ClickMenu("ActionsHeader", "DocumentPS.RollbackLifecycle");
                // For a file without a lifecycle, the dialog is answered with OK and nothing is
                // rolled back.
                Answer(session, WaitFor<RestrictionsDialog>(session), DialogResult.OK);
                // The part still has no lifecycle at all.
                Assert.Null(Latest("part.ipt").FileLfCyc);
            }
        }
    }
}
