using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Document.Internal.Utils;
using Connectivity.Request.Runtime;
using Connectivity.Services.Document;

namespace Connectivity.Request.Document.Request.File
{
    /// <summary>
    /// Checks in a checked-out file from the local path with its dependencies, a new name (or
    /// none), its bill of materials and revision options; the result is the new version.
    /// </summary>
    public class CheckinFileWithDependencies : RequestBase
    {
        private readonly Connection m_connection;
        private readonly global::Connectivity.Services.Document.File m_file;
        private readonly string m_comment;
        private readonly bool m_keepCheckedOut;
        private readonly string m_localPath;
        private readonly FileVersion.Dependency[] m_dependencies;
        private readonly string m_newName;
        private readonly BOMData m_bomData;
        private readonly bool m_incRevision;
        private readonly bool m_copyBomForward;
        private readonly bool m_breakDwfLinks;

        public CheckinFileWithDependencies(Connection connection, global::Connectivity.Services.Document.File file, string comment, bool keepCheckedOut,
            string fullPathFileName, FileVersion.Dependency[] fileVersionDependencies, string newName, BOMData bomData, bool incRevision,
            bool copyBOMForward, bool breakDwfLinks, bool fileIsUnchanged = false)
        {
            m_connection = connection;
            m_file = file;
            m_comment = comment;
            m_keepCheckedOut = keepCheckedOut;
            m_localPath = fullPathFileName;
            m_dependencies = fileVersionDependencies;
            m_newName = newName;
            m_bomData = bomData;
            m_incRevision = incRevision;
            m_copyBomForward = copyBOMForward;
            m_breakDwfLinks = breakDwfLinks;
            FileIsUnchanged = fileIsUnchanged;
        }

        /// <summary> The caller found the local content equal to the stored version; the content is sent all the same. </summary>
        public bool FileIsUnchanged { get; private set; }

        public FileVersion Result { get; private set; }

        public override void Execute(RequestContext context)
        {
            ProxyContext.Use(m_connection);
            Result = DocServices.Instance.CheckinFileWithDependencies(m_file, m_comment, m_keepCheckedOut, m_localPath,
                m_dependencies ?? new FileVersion.Dependency[0], m_newName, m_bomData, m_incRevision, m_copyBomForward, m_breakDwfLinks);
        }
    }
}
