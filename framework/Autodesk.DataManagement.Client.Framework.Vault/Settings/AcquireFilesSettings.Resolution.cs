using System.Collections.Generic;
using Autodesk.DataManagement.Client.Framework.Currency;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;

namespace Autodesk.DataManagement.Client.Framework.Vault.Settings
{
    public partial class AcquireFilesSettings
    {
        /// <summary> How an acquisition treats files already on disk. </summary>
        public class AcquireFileResolutionOptions
        {
            public enum OverwriteOptions
            {
                /// <summary> Every local copy is replaced. </summary>
                ForceOverwriteAll,
                /// <summary> A local copy is replaced only when it is outdated. </summary>
                IfOutdated,
            }
        }

        /// <summary> Where the acquired files' references are pointed: the local path of each referenced file. </summary>
        public class UpdateReferencesSettings
        {
            private readonly Dictionary<long, FilePathAbsolute> m_targets = new Dictionary<long, FilePathAbsolute>();

            /// <summary> Whether the references are pointed at the target paths even when they already resolve. </summary>
            public bool ForceUpdateOfTargetFilePaths { get; set; }

            /// <summary> Whether the acquired files' local vault status is updated. </summary>
            public bool UpdateVaultStatus { get; set; }

            public void SetTargetFilePath(FileIteration file, FilePathAbsolute path)
            {
                m_targets[file.EntityIterationId] = path;
            }

            /// <summary> The local path set for the file version, or null. </summary>
            public FilePathAbsolute GetTargetFilePath(long fileIterationId)
            {
                FilePathAbsolute path;
                return m_targets.TryGetValue(fileIterationId, out path) ? path : null;
            }
        }

        public partial class Resolution
        {
            private readonly UpdateReferencesSettings m_updateReferences = new UpdateReferencesSettings();

            public AcquireFileResolutionOptions.OverwriteOptions OverwriteOption { get; set; }

            public UpdateReferencesSettings UpdateReferencesModel
            {
                get { return m_updateReferences; }
            }
        }
    }

    /// <summary>
    /// The remote-site option of a background sync of only the files that would overwrite newer
    /// local ones (beside SyncWithRemoteSite, whose values are the single-site ones).
    /// </summary>
    public static class AcquireFilesSyncOptions
    {
        extension(AcquireFilesSettings.SyncWithRemoteSite)
        {
            public static AcquireFilesSettings.SyncWithRemoteSite SyncOnlyFilesThatWouldOverwriteNewerOnBackgroundThread
            {
                get { return (AcquireFilesSettings.SyncWithRemoteSite)3; }
            }
        }
    }
}
