/*
 * Portal push and pull jobs run through JobRunner's queue and job processor against Hub/Alpha, the
 * shared workspace folder from PortalCommandTests. StorePortal saves the portal as an entity
 * attribute on the vault folder, in the portal namespace, naming the shared folder by its drive
 * permanent id. Push tests then check the drive folder's bytes, and pull tests check the vault's
 * files. The scheduled test instead signs in a UI session, saves the portal through the admin view
 * model, and runs the processor on that session's data folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Connectivity.WebServices;
using Autodesk.Connectivity.WebServices.Store;
using Connectivity.Explorer.ConnectedDrive;
using Connectivity.Explorer.Portal;
using Connectivity.Explorer.Portal.Admin.ViewModel;
using JobHandlersTests;
using Xunit;
using File = Autodesk.Connectivity.WebServices.File;
using Item = Connectivity.Explorer.ConnectedDrive.Item;

namespace Portal.Tests
{
    /// <summary>
    /// The portal jobs (049) as the portal commands queue them, run by the started job processor:
    /// a push copies vault files to the portal's shared drive folder, a pull checks the drive's files
    /// in to the portal's vault folder.
    /// </summary>
    public class PortalJobTests : JobRunner
    {
        /// <summary>
        /// Reading Workspace creates the shared workspace if no earlier test has done so.
        /// </summary>
        private readonly string m_shared = Path.Combine(PortalCommandTests.Workspace, "Hub", "Alpha");

        /// <summary> Stores the portal "Alpha" of $/Designs as the portal administration does. </summary>
        private void StorePortal(Folder designs)
        {
            Item shared = ConnectedDriveUtils.GetItemsByWorkspacePaths(new[] { m_shared }).Single();
            // Only the name and the shared folder's permanent id are set. The vault folder is the
            // one the attribute is attached to.
            PortalDefinition portal = new PortalDefinition { Name = "Alpha", SharedPathPermanentId = ConnectedDriveUtils.GetItemPermanentIds(new[] { shared }).Single() };
            // The attribute is keyed by the portal name in the portal namespace; the queued jobs
            // name the portal "Alpha".
            m_connection.WebServiceManager.PropertyService.SetEntityAttribute(designs.Id, EntityUtils.PortalNamespace, portal.Name,
                SerializationUtils.SerializePortal(new EAPortalDef(portal)));
        }

        [Fact]
        public void ManualPush_CopiesTheFilesToTheSharedFolder()
        {
            File part = AddFile("Designs", "bracket.ipt", "bracket part");
            StorePortal(Documents.GetFolderById(part.FolderId));
            string target = Path.Combine(m_shared, "bracket.ipt");
            // The workspace is shared across tests, so a copy left earlier is removed before the
            // push writes it again.
            if (System.IO.File.Exists(target))
                System.IO.File.Delete(target);
            // EntityIds is the serialized array of file ids.
            Queue("Autodesk.Vault.Sync.ManualPush", "PortalName", "Alpha", "EntityIds", SerializationUtils.SerializeToString(new[] { part.Id }));

            RunJobProcessor();

            Assert.Empty(Queued());
            Assert.Equal("bracket part", System.IO.File.ReadAllText(target));
        }

        [Fact]
        public void ManualPull_ChecksTheDriveFilesInToThePortalFolder()
        {
            File part = AddFile("Designs", "bracket.ipt", "bracket part");
            StorePortal(Documents.GetFolderById(part.FolderId));
            string drawing = Path.Combine(m_shared, "plate.dwg");
            System.IO.File.WriteAllText(drawing, "plate drawing");
            Item item = ConnectedDriveUtils.GetItemsByWorkspacePaths(new[] { drawing }).Single();
            // PermanentIds carries the drive item's permanent ids, serialized to a string.
            Queue("Autodesk.Vault.Sync.ManualPull", "PortalName", "Alpha", "PermanentIds", SerializationUtils.SerializeToString(ConnectedDriveUtils.GetItemPermanentIds(new[] { item })));

            RunJobProcessor();

            Assert.Empty(Queued());
            // The pulled file lands in $/Designs, the folder holding the portal attribute, next to
            // bracket.ipt.
            Assert.Equal("plate drawing", Content(FindFile("$/Designs/plate.dwg")));
        }

        [Fact]
        public void ScheduledSync_PushesTheMappedFolderAndPullsTheSharedFolder()
        {
            // The pushed target is cleared and sheet.dwg is placed in the drive folder, so the run
            // must produce the one and take in the other.
            string pushed = Path.Combine(m_shared, "part.ipt");
            if (System.IO.File.Exists(pushed))
                System.IO.File.Delete(pushed);
            System.IO.File.WriteAllText(Path.Combine(m_shared, "sheet.dwg"), "sheet drawing");
            using (ExplorerClient.Tests.UiSession session = PortalCommandTests.SignedIn())
            {
                // Saved in the portal administration with a mapping of $/Designs synchronized continually: its schedule is due at once.
                DocumentService documents = session.App.GetVdfConnection().WebServiceManager.DocumentService;
                PortalCommandTests.CreatePortal(new AdminPortalViewModel(), new MappingDefinition
                {
                    FolderId = documents.GetFolderByPath("$/Designs").Id,
                    VaultPath = "$/Designs",
                    Action = MappingDefinition.ActionType.Sync,
                    SyncMode = MappingDefinition.SyncType.Continually,
                    PeriodLength = 60,
                    SearchCriteria = new List<Connectivity.Request.Foundation.Currency.SearchCondition>()
                });

                // The processor runs on the UI session's data folder, which holds that session's
                // store and scheduled job, not the runner's own.
                RunJobProcessor(session.DataFolder);

                Job[] left = DocumentStore.Read(d => d.Jobs.ToArray());
                Assert.True(left.Length == 0, string.Join("; ", left.Select(j => j.Typ + ": " + j.StatusMsg)));
                // These are the bytes SignedIn seeded into part.ipt.
                Assert.Equal(new byte[] { 1, 2, 3 }, System.IO.File.ReadAllBytes(pushed));
                // Only a non-null entry with a positive id is taken as the pulled file.
                Assert.NotNull(documents.FindLatestFilesByPaths(new[] { "$/Designs/sheet.dwg" }).FirstOrDefault(f => f != null && f.Id > 0));
            }
        }

        [Fact]
        public void PushToASharedFolderNoLongerThereFailsAndIsRetried()
        {
            File part = AddFile("Designs", "bracket.ipt", "bracket part");
            // Creating the folder, reading its permanent id and then deleting it leaves a portal
            // whose id no longer resolves to a folder.
            string gone = Path.Combine(PortalCommandTests.Workspace, "Hub", "Gone");
            Directory.CreateDirectory(gone);
            string permanentId = ConnectedDriveUtils.GetItemPermanentIds(ConnectedDriveUtils.GetItemsByWorkspacePaths(new[] { gone })).Single();
            Directory.Delete(gone);
            m_connection.WebServiceManager.PropertyService.SetEntityAttribute(part.FolderId, EntityUtils.PortalNamespace, "Alpha",
                SerializationUtils.SerializePortal(new EAPortalDef(new PortalDefinition { Name = "Alpha", SharedPathPermanentId = permanentId })));
            Queue("Autodesk.Vault.Sync.ManualPush", "PortalName", "Alpha", "EntityIds", SerializationUtils.SerializeToString(new[] { part.Id }));

            RunJobProcessor();

            // Failed, and left to be tried again later (the job queue's retries).
            Job failed = Queued().Single();
            Assert.Equal("The Portal 'Alpha' could not be found in Connected Drive.", failed.StatusMsg);
            // A RetryDate after now shows a retry was scheduled rather than a final failure.
            Assert.True(failed.RetryDate > DateTime.UtcNow);
        }
    }
}
