/*
 * Builds the node list for packing selected file versions. Versions are collected by the file's
 * master id, so each file appears once and a later entry replaces an earlier one. Child
 * dependencies are added only when the configuration sets IncludeXrefs. Each node gets the vault
 * path of its first parent folder plus its name. CommonPackAndGo.PackTo calls GetDependents with
 * CurrentRelationshipConfig, which starts as None, so by default only the selected files are
 * packed.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Connectivity.Services.Document;
using File = Connectivity.Services.Document.File;

namespace Connectivity.Explorer.Document.ViewModel
{
    using PluginOperationNode = Connectivity.Request.Document.Currency.ExtensionHandler.PluginOperationNode;

    /// <summary>
    /// The pack-and-go of selected files: each file under its vault path, with the files it
    /// references (at the versions it uses) when the relationship settings include references.
    /// </summary>
    public class PackAndGoFiles : CommonPackAndGo
    {
        private readonly List<FileVersion> m_fileVersions;

        public PackAndGoFiles(List<FileVersion> fileVersions)
        {
            m_fileVersions = fileVersions;
            PackedObjectType = PackedObjectType.File;
            // The list must not be null, since Count is read here; two or more versions mark the
            // package as multi-selected.
            IsMultiSelected = fileVersions.Count > 1;
        }

        public override void GetDependents(bool getLatest, bool releasedBiased, bool isRevisionSupported,
            RelationshipConfiguration relationshipConfig,
            out List<PluginOperationNode> unfilteredList,
            out List<PluginOperationNode> filteredList,
            out List<PluginOperationNode> projectFileOpNodes)
        {
            // Keyed by master id: if versions 3 and 5 of one file are both present, whichever is
            // stored last is kept. This includes a child dependency that replaces a selected
            // version.
            Dictionary<long, FileVersion> files = new Dictionary<long, FileVersion>();
            // Test needs every given flag set; with None this is false and the loop keeps only the
            // selected versions.
            bool references = relationshipConfig.RelationshipOptions.Test(RelationshipOptions.IncludeXrefs);
            foreach (FileVersion version in m_fileVersions)
            {
                files[version.File.MasterId] = version;
                if (!references)
                    continue;
                foreach (FileVersion.Dependency dependency in RequestWrapper.GetChildDependenciesRequestWrapper(version, true, false, File.Attributes.None, releasedBiased))
                {
                    // Dependencies with no child version are skipped.
                    if (dependency.Child != null)
                        files[dependency.Child.File.MasterId] = dependency.Child;
                }
            }
            // A file in folder "$/Designs" named "a.ipt" gets the path "$/Designs/a.ipt".
            unfilteredList = files.Values.Select(v => new PluginOperationNode(v,
                v.File.ParentFolders[0].FullName + Path.AltDirectorySeparatorChar + v.File.Name)).ToList();
            // The same list instance is returned, so the package keeps every gathered file.
            filteredList = unfilteredList;
            // No project files are reported for file selections.
            projectFileOpNodes = new List<PluginOperationNode>();
        }
    }
}
