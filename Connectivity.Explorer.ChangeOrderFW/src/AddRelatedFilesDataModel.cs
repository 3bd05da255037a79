using System.Collections.Generic;
using System.Linq;
using Connectivity.Explorer.Document;
using Connectivity.Services.Document;
using File = Connectivity.Services.Document.File;

namespace Connectivity.Explorer.ChangeOrderFW
{
    /// <summary>
    /// The files related to a file on a change order (those it uses and those that use it, at
    /// their latest versions) that are not on the order yet, and the ones the user picked to add.
    /// </summary>
    public class AddRelatedFilesDataModel
    {
        public AddRelatedFilesDataModel(FileVersion selectedFileVersion, List<FileVersion> existingFileVersions)
        {
            SelectedFileVersion = selectedFileVersion;
            ExistingFileVersions = existingFileVersions ?? new List<FileVersion>();
        }

        public FileVersion SelectedFileVersion { get; private set; }

        /// <summary> The files already on the change order. </summary>
        public List<FileVersion> ExistingFileVersions { get; private set; }

        /// <summary> The related files the user picked; null until the dialog is confirmed. </summary>
        public List<FileVersion> NewAddedFileVersions { get; set; }

        /// <summary> The related files (children, parents or both) not on the change order yet, each file once. </summary>
        public List<FileVersion> GetRelatedFileVersions(bool children, bool parents)
        {
            FileVersion.DependencyRelationEnum relation = children && parents ? FileVersion.DependencyRelationEnum.All
                : children ? FileVersion.DependencyRelationEnum.Children
                : parents ? FileVersion.DependencyRelationEnum.Parents
                : FileVersion.DependencyRelationEnum.None;
            if (relation == FileVersion.DependencyRelationEnum.None)
                return new List<FileVersion>();
            List<List<FileVersion.Dependency>> lists = DocServices.Instance.GetDependencyAssociations(new[] { SelectedFileVersion },
                relation, false, true, File.Attributes.None, false);
            HashSet<long> onOrder = new HashSet<long>(ExistingFileVersions.Select(v => v.MasterId));
            onOrder.Add(SelectedFileVersion.MasterId);
            List<FileVersion> related = new List<FileVersion>();
            foreach (FileVersion.Dependency dependency in lists.SelectMany(l => l))
            {
                foreach (FileVersion version in new[] { dependency.Parent, dependency.Child })
                {
                    if (version != null && onOrder.Add(version.MasterId))
                        related.Add(version);
                }
            }
            return related;
        }
    }
}
