/*
 * Hands out one of two file retrievers, latest or historical, chosen by a flag. Both are built
 * once in the constructor over the same mapping, file and Revit document services. Every call with
 * the same flag therefore returns the same instance, and any state it holds is shared.
 */
using Autodesk.Vault.EdmAddIn.Revit.AddinIOC;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils;

namespace Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils.Impl.FileRetriever
{
    /// <summary>
    /// FileRetriever menager
    /// </summary>
    [ActiveClass(typeof(IFileRetrieverManager))]
    public class FileRetrieverManager : IFileRetrieverManager
    {
        private IVaultMapping _vaultMapping;
        private IVaultFile _vaultFile;
        private IRevitDoc _revitDoc;
        private IFileRetriever m_fileLatestRetriever;
        private IFileRetriever m_fileHistoricalRetriever;

        public FileRetrieverManager(IVaultMapping vaultMapping, IVaultFile vaultFile, IRevitDoc revitDoc)
        {
            _vaultMapping = vaultMapping;
            _vaultFile = vaultFile;
            _revitDoc = revitDoc;
            // The historical and latest retrievers receive identical services and differ only in
            // type.
            m_fileHistoricalRetriever = new FileHistoricalRetriever(_vaultMapping, _vaultFile, _revitDoc);
            m_fileLatestRetriever = new FileLatestRetriever(_vaultMapping, _vaultFile, _revitDoc);
        }

        /// <summary>
        /// Get file retiever by isLatest parameter
        /// </summary>
        /// <param name="isLatest"></param>
        /// <returns></returns>
        public IFileRetriever GetFileRetriever(bool isLatest)
        {
            // true selects the latest retriever, false the historical one.
            if (isLatest)
            {
                return m_fileLatestRetriever;
            }
            else
            {
                return m_fileHistoricalRetriever;
            }
        }
    }
}
