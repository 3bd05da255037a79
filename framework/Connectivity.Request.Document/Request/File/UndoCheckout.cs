using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Document.Internal.Utils;
using Connectivity.Request.Runtime;
using Connectivity.Services.Document;

namespace Connectivity.Request.Document.Request.File
{
    /// <summary> Undoes a file's checkout, putting the stored version back at the local path (none: the local copy is left); the result is the latest version. </summary>
    public class UndoCheckout : RequestBase
    {
        private readonly Connection m_connection;
        private readonly global::Connectivity.Services.Document.File m_file;
        private readonly string m_downloadTo;

        public UndoCheckout(Connection connection, global::Connectivity.Services.Document.File file, string downloadToFile)
        {
            m_connection = connection;
            m_file = file;
            m_downloadTo = downloadToFile;
        }

        public FileVersion Result { get; private set; }

        public override void Execute(RequestContext context)
        {
            ProxyContext.Use(m_connection);
            Result = DocServices.Instance.UndoCheckout(m_file, m_downloadTo);
        }
    }
}
