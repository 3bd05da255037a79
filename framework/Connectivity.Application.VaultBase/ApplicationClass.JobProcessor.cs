using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;

namespace Connectivity.Application.VaultBase
{
    /// <summary>
    /// The application as the job handlers run it inside the job processor: without a window, on
    /// the connection of the job being run.
    /// </summary>
    public partial class ApplicationClass
    {
        /// <summary> Takes the connection the job handler set (ConnectionManager.Connection), and with it the workgroup it signed in to. </summary>
        public void UpdateLocalWorkgroup()
        {
            UseConnection(ConnectionManager.JobConnection);
        }

        /// <summary> Runs the application with no main window: initializes it and its plug-ins only. </summary>
        public void RunWithNoFrame()
        {
            Initialize();
        }

        /// <summary> No About box without a window. </summary>
        public override void ShowAboutDialog()
        {
        }

        internal void UseConnection(Connection connection)
        {
            Connection = connection;
        }
    }
}
