/*
 * Tests for the provider's reference and property services, run against small XML documents that
 * each test writes to its own temporary folder. The constructor creates that folder and an engine
 * folder next to the test's base directory, and Dispose deletes the temporary folder. Document
 * writes a Document element carrying the given children. Assembly builds a part and an assembly
 * that references the part and holds one titled property. Most tests call a service, then read the
 * file again through a new call to show that the change reached the disk. The last test deploys
 * the provider through the add-in pipeline and calls it through the host views.
 */
using System;
using System.AddIn.Hosting;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References;
using FileOperationProviders.Pipeline.Tests;
using Xunit;
using HostViews = JALVIREX.AddInFramework.FileOperationProviders.HostViews;

namespace InventorProvider.Tests
{
    // The Inventor provider (111, over the file services 118) on the Inventor stand-in's documents:
    // references through the file-reference manager, properties through the property-set wrapper.
    public class InventorProviderTests : IDisposable
    {
        private const string SummarySet = "{F29F85E0-4FF9-1068-AB91-08002B27B3D9}";
        /// <summary>
        /// Property set id that the Assembly document stores its Title under. The tests expect the
        /// same property to be reported back under SummarySet with the same PropId, so the provider
        /// maps this set onto that one.
        /// </summary>
        private const string InventorSummarySet = "{3D38DE39-0588-4C14-BB37-18F4D5DD31C7}";
        /// <summary>
        /// Shared empty options dictionary passed to every service call. It is static and shared,
        /// so no test may add entries to it.
        /// </summary>
        private static readonly Dictionary<string, string> NoProperties = new Dictionary<string, string>();
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own uniquely named
        /// folder, and Dispose removes it again.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "inv-" + Guid.NewGuid().ToString("N"));

        public InventorProviderTests()
        {
            Directory.CreateDirectory(_dir);
            // The drawing engine's folder, which the provider looks for beside its own folder (the
            // stand-in engine keeps no files there).
            EngineFolder(AppDomain.CurrentDomain.BaseDirectory);
        }

        private static void EngineFolder(string providerFolder)
        {
            // The trailing '/' is trimmed so that GetDirectoryName returns the parent folder. For
            // example, "/app/bin/" becomes "/app/bin", whose parent is "/app", giving
            // "/app/DBXEngine/ObjectDBX". CreateDirectory does nothing if the folder already
            // exists.
            Directory.CreateDirectory(Path.Combine(Path.GetDirectoryName(providerFolder.TrimEnd('/')), "DBXEngine", "ObjectDBX"));
        }

        public void Dispose()
        {
            // Recursive delete, because the tests leave documents inside the folder.
            Directory.Delete(_dir, true);
        }

        private string Document(string name, params XElement[] content)
        {
            var path = Path.Combine(_dir, name);
            // Save overwrites any earlier file of the same name. With no content, the result is an
            // empty Document that has only its SoftwareVersion attribute.
            new XDocument(new XElement("Document", new XAttribute("SoftwareVersion", "28"), content)).Save(path);
            return path;
        }

        private string Assembly(out string bolt)
        {
            bolt = Document("Bolt.ipt");
            // The assembly points at the part by its absolute path under FileID 1, and it holds
            // property Id 2 (Title = "Frame") in InventorSummarySet. The property tests look for
            // this property id later.
            return Document("Frame.iam",
                new XElement("Reference", new XAttribute("FileID", "1"), new XAttribute("Path", bolt)),
                new XElement("PropertySet", new XAttribute("Id", InventorSummarySet),
                    new XElement("Property", new XAttribute("Id", "2"), new XAttribute("Name", "Title"), new XAttribute("Type", "String"), new XAttribute("Value", "Frame"))));
        }

        [Fact]
        public void GetReferences_ListsTheDocumentsReferences()
        {
            var frame = Assembly(out var bolt);

            // The services are used directly on a new provider, without the Initialize call that
            // the pipeline test makes.
            var found = new JALVIREX.AddIns.FileOperationProviders.Inventor.InventorProvider().FileReferenceService.GetReferences(new SourceFile(frame), NoProperties);

            Assert.Null(found.Exception);
            // Assert.Single fails unless exactly one reference is found, and the found path must
            // equal the absolute path written into the document.
            Assert.Equal(bolt, Assert.Single(found.References).Path);
        }

        [Fact]
        public void UpdateReferences_RepointsTheReferenceInTheDocument()
        {
            var frame = Assembly(out var bolt);
            var moved = Document("Bolt2.ipt");
            var service = new JALVIREX.AddIns.FileOperationProviders.Inventor.InventorProvider().FileReferenceService;
            // The RefId comes from the provider's own listing, so the update targets the id that
            // the provider itself assigns.
            var refId = service.GetReferences(new SourceFile(frame), NoProperties).References.Single().RefId;

            var updated = service.UpdateReferences(new SourceFile(frame), new[] { new FileReferenceIn(refId, moved, null) }, NoProperties);

            Assert.Null(updated.Exception);
            Assert.Equal(FileState.Success, Assert.Single(updated.UpdatedReferences).Status);
            // Reading the references again from the file shows that the document was rewritten,
            // not just that a success status was reported.
            Assert.Equal(moved, service.GetReferences(new SourceFile(frame), NoProperties).References.Single().Path);
            // The document keeps its properties.
            var properties = new JALVIREX.AddIns.FileOperationProviders.Inventor.InventorProvider().FilePropertyService.GetFileProperties(new SourceFile(frame), NoProperties);
            // A separate provider reads the properties after the rewrite, which shows that
            // updating a reference did not drop the property set.
            Assert.Equal("Frame", properties.FileProperties.Single(p => p.PropSetId == SummarySet && p.PropId == "2").Value);
        }

        [Fact]
        public void UpdateReferences_RepointsTheReferenceListedAfterTheProjectFile()
        {
            var frame = Assembly(out var bolt);
            var moved = Document("Bolt2.ipt");
            var service = new JALVIREX.AddIns.FileOperationProviders.Inventor.InventorProvider().FileReferenceService;
            var refId = service.GetReferences(new SourceFile(frame), NoProperties).References.Single().RefId;

            var updated = service.UpdateReferences(new SourceFile(frame),
                new[] { new FileReferenceIn("PROJECT_FILE", Path.Combine(_dir, "Default.ipj"), null), new FileReferenceIn(refId, moved, null) }, NoProperties);

            Assert.Null(updated.Exception);
            Assert.Equal(FileState.Success, updated.UpdatedReferences.Single(r => r.Reference.RefId == refId).Status);
            // For the project entry, only the presence of exactly one result is checked, not its
            // status.
            Assert.Single(updated.UpdatedReferences, r => r.Reference.RefId == "PROJECT_FILE");
            Assert.Equal(moved, service.GetReferences(new SourceFile(frame), NoProperties).References.Single().Path);
        }

        [Fact]
        public void GetFileProperties_MapsTheInventorSummarySet()
        {
            var frame = Assembly(out _);

            var result = new JALVIREX.AddIns.FileOperationProviders.Inventor.InventorProvider().FilePropertyService.GetFileProperties(new SourceFile(frame), NoProperties);

            Assert.Null(result.Exception);
            // The Title was written under InventorSummarySet and must come back under SummarySet
            // with PropId "2".
            var title = result.FileProperties.Single(p => p.PropSetId == SummarySet && p.PropId == "2");
            Assert.Equal("Frame", title.Value);
        }

        [Fact]
        public void UpdateFileProperties_WritesTheValueIntoTheDocument()
        {
            var frame = Assembly(out _);
            var service = new JALVIREX.AddIns.FileOperationProviders.Inventor.InventorProvider().FilePropertyService;
            var title = service.GetFileProperties(new SourceFile(frame), NoProperties).FileProperties.Single(p => p.PropSetId == SummarySet && p.PropId == "2");

            // The id, set and data type are passed back exactly as they were read, and only the
            // value changes.
            var result = service.UpdateFileProperties(new SourceFile(frame), new[] { new FilePropertyIn(title.PropId, title.PropSetId, title.PropertyDataType, "Welded frame") }, NoProperties);

            Assert.Null(result.Exception);
            Assert.Equal(FileState.Success, Assert.Single(result.UpdatedFileProperties).Status);
            Assert.Equal("Welded frame", service.GetFileProperties(new SourceFile(frame), NoProperties).FileProperties.Single(p => p.PropId == "2").Value);
        }

        [Fact]
        public void DeployedProviderIsFoundAndActivatedFromThePipeline()
        {
            // LayOut returns the root folder of the deployed pipeline, and the finally block
            // deletes that folder.
            var root = Pipeline.LayOut("JALVIREX.AddIns.FileOperationProviders.Inventor");
            try
            {
                // The provider folder is root/AddIns/<name>, so the engine folder is created at
                // root/AddIns/DBXEngine/ObjectDBX, beside the provider's own folder.
                EngineFolder(Path.Combine(root, "AddIns", "JALVIREX.AddIns.FileOperationProviders.Inventor"));
                // Rebuild returns warnings, so an empty collection means the store was built
                // cleanly.
                Assert.Empty(AddInStore.Rebuild(root));
                var token = Assert.Single(AddInStore.FindAddIns(typeof(HostViews.IFileOperationProvider), root));
                // The add-in is activated in a separate AddInProcess at host security, so the test
                // works only through the HostViews types, such as HostViews.SourceFile.
                var provider = token.Activate<HostViews.IFileOperationProvider>(new AddInProcess(), AddInSecurityLevel.Host);
                // Initialize is called before any service is used through the host view.
                provider.Initialize(new TestInitializationContext());
                var frame = Assembly(out var bolt);

                var found = provider.FileReferenceService.GetReferences(new HostViews.SourceFile(frame), new Dictionary<string, string>());

                // The activation token must carry this UniqueId in the qualification data of its
                // add-in segment.
                Assert.Equal("{8373CCDD-82C6-4D9F-9430-FCB3F9CEC0DE}", token.QualificationData[System.AddIn.Pipeline.AddInSegmentType.AddIn]["UniqueId"]);
                Assert.Equal(bolt, Assert.Single(found.References).Path);
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }
    }
}
