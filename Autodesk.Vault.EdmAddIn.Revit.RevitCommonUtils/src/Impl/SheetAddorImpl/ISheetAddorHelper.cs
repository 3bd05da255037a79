/*
 * Declares the steps for publishing Revit sheets and a sheet-set (PSG) file to Vault. The
 * signatures chain together: GetAndCheckDwfFilePaths returns a map from each selected sheet to a
 * string path, which is the map shape AddSheetsToVault takes. AddSheetsToVault returns tuples
 * carrying one FileVersion per entry, and AddPSGToVault takes a list of FileVersion. The sheet-set
 * file goes through GetAndCheckOutPSGVaultFile, which yields the File that CheckinPSGVaultFile
 * takes back together with its dependencies.
 */
using System;
using System.Collections.Generic;
using Autodesk.DataManagement.Client.Framework.Currency;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils.Objects;
using Connectivity.Common;
using Connectivity.Services.Document;
using RevitAddInUtility;
using System.IO;
using File = Connectivity.Services.Document.File;

namespace Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils.Impl.SheetAddorImpl
{
    public interface ISheetAddorHelper
    {
        /// <summary>
        /// Takes the inputs that the later steps use (sheet-set Vault path, DWF name prefix and
        /// selected sheets), plus the Dynamo publish option.
        /// </summary>
        void CheckPreconditions(VaultFilePathAbsolute sheetSetVaultPath, string dwfNamePrefix, SelectedSheetInfo[] sheetInfos,
                               DynamoService.RevitPublishOption publishOption);
      
        void CheckRVTFile(FileVersion rvtfileVersion, string localFilePath);
       
        File GetAndCheckOutPSGVaultFile(VaultFilePathAbsolute sheetSetVaultPath, FilePathAbsolute localFilePath);

        File CheckinPSGVaultFile(File vaultFile, FilePathAbsolute localFilePath, List<FileVersion.Dependency> depndencies);

        Dictionary<SelectedSheetInfo, string> GetAndCheckDwfFilePaths(FileVersion rvtFileversion,
                                                                      DirectoryInfo tempFolder,
                                                                      Dictionary<long, RevitSheet> revitSheets,
                                                                      SelectedSheetInfo[] sheetInfos, string dwfNamePrefix,
                                                                      int dwfType);
        List<Tuple<SelectedSheetInfo,string,FileVersion>> AddSheetsToVault(FileVersion rvtFileVersion, Dictionary<SelectedSheetInfo, string> sheets,
                                                                           ICommonProgressReporter progressReporter);

        File AddPSGToVault(List<FileVersion> sheetVaultFiles, VaultFilePathAbsolute vaultFilePath, FilePathAbsolute psgFilePath);

        string GetSheetsFolderVaultPath(File rvtFile);
    }

   
}
