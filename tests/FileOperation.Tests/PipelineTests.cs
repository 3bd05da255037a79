/*
 * Checks that the pipeline builder tool, copied alone into a folder with only the files its own
 * build ships, rebuilds the add-in store of a laid-out pipeline. The resulting store must yield
 * exactly one file operation provider and one provider configuration.
 */
using System;
using System.AddIn.Hosting;
using System.AddIn.Pipeline;
using System.IO;
using FileOperationProviders.Pipeline.Tests;
using Xunit;
using HostViews = JALVIREX.AddInFramework.FileOperationProviders.HostViews;

namespace FileOperation.Tests
{
    public class PipelineTests
    {
        [Fact]
        public void PipelineBuilderAloneRebuildsTheStoreAndTheProviderIsFound()
        {
            var root = Pipeline.LayOut("AliasFOP");
            // The builder with only what its own build ships: the host views the host adapters
            // need are in no segment.
            var tool = Path.Combine(root, "tool");
            Directory.CreateDirectory(tool);
            // Only these four files sit beside the builder, so the run shows it needs nothing else
            // from the test's base directory.
            foreach (var file in new[] { "JALVIREX.Tools.PipelineBuilder.exe", "System.AddIn.dll", "Mono.Cecil.dll", "JALVIREX.Common.Utils.dll" })
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file), Path.Combine(tool, file));

            // The builder must exit with 0 before the store file and the add-in lookups are
            // checked.
            Assert.Equal(0, Pipeline.RunBuilder(root, Path.Combine(tool, "JALVIREX.Tools.PipelineBuilder.exe")));

            Assert.True(File.Exists(Path.Combine(root, "PipelineSegments.store")));
            var token = Assert.Single(AddInStore.FindAddIns(typeof(HostViews.IFileOperationProvider), root));
            Assert.Equal("AliasFOP", token.Name);
            // The add-in's UniqueId qualification data must match this fixed string.
            Assert.Equal("53c042f2-2fcf-41bb-abe9-9c720bf7169f", token.QualificationData[AddInSegmentType.AddIn]["UniqueId"]);
            Assert.Single(AddInStore.FindAddIns(typeof(HostViews.IFileOperationProviderConfiguration), root));
            // The folder is removed only when every assertion before it passes, since a failing
            // assertion throws first.
            Directory.Delete(root, true);
        }
    }
}
