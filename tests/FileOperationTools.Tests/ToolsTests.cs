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
using TestProvider = FileOperation.TestProvider.TestProvider;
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
        private static readonly byte[] TestProviderId = new Guid("{5A0C1E3B-7D1F-4B7E-9E52-0C7D2A7B9F11}").ToByteArray();

        private readonly ServiceFixture _service;

        public ToolsTests(ServiceFixture service)
        {
            _service = service;
        }

        [Fact]
        public void TheTestBaseStartsTheServiceOnce()
        {
            Assert.True(JalvirexApiHelper.IsJalvirexInitialized);
            Assert.Contains(JalvirexApiHelper.JalvirexApi.ConfigurationApi.GetAllProviders(), p => p.DisplayName == "Test provider");
            var again = Assert.Throws<AggregateException>(() => JalvirexApiHelper.InitJalvirexAPI().Wait());
            Assert.IsType<InvalidOperationException>(again.InnerException);
        }

        [Fact]
        public void TheReferenceTemplateRunsOnAProvider()
        {
            var file = _service.NewFile("header", "ref:b.tref", "ref:c.tref");
            var template = new ProviderFileReferenceServiceTestTemplate<TestProvider>();

            template.GetReferencesTest(file, new Dictionary<string, string>(), out var references, out var exception, out _);
            template.UpdateReferencesTest(file, new[] { new ProviderViews.References.FileReferenceIn("1", "d.tref", null) }, new Dictionary<string, string>(),
                out var updated, out _, out var updateException);

            Assert.Null(exception);
            Assert.Equal(new[] { "b.tref", "c.tref" }, references.Select(r => r.Path));
            Assert.Null(updateException);
            Assert.Equal(ProviderViews.FileState.Updated, updated.Single().Status);
            Assert.Equal(new[] { "header", "ref:b.tref", "ref:d.tref" }, File.ReadAllLines(file));
        }

        [Fact]
        public void ThePropertyTemplateRunsOnAProvider()
        {
            var file = _service.NewFile("prop:Title=Hello");
            var template = new ProviderFilePropertyServiceTestTemplate<TestProvider>();

            template.GetFilePropertiesTest(file, null, out var properties, out var exception, out _);

            Assert.Null(exception);
            Assert.Equal("Hello", properties.Single().Value);
            template.SupportUpdateTest(true);
            Assert.ThrowsAny<Exception>(() => template.SupportUpdateTest(false));
        }

        [Fact]
        public void TheHarnessListsProvidersAndEditsAProviderProperty()
        {
            var harness = new MainViewModel(_service.Api);

            harness.LoadProviders();
            var marker = harness.FileOperationProperties.Properties.Single(p => p.Name == "TestProvider.Marker");
            var saved = harness.FileOperationProperties.SaveProviderProperty(marker, "green");

            Assert.Contains(harness.Providers, p => p.DisplayName == "Test provider");
            Assert.True(saved);
            Assert.Equal("green", harness.GetProviderProperties()["TestProvider.Marker"]);
            Assert.Equal("green", _service.Api.ConfigurationApi.GetProviderPropertyById(marker.Id).Value);
        }

        [Fact]
        public void TheComposedPluginListsAndUpdatesTheReferencesOfAFile()
        {
            var file = _service.NewFile("header", "ref:b.tref", "ref:c.tref");
            var harness = new MainViewModel(_service.Api);
            harness.LoadProviders();
            var plugin = new ComposedReferencesViewModel(harness, _service.Api);

            var result = plugin.SetFileAsync(file).Result;
            var listed = plugin.ComposedReferences.Select(r => r.Path).ToArray();
            var second = plugin.ComposedReferences.Single(r => r.Path == "c.tref");
            second.Path = "d.tref";
            second.Status = StatusEnum.QueueForUpdate;
            plugin.SaveAllEditedItems.Execute(null);
            for (var i = 0; i < 100 && !File.ReadAllLines(file).Contains("ref:d.tref"); i++)
                Thread.Sleep(100);

            Assert.Equal(ResultStatus.Success, result.Status);
            Assert.Equal(new[] { "b.tref", "c.tref" }, listed);
            Assert.Contains("TestProvider.Marker", result.ResultProperties.Keys);
            Assert.Equal(new[] { "header", "ref:b.tref", "ref:d.tref" }, File.ReadAllLines(file));
        }

        [Fact]
        public void TheTreePluginShowsAllLevelsOfAFile()
        {
            var file = _service.NewFile();
            var child = Path.Combine(Path.GetDirectoryName(file), "b.tref");
            File.WriteAllLines(file, new[] { "ref:" + child });
            File.WriteAllLines(child, new[] { "ref:missing.tref" });
            var harness = new MainViewModel(_service.Api);
            harness.LoadProviders();
            var plugin = new TreeViewModel(harness, _service.Api);

            var result = plugin.SetFileAsync(file, new OperationCancellationToken { Id = Guid.NewGuid().ToString() }).Result;

            Assert.Equal(ResultStatus.Success, result.Status);
            Assert.Contains(plugin.FileReferences, r => r.Path == child);
            Assert.Contains(plugin.FileReferences, r => r.Path == "missing.tref");
        }

        [Fact]
        public void TheSettingsConsoleListsEnablesAndConfiguresProviders()
        {
            var client = new ConfigurationServiceClient();
            var config = client.GetAllProvidersAsync().Result.Single(p => p.UniqueId.SequenceEqual(TestProviderId));
            var provider = new ProviderInfo(config);
            provider.UpdateEvent += sender => client.UpdateProvider(((ProviderInfo)sender).ProviderConfiguration);

            provider.Enabled = new EnabledStatusConfig { Value = Status.False };
            var whileDisabled = _service.Api.ConfigurationApi.GetProvidersById(TestProviderId).Enabled.Value;
            provider.Enabled = new EnabledStatusConfig { Value = Status.True };
            var instances = new ProviderIntegerCfg("Instances", new ConfigDescriptionAttribute("Instances"), provider.ProviderConfiguration.Instances,
                ConfigSectionUtils.GetConfigSectionInfo(ConfigSectionEnum.General));
            instances.Value = (provider.ProviderConfiguration.Instances.Value + 1).ToString();
            Assert.True(client.UpdateProvider(provider.ProviderConfiguration));

            Assert.Equal("Test provider", provider.ProviderName);
            Assert.Equal(Status.False, whileDisabled);
            var saved = _service.Api.ConfigurationApi.GetProvidersById(TestProviderId);
            Assert.Equal(Status.True, saved.Enabled.Value);
            Assert.Equal(int.Parse(instances.Value), saved.Instances.Value);
        }
    }
}
