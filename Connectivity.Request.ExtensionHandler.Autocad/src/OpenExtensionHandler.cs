/*
 * Decides how a drawing is opened: which installed executable to use, what launch argument to
 * pass, and whether a running process can be reused. Open reads the drawing's type from its
 * header, falling back to loading the database. It then picks an install record for that type;
 * under "SavedBy" it first looks for the install whose name matches the drawing's creator. If none
 * is found it takes any available install and notes when the opening and saving product names
 * differ. SetOpenResult turns the chosen path into either an application launch or a shell "open".
 * FindProcess caches its process query and process snapshot on the instance between calls.
 */
using System;
using System.Collections.Generic;
using System.Management;
using System.Diagnostics;
using System.IO;

using Connectivity.Request.Document.Currency;
using Connectivity.Request.Document.Currency.ExtensionHandler;
using Connectivity.Request.Document.Services;
using Connectivity.Request.Runtime;
using Connectivity.Services.Document;
using Connectivity.Request.Document.Shared.Utils;

// This type implements the framework's extension
// interface IOpenExtensionHandler
//
namespace Connectivity.Request.ExtensionHandler.Autocad.Internal
{
    #region OpenExtensionHandler Class

    /// <summary>
    /// Represents the open handler for AutoCAD on vault to execute standard actions under
    /// request open.
    /// 
    /// There should be an one to one mapping with an IExtensionHandler class and the 
    /// specific extensions that the plugin is responsible for
    /// </summary>
    [ExtensionHandlerAttribute(new string[] { "dwg", "dxf" }, FileOwner = FileOwner.Derived)]
    public class OpenExtensionHandler : IOpenExtensionHandler
    {

        #region Constants
        // Each parameter ends with a space, so appending the quoted file path at 657 keeps it a
        // separate argument. ACAD_PROFILE is used only by the fallback at 613, when the install
        // found there is not identified by IsACAD.
        public const string ACE_LAUNCH_PARAM = " /p <<ACADE>> /product ACADE ";
        public const string ACM_LAUNCH_PARAM = " /p <<ACADMPP>> /product ACADM ";
        public const string CIVIL3D_LAUNCH_PARAM = " /p <<C3D_Imperial>> /product C3D ";
        public const string ACAD_LAUNCH_PARAM = " /product ACAD ";
        public const string ACAD_PROFILE = " /p <<VANILLA>> ";
        #endregion

        #region Constructors
        public OpenExtensionHandler() 
        { }
        #endregion

        #region IOpenExtensionHandler Members
        /// <summary>
        /// This function allows the customization of a filename before it is actually resolved.  This allows the 
        /// customization of opening the .iam instead of the .ipj for example.  All required information to open the correct
        /// file should be contained within the NodeProperties dictionary which will be sent back to the Open function.
        /// </summary>
        /// <param name="rContext"></param>
        /// <param name="fv"></param>
        /// <param name="selectedFileFolder"></param>
        /// <returns></returns>
        public List<PluginOperationNode> GetProjectFiles(RequestContext rContext, FileVersion fv, Folder selectedFileFolder)
        {
            // Returns null rather than an empty list, so this handler supplies no project nodes
            // for the open.
            return null;
        }

        /// <summary>
        /// This function is used to customize the open operation.
        /// 
        /// A list of NodeProperties was received as a result of the above customization function, GetProjectFiles.  Whatever was received from GetProjectFiles
        /// will be passed back in here this is why all the information to customize the open operation should be stored within that list
        /// </summary>
        /// <param name="rContext"></param>
        /// <param name="editAbility"></param>
        /// <param name="fileOpenBehaviorDefinitionKey"></param>
        /// <param name="opNode"></param>
        /// <param name="projNode"></param>
        /// <returns></returns>
        public OpenResultData Open(RequestContext rContext, EditAbility editAbility,
                                   string fileOpenBehaviorDefinitionKey, PluginOperationNode opNode, PluginOperationNode projNode)
        {
            OpenResultData resultData = null;
            // When LocalPath is empty, resultData is never created and Open returns null.
            string fileToOpen = opNode.LocalPath;

            FixReferenceUtils fixRefUtils = new FixReferenceUtils(rContext);
            if (fileToOpen != string.Empty)
            {
                resultData = new OpenResultData();
                resultData.FileToOpen = fileToOpen;

                // The quotes keep a path containing spaces as one argument on the launch command
                // line.
                string fileWithQuotes = '\"' + fileToOpen + '\"';

                string usePath = null;
                // Always true here, so SetOpenResult always asks FindProcess whether the chosen
                // executable is already running.
                bool bUseRunningSession = true;
                String launchParam = String.Empty;
                ApplicationDifferenceData applicationDifference = null;

                // Under the Default behavior all detection is skipped and usePath stays null, so
                // SetOpenResult falls back to a shell "open". Any other key, including an
                // unrecognized one, goes through the detection below.
                if (string.Compare(fileOpenBehaviorDefinitionKey, FileOpenBehaviorDefinition.Default.Key) != 0)
                {
                    DwgFileType fileType = DwgFileType.Acad; // initialize to avoid compiler warning
                    try
                    {
                        // The cheap header check runs first; only a None result pays for opening
                        // the full database, which is closed again at once. An exception from
                        // either path returns a result that has only FileToOpen and ErrorMessage
                        // set, so no application is chosen.
                        fileType = DwgDatabase.GetFileTypeByHeader(fileToOpen);
                        if (fileType == DwgFileType.None)
                        {
                            DwgDatabase dwgDatabase = new DwgDatabase(fixRefUtils, fileToOpen, FileShare.Read);
                            fileType = dwgDatabase.GetDwgFileType();
                            dwgDatabase.Close();
                        }
                    }
                    catch (System.Exception e)
                    {
                        resultData.ErrorMessage = e.Message;
                        return resultData;
                    }

                    string savedByAppName = null;
                    try
                    {
                        // A failure to read the creator name is ignored. Null becomes empty so
                        // that the Replace at 587 and the comparisons below cannot throw.
                        savedByAppName = DwgDatabase.GetDWGCreatorName(fileToOpen);
                    }
                    catch { }
                    savedByAppName = savedByAppName ?? String.Empty;

                    InstallInfo installInfo = null;
                    switch (fileType)
                    {
                        case DwgFileType.Ace:
                            launchParam = ACE_LAUNCH_PARAM;

                            // The creator-matched lookup is tried only under SavedBy with a known
                            // creator name. If it finds nothing, or the behavior is Latest, the
                            // lookup is repeated with null.
                            if ((String.Compare(fileOpenBehaviorDefinitionKey, SavedByFileOpenBehavior.Key) == 0) && !String.IsNullOrEmpty(savedByAppName))
                            {
                                installInfo = AcadApplicationLocations.GetAutoCADElectricalInstallInfo(savedByAppName);
                            }

                            if (installInfo == null)
                            {
                                installInfo = AcadApplicationLocations.GetAutoCADElectricalInstallInfo(null);
                            }
                            break;

                        case DwgFileType.Civil3d:
                            launchParam = CIVIL3D_LAUNCH_PARAM;
                            //Civil3D does not have version restrictions,hence always open with the latest found.
                            installInfo = AcadApplicationLocations.GetAutoCADCivil3dInstallInfo(null);
                            // Creator names are ignored for this type. savedByAppName is set to
                            // the found install's own name, so the comparison at 625 reports no
                            // difference whenever an install exists.
                            savedByAppName = (installInfo == null) ? "Autodesk Civil 3D" : installInfo.ProductNameGlob;
                            break;

                        case DwgFileType.Acm:
                        case DwgFileType.Mdt:
                            launchParam = ACM_LAUNCH_PARAM;
                            // Removing the registered-trademark sign lets the name match install
                            // records. The stripped name is also what the comparison at 625 sees.
                            savedByAppName = savedByAppName.Replace("®", "");

                            if ((string.Compare(fileOpenBehaviorDefinitionKey, SavedByFileOpenBehavior.Key) == 0) && !String.IsNullOrEmpty(savedByAppName))
                            {
                                installInfo = AcadApplicationLocations.GetAutoCADMechanicalInstallInfo(savedByAppName);
                            }

                            if (installInfo == null)
                            {
                                installInfo = AcadApplicationLocations.GetAutoCADMechanicalInstallInfo(null);
                            }
                            break;

                        // This case has no null-argument fallback. Under Latest, or when no
                        // creator match is found, installInfo stays null and the block at 610
                        // picks an install. File types with no case here also reach 610 with
                        // installInfo null.
                        case DwgFileType.Acad:
                            launchParam = ACAD_LAUNCH_PARAM;

                            if ((string.Compare(fileOpenBehaviorDefinitionKey, SavedByFileOpenBehavior.Key) == 0) && !String.IsNullOrEmpty(savedByAppName))
                            {
                                installInfo = AcadApplicationLocations.GetVanillaAutoCADInstallInfo(savedByAppName);
                            }
                            break;
                    }

                    if (installInfo == null)
                    {
                        installInfo = AcadApplicationLocations.GetAnyAvailableAutoCADInstallInfo();
                        // The launch parameter is recomputed because the fallback install may not
                        // match the drawing's type. The null-conditional keeps a null installInfo
                        // from throwing here.
                        launchParam = AcadApplicationLocations.IsACAD(installInfo?.ProductId) ? ACAD_LAUNCH_PARAM : ACAD_PROFILE;
                    }

                    // If no install was found even by the fallback, usePath stays null and the
                    // file is opened through the shell.
                    if (installInfo != null)
                    {
                        usePath = installInfo.ExePath;

                        if (string.IsNullOrEmpty(savedByAppName))
                        {
                            // Fills in a display string when the creator is unknown, so the
                            // difference record below still has a saved-by description.
                            savedByAppName = Resource.UnknownSavedByVersion;
                        }

                        // The comparison ignores case. Any mismatch, including the unknown-version
                        // placeholder, produces ApplicationDifferenceData for the caller.
                        if (string.Compare(installInfo.ProductNameGlob, savedByAppName, true) != 0)
                        {
                            applicationDifference = new ApplicationDifferenceData()
                            {
                                OpeningApplicationDesc = installInfo.ProductNameGlob,
                                SavedByApplicationDesc = savedByAppName
                            };
                        }
                    }
                }

                SetOpenResult(usePath, resultData, bUseRunningSession, launchParam, fileWithQuotes, applicationDifference);
            }

            return resultData;
        }

        private void SetOpenResult(string usePath, OpenResultData resultData,
                                    bool bUseRunningSession, String launchParam, String fileWithQuotes, 
                                    ApplicationDifferenceData applicationDifference)
        {
            // A non-null path means a specific executable was chosen. Null means the drawing is
            // handed to the shell's default "open".
            if (usePath != null)
            {
                // Decide whether to reuse running process or start a new one.
                bool foundProcess = false;
                if (bUseRunningSession)
                {
                    // When a process with the same executable path is found, Argument is left
                    // unset and only ApplicationPath and FoundProcess are reported.
                    foundProcess = FindProcess(usePath);
                    resultData.FoundProcess = foundProcess;
                }
                if (!foundProcess)
                {
                    // Example: ACAD_LAUNCH_PARAM followed by "C:\a b.dwg" in quotes gives "
                    // /product ACAD \"C:\a b.dwg\"".
                    String argument = launchParam + fileWithQuotes;
                    resultData.Argument = argument;
                }
                resultData.ApplicationPath = usePath;
                resultData.ApplicationDifference = applicationDifference;

            }
            else
            {
                resultData.OpenFileUsingShell = true;
                resultData.ProcessStartInfoVerb = "open";
            }
        }

        // These static definitions are shared by every instance. Their Key values are the strings
        // Open and GetFileOpenBehavior compare against, case-sensitively.
        internal static FileOpenBehaviorDefinition LatestFileOpenBehavior = new FileOpenBehaviorDefinition()
        {
            Key = "Latest",
            DisplayName = Resource.OpenHandlerFileOpenBehaviorLatest,
            ExpectsSpecificVersion = false
        };

        internal static FileOpenBehaviorDefinition SavedByFileOpenBehavior = new FileOpenBehaviorDefinition()
        {
            Key = "SavedBy",
            DisplayName = Resource.OpenHandlerFileOpenBehaviorSavedBy,
            ExpectsSpecificVersion = true
        };

        /// <summary>
        /// This function identifies the file open behaviors supported by this plug-in. All plug-ins must support
        /// a "Default" file open behavior.
        /// </summary>
        /// <returns></returns>
        public List<FileOpenBehaviorDefinition> GetSupportedFileOpenBehaviors()
        {
            // Advertises three behaviors; Default must be among them, and only its key makes Open
            // skip detection.
            return new List<FileOpenBehaviorDefinition>()
            {
                LatestFileOpenBehavior,
                SavedByFileOpenBehavior,
                FileOpenBehaviorDefinition.Default
            };
        }

        /// <summary>
        /// Determines which file open behavior should be the default. 
        /// </summary>
        /// <returns></returns>
        public FileOpenBehaviorDefinition GetDefaultFileOpenBehavior()
        {
            // Latest is the default, so unless another behavior is chosen, Open detects the
            // drawing's type and picks an install for it.
            return OpenExtensionHandler.LatestFileOpenBehavior;
        }

        public FileOpenBehaviorDefinition GetFileOpenBehavior(string fileOpenBehaviorDefinitionKey)
        {
            // Given a key ('id') return the full FileOpenBehaviorDefinition.
            FileOpenBehaviorDefinition outFileOpenBehaviorDefinition = null;
            // Returns null for any key other than the three defined ones.
            if (string.Compare(fileOpenBehaviorDefinitionKey, OpenExtensionHandler.LatestFileOpenBehavior.Key) == 0)
            {
                outFileOpenBehaviorDefinition = OpenExtensionHandler.LatestFileOpenBehavior;
            }
            else if (string.Compare(fileOpenBehaviorDefinitionKey, OpenExtensionHandler.SavedByFileOpenBehavior.Key) == 0)
            {
                outFileOpenBehaviorDefinition = OpenExtensionHandler.SavedByFileOpenBehavior;
            }
            else if (string.Compare(fileOpenBehaviorDefinitionKey, FileOpenBehaviorDefinition.Default.Key) == 0)
            {
                outFileOpenBehaviorDefinition = FileOpenBehaviorDefinition.Default;
            }
            return outFileOpenBehaviorDefinition;
        }

        /// <summary>
        /// This function is used to return a user-friendly name of this extension for use as a UI display.
        /// </summary>
        public string GetFriendlyName()
        {
            return "AutoCAD";
        }

        #endregion

        #region Private Methods

        private void OpenFileUsingShell(string fileToEdit)
        {
            ProcessStartInfo psi = new ProcessStartInfo();
            psi.FileName = fileToEdit;
            psi.Verb = "open";

            Process.Start(psi);
        }

        // Both fields are filled on first use and reused by later FindProcess calls on the same
        // instance. The process array is a snapshot taken once and not refreshed.
        private ManagementObjectSearcher m_searcher;
        private Process[] m_acadProcesses;

        private bool FindProcess(string usePath){
            bool foundProcess = false;
            try
            {
                if (m_searcher == null)
                {
                    // WMI selects processes whose executable path ends in acad.exe. Each path is
                    // checked for existence and compared case-insensitively with usePath. Any
                    // exception, such as a null path making the cast or FileInfo fail, switches to
                    // the Process-based scan.
                    m_searcher = new ManagementObjectSearcher("root\\CIMV2", "SELECT * FROM Win32_Process WHERE ExecutablePath like '%acad.exe'");
                }
                ManagementObjectCollection queryCollection = m_searcher.Get();
                foreach (ManagementObject m in queryCollection)
                {
                    FileInfo info = new FileInfo((string)m["ExecutablePath"]);
                    if (info.Exists && (String.Compare(info.FullName, usePath, true) == 0))
                    {
                        foundProcess = true;
                        break;
                    }
                }
            }
            catch (Exception)
            {
                try
                {
                    if (m_acadProcesses == null)
                    {
                        m_acadProcesses = Process.GetProcessesByName("acad");
                    }
                    foreach (Process p in m_acadProcesses)
                    {
                        // Reading MainModule can throw for processes the caller cannot inspect.
                        // The inner catch then returns false, because a match would already have
                        // ended the loop.
                        if ((string.Compare(p.MainModule.FileName, usePath, true) == 0))
                        {
                            foundProcess = true;
                            break;
                        }
                    }
                }
                catch (Exception)
                {
                    return foundProcess;
                }
            }
            return foundProcess;

        }
        #endregion
    }
    
    #endregion
}
