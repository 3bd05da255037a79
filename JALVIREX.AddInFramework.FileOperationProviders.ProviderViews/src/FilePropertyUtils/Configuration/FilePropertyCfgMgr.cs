/*
 * Reads a FilePropertyCfg XML file once, in the constructor, into immutable objects, and then
 * answers definition requests from them without reading the file again. The constructor first
 * installs restrictive defaults and replaces them only with what the file supplies, so a missing
 * path, a missing file or a document without PropertyConfiguration leaves a manager that defines
 * no property. GetFilePropertyDefinition tries the known sets first, then the unknown-set and
 * custom-property rules, and reports an unconfigured property inside its result rather than by
 * throwing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Resources;
using System.Xml.Serialization;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties;
using JALVIREX.SDK.Common;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FilePropertyUtils.Configuration
{
    /// <summary>
    /// The file property configuration of a provider (FilePropertyCfg XML, named by the
    /// FilePropertyService.ConfigurationFileLocation setting): the known property sets with their
    /// definitions, the unknown set and custom properties. Definitions are looked up by id, set and type.
    /// </summary>
    public class FilePropertyCfgMgr
    {
        private readonly ResourceManager _displayNames;

        public FilePropertyCfgMgr(string configurationFile, ResourceManager customDisplayNameManager)
        {
            _displayNames = customDisplayNameManager;
            // Set ids match without regard to case, so "Summary" and "SUMMARY" address the same
            // entry.
            KnownPropertySetConfigurations = new Dictionary<string, KnownPropertySetConfiguration>(StringComparer.InvariantCultureIgnoreCase);
            // Unsupported, read-only, no create, no suffix, Custom: this stays in force when the
            // file has no UnknownPropertySet element.
            UnknownPropertySetConfiguration = new UnknownPropertySetConfiguration(false, ReadWriteEnum.Read, false, string.Empty, ClassificationEnum.Custom);
            CustomProperty = new CustomPropertyConfiguration(false, string.Empty, new List<DataTypeEnum>());

            // Returning here keeps the defaults above; a file that exists but fails to deserialize
            // is not caught, and the XmlSerializer exception reaches the caller.
            if (string.IsNullOrEmpty(configurationFile) || !File.Exists(configurationFile))
                return;

            FilePropertyCfg cfg;
            using (var stream = File.OpenRead(configurationFile))
                cfg = (FilePropertyCfg)new XmlSerializer(typeof(FilePropertyCfg)).Deserialize(stream);
            var propertyConfiguration = cfg?.PropertyConfiguration;
            if (propertyConfiguration == null)
                return;

            foreach (var set in propertyConfiguration.KnownPropertySets ?? new FilePropertyCfgPropertyConfigurationPropertySet[0])
            {
                var defaults = set.DefaultFilePropDefAttributes;
                // Each attribute falls back to the set's DefaultFilePropDefAttributes and then to
                // a fixed value: rw to Read, classification to Standard, dataType to String.
                // canCreateNew takes the definition's value when specified, else the set default
                // when specified, else false; an unspecified canCreateNew under a default of
                // canCreateNew="true" gives true. canRemove has no set default.
                var defs = (set.FilePropDefs ?? new FilePropertyCfgPropertyConfigurationPropertySetFilePropDef[0]).Select(d => new FilePropDefConfiguration(
                    d.id,
                    Parse(d.dataType, DataTypeEnum.String),
                    Parse(d.rw ?? defaults?.rw, ReadWriteEnum.Read),
                    d.canRemoveSpecified && d.canRemove,
                    d.canCreateNewSpecified ? d.canCreateNew : (defaults != null && defaults.canCreateNewSpecified && defaults.canCreateNew),
                    d.displayName,
                    Parse(d.classification ?? defaults?.classification, ClassificationEnum.Standard),
                    d.globalKey)).ToList();
                // Indexer assignment, so a later set with an equal id replaces the earlier one
                // instead of throwing; a null id makes the dictionary throw ArgumentNullException.
                KnownPropertySetConfigurations[set.id] = new KnownPropertySetConfiguration(set.id, defs);
            }

            var unknown = propertyConfiguration.UnknownPropertySet;
            if (unknown != null)
            {
                var attributes = unknown.DefaultFilePropDefAttributes;
                // Unlike the known sets, canCreateNew is read without its Specified flag, and the
                // classification fallback is Custom rather than Standard.
                UnknownPropertySetConfiguration = new UnknownPropertySetConfiguration(unknown.supported,
                    Parse(attributes?.rw, ReadWriteEnum.Read), attributes != null && attributes.canCreateNew,
                    attributes?.displayNameSuffix ?? string.Empty, Parse(attributes?.classification, ClassificationEnum.Custom));
            }

            var custom = propertyConfiguration.CustomProperties;
            if (custom != null)
            {
                // dataTypes is one string split on commas, spaces and semicolons with empty pieces
                // dropped; " String ; ;string," gives two entries, both String, because parsing
                // ignores case and any unrecognized name also becomes String.
                var types = (custom.dataTypes ?? string.Empty).Split(new[] { ',', ' ', ';' }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(t => Parse(t, DataTypeEnum.String)).ToList();
                CustomProperty = new CustomPropertyConfiguration(custom.supported, custom.propSetId, types);
            }
        }

        public Dictionary<string, KnownPropertySetConfiguration> KnownPropertySetConfigurations { get; }

        public UnknownPropertySetConfiguration UnknownPropertySetConfiguration { get; }

        public CustomPropertyConfiguration CustomProperty { get; }

        /// <summary>
        /// A definition of a known set comes with its configured attributes (IsDefined); a property
        /// of another set is supported (Success, not IsDefined) only when the unknown set is; else Success is false.
        /// </summary>
        public FilePropertyDefinitionResult GetFilePropertyDefinition(string propId, string propSetId, DataTypeEnum dataType, string providerId)
        {
            // The null check keeps a null key away from the dictionary. A known set without a
            // matching definition falls through to the unknown-set rules below.
            if (propSetId != null && KnownPropertySetConfigurations.TryGetValue(propSetId, out var set))
            {
                // The id comparison ignores case but the data type must match exactly; the first
                // match in file order wins.
                var def = set.FilePropDefs.FirstOrDefault(d => string.Equals(d.Id, propId, StringComparison.InvariantCultureIgnoreCase) && d.DataType == dataType);
                if (def != null)
                {
                    // The configured display name is preferred over the requested id, and either
                    // is then used as a resource key.
                    var name = DisplayName(def.DisplayName ?? propId);
                    return new FilePropertyDefinitionResult(new FileProperty(def.Id, propSetId, dataType, null, name, name, def.ReadWrite, def.CanRemove,
                        def.CanCreateNew, def.Classification, def.GlobalKey, null, providerId, true, null), true, null);
                }
            }

            var unknown = UnknownPropertySetConfiguration;
            // The suffix is appended even when the request is rejected, so both results below
            // carry the same name.
            var displayName = DisplayName(propId) + unknown.DisplayNameSuffix;
            // Properties of the custom set are accepted even when the unknown set is unsupported;
            // either way the unknown set's access, create and classification values apply and the
            // property is removable.
            if (unknown.IsSupported || (CustomProperty.Supported && string.Equals(propSetId, CustomProperty.PropertySetId, StringComparison.InvariantCultureIgnoreCase)))
            {
                return new FilePropertyDefinitionResult(new FileProperty(propId, propSetId, dataType, null, displayName, displayName, unknown.ReadWrite, true,
                    unknown.CanCreateNew, unknown.Classification, string.Empty, null, providerId, false, null), true, null);
            }

            // Success is false and access None; the exception travels inside the result for the
            // caller to inspect.
            return new FilePropertyDefinitionResult(new FileProperty(propId, propSetId, dataType, null, displayName, displayName, ReadWriteEnum.None, false,
                false, ClassificationEnum.Custom, string.Empty, null, providerId, false, null),
                false, new FilePropertyDefinitionException($"The property {propId} of the set {propSetId} ({dataType}) is not configured."));
        }

        private string DisplayName(string name)
        {
            // A null manager or a key without an entry leaves the name as given; a null name stays
            // null.
            return (name != null ? _displayNames?.GetString(name) : null) ?? name;
        }

        private static T Parse<T>(string value, T fallback) where T : struct
        {
            // Case-insensitive; null, empty or unrecognized text yields the fallback instead of an
            // exception.
            return Enum.TryParse(value, true, out T result) ? result : fallback;
        }
    }

    public class KnownPropertySetConfiguration
    {
        public KnownPropertySetConfiguration(string propSetId, List<FilePropDefConfiguration> filePropDefs)
        {
            PropSetId = propSetId;
            FilePropDefs = filePropDefs;
        }

        public string PropSetId { get; }

        public List<FilePropDefConfiguration> FilePropDefs { get; }
    }

    /// <summary>
    /// Holds values with the set defaults already merged in, so readers need not consult the set
    /// again.
    /// </summary>
    public class FilePropDefConfiguration
    {
        public FilePropDefConfiguration(string id, DataTypeEnum dataType, ReadWriteEnum readWrite, bool canRemove, bool canCreateNew, string displayName, ClassificationEnum classification, string globalKey)
        {
            Id = id;
            DataType = dataType;
            ReadWrite = readWrite;
            CanRemove = canRemove;
            CanCreateNew = canCreateNew;
            DisplayName = displayName;
            Classification = classification;
            GlobalKey = globalKey;
        }

        public string Id { get; }
        public DataTypeEnum DataType { get; }
        public ReadWriteEnum ReadWrite { get; }
        public bool CanRemove { get; }
        public bool CanCreateNew { get; }
        public string DisplayName { get; }
        public ClassificationEnum Classification { get; }
        public string GlobalKey { get; }
    }

    public class UnknownPropertySetConfiguration
    {
        public UnknownPropertySetConfiguration(bool isSupported, ReadWriteEnum readWrite, bool canCreateNew, string displayNameSuffix, ClassificationEnum classification)
        {
            IsSupported = isSupported;
            ReadWrite = readWrite;
            CanCreateNew = canCreateNew;
            DisplayNameSuffix = displayNameSuffix;
            Classification = classification;
        }

        public bool IsSupported { get; }
        public ReadWriteEnum ReadWrite { get; }
        public bool CanCreateNew { get; }
        public string DisplayNameSuffix { get; }
        public ClassificationEnum Classification { get; }
    }

    /// <summary>
    /// Whether properties of one designated set are accepted beyond the known definitions, and the
    /// data types the file lists for them.
    /// </summary>
    public class CustomPropertyConfiguration
    {
        public CustomPropertyConfiguration(bool supported, string propertySetId, List<DataTypeEnum> dataTypes)
        {
            Supported = supported;
            PropertySetId = propertySetId;
            DataTypes = dataTypes;
        }

        public bool Supported { get; }
        public string PropertySetId { get; }
        public List<DataTypeEnum> DataTypes { get; }
    }
}
