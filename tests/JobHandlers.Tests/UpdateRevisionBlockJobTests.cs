using System.Linq;
using Autodesk.Connectivity.WebServices;
using Xunit;

namespace JobHandlersTests
{
    /// <summary> The update-revision-block job as the explorer client queues it for a drawing's file version. </summary>
    public class UpdateRevisionBlockJobTests : JobRunner
    {
        private Job QueueUpdate(File drawing)
        {
            return Queue("Autodesk.Vault.UpdateRevisionBlock", "FileVersionId", drawing.Id.ToString(), "UpdateViewOption", "False",
                "PDFPublishOption", "False", "STEPPublishOption", "False", "DXFPublishOption", "");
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
