/*
 * Holds the command names and attribute keys for usage records. The dashboard access record pairs
 * DSDashboardAccessCommand with all three attribute keys, and each attribute value is sent as
 * text.
 */
namespace Connectivity.Explorer.Analytics
{
    class PRIRORIOConstants
    {
        internal const string DSDashboardAccessCommand = "VaultClient.DS.DashboardAccessCommand";
        internal const string DSDashboardRefreshCommand = "VaultClient.DS.DashboardRefreshCommand";
        internal const string DSDashboardLoadCommand = "VaultClient.DS.DashboardLoadCommand";

        internal const string DSSeverSupportedAttribute = "EDM.DS.IsServerSupported";
        internal const string DSEnabledAttribute = "EDM.DS.IsDSEnabled";
        internal const string DSConfiguredFolderCountAttribute = "EDM.DS.ConfiguredFoldersCount";

    }
}
