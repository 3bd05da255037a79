/*
 * Finds, validates, creates and renames an Inventor project (.ipj) file and its companion BUU XML
 * file at the root of a vault. All work happens in a private local folder made by the constructor.
 * GetProjectFile must run first: it loads the BUU XML file, which names the project file and
 * library, then downloads that project file and checks its mappings. If the mappings are wrong, it
 * replaces the file with one built from a template. RenameBUUProjectSrvFolder edits the mappings
 * through Inventor Apprentice and checks the result back in. BeginUpdate, EndUpdate and
 * CancelUpdate wrap changes in local .bak backups so that a cancelled edit can restore both files.
 */
using System;
using System.IO;
using File = System.IO.File;
using System.Windows.Forms;
using Autodesk.Connectivity.WebServices;
using BulkUpload.Model;
using BulkUpload.Server;

namespace BulkUpload.BApp
{
    public class DesignInfo
    {
        private const string IpjExtension = ".ipj";
        /// <summary>
        /// Prefix for vault paths from the root, e.g. "$/" + "Designs.ipj" gives "$/Designs.ipj".
        /// </summary>
        private const string PathSeparator = "$/";
        /// <summary>
        /// Loaded by GetProjectFile; ProjectName, project file creation, renaming and the update
        /// methods all read it, so it must be set first.
        /// </summary>
        private BUUXmlFile m_buuXmlFile;
        /// <summary>
        /// Per-instance local working folder ending in a separator, so file names are appended
        /// directly; every download, checkout and generated ipj lands here.
        /// </summary>
        private readonly string m_projectCheckOutPath = string.Empty;
        /// <summary>
        /// Backup paths are set by BeginUpdate and cleared by EndUpdate or CancelUpdate; null means
        /// there is nothing to restore.
        /// </summary>
        private string m_pathBuuProjectFileBackup;
        private string m_pathBuuXmlFileBackup;
        private const string BackupExtension = ".bak";

        /// <summary>
        /// Valid only after GetProjectFile has loaded the BUU XML file.
        /// </summary>
        public string ProjectName
        {
            get { return m_buuXmlFile.ProjectFilename; }
        }

        /// <summary>
        /// Replaced by GetProjectFile, CreateIPJFileForProject, RenameBUUProjectSrvFolder and
        /// CancelUpdate; RenameBUUProjectSrvFolder reads it back as an IPJFile.
        /// </summary>
        public SourceFile BUUProjectFile { get; set; }

        public string ProjectLocalPath { get; set; }

        public DesignInfo()
        {
            var path = BApplication.TempPath;
            // A random folder name keeps separate instances from sharing or overwriting each
            // other's files.
            var name = Path.GetRandomFileName();
            var separate = Path.DirectorySeparatorChar;
            m_projectCheckOutPath = path + name + separate;
            Directory.CreateDirectory(m_projectCheckOutPath);
        }

        /// <summary>
        ///     Get project file according to project name in BUU XML.
        ///     If the project file doesn't exist, create it(only when createIfNotExist is true).
        ///     Also BU XML file will be created if doesn't exist in vault.
        ///     Pre-condition: Vault connection and project have been opened.
        /// </summary>
        public void GetProjectFile(bool createIfNotExist)
        {
            // Cleared first, so a call that throws leaves both null rather than holding stale
            // values.
            m_buuXmlFile = null;
            BUUProjectFile = null;
            IPJFile vaultProjectFile;
            try
            {
                var root = SvrFolder.GetFolderRoot();
                m_buuXmlFile = GetBUUXmlFile(root.Id, createIfNotExist);
                var paths = new[] { PathSeparator + m_buuXmlFile.ProjectFilename };
                var findFiles = SvrFile.FindLatestFilesByPaths(paths);
                // An Id of -1 means no file exists at that path.
                if (findFiles[0].Id != -1)
                {
                    var projectFile = findFiles[0];
                    var localDir = m_projectCheckOutPath;
                    var localProjectFilePath = localDir + projectFile.Name;
                    SvrFile.DownloadFile(projectFile.Id, localProjectFilePath);
                    vaultProjectFile = new IPJFile(localProjectFilePath);
                    vaultProjectFile.Load(localProjectFilePath);
                    // Sets the workspace vault path from the file name, e.g. "Designs.ipj" gives
                    // "$/Designs".
                    vaultProjectFile.Workspaces[0].VaultPath = PathSeparator + projectFile.Name.Substring(0,
                                                                                   projectFile.Name.LastIndexOf("."));
                    if (IsProjectFileValid(vaultProjectFile, localDir, projectFile.Name,
                                           m_buuXmlFile.LibraryName) == false)
                    {
                        vaultProjectFile = ReplaceVaultProjectFile(root.Id, findFiles[0],
                                                                   m_buuXmlFile.ProjectFilename,
                                                                   m_buuXmlFile.LibraryName);
                        // Null means another user has the file checked out, so a new, uniquely
                        // named project file is created instead.
                        if (vaultProjectFile == null)
                        {
                            vaultProjectFile = CreateProjectFileOnVault(root.Id);
                        }
                    }
                }
                else
                {
                    if (createIfNotExist)
                    {
                        vaultProjectFile = CreateProjectFileOnVault(root.Id);
                    }
                    else
                    {
                        // Not found and creation not allowed: BUUProjectFile ends up null.
                        vaultProjectFile = null;
                    }
                }
                BUUProjectFile = vaultProjectFile;
            }
            catch (Exception exCreateFile)
            {
                // Logged and rethrown unchanged; helper failures arrive here already wrapped as
                // BUUException.
                BApplication.Instance.LogFile.Log(exCreateFile);
                throw;
            }
        }

        /// <summary>
        /// Creates a new project file under a name not yet used in the root folder. If that name
        /// differs from the one in the BUU XML, the XML is updated to match.
        /// </summary>
        private IPJFile CreateProjectFileOnVault(long rootFolderId)
        {
            //Create new ipj file
            var projectName = DetermineNewProjectFileName(rootFolderId,
                                                          Path.GetFileNameWithoutExtension(m_buuXmlFile.ProjectFilename));

            var ipjFile = CreateProjectFileOnVault(rootFolderId, projectName, m_buuXmlFile.LibraryName);
            if (ipjFile != null && ipjFile.Name != m_buuXmlFile.ProjectFilename)
            {
                // Strips ".ipj" before storing, e.g. "Designs1.ipj" is stored as "Designs1".
                var hasExtension = ipjFile.Name.LastIndexOf(IpjExtension);
                m_buuXmlFile.Update(ipjFile.Name.Substring(0, hasExtension), m_buuXmlFile.LibraryName);
            }
            return ipjFile;
        }

        /// <summary>
        /// Makes one pass over the root folder's files and bumps a numeric suffix whenever a file
        /// matches the current candidate, case-insensitively. Example with default "Designs" and
        /// files "designs.ipj" then "Designs1.ipj": the candidate goes "Designs.ipj", then
        /// "Designs1.ipj", then "Designs2.ipj".
        /// </summary>
        private static string DetermineNewProjectFileName(long rootFolderId, string defaultProjectName)
        {
            var latestFilesByFolder = SvrFile.GetLatestFilesByFolderId(rootFolderId);
            // With no listing to compare against, the default name is used unchanged.
            if (latestFilesByFolder == null)
            {
                return defaultProjectName + IpjExtension;
            }
            var i = 0;
            var autoName = defaultProjectName + IpjExtension; //Default IPJ file name.
            //Compare default name with exist ipj name,
            //if compare default ipj name is not unique, add number to default ipj name.
            foreach (var svrFile in latestFilesByFolder)
            {
                if (string.Compare(svrFile.Name, autoName, true) != 0) continue;
                autoName = defaultProjectName + (++i) + IpjExtension;
            }
            return autoName;
        }

        /// <summary>
        /// Builds the file locally, then adds it to the root folder; an add failure is logged and
        /// rethrown.
        /// </summary>
        private IPJFile CreateProjectFileOnVault(long rootFolderId, string ipjFileName, string libraryName)
        {
            //Create default ipj file
            var ipjFile = CreateLocalProjectFile(ipjFileName, libraryName);
            try
            {
                SvrFile.AddFile(rootFolderId, ipjFile.FullPath, GeneralUtils.ResourceUtil.GetString("IDS_AUTOLOADERTOVAULT"), false);
            }
            catch (Exception exAddFileToVault)
            {
                BApplication.Instance.LogFile.Log(exAddFileToVault);
                throw;
            }
            return ipjFile;
        }

        /// <summary>
        /// this function need user check out, or thrown a exception. 
        /// </summary>
        private IPJFile ReplaceVaultProjectFile(long rootFolderId, SvrFile vaultProjectFile, string ipjFileName,
                                                string libraryName)
        {
            try
            {
                // Returns null when a different user holds the checkout, which tells
                // GetProjectFile to fall back to creating a new file.
                if (vaultProjectFile.CheckedOut && LoginHelper.Instance.Connection.UserID != vaultProjectFile.CheckedOutUserId)
                    return null; //Someone else has checked it out. 
                // If the current user already holds the checkout, it goes straight to check-in.
                if (vaultProjectFile.CheckedOut == false)
                {
                    //Not checked out. 
                    SvrFile.CheckoutFile(rootFolderId, vaultProjectFile.MasterId, Environment.MachineName, m_projectCheckOutPath,
                                         string.Empty, false);
                }
                //Create default ipj file
                var ipjFile = CreateLocalProjectFile(ipjFileName, libraryName);
                // Checks in the rebuilt default file with no associations, so it becomes the next
                // version of the existing vault file.
                SvrFile.CheckinFile(vaultProjectFile.MasterId, GeneralUtils.ResourceUtil.GetString("IDS_AUTOLOADERTOVAULT"), false,
                                    ipjFile.FullPath, new FileAssocParam[0], null, null, false);
                return ipjFile;
            }
            catch (Exception exCreateFile)
            {
                BApplication.Instance.LogFile.Log(exCreateFile);
                // Any failure, including checkout or check-in, is reported as
                // CreateOrUpdateVaultDesignFileFailure.
                throw new BUUException(BUUExceptionCode.CreateOrUpdateVaultDesignFileFailure);
            }
        }

        /// <summary>
        /// Builds a default project file locally. The mappings are built in memory, a template ipj
        /// from the program folder is copied to the target path, the copy is edited through
        /// Apprentice, and the in-memory mappings are saved over it. Empty names fall back to
        /// resource defaults.
        /// </summary>
        private IPJFile CreateLocalProjectFile(string ipjFileName, string libraryName)
        {
            try
            {
                var projectName = string.IsNullOrEmpty(ipjFileName)
                                  ? GeneralUtils.ResourceUtil.GetString("IDS_DEFAULT_PROJECT_NAME")
                                  : Path.GetFileNameWithoutExtension(ipjFileName);
                var libraryFolderName = string.IsNullOrEmpty(libraryName)
                                            ? GeneralUtils.ResourceUtil.GetString("IDS_DEFAULT_LIB_FOLDER")
                                            : libraryName;
                var localIpjPath = m_projectCheckOutPath + projectName + IpjExtension;
                // Also replaces BUUProjectFile as a side effect.
                var ipjFile = CreateIPJFileForProject(localIpjPath, projectName, libraryFolderName,
                                                      "Content Center Files");
                //Get default IPJ file, we rely on current Inventor installation. 
                var defaultPath = GetDefaultIpjDirectory();
                var separate = Path.DirectorySeparatorChar;
                // The copy must come before UpdateProjectFile, which throws FileNotFoundException
                // when the file is missing; an existing local file is overwritten.
                System.IO.File.Copy(defaultPath + separate + GeneralUtils.ResourceUtil.GetString("IDS_TEMPLATE_PROJECT_NAME") + IpjExtension,
                     localIpjPath, true);
                UpdateProjectFile(localIpjPath, ipjFile, projectName, libraryFolderName);
                ipjFile.SaveVaultProject(localIpjPath); //save default ipj file to local folder
                return ipjFile;
            }
            catch (Exception exCreateFile)
            {
                BApplication.Instance.LogFile.Log(exCreateFile);
                throw new BUUException(BUUExceptionCode.CreateOrUpdateVaultDesignFileFailure);
            }
        }

        /// <summary>
        /// Downloads the BUU XML file from the vault root into the working folder. When it is
        /// absent and creation is allowed, it first writes one with default project and library
        /// names and adds it to the vault. It then parses the local copy.
        /// </summary>
        private BUUXmlFile GetBUUXmlFile(long rootFolderId, bool createIfNotExist)
        {
            BUUXmlFile buuXmlFile;
            try
            {
                var paths = new[] { PathSeparator + BUUXmlFile.Name };
                SvrFile buuXml = null;
                var findFiles = SvrFile.FindLatestFilesByPaths(paths);
                var localFileName = m_projectCheckOutPath + BUUXmlFile.Name;
                if (findFiles[0].Id != -1)
                {
                    buuXml = findFiles[0];
                    SvrFile.DownloadFile(buuXml.Id, localFileName);
                }
                else if (createIfNotExist)
                {
                    var ipjName = GeneralUtils.ResourceUtil.GetString("IDS_DEFAULT_PROJECT_NAME") + IpjExtension;
                    var libraryName = GeneralUtils.ResourceUtil.GetString("IDS_DEFAULT_LIB_FOLDER");
                    BUUXmlFile.Create(localFileName, ipjName, libraryName);
                    buuXml = SvrFile.AddFile(rootFolderId, localFileName, GeneralUtils.ResourceUtil.GetString("IDS_AUTOLOADERTOVAULT"), true);
                }
                buuXmlFile = BUUXmlFile.CreateFromFile(localFileName);
                // The master id comes from the vault entry; the parsed file does not supply it.
                buuXmlFile.VaultMasterId = buuXml.MasterId;
            }
            catch (Exception exGetFolderRootFailed)
            {
                BApplication.Instance.LogFile.Log(exGetFolderRootFailed);
                // Every failure in this method, including download or add failures, is reported
                // with the GetFolderRootFailed code.
                throw new BUUException(BUUExceptionCode.GetFolderRootFailed, exGetFolderRootFailed);
            }
            return buuXmlFile;
        }

        /// <summary>
        ///     Create a new ipj file by global info.
        ///     in this method we rely on current Inventor installation.
        /// </summary>
        private IPJFile CreateIPJFileForProject(string ipjFilePath, string workSpaceFolderName, string libraryFolderName, string contentCenterFolderName)
        {
            // Produces exactly one workspace and two library mappings (content center and
            // library), the counts IsProjectFileValid requires. Physical paths start empty;
            // UpdateProjectFile fills in the workspace and library folders.
            var ipjFile = new IPJFile(ipjFilePath);

            #region Create Workspace Mapping

            //The default workSpace is same with default project Path.
            var workSpace = new Mapping(GeneralUtils.ResourceUtil.GetString("IDS_WORKSPACE"), string.Empty, PathSeparator + workSpaceFolderName,
                                        Mapping.MappingType.Workspace);
            ipjFile.Workspaces.Add(workSpace);

            #endregion Create Workspace Mapping

            #region Create Library Mapping

            //The default contentCenter is same with default project Path.
            var contentCenter = new Mapping("Content Center Files", string.Empty,
                                            PathSeparator + contentCenterFolderName, Mapping.MappingType.ContentCenter);
            ipjFile.Libraries.Add(contentCenter);

            var library = new Mapping("Library", string.Empty, PathSeparator + libraryFolderName, Mapping.MappingType.Library);
            ipjFile.Libraries.Add(library);

            #endregion Create Library Mapping
            BUUProjectFile = ipjFile;
            return ipjFile;
        }

        /// <summary>
        /// Deletes and recreates the working folder, resetting attributes to Normal first. Any
        /// error is swallowed, so this never throws.
        /// </summary>
        public void CleanUpBUUProjectFile()
        {
            try
            {
                if (Directory.Exists(m_projectCheckOutPath))
                {
                    var dir = new DirectoryInfo(m_projectCheckOutPath) {Attributes = FileAttributes.Normal};
                    foreach (var f in Directory.GetFiles(m_projectCheckOutPath))
                    {
                        var fileInfo = new FileInfo(f) {Attributes = FileAttributes.Normal};
                    }
                    Directory.Delete(m_projectCheckOutPath, true);
                }
                Directory.CreateDirectory(m_projectCheckOutPath);
            }
            catch (Exception)
            {
                /*Do nothing*/
            }
        }

        /// <summary>
        /// Accepts a project file only if it has one workspace and two libraries, with the
        /// workspace and each non-content-center library matching the folder layout this class
        /// creates.
        /// </summary>
        private static bool IsProjectFileValid(IPJFile projectFile, string projectFolderPath, string projectFileName,
            string libraryNameInBuuXmlFile)
        {
            //1. Check the number of mappings
            if (projectFile.Workspaces == null || projectFile.Libraries == null || projectFile.Libraries.Count != 2 ||
                projectFile.Workspaces.Count != 1)
                return false;
            // Example: folder "C:\w\abc", file "Designs.ipj" gives subfolder "Designs" and
            // expected workspace path "C:\w\abc\Designs".
            if (!projectFolderPath.EndsWith("\\"))
                projectFolderPath = projectFolderPath + "\\";
            var subfolder = projectFileName.Substring(0, projectFileName.LastIndexOf("."));
            var projectFullPath = projectFolderPath + subfolder;
            //2. Check the workspace
            var mapping = projectFile.Workspaces[0];
            // GetProjectFile assigns this workspace vault path just before the check. The vault
            // path is compared case-sensitively; the physical path is compared case-insensitively.
            if ((PathSeparator + subfolder != mapping.VaultPath) ||
                (string.Compare(projectFullPath, mapping.PhysicalPath, true) != 0))
            {
                return false;
            }
            //3. Check the library except contentCenter.
            foreach (var library in projectFile.Libraries)
            {
                // Content center mappings are not checked.
                if (library.Type == Mapping.MappingType.ContentCenter) continue;
                string currentLibraryName = libraryNameInBuuXmlFile;
                if (string.IsNullOrEmpty(currentLibraryName))
                {
                    currentLibraryName = GeneralUtils.ResourceUtil.GetString("IDS_DEFAULT_LIB_FOLDER");
                }
                var libraryFullPath = projectFolderPath + currentLibraryName;
                if (string.Compare(library.PhysicalPath, libraryFullPath, true) != 0 ||
                    string.Compare(PathSeparator + currentLibraryName, library.VaultPath, true) != 0)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Rewrites the project file's workspace and library names and adds or checks it in at the
        /// vault root. Only after that succeeds does it reload BUUProjectFile and record the new
        /// names in the BUU XML file.
        /// </summary>
        public void RenameBUUProjectSrvFolder(string newProjectName, string newLibraryName)
        {
            if (string.IsNullOrEmpty(newProjectName))
            {
                // Uses the text before the first dot, e.g. "Designs.ipj" gives "Designs", and
                // "My.Designs.ipj" gives "My".
                newProjectName = m_buuXmlFile.ProjectFilename.Substring(0, m_buuXmlFile.ProjectFilename.IndexOf('.'));
            }
            var localProjectDir = m_projectCheckOutPath;
            var ipjFileName = newProjectName + IpjExtension;
            var localIpjPath = m_projectCheckOutPath + ipjFileName;
            //Get default ipj file, we rely on current Inventor installation. 
            if (!new FileInfo(localIpjPath).Exists)
            {
                // The template is copied only when no local file of that name exists yet.
                System.IO.File.Copy(
                    GetDefaultIpjDirectory() + Path.DirectorySeparatorChar + GeneralUtils.ResourceUtil.GetString("IDS_TEMPLATE_PROJECT_NAME") + IpjExtension, localIpjPath,
                    true);
            }
            UpdateProjectFile(localIpjPath, BUUProjectFile as IPJFile, newProjectName, newLibraryName);

            SvrFolder rootFolder;
            try
            {
                rootFolder = SvrFolder.GetFolderRoot();
            }
            catch (Exception exGetFolderFailed)
            {
                throw new BUUException(BUUExceptionCode.GetFolderRootFailed, exGetFolderFailed);
            }

            var files = SvrFile.GetLatestFilesByFolderId(rootFolder.Id);
            SvrFile findFile = null;
            if (files != null)
            {
                // Case-insensitive match by name; if several match, the last one found is used.
                foreach (var file in files)
                {
                    if (string.Compare(file.Name, ipjFileName, true) == 0)
                        findFile = file;
                }
            }
            if (findFile == null)
            {
                findFile = SvrFile.AddFile(rootFolder.Id, localProjectDir + newProjectName + IpjExtension,
                                           GeneralUtils.ResourceUtil.GetString("IDS_AUTOLOADERTOVAULT"), true);
            }
            else
            {
                if (!findFile.CheckedOut)
                    findFile = SvrFile.CheckoutFile(rootFolder.Id, findFile.MasterId, Environment.MachineName,
                                                    m_projectCheckOutPath, string.Empty, false);
                // Check-in happens only when the file is checked out, the current user is its
                // creator and the checkout machine is this one; otherwise it throws.
                if ((findFile.CheckedOut == true) &&
                    LoginHelper.Instance.Connection.UserID == findFile.CreateUserId &&
                    findFile.CkOutMach == Environment.MachineName)
                {
                    findFile = SvrFile.CheckinFile(findFile.MasterId, string.Empty, false, localProjectDir + findFile.Name,
                        new FileAssocParam[0], null, findFile.Name, false);
                }
                else
                {
                    throw new BUUException(BUUExceptionCode.CreateOrUpdateVaultDesignFileFailure);
                }
            }
            // Reloaded from the local copy so BUUProjectFile reflects the rewritten mappings.
            var localFile = new IPJFile(localProjectDir + findFile.Name);
            localFile.Load(localProjectDir + findFile.Name);
            BUUProjectFile = localFile;
            m_buuXmlFile.Update(newProjectName, newLibraryName);
        }

        /// <summary>
        /// Points an Apprentice session at the given project file, rewrites the workspace and the
        /// second library entry, then restores the previously active project file. Example:
        /// workspace "Designs" becomes ".\Designs", and library "Libs" becomes ".\Libs", a sibling
        /// folder.
        /// </summary>
        private static void UpdateProjectFile(string projectFilePath, IPJFile ipjFile, string newWorkspace,
            string newLibrary)
        {
            var separate = Path.DirectorySeparatorChar;
            const string surfix = ".";
            if (!System.IO.File.Exists(projectFilePath))
            {
                throw new FileNotFoundException();
            }
            Inventor.ApprenticeServerComponent serverComponent =
                new Inventor.ApprenticeServerComponentClass();
            // Remembered so the session's previous project file can be restored at the end.
            var fileLocationsFile = serverComponent.FileLocations.FileLocationsFile;
            serverComponent.FileLocations.FileLocationsFile = projectFilePath;

            var fileLocations = serverComponent.FileLocations;
            if (!string.IsNullOrEmpty(newWorkspace))
            {
                var newWorkspaceMapping = ipjFile.Workspaces[0];
                fileLocations.Workspace = surfix + separate + newWorkspace;
                newWorkspaceMapping.PhysicalPath = fileLocations.Workspace;
            }
            if (!string.IsNullOrEmpty(newLibrary))
            {
                // get the library count.
                var count = 0;
                // Fixed 100-slot buffers filled by the wrapper with display names and paths.
                string[] libraryDisplayNames = new string[100];
                string[] libraryPaths = new string[100];
                InventorApprenticeWrapper.ApprenticeFileLocations.Libraries(ref count,
                                                                            ref libraryDisplayNames, ref libraryPaths);

                // Takes the workspace up to its last separator, e.g. ".\Designs" gives ".".
                var defaultLibraryBase = fileLocations.Workspace.Substring(0,
                    fileLocations.Workspace.LastIndexOf(Path.DirectorySeparatorChar));
                var newLibraryFolder = defaultLibraryBase + separate + newLibrary;
                // The entry at index 1 is replaced by removing it and re-adding it under the same
                // display name with the new folder.
                fileLocations.RemoveLibrary(libraryDisplayNames[1]);
                fileLocations.AddLibrary(libraryDisplayNames[1], newLibraryFolder);
                // Updates the in-memory mappings to match and maps each library's old alias to
                // "$/" plus the new name.
                foreach (var library in ipjFile.Libraries)
                {
                    //find the library except content center.
                    if (library == null || library.Type == Mapping.MappingType.ContentCenter)
                        continue;
                    library.PhysicalPath = newLibraryFolder;
                    var oldAlias = library.Alias;
                    var newAlias = PathSeparator + newLibrary;
                    fileLocations._SetLibraryVault(oldAlias, newAlias);
                }
                // get the library count.
                InventorApprenticeWrapper.ApprenticeFileLocations.Libraries(ref count,
                                                                            ref libraryDisplayNames, ref libraryPaths);
            }
            // Restores the previous project file, then closes and releases the COM server.
            serverComponent.FileLocations.FileLocationsFile = fileLocationsFile;
            serverComponent.Close();
            System.Runtime.InteropServices.Marshal.ReleaseComObject(serverComponent);
        }

        private static string GetDefaultIpjDirectory()
        {
            // The product folder: the program's own folder (under a runtime host such as Mono the
            // process's main module is the host, not the program).
            return AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);
        }

        /// <summary>
        /// Checkout files and save file backup.
        /// </summary>
        public void BeginUpdate()
        {
            // Checks out before making backups; callers then finish with EndUpdate on success or
            // CancelUpdate to roll back.
            m_buuXmlFile.Checkout();
            m_pathBuuProjectFileBackup = BackupFile(BUUProjectFile.FullPath);
            m_pathBuuXmlFileBackup = BackupFile(m_buuXmlFile.FullPath);
        }

        /// <summary>
        /// Delete file backup.
        /// </summary>
        public void EndUpdate()
        {
            // Each backup is deleted only if it was made, and each path is reset so a later
            // CancelUpdate restores nothing.
            if(string.IsNullOrEmpty(m_pathBuuProjectFileBackup) == false)
                File.Delete(m_pathBuuProjectFileBackup);
            m_pathBuuProjectFileBackup = null;

            if (string.IsNullOrEmpty(m_pathBuuXmlFileBackup) == false)
                File.Delete(m_pathBuuXmlFileBackup);
            m_pathBuuXmlFileBackup = null;
        }

        /// <summary>
        /// Undo checkout for BUU XML file.
        /// Restore the backup to ipj file and buu file.
        /// </summary>
        public void CancelUpdate()
        {
            try
            {
                // Failures are ignored so the local restore below still runs.
                m_buuXmlFile.UndoCheckOut();
            }
            catch
            { /* ignore */ }

            if (string.IsNullOrEmpty(m_pathBuuProjectFileBackup) == false)
            {
                var originalProjectPath = RestoreBackupFile(m_pathBuuProjectFileBackup);
                m_pathBuuProjectFileBackup = null;
                var oldProject = new IPJFile(originalProjectPath);
                oldProject.Load(originalProjectPath);
                // Reloads the restored project file so BUUProjectFile matches the file on disk
                // again.
                BUUProjectFile = oldProject;
            }
            if (string.IsNullOrEmpty(m_pathBuuXmlFileBackup) == false)
            {
                var originalBuuFile = RestoreBackupFile(m_pathBuuXmlFileBackup);
                m_pathBuuXmlFileBackup = null;
                var oldBuu = BUUXmlFile.CreateFromFile(originalBuuFile);
                // The vault master id is carried over because it is not read from the restored
                // file.
                oldBuu.VaultMasterId = m_buuXmlFile.VaultMasterId;
                m_buuXmlFile = oldBuu;
            }
        }

        private static string BackupFile(string source)
        {
            // Example: "C:\w\abc\Designs.ipj" is backed up as "C:\w\abc\Designs.ipj.bak",
            // overwriting any earlier backup.
            var backupFile = source + BackupExtension;
            File.Copy(source, backupFile, true);
            return backupFile;
        }

        private static string RestoreBackupFile(string pathBackupFile)
        {
            // Get the original name from the backup name
            var pathOriginalFile = pathBackupFile.Substring(0, pathBackupFile.IndexOf(BackupExtension));

            // replace the file with the backup
            File.Copy(pathBackupFile, pathOriginalFile, true);

            // remove the old backup
            File.Delete(pathBackupFile);

            return pathOriginalFile;
        }
    }
}
