/*
 * Each test seeds the store with AddFile, and in one case with direct DocumentStore writes, before
 * the job runs, because the job reads that state at run time. It then queues a sync-properties job
 * through the JobRunner base and runs the job processor until the queue is empty. Finally it
 * checks the queue, the stored files and the document store. Job parameters are passed as
 * alternating name and value strings.
 */
using System.Linq;
using Autodesk.Connectivity.WebServices;
using Autodesk.Connectivity.WebServices.Store;
using Xunit;

namespace JobHandlersTests
{
    /// <summary> The sync-properties job as the explorer client queues it: the file is synchronized, then its follow-up jobs run. </summary>
    public class SyncPropertiesJobTests : JobRunner
    {
        /// <summary>
        /// Only the PDF follow-up is asked for. Success means an empty queue and a PDF named after
        /// the drawing with ".pdf" appended.
        /// </summary>
        [Fact]
        public void SyncQueuesThePdfJobAsked()
        {
            File drawing = AddFile("Designs", "plate.dwg", "plate drawing");
            // FileVersionId is the id of the version just added. The two flags are passed as the
            // strings "False" and "True".
            Queue("Autodesk.Vault.SyncProperties", "FileVersionId", drawing.Id.ToString(),
                "QueueCreateDwfJobOnCompletion", "False", "QueueCreatePdfJobOnCompletion", "True");

            RunJobProcessor();

            // Failed or retried jobs stay listed by Queued, so an empty result means both the sync
            // job and its PDF job finished.
            Assert.Empty(Queued());
            Assert.NotNull(FindFile("$/Designs/plate.dwg.pdf"));
        }

        [Fact]
        public void SyncWritesTheVaultValueOfAMappedPropertyIntoANewVersionOfTheDrawing()
        {
            // The content is one tab-separated PROP line whose last field, "Plate", is the value
            // the sync is expected to overwrite.
            File drawing = AddFile("Designs", "plate.dwg", "PROP\t{F29F85E0-4FF9-1068-AB91-08002B27B3D9}\t2\tString\tPlate");
            // The definition, its value for this version, a content source and a read-and-write
            // mapping are stored before queuing, so the job finds them when it runs.
            DocumentStore.Write(d =>
            {
                PropDef title = new PropDef { Id = d.NewId(), SysName = "Title", DispName = "Title", Typ = DataType.String, IsAct = true };
                d.FilePropDefs.Add(title);
                d.FilePropValues.Add(new FilePropValue { EntityId = drawing.Id, PropDefId = title.Id, Val = "Base plate" });
                d.CtntSrcs.Add(new CtntSrc { Id = d.NewId(), SysName = "dwg" });
                // The moniker's two parts match the second and third fields of the PROP line in
                // the file content.
                d.PropDefMappings.Add(new PropDefMapping { PropDefId = title.Id, Cfg = new EntClassCtntSrcPropCfg { EntClassId = "FILE",
                    CtntSrcPropDefArray = new[] { new CtntSrcPropDef { CtntSrcId = d.CtntSrcs[0].Id, DispName = "Title", Moniker = "{F29F85E0-4FF9-1068-AB91-08002B27B3D9}!2" } },
                    MapDirectionArray = new[] { MappingDirection.ReadAndWrite } } });
            });
            Queue("Autodesk.Vault.SyncProperties", "FileVersionId", drawing.Id.ToString(),
                "QueueCreateDwfJobOnCompletion", "False", "QueueCreatePdfJobOnCompletion", "False");

            RunJobProcessor();

            File synced = FindFile("$/Designs/plate.dwg");
            // Writing the vault value into the file checks in a new version, so the latest version
            // found is 2.
            Assert.Equal(2, synced.VerNum);
            // Only the last field changes, from "Plate" to "Base plate". Trim drops whitespace
            // around the written content.
            Assert.Equal("PROP\t{F29F85E0-4FF9-1068-AB91-08002B27B3D9}\t2\tString\tBase plate", Content(synced).Trim());
            // The vault keeps the value on the new version.
            Assert.Equal("Base plate", DocumentStore.Read(d => d.FilePropValues.Single(v => v.EntityId == synced.Id).Val));
        }

        [Fact]
        public void SyncOfAnOlderVersionFailsWithoutRetryAndQueuesNothing()
        {
            File first = AddFile("Designs", "plate.dwg", "plate drawing");
            // A checkout of the master and a checkin with new bytes make a second version, so
            // first.Id no longer names the tip.
            Documents.CheckoutFile(first.FolderId, first.Id, CheckoutFileOptions.Master, "machine", "plate.dwg", "edit", false, false, out _);
            Documents.CheckinFile(first.MasterId, "second", false, System.DateTime.Now, null, null, null, null, null, false, null,
                FileClassification.None, false, System.Text.Encoding.UTF8.GetBytes("plate drawing, second version"));
            Job job = Queue("Autodesk.Vault.SyncProperties", "FileVersionId", first.Id.ToString(),
                "QueueCreateDwfJobOnCompletion", "False", "QueueCreatePdfJobOnCompletion", "True");

            RunJobProcessor();

            // Single shows that nothing else was queued: no PDF job appears when the sync fails.
            Job failed = Queued().Single();
            Assert.Equal(job.Id, failed.Id);
            // The job ends Failure rather than Ready, the state that retried jobs return to, so no
            // retry was scheduled.
            Assert.Equal(JobStatus.Failure, failed.StatusCode);
            Assert.Contains("plate.dwg: Properties cannot be updated on an non-tip file version", failed.StatusMsg);
        }
    }
}
