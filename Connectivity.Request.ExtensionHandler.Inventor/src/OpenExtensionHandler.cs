/*
 * Builds the plan for opening an Inventor design file and lists the project files that can go with
 * it. GetProjectFiles walks from the selected file's folder up through its parents and turns each
 * .ipj it meets into an operation node. Open takes the chosen file node and project node and fills
 * an OpenResultData with one of four plans: a shell open, a refusal when several matching
 * instances run, reuse of a single running instance, or an executable path plus command line for a
 * new instance. The executable comes from the chosen open behavior. The default key leads to the
 * shell, and any other key targets the last-run Inventor or viewer path. The behavior definitions
 * returned at the end supply the keys that Open compares against.
 */
using System;
using System.IO;
using System.Management;
using System.Diagnostics;
using System.Collections.Generic;

using Connectivity.Request.Runtime;
using Connectivity.Request.Document.Services;
using Connectivity.Services.Document;
using Connectivity.Request.Document.Request.Folder;
using Connectivity.Request.Document.Currency.ExtensionHandler;
using Connectivity.Request.Document.Shared.Utils;
using Connectivity.Request.Vault.Request.InventorProjectFile;
using Connectivity.Common;
using Connectivity.Request.Common;
using Connectivity.Request.Document.Request.KnowledgeVault;
using Connectivity.Request.Document.Request.File;
using Connectivity.Request.Common.Internal.Utils;
using InventorServiceWrapper;
using InventorServiceWrapper.Util;
using Connectivity.Request.Document.Currency;

namespace Connectivity.Request.ExtensionHandler.Inventor.Internal
{
    [ExtensionHandler(new[] { "ipt", "iam", "ipn", "idw", "designdocument" }, FileOwner = FileOwner.Third_Party)]
    public class OpenExtensionHandler : IOpenExtensionHandler
    {
        #region public APIs

        public List<PluginOperationNode> GetProjectFiles(RequestContext rContext, FileVersion fv, Folder selectedFileFolder)
        {
            ProjectFileTools pft = new ProjectFileTools(rContext);
            List<ProjectFile> ipjFiles = new List<ProjectFile>();
            // FindAllProjectFiles takes its folder by ref and leaves it pointing at the last
            // folder it reached, so a clone is passed to keep selectedFileFolder unchanged for the
            // caller.
            Folder projectFolder = selectedFileFolder.Clone();
            ipjFiles = pft.FindAllProjectFiles(ipjFiles, ref  projectFolder);

            List<PluginOperationNode> projectFiles = new List<PluginOperationNode>();
            // Results come nearest folder first, because the walk collects a folder's .ipj files
            // before moving to its parent; each full vault path becomes the node's virtual folder.
            foreach (ProjectFile projFile in ipjFiles)
            {
                var virtualPath = VirtualFolder.FromVirtualFilePath(projFile.fullPath);
                projectFiles.Add(new PluginOperationNode(projFile.file.FileVersion, virtualPath));
            }
            return projectFiles;
        }

        // Planning exceptions raised after an executable path is known are caught and stored in
        // ErrorMessage, so the caller reads failures from the result rather than from a throw.
        public OpenResultData Open(RequestContext rContext, EditAbility editability, string fileOpenBehaviorDefinitionKey,
            PluginOperationNode opNode, PluginOperationNode projNode)
        {
            var reqArg = rContext.RequestArgs as Connectivity.Request.Vault.VaultRequestEventArgs;

            OpenResultData openData = new OpenResultData();
            
            string localFilePath = opNode.LocalPath;
            string componentUniqueId = opNode.ComponentUniqueId;

            // An empty local path returns the freshly created result untouched; nothing is set on
            // it at all.
            if (localFilePath != string.Empty)
            {
                openData.FileToOpen = localFilePath;

                string testLocation = null;
                // Only a non-default behavior key looks up an executable; with the default key
                // testLocation stays null and the shell branch below is taken.
                if (string.Compare(fileOpenBehaviorDefinitionKey, FileOpenBehaviorDefinition.Default.Key) != 0)
                {
                    testLocation = InventorApplicationLocations.GetLastRunInventorOrInventorViewPath();
                }

                // With no executable path, because of the default behavior or an empty lookup
                // result, the shell opens the file through its "open" verb.
                if (string.IsNullOrEmpty(testLocation))
                {
                    openData.OpenFileUsingShell = true;
                    openData.ProcessStartInfoVerb = "open";
                }
                else
                {
                    try
                    {
                        // Vault 2007 does not support client running under Win X64.
                        // ManagementObjectSearcher will run into exception.
                        // So have to handle.
                        ManagementObjectSearcher Query = new ManagementObjectSearcher("root\\CIMV2",
                        "SELECT * FROM Win32_Process WHERE ExecutablePath like '%inventor.exe'");
                        // Counts running processes whose executable path equals testLocation,
                        // ignoring case; the WMI LIKE filter only narrows to paths ending in
                        // inventor.exe, and the exact comparison below tells one install from
                        // another.
                        int invInstanceCount = 0;
                        if (Query != null)
                        {
                            try
                            {
                                using (ManagementObjectCollection queryCollection = Query.Get())
                                {
                                    foreach (ManagementObject mo in queryCollection)
                                    {
                                        string epath = (string)mo["ExecutablePath"];
                                        FileInfo fi = new FileInfo(epath);
                                        if (fi.Exists && string.Compare(fi.FullName, testLocation, true) == 0)
                                        {
                                            invInstanceCount++;
                                        }
                                    }
                                }
                            }
                            catch (Exception)
                            {
                                // When the WMI query throws, processes are listed by name instead;
                                // an exception here, such as from reading MainModule, stops the
                                // scan and keeps the count reached so far, possibly zero, which
                                // sends the code to the new-instance path.
                                try
                                {
                                    Process[] processList = Process.GetProcessesByName("inventor");
                                    for (int i = 0; i < processList.Length; i++)
                                    {
                                        if (string.Compare(processList[i].MainModule.FileName, testLocation, true) == 0)
                                        {
                                            invInstanceCount++;
                                        }
                                    }
                                }
                                catch (Exception)
                                {
                                }
                            }
                        }

                        // One matching instance is reused; two or more return editWarning2 with no
                        // ApplicationPath, before any warning or component open.
                        if (invInstanceCount > 0)
                        {
                            bool couldGetExclusivity = false;

                            // Opening the project with FileShare.None throws while another process
                            // holds it, so couldGetExclusivity ends true exactly when that open
                            // threw; a missing project file leaves it false.
                            try
                            {
                                if (System.IO.File.Exists(projNode.LocalPath))
                                {
                                    using (FileStream exclusiveProject = System.IO.File.Open(projNode.LocalPath, FileMode.Open, FileAccess.Read,
                                        FileShare.None))
                                    {
                                        exclusiveProject.Close();
                                    }
                                }
                            }
                            catch (Exception)
                            {
                                couldGetExclusivity = true;
                            }

                            if (invInstanceCount > 1)
                            {
                                openData.ErrorMessage = Resource.editWarning2;
                                return openData;
                            }

                            //Need to let user know in case the Inventor instance doesn't have the inventor project file for this process
                            //it is trying to open.
                            if (!couldGetExclusivity && projNode != null)
                            {
                                // The warning text depends on whether the document is opened for
                                // edit, and both variants name the project file.
                                if (editability == EditAbility.Editable)
                                    openData.WarningMessage = string.Format(Resource.editWarning1, projNode.FileVersion.Name);
                                else
                                    openData.WarningMessage = string.Format(Resource.openWarning, projNode.FileVersion.Name);
                            }

                            // With a component id the file is opened directly in the running
                            // instance, and AlreayOpened records that the open already happened;
                            // without one only ApplicationPath and FoundProcess are set.
                            if (!string.IsNullOrEmpty(componentUniqueId))
                            {
                                var application = InventorSelector.GetInventorApp(); //Inventor.Application

                                if (application != null)
                                {
                                    InventorServiceWrapper.Util.ModelState.OpenFileWithInventorApp(application,
                                        openData.FileToOpen, componentUniqueId);

                                    openData.AlreayOpened = true;
                                }
                            }

                            // No Argument is built on this path; FoundProcess marks that a running
                            // instance matched testLocation.
                            openData.ApplicationPath = testLocation;
                            openData.FoundProcess = true;

                            return openData;
                        }

                        //open with new instance of Inventor
                        if (!string.IsNullOrEmpty(componentUniqueId) && OpenFileWithNewInventorApp(testLocation, openData.FileToOpen, componentUniqueId))
                        {
                            // OpenFileWithNewInventorApp blocks while the new process starts and
                            // loads; ApplicationPath and Argument are still filled below whether
                            // or not it succeeded.
                            openData.AlreayOpened = true;
                        }

                        if (projNode == null) //no project return default argument
                        {
                            // The path is quoted so that a path containing spaces reaches the
                            // executable as one argument.
                            string fileToOpen = "\"" + localFilePath + "\"";

                            openData.ApplicationPath = testLocation;
                            openData.Argument = fileToOpen;
                        }
                        else
                        {
                            // Both arrays start empty, so when GetXREFPath fails and the failure
                            // is swallowed, the loop below has nothing to create.
                            string[] mappedLibPaths = new string[0];
                            string[] libPaths = new string[0];
                            try
                            {
                                string workspace;
                                ProjectFileTools pft = new ProjectFileTools(rContext);
                                pft.GetXREFPath(projNode, out mappedLibPaths, out libPaths, out workspace);
                            }
                            catch
                            {
                            }

                            // Creates each local library folder the project names before launch;
                            // CreateDirectory returns quietly for existing folders, and a folder
                            // that can't be created is skipped.
                            foreach (string dir in libPaths)
                            {
                                try
                                {
                                    Directory.CreateDirectory(dir);
                                }
                                catch
                                {
                                }
                            }

                            string fileToOpenCurrencyPath = "\"" + localFilePath + "\"";
                            string projectFileCmdSwitch;
                            // The switch depends on the executable: a path not ending in
                            // inventor.exe (checked lower-case) gets /S /IPJ:, while Inventor
                            // itself gets /pf inside the quotes. Example: C:\Inv\Inventor.exe with
                            // project C:\w\a.ipj and file C:\w\p.ipt gives "/pfC:\w\a.ipj"
                            // "C:\w\p.ipt".
                            if (!testLocation.ToLower().EndsWith("inventor.exe"))
                            {
                                projectFileCmdSwitch = "/S /IPJ:\"";
                            }
                            else
                            {
                                projectFileCmdSwitch = "\"/pf";
                            }
                            string fileToOpen = projectFileCmdSwitch + projNode.LocalPath + "\"" + " " + fileToOpenCurrencyPath;

                            openData.ApplicationPath = testLocation;
                            openData.Argument = fileToOpen;
                        }
                    }
                    catch (System.Exception e)
                    {
                        // Fields set before the exception, such as FileToOpen, stay in the result
                        // next to the message.
                        openData.ErrorMessage = e.Message;
                    }
                }
            }
            return openData;
        }

        //return true for OpenWithProcessMSId client, since the client is session mode application
        private bool OpenFileWithNewInventorApp(string invAppPath, string filePath, string inventorMSId)
        {
            // Starts invAppPath with no arguments and no shell, then waits for an application
            // object and for its Ready flag before handing it the file and component id; on either
            // timeout false is returned and the started process is left running.
            Process client = new Process();
            client.StartInfo.FileName = invAppPath;
            client.StartInfo.UseShellExecute = false;
            client.Start();

            global::Inventor.Application invApp = InventorSelector.GetInventorApp();
            const int sleepInterval = 1000; //1 second
            const int waitingTimeInSeconds = 100;
            // Queries once, then re-queries after each one-second sleep while i runs from 0 to
            // 100, so there are at most 101 sleeps.
            for (int i = 0; invApp == null && i <= waitingTimeInSeconds; invApp = InventorSelector.GetInventorApp(), i++)
            {
                System.Threading.Thread.Sleep(sleepInterval);
            }

            if (invApp != null)
            {
                bool inventorCompletedLoading = invApp.Ready;
                const int waitingForReadyTimeInSeconds = 300; // 5 minutes
                // Same pattern for Ready, with i up to 300, which allows at most 301 one-second
                // sleeps.
                for (int i = 0; !inventorCompletedLoading && i <= waitingForReadyTimeInSeconds; i++)
                {
                    System.Threading.Thread.Sleep(sleepInterval);
                    inventorCompletedLoading = invApp.Ready;
                }
                if (inventorCompletedLoading)
                {
                    InventorServiceWrapper.Util.ModelState.OpenFileWithInventorApp(invApp, filePath, inventorMSId);
                    return true;
                }
            }

            return false;
        }

        // Shared static definition; Open treats any key other than the default's, this one
        // included, as a request for the last-run executable path.
        internal static FileOpenBehaviorDefinition LastRunFileOpenBehavior = new FileOpenBehaviorDefinition
        {
            Key = "LastRunVersion",
            DisplayName = Resource.OpenHandlerFileOpenBehaviorLastRun,
            ExpectsSpecificVersion = false
        };

        public List<FileOpenBehaviorDefinition> GetSupportedFileOpenBehaviors()
        {
            // Last-run is listed first and is also what GetDefaultFileOpenBehavior returns.
            return new List<FileOpenBehaviorDefinition>
                   {
                       LastRunFileOpenBehavior,
                       FileOpenBehaviorDefinition.Default
                   };
        }

        public FileOpenBehaviorDefinition GetDefaultFileOpenBehavior()
        {
            return LastRunFileOpenBehavior;
        }

        public FileOpenBehaviorDefinition GetFileOpenBehavior(string fileOpenBehaviorDefinitionKey)
        {
            FileOpenBehaviorDefinition retDef = null;
            // Keys are matched case-sensitively; an unknown or null key returns null.
            if (string.Compare(fileOpenBehaviorDefinitionKey, LastRunFileOpenBehavior.Key) == 0)
            {
                retDef = LastRunFileOpenBehavior;
            }
            else if (string.Compare(fileOpenBehaviorDefinitionKey, FileOpenBehaviorDefinition.Default.Key) == 0)
            {
                retDef = FileOpenBehaviorDefinition.Default;
            }
            return retDef;
        }
        
        public string GetFriendlyName()
        {
            return "Inventor";
        }
        #endregion
    }
}
