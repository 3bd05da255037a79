/*
 * Each test writes a model with a floor plan and a sheet, starts the class factory, resolves
 * IRevitDoc, attaches a host application and opens the model as the active document. Tests then
 * link, import or open files through IRevitDoc. Afterwards they save the active document and
 * reload its XML to check link types, instances and placement. NewFile writes inputs into the test
 * folder, Retrieved wraps a local path as a retrieved vault file, and SavedLink saves the model
 * and finds a link by its path.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Vault.EdmAddIn.Revit;
using Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils;
using Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils.Impl;
using Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils.Objects;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils.Impl;
using File = System.IO.File;
using FileVersion = Connectivity.Services.Document.FileVersion;
using Xunit;

namespace RevitAddinUtils.Tests
{
    /// <summary>
    /// The add-in's link and open jobs (021's RevitDoc, as the class factory joins it to 022's file
    /// system, paths and model-server classes), working on a model the Revit host stand-in has open.
    /// </summary>
    public class AddinUtilsTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "RevitAddinTests", Guid.NewGuid().ToString("N"));
        private readonly string _model;
        /// <summary>
        /// Each test instance gets its own host application, so open documents never carry over
        /// between tests.
        /// </summary>
        private readonly UIApplication _host = new UIApplication(new Application());
        private readonly IRevitDoc _revitDoc;

        public AddinUtilsTests()
        {
            Directory.CreateDirectory(_dir);
            _model = Path.Combine(_dir, "model.rvt");
            File.WriteAllText(_model,
@"<RevitModel>
  <View id=""1"" name=""Level 1"" viewType=""FloorPlan"" />
  <View id=""2"" name=""Ground"" viewType=""DrawingSheet"" sheetNumber=""A101"" />
</RevitModel>");
            // The class factory registers the add-in assemblies already loaded (the utilities are, through IRevitDoc).
            ClassFactory.Init();
            _revitDoc = ClassFactory.Resolve<IRevitDoc>();
            // The host is attached before the model is opened, and the tests then act on the
            // host's active document.
            _revitDoc.RevitContextApplication = _host;
            _host.OpenAndActivateDocument(_model);
        }

        public void Dispose()
        {
            ClassFactory.Release();
            Directory.Delete(_dir, true);
        }

        private string NewFile(string name, string content)
        {
            string path = Path.Combine(_dir, name);
            File.WriteAllText(path, content);
            return path;
        }

        private static FileRetrieveInfo Retrieved(string path)
        {
            // The vault path is "$/" plus the file name, for example "$/plan.dwg".
            return new FileRetrieveInfo(new FileVersion.Dependency(null, null, false, string.Empty, string.Empty, false, path),
                "$/" + Path.GetFileName(path), new FileRetrieveInfo.PathInfo(path, false), true);
        }

        private XElement SavedLink(string path)
        {
            // Changes stay in the open document until Save writes them to the model file. First
            // throws if no link has exactly this path.
            _host.ActiveUIDocument.Document.Save();
            return XDocument.Load(_model).Root.Elements("Link").First(l => (string)l.Attribute("path") == path);
        }

        [Fact]
        public void LinkOrImportFile_LinksACadDrawingCentredAndUnpinned()
        {
            string dwg = NewFile("plan.dwg", "drawing");

            // A CAD link made as a link command is placed centred and left unpinned, as the saved
            // attributes show.
            bool linked = _revitDoc.LinkOrImportFile(Retrieved(dwg), new LinkOption { LinkOpType = LinkOptionType.CAD, IsLinkCommand = true });

            Assert.True(linked);
            XElement link = SavedLink(dwg);
            Assert.Equal("CADLink", (string)link.Attribute("type"));
            Assert.Equal("Centered", (string)link.Attribute("placement"));
            Assert.Equal("false", (string)link.Attribute("pinned"));
        }

        [Fact]
        public void LinkOrImportFile_ReloadsAnUnloadedRevitLinkAndPlacesAnotherInstance()
        {
            string linked = NewFile("a.rvt", "<RevitModel />");
            XDocument model = XDocument.Load(_model);
            // This adds an unloaded Revit link type with id 10 that points at the relative path
            // a.rvt.
            model.Root.Add(new XElement("Link", new XAttribute("id", 10), new XAttribute("type", "RevitLink"), new XAttribute("kind", "type"),
                new XAttribute("path", "a.rvt"), new XAttribute("pathType", "Relative"), new XAttribute("loaded", "false")));
            model.Save(_model);
            // Closing without saving and then reopening makes the host load the edited file;
            // saving the open document instead would overwrite the added link.
            _host.ActiveUIDocument.Document.Close(false);
            _host.OpenAndActivateDocument(_model);

            // The handler answers yes to the Revit link prompt. The outcome is that the unloaded
            // type is reloaded and a new instance of it is placed.
            Assert.True(_revitDoc.LinkOrImportFile(Retrieved(linked), new LinkOption { LinkOpType = LinkOptionType.RVT, RVTMessageYesNoBoxHandler = (text, title) => true }));

            _host.ActiveUIDocument.Document.Save();
            XElement[] links = XDocument.Load(_model).Root.Elements("Link").ToArray();
            // links[0] is the type added above, in document order, and it is now loaded.
            Assert.Equal("true", (string)links[0].Attribute("loaded"));
            Assert.Equal("10", (string)Assert.Single(links, l => (string)l.Attribute("kind") == "instance").Attribute("typeId"));
        }

        [Fact]
        public void LinkOrImportFile_PlacesAnImageWhereTheUserPicks()
        {
            string png = NewFile("logo.png", "image");
            // The queued point (3, 4, 0) is returned when placement asks the user to pick, so the
            // image instance lands at x = 3 in view 1.
            Autodesk.Revit.UI.Selection.Selection.PendingPicks.Enqueue(new XYZ(3, 4, 0));

            Assert.True(_revitDoc.LinkOrImportFile(Retrieved(png), new LinkOption { LinkOpType = LinkOptionType.CAD }));

            _host.ActiveUIDocument.Document.Save();
            XElement instance = XDocument.Load(_model).Root.Elements("Image").Single(i => (string)i.Attribute("kind") == "instance");
            Assert.Equal("1", (string)instance.Attribute("viewId"));
            Assert.Equal("3", (string)instance.Attribute("x"));
        }

        [Fact]
        public void LinkOrImportFile_LinksAnIfcFileThroughItsModelCache()
        {
            string ifc = NewFile("tower.ifc", "ISO-10303-21;");

            // Linking an IFC file as RVT creates a cached model named after the source plus ".rvt"
            // (tower.ifc.rvt). The link type records the IFC source, and one instance is placed.
            Assert.True(_revitDoc.LinkOrImportFile(Retrieved(ifc), new LinkOption { LinkOpType = LinkOptionType.RVT }));

            XElement type = SavedLink(ifc + ".rvt");
            Assert.Equal(ifc, (string)type.Attribute("ifc"));
            Assert.Single(XDocument.Load(_model).Root.Elements("Link"), l => (string)l.Attribute("kind") == "instance");
            Assert.True(File.Exists(ifc + ".rvt"));
        }

        [Fact]
        public void OpenRevitFile_OpensAnIfcFileAsItsConvertedModel()
        {
            string ifc = NewFile("tower.ifc", "ISO-10303-21;");

            // Opening an IFC file makes "Import_" plus its base name plus ".rvt" the active
            // document, and that model's root records the IFC source.
            Assert.True(_revitDoc.OpenRevitFile(ifc));

            string converted = Path.Combine(_dir, "Import_tower.rvt");
            Assert.Equal(converted, _host.ActiveUIDocument.Document.PathName);
            Assert.Equal(ifc, (string)XDocument.Load(converted).Root.Attribute("ifcSource"));
        }

        [Fact]
        public void UpdateLinks_KeepsALoadedLinkLoadedWhenItsPathIsRewritten()
        {
            // This host file is never opened in the host application, so UpdateLinks works on it
            // by path.
            string host = NewFile("host.rvt", "<RevitModel><Link id=\"10\" type=\"RevitLink\" kind=\"type\" path=\"old.rvt\" pathType=\"Relative\" loaded=\"true\" /></RevitModel>");
            // Passing Loaded as the status keeps loaded="true" after the path changes to new.rvt.
            var link = new RevitLink { Path = "new.rvt", PathType = PathType.Relative, LinkedType = ExternalFileReferenceType.RevitLink, LinkedFileStatus = LinkedFileStatus.Loaded };

            Assert.True(_revitDoc.UpdateLinks(host, new System.Collections.Generic.Dictionary<string, RevitLink> { { "10", link } }));

            XElement saved = XDocument.Load(host).Root.Element("Link");
            Assert.Equal("new.rvt", (string)saved.Attribute("path"));
            Assert.Equal("true", (string)saved.Attribute("loaded"));
        }
    }
}
