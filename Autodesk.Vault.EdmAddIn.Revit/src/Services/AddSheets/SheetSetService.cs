using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils.Impl.SheetAddorImpl;
using Connectivity.Explorer.BatchPlot;
using FileVersion = Connectivity.Services.Document.FileVersion;

namespace Autodesk.Vault.EdmAddIn.Revit.Services.AddSheets
{
    /// <summary>
    /// Finds the sheet sets of a model in the vault: the sheet set named after the model in the
    /// folder that new sets of the model default to (<c>&lt;model&gt;-Sheets</c> beside it), with the
    /// ids of the sheets its pages hold (each page keeps its sheet's id).
    /// </summary>
    public class SheetSetService
    {
        public Dictionary<FileVersion, List<long>> FindSheetSets(string modelLocalPath)
        {
            var sheetSets = new Dictionary<FileVersion, List<long>>();
            var modelFolder = ClassFactory.Resolve<IVaultFolder>().GetVaultFolderByLocalFilePath(modelLocalPath);
            if (modelFolder == null)
                return sheetSets;

            string modelName = Path.GetFileNameWithoutExtension(modelLocalPath);
            var sheetSetFile = ClassFactory.Resolve<IVaultPath>().GetVaultFileByVaultPath(
                modelFolder.FullName + "/" + modelName + SheetAddorHelper.SETFOLDERPOSTFIX + "/" + modelName + SheetAddorHelper.SHEETSETEXT);
            if (sheetSetFile == null)
                return sheetSets;

            using (var tempFolder = new TempFolderScope())
            {
                string localPath = ClassFactory.Resolve<IVaultFile>().DownloadFileVersionByDateBiased(sheetSetFile.FileVersion, tempFolder.Directory.FullName);
                var printJob = VaultPrintJob.Load(localPath);
                var sheetIds = new List<long>();
                if (printJob != null)
                {
                    foreach (var page in printJob.Pages.OfType<VaultPage>())
                    {
                        if (long.TryParse(page.AppData, out long sheetId))
                            sheetIds.Add(sheetId);
                    }
                }
                sheetSets.Add(sheetSetFile.FileVersion, sheetIds);
            }
            return sheetSets;
        }
    }
}
