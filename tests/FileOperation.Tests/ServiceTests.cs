/*
 * Drives the started service end to end through the fixture's one client connection. Each test
 * writes its input under the pipeline folder with NewFile, calls the reference, property,
 * configuration or cancellation API, then checks the returned result or the rewritten file. All
 * tests in the "Service" collection share one fixture, so they share one service and its provider
 * configuration, and xUnit runs them one after another. The tests that switch a provider off or
 * change a provider property switch it back before checking anything. The cancellation test adds a
 * second connection of its own.
 */
using System.Collections.Generic;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using JALVIREX.Service.Contracts;
using Xunit;

namespace FileOperation.Tests
{
    /// <summary>
    /// The service's jobs, each through the client SDK's service API against the started service
    /// and its providers.
    /// </summary>
    [Collection("Service")]
    public class ServiceTests
    {
        /// <summary>
        /// Byte form of the wire provider's id. It is compared element by element with the ids the
        /// service returns, by SequenceEqual when selecting the provider and by Assert.Equal on the
        /// arrays.
        /// </summary>
        private static readonly byte[] WireProviderId = new System.Guid("53c042f2-2fcf-41bb-abe9-9c720bf7169f").ToByteArray();
        /// <summary>
        /// Id of the provider property that AProviderPropertyValueReachesTheProvider sets to
        /// "False" and back to "True".
        /// </summary>
        private static readonly byte[] ReturnBasicPropertiesId = new System.Guid("{B1F3A244-CB3D-432C-9260-2A16B0F9DB7D}").ToByteArray();
        /// <summary>
        /// Property set ids are compared as strings with == in the assertions, so the braces and
        /// letter case must match what the provider returns.
        /// </summary>
        private const string SummarySet = "{F29F85E0-4FF9-1068-AB91-08002B27B3D9}";
        private const string CustomSet = "{D5CDD505-2E9C-101B-9397-08002B2CF9AE}";

        private readonly ServiceFixture _service;

        public ServiceTests(ServiceFixture service)
        {
            _service = service;
        }

        /// <summary>
        /// Runs a plain lookup: an empty property dictionary, no cancellation token and false for
        /// the last flag. It requires the overall status to be Completed and exactly one file in
        /// the map, since Assert.Single fails on none or several. The overall status can be
        /// Completed while the file's own result reports Success false, as in
        /// ADisabledProviderIsNotAsked.
        /// </summary>
        private GetReferencesResult GetReferences(string file)
        {
            var results = _service.Api.FileReferenceApi.GetReferences(file, new Dictionary<string, string>(), null, false);
            Assert.Equal(StatusCode.Completed, results.Status.Code);
            return Assert.Single(results.GetFileReferencesMap).ReferenceResult;
        }

        [Fact]
        public void GetReferencesReturnsTheProvidersReferences()
        {
            // Lines after the header are tab-separated as REF, ref id and path. The expected paths
            // below follow the order of the lines in the file.
            var file = _service.NewFile("car.wire", "HEADER", "REF\ta1\t/data/body.wire", "REF\tb2\t/data/wheel.wire");

            var result = GetReferences(file);

            Assert.True(result.Success, result.Exception);
            Assert.Equal(new[] { "/data/body.wire", "/data/wheel.wire" }, result.FileReferences.Select(r => r.FullPath));
            Assert.Equal(WireProviderId, result.FileReferences[0].OperationProviderId);
        }

        [Fact]
        public void TheUploadsDefaultLookupFollowsTheReferencesThroughTheRunningService()
        {
            // Builds a two-level chain: car.wire points at body.wire, an absolute path in the same
            // fresh folder, and body.wire points at /data/missing.wire, which does not exist.
            var file = _service.NewFile("car.wire");
            var child = Path.Combine(Path.GetDirectoryName(file), "body.wire");
            File.WriteAllLines(file, new[] { "REF\ta1\t" + child });
            File.WriteAllLines(child, new[] { "REF\tb1\t/data/missing.wire" });

            // The upload's default reference lookup, which hands on to the client framework's service (017).
            var lookup = new Autodesk.DataManagement.Client.Framework.Vault.Settings.UploadFilesSettings.UploadExtensibilityOptions.GetReferencesEventArgs(
                new Autodesk.DataManagement.Client.Framework.Currency.FilePathAbsolute(file));
            // Runs the default lookup synchronously, which fills GetReferencesResult. The
            // assertions then show that it followed the existing child and still listed the
            // missing grandchild with no errors.
            lookup.ExecuteDefaultBehavior();
            var result = lookup.GetReferencesResult;

            Assert.Empty(result.Errors);
            Assert.Equal(new[] { child, "/data/missing.wire" }, result.References.Select(r => r.Child));
            Assert.Null(result.References[0].SourceApplication);
        }

        [Fact]
        public void UpdateReferencesRewritesTheReference()
        {
            var file = _service.NewFile("car.wire", "HEADER", "REF\ta1\t/old/body.wire");

            // The reference is matched by its RefId "a1". Only the path field of that line
            // changes, while the header and the line's layout are kept, as the next assertion
            // checks.
            var result = _service.Api.FileReferenceApi.UpdateReferences(file, new[] { new FileReferenceIn { RefId = "a1", Path = "/new/body.wire" } }, null);

            Assert.True(result.Success, result.Exception);
            Assert.Equal(new[] { "HEADER", "REF\ta1\t/new/body.wire" }, File.ReadAllLines(file));
        }

        [Fact]
        public void UpdatedFilePropertiesAreReadBack()
        {
            // The file is written as a valid package with a Title before any update. Disposing the
            // package writes it to disk before the service opens it.
            var file = _service.NewFile("memo.docx");
            using (var package = Package.Open(file, FileMode.Create))
                package.PackageProperties.Title = "Memo";

            // Writes one property by numeric id "2" in the summary set and one by name "Owner" in
            // the custom set. The second call reads them back to show that the update reached the
            // file.
            var updated = _service.Api.FilePropertyApi.UpdateFileProperties(file, new[]
            {
                new FilePropertyIn { PropId = "2", PropSetId = SummarySet, PropertyDataType = DataTypeEnum.String, Value = "Memo B" },
                new FilePropertyIn { PropId = "Owner", PropSetId = CustomSet, PropertyDataType = DataTypeEnum.String, Value = "Ada" },
            }, null);
            var read = _service.Api.FilePropertyApi.GetFileProperties(file, null);

            Assert.True(updated.Success, updated.Exception);
            Assert.True(read.Success, read.Exception);
            Assert.Equal("Memo B", read.FileProperties.Single(p => p.PropSetId == SummarySet && p.PropId == "2").Value);
            Assert.Equal("Ada", read.FileProperties.Single(p => p.PropSetId == CustomSet && p.PropId == "Owner").Value);
        }

        [Fact]
        public void PropertyDefinitionsComeFromTheProvidersPropertyMap()
        {
            var file = _service.NewFile("memo.docx");

            var title = _service.Api.FilePropertyApi.GetFilePropertyDefinition(file, "2", SummarySet, DataTypeEnum.String);
            // A set id outside the provider's property map does not make the call throw. It gives
            // a per-provider result that carries an exception message.
            var unmapped = _service.Api.FilePropertyApi.GetFilePropertyDefinition(file, "2", "{00000000-0000-0000-0000-000000000001}", DataTypeEnum.String);
            // A custom definition created by name is expected to land in the custom property set.
            var custom = _service.Api.FilePropertyApi.CreateCustomPropertyDefinition(file, "Owner", DataTypeEnum.String);

            Assert.Equal("Title", title.FilePropertyDefinitionProviderResults.Single().FilePropertyDefinition.DisplayName);
            Assert.False(string.IsNullOrEmpty(unmapped.FilePropertyDefinitionProviderResults.Single().Exception));
            Assert.Equal(CustomSet, custom.FilePropertyDefinitionProviderResults.Single().FilePropertyDefinition.PropSetId);
        }

        [Fact]
        public void ProvidersAreListedWithTheirConfiguration()
        {
            // Single fails unless exactly one listed provider carries the wire provider's id.
            var provider = _service.Api.ConfigurationApi.GetAllProviders().Single(p => p.UniqueId.SequenceEqual(WireProviderId));

            Assert.Equal("AliasFOP", provider.DisplayName);
            Assert.Contains(".wire", provider.FileReferences.SupportedExtensions.Value);
            Assert.Equal(provider.DisplayName, _service.Api.ConfigurationApi.GetProvidersById(WireProviderId).DisplayName);
        }

        [Fact]
        public void ADisabledProviderIsNotAsked()
        {
            var file = _service.NewFile("car.wire", "REF\ta1\t/data/body.wire");
            var provider = _service.Api.ConfigurationApi.GetProvidersById(WireProviderId);

            // Enabled is a wrapper whose Value is changed in place and then sent with
            // UpdateProvider. The provider is turned back on before any result is checked, so the
            // shared service is left with it enabled for later tests.
            provider.Enabled.Value = Status.False;
            Assert.True(_service.Api.ConfigurationApi.UpdateProvider(provider));
            var whileDisabled = GetReferences(file);
            provider.Enabled.Value = Status.True;
            Assert.True(_service.Api.ConfigurationApi.UpdateProvider(provider));

            // While disabled, the file's result fails with no references, even though the overall
            // status passed the helper's Completed check.
            Assert.False(whileDisabled.Success);
            Assert.Empty(whileDisabled.FileReferences);
            Assert.Equal(new[] { "/data/body.wire" }, GetReferences(file).FileReferences.Select(r => r.FullPath));
        }

        [Fact]
        public void AProviderPropertyValueReachesTheProvider()
        {
            // A text file no filter reads: the provider returns its basic properties only while its
            // property says so.
            var file = _service.NewFile("note.txt", "plain text");

            // The two lookups on the same text file differ only in the provider property value
            // sent between them. It is set back to "True" last, and the final assertion shows the
            // stored value is the string "True".
            Assert.True(_service.Api.ConfigurationApi.UpdateProviderPropertyValue(ReturnBasicPropertiesId, "False"));
            var refused = _service.Api.FilePropertyApi.GetFileProperties(file, null);
            Assert.True(_service.Api.ConfigurationApi.UpdateProviderPropertyValue(ReturnBasicPropertiesId, "True"));
            var basic = _service.Api.FilePropertyApi.GetFileProperties(file, null);

            Assert.True(refused.ProviderFailureOccurred);
            Assert.False(basic.ProviderFailureOccurred);
            Assert.Equal("True", _service.Api.ConfigurationApi.GetProviderPropertyById(ReturnBasicPropertiesId).Value);
        }

        [Fact]
        public void ARunningDeepLookupCanBeCancelled()
        {
            // A long chain of files, each referencing the next.
            var file = _service.NewFile("0.wire");
            var folder = Path.GetDirectoryName(file);
            // Writes 2000 files, 0.wire to 1999.wire. File i references file i + 1 and the last
            // one is empty. files[0] is the same path NewFile created, so it is overwritten here.
            // The length of the chain keeps the lookup running long enough to be cancelled.
            var files = Enumerable.Range(0, 2000).Select(i => Path.Combine(folder, i + ".wire")).ToArray();
            for (var i = 0; i < files.Length; i++)
            {
                File.WriteAllLines(files[i], i + 1 < files.Length ? new[] { "REF\tr\t" + files[i + 1] } : new string[0]);
            }
            // The same token, identified by a fresh id, is handed to the lookup and to every
            // CancelOperation call.
            var token = new OperationCancellationToken { Id = System.Guid.NewGuid().ToString() };

            // The cancellation comes over a connection of its own, as from another caller.
            var canceller = new JALVIREX.Client.SDK.JalvirexWcfServiceApi();
            // The second connection is only initialized, with no log configuration, and
            // StartJalvirexService is not called on it. The assertions show that its
            // CancelOperation still reaches the lookup started through the fixture's connection.
            canceller.InitializeAsync(new JALVIREX.Service.Initializer.CoreInitSettings(_service.PipelineRoot, null, false, null)).Wait();

            // The lookup runs on a pool thread, with true as the last flag, so that this thread
            // can keep trying to cancel it.
            var lookup = Task.Run(() => _service.Api.FileReferenceApi.GetReferences(file, null, token, true));
            var cancelled = false;
            // Makes up to 100 attempts, 20 ms apart, so cancelling is tried for at least about 2
            // seconds. An early attempt can fail before the operation is known to the service. The
            // loop also stops if the lookup finishes first, in which case cancelled stays false
            // and the test fails.
            for (var attempt = 0; attempt < 100 && !cancelled && !lookup.IsCompleted; attempt++)
            {
                Thread.Sleep(20);
                cancelled = canceller.CancelOperation(token).Status == CancellationStatusEnum.Success;
            }

            Assert.True(cancelled);
            // Result blocks until the lookup returns, so its status is read only after the
            // cancellation took effect.
            Assert.Equal(StatusCode.Cancelled, lookup.Result.Status.Code);
        }

        [Fact]
        public void CancellingAnUnknownOperationReportsAnInvalidToken()
        {
            // An id the service never issued is reported as InvalidToken in the returned status.
            var result = _service.Api.CancelOperation(new OperationCancellationToken { Id = "no-such-operation" });

            Assert.Equal(CancellationStatusEnum.InvalidToken, result.Status);
        }
    }
}
