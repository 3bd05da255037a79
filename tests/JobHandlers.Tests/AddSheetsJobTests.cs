using System.Linq;
using Autodesk.Connectivity.WebServices;
using Xunit;

namespace JobHandlersTests
{
    /// <summary> The add-sheets job (its parameters as the Revit add-in queues them) run by the job processor. </summary>
    public class AddSheetsJobTests : JobRunner
    {
        [Fact]
        public void AddsTheSelectedSheetsToANewSheetSet()
        {
            File model = AddFile("Designs", "tower.rvt",
                "<RevitModel><View id=\"2\" name=\"Ground\" viewType=\"DrawingSheet\" sheetNumber=\"A101\" /></RevitModel>");
            Queue("Autodesk.Vault.AddSheetsPSGPath.rvt", "FileVersionId", model.Id.ToString(), "FileName", "tower.rvt",
                "SheetSetVaultFilePath", "$/Designs/tower.psg", "DwfNamePrefix", "tower",
                "SheetInfosXml", "<ArrayOfSelectedSheetInfo><SelectedSheetInfo><SheetId>2</SheetId><Enabled>true</Enabled></SelectedSheetInfo></ArrayOfSelectedSheetInfo>",
                "PublishOptionXml", "<RevitPublishOption />");

            RunJobProcessor();

            Job done = Queued().SingleOrDefault();
            Assert.True(done == null, done?.StatusMsg);
            File sheetSet = FindFile("$/Designs/tower.psg");
            Assert.NotNull(sheetSet);
            // The sheet set lists the sheet exported from the model and added to the vault under the prefix.
            Assert.Contains("PlotName=\"tower-Sheet-A101-Ground.dwf\"", Content(sheetSet));
        }
    }
}
