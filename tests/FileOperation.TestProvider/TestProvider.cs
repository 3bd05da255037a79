using System;
using System.AddIn;
using System.AddIn.Pipeline;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.ReferenceUtils;
using JALVIREX.SDK.Common;

namespace FileOperation.TestProvider
{
    // A provider of ".tref" text files: each line "ref:<path>" is a reference.
    internal static class Identity
    {
        public const string ProviderIdString = "{5A0C1E3B-7D1F-4B7E-9E52-0C7D2A7B9F11}";
        public static readonly Guid ProviderId = new Guid(ProviderIdString);
    }

    [AddIn("TestProvider", Version = "1.0.0.0", Description = "Test provider configuration", Publisher = "Tests")]
    public class TestProviderConfiguration : ProviderConfigurationBase
    {
        internal static readonly ProviderConfiguration Configuration = new ProviderConfiguration();

        public override Guid UniqueId => Identity.ProviderId;
        public override string DisplayName => "Test provider";
        public override IFileReferenceServiceConfiguration FileReferenceServiceConfiguration => new TestReferenceServiceConfig();
        public override IFilePropertyServiceConfiguration FilePropertyServiceConfiguration => null;
        protected override ProviderConfiguration GetProviderConfiguration() => Configuration;
    }

    public class TestReferenceServiceConfig : FileReferenceServiceConfigurationBase
    {
        protected override FileReferenceServiceConfig GetFileReferenceServiceConfiguration() => TestProviderConfiguration.Configuration.ReferenceService;
    }

    [AddIn("TestProvider", Version = "1.0.0.0", Description = "Test provider", Publisher = "Tests")]
    [QualificationData("UniqueId", Identity.ProviderIdString)]
    public class TestProvider : FileOperationProviderBase
    {
        private readonly TestReferenceService _references = new TestReferenceService();

        public override IFileOperationProviderConfiguration GetProviderConfiguration() => new TestProviderConfiguration();
        public override IFilePropertyService FilePropertyService => null;
        public override IFileReferenceService FileReferenceService => _references;
    }

    public class TestReferenceService : FileReferenceServiceBase
    {
        private const string Prefix = "ref:";

        public override bool SupportsReferenceUpdates => true;

        public override GetReferencesResult GetReferences(SourceFile file, ProviderPropertyManagerInstance propertyManagerInstance)
        {
            var lines = File.ReadAllLines(file.FileName).Where(l => l.StartsWith(Prefix)).ToArray();
            var references = lines.Select((l, i) => new FileReference(i.ToString(), l.Substring(Prefix.Length), l.Substring(Prefix.Length), UpdateSupport.True, new Dictionary<string, string>())).ToArray();
            var results = new[] { new ProviderPropertyResult("TestProvider.Marker", propertyManagerInstance.GetProperty("TestProvider.Marker").GetValueAsString(), false, null, null) };
            return new GetReferencesResult(references, results, null, true);
        }

        public override UpdateReferencesResult UpdateReferences(SourceFile file, FileReferenceIn[] references, ProviderPropertyManagerInstance propertyManagerInstance)
        {
            var lines = File.ReadAllLines(file.FileName).ToList();
            var refLines = lines.Select((l, i) => new { l, i }).Where(x => x.l.StartsWith(Prefix)).Select(x => x.i).ToList();
            var updated = new List<UpdatedFileReference>();
            foreach (var reference in references)
            {
                var index = int.Parse(reference.RefId);
                lines[refLines[index]] = Prefix + reference.Path;
                updated.Add(new UpdatedFileReference(new FileReference(reference.RefId, reference.Path, reference.Path, UpdateSupport.True, new Dictionary<string, string>()), FileState.Updated, null, null));
            }
            File.WriteAllLines(file.FileName, lines);
            return new UpdateReferencesResult(updated.ToArray(), null, null);
        }
    }
}
