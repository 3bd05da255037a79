using Autodesk.DataManagement.Client.Framework.Vault.Currency;

namespace Autodesk.DataManagement.Client.Framework.Vault.Settings
{
    /// <summary> How the files related to the acquired ones are gathered. </summary>
    public partial class FileRelationshipGatheringSettings
    {
        public VersionGatheringOption VersionGatheringOption { get; set; }
    }

    public partial class AcquireFilesSettings
    {
        private RelationshipGathering m_relationshipGathering;

        public RelationshipGathering OptionsRelationshipGathering
        {
            get { return m_relationshipGathering ?? (m_relationshipGathering = new RelationshipGathering()); }
        }

        public partial class RelationshipGathering
        {
            private readonly FileRelationshipGatheringSettings m_fileRelationshipSettings = new FileRelationshipGatheringSettings();

            public FileRelationshipGatheringSettings FileRelationshipSettings
            {
                get { return m_fileRelationshipSettings; }
            }
        }
    }

    /// <summary> The other names later callers give the resolution options. </summary>
    public static class AcquireFilesResolutionNames
    {
        extension(AcquireFilesSettings.SyncWithRemoteSite)
        {
            /// <summary> Always synchronize with the remote site first (a single-site vault has nothing to synchronize). </summary>
            public static AcquireFilesSettings.SyncWithRemoteSite Always
            {
                get { return (AcquireFilesSettings.SyncWithRemoteSite)4; }
            }
        }

        extension(AcquireFilesSettings.AcquireFileResolutionOptions.OverwriteOptions)
        {
            public static AcquireFilesSettings.AcquireFileResolutionOptions.OverwriteOptions OverwriteAll
            {
                get { return AcquireFilesSettings.AcquireFileResolutionOptions.OverwriteOptions.ForceOverwriteAll; }
            }
        }
    }
}
