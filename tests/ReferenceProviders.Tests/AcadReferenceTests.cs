/*
 * Runs the drawing-family reference handlers on real files in a per-test temporary folder. Handler
 * creates a handler by type name from the assembly that holds Acad.FileReferenceProvider. Model
 * and Ref build an UpdateFileReferencesModel whose file and reference paths are absolute under
 * that folder. Each test writes the project or shortcut files, calls UpdateReferences, and then
 * checks the rewritten files and the status the model recorded for each reference id. The last two
 * tests check that the handlers needing the drawing engine fail at start or at call when the
 * engine cannot load.
 */
using System;
using System.IO;
using Autodesk.DataManagement.Client.Framework.Currency;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.FileSystem;
using Autodesk.DataManagement.Client.Framework.Vault.Interfaces.ExtensionHandlers;
using Autodesk.DataManagement.Client.Framework.Vault.Models.ExtensionHandlers;
using DWGDBXEngineWrapper;
using Xunit;
using Acad = Autodesk.DataManagement.Client.ExtensionHandler.Acad;

namespace ReferenceProviders.Tests
{
    /// <summary>
    /// The drawing-family handlers (087), made as the client framework makes its extension handlers
    /// (by type, internal ones too): electrical projects (002), data shortcuts (005), and the
    /// drawing and sheet-set handlers, which need the drawing engine that is not installed here.
    /// </summary>
    public class AcadReferenceTests : TempFolder
    {
        /// <summary>
        /// GetType is called with throwOnError true, so a misspelled name fails at once rather than
        /// returning null; CreateInstance with nonPublic true can also use a non-public
        /// parameterless constructor.
        /// </summary>
        private static IFileReferencesProvider Handler(string name)
        {
            Type type = typeof(Acad.FileReferenceProvider).Assembly.GetType("Autodesk.DataManagement.Client.ExtensionHandler.Acad." + name, true);
            return (IFileReferencesProvider)Activator.CreateInstance(type, true);
        }

        private UpdateFileReferencesModel Model(string file, params FileReference[] references)
        {
            return new UpdateFileReferencesModel(null, new FilePathAbsolute(PathOf(file)), references, false);
        }

        private FileReference Ref(string refId, string path)
        {
            // Each reference pairs the id under which the model reports its result with the new
            // absolute path of the moved file.
            return new FileReference(refId, new FilePathAbsolute(PathOf(path)), "");
        }

        [Fact]
        public void AMovedDrawingIsRepointedInTheElectricalProject()
        {
            // The project has a header line, a template line and two drawings; only b.dwg moves,
            // so a.dwg and the template line must keep their text.
            File.WriteAllText(PathOf("demo.wdp"), "+[1]Demo\r\ndemo.wdt\r\na.dwg\r\nb.dwg");
            File.WriteAllText(PathOf("demo.aepx"), "<Project><Drawing Path=\"b.dwg\"/></Project>");
            // Marking the .aepx read-only lets the test check both that the handler still rewrites
            // it and that the read-only flag is back on afterwards.
            File.SetAttributes(PathOf("demo.aepx"), FileAttributes.ReadOnly);
            // Reference 7 points at the template, so a reference to something other than a drawing
            // is exercised alongside the drawing.
            var model = Model("demo.wdp", Ref("1", "moved/b.dwg"), Ref("7", "moved/demo.wdt"));

            Handler("AceWdpFileReferenceProvider").UpdateReferences(model);

            // The patcher stores the drawing relative to the project.
            string moved = Path.Combine("moved", "b.dwg");
            // Only the last line of the .wdp changes, and the \r\n line ends are kept; the
            // expected path uses the platform's separator because it is built with Path.Combine.
            Assert.Equal("+[1]Demo\r\ndemo.wdt\r\na.dwg\r\n" + moved, File.ReadAllText(PathOf("demo.wdp")));
            Assert.Equal("<Project><Drawing Path=\"" + moved + "\"/></Project>", File.ReadAllText(PathOf("demo.aepx")));
            Assert.True((File.GetAttributes(PathOf("demo.aepx")) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly);
            // The template (.wdt) is not patched, yet is reported done.
            Assert.Equal(FileReferenceUpdateStatus.UpdateStatus.SUCCEEDED, model.GetUpdateReferenceResult("1").Status);
            Assert.Equal(FileReferenceUpdateStatus.UpdateStatus.SUCCEEDED, model.GetUpdateReferenceResult("7").Status);
        }

        [Fact]
        public void ADrawingTheProjectDoesNotListFails()
        {
            // The project lists only a.dwg, so x.dwg has no entry to rewrite: the model reports
            // FAILED with this message and the .wdp text stays exactly as written.
            File.WriteAllText(PathOf("demo.wdp"), "+[1]Demo\r\na.dwg");
            var model = Model("demo.wdp", Ref("4", "moved/x.dwg"));

            Handler("AceWdpFileReferenceProvider").UpdateReferences(model);

            FileReferenceUpdateStatus result = model.GetUpdateReferenceResult("4");
            Assert.Equal(FileReferenceUpdateStatus.UpdateStatus.FAILED, result.Status);
            Assert.Equal("Failed to update the project file with the moved drawing.", result.Message);
            Assert.Equal("+[1]Demo\r\na.dwg", File.ReadAllText(PathOf("demo.wdp")));
        }

        [Fact]
        public void AMovedSourceDrawingIsRepointedInTheDataShortcut()
        {
            File.WriteAllText(PathOf("EG.xml"),
                "<ProjectInfo><Shortcuts><Shortcut name=\"EG\"><DwgRelPath>EG.dwg</DwgRelPath><Criteria><File name=\"C:\\old\\EG.dwg\"/>" +
                "<Object type=\"AeccDbSurfaceTin\" name=\"EG\" handleLow=\"42\" handleHigh=\"0\"/></Criteria></Shortcut></Shortcuts></ProjectInfo>");
            // The model carries the one reference "Source File", whose new path is the moved
            // source drawing.
            var model = Model("EG.xml", Ref("Source File", "moved/EG.dwg"));

            Handler("C3DDataFileReferenceProvider").UpdateReferences(model);

            // A new parser reads the written file, so the assertion sees what reached disk rather
            // than anything the handler held in memory.
            Assert.Equal(PathOf("moved/EG.dwg"), new Autodesk.Civil.RalroNor.BelretecObjectDataFileParser(PathOf("EG.xml")).GetPropertyValue("BelretecSourceDrawing"));
            Assert.Equal(FileReferenceUpdateStatus.UpdateStatus.SUCCEEDED, model.GetUpdateReferenceResult("Source File").Status);
        }

        [Fact]
        public void WithoutTheDrawingEngineTheDrawingHandlerCannotStart()
        {
            // An exception thrown while a type's static state is being initialized reaches the
            // caller wrapped in TypeInitializationException; the inner exception carries the
            // engine failure.
            var e = Assert.Throws<TypeInitializationException>(() => new Acad.FileReferenceProvider());
            Assert.IsType<EngineNotAvailableException>(e.InnerException);
        }

        [Fact]
        public void WithoutTheDrawingEngineTheSheetSetHandlerLeavesItsReferences()
        {
            var model = Model("sheet.dwg", Ref("h1", "moved/sheet.dst"));
            // The sheet set's data file is given through the model's Properties under
            // MainDataFilePath.
            model.Properties["MainDataFilePath"] = PathOf("set.dst");

            Assert.Throws<EngineNotAvailableException>(() => Handler("SsmDataFileHandler").UpdateReferences(model));
            // No result is recorded for h1, so a handler that throws at the call leaves its
            // references unreported rather than marked failed.
            Assert.Null(model.GetUpdateReferenceResult("h1"));
        }
    }
}
