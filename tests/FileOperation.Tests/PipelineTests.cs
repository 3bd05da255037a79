using System;
using System.AddIn.Hosting;
using System.AddIn.Pipeline;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;
using HostViews = JALVIREX.AddInFramework.FileOperationProviders.HostViews;

namespace FileOperation.Tests
{
    public class PipelineTests
    {
        private const string TestProviderId = "{5A0C1E3B-7D1F-4B7E-9E52-0C7D2A7B9F11}";

        [Fact]
        public void PipelineBuilderRebuildsTheStoreAndTheProviderIsFound()
        {
            var root = Pipeline.LayOut();

            Assert.Equal(0, Pipeline.RunPipelineBuilder(root));

            Assert.True(File.Exists(Path.Combine(root, "PipelineSegments.store")));
            var tokens = AddInStore.FindAddIns(typeof(HostViews.IFileOperationProvider), root);
            var token = Assert.Single(tokens);
            Assert.Equal("TestProvider", token.Name);
            Assert.Equal(TestProviderId, token.QualificationData[AddInSegmentType.AddIn]["UniqueId"]);
            Assert.Single(AddInStore.FindAddIns(typeof(HostViews.IFileOperationProviderConfiguration), root));
        }

        [Fact]
        public void PipelineBuilderAloneReadsTheSegmentsWithoutTheirDependencies()
        {
            var root = Pipeline.LayOut();
            // The builder with only what its own build ships: the host views the host adapters
            // need are in no segment.
            var tool = Path.Combine(root, "tool");
            Directory.CreateDirectory(tool);
            foreach (var file in new[] { "JALVIREX.Tools.PipelineBuilder.exe", "System.AddIn.dll", "Mono.Cecil.dll", "JALVIREX.Common.Utils.dll" })
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file), Path.Combine(tool, file));

            Assert.Equal(0, Pipeline.RunPipelineBuilder(root, tool));

            Assert.Single(AddInStore.FindAddIns(typeof(HostViews.IFileOperationProvider), root));
        }

        [Fact]
        public void ActivatedProviderGetsAndUpdatesReferencesThroughTheAdapterChain()
        {
            var root = Pipeline.LayOut();
            Assert.Empty(AddInStore.Rebuild(root));
            var token = AddInStore.FindAddIns(typeof(HostViews.IFileOperationProvider), root).Single();
            var process = new AddInProcess();

            var provider = token.Activate<HostViews.IFileOperationProvider>(process, AddInSecurityLevel.Host);
            provider.Initialize(new TestInitializationContext());
            var references = provider.FileReferenceService;
            references.SetProperties(new[] { new HostViews.ProviderProperty("TestProvider.Marker", Guid.NewGuid(), HostViews.PropertyDataType.String, "", true, false, "", "TestProvider.Marker", HostViews.PropertyDataType.String, false) }, new List<string> { "set" });

            var file = Path.Combine(root, "a.tref");
            File.WriteAllLines(file, new[] { "header", "ref:b.tref", "ref:c.tref" });
            var result = references.GetReferences(new HostViews.SourceFile(file), new Dictionary<string, string>());

            Assert.Null(result.Exception);
            Assert.Equal(new[] { "b.tref", "c.tref" }, result.References.Select(r => r.Path));
            Assert.Equal("set", result.ResultProperties.Single().Value);
            Assert.Equal(process.ProcessId, AddInController.GetAddInController(provider).AddInEnvironment.Process.ProcessId);

            var update = references.UpdateReferences(new HostViews.SourceFile(file), new[] { new HostViews.References.FileReferenceIn("1", "d.tref", null) }, new Dictionary<string, string>());
            Assert.Equal(HostViews.FileState.Updated, update.UpdatedReferences.Single().Status);
            Assert.Equal(new[] { "header", "ref:b.tref", "ref:d.tref" }, File.ReadAllLines(file));

            process.Shutdown();
            Assert.Equal(-1, process.ProcessId);
        }
    }
}
