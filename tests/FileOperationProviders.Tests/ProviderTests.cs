/*
 * Runs each provider in-process, with no pipeline, through its add-in view. Each test writes its
 * own input under a per-test temp folder with Write, then calls the reference or property service
 * and checks the returned result or the file. Most failures come back in the result's Exception or
 * in per-reference statuses. The design-file provider instead throws, and its test expects that. A
 * few tests reuse one provider instance across calls, so what the provider remembers from an
 * earlier lookup is part of what they check.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References;
using Xunit;

namespace FileOperationProviders.Tests
{
    // Each provider is driven through its add-in view (IFileOperationProvider), as the pipeline's
    // add-in adapter calls it, on a file of its type that the test writes.
    public class ProviderTests : IDisposable
    {
        /// <summary>
        /// xUnit creates an instance for each test, so every test gets its own folder, which
        /// Dispose removes with all its contents.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "fop-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// One empty dictionary instance is passed as the call properties to every helper call in
        /// this class.
        /// </summary>
        private static readonly Dictionary<string, string> NoProperties = new Dictionary<string, string>();

        public ProviderTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        /// <summary>
        /// Names may contain subfolders, such as "maps/wood.png". The subfolder is created first,
        /// and the full path is returned for use in file contents and assertions.
        /// </summary>
        private string Write(string name, params string[] lines)
        {
            var path = Path.Combine(_dir, name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllLines(path, lines);
            return path;
        }

        private static GetReferencesResult GetReferences(IFileOperationProvider provider, string file)
        {
            return provider.FileReferenceService.GetReferences(new SourceFile(file), NoProperties);
        }

        private static UpdateReferencesResult Update(IFileOperationProvider provider, string file, string refId, string path)
        {
            // Sends one reference update, matched by refId, with null as the third argument.
            return provider.FileReferenceService.UpdateReferences(new SourceFile(file), new[] { new FileReferenceIn(refId, path, null) }, NoProperties);
        }

        [Fact]
        public void SceneProvider_ReportsDuplicateAssetsOnce_AndUpdatesThemTogether()
        {
            // Both dependency entries point at the same file, and the provider reports them as one
            // reference. An update through that single RefId must rewrite both entries, which the
            // test checks by reading the dependencies back.
            var map = Write("maps/wood.png", "png");
            var scene = Write("room.max",
                "<max>",
                $"  <dependency assetId=\"1\" assetType=\"Bitmap\" fileName=\"{map}\" resolvedFileName=\"\" />",
                $"  <dependency assetId=\"2\" assetType=\"Bitmap\" fileName=\"{map}\" resolvedFileName=\"\" />",
                "</max>");
            var provider = new _3dsMaxJalvirexProvider.Provider();

            var found = GetReferences(provider, scene);
            Assert.Null(found.Exception);
            var reference = Assert.Single(found.References);

            var moved = Write("textures/wood.png", "png");
            var updated = Update(provider, scene, reference.RefId, moved);

            Assert.Null(updated.Exception);
            var dependencies = MaxFileUtilities.MaxFileInterface.GetExternalDependencies(scene);
            Assert.All(dependencies, d => Assert.Equal(moved, d.fileName));
        }

        [Fact]
        public void SceneProvider_ForgetsDuplicatesThatNoLongerShareAPath()
        {
            // The same provider instance is used for every call. After the second entry is changed
            // outside the provider, the second lookup reports two references, and the update of
            // "1" must leave the changed entry alone. So the newer lookup governs which entries an
            // update touches.
            var map = Write("maps/wood.png", "png");
            var stone = Write("maps/stone.png", "png");
            var scene = Write("room.max",
                "<max>",
                $"  <dependency assetId=\"1\" assetType=\"Bitmap\" fileName=\"{map}\" resolvedFileName=\"\" />",
                $"  <dependency assetId=\"2\" assetType=\"Bitmap\" fileName=\"{map}\" resolvedFileName=\"\" />",
                "</max>");
            var provider = new _3dsMaxJalvirexProvider.Provider();
            GetReferences(provider, scene);
            var dependencies = MaxFileUtilities.MaxFileInterface.GetExternalDependencies(scene);
            // Points the second returned dependency at stone.png and writes the list back to the
            // scene.
            dependencies[1].fileName = stone;
            MaxFileUtilities.MaxFileInterface.UpdateExternalDependencies(scene, dependencies);
            Assert.Equal(2, GetReferences(provider, scene).References.Length);

            var moved = Write("textures/wood.png", "png");
            Assert.Null(Update(provider, scene, "1", moved).Exception);

            Assert.Equal(stone, MaxFileUtilities.MaxFileInterface.GetExternalDependencies(scene)[1].fileName);
        }

        [Fact]
        public void WireProvider_ReadsAndUpdatesReferencesThroughTheNativeLibrary()
        {
            var wire = Write("car.wire", "HEADER", "REF\ta1\t/old/body.wire", "REF\tb2\t/old/wheel.wire");
            var provider = new AliasFOP.Provider();

            var found = GetReferences(provider, wire);
            Assert.Null(found.Exception);
            // Ref ids come back in the order of the REF lines.
            Assert.Equal(new[] { "a1", "b2" }, found.References.Select(r => r.RefId));

            var updated = Update(provider, wire, "a1", "/new/body.wire");

            Assert.Null(updated.Exception);
            Assert.Contains("REF\ta1\t/new/body.wire", File.ReadAllLines(wire));
            // The result also lists the rewritten reference with its new path.
            Assert.Contains(updated.UpdatedReferences, r => r.Reference.RefId == "a1" && r.Reference.Path == "/new/body.wire");
        }

        [Fact]
        public void FeatureCamProvider_FindsTheToolpathCompanion()
        {
            // The companion is the file with the same base name and the .fmp extension in the same
            // folder. It is reported under the fixed RefId "TOOLPATH".
            var part = Write("bracket.fm", "part");
            var toolpath = Write("bracket.fmp", "toolpath");

            var found = GetReferences(new FeatureCAMProvider.Provider(), part);

            var reference = Assert.Single(found.References);
            Assert.Equal("TOOLPATH", reference.RefId);
            Assert.Equal(toolpath, reference.Path);
        }

        [Fact]
        public void ShowcaseProvider_ListsTheCompanionFolder_AndRefusesUpdates()
        {
            // Files under a "<name>-files" folder next to the scene, here hall-files for hall.a3s,
            // are listed, including those in subfolders.
            var scene = Write("hall.a3s", "scene");
            var texture = Write("hall-files/textures/floor.jpg", "jpg");
            var provider = new JALVIREX.AddIns.FileOperationProviders.Showcase.ShowcaseProvider();

            var found = GetReferences(provider, scene);
            Assert.Equal(texture, Assert.Single(found.References).Path);

            // Updates are refused by a NotSupportedException carried in the result, not thrown.
            Assert.IsType<NotSupportedException>(Update(provider, scene, "1", texture).Exception);
        }

        [Fact]
        public void ResultsProvider_FindsKeywordReferencesInTheFileFolder()
        {
            // Keywords match regardless of case and extra spaces, and unknown keywords such as
            // OTHER are skipped. Each path is resolved against the results file's folder, and its
            // RefId is the keyword in upper case, in file order.
            var results = Write("job.res", "CADFILENAME part.prt", "cldatafilename  path.cldata", "OTHER x");
            var cad = Write("part.prt", "cad");
            var cldata = Write("path.cldata", "cl");

            var found = GetReferences(new FenviTro.Provider(), results);

            Assert.Equal(new[] { cad, cldata }, found.References.Select(r => r.Path));
            Assert.Equal(new[] { "CADFILENAME", "CLDATAFILENAME" }, found.References.Select(r => r.RefId));
        }

        [Fact]
        public void InspectionProvider_ReadsAndUpdatesReferencesThroughTheNativeLibrary()
        {
            var project = Write("probe.pwi", "PWI", "REF\tcad1\t/data/part.igs");
            var provider = new PowerInspectProvider.Provider();

            var found = GetReferences(provider, project);
            Assert.Null(found.Exception);
            Assert.Equal("/data/part.igs", Assert.Single(found.References).Path);

            var updated = Update(provider, project, "cad1", "/moved/part.igs");
            Assert.Null(updated.Exception);
            Assert.Equal(new[] { "PWI", "REF\tcad1\t/moved/part.igs" }, File.ReadAllLines(project));

            // An unknown refId does not raise an exception. It yields one per-reference entry with
            // status Failed.
            var unknown = Update(provider, project, "nope", "/x.igs");
            Assert.Equal(FileState.Failed, Assert.Single(unknown.UpdatedReferences).Status);
        }

        [Fact]
        public void InspectionProvider_ReportsAProjectItCannotRead()
        {
            // A missing project gives an exception in the result and an empty, not null, reference
            // list.
            var found = GetReferences(new PowerInspectProvider.Provider(), Path.Combine(_dir, "gone.pwi"));

            Assert.NotNull(found.Exception);
            Assert.Empty(found.References);
        }

        [Fact]
        public void ProjectFolderProvider_ListsTheProjectFilesButNotTheProjectOrLockFile()
        {
            // The project file and lockfile sit in the same folder as the listed files but must
            // not appear. The tool file's RefId is its base name, and the entity file's RefId is
            // "pmlent1". Results are sorted by RefId because the listing order is not part of the
            // check.
            var project = Write("job/job.pmlprj", "prj");
            Write("job/lockfile", "");
            var tool = Write("job/tool.pmldat", "t");
            var entity = Write("job/a.pmlent", "e");

            var found = GetReferences(new PowerMillProvider.Provider(), project);

            Assert.Equal(new[] { "pmlent1", "tool" }, found.References.OrderBy(r => r.RefId).Select(r => r.RefId));
            Assert.Equal(new[] { entity, tool }, found.References.OrderBy(r => r.RefId).Select(r => r.Path));
        }

        [Fact]
        public void DesignFileProvider_ReportsTheUnlicensedDocumentManager()
        {
            var part = Write("shaft.sldprt", "part");

            var provider = new JALVIREX.AddIns.FileOperationProviders.SolidWorks.SolidWorksProvider();

            // No licence key ships for the document manager, so its factory refuses and the
            // file service reports that instead of reading the file.
            var error = Assert.Throws<Exception>(() => GetReferences(provider, part));
            Assert.Contains("license", error.Message);
        }

        [Fact]
        public void IFilterProvider_ReturnsTheMappedPropertiesTheFilterReads()
        {
            // After the IFILTER header, each line is tab-separated as set id, property id, type
            // and value. Ids "2" and "4" must come back under the provider's mapped names Title
            // and Author.
            var file = Write("notes.ifl", "IFILTER",
                "{F29F85E0-4FF9-1068-AB91-08002B27B3D9}\t2\tString\tQuarterly notes",
                "{F29F85E0-4FF9-1068-AB91-08002B27B3D9}\t4\tString\tAda");
            var provider = new JALVIREX.AddIns.FileOperationProviders.IFilter.IFilterProvider();

            var result = provider.FilePropertyService.GetFileProperties(new SourceFile(file), NoProperties);

            Assert.Null(result.Exception);
            Assert.Equal("Quarterly notes", result.FileProperties.Single(p => p.Name == "Title").Value);
            Assert.Equal("Ada", result.FileProperties.Single(p => p.Name == "Author").Value);
        }

        [Fact]
        public void IFilterProvider_WithoutFilter_FallsBackToBasicPropertiesUnlessTheCallerRefuses()
        {
            // Without the IFILTER header no filter reads the file. Registering the provider's own
            // configuration properties first is what makes the fallback to basic properties the
            // default.
            var file = Write("plain.ifl", "no filter here");
            var provider = new JALVIREX.AddIns.FileOperationProviders.IFilter.IFilterProvider();
            // The host registers the provider's own properties (default: return basic properties).
            var service = provider.FilePropertyService;
            service.SetProperties(provider.GetProviderConfiguration().FilePropertyServiceConfiguration.Properties(), null);

            var fallback = service.GetFileProperties(new SourceFile(file), NoProperties);
            // A per-call property set to "False" overrides the registered default for this call
            // only, so the same file fails instead of falling back.
            var refused = service.GetFileProperties(new SourceFile(file), new Dictionary<string, string> { { "IFilter.NotFound.ReturnBasicProperties", "False" } });

            Assert.Null(fallback.Exception);
            Assert.Equal("True", fallback.ResultProperties.Single(p => p.Name == "IFilter.NotFound.Result").Value);
            Assert.NotNull(refused.Exception);
        }

        [Fact]
        public void MailProvider_ReturnsTheMessageProperties_AndReportsAMissingFile()
        {
            // Header lines, a blank line, then the body. A path that does not exist yields
            // FileNotFoundException in the result rather than a throw.
            var message = Write("offer.msg", "Subject: Offer", "From: sales@example.com", "", "body");
            var service = new JALVIREX.AddIns.FileOperationProviders.Outlook.OutlookProvider().FilePropertyService;

            var result = service.GetFileProperties(new SourceFile(message), NoProperties);
            var missing = service.GetFileProperties(new SourceFile(Path.Combine(_dir, "gone.msg")), NoProperties);

            Assert.Null(result.Exception);
            Assert.Equal("Offer", result.FileProperties.Single(p => p.PropId == "Subject").Value);
            Assert.IsType<FileNotFoundException>(missing.Exception);
        }

        [Fact]
        public void ProviderConfiguration_ReadsTheSettingsShippedBesideTheProvider()
        {
            // The configuration is read from the settings file copied beside the provider
            // assembly. Both services must list the same three extensions in this order, and the
            // provider must be enabled.
            var configuration = new JALVIREX.AddIns.FileOperationProviders.SolidWorks.SolidWorksProvider().GetProviderConfiguration();

            Assert.Equal(EnabledStatus.True, configuration.Enabled.Value);
            Assert.Equal(new[] { ".sldprt", ".sldasm", ".slddrw" }, configuration.FileReferenceServiceConfiguration.SupportedExtensions.Value);
            Assert.Equal(new[] { ".sldprt", ".sldasm", ".slddrw" }, configuration.FilePropertyServiceConfiguration.SupportedExtensions.Value);
        }
    }
}
