using Connectivity.Common.Vault.Interfaces;

namespace Connectivity.Explorer.Document
{
    public static partial class VaultUtils
    {
        /// <summary>
        /// The sync provider of the running command: a command sets it while it downloads or
        /// checks out (asking whether to sync from a remote site) and clears it when done.
        /// </summary>
        public static IMultiSiteSyncProvider CommandMultiSiteSyncProvider { get; set; }
    }
}
