using System;
using System.IO;
using System.Linq;
using Autodesk.Connectivity.WebServices;
using Connectivity.Explorer.ConnectedDrive;
using Connectivity.Explorer.Portal;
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
        private readonly string m_shared = Path.Combine(PortalCommandTests.Workspace, "Hub", "Alpha");

        /// <summary> Stores the portal "Alpha" of $/Designs as the portal administration does. </summary>
        private void StorePortal(Folder designs)
        {
            Item shared = ConnectedDriveUtils.GetItemsByWorkspacePaths(new[] { m_shared }).Single();
            PortalDefinition portal = new PortalDefinition { Name = "Alpha", SharedPathPermanentId = ConnectedDriveUtils.GetItemPermanentIds(new[] { shared }).Single() };
            m_connection.WebServiceManager.PropertyService.SetEntityAttribute(designs.Id, EntityUtils.PortalNamespace, portal.Name,
                SerializationUtils.SerializePortal(new EAPortalDef(portal)));
        }

        [Fact]
        public void ManualPush_CopiesTheFilesToTheSharedFolder()
        {
            File part = AddFile("Designs", "bracket.ipt", "bracket part");
            StorePortal(Documents.GetFolderById(part.FolderId));
            string target = Path.Combine(m_shared, "bracket.ipt");
            if (System.IO.File.Exists(target))
                System.IO.File.Delete(target);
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
            Queue("Autodesk.Vault.Sync.ManualPull", "PortalName", "Alpha", "PermanentIds", SerializationUtils.SerializeToString(ConnectedDriveUtils.GetItemPermanentIds(new[] { item })));

            RunJobProcessor();

            Assert.Empty(Queued());
            Assert.Equal("plate drawing", Content(FindFile("$/Designs/plate.dwg")));
        }

        [Fact]
        public void PushToASharedFolderNoLongerThereFailsAndIsRetried()
        {
            File part = AddFile("Designs", "bracket.ipt", "bracket part");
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
            Assert.True(failed.RetryDate > DateTime.UtcNow);
        }
    }
}
