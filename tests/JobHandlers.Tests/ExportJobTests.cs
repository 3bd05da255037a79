/*
 * Runs each export job end to end: a test adds a source file to a fresh store, queues one job with
 * the parameters a client sends, runs the job processor until the queue is empty, then inspects
 * the store. AssertCheckedInAndAttached holds the shared success check, and Attachments supplies
 * its attachment lookup. Successful runs must leave no job queued, while the failure test expects
 * its job to stay queued with a Failure status.
 */
using System.Linq;
using Autodesk.Connectivity.WebServices;
using Xunit;

namespace JobHandlersTests
{
    /// <summary>
    /// The export jobs (PDF, DXF, STEP) and the DWF publish job as the explorer client queues them for a file version:
    /// the job processor runs them, the output is checked in beside the source and attached to it.
    /// </summary>
    public class ExportJobTests : JobRunner
    {
        /// <summary>
        /// Looks up only attachment-type associations whose parent is the source, so the result
        /// lists the files attached to it.
        /// </summary>
        private FileAssocLite[] Attachments(File source)
        {
            return Documents.GetFileAssociationLitesByIds(new[] { source.Id }, FileAssocAlg.Actual, FileAssociationTypeEnum.None, false,
                FileAssociationTypeEnum.Attachment, false, false, false, true);
        }

        /// <summary>
        /// Passes only when every queued job has finished, an output sits at the path, its content
        /// starts with the format and source name, and the source links to it.
        /// </summary>
        private void AssertCheckedInAndAttached(File source, string outputPath, string format)
        {
            Job[] left = Queued();
            // Any leftover job's status code and message become the assertion text, so a failed
            // run shows why.
            Assert.True(left.Length == 0, string.Join("; ", left.Select(j => j.StatusCode + ": " + j.StatusMsg)));
            File output = FindFile(outputPath);
            Assert.NotNull(output);
            Assert.StartsWith(format + " of " + source.Name, Content(output));
            // The attachment names a file version id, which is resolved to its master here, so the
            // link matches whichever version of the output it points to.
            Assert.Contains(Attachments(source), a => Documents.GetFileById(a.CldFileId).MasterId == output.MasterId);
        }

        [Fact]
        public void PdfJobPublishesTheDrawing()
        {
            File drawing = AddFile("Designs", "plate.dwg", "plate drawing");
            Queue("Autodesk.Vault.PDF.Create.dwg", "FileVersionId", drawing.Id.ToString(), "UpdateViewOption", "False");

            RunJobProcessor();

            AssertCheckedInAndAttached(drawing, "$/Designs/plate.dwg.pdf", "PDF");
        }

        [Fact]
        public void ARepeatedPdfJobLeavesOnlyTheNewPdfAttached()
        {
            File drawing = AddFile("Designs", "plate.dwg", "plate drawing");
            Queue("Autodesk.Vault.PDF.Create.dwg", "FileVersionId", drawing.Id.ToString(), "UpdateViewOption", "False");
            RunJobProcessor();
            // The second job is queued only after the first has run, so a PDF and its attachment
            // already exist; the check below then requires the rerun to leave exactly one
            // attachment.
            Queue("Autodesk.Vault.PDF.Create.dwg", "FileVersionId", drawing.Id.ToString(), "UpdateViewOption", "False");

            RunJobProcessor();

            AssertCheckedInAndAttached(drawing, "$/Designs/plate.dwg.pdf", "PDF");
            Assert.Single(Attachments(drawing));
        }

        [Fact]
        public void DxfJobExportsTheDrawing()
        {
            File drawing = AddFile("Designs", "plate.dwg", "plate drawing");
            // The DXF job takes extra option parameters, and the line-type option is sent as an
            // empty value.
            Queue("Autodesk.Vault.DXF.Create.dwg", "FileVersionId", drawing.Id.ToString(), "UpdateViewOption", "False",
                "UpdatePdfOption", "False", "UpdateStpOption", "False", "DxfLcTypeOption", "");

            RunJobProcessor();

            AssertCheckedInAndAttached(drawing, "$/Designs/plate.dwg.dxf", "DXF");
        }

        [Fact]
        public void StepJobExportsThePartThroughTheVaultsProjectFile()
        {
            // The STEP job reads the Inventor project file named by this vault option, so the
            // project file is added first and then named.
            AddFile("Designs", "Designs.ipj", "<Project Workspace=\".\"/>");
            m_connection.WebServiceManager.KnowledgeVaultService.SetVaultOption("InventorProjectFile", "$/Designs/Designs.ipj");
            File part = AddFile("Designs", "bracket.ipt", "bracket part");
            Queue("Autodesk.Vault.STEP.Create.ipt", "FileVersionId", part.Id.ToString(), "UpdateViewOption", "False", "UpdatePdfOption", "False");

            RunJobProcessor();

            AssertCheckedInAndAttached(part, "$/Designs/bracket.ipt.stp", "STEP");
        }

        [Fact]
        public void DwfJobPublishesTheVisualization()
        {
            File drawing = AddFile("Designs", "plate.dwg", "plate drawing");
            Queue("Autodesk.Vault.DWF.Create.dwg", "FileVersionId", drawing.Id.ToString());

            RunJobProcessor();

            AssertCheckedInAndAttached(drawing, "$/Designs/plate.dwg.dwf", "DWF");
        }

        [Fact]
        public void ExportOfAHistoricalVersionIsReportedFailed()
        {
            File first = AddFile("Designs", "plate.dwg", "plate drawing");
            // A checkout and checkin give the drawing a second version, so first.Id then names the
            // older version the job is queued against.
            Documents.CheckoutFile(first.FolderId, first.Id, CheckoutFileOptions.Master, "machine", "plate.dwg", "edit", false, false, out _);
            Documents.CheckinFile(first.MasterId, "second", false, System.DateTime.Now, null, null, null, null, null, false, null,
                FileClassification.None, false, System.Text.Encoding.UTF8.GetBytes("plate drawing, second version"));
            Job job = Queue("Autodesk.Vault.PDF.Create.dwg", "FileVersionId", first.Id.ToString(), "UpdateViewOption", "False");

            RunJobProcessor();

            // The failed job stays in the queue and is found by its id, and no PDF may have been
            // checked in.
            Job failed = Queued().Single(j => j.Id == job.Id);
            Assert.Equal(JobStatus.Failure, failed.StatusCode);
            Assert.Contains("historical version", failed.StatusMsg);
            Assert.Null(FindFile("$/Designs/plate.dwg.pdf"));
        }
    }
}
