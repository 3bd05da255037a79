namespace Autodesk.DataManagement.Addin.Vault
{
    /// <summary>
    /// What a sign-in uses and remembers: credentials, server and vault, the sign-in choices, and
    /// what the sign-in dialog offers (anonymous sign-in and its caption, the connection's name).
    /// </summary>
    public class ConnectInfo
    {
        public string UserName { get; set; }
        public string Password { get; set; }
        public string Server { get; set; }
        public string Vault { get; set; }
        public bool IsAnonymous { get; set; }
        public bool IsWindowsAuthentication { get; set; }
        public bool IsDialogExpanded { get; set; }
        public bool IsAutoLogin { get; set; }
        public bool AllowAnonymous { get; set; }
        public string AnonymousCaption { get; set; }
        public string ConnectionName { get; set; }
    }
}
