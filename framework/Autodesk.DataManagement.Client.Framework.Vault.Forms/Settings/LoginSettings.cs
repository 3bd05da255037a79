namespace Autodesk.DataManagement.Client.Framework.Vault.Forms.Settings
{
    /// <summary> What the sign-in dialog shows first. </summary>
    public class LoginSettings
    {
        public string DialogCaption { get; set; }

        public string ServerName { get; set; }

        public string VaultName { get; set; }

        public string UserName { get; set; }
    }
}
