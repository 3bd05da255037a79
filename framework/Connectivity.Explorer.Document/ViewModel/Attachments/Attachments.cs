using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Connectivity.Request.Document.Request.File;
using Connectivity.Request.Runtime;
using Connectivity.Services.Document;
using File = Connectivity.Services.Document.File;
using Folder = Connectivity.Services.Document.Folder;

namespace Connectivity.Explorer.Document.ViewModel.Attachments
{
    /// <summary>
    /// The links of a file's versions while its attachments are edited: each version's child
    /// links are read once from the server; attachments (manually added links) are added and
    /// removed in memory, and the latest version's links are checked in with the file.
    /// </summary>
    public class Attachments
    {
        private readonly Dictionary<long, List<FileVersion.Dependency>> m_original = new Dictionary<long, List<FileVersion.Dependency>>();
        private readonly Dictionary<long, List<FileVersion.Dependency>> m_current = new Dictionary<long, List<FileVersion.Dependency>>();

        public Attachments(Folder selectedFolder, File selectedFile, File latestFile)
        {
            SelectedFolder = selectedFolder;
            SelectedFile = selectedFile;
            LatestFile = latestFile;
        }

        public Folder SelectedFolder { get; private set; }

        public File SelectedFile { get; private set; }

        /// <summary> The latest version of the file, the one whose attachments are checked in. </summary>
        public File LatestFile { get; private set; }

        /// <summary> Whether the latest version's links differ from those on the server. </summary>
        public bool IsDependenciesChanged
        {
            get
            {
                List<FileVersion.Dependency> current = GetDependencies(LatestFile.FileVersion);
                List<FileVersion.Dependency> original = m_original[LatestFile.FileVersion.VersionId];
                return current.Count != original.Count || current.Any(d => !original.Contains(d));
            }
        }

        /// <summary> The latest version's child links, as edited. </summary>
        public List<FileVersion.Dependency> GetFileVersionDependencies()
        {
            return GetDependencies(LatestFile.FileVersion);
        }

        /// <summary> The version's child links, read from the server the first time. </summary>
        protected List<FileVersion.Dependency> GetDependencies(FileVersion parent)
        {
            List<FileVersion.Dependency> dependencies;
            if (!m_current.TryGetValue(parent.VersionId, out dependencies))
            {
                List<FileVersion.Dependency> read = parent.GetChildDependencies(File.Attributes.All);
                m_original[parent.VersionId] = read;
                m_current[parent.VersionId] = dependencies = new List<FileVersion.Dependency>(read);
            }
            return dependencies;
        }

        /// <summary> Attaches the versions to the parent; an attached version of the same file is replaced. </summary>
        public void AddAttachments(FileVersion parent, List<FileVersion> children)
        {
            List<FileVersion.Dependency> dependencies = GetDependencies(parent);
            foreach (FileVersion child in children)
            {
                dependencies.RemoveAll(d => d.IsManulAdd && d.Child.MasterId == child.MasterId);
                dependencies.Add(new FileVersion.Dependency(parent, child, true, null));
            }
        }

        /// <summary> Detaches the versions from the parent; links that are not attachments stay. </summary>
        public void RemoveAttachments(FileVersion parent, List<FileVersion> children)
        {
            GetDependencies(parent).RemoveAll(d => d.IsManulAdd && children.Any(c => c.VersionId == d.Child.VersionId));
        }

        /// <summary>
        /// Asks the server whether the latest version's attachments may be made; false with one
        /// <see cref="DependencyRestrictionGroup"/> a refused version when not.
        /// </summary>
        public bool VerifyDependencies(out ArrayList rrList)
        {
            rrList = new ArrayList();
            FileVersion.Dependency[] attachments = GetFileVersionDependencies().Where(d => d.IsManulAdd).ToArray();
            if (attachments.Length == 0)
                return true;
            foreach (FileVersion.DependencyRestriction restriction in RequestWrapper.GetChildDependencyRestrictionsRequestWrapper(LatestFile.FileVersion, attachments))
            {
                FileVersion.Dependency refused = attachments.FirstOrDefault(d => d.Child.VersionId == restriction.Version);
                if (refused != null)
                    rrList.Add(new DependencyRestrictionGroup(refused.Child, restriction.Info));
            }
            return rrList.Count == 0;
        }

        /// <summary>
        /// Checks the checked-out file in with the latest version's links; its content is left as
        /// it is. breakDwfLinks (the attach command's break-link setting) drops the links of its
        /// visualization file.
        /// </summary>
        public void CheckinFileVersionWithDependencies(File file, bool breakDwfLinks)
        {
            new CheckinFileWithDependencies(VaultUtils.Connection, file, Resource.checkoutForAttachments, false, null,
                GetFileVersionDependencies().ToArray(), null, null, false, false, breakDwfLinks, true).Execute(new RequestContext());
        }
    }
}
