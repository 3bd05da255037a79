/*
 * Finds Inventor project (.ipj) files in the vault and maps a project's workspace and library
 * locations onto local folders. ProjectFile pairs a vault file with its full virtual path.
 * ProjectFileTools holds the request context and resolves the default project, first from a
 * user-specified path request and otherwise from the knowledge vault's project location.
 * FindAllProjectFiles walks a folder chain upward, collecting .ipj files. GetXREFPath loads a
 * downloaded project into an Apprentice session, rewrites its workspace relative to the project's
 * folder, turns each library's vault path into a local path through GetPathRelativeToProjectFile,
 * and then restores the previously active project.
 */
using System;
using System.IO;
using System.Collections.Generic;

using Connectivity.Request.Runtime;
using Connectivity.Request.Util.Apprentice;
using Connectivity.Request.Document.Services;
using Connectivity.Services.Document;
using Connectivity.Request.Document.Currency;
using Connectivity.Request.Document.Shared.Utils;
using Connectivity.Request.Document.Currency.ExtensionHandler;
using Connectivity.Request.Vault;
using Connectivity.Request.Vault.Request.InventorProjectFile;
using Connectivity.Request.Document.Request.KnowledgeVault;
using Connectivity.Request.Document.Request.File;
using Connectivity.Common;
using Connectivity.Request.Document.Request.Folder;
using File = Connectivity.Services.Document.File;
namespace Connectivity.Request.ExtensionHandler.Inventor.Internal
{
    #region class ProjectFile

    /// <summary>
    /// Plain holder built by FindAllProjectFiles, where fullPath is the folder's full name joined
    /// to the file name with '/'.
    /// </summary>
    public class ProjectFile
    {
        public File file;
        public string fullPath;

        public ProjectFile(File fi, string filePath)
        {
            file = fi;
            fullPath = filePath;
        }
    }

    #endregion

    #region class ProjectFileTools

    /// <summary>
    /// Utility methods to search for project files
    /// </summary>
    internal class ProjectFileTools
    {
        #region private fields

        private RequestContext m_rContext;     

        #endregion

        #region constructors

        internal ProjectFileTools(RequestContext rContext)
        {
            m_rContext = rContext;
        }

        #endregion

        #region internal methods

        /// <summary>
        /// Tries two sources in order: the path from GetUserSpecifiedInventorProjectFile, mapped to
        /// a vault file through FileUtils, and then the location reported by
        /// GetInventorProjectFileLocation for the request's connection, looked up by path. Both
        /// outputs stay null when neither yields a file; otherwise the folder is the file's first
        /// parent folder.
        /// </summary>
        internal void GetDefaultInventorProjectFile(out FileVersion projectFileVersion, out Folder projectFolder)
        {
            VaultRequestEventArgs reqArg = m_rContext.RequestArgs as VaultRequestEventArgs;
            projectFileVersion = null;
            projectFolder = null;
            GetUserSpecifiedInventorProjectFile userPath = new GetUserSpecifiedInventorProjectFile();
            RequestRuntimeManager.Instance.RequestExecutor.Execute(userPath);
            string userPathResult = userPath.Result;

            File vaultProjFile = new FileUtils(m_rContext).GetInventorProjectFile(userPathResult);
            if (vaultProjFile == null)
            {
                //if that doesn't work then we try the next defined source: The Knowledge Vault
                GetInventorProjectFileLocation getProjectFile = new GetInventorProjectFileLocation(reqArg.VDFConnection);
                RequestRuntimeManager.Instance.RequestExecutor.Execute(getProjectFile);
                string projectFilePath = getProjectFile.Result;

                // An empty location skips the path lookup and leaves vaultProjFile null.
                if (!string.IsNullOrEmpty(projectFilePath))
                {
                    FindFileByPath findByPath = new FindFileByPath(reqArg.VDFConnection, projectFilePath);
                    RequestRuntimeManager.Instance.RequestExecutor.Execute(findByPath);
                    vaultProjFile = findByPath.Result;
                }
            }

            if (vaultProjFile != null)
            {
                projectFileVersion = vaultProjFile.FileVersion;
                projectFolder = vaultProjFile.ParentFolders[0];
                return;
            }
        }

        /// <summary>
        /// Neither the version nor the folder passed in affects the search; the result comes from
        /// GetDefaultInventorProjectFile, which first resets both outputs to null.
        /// </summary>
        internal void FindProjectFileVersion(FileVersion fileVersion, Folder folder,
            out FileVersion projectFileVersion, out Folder projectFolder)
        {
            projectFileVersion = null;          
            projectFolder = folder;
            GetDefaultInventorProjectFile(out projectFileVersion, out projectFolder);
        }

        /// <summary>
        /// The dictionary is not consulted; like the other overload, this returns the default
        /// project file.
        /// </summary>
        internal void FindProjectFileVersion(Dictionary<string, string> virtualFolders,
            out FileVersion projectFileVersion, out Folder projectFolder)
        {
            projectFileVersion = null;
            projectFolder = null;
            GetDefaultInventorProjectFile(out projectFileVersion, out projectFolder);
        }

        /// <summary>
        /// Recursively adds the .ipj files of projectFolder and each ancestor to ipjFiles and
        /// returns that same list. Parents are found by cutting the path at its last '/', so $/A/B
        /// visits $/A/B, $/A and $, and the walk stops at $ because it holds no '/'. Because
        /// projectFolder is passed by ref, it ends at the last folder reached, or null if a parent
        /// lookup returned null.
        /// </summary>
        internal List<ProjectFile> FindAllProjectFiles(List<ProjectFile> ipjFiles, ref Folder projectFolder)
        {             
            if (projectFolder == null)
                return ipjFiles;

            var reqArg = m_rContext.RequestArgs as Connectivity.Request.Vault.VaultRequestEventArgs;
            File[] files = FolderServices.Instance.GetFiles(projectFolder, File.Attributes.None).ToArray();

            foreach (File fi in files)
            {
                FileInfo fiTest = new FileInfo(fi.Name);
                // The comparison is exact and case-sensitive, so a name ending in .IPJ is not
                // collected.
                if (fiTest.Extension == ".ipj")
                {
                    string filePath = projectFolder.FullName + System.IO.Path.AltDirectorySeparatorChar + fi.Name;
                    var pj = new ProjectFile(fi, filePath);
                    ipjFiles.Add(pj);
                }
            }
            string path = projectFolder.FullName;
            int index = path.LastIndexOf('/'); // the vault's separator, whatever Mono's MONO_IOMAP makes AltDirectorySeparatorChar
            if (index != -1)
            {
                string parentFolderPath = path.Substring(0, index);
                projectFolder = FolderServices.Instance.GetFolderByPath(parentFolderPath);
                FindAllProjectFiles(ipjFiles, ref projectFolder);
            }

            return ipjFiles;
        }

        /// <summary>
        /// This method returns relative path of the file which will be referenced inside .ipj file.
        /// </summary>
        /// <param name="projectDir">Path of the inventor project file.</param>
        /// <param name="fullPath">Absolute path of the .ipt/.iam/.idw/.ipn/.ipj file which is required to be made as relative w.r.t. the project file directory path.</param>
        /// <returns></returns>
        public string GetPathRelativeToProjectFile(string projectDir, string fullPath)
        {
            // Strips the leading segments that the project's folder and fullPath share, then adds
            // one ../ per remaining project folder segment and a leading ./. Example: projectDir
            // $/Designs/Proj/a.ipj and fullPath $/Designs/Lib give $/Designs/Proj/ and
            // $/Designs/Lib/; $ and Designs match, Proj/ is left over, so the result is ./../Lib.
            // A fullPath equal to the project folder gives ".".
            string altDirSep = System.IO.Path.AltDirectorySeparatorChar.ToString();
            bool isDone = false;

            //clean up the input a little
            fullPath = fullPath.Trim();
            // With a trailing separator, every segment, the last one included, is followed by '/'
            // for the IndexOf calls below.
            if (!fullPath.EndsWith(altDirSep))
            {
                fullPath = fullPath.Insert(fullPath.Length, altDirSep);
            }

            int projectDirSepIndex = projectDir.LastIndexOf(altDirSep);
            // Keeps the folder part with its trailing '/' and drops the file name.
            projectDir = projectDir.Substring(0, projectDirSepIndex + 1);

            while (!isDone)
            {
                int projectDirSepIndx = projectDir.IndexOf(altDirSep);
                int fullPathSepIndx = fullPath.IndexOf(altDirSep);

                // Segments are compared case-sensitively, one at a time; the loop stops at the
                // first differing segment or once either string is down to one character or fewer.
                if ((projectDir.Length > 1) && (fullPath.Length > 1) &&
                    (projectDir.Substring(0, projectDirSepIndx).Equals(fullPath.Substring(0, fullPathSepIndx))))
                {
                    projectDir = projectDir.Remove(0, projectDirSepIndx + 1);
                    fullPath = fullPath.Remove(0, fullPathSepIndx + 1);
                }
                else
                {
                    isDone = true;
                }
            }

            // Each '/' left in projectDir is one unmatched folder level, and each one adds a ../
            // to climb out.
            foreach (char c in projectDir)
            {
                if (c == System.IO.Path.AltDirectorySeparatorChar)
                    fullPath = fullPath.Insert(0, "../");
            }

            fullPath = fullPath.Insert(0, "./");

            if (fullPath.EndsWith(altDirSep))
            {
                // Removes the separator added at the start. Segments that do not match were turned
                // into ".." above, and the result always starts with "./".
                fullPath = fullPath.Remove(fullPath.Length - altDirSep.Length, altDirSep.Length);
            }

            return fullPath;
        }

        /// <summary>
        /// Makes oldWorkspace relative to the folder holding the local project file. Example:
        /// LocalPath C:\w\a.ipj and workspace C:\w\Designs give folder C:\w and the result
        /// .\Designs. A workspace outside that folder, or a null LocalPath, gives ".".
        /// </summary>
        private string GetNewWorkspace(PluginOperationNode projectNode, string oldWorkspace)
        {
            string temp;
            string newWorkspace = string.Empty;

            if (projectNode.LocalPath != null)
            {
                temp = projectNode.LocalPath;
                if (temp.EndsWith(projectNode.FileVersion.Name))
                {
                    temp = temp.Remove(temp.LastIndexOf(projectNode.FileVersion.Name), projectNode.FileVersion.Name.Length);
                    // Drops the separator that was left before the file name.
                    temp = temp.Remove(temp.Length - 1, 1);
                }

                if (oldWorkspace.StartsWith(temp))
                    newWorkspace = oldWorkspace.Remove(0, temp.Length);

                newWorkspace = newWorkspace.Insert(0, ".");
            }
            else
            {
                newWorkspace = ".";
            }

            return newWorkspace;
        }

        public void GetXREFPath(PluginOperationNode projectNode, out string[] mappedLibPaths, out string[] libPaths, out string workspace)
        {
            // The outputs stay empty when projectNode is null, its LocalPath is empty, or no file
            // exists at that path.
            mappedLibPaths = new string[0];
            libPaths = new string[0];
            workspace = string.Empty;

            if (projectNode == null || projectNode.LocalPath == string.Empty)
                return;

            System.IO.FileInfo projFi = new System.IO.FileInfo(projectNode.LocalPath);
            if (!projFi.Exists)
                return;

            string prevIpjFile = null;
            using (Connectivity.Request.Util.Apprentice.Apprentice apprentice = new Connectivity.Request.Util.Apprentice.Apprentice())
            {
                // The Apprentice's current project is remembered so that ResetIpjFile can make it
                // active again once the libraries are read.
                prevIpjFile = apprentice.ProjectFile;
                apprentice.ProjectFile = projectNode.LocalPath;

                // A workspace that can't be rewritten is ignored, and workspace then reports
                // whatever the Apprentice already holds.
                try
                {
                    apprentice.Workspace = GetNewWorkspace(projectNode, apprentice.Workspace);
                }
                catch (Exception)
                {
                }
                //set the workspace in attribute
                workspace = apprentice.Workspace;

                int libCount = 0;
                string[] libVaultPath = new string[0];

                // Fills libPaths, which Open creates on disk, and libVaultPath, whose entries are
                // passed to GetLibraryVault below; libCount sets how many mapped paths are built.
                apprentice.Libraries(out libCount, ref libVaultPath, ref libPaths);
                
                mappedLibPaths = new string[libCount];
                for (int index = 0; index < libCount; index++)
                {
                    string libPath = apprentice.GetLibraryVault(libVaultPath[index]); //this is vault path starting with $ sign
                    // Example, if the project's virtual path reads $/Designs/Proj/a.ipj, the
                    // library is $/Designs/Lib and the local project folder is C:\w: the relative
                    // path ./../Lib becomes C:\w\./../Lib, then C:\w\.\..\Lib after the separator
                    // swap, and C:\w\..\Lib after \.\ is collapsed.
                    string relativePath = GetPathRelativeToProjectFile(projectNode.VirtualPath.ToString(), libPath); ;
                    string libraryFullPath = projFi.DirectoryName + System.IO.Path.DirectorySeparatorChar + relativePath;
                    libraryFullPath = libraryFullPath.Replace(System.IO.Path.AltDirectorySeparatorChar, System.IO.Path.DirectorySeparatorChar);
                    libraryFullPath = libraryFullPath.Replace("\\.\\", "\\");
                    mappedLibPaths[index] = libraryFullPath;
                }
            }

            // Restores the remembered project in a new Apprentice session once the one above has
            // been disposed.
            ResetIpjFile(prevIpjFile);
        }

        public void ResetIpjFile(string prevIpjFile)
        {
            // A null or empty path leaves the active project as it is.
            if (!string.IsNullOrEmpty(prevIpjFile))
            {
                using (Connectivity.Request.Util.Apprentice.Apprentice apprentice = new Connectivity.Request.Util.Apprentice.Apprentice())
                {
                    apprentice.ProjectFile = prevIpjFile;
                }
            }
        }

        #endregion
    }

    #endregion
}
