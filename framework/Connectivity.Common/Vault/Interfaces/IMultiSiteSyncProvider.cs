namespace Connectivity.Common.Vault.Interfaces
{
    /// <summary>
    /// Answers, for a file that must first be synchronised from a remote site, whether that may go ahead.
    /// </summary>
    public interface IMultiSiteSyncProvider
    {
        bool AskToAllowSyncWithRemoteSite(object contextObject, string fileName);
    }
}
