/*
 * Chooses which installed Revit executable should open a downloaded rvt, rfa or rte file, or falls
 * back to opening it through the Windows shell. Open reads the file's saved-in version through
 * RevitBasicFileInfoExtractor and gets installed products keyed by year from
 * InstalledProductResolver. It resolves the behaviour key, picks a product, checks whether that
 * exact executable is already running and reports any version mismatch. The two static behaviour
 * definitions are shared instances handed out by both GetFileOpenBehavior and
 * GetSupportedFileOpenBehaviors.
 */
namespace Connectivity.Request.ExtensionHandler.Revit.Internal
{
    #region Using Directives
    
    using System;
    using System.Management;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using System.IO;

    using ACET = Autodesk.Connectivity.WebServices;
    using Connectivity.Request.Runtime;
    using Connectivity.Request.Common.Currency;
    using Connectivity.Services.Document;
    using Connectivity.Request.Document.Services;
    using Connectivity.Request.Document.Currency.ExtensionHandler;

    using Autodesk.Revit.IO;
    using System.ComponentModel;

    #endregion

    [ExtensionHandler(new string[] { 
            "rvt",
            "rfa",
            "rte"
        }, FileOwner = FileOwner.Autodesk)]
    public class OpenExtensionHandler : IOpenExtensionHandler
    {
        // Shared definition for opening with the newest installed year. It needs no specific
        // version, and Open starts from the newest install for every key other than Default.
        internal static FileOpenBehaviorDefinition LatestFileOpenBehavior = new FileOpenBehaviorDefinition
        {
            Key = "Latest",
            DisplayName = Resource.LatestVersion,
            ExpectsSpecificVersion = false
        };

        // Shared definition that prefers the product whose year matches the file's saved-in
        // version. Open only switches to that product when that year is installed.
        internal static FileOpenBehaviorDefinition SavedByFileOpenBehavior = new FileOpenBehaviorDefinition
        {
            Key = "SavedBy",
            DisplayName = Resource.SavedByVersion,
            ExpectsSpecificVersion = true
        };



        /// <summary>
        /// This method is to support opening multiple file.
        /// Currently we don't need this feature thus return null.
        /// </summary>
        /// <param name="rContext"></param>
        /// <param name="fv"></param>
        /// <param name="selectedFileFolder"></param>
        /// <returns></returns>
        public List<PluginOperationNode> GetProjectFiles(RequestContext rContext, FileVersion fv, Folder selectedFileFolder)
        {
            return null;
        }

        /// <summary>
        /// Open the downloaded file with the product corresponding to its saved by version
        /// if no such product is available then use the latest product installed.
        /// </summary>
        /// <param name="rContext"></param>
        /// <param name="editAbility"></param>
        /// <param name="fileOpenBehaviorDefinitionKey"></param>
        /// <param name="opNode"></param>
        /// <param name="projNode"></param>
        /// <returns></returns>
        public OpenResultData Open(RequestContext rContext, EditAbility editAbility, string fileOpenBehaviorDefinitionKey,
            PluginOperationNode opNode, PluginOperationNode projNode)
        {
            // Stays null unless a Revit product is chosen below; a null result at the end selects
            // the shell fallback.
            OpenResultData resultData = null;
            string errorMessage = string.Empty;

            //If the localpath for revit file is not empty, we read current revit version
            //if the file is saved in the higher version, show reminder message to user.
            if (opNode.LocalPath != string.Empty)
            {
                // No exception from reading the file is caught here, so any failure leaves Open.
                RevitBasicFileInfo revitFileInfo = RevitBasicFileInfoExtractor.Extract(opNode.LocalPath);

                // Keys are release years. The resolver only adds a year that has at least one
                // install whose Revit.exe exists, so every list here is non-empty.
                var revitProducts = InstalledProductResolver.GetInstalledRevitProducts();

                FileOpenBehaviorDefinition fileOpenBehaviorDef = GetFileOpenBehavior(fileOpenBehaviorDefinitionKey);
                // An unknown key returns null at once, which skips the shell fallback below and
                // leaves the caller with no result.
                if (fileOpenBehaviorDef == null)
                {
                    return null;
                }

                int currentRevitReleaseVersion = 0;
                // Stays true when the version can't be read or parsed, which later marks the
                // saved-by version as unknown.
                bool runLatestByDefault = true;

                if (revitFileInfo != null
                    && !string.IsNullOrEmpty(revitFileInfo.SavedInVersion))
                {
                    // The year comes from the text after the last space. In "Revit 2012" the last
                    // space is at index 5, so Substring(6) gives "2012" and the year 2012. With no
                    // space, LastIndexOf gives -1 and the whole string is parsed. A non-numeric
                    // tail leaves the year at 0.
                    var savedInVersion = revitFileInfo.SavedInVersion;
                    //savedInVersion should be Revit 2012 like string
                    if (int.TryParse(savedInVersion.Substring(savedInVersion.LastIndexOf(' ') + 1), out currentRevitReleaseVersion))
                    {
                        runLatestByDefault = false;
                    }
                } 

                //Run Revit.exe
                if (revitProducts.Keys.Count > 0
                    &&
                    string.Compare(fileOpenBehaviorDefinitionKey, FileOpenBehaviorDefinition.Default.Key) != 0)
                {
                    //Run latest version of product or if none run this version of the file was save in.
                    RevitProductInstall revitProduct = GetLatestRevitProductInstall(revitProducts);

                    //Check for favor
                    if (fileOpenBehaviorDefinitionKey == SavedByFileOpenBehavior.Key)
                    {
                        // Example: for a 2012 file with 2012 and 2014 installed, the 2012 product
                        // replaces the latest. With only 2014 installed, the latest stays.
                        RevitProductInstall productSameAsCurrent =
                           GetRevitProductInstallByYear(revitProducts, currentRevitReleaseVersion);
                        if (productSameAsCurrent != null)
                        {
                            revitProduct = productSameAsCurrent;
                        }
                    }

                    //Revit is running if we can find its process with the right path
                    var wmiSearcher = new ManagementObjectSearcher(
                        @"root\CIMV2", 
                        "SELECT * FROM Win32_Process WHERE ExecutablePath like '%revit.exe'");
                    // Only a process whose full path equals the chosen ExePath, compared
                    // case-insensitively, counts. A different Revit year that is running leaves
                    // this false.
                    bool revitIsRunning = false;
                    if (wmiSearcher != null)
                    {
                        try
                        {
                            // WMI errors surface while enumerating the results, so this sits
                            // inside the try. Any exception switches to the process-name fallback.
                            var processList = wmiSearcher.Get();
                            foreach (var process in processList)
                            {
                                // Retrieve useful metadata
                                UInt32 processPid = (UInt32)process["ProcessId"];
                                // A process with no ExecutablePath makes this constructor throw,
                                // which also lands in the fallback.
                                FileInfo processPath = new FileInfo((string)process["ExecutablePath"]);
                                if ((processPath.Exists) && (0 == String.Compare(processPath.FullName, revitProduct.ExePath, true)))
                                {
                                    revitIsRunning = true;
                                    break;
                                }
                            }
                        }
                        catch (System.Exception)
                        {
                            //Just in case WMI via Management throws any exceptions
                            try
                            {
                                // The fallback matches processes named revit by their main module
                                // path. Reading MainModule can throw, and any such exception is
                                // swallowed, leaving revitIsRunning as found so far.
                                Process[] localByName = 
                                    Process.GetProcessesByName("revit");
                                for (int i = 0; i < localByName.Length; ++i)
                                {
                                    if (String.Compare(
                                        localByName[i].MainModule.FileName, revitProduct.ExePath, true) == 0)
                                    {
                                        revitIsRunning = true;
                                        break;
                                    }
                                }
                            }
                            catch (System.Exception)
                            {
                                //Just in case this throws
                            }
                        }
                    }


                    ApplicationDifferenceData appDif = null;
                    // A parsed version yields a difference only when its year differs from the
                    // chosen product. For example, a 2012 file opened by a 2014 install reports
                    // both descriptions, while a 2012 install reports none.
                    if (runLatestByDefault == false)
                    {
                        if (currentRevitReleaseVersion != revitProduct.Year)
                        {
                            appDif = new ApplicationDifferenceData
                            {
                                SavedByApplicationDesc = revitFileInfo.SavedInVersion
                                ,
                                OpeningApplicationDesc = revitProduct.ProductName
                            };
                        }
                    }
                    else
                    {
                        // With no parsed version the mismatch is always reported, using the
                        // unknown-version text as the saved-by description.
                        appDif = new ApplicationDifferenceData
                        {
                            SavedByApplicationDesc = Resource.UnknownSavedByVersion
                            ,
                            OpeningApplicationDesc = revitProduct.ProductName
                        };
                    }
                   
                    resultData = new OpenResultData();
                    resultData.ApplicationPath = revitProduct.ExePath;
                    resultData.FileToOpen = opNode.LocalPath;
                    // Quoted so that a path containing spaces reaches Revit as one argument.
                    resultData.Argument = "\"" + opNode.LocalPath + "\"";
                    // Tells the caller that the chosen executable was already running.
                    resultData.FoundProcess = revitIsRunning;
                    if (appDif != null)
                    {
                        resultData.ApplicationDifference = appDif;
                    }
                }
            }

            // Reached with no result when the local path is empty, no Revit install was found, or
            // the key is the Default behaviour. The file is then opened through its shell
            // association.
            if (resultData == null)
            {
                resultData = new OpenResultData();
                // With an empty local path, the result carries nothing to open but is still
                // returned rather than null.
                if (opNode.LocalPath != string.Empty)
                {
                    resultData.FileToOpen = opNode.LocalPath;
                    // Editable files use the "edit" verb, and files with no edit ability use
                    // "open".
                    resultData.ProcessStartInfoVerb = editAbility != EditAbility.None ? "edit" : "open";
                    resultData.OpenFileUsingShell = true;
                }
            }

            //If we have an error message, give it to the resolve
            resultData.ErrorMessage = errorMessage;

            return resultData;
        }

        // Picks the highest installed year and its first install; for example, keys 2012 and 2014
        // give the first 2014 entry. Indexing [0] relies on the resolver never adding an empty
        // list. Max is never called on an empty set because Open checks Keys.Count first.
        private RevitProductInstall GetLatestRevitProductInstall(
                Dictionary<int, List<RevitProductInstall>> revitProductInstallDict)
        {
            SortedSet<int> yearSort = new SortedSet<int>(revitProductInstallDict.Keys);
            return revitProductInstallDict[yearSort.Max()][0];
        }

        // Returns null for a year with no install, including year 0 when the saved-in version
        // wasn't parsed.
        private RevitProductInstall GetRevitProductInstallByYear(
            Dictionary<int, List<RevitProductInstall>> revitProductInstallDict, int year)
        {
            if (revitProductInstallDict.ContainsKey(year))
            {
                return revitProductInstallDict[year][0];
            }

            return null;
        }

        // Builds a new list on each call, in the order Latest, SavedBy, Default.
        public List<FileOpenBehaviorDefinition> GetSupportedFileOpenBehaviors()
        {
            return new List<FileOpenBehaviorDefinition>
            {
                LatestFileOpenBehavior,
                SavedByFileOpenBehavior,
                FileOpenBehaviorDefinition.Default
            };
        }


        public FileOpenBehaviorDefinition GetDefaultFileOpenBehavior()
        {
            return LatestFileOpenBehavior;
        }

        // Keys are compared with a culture-sensitive, case-sensitive compare, so "latest" is not
        // found. A null or unknown key returns null, which makes Open return null.
        public FileOpenBehaviorDefinition GetFileOpenBehavior(string fileOpenBehaviorDefinitionKey)
        {
            if (string.Compare(fileOpenBehaviorDefinitionKey, LatestFileOpenBehavior.Key) == 0)
            {
                return LatestFileOpenBehavior;
            }

            if (string.Compare(fileOpenBehaviorDefinitionKey, SavedByFileOpenBehavior.Key) == 0)
            {
                return SavedByFileOpenBehavior;
            }

            if (string.Compare(fileOpenBehaviorDefinitionKey, FileOpenBehaviorDefinition.Default.Key) == 0)
            {
                return FileOpenBehaviorDefinition.Default;
            }

            return null;
        }

        public string GetFriendlyName()
        {
            return "Revit";
        }
    }
}
