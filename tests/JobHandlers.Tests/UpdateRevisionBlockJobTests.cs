using System.Linq;
using Autodesk.Connectivity.WebServices;
using UpdateRevisionBlockJob = Connectivity.Services.Job.UpdateRevisionBlockJob;
using Xunit;

namespace JobHandlersTests
{
    /// <summary> The update-revision-block job as the explorer client queues it for a drawing's file version. </summary>
    public class UpdateRevisionBlockJobTests : JobRunner
    {
        /// <summary> Queues the job as the client does: its type carries the file's extension. </summary>
        private Job QueueUpdate(File drawing, bool publishPdf = false)
        {
            var job = new UpdateRevisionBlockJob("Vault", drawing.Id, false, publishPdf, false, false, drawing.Name);
            return Queue(job.JobType, job.Params.Keys.Cast<string>().SelectMany(k => new[] { k, job.Params[k] }).ToArray());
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
        public void UpdateOfADrawingFailsWithoutTheDrawingEngineAndIsRetried()
        {
            File drawing = AddFile("Designs", "site.dwg", "TYPE\tDWG");
            Job job = QueueUpdate(drawing);

            RunJobProcessor();

            Job again = Queued().Single(j => j.Id == job.Id);
            Assert.Equal(JobStatus.Ready, again.StatusCode);
            Assert.Equal("1", again.ParamArray.Single(p => p.Name == "RetriesCount").Val);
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
