using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.DataManagement.Client.Framework.Currency;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;

namespace Autodesk.DataManagement.Client.Framework.Vault.Settings
{
    public partial class FileRelationshipGatheringSettings
    {
        public bool ReleaseBiased { get; set; }
        public bool IncludeChildren { get; set; }
        public bool RecurseChildren { get; set; }
        public bool IncludeLibraryContents { get; set; }
        public bool IncludeRelatedDocumentation { get; set; }
    }

    public partial class AcquireFilesSettings
    {
        /// <summary> Whether each downloaded file gets its local vault metadata (the version it holds). </summary>
        public bool CreateMetaDataFile { get; set; } = true;

        /// <summary> Adds each file version of the entities (others are left out) to download into LocalPath. </summary>
        public void AddEntityToAcquire(IEnumerable<IEntity> entities)
        {
            foreach (FileIteration file in entities.OfType<FileIteration>())
                AddEntityToAcquire(file);
        }

        /// <summary> One file that the acquisition is about to write. </summary>
        public class FileOp
        {
            public FileIteration File { get; internal set; }

            /// <summary> Where it is written; null when it is not downloaded. </summary>
            public FilePathAbsolute LocalPath { get; internal set; }
        }

        public class PreAcquireEventArgs : EventArgs
        {
            public PreAcquireEventArgs(IEnumerable<FileOp> fileOps)
            {
                FileOps = fileOps.ToList();
            }

            public IList<FileOp> FileOps { get; private set; }

            /// <summary> Set to stop the acquisition before any file is written. </summary>
            public bool AbortAcquire { get; set; }
        }

        public class DetermineCommonVaultPathEventArgs : EventArgs
        {
            /// <summary> The vault folder whose layout LocalPath mirrors; null when none is set (files go straight into LocalPath). </summary>
            public string CommonVaultPath { get; set; }
        }

        public partial class PreFileAcquireEventArgs
        {
            /// <summary> Where the file is written; null when it is not downloaded. </summary>
            public FilePathAbsolute LocalPath { get; internal set; }
        }

        public partial class Extensibility
        {
            /// <summary> Raised once before any file is written, with every file to write. </summary>
            public event EventHandler<PreAcquireEventArgs> PreAcquire;

            /// <summary> Asked for the vault folder that LocalPath stands for, so that files keep their folders below it. </summary>
            public event EventHandler<DetermineCommonVaultPathEventArgs> DetermineCommonVaultPath;

            public PreFileAcquisitionResult OnPreFileAcquire(object sender, FileIteration file, FilePathAbsolute localPath)
            {
                PreFileAcquireEventArgs args = new PreFileAcquireEventArgs(file) { LocalPath = localPath };
                PreFileAcquire?.Invoke(sender, args);
                return args.PreFileAcquisitionResult;
            }

            /// <summary> True when a handler aborted the acquisition. </summary>
            internal bool OnPreAcquire(object sender, AcquireFilesSettings settings)
            {
                if (PreAcquire == null)
                    return false;
                PreAcquireEventArgs args = new PreAcquireEventArgs(settings.Entries.Select(e => new FileOp
                {
                    File = e.File,
                    LocalPath = (e.Option & AcquisitionOption.Download) != 0 ? e.Path : null
                }));
                PreAcquire(sender, args);
                return args.AbortAcquire;
            }

            internal string OnDetermineCommonVaultPath(object sender)
            {
                DetermineCommonVaultPathEventArgs args = new DetermineCommonVaultPathEventArgs();
                DetermineCommonVaultPath?.Invoke(sender, args);
                return args.CommonVaultPath;
            }
        }
    }
}

namespace Autodesk.DataManagement.Client.Framework.Vault.Settings
{
    /// <summary> The remote-site option of checking every file against the remote site and syncing it (a single-site vault has nothing to synchronize). </summary>
    public static class AcquireFilesCheckAndSyncOption
    {
        extension(AcquireFilesSettings.SyncWithRemoteSite)
        {
            public static AcquireFilesSettings.SyncWithRemoteSite CheckAndSyncAllFiles
            {
                get { return (AcquireFilesSettings.SyncWithRemoteSite)5; }
            }
        }
    }
}
