/*
 * Gets every version of a file from the document services after selecting the connection. When
 * asked for checked-in versions only, it filters the list in memory.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Document.Internal.Utils;
using Connectivity.Request.Runtime;
using Connectivity.Services.Document;

namespace Connectivity.Request.Document.Request.File
{
    /// <summary> Every version of a file, or only its checked-in ones. </summary>
    public class GetFileVersions : RequestBase
    {
        private readonly Connection m_connection;
        private readonly global::Connectivity.Services.Document.File m_file;
        private readonly bool m_checkedInOnly;

        public GetFileVersions(Connection connection, global::Connectivity.Services.Document.File file, bool checkedInOnly)
        {
            m_connection = connection;
            m_file = file;
            m_checkedInOnly = checkedInOnly;
        }

        public List<FileVersion> Result { get; private set; }

        public override void Execute(RequestContext context)
        {
            ProxyContext.Use(m_connection);
            List<FileVersion> versions = DocServices.Instance.GetFileVersions(m_file);
            // A version is kept when its file is not checked out, or when its number is at most
            // the given file's MaxCheckedInVersionNumber. Example: a checked-out file with a
            // maximum checked-in number of 4 and versions 1 to 5 keeps 1 to 4 and drops 5.
            Result = m_checkedInOnly ? versions.Where(v => !v.File.CheckedOut || v.VersionNumber <= m_file.MaxCheckedInVersionNumber).ToList() : versions;
        }
    }
}
