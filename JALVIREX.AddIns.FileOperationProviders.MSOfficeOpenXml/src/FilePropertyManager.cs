/*
 * Maps the property parts of an Office Open XML package to the host's file properties and back. A
 * read opens the package shared and read-only, loads the core, extended and custom parts whose
 * bits are set in m_options, turns each element into a definition with a typed value, and keeps
 * those the provider configuration resolves. An update opens the package exclusively, sorts the
 * incoming properties into the three part sections, lets each section rewrite its part, then
 * mirrors the core part onto the package's own core properties before disposing the package writes
 * it back. SetPropertyTypeOptions has to run first, since m_options also gates the thumbnail read.
 */
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FilePropertyUtils;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FilePropertyUtils.Configuration;
using JALVIREX.Addins.Common.Utils;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Xml;

namespace JALVIREX.AddIns.FileOperationProviders.MSOfficeOpenXml
{
    /// <summary>
    /// Reads and writes the property parts of an Office Open XML package: the core part
    /// (docProps/core.xml), the extended part (docProps/app.xml) and the custom part
    /// (docProps/custom.xml), found through the package's relationships; the package's thumbnail
    /// is its file-level property.
    /// </summary>
    public class FilePropertyManager
    {
        /// <summary>
        /// Relationship types looked up on the package root; each leads to a part whose URI may
        /// differ from the default docProps name.
        /// </summary>
        internal const string CoreRelationship = "http://schemas.openxmlformats.org/package/2006/relationships/metadata/core-properties";
        internal const string ExtendedRelationship = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/extended-properties";
        internal const string CustomRelationship = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/custom-properties";
        /// <summary>
        /// Relationship type of the part GetThumbnailData returns.
        /// </summary>
        private const string ThumbnailRelationship = "http://schemas.openxmlformats.org/package/2006/relationships/metadata/thumbnail";

        // The data types first: building the definitions looks them up.
        internal static readonly PropertyDataTypeDictionary PropertyDataTypeDictionary = new PropertyDataTypeDictionary();
        /// <summary>
        /// Known definitions keyed as core "prefix:name" (such as "dc:title") or as an extended
        /// local name (such as "Company"); Key and AddKnown both search it.
        /// </summary>
        internal static readonly PropertyDefDictionary PropertyDefinitionDictionary = new PropertyDefDictionary();

        /// <summary>
        /// A set of OfficeOpenXmlPropertyType bits; it is zero until SetPropertyTypeOptions runs,
        /// and then reads return no properties and no thumbnail.
        /// </summary>
        private OfficeOpenXmlPropertyType m_options;

        public void SetPropertyTypeOptions(OfficeOpenXmlPropertyType options)
        {
            m_options = options;
        }

        /// <summary>The properties of the chosen parts that the provider's property map defines.</summary>
        public List<FileProperty> GetFileProperties(SourceFile file, FilePropertyCfgMgr configuration, string providerId)
        {
            var properties = new List<FileProperty>();
            // FileShare.Read lets other readers keep the file open while it is read.
            using (var package = Package.Open(file.FileName, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                foreach (var read in ReadParts(package))
                {
                    // The configuration decides which found properties are reported; a definition
                    // it does not resolve for this provider is dropped.
                    var result = configuration.GetFilePropertyDefinition(read.Key.PropertyId, read.Key.PropertySetId, read.Key.DataType, providerId);
                    if (result.Success)
                    {
                        var property = result.FilePropertyDefinition;
                        // The value set here is the typed value from Value: an int, double,
                        // DateTime, bool or string.
                        property.Value = read.Value;
                        properties.Add(property);
                    }
                }
            }
            return properties;
        }

        /// <summary>Writes each property into its part: custom ones into the custom part, known ones into the core or extended part.</summary>
        public UpdateFilePropertiesResult UpdateFileProperties(SourceFile file, FileProperty[] fileProperties, FilePropertyServiceBase service)
        {
            var results = new List<UpdatedFileProperty>();
            try
            {
                // FileShare.None holds the file exclusively; disposing the package at the end of
                // this block writes the changed parts back.
                using (var package = Package.Open(file.FileName, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                {
                    // Custom properties are recognised by property set id alone, so they can carry
                    // any name.
                    var custom = fileProperties.Where(p => p.PropSetId == PropertySetIdDefinitions.CustomPropertySetId).ToList();
                    // The other properties are grouped by their dictionary key; a property with no
                    // matching definition lands in the null-key group.
                    var known = fileProperties.Except(custom).ToLookup(p => Key(p));
                    // Properties without a definition are reported as failed and are not written.
                    foreach (var unknown in known[null])
                        results.Add(new UpdatedFileProperty(unknown, FileState.NotOkay, Resource.PropertyDefinitionNotFound, null));
                    var core = new CorePropertySection(PartName(package, CoreRelationship, "/docProps/core.xml"));
                    // Core keys always carry a prefix, so a colon in the key selects the core
                    // section; keys without one go to the extended section.
                    core.UpdateProperties(package, known.Where(g => g.Key != null && g.Key.Contains(":")).SelectMany(g => g), results);
                    // This has to follow the core update, which fills core.Document; a null
                    // Document leaves the package properties unchanged.
                    CopyCoreToPackageProperties(package, core.Document);
                    new ExtendedPropertySection(PartName(package, ExtendedRelationship, "/docProps/app.xml")).UpdateProperties(package, known.Where(g => g.Key != null && !g.Key.Contains(":")).SelectMany(g => g), results);
                    var customName = PartName(package, CustomRelationship, "/docProps/custom.xml");
                    new CustomPropertySection(customName).UpdateProperties(package, custom, results);
                    // When the custom section had to create its part, the package has no custom
                    // relationship yet; without one, PartName and Load would not find the part on
                    // the next read.
                    if (package.PartExists(new Uri(customName, UriKind.Relative)) && !package.GetRelationshipsByType(CustomRelationship).Any())
                        package.CreateRelationship(new Uri(customName, UriKind.Relative), TargetMode.Internal, CustomRelationship);
                }
            }
            catch (Exception ex)
            {
                // Results gathered before the failure are still returned together with the
                // exception.
                return new UpdateFilePropertiesResult(results.ToArray(), new ProviderPropertyResult[0], ProcessedStatus.NotProcessed, ex);
            }
            // A single failed property turns the whole update into ProcessedWithErrors.
            var status = results.Any(r => r.Status == FileState.NotOkay) ? ProcessedStatus.ProcessedWithErrors : ProcessedStatus.Processed;
            return new UpdateFilePropertiesResult(results.ToArray(), new ProviderPropertyResult[0], status, null);
        }

        /// <summary>The package's thumbnail, when file-level properties are read.</summary>
        public byte[] GetThumbnailData(string fileName)
        {
            // The provider sets FileProperty on each read; while m_options lacks that bit, no
            // thumbnail is returned.
            if ((m_options & OfficeOpenXmlPropertyType.FileProperty) == 0)
                return null;
            using (var package = Package.Open(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                var relationship = package.GetRelationshipsByType(ThumbnailRelationship).FirstOrDefault();
                if (relationship == null)
                    return null;
                // Resolving against "/" turns a relationship target such as
                // "docProps/thumbnail.jpeg" into the part URI "/docProps/thumbnail.jpeg".
                using (var stream = package.GetPart(PackUriHelper.ResolvePartUri(new Uri("/", UriKind.Relative), relationship.TargetUri)).GetStream(FileMode.Open, FileAccess.Read))
                using (var bytes = new MemoryStream())
                {
                    // The bytes are copied out so they outlive the package, which is disposed on
                    // return.
                    stream.CopyTo(bytes);
                    return bytes.ToArray();
                }
            }
        }

        /// <summary>
        /// Core-part keys mapped to PackageProperties member names; CopyCoreToPackageProperties
        /// sets these by reflection, so each value has to name a real member.
        /// </summary>
        private static readonly Dictionary<string, string> PackagePropertyNames = new Dictionary<string, string>
        {
            { "dc:title", "Title" }, { "dc:subject", "Subject" }, { "dc:creator", "Creator" }, { "cp:keywords", "Keywords" },
            { "dc:description", "Description" }, { "cp:lastModifiedBy", "LastModifiedBy" }, { "cp:revision", "Revision" },
            { "cp:category", "Category" }, { "cp:contentStatus", "ContentStatus" }, { "cp:lastPrinted", "LastPrinted" },
            { "dcterms:created", "Created" }, { "dcterms:modified", "Modified" },
        };

        /// <summary>
        /// The package writes its own core properties over the core part when it flushes (Mono's
        /// does so always), so the core document as the section wrote it is copied onto them.
        /// </summary>
        private static void CopyCoreToPackageProperties(Package package, XmlDocument core)
        {
            // Null means the core section recorded no document, so the package properties stay as
            // they are.
            if (core == null)
                return;
            // Every mapped member is cleared first, so an element absent from the core document is
            // also absent from the package properties.
            foreach (var name in PackagePropertyNames.Values)
                typeof(PackageProperties).GetProperty(name).SetValue(package.PackageProperties, null);
            foreach (XmlElement element in core.DocumentElement.ChildNodes.OfType<XmlElement>())
            {
                string name;
                if (!PackagePropertyNames.TryGetValue(CorePropertySection.Prefix(element.NamespaceURI) + ":" + element.LocalName, out name))
                    continue;
                var property = typeof(PackageProperties).GetProperty(name);
                // String members take the text as is; the other mapped members take a DateTime
                // read as UTC, so "2021-03-01T10:00:00Z" becomes that instant.
                property.SetValue(package.PackageProperties, property.PropertyType == typeof(string) ? (object)element.InnerText : XmlConvert.ToDateTime(element.InnerText, XmlDateTimeSerializationMode.Utc));
            }
        }

        /// <summary>
        /// Reverse lookup by set id, property id and data type: a linear scan over all definitions
        /// that returns null, the key of the default pair, when none matches.
        /// </summary>
        private static string Key(FileProperty property)
        {
            return PropertyDefinitionDictionary.FirstOrDefault(d => d.Value.PropertySetId == property.PropSetId && d.Value.PropertyId == property.PropId && d.Value.DataType == property.PropertyDataType).Key;
        }

        /// <summary>
        /// Returns the part URI the relationship points at, or the default name when the package
        /// has no such relationship, so a section can create the part there.
        /// </summary>
        private static string PartName(Package package, string relationshipType, string defaultName)
        {
            var relationship = package.GetRelationshipsByType(relationshipType).FirstOrDefault();
            return relationship == null ? defaultName : PackUriHelper.ResolvePartUri(new Uri("/", UriKind.Relative), relationship.TargetUri).ToString();
        }

        /// <summary>
        /// Returns null when the relationship is missing, so the caller skips that part; with
        /// XmlResolver null the parser fetches no external resources.
        /// </summary>
        private static XmlDocument Load(Package package, string relationshipType)
        {
            var relationship = package.GetRelationshipsByType(relationshipType).FirstOrDefault();
            if (relationship == null)
                return null;
            var document = new XmlDocument { XmlResolver = null };
            using (var stream = package.GetPart(PackUriHelper.ResolvePartUri(new Uri("/", UriKind.Relative), relationship.TargetUri)).GetStream(FileMode.Open, FileAccess.Read))
                document.Load(stream);
            return document;
        }

        /// <summary>Each property found in the chosen parts, with its definition and its value.</summary>
        private IEnumerable<KeyValuePair<PropertyDefinition, object>> ReadParts(Package package)
        {
            var read = new List<KeyValuePair<PropertyDefinition, object>>();
            // Each part is loaded only when its bit is set; a null document yields no elements
            // through the empty fallback.
            var core = (m_options & OfficeOpenXmlPropertyType.Core) != 0 ? Load(package, CoreRelationship) : null;
            foreach (XmlElement element in core?.DocumentElement.ChildNodes.OfType<XmlElement>() ?? Enumerable.Empty<XmlElement>())
                AddKnown(read, CorePropertySection.Prefix(element.NamespaceURI) + ":" + element.LocalName, element.InnerText);
            var extended = (m_options & OfficeOpenXmlPropertyType.Extended) != 0 ? Load(package, ExtendedRelationship) : null;
            foreach (XmlElement element in extended?.DocumentElement.ChildNodes.OfType<XmlElement>() ?? Enumerable.Empty<XmlElement>())
                AddKnown(read, element.LocalName, element.InnerText);
            var custom = (m_options & OfficeOpenXmlPropertyType.Custom) != 0 ? Load(package, CustomRelationship) : null;
            foreach (XmlElement element in custom?.DocumentElement.ChildNodes.OfType<XmlElement>() ?? Enumerable.Empty<XmlElement>())
            {
                // A custom property holds its value in its first child element, for example
                // vt:lpwstr or vt:i4.
                var value = element.ChildNodes.OfType<XmlElement>().FirstOrDefault();
                PropertyDefinition definition;
                try
                {
                    // The data type is "vt:" plus that element's name, and the property id is the
                    // name attribute.
                    definition = new PropertyDefinition(PropertySetIdDefinitions.CustomPropertySetId, element.GetAttribute("name"), "vt:" + value?.LocalName);
                }
                catch (Exception)
                {
                    // A value of a type no property maps (a vector, for example) is left out.
                    continue;
                }
                read.Add(new KeyValuePair<PropertyDefinition, object>(definition, Value(definition, value.InnerText)));
            }
            return read;
        }

        private static void AddKnown(List<KeyValuePair<PropertyDefinition, object>> read, string key, string text)
        {
            PropertyDefinition definition;
            // Elements with no known definition are skipped.
            if (PropertyDefinitionDictionary.TryGetValue(key, out definition))
                read.Add(new KeyValuePair<PropertyDefinition, object>(definition, Value(definition, text)));
        }

        private static object Value(PropertyDefinition definition, string text)
        {
            int number;
            switch (definition.DataType)
            {
                case DataTypeEnum.Numeric:
                    // Numbers are first tried as invariant integers: "42" gives the int 42, while
                    // "4.5" fails that and becomes the double 4.5 through XmlConvert.
                    return int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out number) ? (object)number : XmlConvert.ToDouble(text);
                case DataTypeEnum.DateTime:
                    // Dates are parsed as XML date-time text and returned in UTC.
                    return XmlConvert.ToDateTime(text, XmlDateTimeSerializationMode.Utc);
                case DataTypeEnum.Bool:
                    // XmlConvert accepts only lowercase "true" or "false", or "1" or "0", so
                    // "TRUE" is lowered to "true" first.
                    return XmlConvert.ToBoolean(text.ToLowerInvariant());
                default:
                    // Every other data type keeps the element's text.
                    return text;
            }
        }
    }
}
