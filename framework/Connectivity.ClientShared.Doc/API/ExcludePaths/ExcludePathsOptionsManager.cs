using System.Collections.Generic;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;

namespace Connectivity.ClientShared.Doc.API.ExcludePaths
{
    /// <summary>The local paths the add-ins leave out of the vault, shared by the option dialogs.</summary>
    public class ExcludePathsOptionsManager
    {
        private static readonly ExcludePathsOptionsManager s_instance = new ExcludePathsOptionsManager();

        public static ExcludePathsOptionsManager Instance
        {
            get { return s_instance; }
        }

        /// <summary>The connection the options belong to.</summary>
        public Connection Connection { get; private set; }

        /// <summary>The excluded paths.</summary>
        public List<string> ExcludePaths { get; private set; } = new List<string>();

        /// <summary>Starts over for a connection, before a dialog shows the options.</summary>
        public void Reset(Connection connection)
        {
            Connection = connection;
        }
    }
}
