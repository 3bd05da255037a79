using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;

namespace Connectivity.ClientShared.Doc.API.RevisionBlock
{
    /// <summary>The revision block options of the signed-in vault, shared by the option dialogs.</summary>
    public class OptionsManager
    {
        private static readonly OptionsManager s_instance = new OptionsManager();

        public static OptionsManager Instance
        {
            get { return s_instance; }
        }

        /// <summary>The connection the options belong to.</summary>
        public Connection Connection { get; private set; }

        /// <summary>Starts over for a connection, before a dialog shows the options.</summary>
        public void Reset(Connection connection)
        {
            Connection = connection;
        }
    }
}
