/*
 * Asks a file version for its attached visualization version after selecting the connection, and
 * keeps the answer as Result.
 */
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Document.Internal.Utils;
using Connectivity.Request.Runtime;
using Connectivity.Services.Document;

namespace Connectivity.Request.Document.Request.File
{
    /// <summary> The version's attached visualization file (.dwf or .dwfx), or null. </summary>
    public class GetAssociatedDWFFileVersion : RequestBase
    {
        private readonly Connection m_connection;
        private readonly FileVersion m_fileVersion;

        public GetAssociatedDWFFileVersion(Connection connection, FileVersion fileVersion)
        {
            m_connection = connection;
            m_fileVersion = fileVersion;
        }

        public FileVersion Result { get; private set; }

        public override void Execute(RequestContext context)
        {
            ProxyContext.Use(m_connection);
            // This lookup is a method on the version itself rather than on DocServices, but it
            // still runs after the connection has been selected above.
            Result = m_fileVersion.GetAssociatedDWFFileVersion();
        }
    }
}
