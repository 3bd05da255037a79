using Autodesk.Connectivity.JobProcessor.Extensibility;
using DynamoService;

namespace Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils
{
    /// <summary>
    /// The interface provides job processor related methods.
    /// </summary>
    public interface IJobProcessor
    {
        /// <summary>
        /// Add dwf job.
        /// </summary>
        /// <param name="vaultFile">vault file.</param>
        void AddCreateDwfJob(global::Connectivity.Services.Document.File vaultFile);

        /// <summary>
        /// Add sheets job.
        /// </summary>
        /// <param name="targetFileVersion">target file.</param>
        /// <param name="sheetSetName">sheetst name.</param>
        /// <param name="dwfNamePrefix">dwf name prefix.</param>
        /// <param name="sheetInfos">selected sheets.</param>
        /// <param name="publishOption">publish options</param>
        void AddSheetsJob(global::Connectivity.Services.Document.FileVersion targetFileVersion, string sheetSetName, string dwfNamePrefix, SelectedSheetInfo[] sheetInfos, RevitPublishOption publishOption);

        /// <summary>
        /// Call webservice to add job.
        /// </summary>
        /// <param name="dwfCreateJob">dwf job.</param>
        void SendToJobServer(IJob dwfCreateJob);

        /// <summary>
        /// Job Server is enabled.
        /// </summary>
        /// <returns>Yes or No.</returns>
        bool IsJobServerEnable();
    }
}
