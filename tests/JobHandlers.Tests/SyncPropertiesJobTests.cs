using System.Linq;
using Autodesk.Connectivity.WebServices;
using Xunit;

namespace JobHandlersTests
{
    /// <summary> The sync-properties job as the explorer client queues it: the file is synchronized, then its follow-up jobs run. </summary>
    public class SyncPropertiesJobTests : JobRunner
    {
        [Fact]
        public void SyncQueuesThePdfJobAsked()
        {
            File drawing = AddFile("Designs", "plate.dwg", "plate drawing");
            Queue("Autodesk.Vault.SyncProperties", "FileVersionId", drawing.Id.ToString(),
                "QueueCreateDwfJobOnCompletion", "False", "QueueCreatePdfJobOnCompletion", "True");

            RunJobProcessor();

            Assert.Empty(Queued());
            Assert.NotNull(FindFile("$/Designs/plate.dwg.pdf"));
        }

        [Fact]
        public void SyncOfAnOlderVersionFailsWithoutRetryAndQueuesNothing()
        {
            File first = AddFile("Designs", "plate.dwg", "plate drawing");
            Documents.CheckoutFile(first.FolderId, first.Id, CheckoutFileOptions.Master, "machine", "plate.dwg", "edit", false, false, out _);
            Documents.CheckinFile(first.MasterId, "second", false, System.DateTime.Now, null, null, null, null, null, false, null,
                FileClassification.None, false, System.Text.Encoding.UTF8.GetBytes("plate drawing, second version"));
            Job job = Queue("Autodesk.Vault.SyncProperties", "FileVersionId", first.Id.ToString(),
                "QueueCreateDwfJobOnCompletion", "False", "QueueCreatePdfJobOnCompletion", "True");

            RunJobProcessor();

            Job failed = Queued().Single();
            Assert.Equal(job.Id, failed.Id);
            Assert.Equal(JobStatus.Failure, failed.StatusCode);
            Assert.Contains("plate.dwg: Properties cannot be updated on an non-tip file version", failed.StatusMsg);
        }
    }
}
