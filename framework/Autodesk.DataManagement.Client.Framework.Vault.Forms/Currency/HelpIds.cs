namespace Autodesk.DataManagement.Client.Framework.Vault.Forms.Currency
{
    /// <summary>The help ids of the vault sign-in dialogs.</summary>
    public static class HelpIds
    {
        public const string LoginDialog = "ADCF_LoginDialog";
        public const string LogoutDialog = "ADCF_LogoutDialog";
    }
}
