/*
 * These tests drive the helper host's jobs through one shared service. Every test instance writes
 * a fresh model holding project information, a 3D view, two sheets (one marked non-printable) and
 * three links: a Revit link that exists, a CAD link that does not, and a keynote table. Each test
 * calls one proxy method and then either checks the returned values or reloads the model XML to
 * see what was saved. The fixture is built once for the class and disposed after its last test,
 * while each instance's folder is deleted in Dispose.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using DynamoService;
using Xunit;

namespace RevitAddin.Tests
{
    /// <summary>
    /// The helper host's jobs, through DynamoService (095) and the stand-in helper process that
    /// runs the actions of 078 over the Revit API stand-in.
    /// </summary>
    public class HelperHostTests : IDisposable, IClassFixture<HelperHostTests.HelperHost>
    {
        /// <summary>One helper process for the class; Dispose stops it.</summary>
        public class HelperHost : IDisposable
        {
            /// <summary>
            /// IClassFixture hands this one instance to every test in the class, so the service is
            /// built from the test output directory once rather than per test.
            /// </summary>
            public readonly global::DynamoService.DynamoService Service = new global::DynamoService.DynamoService(AppDomain.CurrentDomain.BaseDirectory);

            public void Dispose()
            {
                Service.Dispose();
            }
        }

        private readonly IDynamoServer Server;
        private readonly string _dir;
        private readonly string _model;

        public HelperHostTests(HelperHost host)
        {
            // Every call in the tests goes through this proxy to the shared service.
            Server = host.Service.DynamoServerProxy;
            _dir = Path.Combine(Path.GetTempPath(), "RevitAddinTests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(_dir, "links"));
            _model = Path.Combine(_dir, "model.rvt");
            // The Replace turns the backslash in "links\a.rvt" into the platform separator, so the
            // Revit link resolves on both Windows and Linux; the other paths already use "/".
            File.WriteAllText(_model,
@"<RevitModel>
  <ProjectInformation id=""0"" Name=""Tower"" Number=""7"" />
  <View id=""1"" name=""3D"" viewType=""ThreeD"" />
  <View id=""2"" name=""Ground"" viewType=""DrawingSheet"" sheetNumber=""A101"" />
  <View id=""3"" name=""Roof"" viewType=""DrawingSheet"" sheetNumber=""A102"" printable=""false"" />
  <Link id=""10"" type=""RevitLink"" path=""links\a.rvt"" pathType=""Relative"" />
  <Link id=""11"" type=""CADLink"" path=""links/gone.dwg"" pathType=""Relative"" />
  <Link id=""12"" type=""KeynoteTable"" path=""keys.txt"" pathType=""Relative"" />
</RevitModel>".Replace('\\', Path.DirectorySeparatorChar));
            // Only a.rvt is written; links/gone.dwg and keys.txt are left absent.
            File.WriteAllText(Path.Combine(_dir, "links", "a.rvt"), "<RevitModel />");
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        [Fact]
        public void GetSheets_ListsPrintableSheets()
        {
            // View 1 is not a sheet and sheet 3 has printable="false", so only sheet 2 (A101)
            // comes back.
            var sheets = Server.GetSheets(_model);

            var sheet = Assert.Single(sheets);
            Assert.Equal(2, sheet.Id);
            Assert.Equal("A101", sheet.SheetNumber);
        }

        [Fact]
        public void CreateDWF_ExportsTheSelectedViews()
        {
            string dwf = Path.Combine(_dir, "out", "model.dwf");

            // SheetsInModel exports sheets only. The "out" folder does not exist beforehand, yet
            // the file is read afterwards, so the export creates the missing folder.
            bool created = Server.CreateDWF(_model, dwf, new RevitPublishOption { RevitViewsSelectType = (int)ViewSelection.SheetsInModel });

            Assert.True(created);
            Assert.Contains("Ground", File.ReadAllText(dwf));
            // The 3D view is left out because it is not a sheet.
            Assert.DoesNotContain("3D", File.ReadAllText(dwf));
        }

        [Fact]
        public void CreateDWFs_ReportsFailureWhenAViewIsNotExported()
        {
            string ground = Path.Combine(_dir, "out", "Ground.dwf");
            // View 99 is not in the model, so this one entry cannot be exported.
            var viewToDwf = new Dictionary<long, string> { { 2, ground }, { 99, Path.Combine(_dir, "out", "Gone.dwf") } };

            // The missing view makes the whole call return false, yet the valid view 2 is still
            // written to its file.
            Assert.False(Server.CreateDWFs(_model, viewToDwf, new RevitPublishOption()));
            Assert.Contains("Ground", File.ReadAllText(ground));
        }

        [Fact]
        public void GetExistingLinks_SplitsFoundAndMissingLinks()
        {
            // Item1 holds found links and Item2 holds errors. The keynote table (id 12) appears in
            // neither, as both assertions expect a single entry.
            var links = Server.GetExistingLinks(_model);

            Assert.Equal(Path.Combine(_dir, "links", "a.rvt"), Assert.Single(links.Item1).FilePath);
            var error = Assert.Single(links.Item2);
            Assert.Equal("11", error.LinkInfo.ReferenceId);
            Assert.Equal(RevitLinkError.RevitLinkErrorCodeEnum.DoesNotExist, error.ErrorCode);
        }

        [Fact]
        public void UpdateLinks_RepointsALink()
        {
            string target = Path.Combine(_dir, "links", "b.rvt");
            var resolveInfo = new RevitResolveInfo();
            // RefMap is keyed by the link id as a string. The target b.rvt is never created, yet
            // the update succeeds and stores the absolute path as given.
            resolveInfo.RefMap.Add("10", new RevitResolveInfo.PathAndLinkType { Path = target });

            Assert.True(Server.UpdateLinks(_model, resolveInfo));

            // Reloading the file from disk shows the repointed path was saved, not just changed in
            // memory.
            var link = XDocument.Load(_model).Root.Elements("Link").Single(l => (string)l.Attribute("id") == "10");
            Assert.Equal(target, (string)link.Attribute("path"));
        }

        [Fact]
        public void UpdateProjectInfo_WritesBackAndSaves()
        {
            // "Project_Name" updates the existing Name attribute, while "Author" has no attribute
            // yet and is added as a new one.
            bool updated = Server.UpdateProjectInfo(_model, new Dictionary<string, string> { { "Project_Name", "Bridge" }, { "Author", "Kim" } });

            Assert.True(updated);
            var info = XDocument.Load(_model).Root.Element("ProjectInformation");
            Assert.Equal("Bridge", (string)info.Attribute("Name"));
            Assert.Equal("Kim", (string)info.Attribute("Author"));
        }
    
        [Fact]
        public void CreateDWF_WithoutPrintableViews_ReportsFailure()
        {
            // The model is overwritten so that its only view is a 3D template, which leaves
            // nothing printable.
            File.WriteAllText(_model, "<RevitModel><View id=\"1\" name=\"Tmpl\" viewType=\"ThreeD\" template=\"true\" /></RevitModel>");

            // The helper's error text reaches the caller as the message of a
            // DynamoServiceException, and no output file is left behind.
            var error = Assert.Throws<DynamoServiceException>(() => Server.CreateDWF(_model, Path.Combine(_dir, "none.dwf"), new RevitPublishOption()));
            Assert.Equal("The model has no printable views to export.", error.Message);
            Assert.False(File.Exists(Path.Combine(_dir, "none.dwf")));
        }

        [Fact]
        public void GetSheets_OfAMissingModel_Throws()
        {
            // A model path that does not exist raises DynamoServiceException instead of returning
            // an empty list.
            Assert.Throws<DynamoServiceException>(() => Server.GetSheets(Path.Combine(_dir, "missing.rvt")));
        }

        [Fact]
        public void DynamoService_WithoutHelperHost_Throws()
        {
            // Constructing the service with a helper executable that does not exist throws at
            // once, before any call is made.
            Assert.Throws<DynamoServiceException>(() => new global::DynamoService.DynamoService(Path.Combine(_dir, "missing.exe"), _dir, "Autodesk Vault"));
        }
    }
}
