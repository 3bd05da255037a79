/*
 * Validates inputs and publishes selected Revit sheets as DWF or DWFX files into the vault,
 * linking each sheet to its Revit file version and linking a sheet set (PSG) file to the sheets.
 * Sheet DWFs go under a folder derived from the Revit file, '<parent>/<name>-Sheets/Sheets', which
 * GetSheetsFolderVaultPath computes for both the path checks and the upload.
 * GetAndCheckDwfFilePaths builds a temp DWF path per sheet and writes any existing sheet master id
 * onto the SelectedSheetInfo objects. AddSheetsToVault reads those ids to choose between checking
 * in a new version and adding a new file.
 */
using Autodesk.DataManagement.Client.Framework.Currency;
using Autodesk.Vault.EdmAddIn.Revit.AddinIOC;
using Connectivity.Common;
using Connectivity.Services.Document;
using DynamoService;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using File = Connectivity.Services.Document.File;

namespace Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils.Impl.SheetAddorImpl
{
    [ActiveClass(typeof(ISheetAddorHelper))]
    public class SheetAddorHelper: ISheetAddorHelper
    {
        // const
        public const string SHEETSETEXT = ".psg";
        /// <summary>
        /// Suffix added to the Revit file's base name to form the set folder name in
        /// GetSheetsFolderVaultPath.
        /// </summary>
        public const string SETFOLDERPOSTFIX = "-Sheets";
        /// <summary>
        /// Fixed name of the subfolder under the set folder that holds the sheet DWFs.
        /// </summary>
        public const string SHEETSFOLDERNAME = "Sheets";
        public const string DELIMITER = "-";
        /// <summary>
        /// Chosen by dwfType: 1 picks DWFEXT and any other value picks DWFXEXT.
        /// </summary>
        public const string DWFEXT = ".dwf";
        public const string DWFXEXT = ".dwfx";
        /// <summary>
        /// Middle token placed between the prefix and the sheet number in each DWF name.
        /// </summary>
        public const string SHEET = "Sheet";
        /// <summary>
        /// Link type given to each dependency from a sheet DWF to the Revit file, and from the PSG
        /// to each sheet.
        /// </summary>
        public const string REVITSHEETLINK = "RevitSheetLink";
        // The characters the vault refuses in file and folder names (the document requests'
        // FolderUtils holds no list of them).
        private static readonly char[] InvalidChars = "\\/:*?\"<>|".ToCharArray();

        // interface from autodesk
        private IFileSystem _fileSystem;
        private IVaultFile _vaultFile;
        private IVaultFolder _vaultFolder;
        private IVaultDependency _vaultDependency;
        private IVaultPath _vaultPath;

        /// <summary>
        /// Keeps the injected services as given; none is checked for null, so a null service fails
        /// only when a method first uses it.
        /// </summary>
        public SheetAddorHelper(IFileSystem fileSystem, IVaultFile vaultFile, IVaultFolder vaultFolder, IVaultDependency vaultDependency, IVaultPath vaultPath)
        {
            _fileSystem = fileSystem;
            _vaultFile = vaultFile;
            _vaultFolder = vaultFolder;
            _vaultDependency = vaultDependency;
            _vaultPath = vaultPath;
        }
        /// <summary>
        /// Check preconditions
        /// </summary>
        /// <param name="sheetSetVaultPath">psg vault file path</param>
        /// <param name="dwfNamePrefix">dwf name prefix</param>
        /// <param name="sheetInfos">selected sheet infos</param>
        /// <param name="publishOption">revit publish options</param>
        public void CheckPreconditions(VaultFilePathAbsolute sheetSetVaultPath, string dwfNamePrefix, SelectedSheetInfo[] sheetInfos, RevitPublishOption publishOption)
        {
            // A missing argument, an empty prefix or an empty sheet list all raise the same common
            // error, so the caller cannot tell which input failed.
            if (sheetSetVaultPath == null || string.IsNullOrEmpty(dwfNamePrefix) || publishOption == null || sheetInfos == null || sheetInfos.Length == 0)
            {
                throw new RevitCommonUtilsException(Resource.AddSheet_CommonError);
            }
        }
        /// <summary>
        /// Check Revit file. If is cloaked, throw a exception.
        /// </summary>
        /// <param name="rvtFileVersion">Revit file version.</param>
        /// <param name="localFilePath">local file path.</param>
        public void CheckRVTFile(FileVersion rvtFileVersion, string localFilePath)
        {
            // A null version, or one without a File, raises the common error before the cloaked
            // check would dereference it.
            if (rvtFileVersion == null || rvtFileVersion.File == null)
            {
                throw new RevitCommonUtilsException(Resource.AddSheet_CommonError);
            }
            var rvtfile = rvtFileVersion.File;
            var fileName = rvtfile.Name;
            // A cloaked file raises an access error; the file name fills both placeholders of that
            // message.
            if (rvtfile.Cloaked)
            {
                throw new RevitCommonUtilsException (string.Format (Resource.AddSheet_RevitFileInAccess_Error, fileName, fileName));
            }
        }
        /// <summary>
        /// Get and check out Sheetset psg file.
        /// </summary>
        /// <param name="sheetSetVaultPath">sheetset vault path.</param>
        /// <param name="localPath">local path.</param>
        /// <returns>Vault file.</returns>
        public File GetAndCheckOutPSGVaultFile(VaultFilePathAbsolute sheetSetVaultPath, FilePathAbsolute localPath)
        {
            // When no PSG exists at the path, null is returned unchanged, signalling that there is
            // no sheet set to check out.
            File psgVaultFile = _vaultPath.GetVaultFileByVaultPath(sheetSetVaultPath.FullPath);
            if (psgVaultFile != null)
            {
                // A PSG that is already checked out, cloaked or locked makes this fail before any
                // checkout is attempted.
                if(psgVaultFile.IsCheckedOutOrCloaked || psgVaultFile.Locked)
                    throw new RevitCommonUtilsException(Resource.AddSheet_StepCheckOutPSG_Error);
                Folder folder = _vaultFolder.GetFolder(_vaultPath.GetVaultFolderPath(sheetSetVaultPath.FullPath));
                // The returned File replaces the looked-up one, so callers receive the checked-out
                // state.
                psgVaultFile = _vaultFile.CheckOutLastVersionFile(folder, psgVaultFile, Environment.MachineName, localPath.FullPath, "", localPath.FullPath, true);
            }
            return psgVaultFile;
        }
        /// <summary>
        /// Get and check dwf files.
        /// </summary>
        /// <param name="rvtFileVersion">Revit file version</param>
        /// <param name="tempFolder">temp folder for the dwf files.</param>
        /// <param name="revitSheets">sheets of the Revit file.</param>
        /// <param name="sheetInfos">selected sheets.</param>
        /// <param name="dwfNamePrefix">dwf prefix.</param>
        /// <param name="dwfType">dwf type, dwf or dwfx.</param>
        /// <returns>dwf file paths for each sheet</returns>
        public Dictionary<SelectedSheetInfo, string> GetAndCheckDwfFilePaths(FileVersion rvtFileVersion, DirectoryInfo tempFolder, Dictionary<long, Objects.RevitSheet> revitSheets, SelectedSheetInfo[] sheetInfos, string dwfNamePrefix, int dwfType)
        {
            // Maps each selected sheet to its temp DWF path; sheet ids absent from revitSheets are
            // skipped silently, and if two entries are equal as keys, Add throws.
            Dictionary<SelectedSheetInfo, string> orderedDWFFilePathDictionary = new Dictionary<SelectedSheetInfo, string>();
            foreach (SelectedSheetInfo info in sheetInfos)
            {
                if (revitSheets.ContainsKey(info.SheetId))
                {
                    Objects.RevitSheet newSheet = revitSheets[info.SheetId];
                    string number = newSheet.SheetNumber;
                    string name = newSheet.Name;
                    // Strips every invalid character from both parts; e.g. number 'A/101' and name
                    // 'Plan: L1' become 'A101' and 'Plan L1'.
                    foreach (char s in InvalidChars)
                    {
                        name = name.Replace(s.ToString(), string.Empty);
                        number = number.Replace(s.ToString(), string.Empty);
                    }
                    // With prefix 'P' and dwfType 1 this gives 'P-Sheet-A101-Plan L1.dwf'; any
                    // other dwfType gives the .dwfx extension.
                    string dwfFileName = dwfNamePrefix + "-" + SHEET + "-" + number + "-" + name + ((dwfType == 1) ? DWFEXT : DWFXEXT);
                    string tempDwf = Path.Combine(tempFolder.FullName, dwfFileName);
                    orderedDWFFilePathDictionary.Add(info, tempDwf);
                }
            }
            // None of the selected ids matched a Revit sheet, so there is nothing to publish.
            if (orderedDWFFilePathDictionary.Count() == 0)
            {
                throw new RevitCommonUtilsException(Resource.AddSheet_CommonError);
            }
            string sFolder = GetSheetsFolderVaultPath(rvtFileVersion.File);
            List<string> filePaths = new List<string>();
            List<long> masterIDs = new List<long>();
            // Splits the sheets into those with a known master id, collected in masterIDs, and new
            // ones, whose target vault path is collected in filePaths.
            foreach(SelectedSheetInfo info in orderedDWFFilePathDictionary.Keys)
            {
                if(!info.ExistingSheetMasterId.HasValue)
                {
                    // Vault path of the sheet inside the sheets folder, joined with '/' and using
                    // only the file name part of the temp path.
                    string filePath = string.Format("{0}{1}{2}", sFolder, Path.AltDirectorySeparatorChar, _fileSystem.GetFileName( orderedDWFFilePathDictionary[info]));
                    File existingFile = _vaultPath.GetVaultFileByVaultPath(filePath);
                    if (existingFile != null)
                    {
                        // Writes the found master id back into the caller's SelectedSheetInfo;
                        // AddSheetsToVault later uses it to check in a new version instead of
                        // adding a file.
                        info.ExistingSheetMasterId = existingFile.MasterId;
                        masterIDs.Add(info.ExistingSheetMasterId.Value);
                    }
                    else
                    {
                        filePaths.Add(filePath);
                    }
                }
                else
                {
                    masterIDs.Add(info.ExistingSheetMasterId.Value);
                }
                
            }
            // Every existing sheet must be free: a checked-out, cloaked or locked latest version
            // aborts the whole run before anything is uploaded; a master id with no latest file is
            // passed over.
            foreach(long masterID in masterIDs)
            {
                File dwfVaultFile = _vaultFile.GetLatestFileByMasterId(masterID);
                if (dwfVaultFile != null && (dwfVaultFile.IsCheckedOutOrCloaked || dwfVaultFile.Locked))
                {
                    throw new RevitCommonUtilsException(Resource.AddSheet_StepCheckOutSheet_Error);
                }
            }
            // Paths collected as new are queried again, and any that now resolves to a vault file
            // raises an error naming that path.
            foreach(string filePath in filePaths)
            {
                File existingFile = _vaultPath.GetVaultFileByVaultPath(filePath);
                if (existingFile != null)
                {
                    throw new RevitCommonUtilsException(string.Format(Resource.AddSheet_ExistingSheet_Error, filePath));
                }
            }
            return orderedDWFFilePathDictionary;
        }

        /// <summary>
        /// Add sheets to vault with dependency.
        /// </summary>
        /// <param name="rvtFileVersion">Revit file version</param>
        /// <param name="sheets">sheets to be added.</param>
        /// <param name="progressReporter">progress reporter.</param>
        /// <returns>file version of the added dwfs.</returns>
        public List<Tuple< SelectedSheetInfo, string, FileVersion>> AddSheetsToVault(FileVersion rvtFileVersion, Dictionary<SelectedSheetInfo, string> sheets, ICommonProgressReporter progressReporter)
        {
            List<Tuple< SelectedSheetInfo, string, FileVersion>> resultVaultFiles = new List<Tuple< SelectedSheetInfo, string, FileVersion>>();
            string sFolder = GetSheetsFolderVaultPath(rvtFileVersion.File);
            // Destination for sheets added as new files, resolved under the Revit file's first
            // parent folder.
            Folder destFolder = _vaultFolder.GetChildFolderByPath(rvtFileVersion.File.ParentFolders[0], sFolder, true);
            int addedCount = 0;
            // totalCount is nonzero whenever the loop body runs, so the division in the progress
            // call cannot be by zero.
            int totalCount = sheets.Count();

            foreach (var sheet in sheets)
            {
                string localPath = _fileSystem.GetFileName(sheet.Value);
                string message = string.Format(Resource.AddSheet_StepAddSheetToVault_Onebyone, localPath);
                // Progress is reported as 40 plus up to 20 points scaled by addedCount over
                // totalCount; integer division truncates that share.
                UpdateProgress(40 + 20 *addedCount/totalCount, message, progressReporter);
                // A sheet whose DWF is not on disk is skipped, so the result can hold fewer
                // entries than the input.
                if (_fileSystem.FileExists(sheet.Value))
                {
                    List<FileVersion.Dependency> dependencies = new List<FileVersion.Dependency>();
                    // Each sheet gets one dependency on the Revit file version, tagged with the
                    // REVITSHEETLINK link type.
                    FileVersion.Dependency dependency = new FileVersion.Dependency(null, rvtFileVersion, false, REVITSHEETLINK, null, false, string.Empty);
                    dependencies.Add(dependency);
                    File newFileVersion = null;
                    // A known master id means the sheet already exists: its latest version is
                    // checked out and then checked in from the new DWF with the link.
                    if(sheet.Key.ExistingSheetMasterId.HasValue)
                    {
                        newFileVersion = _vaultFile.GetLatestFileByMasterId(sheet.Key.ExistingSheetMasterId.Value);
                        _vaultFile.CheckOutLastVersionFile(newFileVersion.ParentFolders[0], newFileVersion, Environment.MachineName, sheet.Value, string.Empty, null, false);
                        newFileVersion = _vaultFile.CheckInFile(newFileVersion, string.Empty, false, sheet.Value, dependencies.ToArray(), localPath, null, false, false, false, null).File;
                    }
                    // Falls back to adding a new file in the sheets folder when there was no
                    // master id or the check-in returned no File.
                    if(newFileVersion == null)
                    {
                        newFileVersion = _vaultFile.AddFile(destFolder, sheet.Value, string.Empty, string.Empty, dependencies.ToArray(), null, Autodesk.Connectivity.WebServices.FileClassification.None, false, false, null);
                    }
                    // Only sheets that produced a vault File are returned, each paired with its
                    // temp path and the new FileVersion.
                    if (newFileVersion != null)
                    {
                        resultVaultFiles.Add(new Tuple< SelectedSheetInfo, string, FileVersion>(sheet.Key, sheet.Value, newFileVersion.FileVersion));
                    }
                }
            }
            return resultVaultFiles;
        }

        /// <summary>
        /// Link PSG to vault
        /// </summary>
        /// <param name="sheetVaultFiles">sheet set vault file</param>
        /// <param name="vaultFilePath">file vault path</param>
        /// <param name="localFilePath">local path</param>
        /// <returns>file</returns>
        public File AddPSGToVault(List<FileVersion> sheetVaultFiles, VaultFilePathAbsolute vaultFilePath, FilePathAbsolute localFilePath)
        {
            // Keyed by FileVersion.Id, so a version passed more than once yields a single
            // dependency.
            Dictionary<long, FileVersion.Dependency> dependencyList = new Dictionary<long, FileVersion.Dependency>();
            foreach (FileVersion vaultFile in sheetVaultFiles)
            {
                FileVersion.Dependency dependency = new FileVersion.Dependency(null, vaultFile, false, REVITSHEETLINK, null, false, string.Empty);
                if (!dependencyList.ContainsKey(vaultFile.Id))
                {
                    dependencyList.Add(vaultFile.Id, dependency);
                }
            }
            // The PSG is added to the folder of its own vault path; if that folder is not found, a
            // plain Exception is thrown rather than RevitCommonUtilsException.
            Folder psgVaultFolder = _vaultFolder.GetFolder(_vaultPath.GetVaultFolderPath(vaultFilePath.FullPath));
            if (psgVaultFolder == null)
            {
                throw new Exception(Resource.NO_PSGFILE_FOLDER_WARN);
            }
            return _vaultFile.AddFile(psgVaultFolder, localFilePath.FullPath, string.Empty, string.Empty, dependencyList.Values.ToArray(), null, Autodesk.Connectivity.WebServices.FileClassification.None, false, false, null);
        }

        /// <summary>
        /// Checkin psg vault file.
        /// </summary>
        /// <param name="vaultFile">vault file.</param>
        /// <param name="localFilePath">local file.</param>
        /// <param name="dependencies">links.</param>
        /// <returns>vault file.</returns>
        public File CheckinPSGVaultFile(File vaultFile, FilePathAbsolute localFilePath, List<FileVersion.Dependency> dependencies)
        {
            // Checks in the existing PSG from the local copy with the given links; dependencies
            // must not be null, since ToArray is called on it.
            return _vaultFile.CheckInFile(vaultFile,"",false, localFilePath.FullPath, dependencies.ToArray(), null, null, false, false, false, null).File;
        }
        /// <summary>
        /// Get the sheets sub folder name.
        /// </summary>
        /// <param name="rvtFile">Revit file.</param>
        /// <returns>sheets folder vault path.</returns>
        public string GetSheetsFolderVaultPath(File rvtFile)
        {
            // Only the first parent folder is used, and a file with no parent folders throws here.
            Folder parentFolder = rvtFile.ParentFolders[0];
            string setFolderName = string.Format("{0}{1}", _fileSystem.GetFileNameWithoutExtension(rvtFile.Name), SETFOLDERPOSTFIX);
            string setFolderFullPath = string.Format("{0}{1}{2}", parentFolder.FullName, Path.AltDirectorySeparatorChar, setFolderName);
            // E.g. 'Tower.rvt' in '$/Projects' gives '$/Projects/Tower-Sheets/Sheets'.
            setFolderFullPath = string.Format("{0}{1}{2}", setFolderFullPath, Path.AltDirectorySeparatorChar, SHEETSFOLDERNAME);
            return setFolderFullPath;
        }

        /// <summary>
        /// Update progress reporter.
        /// </summary>
        /// <param name="percent">percent.</param>
        /// <param name="message">message.</param>
        /// <param name="progressReporter">progress reporter</param>
        private void UpdateProgress(int percent, string message, ICommonProgressReporter progressReporter)
        {
            // A null reporter is allowed and simply skips reporting.
            if (progressReporter != null)
            {
                progressReporter.ReportProgress(percent, progressReporter.DialogTitle, message, string.Empty, string.Empty);
            }
        }
    }
}
