/*
 * Finds the Inventor project file in Vault by running a chain of requests through the shared
 * request executor, and returns the file's version and folder. Both public FindProjectFileVersion
 * overloads delegate to GetDefaultInventorProjectFile. That method tries the user-specified
 * project path first, then a stored project-file location looked up by path. A private helper
 * downloads a project file to a throwaway temporary directory and checks its Inventor workspace
 * against a set of virtual-folder mappings. The remaining types are rename, repair and part-number
 * result classes that build user-facing text from localized format strings, plus two small holders
 * for library and reference replacement data.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Connectivity.Common;
using C = Connectivity.Common;


using Connectivity.Application.VaultBase;
using Connectivity.Explorer.Document;

using ConnectivityDocument = Connectivity.Services.Document;

using Connectivity.Request.ExtensionHandler.FileResolution;
using DocumentREQ = Connectivity.Request.Document;
using DocumentREQFile = Connectivity.Request.Document.Request.File;
using ExtensionHandlerREQ = Connectivity.Request.ExtensionHandler;
using CommonREQ = Connectivity.Request.Common;
using DocumentCurrency = Connectivity.Request.Document.Currency;
using RuntimeREQ = Connectivity.Request.Runtime;
using UtilAppREQ = Connectivity.Request.Util.Apprentice;
using VaultREQ = Connectivity.Request.Vault;
using explorer_document = Connectivity.Explorer.Document;

using VDF = Autodesk.DataManagement.Client.Framework.Vault;

using Connectivity.Explorer.Framework;
using GetInventorProjectFile = Connectivity.Request.Vault.Request.InventorProjectFile.GetInventorProjectFile;

namespace Connectivity.Explorer.ExtensionHandlerInventor
{
    public class ProjectFileTools
    {
        /// <summary>
        /// Both out values start as null and stay null unless one of the two lookups yields a file,
        /// so callers must handle a null version and folder.
        /// </summary>
        private static void GetDefaultInventorProjectFile(VDF.Currency.Connections.Connection vdfConn,
            out ConnectivityDocument.FileVersion projectFileVersion, out ConnectivityDocument.Folder projectFolder)
        {
            projectFileVersion = null;
            projectFolder = null;

            // The user-specified path comes back as a plain string from the first request and is
            // then resolved to a Vault file by GetInventorProjectFile.
            VaultREQ.Request.InventorProjectFile.GetUserSpecifiedInventorProjectFile getUserProjectFileRequest = new VaultREQ.Request.InventorProjectFile.GetUserSpecifiedInventorProjectFile();
            RequestRuntimeManager.Instance.RequestExecutor.Execute(getUserProjectFileRequest);

            string projectFilePath = getUserProjectFileRequest.Result;

            // This lookup uses the connection held by ConnectionManager, while the path search
            // below uses the vdfConn argument.
            GetInventorProjectFile getInventorProjectRequest = new GetInventorProjectFile(ConnectionManager.Instance.Connection, projectFilePath);
            RequestRuntimeManager.Instance.RequestExecutor.Execute(getInventorProjectRequest);
            ConnectivityDocument.File projectFile = getInventorProjectRequest.Result;

            // if no project file set - magic search
            if (projectFile == null)
            {
                // The fallback runs only when the user-specified path did not resolve, and it asks
                // for a stored project-file location as a full path.
                VaultREQ.Request.InventorProjectFile.GetInventorProjectFileLocation propertyRequest = new VaultREQ.Request.InventorProjectFile.GetInventorProjectFileLocation(ConnectionManager.Instance.Connection);
                RequestRuntimeManager.Instance.RequestExecutor.Execute(propertyRequest);
                string fullProjectFilePath = propertyRequest.Result;

                // A null or empty location skips the path search, so projectFile stays null and
                // both outputs remain null.
                if (!String.IsNullOrEmpty(fullProjectFilePath))
                {
                    DocumentREQFile.FindFileByPath findFileRequest = new DocumentREQFile.FindFileByPath(vdfConn, fullProjectFilePath);
                    RequestRuntimeManager.Instance.RequestExecutor.Execute(findFileRequest);
                    projectFile = findFileRequest.Result;
                }
            }

            if (projectFile != null)
            {
                projectFileVersion = projectFile.FileVersion;
                // The first entry of ParentFolders is taken as the project folder.
                projectFolder = projectFile.ParentFolders[0];
            }
        }

        /// <summary>
        /// The outputs are produced entirely by GetDefaultInventorProjectFile; the value assigned
        /// to projectFolder just before that call is overwritten by its out parameter.
        /// </summary>
        public static void FindProjectFileVersion(VDF.Currency.Connections.Connection vdfConn,
            ConnectivityDocument.FileVersion fileVersion, ConnectivityDocument.Folder folder, out ConnectivityDocument.FileVersion projectFileVersion, out ConnectivityDocument.Folder projectFolder)
        {
            projectFileVersion = null;
            projectFolder = folder;

            GetDefaultInventorProjectFile(vdfConn, out projectFileVersion, out projectFolder);

            return;
        }

        /// <summary>
        /// Gives the same result as the other overload, because both hand their out parameters
        /// straight to GetDefaultInventorProjectFile.
        /// </summary>
        public static void FindProjectFileVersion(VDF.Currency.Connections.Connection vdfConn,
            Dictionary<string, string> virtualFolders, string sourceFolder, out ConnectivityDocument.FileVersion projectFileVersion, out ConnectivityDocument.Folder projectFolder)
        {
            projectFileVersion = null;
            projectFolder = null;

            GetDefaultInventorProjectFile(vdfConn, out projectFileVersion, out projectFolder);

            return;
        }

        #region private Methods

        /// <summary>
        /// Determine if project path will lead to finding the correct assembly
        /// </summary>
        private static bool IsTargetLocationValid(Dictionary<string, string> virtualFolders, ConnectivityDocument.Folder projectFolder, ConnectivityDocument.File project, string projectNewVirtualFolder)
        {
            bool valid = false;
            // A new GUID names the temporary directory, so each check works in its own folder and
            // the path can later be cut out of the workspace string.
            string projectLocalTempDirectory = RequestWrapper.GetTemporaryDirectoryRequestWrapper(Guid.NewGuid().ToString()).FullName;

            // The finally block deletes the temporary directory even if the download or the
            // Apprentice session throws, so the downloaded copy does not stay on disk.
            try
            {
                // The node pairs the project's file version with a virtual folder built from the
                // project folder's full Vault name, and CopyUtils downloads it.
                DocumentCurrency.ExtensionHandler.PluginOperationNode projectNode = new DocumentREQ.Currency.ExtensionHandler.PluginOperationNode(project.FileVersion, DocumentREQ.Currency.VirtualFolder.FromVirtualFilePath(projectFolder.FullName));

                List<DocumentCurrency.ExtensionHandler.PluginOperationNode> downloadFiles = new List<DocumentCurrency.ExtensionHandler.PluginOperationNode>();
                downloadFiles.Add(projectNode);
                C.CommonProgressDlg dlg = new C.CommonProgressDlg();
                CopyUtils.DownloadFiles(downloadFiles, dlg);

                // The using block disposes the Apprentice session before the finally block removes
                // the directory that holds the project file it loaded.
                using (UtilAppREQ.Apprentice appren = new UtilAppREQ.Apprentice())
                {
                    appren.ProjectFile = projectNode.FullyQualifiedNewFile;
                    /* recognize the project file that will be used
                     * get the replacements that will be made
                     * replace the temporary path with vault paths
                     * make the replacement for change of project folder
                     * compare with the list where vault folders are replaced by the virtual folders
                     * they should either be identical (when non is mapped)
                     * or folder gets replaced by the new mapped virtual folder
                     * or subfolder is replaced by the subfolder of the new mapped virtual folder
                     */
                    string targetPath = appren.Workspace.Replace(projectLocalTempDirectory, "$");
                    // Example: with temp directory C:\T\g and workspace C:\T\g\Designs, the first
                    // replace gives $\Designs and this line turns it into $/Designs, so it is
                    // compared in forward-slash virtual-path form.
                    targetPath = targetPath.Replace(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
                    if (!C.StringUtils.IsNullOrEmpty(projectNewVirtualFolder))
                    {
                        // Example: if the project folder's FullName is $/Projects and the new
                        // virtual folder is $/New, then $/Projects/Designs becomes $/New/Designs,
                        // which predicts where the workspace will point after the move.
                        targetPath = targetPath.Replace(projectFolder.FullName, projectNewVirtualFolder);
                    }

                    // The result starts true, so an empty virtualFolders dictionary is reported as
                    // valid. Only the keys are examined; the dictionary values are not read here.
                    valid = true;
                    foreach (KeyValuePair<string, string> KVP in virtualFolders)
                    {
                        // A key fails when FolderUtils does not report it as equal to or a
                        // subfolder in relation to the workspace path, and Apprentice does not
                        // treat it as a library path. The first failing key ends the loop.
                        if (!FolderUtils.VirtualPathIsEqualOrSubfolder(KVP.Key, targetPath) && !appren.IsLibrary(KVP.Key))
                        {
                            valid = false;
                            break;
                        }
                    }
                }
            }
            finally
            {
                DirectoryInfo tempDirInfo = new DirectoryInfo(projectLocalTempDirectory);
                RequestWrapper.DeleteLocalDirectoryRequestWrapper(tempDirInfo);
            }
            return valid;
        }

        #endregion
    }

    #region Inventor Rename Result SubClasses

    /// <summary>
    /// Carries no file names and always reports failure, passing nulls and false to RenameResult.
    /// </summary>
    class InventorRenameErrorResult : RenameResult
    {
        private string m_message;

        public InventorRenameErrorResult()
            : base(null, null, false)
        {
            m_message = null;
        }

        public InventorRenameErrorResult(string message)
            : base(null, null, false)
        {
            m_message = message;
        }

        public override string Message
        {
            get
            {
                // A null message, as left by the parameterless constructor, falls back to the
                // generic unknown-error text.
                if (m_message == null)
                {
                    return Strings.renameUnknownError;
                }
                else
                {
                    return m_message; 
                }
            }
        }
    }

    class InventorRenameFileResult : RenameResult
    {
        public InventorRenameFileResult(string oldName, string newName, bool success)
            : base(oldName, newName, success)
        {
        }

        public override string Message
        {
            get
            {
                if (Success)
                {
                    // Only file names, not full paths, are shown. The trailing CRLF lets several
                    // result messages be joined one per line.
                    return string.Format(Strings.renameRenamed, StripOffPath(OldFileName), StripOffPath(NewFileName)) + "\r\n";
                }
                else
                {
                    return string.Format(Strings.renameRenameError, StripOffPath(OldFileName), StripOffPath(NewFileName)) + "\r\n";
                }
            }
        }
    }

    class InventorRenameReferenceReplaceResult : RenameResult
    {
        private string m_parentFileName;
        /// <summary>
        /// Starts empty so the plain error format is used until a caller sets CustomMessage.
        /// </summary>
        private string m_customMessage = string.Empty;

        public InventorRenameReferenceReplaceResult(string oldName, string newName, string parentName, bool success)
            : base(oldName, newName, success)
        {
            m_parentFileName = parentName;
        }

        public string CustomMessage
        {
            get{return m_customMessage;}
            set {m_customMessage = value;}
        }

        public override string Message
        {
            get
            {
                if (Success)
                {
                    // A successful reference replacement contributes no text, so only failures
                    // show up in a combined report.
                    return String.Empty;

                }
                else
                {
                    // A non-empty custom message selects the exception format, which takes the
                    // message as its first argument ahead of the old, new and parent names.
                    if (m_customMessage.Length > 0)
                    {
                        return String.Format(Strings.renameReplaceReferenceException, m_customMessage, StripOffPath(OldFileName), StripOffPath(NewFileName), StripOffPath(m_parentFileName)) + "\r\n";
                    }
                    else
                    {

                        return String.Format(Strings.renameReplaceReferenceError, StripOffPath(OldFileName), StripOffPath(NewFileName), StripOffPath(m_parentFileName)) + "\r\n";
                    }
                }
            }
        }
    }

    class InventorRenameFolderResult : RenameResult
    {
        public InventorRenameFolderResult(string oldName, string newName, bool success)
            : base(oldName, newName, success)
        {
        }

        public override string Message
        {
            get
            {
                if (Success)
                {
                    return string.Format(Strings.renameFolderRenamed, StripOffPath(OldFileName), StripOffPath(NewFileName)) + "\r\n";
                }
                else
                {
                    return string.Format(Strings.renameFolderRenameError, StripOffPath(OldFileName), StripOffPath(NewFileName)) + "\r\n";
                }
            }
        }
    }

    /// <summary>
    /// Only the repaired file's name is kept, passed as the old name, with an empty new name.
    /// </summary>
    class InventorRepairFileResult : RenameResult
    {
        private string m_errorDetails;

        public InventorRepairFileResult(string fileName, bool success)
            : base(fileName, string.Empty, success)
        {
            m_errorDetails = null; ;
        }

        public InventorRepairFileResult(string fileName, bool success, string details)
            : base(fileName, string.Empty, success)
        {
            m_errorDetails = details;
        }

        public override string Message
        {
            get
            {
                if (Success)
                {
                    // Success ends with two line breaks. Failure ends with one line break only
                    // when details are present.
                    return String.Format(Strings.renameRepaired, StripOffPath(OldFileName)) + "\r\n\r\n";
                }
                else
                {
                    string ret =  String.Format(Strings.renameRepairError, StripOffPath(OldFileName));
                    if (m_errorDetails != null)
                    {
                        ret = ret + " : " + m_errorDetails + "\r\n";
                    }
                    return ret;
                }
            }
        }
    }
    /// <summary>
    /// Uses the same name-only layout as the repair result, but only the success text ends with
    /// line breaks.
    /// </summary>
    class InventorUpdatePartNumberResult : RenameResult
    {
        private string m_errorDetails;

        public InventorUpdatePartNumberResult(string fileName, bool success)
            : base(fileName, string.Empty, success)
        {
            m_errorDetails = null; ;
        }

        public InventorUpdatePartNumberResult(string fileName, bool success, string details)
            : base(fileName, string.Empty, success)
        {
            m_errorDetails = details;
        }

        public override string Message
        {
            get
            {
                if (Success)
                {
                    return String.Format(Strings.renameUpdatePartNumber, StripOffPath(OldFileName)) + "\r\n\r\n";
                }
                else
                {
                    string ret = String.Format(Strings.renameUpdatePartNumberWarning, StripOffPath(OldFileName));
                    if (m_errorDetails != null)
                    {
                        // Details are appended after a colon separator, and no line break follows
                        // in either failure case.
                        ret = ret + " : " + m_errorDetails;
                    }
                    return ret;
                }
            }
        }
    }
    #endregion

    /// <summary>
    /// Holds a label, a local path and a Vault path. All three are set once in the constructor and
    /// exposed read-only.
    /// </summary>
    public class LibraryReplace
    {
        string m_Label;
        string m_Path;
        string m_VaultPath;
        public LibraryReplace(string label, string path, string vaultPath)
        {
            m_Label = label;
            m_Path = path;
            m_VaultPath = vaultPath;
        }
        public string Label
        {
            get { return m_Label; }
        }
        public string Path
        {
            get { return m_Path; }
        }
        public string VaultPath
        {
            get { return m_VaultPath; }
        }

    }

    /// <summary>
    /// The old and new paths are fixed at construction, while the UpdatePartNumber flag can still
    /// be changed afterwards through its setter.
    /// </summary>
    public class ReferenceReplace
    {
        private bool m_updatePartNumber;
        private string m_newPath;
        private string m_oldPath;

        public ReferenceReplace(string oldPath, string newPath, bool updatePartNumber)
        {
            m_oldPath = oldPath;
            m_newPath = newPath;
            m_updatePartNumber = updatePartNumber;
        }

        public bool UpdatePartNumber
        {
            get { return m_updatePartNumber; }
            set { m_updatePartNumber = value; }
        }
        public string OldPath
        {
            get { return m_oldPath; }
        }

        public string NewPath
        {
            get { return m_newPath; }
        }

    }
}
