namespace Connectivity.Proxies.Utils
{
    /// <summary>
    /// The account a proxy calls under: the server host, the vault, the user's name and password,
    /// and the ticket and user id of the current sign-in.
    /// </summary>
    public class SecurityContext
    {
        public SecurityContext(string remoteHost, string knowledgeVault, string userName, string password)
        {
            RemoteHost = remoteHost;
            KnowledgeVault = knowledgeVault;
            UserName = userName;
            Password = password;
        }

        public string RemoteHost { get; set; }
        public string KnowledgeVault { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string Ticket { get; set; }
        public long UserID { get; set; }
    }
}
