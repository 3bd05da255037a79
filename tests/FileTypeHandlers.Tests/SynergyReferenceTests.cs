/*
 * Each test gets its own temporary folder holding three files. A project file names Workspace as
 * its workspace, a part sits at Workspace/Parts/Bolt.ipt, and a drawing Plan.dwg holds an embedded
 * reference, FileID 1, that still points at an old path. Model builds a request to redirect one
 * reference id to the part's current path, with the project file passed as a property. An id with
 * the SYN_INV:IDW: prefix is handled and rewritten into the drawing. A plain id gets no result,
 * and the drawing's text stays unchanged.
 */
using System;
using System.IO;
using System.Linq;
using Autodesk.DataManagement.Client.ExtensionHandler.AcadSynergy;
using Autodesk.DataManagement.Client.Framework.Currency;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.FileSystem;
using Autodesk.DataManagement.Client.Framework.Vault.Models.ExtensionHandlers;
using Inventor;
using Xunit;
using File = System.IO.File;

namespace FileTypeHandlers.Tests
{
    /// <summary>
    /// The reference fixer of drawings that embed an Inventor drawing (012): it hands the embedded
    /// drawing's references to the Inventor fixer (013) and stores the redirections in the drawing.
    /// </summary>
    public class SynergyReferenceTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance per test, so each test gets a fresh folder, removed again in
        /// Dispose.
        /// </summary>
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "synergy-" + Guid.NewGuid().ToString("N"));

        public SynergyReferenceTests()
        {
            Directory.CreateDirectory(Path.Combine(m_dir, "Workspace", "Parts"));
            File.WriteAllText(Path.Combine(m_dir, "Demo.ipj"), "<Project Workspace=\"Workspace\" />");
            File.WriteAllText(Bolt, "<Document SoftwareVersion=\"27\" />");
            File.WriteAllText(Drawing, "<Document SoftwareVersion=\"28\" DatabaseRevisionId=\"{A}\">" +
                "<Reference FileID=\"1\" Path=\"C:\\Old\\Bolt.ipt\" /></Document>");
        }

        public void Dispose()
        {
            Directory.Delete(m_dir, true);
        }

        private string Drawing
        {
            get { return Path.Combine(m_dir, "Workspace", "Plan.dwg"); }
        }

        private string Bolt
        {
            get { return Path.Combine(m_dir, "Workspace", "Parts", "Bolt.ipt"); }
        }

        private UpdateFileReferencesModel Model(string refId)
        {
            UpdateFileReferencesModel model = new UpdateFileReferencesModel(null, new FilePathAbsolute(Drawing),
                new[] { new FileReference(refId, new FilePathAbsolute(Bolt), "AutoCAD") }, false);
            // The project file path reaches the fixer through this model property.
            model.Properties["InventorProjectFile"] = Path.Combine(m_dir, "Demo.ipj");
            return model;
        }

        [Fact]
        public void The_embedded_drawing_gets_the_new_path_of_its_reference()
        {
            // The trailing 1 matches the FileID of the drawing's one embedded reference.
            UpdateFileReferencesModel model = Model("SYN_INV:IDW:1");

            new FileReferenceProvider().UpdateReferences(model);

            Assert.Equal(FileReferenceUpdateStatus.UpdateStatus.Success, model.GetUpdateReferenceResult("SYN_INV:IDW:1").Status);
            Assert.Contains("<RedirectionInfo>", File.ReadAllText(Drawing));
            // Reopening the drawing shows that the stored redirection resolves the single
            // reference to the part's current path.
            Document doc = new HostApplication().Documents.Open(Drawing, false);
            Assert.Equal(Bolt, doc.File.ReferencedFileDescriptors.Cast<FileDescriptor>().Single().FullFileName);
            // Only Plan.dwg is left directly in Workspace, with no extracted or temporary files
            // beside it.
            Assert.Equal(new[] { Drawing }, Directory.GetFiles(Path.Combine(m_dir, "Workspace")));
        }

        [Fact]
        public void A_plain_drawing_reference_is_left_to_the_other_fixers()
        {
            string before = File.ReadAllText(Drawing);
            UpdateFileReferencesModel model = Model("4");

            new FileReferenceProvider().UpdateReferences(model);

            // A null result means this fixer did not take the reference at all.
            Assert.Null(model.GetUpdateReferenceResult("4"));
            Assert.Equal(before, File.ReadAllText(Drawing));
        }
    }
}
