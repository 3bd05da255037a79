/*
 * Tests of the bulk-upload tool. WizardTests share a single WizardRun through IClassFixture, so
 * the wizard runs once for the whole class. Each test first calls Check for the step it depends
 * on, then reads wizard controls, the report file or the server. SettingsTests saves and reloads a
 * preference against a temporary preferences file. ArchiveTests archives one file and checks the
 * relative path it lands at.
 */
using System.IO;
using System.Linq;
using File = System.IO.File;
using Autodesk.Connectivity.WebServices;
using BulkUpload;
using BulkUpload.BApp;
using BulkUpload.Model;
using Xunit;

namespace BulkUpload.Tests
{
    public class WizardTests : IClassFixture<WizardRun>
    {
        private readonly WizardRun m_run;

        public WizardTests(WizardRun run)
        {
            m_run = run;
        }

        [Fact]
        public void GatherTakesEveryFileOfTheFolder()
        {
            m_run.Check("gather");
            // The files come from both the source folder and its subfolder, compared by name in
            // sorted order.
            Assert.Equal(new[] { "asm.iam", "notes.dat", "part.ipt", "readme.txt" },
                BApplication.Instance.DataCenter.AllFiles.Select(f => f.Name).OrderBy(n => n).ToArray());
        }

        [Fact]
        public void ScanListsEachFileAsOpened()
        {
            m_run.Check("scan");
            // GetWizardControl returns the scan step's control even after the wizard has moved
            // past that step.
            DataScanReportFixControl scan = (DataScanReportFixControl)WizardController.Instance.GetWizardControl(WizardStepType.DataScanReportFix);
            // The part the assembly names is the gathered one, listed once.
            Assert.Equal(4, scan.ProblemTreeList.Nodes.Count);
            // Column 2 of every node must hold the resource text for a file that opened
            // successfully.
            Assert.All(scan.ProblemTreeList.Nodes, n => Assert.Equal(GeneralUtils.ResourceUtil.GetString("IDS_OPENED_SUCCESSFULLY"), n.GetValue(2)));
        }

        [Fact]
        public void ScanReportExportsTheListedFiles()
        {
            m_run.Check("scan report");
            Assert.Contains("readme.txt", File.ReadAllText(m_run.ScanReportPath));
        }

        [Fact]
        public void UploadPutsEachFileInTheMappedVaultFolder()
        {
            m_run.Check("upload");
            // A separate sign-in is used only to read what the upload stored.
            DocumentService documents = Autodesk.DataManagement.Client.Framework.Vault.Library.ConnectionManager.LogIn("localhost", "Vault", "Administrator", "",
                Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections.AuthenticationFlags.Standard, null).Connection.WebServiceManager.DocumentService;
            // Top-level source files land in $/Designs, and files in sub land in $/Designs/sub.
            Assert.Equal(new[] { "asm.iam", "readme.txt" }, documents.GetLatestFilesByFolderId(documents.GetFolderByPath("$/Designs").Id, false).Select(f => f.Name).OrderBy(n => n));
            Assert.Equal(new[] { "notes.dat", "part.ipt" }, documents.GetLatestFilesByFolderId(documents.GetFolderByPath("$/Designs/sub").Id, false).Select(f => f.Name).OrderBy(n => n));
            // The stored assembly names its part's copy in the working folder, not the source's part.
            byte[] content;
            documents.DownloadFile(documents.GetLatestFilesByFolderId(documents.GetFolderByPath("$/Designs").Id, false).Single(f => f.Name == "asm.iam").Id, true, out content);
            // The expected reference is Root/work/Designs/Designs/sub/part.ipt in backslash form.
            // work is the copy folder the fixture set in TempFolderForCopy.
            Assert.Contains("Path=\"" + Path.Combine(m_run.Root, "work", "Designs", "Designs", "sub", "part.ipt").Replace('/', '\\') + "\"", System.Text.Encoding.UTF8.GetString(content));
        }
    }

    public class SettingsTests
    {
        [Fact]
        public void SavedSettingsComeBackAfterALoad()
        {
            // A fresh preferences file for each run, so no earlier value can be read back.
            Autodesk.DataManagement.Client.Framework.Forms.Library.ApplicationPreferences.FilePath = Path.Combine(Path.GetTempPath(), "BulkUploadSettings_" + System.Guid.NewGuid().ToString("N") + ".xml");
            Settings.Instance.ScanWarningThreshold = 1234;
            Settings.Instance.Save();
            // The value is changed after saving, so only Load can bring back 1234.
            Settings.Instance.ScanWarningThreshold = 99;
            Autodesk.DataManagement.Client.Framework.Forms.Library.ApplicationPreferences.Load();
            Assert.Equal(1234, Settings.Instance.ScanWarningThreshold);
        }
    }

    public class ArchiveTests
    {
        [Fact]
        public void ArchiveKeepsThePathBelowASourceFolderEndingInASeparator()
        {
            string root = Path.Combine(Path.GetTempPath(), "BulkUploadArchive_" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(root, "source", "sub"));
            File.WriteAllText(Path.Combine(root, "source", "sub", "a.txt"), "duplicate");
            // The source path uses backslashes and ends with one, the form the gather step
            // produces.
            string source = Path.Combine(root, "source").Replace('/', '\\') + "\\";
            // The file as the gather step names it: below its root folder, in backslash form.
            bool created = false;
            SourceFile file = new RootFolder(source).AddFileByPath(source + "sub\\a.txt", ref created);
            new ArchiveCommand(Path.Combine(root, "archive")).Execute(new System.Collections.Generic.List<SourceFile> { file }, source, false);
            Assert.True(File.Exists(Path.Combine(root, "archive", "sub", "a.txt")));
        }
    }
}

