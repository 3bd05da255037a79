using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Document.ViewModel.Attachments;
using Connectivity.Services.Document;
using File = Connectivity.Services.Document.File;
using Folder = Connectivity.Services.Document.Folder;

namespace Connectivity.Explorer.DocumentPS.ViewModel
{
    /// <summary>
    /// The attachments of a file's revisions, as the revision attachments dialog edits them: the
    /// attachments of the revision picked, the versions that may be attached, and the revisions a
    /// row may be switched to.
    /// </summary>
    public class RevAttachments : Document.ViewModel.Attachments.Attachments
    {
        public RevAttachments(Folder selectedFolder, File selectedFile, File latestFile)
            : base(selectedFolder, selectedFile, latestFile)
        {
        }

        /// <summary> Reads the version's links from the server (once). </summary>
        public void InitVersionDependencies(FileVersion fileVersion)
        {
            if (fileVersion != null)
                GetDependencies(fileVersion);
        }

        /// <summary> The version's attachments as grid rows; those the user may not see go to cloaked instead. </summary>
        public List<FileVersionExplorerObject> GetAttachments(FileVersion fileVersion, out List<FileVersion> cloaked)
        {
            cloaked = new List<FileVersion>();
            List<FileVersionExplorerObject> rows = new List<FileVersionExplorerObject>();
            if (fileVersion == null)
                return rows;
            foreach (FileVersion.Dependency dependency in GetDependencies(fileVersion).Where(d => d.IsManulAdd))
            {
                if (dependency.Child.IsCloaked)
                    cloaked.Add(dependency.Child);
                else
                    rows.Add(new FileVersionExplorerObject(dependency.Child));
            }
            return rows;
        }

        /// <summary> Attachments are changed on the tip version of the tip revision only. </summary>
        public bool IsPropertyEditable(FileVersion fileVersion)
        {
            return fileVersion != null && fileVersion.File.RevisionInfo.IsTipVersionOfTipRevision;
        }

        /// <summary> The attached file's revisions by label, each as its representative version. </summary>
        public Dictionary<string, FileVersion> GetAllRevisionsForFileVersion(FileVersion parent, FileVersion child)
        {
            Dictionary<string, FileVersion> revisions = new Dictionary<string, FileVersion>();
            foreach (FileVersion representative in RequestWrapper.GetAllFileRevisionRepresentatives(child))
            {
                if (!revisions.ContainsKey(representative.RevisionInfo.RevisionLabel))
                    revisions.Add(representative.RevisionInfo.RevisionLabel, representative);
            }
            return revisions;
        }

        /// <summary> The version of the revision label picked in a row's editor, else null. </summary>
        public FileVersion GetChildFileVersionInEdit(string revisionLabel, Dictionary<string, FileVersion> revisions)
        {
            FileVersion version;
            return revisions.TryGetValue(revisionLabel, out version) ? version : null;
        }

        /// <summary>
        /// Marks the picked versions that may not be attached by this client: those the file
        /// already holds as ordinary (not attached) links are marked true in leftOut; those the
        /// user may not see are marked false and listed in rrList.
        /// </summary>
        public void GetNotManualAddRestrictions(FileVersion[] selected, Dictionary<long, bool> leftOut,
            IEnumerable<FileVersion.Dependency> existingDependencies, ArrayList rrList)
        {
            foreach (FileVersion version in selected)
            {
                if (existingDependencies.Any(d => !d.IsManulAdd && d.Child.MasterId == version.MasterId))
                {
                    leftOut[version.MasterId] = true;
                }
                else if (version.IsCloaked)
                {
                    leftOut[version.MasterId] = false;
                    rrList.Add(new DependencyRestrictionGroup(version, Document.Resource.permissionsCloakedObjects));
                }
            }
        }

        /// <summary> Lists the server's refusals (keyed by version id) in rrList and their ids in serverFileId. </summary>
        public void GetlocalRestrictionsFromServerRestrictions(ArrayList rrList, List<long> serverFileId,
            List<FileVersion.DependencyRestriction> restrictions, Dictionary<long, FileVersion> versionsById)
        {
            foreach (FileVersion.DependencyRestriction restriction in restrictions)
            {
                FileVersion version;
                if (!versionsById.TryGetValue(restriction.Version, out version))
                    continue;
                rrList.Add(new DependencyRestrictionGroup(version, restriction.Info));
                serverFileId.Add(restriction.Version);
            }
        }

        /// <summary>
        /// The picked versions that may be attached to the parent; true when some were left out
        /// because the file already links to them.
        /// </summary>
        public bool GetChildrenToAttach(List<FileVersion> childrenToAttach, FileVersion parent, FileVersion[] selected,
            List<long> serverFileId, Dictionary<long, bool> leftOut)
        {
            bool linkedLeftOut = false;
            foreach (FileVersion version in selected)
            {
                bool linked;
                if (serverFileId.Contains(version.VersionId))
                    continue;
                if (leftOut.TryGetValue(version.MasterId, out linked))
                {
                    linkedLeftOut |= linked;
                    continue;
                }
                childrenToAttach.Add(version);
            }
            return linkedLeftOut;
        }
    }
}
