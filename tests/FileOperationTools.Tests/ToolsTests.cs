/*
 * Drives each test tool through its own code against the one service that the "Service" collection
 * fixture starts and shares: the generic provider templates, the harness view model, the composed
 * and tree plugins built on that harness, and the settings console client. Tests that touch files
 * get their own copy from NewFile, so file edits never leak between them. Provider configuration
 * is not reset between tests. The saved provider property, and the re-enabled provider with its
 * raised Instances count, stay in the service for the rest of the fixture's life. Plugin tests
 * call LoadProviders on the harness before handing it to the plugin.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using JALVIREX.Administration.SettingsConsole.Models;
using JALVIREX.Administration.SettingsConsole.Services;
using JALVIREX.SDK.UnitTest.ProviderTests;
using JALVIREX.Service.Contracts;
using JALVIREX.Service.Contracts.Configuration;
using JALVIREX.Testing.Common;
using JALVIREX.Testing.TestHarness.ViewModels;
using JALVIREX.Testing.TestPlugins.Composed.ViewModels;
using JALVIREX.Testing.TestPlugins.Core.Currency;
using JALVIREX.Testing.TestPlugins.Core.Data;
using Xunit;
using ProviderViews = JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;
using TreeViewModel = JALVIREX.Testing.TestPlugins.ReferencesTree.ViewModels.FileReferencesViewModel;

namespace FileOperationTools.Tests
{
    /// <summary>
    /// One test per job of the test tools, each through the tools' own code against the service
    /// started by the test base (part 130).
    /// </summary>
    [Collection("Service")]
    public class ToolsTests
    {
        /// <summary>
        /// Byte form of the provider's id from Guid.ToByteArray. It is matched against UniqueId
        /// with SequenceEqual because arrays compare by reference, and it is passed as is to
        /// GetProvidersById.
        /// </summary>
        private static readonly byte[] WireProviderId = new Guid("53c042f2-2fcf-41bb-abe9-9c720bf7169f").ToByteArray();

        /// <summary>
        /// Injected by xUnit; the same fixture instance serves every test class in the "Service"
        /// collection.
        /// </summary>
        private readonly ServiceFixture _service;

        public ToolsTests(ServiceFixture service)
        {
            _service = service;
        }

        [Fact]
        public void TheTestBaseStartsTheServiceOnce()
        {
            Assert.True(JalvirexApiHelper.IsJalvirexInitialized);
            Assert.Contains(JalvirexApiHelper.JalvirexApi.ConfigurationApi.GetAllProviders(), p => p.DisplayName == "AliasFOP");
            // A second start must fail. Wait wraps the task's fault in an AggregateException, so
            // the InvalidOperationException is looked for as its InnerException.
            var again = Assert.Throws<AggregateException>(() => JalvirexApiHelper.InitJalvirexAPI().Wait());
            Assert.IsType<InvalidOperationException>(again.InnerException);
        }

        [Fact]
        public void TheReferenceTemplateRunsOnAProvider()
        {
            // A header line, then one tab-separated REF line per reference holding its id and its
            // path.
            var file = _service.NewFile("car.wire", "HEADER", "REF\ta1\t/data/body.wire", "REF\tb2\t/data/wheel.wire");
            var template = new ProviderFileReferenceServiceTestTemplate<AliasFOP.Provider>();

            template.GetReferencesTest(file, new Dictionary<string, string>(), out var references, out var exception, out _);
            // Only the reference with id b2 is redirected. The expected file afterwards keeps the
            // header and the a1 line unchanged and rewrites just the path field of the b2 line.
            template.UpdateReferencesTest(file, new[] { new ProviderViews.References.FileReferenceIn("b2", "/new/wheel.wire", null) }, new Dictionary<string, string>(),
                out var updated, out _, out var updateException);

            // Assertions come after both calls, so a failed lookup is reported through the out
            // exception instead of stopping the test before the update runs.
            Assert.Null(exception);
            Assert.Equal(new[] { "/data/body.wire", "/data/wheel.wire" }, references.Select(r => r.Path));
            Assert.Null(updateException);
            Assert.Contains(updated, r => r.Reference.RefId == "b2");
            Assert.Equal(new[] { "HEADER", "REF\ta1\t/data/body.wire", "REF\tb2\t/new/wheel.wire" }, File.ReadAllLines(file));
        }

        [Fact]
        public void ThePropertyTemplateRunsOnAProvider()
        {
            // One property row follows the IFILTER marker line, with four tab-separated fields;
            // the test expects its last field to come back as the property named Title.
            var file = _service.NewFile("notes.ifl", "IFILTER", "{F29F85E0-4FF9-1068-AB91-08002B27B3D9}\t2\tString\tQuarterly notes");
            var template = new ProviderFilePropertyServiceTestTemplate<JALVIREX.AddIns.FileOperationProviders.IFilter.IFilterProvider>();

            template.GetFilePropertiesTest(file, null, out var properties, out var exception, out _);

            Assert.Null(exception);
            Assert.Equal("Quarterly notes", properties.Single(p => p.Name == "Title").Value);
            // Expecting no update support passes and expecting support throws, which pins this
            // provider as one that cannot update file properties.
            template.SupportUpdateTest(false);
            Assert.ThrowsAny<Exception>(() => template.SupportUpdateTest(true));
        }

        [Fact]
        public void TheHarnessListsProvidersAndEditsAProviderProperty()
        {
            var harness = new MainViewModel(_service.Api);

            // Providers and the FileOperationProperties list are read only after LoadProviders has
            // filled them.
            harness.LoadProviders();
            var marker = harness.FileOperationProperties.Properties.Single(p => p.Name == "IFilter.NotFound.ReturnBasicProperties");
            var saved = harness.FileOperationProperties.SaveProviderProperty(marker, "False");

            Assert.Contains(harness.Providers, p => p.DisplayName == "AliasFOP");
            Assert.True(saved);
            Assert.Equal("False", harness.GetProviderProperties()["IFilter.NotFound.ReturnBasicProperties"]);
            // Reading the property back by Id straight from the configuration API shows the save
            // reached the service, not only the harness's own view of it. The value stays saved
            // for later tests.
            Assert.Equal("False", _service.Api.ConfigurationApi.GetProviderPropertyById(marker.Id).Value);
        }

        [Fact]
        public void TheComposedPluginListsAndUpdatesTheReferencesOfAFile()
        {
            var file = _service.NewFile("car.wire", "HEADER", "REF\ta1\t/data/body.wire", "REF\tb2\t/data/wheel.wire");
            var harness = new MainViewModel(_service.Api);
            harness.LoadProviders();
            var plugin = new ComposedReferencesViewModel(harness, _service.Api);

            // Result blocks until the file's references are loaded into ComposedReferences.
            var result = plugin.SetFileAsync(file).Result;
            // Paths are copied to an array before the edit below, since the row objects themselves
            // are changed afterwards.
            var listed = plugin.ComposedReferences.Select(r => r.Path).ToArray();
            var second = plugin.ComposedReferences.Single(r => r.Path == "/data/wheel.wire");
            second.Path = "/new/wheel.wire";
            // The row is flagged QueueForUpdate alongside its new path; the save command is then
            // expected to write it to the file.
            second.Status = StatusEnum.QueueForUpdate;
            plugin.SaveAllEditedItems.Execute(null);
            // The save may finish after Execute returns, so the file is polled up to 100 times at
            // 100 ms, about 10 seconds. On timeout the loop just ends and the assertion below
            // reports the mismatch.
            for (var i = 0; i < 100 && !File.ReadAllLines(file).Contains("REF\tb2\t/new/wheel.wire"); i++)
                Thread.Sleep(100);

            Assert.Equal(ResultStatus.Success, result.Status);
            Assert.Equal(new[] { "/data/body.wire", "/data/wheel.wire" }, listed);
            Assert.Equal(new[] { "HEADER", "REF\ta1\t/data/body.wire", "REF\tb2\t/new/wheel.wire" }, File.ReadAllLines(file));
        }

        [Fact]
        public void TheComposedPluginMarksEverySavedReferenceUpdated()
        {
            var file = _service.NewFile("car.wire", "HEADER", "REF\ta1\t/data/body.wire", "REF\tb2\t/data/wheel.wire");
            var harness = new MainViewModel(_service.Api);
            harness.LoadProviders();
            var plugin = new ComposedReferencesViewModel(harness, _service.Api);
            plugin.SetFileAsync(file).Wait();
            foreach (var row in plugin.ComposedReferences)
            {
                // For example, /data/body.wire becomes /new/body.wire; both rows are changed and
                // queued.
                row.Path = row.Path.Replace("/data/", "/new/");
                row.Status = StatusEnum.QueueForUpdate;
            }

            plugin.SaveAllEditedItems.Execute(null);
            // Polls for at most about 10 seconds until every row reports UpdateComplete. The
            // assertion then checks both rows, in order.
            for (var i = 0; i < 100 && plugin.ComposedReferences.Any(r => r.Status != StatusEnum.UpdateComplete); i++)
                Thread.Sleep(100);

            Assert.Equal(new[] { StatusEnum.UpdateComplete, StatusEnum.UpdateComplete }, plugin.ComposedReferences.Select(r => r.Status).ToArray());
        }

        [Fact]
        public void TheTreePluginShowsAllLevelsOfAFile()
        {
            // NewFile is called with no lines, so car.wire starts empty. It is overwritten next
            // with a single reference to body.wire in the same folder.
            var file = _service.NewFile("car.wire");
            var child = Path.Combine(Path.GetDirectoryName(file), "body.wire");
            File.WriteAllLines(file, new[] { "REF\ta1\t" + child });
            // The second level points at a path that does not exist, so the tree must list a
            // missing leaf and still load with Success.
            File.WriteAllLines(child, new[] { "REF\tb1\t/data/missing.wire" });
            var harness = new MainViewModel(_service.Api);
            harness.LoadProviders();
            var plugin = new TreeViewModel(harness, _service.Api);

            // Each load takes a cancellation token with a fresh Id.
            var result = plugin.SetFileAsync(file, new OperationCancellationToken { Id = Guid.NewGuid().ToString() }).Result;

            Assert.Equal(ResultStatus.Success, result.Status);
            Assert.Contains(plugin.FileReferences, r => r.Path == child);
            Assert.Contains(plugin.FileReferences, r => r.Path == "/data/missing.wire");
        }

        [Fact]
        public void TheSettingsConsoleListsEnablesAndConfiguresProviders()
        {
            var client = new ConfigurationServiceClient();
            // The console client lists providers on its own; the wanted one is picked by comparing
            // UniqueId byte by byte.
            var config = client.GetAllProvidersAsync().Result.Single(p => p.UniqueId.SequenceEqual(WireProviderId));
            var provider = new ProviderInfo(config);
            // Each UpdateEvent pushes the whole changed configuration to the service. The Enabled
            // assignments below are therefore saved as they happen, which lets whileDisabled be
            // read right after the first one.
            provider.UpdateEvent += sender => client.UpdateProvider(((ProviderInfo)sender).ProviderConfiguration);

            provider.Enabled = new EnabledStatusConfig { Value = Status.False };
            var whileDisabled = _service.Api.ConfigurationApi.GetProvidersById(WireProviderId).Enabled.Value;
            provider.Enabled = new EnabledStatusConfig { Value = Status.True };
            // Wraps the same Instances object held in ProviderConfiguration, so setting its Value
            // string changes what UpdateProvider sends.
            var instances = new ProviderIntegerCfg("Instances", new ConfigDescriptionAttribute("Instances"), provider.ProviderConfiguration.Instances,
                ConfigSectionUtils.GetConfigSectionInfo(ConfigSectionEnum.General));
            // If Instances was 2, Value becomes "3", and the saved provider is expected to report
            // 3.
            instances.Value = (provider.ProviderConfiguration.Instances.Value + 1).ToString();
            // The configuration with the raised Instances is sent explicitly, and UpdateProvider
            // must return true.
            Assert.True(client.UpdateProvider(provider.ProviderConfiguration));

            Assert.Equal("AliasFOP", provider.ProviderName);
            Assert.Equal(Status.False, whileDisabled);
            var saved = _service.Api.ConfigurationApi.GetProvidersById(WireProviderId);
            Assert.Equal(Status.True, saved.Enabled.Value);
            Assert.Equal(int.Parse(instances.Value), saved.Instances.Value);
        }
    }
}
