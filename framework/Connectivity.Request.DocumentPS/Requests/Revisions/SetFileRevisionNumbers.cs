/*
 * Sets the revision number of several file versions in one document-service call and converts the
 * returned files with LifecycleRequestUtils.ToFiles. The lists are held by reference until Execute
 * runs.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Common;
using Connectivity.Request.DocumentPS.Requests.Lifecycles;
using Connectivity.Request.Runtime;
using FileIteration = Connectivity.Services.Document.File;
using FileVersion = Connectivity.Services.Document.FileVersion;

namespace Connectivity.Request.DocumentPS.Requests.Revisions
{
    /// <summary> Gives each file version the revision number at the same position; the result is the revised files. </summary>
    public class SetFileRevisionNumbers : CommonRequest<List<FileIteration>>
    {
        private readonly Connection m_connection;
        private readonly List<FileVersion> m_fileVersions;
        private readonly List<string> m_revisionNumbers;
        private readonly string m_comment;

        public SetFileRevisionNumbers(Connection connection, List<FileVersion> fileVersions, List<string> revisionNumbers, string comment)
        {
            m_connection = connection;
            m_fileVersions = fileVersions;
            m_revisionNumbers = revisionNumbers;
            m_comment = comment;
        }

        public override void Execute(RequestContext context)
        {
            // The count check runs first, so mismatched lists throw ArgumentException before the
            // server is called.
            LifecycleRequestUtils.CheckSameCount(m_fileVersions.Count, m_revisionNumbers.Count, "revision number");
            // Each version id is paired by position with a number: versions [v1, v2] with numbers
            // ["B", "C"] give v1 "B" and v2 "C".
            Result = LifecycleRequestUtils.ToFiles(m_connection, m_connection.WebServiceManager.DocumentServiceExtensions.UpdateFileRevisionNumbers(
                m_fileVersions.Select(f => f.Id).ToArray(), m_revisionNumbers.ToArray(), m_comment));
        }
    }
}
