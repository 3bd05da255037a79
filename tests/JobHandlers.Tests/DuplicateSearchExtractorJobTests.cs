using System.Linq;
using Autodesk.Connectivity.WebServices;
using Xunit;

namespace JobHandlersTests
{
    /// <summary> The duplicate-search feature extraction as queued for a folder's parts: it reads part geometry through the Inventor server. </summary>
    public class DuplicateSearchExtractorJobTests : JobRunner
    {
        [Fact]
        public void WithoutAnInventorHostTheJobFailsForRetryAndNothingIsStored()
        {
            File part = AddFile("Designs", "bracket.ipt", "bracket part");
            Job job = Queue("Autodesk.Vault.DuplicateSearchExtractor", "FileVersionIds", part.Id.ToString(), "FolderId", part.FolderId.ToString());

            RunJobProcessor();

            // A failure that may be retried is queued again for later, its try counted.
            Job failed = Queued().Single(j => j.Id == job.Id);
            Assert.Contains("No Inventor host", failed.StatusMsg);
            Assert.Contains(failed.ParamArray, p => p.Name == "RetriesCount" && p.Val == "1");
            Assert.Empty(m_connection.WebServiceManager.PropertyService.GetEntityAttributes(part.MasterId, "Autodesk.DuplicateSearch.Data"));
        }

        [Fact]
        public void WithTheInventorHostThePartsFiguresAreStored()
        {
            File part = AddFile("Designs", "bracket.ipt", "<Document SoftwareVersion=\"26\" DatabaseRevisionId=\"{B1}\" />");
            Queue("Autodesk.Vault.DuplicateSearchExtractor", "FileVersionIds", part.Id.ToString(), "FolderId", part.FolderId.ToString());

            RunJobProcessorWithInventor();

            Job[] left = Queued();
            Assert.True(left.Length == 0, string.Join("; ", left.Select(j => j.StatusMsg)));
            // The stand-in's part holds no solid bodies, so its figures are its internal name and zeros.
            EntAttr metadata = m_connection.WebServiceManager.PropertyService.GetEntityAttributes(part.Id, "Autodesk.DuplicateSearch.RawData").Single(a => a.Attr == "EntityMetadata");
            Assert.Equal("InternalName={B1};Area=0;Volume=0;PrinMoI1=0;PrinMoI2=0;PrinMoI3=0;BodyCount=0", metadata.Val);
        }
    }
}
