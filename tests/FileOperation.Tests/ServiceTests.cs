using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using JALVIREX.Service.Contracts;
using Xunit;

namespace FileOperation.Tests
{
    /// <summary>
    /// The service's jobs, each through the client SDK's service API against the started service.
    /// </summary>
    [Collection("Service")]
    public class ServiceTests
    {
        private static readonly byte[] TestProviderId = new System.Guid("{5A0C1E3B-7D1F-4B7E-9E52-0C7D2A7B9F11}").ToByteArray();
        private static readonly byte[] MarkerPropertyId = new System.Guid("{0E4C7B52-2F0B-4D0C-9C3B-6A1D2E8F4B21}").ToByteArray();

        private readonly ServiceFixture _service;

        public ServiceTests(ServiceFixture service)
        {
            _service = service;
        }

        private GetReferencesResult GetReferences(string file)
        {
            var results = _service.Api.FileReferenceApi.GetReferences(file, new Dictionary<string, string>(), null, false);
            Assert.Equal(StatusCode.Completed, results.Status.Code);
            return Assert.Single(results.GetFileReferencesMap).ReferenceResult;
        }

        [Fact]
        public void GetReferencesReturnsTheProvidersReferences()
        {
            var file = _service.NewFile("header", "ref:b.tref", "ref:c.tref");

            var result = GetReferences(file);

            Assert.True(result.Success, result.Exception);
            Assert.Equal(new[] { "b.tref", "c.tref" }, result.FileReferences.Select(r => r.FullPath));
            Assert.Equal(TestProviderId, result.FileReferences[0].OperationProviderId);
        }

        [Fact]
        public void TheUploadsDefaultLookupGetsTheReferencesFromTheRunningService()
        {
            var file = _service.NewFile("header", "ref:b.tref");

            // The upload's default reference lookup, which hands on to the client framework's service (017).
            var lookup = new Autodesk.DataManagement.Client.Framework.Vault.Settings.UploadFilesSettings.UploadExtensibilityOptions.GetReferencesEventArgs(
                new Autodesk.DataManagement.Client.Framework.Currency.FilePathAbsolute(file));
            lookup.ExecuteDefaultBehavior();
            var result = lookup.GetReferencesResult;

            Assert.Empty(result.Errors);
            var reference = Assert.Single(result.References);
            Assert.Equal("b.tref", reference.Child);
            Assert.Null(reference.SourceApplication);
        }

        [Fact]
        public void AFileOfAnotherTypeFindsNoProvider()
        {
            var file = Path.ChangeExtension(_service.NewFile("ref:b.tref"), ".txt");
            File.WriteAllLines(file, new[] { "ref:b.tref" });

            var result = GetReferences(file);

            Assert.False(result.Success);
            Assert.Empty(result.FileReferences);
            Assert.Empty(result.FileReferenceProviderResults);
        }

        [Fact]
        public void GetReferencesGoesDownTheReferencedFilesWhenAskedTo()
        {
            var file = _service.NewFile("ref:b.tref");
            var child = Path.Combine(Path.GetDirectoryName(file), "b.tref");
            File.WriteAllLines(file, new[] { "ref:" + child });
            File.WriteAllLines(child, new[] { "ref:missing.tref" });

            var results = _service.Api.FileReferenceApi.GetReferences(file, null, new OperationCancellationToken { Id = System.Guid.NewGuid().ToString() }, true);

            Assert.Equal(new[] { file, child }, results.GetFileReferencesMap.Select(m => m.FileName));
            Assert.Empty(results.FailuresMap);
        }

        [Fact]
        public void UpdateReferencesRewritesTheReference()
        {
            var file = _service.NewFile("header", "ref:b.tref", "ref:c.tref");

            var result = _service.Api.FileReferenceApi.UpdateReferences(file, new[] { new FileReferenceIn { RefId = "1", Path = "d.tref" } }, null);

            Assert.True(result.Success, result.Exception);
            Assert.Equal(OperationStatus.Succeeded, result.UpdatedReferences.Single().Status);
            Assert.Equal(new[] { "header", "ref:b.tref", "ref:d.tref" }, File.ReadAllLines(file));
        }

        [Fact]
        public void GetFilePropertiesReturnsTheProvidersProperties()
        {
            var file = _service.NewFile("prop:Title=Hello");

            var result = _service.Api.FilePropertyApi.GetFileProperties(file, null);

            Assert.True(result.Success, result.Exception);
            var title = Assert.Single(result.FileProperties);
            Assert.Equal("Title", title.PropId);
            Assert.Equal("Hello", title.Value);
        }

        [Fact]
        public void UpdateFilePropertiesWritesTheValue()
        {
            var file = _service.NewFile("prop:Title=Hello");

            var result = _service.Api.FilePropertyApi.UpdateFileProperties(file,
                new[] { new FilePropertyIn { PropId = "Title", PropSetId = "test", PropertyDataType = DataTypeEnum.String, Value = "World" } }, null);

            Assert.True(result.Success, result.Exception);
            Assert.Equal(OperationStatus.Succeeded, result.UpdateFilePropertyProvidersResults.Single().UpdatedFileProperties.Single().Status);
            Assert.Equal(new[] { "prop:Title=World" }, File.ReadAllLines(file));
        }

        [Fact]
        public void PropertyDefinitionsComeFromTheProvider()
        {
            var file = _service.NewFile("prop:Title=Hello");

            var known = _service.Api.FilePropertyApi.GetFilePropertyDefinition(file, "Title", "test", DataTypeEnum.String);
            var unknown = _service.Api.FilePropertyApi.GetFilePropertyDefinition(file, "Title", "other", DataTypeEnum.String);
            var custom = _service.Api.FilePropertyApi.CreateCustomPropertyDefinition(file, "Note", DataTypeEnum.String);

            Assert.True(known.FilePropertyDefinitionProviderResults.Single().FilePropertyDefinition.IsDefined);
            Assert.False(string.IsNullOrEmpty(unknown.FilePropertyDefinitionProviderResults.Single().Exception));
            var note = custom.FilePropertyDefinitionProviderResults.Single().FilePropertyDefinition;
            Assert.Equal(new[] { "Note", "custom" }, new[] { note.PropId, note.PropSetId });
        }

        [Fact]
        public void ProvidersAreListedWithTheirConfiguration()
        {
            var provider = _service.Api.ConfigurationApi.GetAllProviders().Single(p => p.UniqueId.SequenceEqual(TestProviderId));

            Assert.Equal("Test provider", provider.DisplayName);
            Assert.Contains(".tref", provider.FileReferences.SupportedExtensions.Value);
            Assert.Equal(provider.DisplayName, _service.Api.ConfigurationApi.GetProvidersById(TestProviderId).DisplayName);
        }

        [Fact]
        public void ADisabledProviderIsNotAsked()
        {
            var file = _service.NewFile("ref:b.tref");
            var provider = _service.Api.ConfigurationApi.GetProvidersById(TestProviderId);

            provider.Enabled.Value = Status.False;
            Assert.True(_service.Api.ConfigurationApi.UpdateProvider(provider));
            var whileDisabled = GetReferences(file);
            provider.Enabled.Value = Status.True;
            Assert.True(_service.Api.ConfigurationApi.UpdateProvider(provider));

            Assert.False(whileDisabled.Success);
            Assert.Empty(whileDisabled.FileReferences);
            Assert.Equal(new[] { "b.tref" }, GetReferences(file).FileReferences.Select(r => r.FullPath));
        }

        [Fact]
        public void AProviderPropertyValueReachesTheProvider()
        {
            var marker = _service.Api.ConfigurationApi.GetAllProviderProperties().Single(p => p.Name == "TestProvider.Marker");
            Assert.Equal(MarkerPropertyId, marker.Id);

            Assert.True(_service.Api.ConfigurationApi.UpdateProviderPropertyValue(MarkerPropertyId, "blue"));
            var result = GetReferences(_service.NewFile("ref:b.tref"));

            Assert.Equal("blue", _service.Api.ConfigurationApi.GetProviderPropertyById(MarkerPropertyId).Value);
            Assert.Equal("blue", result.ResultPropertiesArray.Single(p => p.Name == "TestProvider.Marker").Value);
        }

        [Fact]
        public void ARunningDeepLookupCanBeCancelled()
        {
            // A chain of slow files: each takes a while and references the next.
            var file = _service.NewFile();
            var folder = Path.GetDirectoryName(file);
            var files = new[] { file }.Concat(Enumerable.Range(1, 20).Select(i => Path.Combine(folder, i + ".tref"))).ToArray();
            for (var i = 0; i < files.Length; i++)
            {
                File.WriteAllLines(files[i], i + 1 < files.Length ? new[] { "delay:200", "ref:" + files[i + 1] } : new[] { "delay:200" });
            }
            var token = new OperationCancellationToken { Id = System.Guid.NewGuid().ToString() };

            // The cancellation comes over a connection of its own, as from another caller.
            var canceller = new JALVIREX.Client.SDK.JalvirexWcfServiceApi();
            canceller.InitializeAsync(new JALVIREX.Service.Initializer.CoreInitSettings(_service.PipelineRoot, null, false, null)).Wait();

            var lookup = Task.Run(() => _service.Api.FileReferenceApi.GetReferences(file, null, token, true));
            var cancelled = false;
            for (var attempt = 0; attempt < 40 && !cancelled && !lookup.IsCompleted; attempt++)
            {
                Thread.Sleep(100);
                cancelled = canceller.CancelOperation(token).Status == CancellationStatusEnum.Success;
            }

            Assert.True(cancelled);
            Assert.Equal(StatusCode.Cancelled, lookup.Result.Status.Code);
        }

        [Fact]
        public void CancellingAnUnknownOperationReportsAnInvalidToken()
        {
            var result = _service.Api.CancelOperation(new OperationCancellationToken { Id = "no-such-operation" });

            Assert.Equal(CancellationStatusEnum.InvalidToken, result.Status);
        }
    }
}
