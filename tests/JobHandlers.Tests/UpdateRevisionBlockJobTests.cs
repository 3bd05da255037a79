using System.Linq;
using Autodesk.Connectivity.WebServices;
using Xunit;

namespace JobHandlersTests
{
    /// <summary> The update-revision-block job as the explorer client queues it for a drawing's file version. </summary>
    public class UpdateRevisionBlockJobTests : JobRunner
    {
        private Job QueueUpdate(File drawing, bool publishPdf = false)
        {
            return Queue("Autodesk.Vault.UpdateRevisionBlock", "FileVersionId", drawing.Id.ToString(), "UpdateViewOption", "False",
                "PDFPublishOption", publishPdf.ToString(), "STEPPublishOption", "False", "DXFPublishOption", "");
        }

        [Fact]
        public void UpdateChecksTheDrawingOutForTheInventorHandlerAndQueuesItsPdf()
        {
            AddFile("Designs", "Designs.ipj", "<Project Workspace=\".\"/>");
            m_connection.WebServiceManager.KnowledgeVaultService.SetVaultOption("InventorProjectFile", "$/Designs/Designs.ipj");
            File drawing = AddFile("Designs", "plate.idw", "plate drawing");
            QueueUpdate(drawing, true);

            RunJobProcessor();

            // No Inventor host writes the table here: the handler's failure is logged, the checkout
            // undone, and the job succeeds with its follow-up PDF job run after it.
            Job[] left = Queued();
            Assert.True(left.Length == 0, string.Join("; ", left.Select(j => j.Typ + ": " + j.StatusMsg)));
            File latest = FindFile("$/Designs/plate.idw");
            Assert.Equal(drawing.Id, latest.Id);
            Assert.False(latest.CheckedOut);
            Assert.NotNull(FindFile("$/Designs/plate.idw.pdf"));
        }

        [Fact]
        public void UpdateOfAFileTypeWithoutRevisionBlockHandlerFails()
        {
            File part = AddFile("Designs", "bracket.ipt", "bracket part");
            Job job = QueueUpdate(part);

            RunJobProcessor();

            Assert.Equal("The revision block of this file type cannot be updated.", Queued().Single(j => j.Id == job.Id).StatusMsg);
        }

        [Fact]
        public void UpdateOfAnOlderVersionIsRefused()
        {
            File first = AddFile("Designs", "plate.idw", "plate drawing");
            Documents.CheckoutFile(first.FolderId, first.Id, CheckoutFileOptions.Master, "machine", "plate.idw", "edit", false, false, out _);
            Documents.CheckinFile(first.MasterId, "second", false, System.DateTime.Now, null, null, null, null, null, false, null,
                FileClassification.None, false, System.Text.Encoding.UTF8.GetBytes("plate drawing, second version"));
            Job job = QueueUpdate(first);

            RunJobProcessor();

            Job failed = Queued().Single(j => j.Id == job.Id);
            Assert.NotEqual(JobStatus.Success, failed.StatusCode);
            Assert.Contains("tip version", failed.StatusMsg);
        }
    }
}
