using System.Collections.Generic;
using System.Linq;
using Autodesk.DataManagement.Client.Framework.Currency;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.FileSystem;

namespace Autodesk.DataManagement.Client.Framework.Vault.Models.ExtensionHandlers
{
    /// <summary>
    /// What a file-references provider works on: the downloaded file, whether the host has it open,
    /// its references with their new paths, settings (Properties) and the connection; the provider
    /// records a result per reference id, and a reference with a result other than Unprocessed is processed.
    /// </summary>
    public class UpdateFileReferencesModel
    {
        private readonly List<FileReference> m_references;
        private readonly Dictionary<string, FileReferenceUpdateStatus> m_results = new Dictionary<string, FileReferenceUpdateStatus>();

        public UpdateFileReferencesModel(Connection vaultConnection, FilePathAbsolute sourceFile, IEnumerable<FileReference> references, bool fileOpened)
        {
            VaultConnection = vaultConnection;
            SourceFile = sourceFile;
            m_references = references.ToList();
            FileOpened = fileOpened;
            Properties = new Dictionary<string, object>();
        }

        /// <summary> A model sharing the settings (Properties) of another. </summary>
        public UpdateFileReferencesModel(Connection vaultConnection, FilePathAbsolute sourceFile, IEnumerable<FileReference> references, bool fileOpened, IDictionary<string, object> properties)
            : this(vaultConnection, sourceFile, references, fileOpened)
        {
            Properties = properties;
        }

        public Connection VaultConnection { get; private set; }
        public FilePathAbsolute SourceFile { get; private set; }
        public bool FileOpened { get; private set; }
        public IDictionary<string, object> Properties { get; private set; }

        /// <summary> The reference with the id, or null. </summary>
        public FileReference GetReference(string refId)
        {
            return m_references.FirstOrDefault(r => r.RefId == refId);
        }

        public IEnumerable<FileReference> GetUnprocessedReferences()
        {
            return m_references.Where(r => !m_results.ContainsKey(r.RefId) || m_results[r.RefId].Status == FileReferenceUpdateStatus.UpdateStatus.Unprocessed).ToList();
        }

        public void SetUpdateReferenceResult(string refId, FileReferenceUpdateStatus.UpdateStatus status, string message)
        {
            m_results[refId] = new FileReferenceUpdateStatus(status, message) { Reference = GetReference(refId) };
        }

        /// <summary> The result recorded for the reference, or null while it is unprocessed. </summary>
        public FileReferenceUpdateStatus GetUpdateReferenceResult(string refId)
        {
            FileReferenceUpdateStatus result;
            return m_results.TryGetValue(refId, out result) ? result : null;
        }

        /// <summary> The result recorded for the reference, or null while it is unprocessed. </summary>
        public FileReferenceUpdateStatus GetStatus(FileReference reference)
        {
            return GetUpdateReferenceResult(reference.RefId);
        }
    }
}
