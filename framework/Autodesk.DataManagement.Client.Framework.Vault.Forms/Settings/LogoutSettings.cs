namespace Autodesk.DataManagement.Client.Framework.Vault.Forms.Settings
{
    /// <summary> What the sign-out asks. </summary>
    public class LogoutSettings
    {
        public string LogOutMessage { get; set; }
    }
}
