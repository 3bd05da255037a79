// Stand-in for the single-sign-on service wrapper: the sign-in service is not rebuilt. Signing in
// signs in the local user of this machine at once, with a fresh opaque token that the local share
// service stand-in accepts; the registered notifier is told of each change.
using System;

namespace Autodesk.Connectivity.IDServicesWrapper
{
    public delegate void LoginStatusNotifier(NotifierEventArgs args);

    public class NotifierEventArgs : EventArgs
    {
        public NotifierEventArgs(bool loggedIn)
        {
            LoggedIn = loggedIn;
        }

        public bool LoggedIn { get; }
    }

    public class UserInfo
    {
        public string Name { get; set; }
        public string Id { get; set; }
        public string Email { get; set; }
    }

    public class IDServicesManaged
    {
        private static readonly IDServicesManaged s_instance = new IDServicesManaged();
        private LoginStatusNotifier m_notifier;
        private string m_token;
        private UserInfo m_user;

        public static IDServicesManaged GetInstance()
        {
            return s_instance;
        }

        public void Initialize(int endpoint, IntPtr applicationHandle, LoginStatusNotifier notifier)
        {
            m_notifier = notifier;
        }

        public bool IsLoggedIn()
        {
            return m_token != null;
        }

        public bool IsOAuth2TokenExpired()
        {
            return false;
        }

        public bool IsLoginValid()
        {
            return m_token != null;
        }

        public bool LogIn()
        {
            m_token = Guid.NewGuid().ToString("N");
            string name = Environment.UserName;
            m_user = new UserInfo { Name = name, Id = name, Email = name + "@localhost" };
            m_notifier?.Invoke(new NotifierEventArgs(true));
            return true;
        }

        public void LogOut()
        {
            m_token = null;
            m_user = null;
            m_notifier?.Invoke(new NotifierEventArgs(false));
        }

        public string GetOAuth2AccessToken()
        {
            return m_token;
        }

        public UserInfo GetUserInfo()
        {
            return m_user ?? new UserInfo();
        }
    }
}
