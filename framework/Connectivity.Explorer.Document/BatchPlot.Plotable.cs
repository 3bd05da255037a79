/*
 * Makes files, file versions and folders usable as batch-plot sources. Each source says which file
 * versions it plots, which revision labels to show, how it is identified when a plot set is saved,
 * and which factory rebuilds it from that identity. PlotableFiles holds the shared steps: fetching
 * a master's latest version, choosing between a given version and the latest one, and building the
 * two settings objects. File and version sources save the file's master id and are rebuilt by
 * FileVersionExplorerObjectFactory at the latest version. Folders save their folder id and are
 * rebuilt by DocFolderPlotableFactory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Connectivity.Common.BatchPlot;
using Connectivity.Services.Document;
using WsFile = Autodesk.Connectivity.WebServices.File;

namespace Connectivity.Explorer.Document
{
    /// <summary> Batch plot of files, versions and folders: each names the file versions it plots. </summary>
    internal static class PlotableFiles
    {
        /// <summary>
        /// Asks for the latest file of a single master and returns null when the service returns
        /// none. Callers treat null as "no version".
        /// </summary>
        public static FileVersion Latest(long masterId)
        {
            List<File> files = DocServices.Instance.GetLatestFilesByMasterIds(new long[] { masterId });
            return files.Count > 0 ? files[0].FileVersion : null;
        }

        /// <summary> The version itself, or its file's latest version when the settings ask for the latest. </summary>
        public static List<FileVersion> Targets(FileVersion version, TargetObjectSettings settings)
        {
            List<FileVersion> targets = new List<FileVersion>();
            // If any settings level is missing, the given version is kept. For example, version 3
            // of a file whose latest is 5 plots version 5 only when SourceSettings.Latest is true.
            if (settings != null && settings.SourceSettings != null && settings.SourceSettings.Latest)
                version = Latest(version.MasterId) ?? version;
            targets.Add(version);
            return targets;
        }

        public static PlotableObjectSettings Settings(bool latest, bool releasedBiased)
        {
            return new PlotableObjectSettings { Latest = latest, ReleasedBiased = releasedBiased };
        }

        public static TargetObjectSettings TargetSettings(PlotableObjectSettings settings, bool related)
        {
            return new TargetObjectSettings { SourceSettings = settings, Related = related };
        }
    }

    public partial class FileExplorerObject : IPlotable
    {
        /// <summary>
        /// Fetched again from the service, by the file's version id, on every get, so each use
        /// costs a service call.
        /// </summary>
        private FileVersion Version
        {
            get { return DocServices.Instance.GetFileByVersionId(File.Id).FileVersion; }
        }

        public Type FactoryType
        {
            get { return typeof(FileVersionExplorerObjectFactory); }
        }

        public PlotableObjectIdentity PlotIdentity
        {
            // The master id is saved, not the version id, so a reloaded file source comes back
            // through the factory at its latest version.
            get { return new PlotableObjectIdentity { PlotId = File.MasterId, PlotName = File.Name }; }
        }

        public List<FileVersion> GetTargetFileVersions(TargetObjectSettings settings)
        {
            return PlotableFiles.Targets(Version, settings);
        }

        /// <summary>
        /// The settings are not consulted; the label comes from the version this file object holds.
        /// </summary>
        public string GetRevisions(PlotableObjectSettings settings)
        {
            return Version.RevisionInfo.RevisionLabel;
        }

        public PlotableObjectSettings GetPlotableObjectSettings(bool latest, bool releasedBiased)
        {
            return PlotableFiles.Settings(latest, releasedBiased);
        }

        public TargetObjectSettings GetTargetObjectSettings(PlotableObjectSettings settings, bool related)
        {
            return PlotableFiles.TargetSettings(settings, related);
        }

        public bool IsItemAssociation
        {
            get { return false; }
        }
    }

    public partial class FileVersionExplorerObject : IPlotable
    {
        public Type FactoryType
        {
            get { return typeof(FileVersionExplorerObjectFactory); }
        }

        public PlotableObjectIdentity PlotIdentity
        {
            get { return new PlotableObjectIdentity { PlotId = FileVersion.MasterId, PlotName = FileVersion.Name }; }
        }

        public List<FileVersion> GetTargetFileVersions(TargetObjectSettings settings)
        {
            return PlotableFiles.Targets(FileVersion, settings);
        }

        public string GetRevisions(PlotableObjectSettings settings)
        {
            return FileVersion.RevisionInfo.RevisionLabel;
        }

        public PlotableObjectSettings GetPlotableObjectSettings(bool latest, bool releasedBiased)
        {
            return PlotableFiles.Settings(latest, releasedBiased);
        }

        public TargetObjectSettings GetTargetObjectSettings(PlotableObjectSettings settings, bool related)
        {
            return PlotableFiles.TargetSettings(settings, related);
        }

        public bool IsItemAssociation
        {
            get { return false; }
        }
    }

    /// <summary> A folder plots the latest versions of the files it holds. </summary>
    public partial class DocFolder : IPlotable
    {
        public Type FactoryType
        {
            get { return typeof(DocFolderPlotableFactory); }
        }

        public PlotableObjectIdentity PlotIdentity
        {
            // Folders are identified by their own id and shown by their full path name.
            get { return new PlotableObjectIdentity { PlotId = Folder.Id, PlotName = Folder.FullName }; }
        }

        public List<FileVersion> GetTargetFileVersions(TargetObjectSettings settings)
        {
            List<FileVersion> targets = new List<FileVersion>();
            // Each file the service lists is looked up again by version id to get its
            // document-service version. Neither Latest nor Related in the settings is consulted,
            // and a null answer gives an empty list.
            WsFile[] files = VaultUtils.DocumentService.GetLatestFilesByFolderId(Folder.Id, false);
            if (files != null)
            {
                foreach (WsFile file in files)
                    targets.Add(DocServices.Instance.GetFileByVersionId(file.Id).FileVersion);
            }
            return targets;
        }

        /// <summary> The revisions of the files the folder plots, each once. </summary>
        public string GetRevisions(PlotableObjectSettings settings)
        {
            // Null settings are passed because folder targets ignore them. Empty labels are
            // dropped and repeats collapsed, so labels A, A, "" and B give "A, B".
            return string.Join(", ", GetTargetFileVersions(null).Select(v => v.RevisionInfo.RevisionLabel).Where(r => !string.IsNullOrEmpty(r)).Distinct());
        }

        public PlotableObjectSettings GetPlotableObjectSettings(bool latest, bool releasedBiased)
        {
            return PlotableFiles.Settings(latest, releasedBiased);
        }

        public TargetObjectSettings GetTargetObjectSettings(PlotableObjectSettings settings, bool related)
        {
            return PlotableFiles.TargetSettings(settings, related);
        }

        public bool IsItemAssociation
        {
            get { return false; }
        }
    }

    /// <summary> Re-creates a saved file source from its master id, at the file's latest version. </summary>
    public class FileVersionExplorerObjectFactory : IPlotableObjectFactory
    {
        public IPlotable Create(PlotableObjectIdentity identity, PlotableObjectSettings settings)
        {
            // The saved id is a master id, so the rebuilt source is the file's latest version,
            // whichever version was saved. Returns null when the master has no file.
            FileVersion version = PlotableFiles.Latest(identity.PlotId);
            return version == null ? null : new FileVersionExplorerObject(version);
        }
    }

    /// <summary> Re-creates a saved folder source from its folder id. </summary>
    public class DocFolderPlotableFactory : IPlotableObjectFactory
    {
        public IPlotable Create(PlotableObjectIdentity identity, PlotableObjectSettings settings)
        {
            // The folder is looked up by its id every time a saved set is rebuilt.
            return new DocFolder(VaultUtils.DocumentService.GetFolderById(identity.PlotId));
        }
    }
}
