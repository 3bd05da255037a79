using DGNService;

namespace Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils
{
    /// <summary>
    /// This interface is used to get dgn server.
    /// If user has vaulted revit file related with dgn files,
    /// use the dgn server to look for the associated dgn.
    /// </summary>
    public interface IDGNServiceManager
    {
        /// <summary>
        /// Get dgn server
        /// </summary>
        /// <param name="vaultEXEPath">vault path</param>
        /// <returns>dgn server</returns>
        IDGNServer GetDGNServer(string vaultEXEPath = null);
    }
}
