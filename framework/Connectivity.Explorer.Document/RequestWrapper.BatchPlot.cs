/*
 * Wraps the server reads that batch plotting needs: a version's child links, its attached
 * visualization file, and property values of file versions. Property values come from one server
 * call keyed by version id and definition id, and the result is matched back to version and
 * definition objects.
 */
using System.Collections.Generic;
using System.Linq;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Services.Document;
using PropertyItem = Connectivity.Services.Foundation.PropertyItem;
using File = Connectivity.Services.Document.File;

namespace Connectivity.Explorer.Document
{
    public static partial class RequestWrapper
    {
        /// <summary> The version's child links (its dependencies and attachments); empty when it has none. </summary>
        public static List<FileVersion.Dependency> GetChildDependenciesRequestWrapper(FileVersion fileVersion, bool recurse, bool getLatest, File.Attributes fileAttributes, bool releasedBiased)
        {
            List<List<FileVersion.Dependency>> lists = DocServices.Instance.GetDependencyAssociations(new FileVersion[] { fileVersion },
                FileVersion.DependencyRelationEnum.Children, recurse, getLatest, fileAttributes, releasedBiased);
            // With a single version asked for, the first list holds its links; an empty answer
            // gives an empty list, not null.
            return lists.Count > 0 ? lists[0] : new List<FileVersion.Dependency>();
        }

        /// <summary> The version's attached visualization file (its .dwf or .dwfx), or null. </summary>
        public static FileVersion GetAssociatedDWFFileVersionRequestWrapper(FileVersion fileVersion)
        {
            return fileVersion.GetAssociatedDWFFileVersion();
        }

        /// <summary> The values of the definitions' properties of the entities (file versions), read from the server. </summary>
        public static PropertyValues GetPropertyValuesWrapper(List<IEntity> entities, List<PropertyDefinition> propertyDefinitions)
        {
            PropertyValues values = new PropertyValues();
            List<FileVersion> versions = entities.OfType<FileVersion>().ToList();
            // Entities that are not file versions are skipped; with no versions or no definitions
            // the server is not called and an empty result returns.
            if (versions.Count == 0 || propertyDefinitions.Count == 0)
                return values;
            // Keyed by version id so that each returned item can be matched back to its version; a
            // repeated id keeps the last version given.
            Dictionary<long, FileVersion> byId = new Dictionary<long, FileVersion>();
            foreach (FileVersion version in versions)
                byId[version.VersionId] = version;
            foreach (object item in DocServices.Instance.GetProperties(byId.Keys.ToArray(), propertyDefinitions.Select(d => d.Id).ToArray()))
            {
                PropertyItem property = (PropertyItem)item;
                FileVersion version;
                PropertyDefinition definition = propertyDefinitions.FirstOrDefault(d => d.Id == property.PropertyDefinitionId);
                // Items whose definition id or entity id matches none that were asked for are
                // dropped.
                if (definition != null && byId.TryGetValue(property.EntityId, out version))
                    values.SetValue(version, definition, property.Value);
            }
            return values;
        }
    }
}
