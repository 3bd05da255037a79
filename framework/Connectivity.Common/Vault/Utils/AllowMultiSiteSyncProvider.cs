using Connectivity.Common.Vault.Interfaces;

namespace Connectivity.Common.Vault.Utils
{
    /// <summary> The sync provider of unattended work (job handlers): a file kept at a remote site may always be synchronized first. </summary>
    public class AllowMultiSiteSyncProvider : IMultiSiteSyncProvider
    {
        public bool AskToAllowSyncWithRemoteSite(object contextObject, string fileName)
        {
            return true;
        }
    }
}
