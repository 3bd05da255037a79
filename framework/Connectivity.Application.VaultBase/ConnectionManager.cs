using System;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;

namespace Connectivity.Application.VaultBase
{
    /// <summary> The running application's connection, and its sign-in and sign-out as connection events (for the extension runtime). </summary>
    internal class ConnectionManager
    {
        private static ConnectionManager s_instance;
        private ApplicationClass m_app;

        public static ConnectionManager Instance
        {
            get
            {
                if (s_instance == null || s_instance.m_app != VaultExplorerAppBase.Instance)
                    s_instance = new ConnectionManager(VaultExplorerAppBase.Instance);
                return s_instance;
            }
        }

        private ConnectionManager(ApplicationClass app)
        {
            m_app = app;
            if (app != null)
            {
                app.AppSignin += (s, e) => OnSignIn?.Invoke(this, new ConnectionEventArgs(app.Connection));
                app.AppSignout += (s, e) => OnSignOut?.Invoke(this, new ConnectionEventArgs(null));
            }
        }

        /// <summary> The signed-in connection, or null. </summary>
        public Connection Connection
        {
            get { return m_app == null ? null : m_app.Connection; }
            set
            {
                s_jobConnection = value;
                m_app?.UseConnection(value);
            }
        }

        /// <summary> The connection a job handler set for the application it runs (see ApplicationClass.UpdateLocalWorkgroup). </summary>
        internal static Connection JobConnection
        {
            get { return s_jobConnection; }
        }

        private static Connection s_jobConnection;

        public event EventHandler<ConnectionEventArgs> OnSignIn;

        public event EventHandler<ConnectionEventArgs> OnSignOut;
    }
}
