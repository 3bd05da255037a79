/*
 * Creates the application's vault connection manager lazily on first read and keeps it following
 * every later sign-in and sign-out.
 */
using Connectivity.Common.Vault;

namespace Connectivity.Application.VaultBase
{
    public partial class ApplicationClass
    {
        private VaultConnectionManager m_vaultManager;

        /// <summary> The keeper of the application's vault connection, taking up each sign-in's connection. </summary>
        public VaultConnectionManager VaultManager
        {
            get
            {
                if (m_vaultManager == null)
                {
                    m_vaultManager = new VaultConnectionManager();
                    // Primed with the current connection, which is null if read while signed out;
                    // the handlers below then pass on each later change.
                    m_vaultManager.PostSignIn(Connection);
                    AppSignin += (s, e) => m_vaultManager.PostSignIn(Connection);
                    AppSignout += (s, e) => m_vaultManager.PostSignOut();
                }
                return m_vaultManager;
            }
        }
    }
}
