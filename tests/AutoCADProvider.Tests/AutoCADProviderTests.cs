/*
 * Tests the drawing provider's reference and property services on small text drawings written into
 * a temp folder. xUnit builds a new instance for each test, so each test gets its own _dir. The
 * constructor creates that folder along with the engine folder, and Dispose deletes the folder
 * with everything in it. Most tests call a provider directly and initialize it only where block
 * filters are needed; the last one deploys the provider into a pipeline folder and activates it in
 * a separate process. Assertions read both the returned results and the rewritten file lines.
 */
using System;
using System.AddIn.Hosting;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using FileOperationProviders.Pipeline.Tests;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References;
using JALVIREX.AddIns.FileOperationProviders.AutoCAD;
using Xunit;
using HostViews = JALVIREX.AddInFramework.FileOperationProviders.HostViews;

namespace AutoCADProvider.Tests
{
    // The drawing provider (109, over the file services 116/117) on drawings in the engine
    // stand-in's plain form: REF lines for external references, PROP lines for properties, BLOCK
    // lines for block attributes.
    public class AutoCADProviderTests : IDisposable
    {
        /// <summary>
        /// These are property-set ids as the PROP lines and results carry them. In Plan, SummarySet
        /// holds text property 2 and image property 17. TitleBlockSet is the set the filter config
        /// ties to the TITLE block.
        /// </summary>
        private const string SummarySet = "{F29F85E0-4FF9-1068-AB91-08002B27B3D9}";
        private const string TitleBlockSet = "{6B7A1C2D-0E3F-4A5B-8C9D-0E1F2A3B4C5D}";
        private static readonly Dictionary<string, string> NoProperties = new Dictionary<string, string>();
        /// <summary>
        /// GUID-named, so repeated or parallel runs do not share files.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "dwg-" + Guid.NewGuid().ToString("N"));

        public AutoCADProviderTests()
        {
            Directory.CreateDirectory(_dir);
            // The drawing engine's folder, which the provider looks for beside its own folder (the
            // stand-in engine keeps no files there).
            EngineFolder(AppDomain.CurrentDomain.BaseDirectory);
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        /// <summary>
        /// Creates DBXEngine/ObjectDBX under the parent of the given folder. A trailing '/' is
        /// trimmed first so that, for example, /t/bin/ gives /t/DBXEngine/ObjectDBX. Folders that
        /// already exist are left as they are.
        /// </summary>
        private static void EngineFolder(string providerFolder)
        {
            Directory.CreateDirectory(Path.Combine(Path.GetDirectoryName(providerFolder.TrimEnd('/')), "DBXEngine", "ObjectDBX"));
        }

        private string Write(string name, params string[] lines)
        {
            // The name may hold subfolders, such as xref/site.dwg, which are created first. Each
            // argument becomes one line, and the full path is returned.
            var path = Path.Combine(_dir, name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllLines(path, lines);
            return path;
        }

        private string Plan()
        {
            // The referenced drawing is written first so the REF line points at a real file.
            // plan.dwg has reference 7, text property 2, image property 17 holding the bytes 1, 2,
            // 3 (Base64 "AQID"), and block attribute TITLE.REV = B.
            Write("xref/site.dwg", "AutoCAD drawing");
            return Write("plan.dwg", "AutoCAD drawing",
                "REF\t7\txref/site.dwg",
                "PROP\t" + SummarySet + "\t2\tString\tGround floor",
                "PROP\t" + SummarySet + "\t17\tImage\t" + Convert.ToBase64String(new byte[] { 1, 2, 3 }),
                "BLOCK\tTITLE\tREV\tB");
        }

        /// <summary>The provider initialized as the host does, with the title block among its block filters.</summary>
        private JALVIREX.AddIns.FileOperationProviders.AutoCAD.AutoCADProvider Initialized()
        {
            // The block filter config goes into _dir, which Context hands the provider as its
            // custom configuration path, so Initialize can read it.
            File.WriteAllText(Path.Combine(_dir, "AutoCADBlockFilterCfg.xml"),
                "<FilterConfig><DWG><Block Name=\"TITLE\" GUID=\"" + TitleBlockSet + "\" /></DWG></FilterConfig>");
            var provider = new JALVIREX.AddIns.FileOperationProviders.AutoCAD.AutoCADProvider();
            provider.Initialize(new Context(_dir));
            return provider;
        }

        [Fact]
        public void GetReferences_ListsTheDrawingsExternalReferences()
        {
            var plan = Plan();

            // A provider that was never initialized is enough for references; NoProperties passes
            // no host properties.
            var found = new JALVIREX.AddIns.FileOperationProviders.AutoCAD.AutoCADProvider().FileReferenceService.GetReferences(new SourceFile(plan), NoProperties);

            Assert.Null(found.Exception);
            var reference = Assert.Single(found.References);
            Assert.Equal("7", reference.RefId);
            Assert.Equal("xref/site.dwg", reference.Path);
        }

        [Fact]
        public void UpdateReferences_RepointsTheReferenceInTheDrawing()
        {
            var plan = Plan();

            var updated = new JALVIREX.AddIns.FileOperationProviders.AutoCAD.AutoCADProvider().FileReferenceService.UpdateReferences(new SourceFile(plan),
                new[] { new FileReferenceIn("7", "xref/site-2.dwg", null) }, NoProperties);

            Assert.Null(updated.Exception);
            Assert.Equal(FileState.Updated, Assert.Single(updated.UpdatedReferences).Status);
            // The REF line is expected to be rewritten in place with the new path under the same
            // id 7.
            Assert.Contains("REF\t7\txref/site-2.dwg", File.ReadAllLines(plan));
        }

        [Fact]
        public void GetReferences_ResolvesAMissingReferenceOnTheEngineSearchPaths()
        {
            var library = Path.GetDirectoryName(Write("library/site.dwg", "AutoCAD drawing"));
            // C:/old/site.dwg does not exist. The test expects it to resolve to site.dwg in the
            // folder given as AutoCAD.SearchPaths.
            var plan = Write("plan.dwg", "AutoCAD drawing", "REF\t7\tC:/old/site.dwg");
            var provider = new JALVIREX.AddIns.FileOperationProviders.AutoCAD.AutoCADProvider();
            // The host registers the provider's own properties, among them the engine's search paths.
            var service = provider.FileReferenceService;
            service.SetProperties(provider.GetProviderConfiguration().FileReferenceServiceConfiguration.Properties(), null);

            var found = service.GetReferences(new SourceFile(plan), new Dictionary<string, string> { { "AutoCAD.SearchPaths", library } });

            Assert.Null(found.Exception);
            Assert.Equal(Path.Combine(library, "site.dwg"), Assert.Single(found.References).Path);
        }

        [Fact]
        public void SheetSet_ListsAndRepointsItsSheetDrawings()
        {
            var sheet1 = Write("sheet1.dwg", "AutoCAD drawing");
            var sheet2 = Write("sheet2.dwg", "AutoCAD drawing");
            // The sheet set's XML holds one layout reference, L1, giving sheet1 both as an
            // absolute FileName and as ./sheet1.dwg.
            var xml = Write("sheets.xml", "<AcSmDatabase><AcSmSheetSet><AcSmSheet><AcSmAcDbLayoutReference ID=\"L1\">",
                "<AcSmProp propname=\"FileName\">" + sheet1 + "</AcSmProp><AcSmProp propname=\"Relative_FileName\">./sheet1.dwg</AcSmProp>",
                "</AcSmAcDbLayoutReference></AcSmSheet></AcSmSheetSet></AcSmDatabase>");
            var sheetSet = Path.Combine(_dir, "sheets.dst");
            // The sheet set is written in its encoded form by the encoder's own Encode.
            typeof(JALVIREX.Addins.FileServices.AutoCAD.SheetSet.DSTEncoder).GetMethod("Encode", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static)
                .Invoke(null, new object[] { xml, sheetSet });
            var service = new JALVIREX.AddIns.FileOperationProviders.AutoCAD.AutoCADProvider().FileReferenceService;

            var found = service.GetReferences(new SourceFile(sheetSet), NoProperties);
            var updated = service.UpdateReferences(new SourceFile(sheetSet), new[] { new FileReferenceIn("L1", sheet2, null) }, NoProperties);

            Assert.Null(found.Exception);
            // In the first read, Single with a filter still allows references other than L1. After
            // the update, a fresh read must give exactly one reference, pointing at sheet2.
            Assert.Equal(sheet1, Assert.Single(found.References, r => r.RefId == "L1").Path);
            Assert.Null(updated.Exception);
            Assert.Equal(sheet2, Assert.Single(service.GetReferences(new SourceFile(sheetSet), NoProperties).References).Path);
        }

        [Fact]
        public void InventorDrawing_ReferencesGoThroughTheInventorServiceWithTheSynergyPrefix()
        {
            // These files hold XML Document content rather than plain drawing lines. The returned
            // RefId carries the SYN_INV:IDW: prefix and is passed back unchanged to
            // UpdateReferences.
            var bolt = Write("Bolt.ipt", "<Document SoftwareVersion=\"28\" />");
            var bolt2 = Write("Bolt2.ipt", "<Document SoftwareVersion=\"28\" />");
            var drawing = Write("frame.dwg", "<Document SoftwareVersion=\"28\"><Reference FileID=\"1\" Path=\"" + bolt + "\" /></Document>");
            var service = new JALVIREX.AddIns.FileOperationProviders.AutoCAD.AutoCADProvider().FileReferenceService;

            var found = service.GetReferences(new SourceFile(drawing), NoProperties);
            var reference = Assert.Single(found.References);
            var updated = service.UpdateReferences(new SourceFile(drawing), new[] { new FileReferenceIn(reference.RefId, bolt2, null) }, NoProperties);

            Assert.StartsWith("SYN_INV:IDW:", reference.RefId);
            Assert.Equal(bolt, reference.Path);
            Assert.Null(updated.Exception);
            Assert.Equal(bolt2, Assert.Single(service.GetReferences(new SourceFile(drawing), NoProperties).References).Path);
        }

        [Fact]
        public void GetFileProperties_ReturnsTheDrawingsPropertiesThumbnailAndFilteredBlockAttributes()
        {
            var plan = Plan();

            var result = Initialized().FilePropertyService.GetFileProperties(new SourceFile(plan), NoProperties);

            Assert.Null(result.Exception);
            // Properties are picked by set id and property id. The image value comes back as the
            // decoded bytes, not as the Base64 text.
            Assert.Equal("Ground floor", result.FileProperties.Single(p => p.PropSetId == SummarySet && p.PropId == "2").Value);
            Assert.Equal(new byte[] { 1, 2, 3 }, result.FileProperties.Single(p => p.PropSetId == SummarySet && p.PropId == "17").Value);
            // The block attribute is reported under the set the filter maps TITLE to, with the
            // name in block.attribute form.
            var revision = result.FileProperties.Single(p => p.PropSetId == TitleBlockSet);
            Assert.Equal("TITLE.REV", revision.Name);
            Assert.Equal("B", revision.Value);
        }

        [Fact]
        public void UpdateFileProperties_WritesThePropertyAndRefusesReadOnlyBlockAttributes()
        {
            var plan = Plan();
            var service = Initialized().FilePropertyService;

            var result = service.UpdateFileProperties(new SourceFile(plan), new[]
            {
                new FilePropertyIn("2", SummarySet, DataTypeEnum.String, "First floor"),
                new FilePropertyIn("REV", TitleBlockSet, DataTypeEnum.String, "C"),
            }, NoProperties);

            // The result as a whole has no exception. The refused block attribute shows up only as
            // a Failed status on its own entry, and its BLOCK line keeps B.
            Assert.Null(result.Exception);
            Assert.Contains("PROP\t" + SummarySet + "\t2\tString\tFirst floor", File.ReadAllLines(plan));
            Assert.Contains("BLOCK\tTITLE\tREV\tB", File.ReadAllLines(plan));
            Assert.Equal(FileState.Failed, result.UpdatedFileProperties.Single(p => p.Property.PropSetId == TitleBlockSet).Status);
        }

        [Fact]
        public void DeployedProviderIsFoundAndActivatedFromThePipeline()
        {
            // LayOut returns a pipeline root holding the provider. The engine folder is then made
            // under root/AddIns, the parent of the deployed add-in folder.
            var root = Pipeline.LayOut("JALVIREX.AddIns.FileOperationProviders.AutoCAD");
            try
            {
                EngineFolder(Path.Combine(root, "AddIns", "JALVIREX.AddIns.FileOperationProviders.AutoCAD"));
                // Rebuild returns its warnings, so an empty list means the pipeline was built
                // without any.
                Assert.Empty(AddInStore.Rebuild(root));
                var token = Assert.Single(AddInStore.FindAddIns(typeof(HostViews.IFileOperationProvider), root));
                // The provider is activated in a separate AddInProcess with host security, so
                // calls reach it across a process boundary through the host views.
                var provider = token.Activate<HostViews.IFileOperationProvider>(new AddInProcess(), AddInSecurityLevel.Host);
                provider.Initialize(new TestInitializationContext());
                var plan = Plan();

                var found = provider.FileReferenceService.GetReferences(new HostViews.SourceFile(plan), new Dictionary<string, string>());

                Assert.Equal("{E0AFF62A-CEB7-4B2E-B710-90AD2CB8BFD3}", token.QualificationData[System.AddIn.Pipeline.AddInSegmentType.AddIn]["UniqueId"]);
                Assert.Equal("xref/site.dwg", Assert.Single(found.References).Path);
            }
            finally
            {
                // Runs even when an assert fails, so the pipeline folder is not left behind.
                Directory.Delete(root, true);
            }
        }

        /// <summary>The host's side of the provider's initialization, with its custom configuration in the test folder.</summary>
        private class Context : IInitializationContext, ICustomConfiguration, IConfigurationService
        {
            public Context(string folder)
            {
                ProviderCustomConfigurationFilePath = folder;
            }

            /// <summary>
            /// One object serves as all three host interfaces. It has no logger and no
            /// reference-service configuration for any provider id; only the custom configuration
            /// path carries a value.
            /// </summary>
            public ILogger Logger => null;
            public ICustomConfiguration CustomConfiguration => this;
            public IConfigurationService ConfigurationService => this;
            public string ProviderCustomConfigurationFilePath { get; }
            public IFileReferenceServiceConfiguration GetFileRefServiceConfiguration(Guid providerId) => null;
        }
    }
}
