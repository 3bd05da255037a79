// The part's own strings and images (its Resource class was not shipped): read from Resource.resx.
namespace Connectivity.Explorer.WorkspaceSyncGUI
{
    /// <summary>
    /// Gives typed, named access to the strings and images stored in the assembly's Resource
    /// resources. Each property looks up a key equal to its own name, and does so anew on every
    /// read. Only the manager itself is kept, so a missing or renamed key shows up only when that
    /// property is read.
    /// </summary>
    internal class Resource
    {
        /// <summary>
        /// Created on the first read of ResourceManager and reused afterwards; it is shared by
        /// every property here and by WorkspaceSyncImages.GetImage.
        /// </summary>
        private static System.Resources.ResourceManager resourceMan;

        /// <summary>
        /// Null until Culture is set; every lookup passes it through, and ResourceManager takes a
        /// null culture as the calling thread's current UI culture. It holds one value for the
        /// whole process, so setting it changes the language of every later read from any form.
        /// </summary>
        private static System.Globalization.CultureInfo resourceCulture;

        /// <summary>
        /// The single entry for every lookup. The base name must equal the embedded resource's name
        /// (namespace plus class); otherwise a lookup throws MissingManifestResourceException once
        /// no resource set, not even the neutral one, can be found.
        /// </summary>
        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                // Built on the first read only; every later read returns the same instance, so
                // setting up the lookup is paid for once per process.
                if (resourceMan == null)
                    resourceMan = new System.Resources.ResourceManager("Connectivity.Explorer.WorkspaceSyncGUI.Resource", typeof(Resource).Assembly);
                return resourceMan;
            }
        }

        /// <summary>
        /// Settable override of the lookup culture. For example, setting it to French makes
        /// ActionDownload return the French entry if a French satellite holds one, and otherwise
        /// the neutral text by the usual parent-culture fallback. Setting it back to null returns
        /// to the thread's UI culture.
        /// </summary>
        internal static System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string ActionDownload
        {
            // The culture is read at call time, not captured, so a change of Culture between two
            // reads of ActionDownload can return two different texts. GetString returns null when
            // no resource set in the fallback chain has the key.
            get { return ResourceManager.GetString("ActionDownload", resourceCulture); }
        }

        internal static string ActionDownloadNew
        {
            get { return ResourceManager.GetString("ActionDownloadNew", resourceCulture); }
        }

        internal static string ActionDownloadOverwrite
        {
            get { return ResourceManager.GetString("ActionDownloadOverwrite", resourceCulture); }
        }

        internal static string ActionRemove
        {
            get { return ResourceManager.GetString("ActionRemove", resourceCulture); }
        }

        internal static string ActionRemoveDeletedFromVault
        {
            get { return ResourceManager.GetString("ActionRemoveDeletedFromVault", resourceCulture); }
        }

        internal static string ActionRemoveExpiredNonVaulted
        {
            get { return ResourceManager.GetString("ActionRemoveExpiredNonVaulted", resourceCulture); }
        }

        internal static string ActionRemoveExpiredVaulted
        {
            get { return ResourceManager.GetString("ActionRemoveExpiredVaulted", resourceCulture); }
        }

        internal static string ActionRemoveExpiredVaultedHidden
        {
            get { return ResourceManager.GetString("ActionRemoveExpiredVaultedHidden", resourceCulture); }
        }

        internal static string ActionCountLabelText
        {
            get { return ResourceManager.GetString("ActionCountLabelText", resourceCulture); }
        }

        internal static string AddFilesFilterForExpirationOverrides
        {
            get { return ResourceManager.GetString("AddFilesFilterForExpirationOverrides", resourceCulture); }
        }

        internal static string DownloadDeleteProgressText
        {
            get { return ResourceManager.GetString("DownloadDeleteProgressText", resourceCulture); }
        }

        internal static string ExportOrImportSettingsFilter
        {
            get { return ResourceManager.GetString("ExportOrImportSettingsFilter", resourceCulture); }
        }

        internal static string ExportSettingsFailed
        {
            get { return ResourceManager.GetString("ExportSettingsFailed", resourceCulture); }
        }

        internal static string ExportSettingsMessage
        {
            get { return ResourceManager.GetString("ExportSettingsMessage", resourceCulture); }
        }

        internal static string FilesIncrementProgressText
        {
            get { return ResourceManager.GetString("FilesIncrementProgressText", resourceCulture); }
        }

        internal static string FilesLocatedProgressText
        {
            get { return ResourceManager.GetString("FilesLocatedProgressText", resourceCulture); }
        }

        internal static string FindFilesProgressLabel
        {
            get { return ResourceManager.GetString("FindFilesProgressLabel", resourceCulture); }
        }

        internal static string ImportSettingsFailed
        {
            get { return ResourceManager.GetString("ImportSettingsFailed", resourceCulture); }
        }

        internal static string ImportSettingsMessage
        {
            get { return ResourceManager.GetString("ImportSettingsMessage", resourceCulture); }
        }

        internal static string ProgressDialogTitle
        {
            get { return ResourceManager.GetString("ProgressDialogTitle", resourceCulture); }
        }

        internal static string QueryLocalWorkspaceProgressText
        {
            get { return ResourceManager.GetString("QueryLocalWorkspaceProgressText", resourceCulture); }
        }

        internal static string RefreshLocalProgressLabel
        {
            get { return ResourceManager.GetString("RefreshLocalProgressLabel", resourceCulture); }
        }

        internal static string ResultForSuccess
        {
            get { return ResourceManager.GetString("ResultForSuccess", resourceCulture); }
        }

        internal static string ResultForUnsuccess
        {
            get { return ResourceManager.GetString("ResultForUnsuccess", resourceCulture); }
        }

        internal static string RetrieveFileInfoProgressLabel
        {
            get { return ResourceManager.GetString("RetrieveFileInfoProgressLabel", resourceCulture); }
        }

        internal static string RootDirectory
        {
            get { return ResourceManager.GetString("RootDirectory", resourceCulture); }
        }

        internal static string SettingsImportError
        {
            get { return ResourceManager.GetString("SettingsImportError", resourceCulture); }
        }

        internal static string SettingsPromptTitle
        {
            get { return ResourceManager.GetString("SettingsPromptTitle", resourceCulture); }
        }

        internal static string TimeUnitDays
        {
            get { return ResourceManager.GetString("TimeUnitDays", resourceCulture); }
        }

        internal static string TimeUnitNever
        {
            get { return ResourceManager.GetString("TimeUnitNever", resourceCulture); }
        }

        internal static string TimeUnitWeeks
        {
            get { return ResourceManager.GetString("TimeUnitWeeks", resourceCulture); }
        }

        internal static string TimeValueNotAvailable
        {
            get { return ResourceManager.GetString("TimeValueNotAvailable", resourceCulture); }
        }

        internal static string TooltipNonVaultedExpirationTime
        {
            get { return ResourceManager.GetString("TooltipNonVaultedExpirationTime", resourceCulture); }
        }

        internal static string TooltipVaultedExpirationTime
        {
            get { return ResourceManager.GetString("TooltipVaultedExpirationTime", resourceCulture); }
        }

        internal static string TooltipVaultedTimeUnits
        {
            get { return ResourceManager.GetString("TooltipVaultedTimeUnits", resourceCulture); }
        }

        internal static string WorkspaceSyncCautionTitle
        {
            get { return ResourceManager.GetString("WorkspaceSyncCautionTitle", resourceCulture); }
        }

        internal static string WorkspaceSyncCloseButton
        {
            get { return ResourceManager.GetString("WorkspaceSyncCloseButton", resourceCulture); }
        }

        internal static string WorkspaceSyncExpirationOverridesRestrictionsInfo
        {
            get { return ResourceManager.GetString("WorkspaceSyncExpirationOverridesRestrictionsInfo", resourceCulture); }
        }

        internal static string WorkspaceSyncExpirationOverridesRestrictionsMsg
        {
            get { return ResourceManager.GetString("WorkspaceSyncExpirationOverridesRestrictionsMsg", resourceCulture); }
        }

        internal static string WorkspaceSyncFormText
        {
            get { return ResourceManager.GetString("WorkspaceSyncFormText", resourceCulture); }
        }

        internal static string WorkspaceSyncRestrictedItems
        {
            get { return ResourceManager.GetString("WorkspaceSyncRestrictedItems", resourceCulture); }
        }

        internal static string WorkspaceSyncRestrictionsInfo
        {
            get { return ResourceManager.GetString("WorkspaceSyncRestrictionsInfo", resourceCulture); }
        }

        internal static string WorkspaceSyncRestrictionsTitle
        {
            get { return ResourceManager.GetString("WorkspaceSyncRestrictionsTitle", resourceCulture); }
        }

        internal static string WorkspaceSyncTab3
        {
            get { return ResourceManager.GetString("WorkspaceSyncTab3", resourceCulture); }
        }

        internal static string WorkspaceSyncTab4
        {
            get { return ResourceManager.GetString("WorkspaceSyncTab4", resourceCulture); }
        }

        /// <summary>
        /// This key, like workspaceSyncWizardNextButtonFinish, starts in lower case; lookups are
        /// case-sensitive by default, so the property name's string and the resx entry must keep
        /// that exact casing.
        /// </summary>
        internal static string propDefVaultStatusModifier_LocalFileModified
        {
            get { return ResourceManager.GetString("propDefVaultStatusModifier_LocalFileModified", resourceCulture); }
        }

        internal static string workspaceSyncWizardNextButtonFinish
        {
            get { return ResourceManager.GetString("workspaceSyncWizardNextButtonFinish", resourceCulture); }
        }

        /// <summary>
        /// Images come back through GetObject and a cast: a missing key gives null, which the cast
        /// passes through, while an entry of another type throws InvalidCastException.
        /// WorkspaceSyncImages reads the same key without the culture argument, so it follows the
        /// thread's UI culture rather than Culture and replaces null with a blank 16 by 16 bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap AdminOptionsImage
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("AdminOptionsImage", resourceCulture); }
        }

        internal static System.Drawing.Bitmap WorkspaceSync_16
        {
            // WorkspaceSync_16 has no member in WorkspaceSyncImages.ImageIds16, unlike
            // AdminOptionsImage, so a missing entry reaches the callers of this property as null,
            // not as a placeholder.
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("WorkspaceSync_16", resourceCulture); }
        }
    }
}
