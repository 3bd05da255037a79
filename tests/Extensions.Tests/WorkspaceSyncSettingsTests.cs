/*
 * Checks that the settings form's wrappers write their edits back to the sync engine's settings
 * objects they wrap. One Settings object with a single expiration override for the temp folder is
 * wrapped. The test changes the vaulted-files expiration, then sets the override to Never and back
 * to Weeks, reading the result from the wrapped originals each time.
 */
using System;
using System.IO;
using Connectivity.Explorer.WorkspaceSync;
using Connectivity.Explorer.WorkspaceSyncGUI;
using Xunit;

namespace Extensions.Tests
{
    /// <summary> The workspace sync settings form (057) hands its edits to the sync engine's settings (056). </summary>
    public class WorkspaceSyncSettingsTests
    {
        [Fact]
        public void SettingsFormHandsExpirationEditsToTheModel()
        {
            ViewModel.Settings settings = new ViewModel.Settings(true);
            settings.AddExpirationOverride(new ViewModel.ExpirationOverride(new DirectoryInfo(Path.GetTempPath())));
            WorkspaceSyncSettingsForm.SettingsWrapper wrapper = new WorkspaceSyncSettingsForm.SettingsWrapper(settings);

            // Both the wrapped model and the wrapper must then show Days and 5, with the form's
            // TimeUnit mapped to the model's value of the same name.
            wrapper.ModifyVaultedFilesExpirationSettings(true, WorkspaceSyncSettingsForm.TimeUnit.Days, 5);
            Assert.Equal(ViewModel.TimeUnit.Days, wrapper.OriginalViewModel.VaultedFilesExpiration.TimeUnit);
            Assert.Equal(5, wrapper.OriginalViewModel.VaultedFilesExpiration.TimeValue);
            Assert.Equal(WorkspaceSyncSettingsForm.TimeUnit.Days, wrapper.VaultedFilesExpiration.TimeUnit);

            // An override set to Never never expires; set back to weeks it takes the typed values.
            WorkspaceSyncSettingsForm.ExpirationOverrideWrapper row = wrapper.ExpirationOverrides[0];
            row.TimeUnit = WorkspaceSyncSettingsForm.TimeUnit.Never;
            wrapper.ModifyExpirationOverride(row);
            Assert.True(row.OriginalExpirationOverride.NeverExpire);
            // A new wrapper built from the stored override reads Never back, so NeverExpire
            // round-trips to the form's unit.
            Assert.Equal(WorkspaceSyncSettingsForm.TimeUnit.Never, new WorkspaceSyncSettingsForm.ExpirationOverrideWrapper(row.OriginalExpirationOverride).TimeUnit);

            row.TimeUnit = WorkspaceSyncSettingsForm.TimeUnit.Weeks;
            // The time values are typed as strings and must end up in the override as the integers
            // 3 and 4.
            row.VaultedTimeValue = "3";
            row.NonVaultedTimeValue = "4";
            wrapper.ModifyExpirationOverride(row);
            Assert.False(row.OriginalExpirationOverride.NeverExpire);
            Assert.Equal(ViewModel.TimeUnit.Weeks, row.OriginalExpirationOverride.TimeUnit);
            Assert.Equal(3, row.OriginalExpirationOverride.VaultedTimeValue);
            Assert.Equal(4, row.OriginalExpirationOverride.NonVaultedTimeValue);
        }
    }
}
