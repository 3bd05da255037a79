namespace Autodesk.DataManagement.Client.Framework.Vault.Forms.Settings
{
    /// <summary> What the sign-in dialog shows first. </summary>
    public partial class LoginSettings
    {
        public string DialogCaption { get; set; }

        public string ServerName { get; set; }

        public string VaultName { get; set; }

        public string UserName { get; set; }

        /// <summary> Whether the dialog signs in by itself with the settings of the last sign-in. </summary>
        public AutoLoginModeValues AutoLoginMode { get; set; }

        public enum AutoLoginModeValues
        {
            Disabled,
            RestoreAndExecute,
            OnWithFallbackToFullUserInterface,
            OnWithErrorsIfNoCredentials,
            RestoreAndShowDialog,
        }
    }
}
