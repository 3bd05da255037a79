// Stand-in for the web-service manager of the document server's client tools
// (Autodesk.Connectivity.WebServicesTools): signs in with the given credentials and hands out the
// services, all sharing the session's security header.
using System;
using Autodesk.Connectivity.WebServices;

namespace Autodesk.Connectivity.WebServicesTools
{
    public partial interface IWebServiceCredentials
    {
        string ServerName { get; }
        string VaultName { get; }
        /// <summary>Signs in and returns the session's security header.</summary>
        SecurityHeader SignIn();
    }

    /// <summary>Credentials of a user of the store, checked at sign-in.</summary>
    public partial class UserPasswordCredentials : IWebServiceCredentials
    {
        public UserPasswordCredentials(string server, string vault, string userName, string password)
        {
            ServerName = server;
            VaultName = vault;
            UserName = userName;
            Password = password;
        }

        public string ServerName { get; private set; }
        public string VaultName { get; private set; }
        public string UserName { get; private set; }
        public string Password { get; private set; }

        public SecurityHeader SignIn()
        {
            AuthService auth = new AuthService();
            auth.SignIn(ServerName, UserName, Password, VaultName);
            return auth.SecurityHeaderValue;
        }
    }

    public partial class WebServiceManager : IDisposable
    {
        private readonly SecurityHeader m_header;

        /// <summary>Signs in; throws when the store refuses the credentials.</summary>
        public WebServiceManager(IWebServiceCredentials credentials)
        {
            Credentials = credentials;
            m_header = credentials.SignIn();
        }

        public IWebServiceCredentials Credentials { get; private set; }
        public string Ticket { get { return m_header.Ticket; } }
        public long UserId { get { return m_header.UserId; } }

        public AuthService AuthService { get { return Service<AuthService>(); } }
        public DocumentService DocumentService { get { return Service<DocumentService>(); } }
        public JobService JobService { get { return Service<JobService>(); } }
        public KnowledgeVaultService KnowledgeVaultService { get { return Service<KnowledgeVaultService>(); } }
        public SecurityService SecurityService { get { return Service<SecurityService>(); } }

        /// <summary>A service that calls under this manager's session.</summary>
        public T Service<T>() where T : WebServiceBase, new()
        {
            return new T { SecurityHeaderValue = m_header, Url = Credentials.ServerName };
        }

        /// <summary>Signs out.</summary>
        public void Dispose()
        {
            AuthService.SignOut();
        }

        public static partial class Internal
        {
            /// <summary>
            /// The proxies' shared call information: raised when the signed-in connection changes.
            /// </summary>
            public partial class CommonProxyInfo
            {
                private static readonly CommonProxyInfo s_instance = new CommonProxyInfo();

                public static CommonProxyInfo Instance { get { return s_instance; } }

                /// <summary>Called before a service call; does nothing unless a caller sets it.</summary>
                public EventHandler BeginCall = delegate { };

                public string Ticket { get; private set; }

                public event EventHandler VaultConnectionChanged;

                public void ConnectionChanged(string ticket)
                {
                    Ticket = ticket;
                    EventHandler handler = VaultConnectionChanged;
                    if (handler != null)
                        handler(this, EventArgs.Empty);
                }
            }
        }
    }
}
