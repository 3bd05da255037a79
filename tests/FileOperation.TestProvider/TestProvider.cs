using System;
using System.AddIn;
using System.AddIn.Pipeline;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FilePropertyUtils;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.ReferenceUtils;
using JALVIREX.SDK.Common;

namespace FileOperation.TestProvider
{
    // A provider of ".tref" text files: each line "ref:<path>" is a reference, each line
    // "prop:<id>=<value>" a property (of the property set "test").
    internal static class Identity
    {
        public const string ProviderIdString = "{5A0C1E3B-7D1F-4B7E-9E52-0C7D2A7B9F11}";
        public static readonly Guid ProviderId = new Guid(ProviderIdString);
        public static readonly Guid MarkerPropertyId = new Guid("{0E4C7B52-2F0B-4D0C-9C3B-6A1D2E8F4B21}");
        public const string PropertySetId = "test";
    }

    [AddIn("TestProvider", Version = "1.0.0.0", Description = "Test provider configuration", Publisher = "Tests")]
    public class TestProviderConfiguration : ProviderConfigurationBase
    {
        internal static readonly ProviderConfiguration Configuration = new ProviderConfiguration();

        public override Guid UniqueId => Identity.ProviderId;
        public override string DisplayName => "Test provider";
        public override IFileReferenceServiceConfiguration FileReferenceServiceConfiguration => new TestReferenceServiceConfig();
        public override IFilePropertyServiceConfiguration FilePropertyServiceConfiguration => new TestPropertyServiceConfig();
        protected override ProviderConfiguration GetProviderConfiguration() => Configuration;
    }

    public class TestReferenceServiceConfig : FileReferenceServiceConfigurationBase
    {
        protected override FileReferenceServiceConfig GetFileReferenceServiceConfiguration() => TestProviderConfiguration.Configuration.ReferenceService;

        // A settable property the reference service echoes back as a result property.
        public override ProviderProperty[] Properties() => new[]
        {
            new ProviderProperty("TestProvider.Marker", Identity.MarkerPropertyId, PropertyDataType.String, "Echoed by GetReferences", true, false, "none", "TestProvider.Marker", PropertyDataType.String, false)
        };
    }

    public class TestPropertyServiceConfig : FilePropertyServiceConfigurationBase
    {
        protected override FilePropertyServiceConfig GetFilePropertyServiceConfiguration() => TestProviderConfiguration.Configuration.FilePropertyService;
    }

    [AddIn("TestProvider", Version = "1.0.0.0", Description = "Test provider", Publisher = "Tests")]
    [QualificationData("UniqueId", Identity.ProviderIdString)]
    public class TestProvider : FileOperationProviderBase
    {
        private readonly TestReferenceService _references = new TestReferenceService();

        public override IFileOperationProviderConfiguration GetProviderConfiguration() => new TestProviderConfiguration();
        private readonly TestPropertyService _properties = new TestPropertyService();

        public override IFilePropertyService FilePropertyService => _properties;
        public override IFileReferenceService FileReferenceService => _references;
    }

    public class TestPropertyService : FileServiceBase, IFilePropertyService
    {
        private const string Prefix = "prop:";

        public bool SupportsUpdate => true;

        public void Initialize(IFilePropertyServiceCustomConfiguration customConfig)
        {
        }

        public IFilePropertyServiceCustomConfiguration GetCustomConfiguration() => null;

        public void UpdateCustomConfiguration(IFilePropertyServiceCustomConfiguration customConfig)
        {
        }

        private static FileProperty Definition(string propId, string propSetId, DataTypeEnum dataType, object value, bool isDefined) =>
            new FileProperty(propId, propSetId, dataType, value, propId, propId, ReadWriteEnum.ReadAndWrite, true, true,
                propSetId == Identity.PropertySetId ? ClassificationEnum.Standard : ClassificationEnum.Custom, propSetId + ":" + propId, null, Identity.ProviderIdString, isDefined, null);

        public FilePropertyDefinitionResult GetFilePropertyDefinition(string propId, string propSetId, DataTypeEnum dataType) => throw new NotSupportedException();

        public FilePropertyDefinitionResult CreateCustomPropertyDefinition(string displayName, DataTypeEnum dataType) => throw new NotSupportedException();

        public GetFilePropertiesResult GetFileProperties(SourceFile file, IDictionary<string, string> properties)
        {
            var props = File.ReadAllLines(file.FileName).Where(l => l.StartsWith(Prefix)).Select(l => l.Substring(Prefix.Length).Split(new[] { '=' }, 2))
                .Select(p => Definition(p[0], Identity.PropertySetId, DataTypeEnum.String, p[1], true)).ToArray();
            return new GetFilePropertiesResult(props, new ProviderPropertyResult[0], ProcessedStatus.Processed, null);
        }

        public UpdateFilePropertiesResult UpdateFileProperties(SourceFile file, FilePropertyIn[] fileProperties, IDictionary<string, string> properties)
        {
            var lines = File.ReadAllLines(file.FileName).ToList();
            var updated = new List<UpdatedFileProperty>();
            foreach (var prop in fileProperties)
            {
                var line = Prefix + prop.PropId + "=" + prop.Value;
                var index = lines.FindIndex(l => l.StartsWith(Prefix + prop.PropId + "="));
                if (index >= 0)
                    lines[index] = line;
                else
                    lines.Add(line);
                updated.Add(new UpdatedFileProperty(Definition(prop.PropId, prop.PropSetId, prop.PropertyDataType, prop.Value, true), FileState.Updated, null, null));
            }
            File.WriteAllLines(file.FileName, lines);
            return new UpdateFilePropertiesResult(updated.ToArray(), new ProviderPropertyResult[0], ProcessedStatus.Processed, null);
        }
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
