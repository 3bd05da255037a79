/*
 * Publishes chosen sheets of a Revit model held in the vault as DWF files, adds those files to the
 * vault and records them in a sheet-set print job file. The short AddSheets overload downloads the
 * model version into a temporary folder, reads its sheets through the Dynamo service and passes
 * everything to the full overload with no progress reporter. The full overload checks inputs, gets
 * the sheet-set file, has the Dynamo server write one DWF per sheet id and adds the DWFs to the
 * vault. It then either builds a new print job or rewrites the existing one, and checks it in with
 * its dependencies. Progress goes out at 0, 20, 40, 60 and 80 percent when a reporter is given,
 * and a sheet-set file left checked out at the end has its checkout undone.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.DataManagement.Client.Framework.Currency;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.Vault.EdmAddIn.Revit.AddinIOC;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils.Objects;
using Connectivity.Explorer.BatchPlot;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.ExtensionHandler.DWF;
using Connectivity.Services.Document;
using Connectivity.Common;
using DynamoService;
using File = Connectivity.Services.Document.File;
using VDF = Autodesk.DataManagement.Client.Framework;

namespace Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils.Impl.SheetAddorImpl
{
    /// <summary>
    /// SheetAddor is used to add sheets to a vault document
    /// </summary>
    [ActiveClass(typeof(ISheetsAddor))]
    public class SheetAddor: ISheetsAddor
    {
        /// <summary>
        /// Collaborators injected through the constructor; they are assigned only there and never
        /// replaced afterwards.
        /// </summary>
        private IFileSystem _fileSystem;
        private IRevitDynamo _revitDynamo;
        private IVaultFile _vaultFile;
        private ISheetAddorHelper _sheetAddorHelper;
        private IDynamoServiceManager _dynamoServiceManager;
        private IVaultDependency _vaultDependency;


        public SheetAddor(ISheetAddorHelper sheetAddorHelper, IFileSystem fileSystem,
                    IRevitDynamo revitDynamo, IDynamoServiceManager dynamoServiceManager,
                    IVaultFile vaultFile, IVaultDependency vaultDependency)
        {
            _sheetAddorHelper = sheetAddorHelper;
            _fileSystem = fileSystem;
            _revitDynamo = revitDynamo;
            _dynamoServiceManager = dynamoServiceManager;
            _vaultFile = vaultFile;
            _vaultDependency = vaultDependency;
        }

        /// <summary>
        /// Add input sheets to the model in vault and save/overwrite to the input master file path 
        /// </summary>
        public void AddSheets(FileVersion fileVersion, VaultFilePathAbsolute sheetSetVaultPath, string dwfNamePrefix,
                                SelectedSheetInfo[] sheetInfos, RevitPublishOption publishOption)
        {
            // Only DynamoServiceException is wrapped in the common add-sheet error; any other
            // exception passes up unchanged.
            try
            {
                // The scope stays open until the full overload returns, so the downloaded model,
                // the DWFs and the local sheet-set copy all remain in the folder while they are
                // used.
                using (TempFolderScope tempFolder = new TempFolderScope())
                {
                    string localFilePath = _vaultFile.DownloadFileVersionByDateBiased(fileVersion, tempFolder.Directory.FullName);
                    var revitSheets = _revitDynamo.GetSheets(localFilePath);
                    AddSheets(fileVersion, sheetSetVaultPath, dwfNamePrefix, sheetInfos, publishOption,
                                                     tempFolder.Directory, localFilePath, revitSheets, null);
                }
            }
            catch (DynamoServiceException ex)
            {
                throw new RevitCommonUtilsException(Resource.AddSheet_CommonError, ex);
            }
        }

        /// <summary>
        /// Add input sheets to the model in vault and save/overwrite to the input master file path 
        /// </summary>
        public void AddSheets(FileVersion inputfileVersion, VaultFilePathAbsolute sheetSetVaultPath, string dwfNamePrefix,
                                SelectedSheetInfo[] sheetInfos, RevitPublishOption publishOption, DirectoryInfo tempFolder,
                                string localFilePath, Dictionary<long, RevitSheet> revitSheets, ICommonProgressReporter progressReporter)
        {
            // Works on a local copy of the argument; the reference passed in is not reassigned.
            FileVersion fileVersion = inputfileVersion;
            File psgVaultFile = null;
            try
            {
                UpdateProgress(0, Resource.AddSheet_StepUpdateFolder, progressReporter);

                // Both checks run before any checkout, so a failure here leaves no sheet-set file
                // checked out.
                _sheetAddorHelper.CheckPreconditions(sheetSetVaultPath, dwfNamePrefix, sheetInfos, publishOption);

                _sheetAddorHelper.CheckRVTFile(fileVersion, localFilePath);

                // The local sheet-set copy goes into the temporary folder under the same file name
                // as the target vault path.
                FilePathAbsolute psgLocalPath = new FilePathAbsolute(Path.Combine(tempFolder.FullName, sheetSetVaultPath.FileName));

                // A null result sends the code down the new-sheet-set branch; otherwise the else
                // branch loads the file from psgLocalPath.
                psgVaultFile = _sheetAddorHelper.GetAndCheckOutPSGVaultFile(sheetSetVaultPath, psgLocalPath);

                var dwfNameToSheetInfoDic = _sheetAddorHelper.GetAndCheckDwfFilePaths(fileVersion, tempFolder, revitSheets, sheetInfos,
                                                                                        dwfNamePrefix, publishOption.DwfType);
                // Re-keys the SelectedSheetInfo-to-DWF-path map by sheet id for the Dynamo call; a
                // repeated SheetId makes Add throw.
                var sheetInfoToDwfMapping = new Dictionary<long, string>();
                foreach (var kvp in dwfNameToSheetInfoDic)
                {
                    sheetInfoToDwfMapping.Add(kvp.Key.SheetId, kvp.Value);
                }

                // Create Sheet
                UpdateProgress(20, Resource.AddSheet_StepCreateSheet, progressReporter);

                // The Dynamo server writes the DWFs from the local model file to the paths in the
                // sheet-id map.
                _dynamoServiceManager.GetDynamoServer().CreateDWFs(localFilePath, sheetInfoToDwfMapping, publishOption);

                // Add Sheet to vault
                UpdateProgress(40, Resource.AddSheet_StepAddSheetToVault, progressReporter);

                // Each tuple holds the sheet info, the local DWF path and the vault file version
                // of the added DWF; later steps read Item1, Item2 and Item3 in that sense.
                List<Tuple<SelectedSheetInfo, string, FileVersion>> sheetInfoLocalPathVaultFiles = _sheetAddorHelper.AddSheetsToVault(fileVersion, dwfNameToSheetInfoDic, progressReporter);
                // Nothing added means there is nothing to put in a sheet set; the throw still
                // passes through the finally block below.
                if (sheetInfoLocalPathVaultFiles.Count == 0)
                {
                    throw new RevitCommonUtilsException(Resource.NoSheetsToAdd);
                }

                //Create SheetSet
                UpdateProgress(60, Resource.AddSheet_StepCreateSheetSet, progressReporter);

                if (psgVaultFile == null)
                {
                    // The job name is the file name up to its last dot, so "Plans.psg" gives
                    // "Plans".
                    string printJobName = sheetSetVaultPath.FileName.Substring(0, sheetSetVaultPath.FileName.LastIndexOf('.'));  // The print job name would be the sheetset to be created
                    CreateNewPrintJob(printJobName, sheetInfoLocalPathVaultFiles, progressReporter).Save(psgLocalPath.FullPath);

                    UpdateProgress(80, Resource.AddSheet_StepAddSheetSetToVault, progressReporter);

                    //  Modify a vault PSG file, and check in as new file
                    var sheets = new List<FileVersion>();
                    // The vault versions of the new DWFs become the children of the new sheet-set
                    // file.
                    foreach (var tuple in sheetInfoLocalPathVaultFiles)
                    {
                        sheets.Add(tuple.Item3);
                    }
                    psgVaultFile = _sheetAddorHelper.AddPSGToVault(sheets, sheetSetVaultPath, psgLocalPath);
                }
                else
                {
                    var vaultPrintJob = VaultPrintJob.Load(psgLocalPath.FullPath);

                    // Update vault dependencies of original psg file
                    var fileDependencyOptions = new VaultDependencyOptions(FileVersion.DependencyRelationEnum.RequiredChildren,
                                                                           false, false,
                                                                           File.Attributes.Dependency, false);
                    // Reads the current required-child links of the checked-out sheet-set version
                    // so they can be filtered and rewritten.
                    List<FileVersion.Dependency> dependencies = _vaultDependency.GetDependency(psgVaultFile.FileVersion,
                                                                                                fileDependencyOptions);

                    // The dependency list is passed by ref and replaced with the filtered list
                    // plus links to the new DWFs.
                    vaultPrintJob = UpdatePrintJob(vaultPrintJob, psgVaultFile, fileVersion.MasterId, sheetInfoLocalPathVaultFiles, ref dependencies, progressReporter);

                    // The rewritten job must be saved over the local copy before check-in, because
                    // check-in uses psgLocalPath.
                    vaultPrintJob.Save(psgLocalPath.FullPath);

                    UpdateProgress(80, Resource.AddSheet_StepAddSheetSetToVault, progressReporter);

                    psgVaultFile = _sheetAddorHelper.CheckinPSGVaultFile(psgVaultFile, psgLocalPath, dependencies);
                }

                // A null from either AddPSGToVault or CheckinPSGVaultFile is reported as the
                // common add-sheet error.
                if (psgVaultFile == null)
                {
                    throw new RevitCommonUtilsException(Resource.AddSheet_CommonError);
                }
            }
            finally
            {
                //undo the checkout process when exception happens
                if (psgVaultFile != null && psgVaultFile.CheckedOut)
                {
                    // This runs on success as well as on failure; only a file whose CheckedOut
                    // flag is still set has its checkout undone.
                    _vaultFile.UndoCheckOut(psgVaultFile, null);
                }
            }
        }

        /// <summary>
        /// Builds one plot source per tuple, each with a single plot file whose pages are the pages
        /// of that DWF, and appends them to the job. Each page carries its sheet id in AppData.
        /// Print order continues after the job's existing pages: with 5 pages already present and
        /// new DWFs of 2 and 1 pages, the new pages get orders 6, 7 and 8.
        /// </summary>
        private void AddDwfPagesToPrintJob(ref VaultPrintJob printJob,
            List<Tuple<SelectedSheetInfo, string, FileVersion>> sheetInfoLocalPathVaultFiles)
        {
            List<PlotSource> newPlotSources = new List<PlotSource>();
            // The handler reads each local DWF's pages and is disposed before the sources are
            // added to the job.
            using (var handler = new DwfPrintHandler())
            {
                foreach (var tuple in sheetInfoLocalPathVaultFiles)
                {
                    var source = UIUtil.SetPlotSource(new FileVersionExplorerObject(tuple.Item3), false, false, false);
                    var plotFile = new PlotFile(tuple.Item3, new List<FileVersion>() { tuple.Item3 }, source);
                    var fileInfo = new FileInfo(tuple.Item2);
                    var pages = handler.Pages(fileInfo);
                    foreach (var page in pages)
                    {
                        // Pages of a disabled sheet are still added, only marked as excluded.
                        if (!tuple.Item1.Enabled)
                            page.Excluded = true;
                        var vaultPage = new VaultPage(plotFile, tuple.Item2, page);
                        vaultPage.AppData = tuple.Item1.SheetId.ToString();
                        plotFile.Pages.Add(vaultPage);
                    }
                    source.Targets.Add(plotFile);

                    newPlotSources.Add(source);
                }
            }

            printJob.Sources.AddRange(newPlotSources);

            // Starts from the existing page count so that the pre-increment below gives the first
            // new page count + 1.
            int itemNum = printJob.Pages.Count;
            foreach (var source in newPlotSources)
            {
                foreach (var plotFile in source.Targets)
                {
                    foreach (VaultPage page in plotFile.Pages)
                    {
                        page.PrintOrder = (uint)(++itemNum);
                        printJob.Pages.Add(page);
                    }
                }
            }
        }

        /// <summary>
        /// Starts an empty job named after the sheet set and fills it with the pages of every added
        /// DWF.
        /// </summary>
        private VaultPrintJob CreateNewPrintJob(string printJobName, List<Tuple<SelectedSheetInfo, string, FileVersion>> sheetInfoToVaultFile,
                                                ICommonProgressReporter progressReporter)
        {
            var printJob = new VaultPrintJob(printJobName);

            AddDwfPagesToPrintJob(ref printJob, sheetInfoToVaultFile);

            return printJob;
        }

        /// <summary>
        /// Each existing RevitSheetLink child of the sheet set is dropped when it depends on any
        /// version of this model, and its plot source is removed from the job. Links of other types
        /// and sheet links to other models are kept. The new DWF pages and one RevitSheetLink per
        /// new DWF are then added, and the kept and new links replace the caller's list.
        /// </summary>
        private VaultPrintJob UpdatePrintJob(VaultPrintJob existingPrintJob, File psgVaultFile, long rvtMasterId,
                                    List<Tuple<SelectedSheetInfo, string, FileVersion>> sheetInfoToVaultFile,
                                    ref List<FileVersion.Dependency> dependencies,
                                    ICommonProgressReporter progressReporter)
        {
            var newDependencies = new List<FileVersion.Dependency>();
            var sheetRelationshipDependencies = new List<FileVersion.Dependency>();
            var sheetRelationshipSheetSets = new List<FileVersion>();

            //  Remove the existing sheets from the PSG file
            foreach (var dependency in dependencies)
            {
                // Only sheet links can be replaced; every other link type is carried over
                // unchanged.
                if (dependency.LinkType == "RevitSheetLink")
                {
                    sheetRelationshipDependencies.Add(dependency);
                    sheetRelationshipSheetSets.Add(dependency.Child);
                }
                else 
                {
                    newDependencies.Add(dependency);
                }
            }

            // Get vault file dependency options
            var vaultFileDependencyOptions =  new VaultDependencyOptions(FileVersion.DependencyRelationEnum.RequiredChildren,
                                                                          false, false,
                                                                          File.Attributes.Dependency, false);

            // The result is read by index i, so it has to list one entry per sheet child in the
            // same order as sheetRelationshipDependencies.
            var sheetSetsDependencies = _vaultDependency.GetDependencies(sheetRelationshipSheetSets, vaultFileDependencyOptions);
            
            var plotIdsToRemove = new List<FileVersion>();
            for (int i = 0; i < sheetRelationshipDependencies.Count; i++)
            {
                List<FileVersion.Dependency> rvtMasterDependencyToSheetSetVaultFiles = sheetSetsDependencies[i];
                
                // A sheet with no children cannot be tied to this model, so its link is kept.
                if (rvtMasterDependencyToSheetSetVaultFiles == null)
                {
                    // the vault file does not have any children/dependencies
                    newDependencies.Add(sheetRelationshipDependencies[i]);
                    continue;
                }

                bool found = false;
                foreach (var dependency in rvtMasterDependencyToSheetSetVaultFiles)
                {
                    // Compares master ids, so a sheet made from any version of the model counts as
                    // a match.
                    if (dependency.Child.MasterId == rvtMasterId)
                    {
                        found = true;
                        break;
                    }
                }

                if (found)
                    plotIdsToRemove.Add(sheetRelationshipDependencies[i].Child);
                else
                    newDependencies.Add(sheetRelationshipDependencies[i]);
            }

            List<long> plotSourcesIdToRemove = new List<long>();
            foreach (var fileVersion in plotIdsToRemove)
            {
                var plotFileExplorerObj = new FileVersionExplorerObject(fileVersion);
                // Plot sources in the job are matched to vault files through the plot id of the
                // file version.
                plotSourcesIdToRemove.Add(plotFileExplorerObj.PlotIdentity.PlotId);
            }

            // Add existing plot sources to psg file except the to be remove one.
            var sourcesToRemove = new List<PlotSource>();
            foreach (var plotSource in existingPrintJob.Sources)
            {
                if (plotSourcesIdToRemove.Contains(plotSource.Identity.PlotId))
                {
                    sourcesToRemove.Add(plotSource);
                }
            }
            // Old sources are removed before the new pages are added, so the print order below
            // counts only the pages that remain.
            existingPrintJob.Remove(sourcesToRemove);

            AddDwfPagesToPrintJob(ref existingPrintJob, sheetInfoToVaultFile);

            foreach (var tuple in sheetInfoToVaultFile)
            {
                // Marks each new DWF as a sheet link, so a later update of this model finds it
                // through the loop above.
                FileVersion.Dependency dependency = new FileVersion.Dependency(null, tuple.Item3, false, "RevitSheetLink", null, false, string.Empty);
                newDependencies.Add(dependency);
            }

            // Hands the rebuilt list back through the ref parameter for the check-in step.
            dependencies = newDependencies;

            return existingPrintJob; 
        }

        /// <summary>
        /// Update progress
        /// </summary>
        /// <param name="progressReporter"></param>
        private void UpdateProgress(int percent, string message, ICommonProgressReporter progressReporter)
        {
            // Without a reporter the call does nothing; with one, the dialog title is kept and the
            // step text is sent as the message.
            if (progressReporter != null)
            {
                progressReporter.ReportProgress(percent, progressReporter.DialogTitle, message, string.Empty, string.Empty);
            }
        }
    }
}
