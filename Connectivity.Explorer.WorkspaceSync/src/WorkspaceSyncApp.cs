using Connectivity.Common;
using Connectivity.Common.Vault;
using System;

namespace Connectivity.Explorer.WorkspaceSync
{
    /// <summary>
    /// Interface to app
    /// </summary>
    public abstract class WorkspaceSyncApp
    {
        /// <summary>
        /// Holds the single app created on first access to Instance; it is never reset, so later
        /// reads return the same object.
        /// </summary>
        private static WorkspaceSyncApp m_instance;

        /// <summary>
        /// Whether signed in currently
        /// </summary>
        public abstract bool IsSignedIn { get; }

        /// <summary>
        /// Whether need to sign in
        /// </summary>
        public abstract bool RequireSignIn { get; }

        /// <summary>
        /// Vault connection manager
        /// </summary>
        public abstract VaultConnectionManager ConnectionManager { get; }

        /// <summary>
        /// Initialize application
        /// </summary>
        /// <param name="args">Args given to app</param>
        public abstract void Initialize(string[] args);

        /// <summary>
        /// Run the application
        /// </summary>
        public abstract void Run();

        /// <summary>
        /// Exit the application
        /// </summary>
        public abstract void Exit();

        /// <summary>
        /// Login or switch an environment
        /// </summary>
        public abstract void Login();

        /// <summary>
        /// Logout from Autodesk Vault
        /// </summary>
        public abstract void Logout();

        /// <summary>
        /// Access the instance
        /// </summary>
        public static WorkspaceSyncApp Instance
        {
            get
            {
                if (m_instance == null)
                {
                    // The config value must be a type name Type.GetType can resolve; a missing key
                    // or unknown type yields null rather than throwing.
                    Type appType = Type.GetType(System.Configuration.ConfigurationManager.AppSettings["workspaceSyncApp"]);
                    if (appType != null)
                    {
                        // Requires a public parameterless constructor; a type lacking one makes
                        // GetConstructor return null and this line throw.
                        m_instance = appType.GetConstructor(new Type[0]).Invoke(new Object[0]) as WorkspaceSyncApp;
                    }
                    // Covers both an unresolved type and a type that is not a WorkspaceSyncApp,
                    // since the "as" cast gives null.
                    if (m_instance == null)
                    {
                        throw new Exception(Resource.ErrorCreatingApp);
                    }
                }
                return m_instance;
            }
        }
    }
}
