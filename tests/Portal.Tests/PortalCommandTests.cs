/*
 * These tests drive the portal commands and administration in a running UiSession. SignedIn starts
 * the window, seeds $/Designs with part.ipt and waits for the connection. CreatePortal saves a
 * portal through the admin view model. The drive Hub with its folder Alpha comes from one
 * workspace folder, made by the static Workspace initializer and published through
 * DESKTOP_CONNECTOR_WORKSPACE. Command tests post work to the UI thread, wait for a named dialog,
 * click it, then read the jobs held in the store. The admin test clicks through every dialog and
 * checks the saved portal through a fresh view model and the store.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Connectivity.WebServices;
using Autodesk.Connectivity.WebServices.Store;
using Connectivity.Application.VaultBase;
using Connectivity.Explorer.ConnectedDrive;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.Portal;
using Connectivity.Explorer.Portal.Admin;
using Connectivity.Explorer.Portal.Admin.ViewModel;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList;
using ExplorerClient.Tests;
using Xunit;
using Item = Connectivity.Explorer.ConnectedDrive.Item;
using Professional = Connectivity.Application.Product.ApplicationClass;
using Workgroup = Connectivity.Application.VaultPro.ApplicationClass;
using static ExplorerClient.Tests.UiSession;

namespace Portal.Tests
{
    /// <summary>
    /// The portal (project sync) commands and administration of the explorer client, in a signed-in
    /// Workgroup window (administration: Professional) against the document server stand-in; the
    /// shared location is a folder of a drive of the desktop connector stand-in.
    /// </summary>
    public class PortalCommandTests
    {
        // The drive utilities keep the drives they found for the process, so every test uses one workspace.
        internal static readonly string Workspace = CreateWorkspace();

        /// <summary>
        /// Hub/Alpha is made under a fresh temp folder, and the .drivetype file gives Hub its drive
        /// type string. The environment variable must be set before the drive utilities first look
        /// for drives, which happens after Workspace is initialized.
        /// </summary>
        private static string CreateWorkspace()
        {
            string workspace = Path.Combine(Path.GetTempPath(), "portal-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(workspace, "Hub", "Alpha"));
            System.IO.File.WriteAllText(Path.Combine(workspace, "Hub", ".drivetype"), "Autodesk.DataSourceType.BIMDocs");
            Environment.SetEnvironmentVariable("DESKTOP_CONNECTOR_WORKSPACE", workspace);
            return workspace;
        }

        internal static UiSession SignedIn(Func<Icon, WinFormsApplication> edition = null)
        {
            // The edition defaults to Workgroup. The seed callback adds Designs holding part.ipt
            // with bytes 1, 2, 3, which the scheduled sync test later expects to find pushed.
            UiSession session = UiSession.Run(edition ?? (icon => new Workgroup(icon)), documents =>
            {
                Folder designs = documents.AddFolder("Designs", documents.GetFolderRoot().Id, false);
                documents.AddFile(designs.Id, "part.ipt", null, DateTime.Now, null, null, null, null, null, FileClassification.None, false, new byte[] { 1, 2, 3 });
            });
            session.SignInWith("Administrator", "");
            // Sign-in completes asynchronously, so the session is returned only once the
            // application has a connection.
            session.WaitUntil(() => session.App.GetVdfConnection() != null);
            return session;
        }

        /// <summary> Saves the portal "Alpha" from $/Designs to the drive folder Hub/Alpha, as the portal dialog's Apply does. </summary>
        internal static PortalDefinition CreatePortal(AdminPortalViewModel viewModel, params MappingDefinition[] mappings)
        {
            // Single fails if the drive utilities find no item, or several, for Hub/Alpha.
            Item shared = ConnectedDriveUtils.GetItemsByWorkspacePaths(new[] { Path.Combine(Workspace, "Hub", "Alpha") }).Single();
            PortalDefinition portal = new PortalDefinition { Name = "Alpha", VaultPath = "$/Designs", SharedPathItem = shared };
            viewModel.PopulateDataSource();
            viewModel.RefreshPortalState(portal);
            // With no mappings passed, as in the command tests, this loop and the later ForEach
            // add and update nothing.
            foreach (MappingDefinition mapping in mappings)
                viewModel.AddMapping(mapping, portal);
            viewModel.SubmitMappingChanges();
            viewModel.CreatePortal(portal);
            viewModel.UpdateScheduledJob(portal);
            mappings.ToList().ForEach(m => viewModel.UpdateMapping(m, portal));
            viewModel.SubmitMappingChanges();
            viewModel.UpdatePortal(portal);
            return portal;
        }

        private static Job[] Jobs()
        {
            // Jobs are read straight from the store rather than through the job service.
            return DocumentStore.Read(d => d.Jobs.ToArray());
        }

        [Fact]
        public void ManualPush_QueuesAPushJobOfTheSelectedFileForThePortalChosen()
        {
            using (UiSession session = SignedIn())
            {
                CreatePortal(new AdminPortalViewModel());
                // The one file in $/Designs is the seeded part.ipt.
                Autodesk.Connectivity.WebServices.File part = session.App.GetVdfConnection().WebServiceManager.DocumentService
                    .GetLatestFilesByFolderId(session.App.GetVdfConnection().WebServiceManager.DocumentService.GetFolderByPath("$/Designs").Id, false).Single();
                // The selection wraps that single file, as a selected file would be passed. The
                // first context argument is null.
                ExplorerCommandContext context = new ExplorerCommandContext(null, new ExplorerSelectionSet(new ArrayList { new FileExplorerObject(part) }));

                // PostOnUi is used because the command shows a modal dialog: a blocking call would
                // not return until the dialog closed, and the test could never find it.
                session.PostOnUi(() => new FileManualPushCommand().OnExecute(context));
                Form dialog = session.WaitForForm("SelectPortalToPushDialog");
                // Accepting with the default choice picks Alpha, the only portal saved.
                session.OnUi(() => ((Button)dialog.AcceptButton).PerformClick());
                // Waiting for the dialog to hide lets the command queue its job before the store
                // is read.
                session.WaitUntil(() => !dialog.Visible);

                Job job = Jobs().Single();
                Assert.Equal("Autodesk.Vault.Sync.ManualPush", job.Typ);
                Assert.Equal("Alpha", job.ParamArray.Single(p => p.Name == "PortalName").Val);
                // EntityIds holds a serialized long array, which must deserialize to exactly the
                // part's id.
                long[] ids = (long[])SerializationUtils.DeserializeFromString(job.ParamArray.Single(p => p.Name == "EntityIds").Val, typeof(long[]));
                Assert.Equal(new[] { part.Id }, ids);
            }
        }

        [Fact]
        public void ManualPull_QueuesAPullJobOfTheDriveFilesChosen()
        {
            // The drawing is written before sign-in so it exists when its drive item is looked up.
            string drawing = Path.Combine(Workspace, "Hub", "Alpha", "drawing.dwg");
            System.IO.File.WriteAllText(drawing, "drawing");
            using (UiSession session = SignedIn())
            {
                PortalDefinition portal = CreatePortal(new AdminPortalViewModel());
                Item item = ConnectedDriveUtils.GetItemsByWorkspacePaths(new[] { drawing }).Single();

                // The pull job is created directly through the utility, bypassing the command's
                // dialogs.
                ServerDataManipulationUtils.CreateManualPullJob(portal, new[] { item });

                Job job = Jobs().Single();
                Assert.Equal("Autodesk.Vault.Sync.ManualPull", job.Typ);
                // PermanentIds holds serialized drive items; the single item must resolve back to
                // the drawing's full path.
                Assert.Equal(drawing, ServerDataManipulationUtils.DeserializeDriveItems(job.ParamArray.Single(p => p.Name == "PermanentIds").Val).Single().FullPath);
            }
        }

        /// <summary> Pull from a portal shared at a drive's top folder: the browser opens, and its Cancel returns to the portal choice. </summary>
        [Fact]
        public void ManualPull_CancelledBrowserReturnsToThePortalChoice()
        {
            using (UiSession session = SignedIn())
            {
                CreatePortal(new AdminPortalViewModel());

                // An empty selection is passed, since the pull command does not start from a vault
                // file.
                session.PostOnUi(() => new FileManualPullCommand().OnExecute(new ExplorerCommandContext(null, new ExplorerSelectionSet(new ArrayList()))));
                Form dialog = session.WaitForForm("SelectPortalToPullDialog");
                // The accept is posted because it opens the drive browser modally.
                session.PostOnUi(() => ((Button)dialog.AcceptButton).PerformClick());
                // Cancelling the browser must bring the portal choice back and queue no job, which
                // the next two lines check.
                session.Close(session.WaitForForm("AutodeskDriveBrowserDialog"), "m_btnCancel");

                session.WaitUntil(() => dialog.Visible);
                Assert.Empty(Jobs());
            }
        }

        /// <summary> Tools > Vault Settings > Collaboration > Project Sync, in the Professional edition: a new portal with a daily mapping. </summary>
        [Fact]
        public void Admin_SavedPortalWithScheduledMappingReadsBackWithItsScheduledJob()
        {
            // The Professional edition is used here, as the class summary requires for
            // administration.
            using (UiSession session = SignedIn(icon => new Professional(icon)))
            {
                // Each step opens a modal form, so clicks are posted and the test waits for the
                // next form by its name.
                Control page = session.OpenAdminPage("CollaborationAdminPage");
                session.PostOnUi(() => ((Button)Find(page, "m_configButton")).PerformClick());
                Form portals = session.WaitForForm("PortalManagementDialog");
                session.PostOnUi(() => ((ToolStrip)Find(portals, "m_toolStrip")).Items["m_newButton"].PerformClick());
                Form edit = session.WaitForForm("EditPortalDialog");
                session.OnUi(() => Find(edit, "m_nameTextBox").Text = "Alpha");

                session.PostOnUi(() => ((Button)Find(edit, "m_browseForVaultPathButton")).PerformClick());
                Form folders = null;
                // The folder picker is matched by its caption among the open forms, not by a
                // control name.
                session.WaitUntil(() => (folders = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "Select Folder" && f.Visible)) != null);
                session.OnUi(() =>
                {
                    TreeView tree = Descendants(folders).OfType<TreeView>().Single();
                    // Designs is chosen from under the first root node before the picker is
                    // accepted.
                    tree.SelectedNode = tree.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == "Designs");
                    ((Button)folders.AcceptButton).PerformClick();
                });
                session.PostOnUi(() => ((Button)Find(edit, "m_openADSKBrowserButton")).PerformClick());
                Form drives = session.WaitForForm("AutodeskDriveBrowserDialog");
                TreeList driveTree = session.OnUi(() => Descendants(drives).OfType<TreeList>().Single());
                // Expanding the drive node fills its children asynchronously, so the test waits
                // for them. The first child is then focused, expected to be Alpha as the saved
                // SharedFullPath shows.
                session.OnUi(() => driveTree.Nodes[0].Expanded = true);
                session.WaitUntil(() => driveTree.Nodes[0].Nodes.Count > 0);
                session.OnUi(() => driveTree.FocusedNode = driveTree.Nodes[0].Nodes[0]);
                session.Close(drives, "m_btnOK");

                session.PostOnUi(() => ((ToolStrip)Find(edit, "m_stateInfoToolStrip")).Items["m_addToolStripButton"].PerformClick());
                NewMappingPathDialog path = (NewMappingPathDialog)session.WaitForForm("NewMappingPathDialog");
                session.OnUi(() =>
                {
                    // The mapping's vault path is set on the dialog directly, then accepted.
                    path.VaultPath = "$/Designs";
                    ((Button)path.AcceptButton).PerformClick();
                });
                // The mapping is added and focused once the path dialog's ShowDialog has returned.
                session.WaitUntil(() => ((GridView)((GridControl)Find(edit, "m_stateInfoGridControl")).MainView).RowCount == 1);
                // Daily mode at 02:00 is set on the mapping the grid has focused.
                session.OnUi(() =>
                {
                    ((CheckBox)Find(edit, "m_rbDaily")).Checked = true;
                    Find(edit, "m_tedDaily").Text = "02:00";
                });
                // A refused save opens an error box, so the click is not waited for.
                session.PostOnUi(() => ((Button)edit.Controls["m_okButton"]).PerformClick());
                session.WaitUntil(() => !edit.Visible);
                // The portal list dialog must now show Alpha in its first row.
                Assert.Equal("Alpha", session.OnUi(() => ((PortalDefinition)((GridView)((GridControl)Find(portals, "m_portalDefinitionsGridControl")).MainView).GetRow(0)).Name));

                // A fresh view model reads what was actually stored, not the dialog's in-memory
                // objects.
                AdminPortalViewModel reread = new AdminPortalViewModel();
                reread.PopulateDataSource();
                PortalDefinition portal = reread.GetDataSource().Single();
                Assert.Equal("Alpha", portal.Name);
                Assert.Equal("$/Designs", portal.VaultPath);
                Assert.Equal(Path.Combine(Workspace, "Hub", "Alpha"), portal.SharedFullPath);
                Assert.Equal("Hub", portal.ConnectorName);
                MappingDefinition saved = portal.Mappings.Single();
                Assert.Equal(MappingDefinition.SyncType.Daily, saved.SyncMode);
                // The 02:00 entered comes back as a time of day of two hours.
                Assert.Equal(TimeSpan.FromHours(2), saved.DailyTime.TimeOfDay);
                SchedJob scheduled = DocumentStore.Read(d => d.ScheduledJobs.Single());
                // The mapping keeps the id of the one scheduled job, which is a push job with
                // period 1440.
                Assert.Equal(scheduled.Id, saved.JobId);
                Assert.Equal("Autodesk.Vault.Sync.Push", scheduled.Typ);
                Assert.Equal(1440, scheduled.Period);

                // Deleting the portal must also remove its scheduled job, and a fresh read must
                // then find no portals.
                reread.DeletePortal(portal);
                Assert.Empty(DocumentStore.Read(d => d.ScheduledJobs.ToArray()));
                reread.PopulateDataSource();
                Assert.Empty(reread.GetDataSource());
            }
        }

        /// <summary>
        /// Single throws when no descendant or several share the name, so a renamed or duplicated
        /// control fails loudly.
        /// </summary>
        private static Control Find(Control parent, string name)
        {
            return Descendants(parent).Single(c => c.Name == name);
        }
    }
}
