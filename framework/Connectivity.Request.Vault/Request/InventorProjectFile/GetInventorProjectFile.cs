using System.IO;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Document.Request.File;
using Connectivity.Request.Runtime;

namespace Connectivity.Request.Vault.Request.InventorProjectFile
{
    /// <summary>
    /// The vault's project file of the given name: the file at that vault path, or the file of that
    /// name in the folder of the vault's project file (no name: the vault's project file itself); null
    /// when there is none.
    /// </summary>
    public class GetInventorProjectFile : RequestBase
    {
        private readonly Connection m_connection;
        private readonly string m_projectFileName;

        public GetInventorProjectFile(Connection connection, string projectFileName)
        {
            m_connection = connection;
            m_projectFileName = projectFileName;
        }

        public Connectivity.Services.Document.File Result { get; private set; }

        public override void Execute(RequestContext context)
        {
            string path = m_projectFileName;
            if (string.IsNullOrEmpty(path) || !path.StartsWith("$"))
            {
                string location = m_connection.WebServiceManager.DocumentService.GetInventorProjectFileLocation();
                if (string.IsNullOrEmpty(location))
                    return;
                // With no name given, the vault's project file itself.
                path = string.IsNullOrEmpty(path) ? location : location.Substring(0, location.LastIndexOf('/') + 1) + Path.GetFileName(path.Replace('\\', '/'));
            }
            FindFileByPath find = new FindFileByPath(m_connection, path);
            find.Execute(context);
            Result = find.Result;
        }
    }
}
