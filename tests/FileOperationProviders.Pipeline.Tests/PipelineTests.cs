/*
 * Tests the deployed providers the way the service reaches them. Each PipelineTests test gets its
 * own full layout of every provider and deletes it in Dispose. Each test rebuilds the add-in
 * store, finds tokens by host view, activates providers in an external AddInProcess, initializes
 * them, and calls them through the adapter chain. One test goes through the core's
 * FileOperationManager instead. NamedLockTests and FilePropertyContractTests exercise core locking
 * and the cross-boundary property contract directly, without a pipeline.
 */
using System;
using System.AddIn.Hosting;
using System.AddIn.Pipeline;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using JALVIREX.Core;
using JALVIREX.Logger;
using Xunit;
using HostViews = JALVIREX.AddInFramework.FileOperationProviders.HostViews;
using Contracts = JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties;

namespace FileOperationProviders.Pipeline.Tests
{
    // The providers deployed into a pipeline folder and reached the way the service reaches them:
    // found in the add-in store, activated, and called through the host view and the adapters.
    public class PipelineTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so this initializer deploys a fresh pipeline
        /// folder for every test.
        /// </summary>
        private readonly string _root = Pipeline.LayOut();

        public void Dispose()
        {
            Directory.Delete(_root, true);
        }

        [Fact]
        public void EveryDeployedProviderIsFoundWithItsIdAndConfiguration()
        {
            var root = _root;
            // Rebuild returns its warnings, and an empty list means every segment and add-in was
            // accepted. The store is rebuilt before FindAddIns reads it.
            Assert.Empty(AddInStore.Rebuild(root));

            var providers = AddInStore.FindAddIns(typeof(HostViews.IFileOperationProvider), root);
            var configurations = AddInStore.FindAddIns(typeof(HostViews.IFileOperationProviderConfiguration), root);

            Assert.Equal(Pipeline.Providers.Length, providers.Count);
            Assert.Equal(Pipeline.Providers.Length, configurations.Count);
            // Guid.Parse throws on a missing or malformed UniqueId, which fails the test for that
            // provider.
            Assert.All(providers, t => Guid.Parse(t.QualificationData[AddInSegmentType.AddIn]["UniqueId"]));
        }

        [Fact]
        public void ActivatedNativeProviderUpdatesReferencesThroughTheAdapterChain()
        {
            var root = _root;
            Assert.Empty(AddInStore.Rebuild(root));
            var token = AddInStore.FindAddIns(typeof(HostViews.IFileOperationProvider), root).Single(t => t.Name == "AliasFOP");
            // The provider runs in a separate process, so every call below crosses the host view,
            // the contract and the provider adapter. Shutdown ends that process.
            var process = new AddInProcess();
            var provider = token.Activate<HostViews.IFileOperationProvider>(process, AddInSecurityLevel.Host);
            // Providers are initialized before any service call.
            provider.Initialize(new TestInitializationContext());
            var file = Path.Combine(root, "car.wire");
            File.WriteAllLines(file, new[] { "HEADER", "REF\ta1\t/old/body.wire" });

            var found = provider.FileReferenceService.GetReferences(new HostViews.SourceFile(file), new Dictionary<string, string>());
            var updated = provider.FileReferenceService.UpdateReferences(new HostViews.SourceFile(file),
                new[] { new HostViews.References.FileReferenceIn("a1", "/new/body.wire", null) }, new Dictionary<string, string>());

            // The lookup runs before the update, so it still sees the old path.
            Assert.Equal("/old/body.wire", found.References.Single().Path);
            Assert.Null(updated.Exception);
            Assert.Equal(new[] { "HEADER", "REF\ta1\t/new/body.wire" }, File.ReadAllLines(file));
            process.Shutdown();
        }

        [Fact]
        public void EachActivatedProviderReadsItsPropertyMapFromItsOwnFolderAndSettings()
        {
            Assert.Empty(AddInStore.Rebuild(_root));
            var tokens = AddInStore.FindAddIns(typeof(HostViews.IFileOperationProvider), _root);
            var process = new AddInProcess();
            // Another provider reads a file first: the mail provider must still see its own folder.
            var filter = tokens.Single(t => t.Name.Contains("IFilter")).Activate<HostViews.IFileOperationProvider>(process, AddInSecurityLevel.Host);
            filter.Initialize(new TestInitializationContext());
            filter.FilePropertyService.GetFileProperties(new HostViews.SourceFile(Path.Combine(_root, "none.txt")), new Dictionary<string, string>());
            var mail = tokens.Single(t => t.Name.Contains("Outlook")).Activate<HostViews.IFileOperationProvider>(process, AddInSecurityLevel.Host);
            mail.Initialize(new TestInitializationContext());
            var file = Path.Combine(_root, "offer.msg");
            // Header lines, a blank line, then the body. The subject header is expected back as
            // the "Subject" property.
            File.WriteAllLines(file, new[] { "Subject: Offer", "", "body" });

            var result = mail.FilePropertyService.GetFileProperties(new HostViews.SourceFile(file), new Dictionary<string, string>());

            Assert.Null(result.Exception);
            Assert.Equal("Offer", result.FileProperties.Single(p => p.PropId == "Subject").Value);
            process.Shutdown();
        }

        [Fact]
        public void TheCoreRoutesAFileToItsProviderAmongAllDeployed()
        {
            var root = _root;
            Assert.Empty(AddInStore.Rebuild(root));
            // The log configuration is built and set before FileOperationManager.Initialize, and
            // the manager is then used through its static Instance.
            var log = JalvirexRollingLogConfiguration.CreateConfgurationFromFile(null, null);
            JalvirexRollingLog.SetConfguration(log);
            FileOperationManager.Initialize(new InitializationSettings(root, null, false, log, Path.Combine(root, "FileOperationsSystemConfig.xml")), null);
            // The .pwi extension must lead the core to the one deployed provider that handles it
            // among all twelve, and that provider must return the single reference.
            var file = Path.Combine(root, "probe.pwi");
            File.WriteAllLines(file, new[] { "PWI", "REF\tcad1\t/data/part.igs" });

            var result = FileOperationManager.Instance.References.GetReferences(file, null);

            Assert.True(result.Success, result.Exception?.ToString());
            Assert.Equal("/data/part.igs", Assert.Single(result.FileReferences).FullPath);
        }

        [Fact]
        public void OfficeOpenXmlProviderWritesAndReadsTheCoreAndCustomParts()
        {
            Assert.Empty(AddInStore.Rebuild(_root));
            var process = new AddInProcess();
            // Selected by a token name containing "Open XML", which differs from the provider's
            // folder name.
            var provider = AddInStore.FindAddIns(typeof(HostViews.IFileOperationProvider), _root).Single(t => t.Name.Contains("Open XML"))
                .Activate<HostViews.IFileOperationProvider>(process, AddInSecurityLevel.Host);
            provider.Initialize(new TestInitializationContext());
            var file = Path.Combine(_root, "memo.docx");
            // A valid package with a Title exists before the update, and disposing the package
            // writes it to disk.
            using (var package = System.IO.Packaging.Package.Open(file, FileMode.Create))
                package.PackageProperties.Title = "Memo";
            var summary = "{F29F85E0-4FF9-1068-AB91-08002B27B3D9}";
            var custom = "{D5CDD505-2E9C-101B-9397-08002B2CF9AE}";

            // Numeric id "2" goes to the summary set and the name "Owner" to the custom set. The
            // read that follows checks both survived in the file.
            var updated = provider.FilePropertyService.UpdateFileProperties(new HostViews.SourceFile(file), new[]
            {
                new HostViews.FileProperties.FilePropertyIn("2", summary, HostViews.FileProperties.DataTypeEnum.String, "Memo B"),
                new HostViews.FileProperties.FilePropertyIn("Owner", custom, HostViews.FileProperties.DataTypeEnum.String, "Ada"),
            }, new Dictionary<string, string>());
            var read = provider.FilePropertyService.GetFileProperties(new HostViews.SourceFile(file), new Dictionary<string, string>());

            Assert.Null(updated.Exception);
            Assert.Equal("Memo B", read.FileProperties.Single(p => p.PropSetId == summary && p.PropId == "2").Value);
            Assert.Equal("Ada", read.FileProperties.Single(p => p.PropSetId == custom && p.PropId == "Owner").Value);
            process.Shutdown();
        }
    }

    // The core's per-name locks, taken as its operation manager takes them around a provider call.
    public class NamedLockTests
    {
        [Fact]
        public void CallersOfOneNameNeverOverlap()
        {
            var locks = new JALVIREX.Core.Common.NamedLockManager();
            int inside = 0, overlaps = 0;
            // Four threads each take the lock for the same name 200000 times. inside counts the
            // threads within the guarded block.
            var threads = Enumerable.Range(0, 4).Select(_ => new System.Threading.Thread(() =>
            {
                for (int i = 0; i < 200000; i++)
                {
                    JALVIREX.Core.Common.NamedLock namedLock;
                    // The assignment makes the returned object both the monitor and the disposed
                    // lock. Because using sits inside the lock statement, Dispose runs before the
                    // monitor is released.
                    lock (namedLock = locks.GetLock("plan.dwg"))
                    using (namedLock)
                    {
                        // Any count other than 1 after the increment means a second thread was
                        // inside at the same moment.
                        if (System.Threading.Interlocked.Increment(ref inside) != 1)
                            System.Threading.Interlocked.Increment(ref overlaps);
                        System.Threading.Interlocked.Decrement(ref inside);
                    }
                }
            })).ToList();
            threads.ForEach(t => t.Start());
            threads.ForEach(t => t.Join());
            Assert.Equal(0, overlaps);
        }

        [Fact]
        public void ALockReleasedTwiceLeavesTheNewerLockOfItsName()
        {
            var locks = new JALVIREX.Core.Common.NamedLockManager();
            var first = locks.GetLock("plan.dwg");
            // After the first lock is released, the manager hands out a new object for the name,
            // and the first is then released a second time.
            first.Dispose();
            var second = locks.GetLock("plan.dwg");

            first.Dispose();

            // The stale second release must leave the newer lock registered under the name.
            Assert.Same(second, locks.GetLock("plan.dwg"));
        }
    }

    // The property contract that crosses the add-in boundary.
    public class FilePropertyContractTests
    {
        [Fact]
        public void PropertiesReadTwiceWithTheSameDateAreEqual()
        {
            var read = new DateTime(2024, 3, 1);
            // Each call builds a new FileProperty with identical arguments, including the same
            // DateTime value boxed as object.
            Func<object, Contracts.FileProperty> property = value => new Contracts.FileProperty("12", "{F29F85E0-4FF9-1068-AB91-08002B27B3D9}",
                Contracts.DataTypeEnum.DateTime, value, "Created", "Created", Contracts.ReadWriteEnum.Read, false, false,
                Contracts.ClassificationEnum.Standard, null, null, "provider", true);

            // The two instances are built separately, so == can only hold if the contract type
            // defines an equality operator that compares values.
            Assert.True(property(read) == property(read));
        }
    }
}
