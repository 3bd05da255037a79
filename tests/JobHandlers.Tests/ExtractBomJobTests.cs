using System.Linq;
using Autodesk.Connectivity.WebServices;
using Xunit;

namespace JobHandlersTests
{
    /// <summary> The extract-BOM job, queued for an Inventor file that has no BOM: it reads the file's BOM through the Inventor host and sets it on the file. </summary>
    public class ExtractBomJobTests : JobRunner
    {
        [Fact]
        public void ThePartsBomIsSetOnTheFile()
        {
            AddFile("Designs", "Designs.ipj", "<Project Workspace=\".\"/>");
            m_connection.WebServiceManager.KnowledgeVaultService.SetVaultOption("InventorProjectFile", "$/Designs/Designs.ipj");
            File part = AddFile("Designs", "bracket.ipt", "<Document SoftwareVersion=\"26\" DatabaseRevisionId=\"{B1}\" />");
            Queue("Autodesk.Vault.ExtractBOM.Inventor", "FileMasterId", part.MasterId.ToString());

            RunJobProcessorWithInventor();

            Job[] left = Queued();
            Assert.True(left.Length == 0, string.Join("; ", left.Select(j => j.StatusMsg)));
            BOM bom = Documents.GetBOMByFileId(part.Id);
            Assert.Equal(new[] { "bracket" }, bom.CompArray.Select(c => c.Name));
        }
    }
}
