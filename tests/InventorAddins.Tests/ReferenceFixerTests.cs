/*
 * Tests FileReferenceProvider.UpdateReferences on an assembly whose one reference, FileID 1,
 * points at an old absolute path, while the part now sits in the workspace's Parts folder. With
 * the INVENTOR reference type and the project file in the model's properties, the reference is
 * rewritten, and a host application opening the assembly finds the part. With another program's
 * type, the model holds no result for the id and the file's text stays unchanged.
 */
using System;
using System.IO;
using System.Linq;
using Autodesk.DataManagement.Client.ExtensionHandler.Inventor;
using Autodesk.DataManagement.Client.Framework.Currency;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.FileSystem;
using Autodesk.DataManagement.Client.Framework.Vault.Models.ExtensionHandlers;
using Inventor;
using Xunit;
using File = System.IO.File;

namespace InventorAddins.Tests
{
    /// <summary>
    /// The reference fixer of downloads (013) on a downloaded assembly whose part now lies
    /// elsewhere in the workspace: it writes the redirection, and the host then finds the part.
    /// </summary>
    public class ReferenceFixerTests : IDisposable
    {
        /// <summary>
        /// A unique temp folder for each test instance, removed with its contents in Dispose.
        /// </summary>
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "fixer-" + Guid.NewGuid().ToString("N"));

        public ReferenceFixerTests()
        {
            Directory.CreateDirectory(Path.Combine(m_dir, "Workspace", "Parts"));
            File.WriteAllText(Path.Combine(m_dir, "Demo.ipj"), "<Project Workspace=\"Workspace\" />");
            File.WriteAllText(Bolt, "<Document SoftwareVersion=\"27\" />");
            File.WriteAllText(Asm, "<Document SoftwareVersion=\"28\" DatabaseRevisionId=\"{A}\">" +
                "<Reference FileID=\"1\" Path=\"C:\\Old\\Bolt.ipt\" /></Document>");
        }

        public void Dispose()
        {
            Directory.Delete(m_dir, true);
        }

        private string Asm
        {
            get { return Path.Combine(m_dir, "Workspace", "Asm.iam"); }
        }

        private string Bolt
        {
            get { return Path.Combine(m_dir, "Workspace", "Parts", "Bolt.ipt"); }
        }

        [Fact]
        public void UpdateReferences_RedirectsTheReferenceToItsNewPath()
        {
            UpdateFileReferencesModel model = new UpdateFileReferencesModel(null, new FilePathAbsolute(Asm),
                new[] { new FileReference("1", new FilePathAbsolute(Bolt), "INVENTOR") }, false);
            // The project file reaches the provider through the model's properties under
            // InventorProjectFile.
            model.Properties["InventorProjectFile"] = Path.Combine(m_dir, "Demo.ipj");

            new FileReferenceProvider().UpdateReferences(model);

            Assert.Equal(FileReferenceUpdateStatus.UpdateStatus.Success, model.GetUpdateReferenceResult("1").Status);
            // Opened with the visible flag false, then its one referenced file descriptor is
            // checked.
            Document doc = new HostApplication().Documents.Open(Asm, false);
            Assert.Equal(Bolt, doc.File.ReferencedFileDescriptors.Cast<FileDescriptor>().Single().FullFileName);
        }

        [Fact]
        public void UpdateReferences_ReferencesOfAnotherProgram_LeavesTheFileAlone()
        {
            string before = File.ReadAllText(Asm);
            UpdateFileReferencesModel model = new UpdateFileReferencesModel(null, new FilePathAbsolute(Asm),
                new[] { new FileReference("1", new FilePathAbsolute(Bolt), "ACAD") }, false);

            new FileReferenceProvider().UpdateReferences(model);

            // The ACAD reference is skipped, so no result exists for its id.
            Assert.Null(model.GetUpdateReferenceResult("1"));
            Assert.Equal(before, File.ReadAllText(Asm));
        }
    }
}
