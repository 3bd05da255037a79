/*
 * Declares retrieval of a Vault file version to the local machine, returning a FileRetrieveInfo
 * about the result.
 */
using Autodesk.Vault.EdmAddIn.Revit.Common;
using Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils;
using Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils.Objects;
using Connectivity.Services.Document;
using DataManagement.Common.Logging;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils;
using Autodesk.Vault.EdmAddIn.Revit.Utils;
using Document = Autodesk.Revit.DB.Document;

namespace Autodesk.Vault.EdmAddIn.Revit.Biz
{
    /// <summary>
    /// Callers choose between Vault's release-biased retrieval and the latest version through the
    /// two flags passed alongside the root file version.
    /// </summary>
    public interface IRetrieveFileBiz
    {
        /// <summary>
        /// Wrapper for FileLock.RetrieverVaultFile
        /// </summary>
        /// <param name="rootFileVersion"></param>
        /// <param name="releaseBiased">use vault's release biased option</param>
        FileRetrieveInfo RetrieverVaultFile(FileVersion rootFileVersion, bool releaseBiased, bool isLatest);
    }
}
