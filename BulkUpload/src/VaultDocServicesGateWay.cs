namespace BulkUpload
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using Autodesk.Connectivity.WebServices;
	using Autodesk.DataManagement.Client.Framework.Currency;
	using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
	using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
	using Autodesk.DataManagement.Client.Framework.Library;
	using Autodesk.DataManagement.Client.Framework.Vault.Settings;
    using BulkUpload.BApp;
    using DocumentServiceMethods = Autodesk.DataManagement.Client.Framework.Vault.Internal.ConnectionServiceMethods.DocumentServiceMethods;

    /// <summary>
    /// A static class that act as a data exchange gateway for the vault document services.
    /// </summary>
    public static class VaultDocServicesGateWay
    {
        /// <summary>
        /// Built once when the class is first used, so it reflects the connection at that moment
        /// and requires a logged-in connection then; later re-logins are not shown in the text.
        /// </summary>
        private static readonly string s_vaultConnectionInfo = "Host:" + LoginHelper.Instance.Connection.Server + "  " +
                                                               "User name:" + LoginHelper.Instance.Connection.UserName + "  " +
                                                               "Vault database name:" + LoginHelper.Instance.Connection.Vault;

        private const String DOUBLE_BLANK = "  ";

        /// <summary>
        /// Downloads a file from the Vault database.
        /// </summary>
        /// <param name="fileId">File local identifier in Vault db.</param>
        /// <param name="downloadPathWithFilename">Full system path (including filename) where we want to download the file to.</param>
        public static void DownloadFile(Int64 fileId, string downloadPathWithFilename)
        {
           try
            {
                // A null path is passed through as null rather than wrapped, leaving the download
                // location to the acquire settings.
                FilePathAbsolute downLoadPath = downloadPathWithFilename == null ? null : new FilePathAbsolute(downloadPathWithFilename);
                Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections.Connection vdfConn = LoginHelper.Instance.Connection;
                AcquireFilesSettings settings = new AcquireFilesSettings(vdfConn, false);
                // First() throws if no iteration comes back for the id; that is caught below,
                // logged and rethrown.
                Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.FileIteration fileIteration = vdfConn.FileManager.GetFilesByIterationIds(new[] { fileId }).First().Value;

                settings.AddFileToAcquire(fileIteration, AcquireFilesSettings.AcquisitionOption.Download, downLoadPath);
                // Files are merged with the remote site during the acquire instead of using only
                // the local copy.
                settings.OptionsResolution.SyncWithRemoteSiteSetting = AcquireFilesSettings.SyncWithRemoteSite.MergeWithRemoteSite;

                vdfConn.FileManager.AcquireFiles(settings);
            }
            catch (Exception ex)
            {
                string message = s_vaultConnectionInfo + "  " + "Download path:" + downloadPathWithFilename;

                BApplication.Instance.LogFile.Log(message, ex);

                // Only an exception whose message is exactly the code 303, the permission-denied
                // code, is replaced by a parsed readable message; every other exception is
                // rethrown as is.
                if ("303" == ex.Message)
                {
                    throw new Exception(ExceptionParser.GetMessage(ex));
                }
                throw;
            }
        }

        /// <summary>
        /// Ckecksout a file from the Vault database.
        /// </summary>
        /// <param name="folderId">Local folder identifier in Vault db.</param>
        /// <param name="fileMasterId">File master local identifier in Vault db.</param>
        /// <param name="machine">The machine on which the file to check out exists.</param>
        /// <param name="localPath">Local path where we want to download the checkout file.</param>
        /// <param name="comment">Add comments about this check out.</param>
        /// <param name="download">Should file be downloaded along with the checkout of a file?</param>
        /// <returns>Checked out file.</returns>
        public static Autodesk.Connectivity.WebServices.File CheckoutFile(long folderId, long fileMasterId, string machine, string localPath, string comment, bool download)
        {
            try
            {
                Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections.Connection vdfConn = LoginHelper.Instance.Connection;

                // Checkout works on the latest version, so the latest file id is looked up from
                // the master id first.
                Autodesk.Connectivity.WebServices.File vdfFile = DocumentServiceMethods.Instance.GetLatestFileByMasterId(vdfConn, fileMasterId);

				return DocumentServiceMethods.Instance.CheckoutFile(vdfConn, folderId, vdfFile.Id, CheckoutFileOptions.Master, machine, localPath, comment, download, true);
			}
			catch (Exception ex)
            {
                string message = "Machine:" + machine + "  " + "File local path:" + localPath + "  " + "Comment:" + comment + "  "
                                 + "If download file:" + download.ToString() + DOUBLE_BLANK + s_vaultConnectionInfo;

                BApplication.Instance.LogFile.Log(message, ex);

				// The permission-denied code 303 becomes a readable message; other failures keep
				// their original exception.
				if ("303" == ex.Message)
				{
					throw new Exception(ExceptionParser.GetMessage(ex));
				}
				throw;
            }
        }

        /// <summary>
        /// Checks in the checked out file to the vault database.
        /// </summary>
        /// <param name="fileMasterId">File master local identifier in Vault db.</param>
        /// <param name="comment">Text description to describe the purpose of this check in.</param>
        /// <param name="keepCheckedOut">Should file still remain checked out?</param>
        /// <param name="fullPathFileName">Disk path (full path) from where we want to check in files from.</param>
        /// <param name="fileAssociations">Associated files in vault db.</param>
        /// <param name="bomData">BOM files if associated within the specified vault checked in file.</param>
        /// <returns>Checked in file.</returns>
        public static Autodesk.Connectivity.WebServices.File CheckinFile(long fileMasterId, string comment, Boolean keepCheckedOut,
            String fullPathFileName, Autodesk.Connectivity.WebServices.FileAssocParam[] fileAssociations,
            Autodesk.Connectivity.WebServices.BOM bomData, string newFileName, bool hidden)
        {
            try
            {
                Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections.Connection vdfConn = LoginHelper.Instance.Connection;
                return DocumentServiceMethods.Instance.CheckinFile(vdfConn, fileMasterId, comment, keepCheckedOut, fullPathFileName, fileAssociations,
                    bomData, true, newFileName, FileClassification.None, hidden);

			}
			catch (Exception ex)
            {
                // Check-in details and the connection are logged together, separated by double
                // blanks, so one log line describes the failed call.
                string message = "If keep file checked out:" + keepCheckedOut.ToString() + "  " + "Full file name:" + fullPathFileName
                                 + "  " + "Comment:" + comment + "  " + "New file name" + newFileName + DOUBLE_BLANK + s_vaultConnectionInfo;

                BApplication.Instance.LogFile.Log(message, ex);

				if ("303" == ex.Message)
				{
					throw new Exception(ExceptionParser.GetMessage(ex));
				}
				throw;
            }
        }
        
        /// <summary>
        /// Adds the file new or existing file to the vault database.
        /// </summary>
        /// <param name="folderId">Local folder identifier in Vault db.</param>
        /// <param name="fileName">Absolute path of the file being added.</param>
        /// <param name="comment">Text description to describe the purpose of this check in.</param>
        /// <param name="fileAssociations">Associated files in vault db.</param>
        /// <param name="bom">BOM files if associated within the specified vault checked in file.</param>
        /// <param name="hidden">A boolean value to indicate if the file would be hidden or not.</param>
        /// <param name="fileClassification">Classification of file.</param>
        /// <returns>Newly added or found file.</returns>
        public static Autodesk.Connectivity.WebServices.File AddFile(Int64 folderId, string fileName, string comment,
            IEnumerable<Autodesk.Connectivity.WebServices.FileAssocParam> fileAssociations,
            Autodesk.Connectivity.WebServices.BOM bom, bool hidden, Autodesk.Connectivity.WebServices.FileClassification fileClassification)
        {
            try
            {
                Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections.Connection vdfConn = LoginHelper.Instance.Connection;
                // ToArray throws on a null fileAssociations, so callers must pass an empty
                // sequence when there are no associations.
                return DocumentServiceMethods.Instance.AddFile(vdfConn, folderId, fileName, comment, fileAssociations.ToArray(), bom, fileClassification, hidden);
            }
            catch (Exception ex)
            {
                string message = "File name:" + fileName + DOUBLE_BLANK + s_vaultConnectionInfo;

                BApplication.Instance.LogFile.Log(message, ex);

				if ("303" == ex.Message)
				{
					throw new Exception(ExceptionParser.GetMessage(ex));
				}
				throw;
            }
        }

        /// <summary>
        /// Gets the referencing or referenced file association for the specified  vault file.
        /// </summary>
        /// <param name="fileId">File identifier.</param>
        /// <param name="relation">Determines whether to find the referencing file (returns the files referencing the specified files) or the referenced file (return the files that have been referenced by the specified files).</param>
        /// <param name="recurse">Determines whether to perform a recursive search for the file association.</param>
        /// <param name="includeHidden">Indicates whether to also include hidden file association.</param>
        /// <returns>Collection of file association for the specified vault file with specified search criteria.</returns>
        public static Autodesk.Connectivity.WebServices.FileAssoc[] GetFileAssociationsById(long fileId, AssociationRelationEnum relation, bool recurse, bool includeHidden)
        {
            try
            {
                Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections.Connection vdfConn = LoginHelper.Instance.Connection;
                return DocumentServiceMethods.Instance.GetFileAssociationsById(vdfConn, fileId, relation, recurse, includeHidden);
            }
            catch (Exception ex)
            {
                string message = s_vaultConnectionInfo;

                BApplication.Instance.LogFile.Log(message, ex);

				// Only the connection is logged here, because the file id and search options are
				// not included in the message.
				if ("303" == ex.Message)
				{
					throw new Exception(ExceptionParser.GetMessage(ex));
				}
				throw;
            }
        }

        /// <summary>
        /// Gets the latest vault files for the given vault folder identifier.
        /// </summary>
        /// <param name="folderId">Folder identifier.</param>
        /// <returns>Collection of files for the given folder.</returns>
        public static Autodesk.Connectivity.WebServices.File[] GetLatestFilesByFolderId(long folderId)
        {
            try
            {
                Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections.Connection vdfConn = LoginHelper.Instance.Connection;
				// The true flag is passed to the service unchanged; this wrapper does not filter
				// its result.
				return DocumentServiceMethods.Instance.GetLatestFilesByFolderId(vdfConn, folderId, true);
            }
            catch (Exception ex)
            {
                string message = s_vaultConnectionInfo;

                BApplication.Instance.LogFile.Log(message, ex);

				if ("303" == ex.Message)
				{
					throw new Exception(ExceptionParser.GetMessage(ex));
				}
				throw;
            }
        }

        /// <summary>
        /// Gets the latest file for the correspoding File Master Id
        /// </summary>
        /// <param name="masterId">File Master Id</param>
        /// <returns>Returns file that matches the file master id</returns>
        public static Autodesk.Connectivity.WebServices.File GetLatestFileByMasterId(long masterId)
        {
            try
            {
                Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections.Connection vdfConn = LoginHelper.Instance.Connection;
				return DocumentServiceMethods.Instance.GetLatestFileByMasterId(vdfConn, masterId);
            }
            catch (Exception ex)
            {
                string message = s_vaultConnectionInfo;

                BApplication.Instance.LogFile.Log(message, ex);

                if ("303" == ex.Message)
                {
                    throw new Exception(ExceptionParser.GetMessage(ex));
                }
                throw;
            }
        }

        /// <summary>
        /// Gets the latest file for the specified vault files.
        /// </summary>
        /// <param name="filesPaths">Collection of full path files.</param>
        /// <returns>Collection of lastest files.</returns>
        public static Autodesk.Connectivity.WebServices.File[] FindLatestFilesByPaths(string[] filesPaths)
        {
            try
            {
                Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections.Connection vdfConn = LoginHelper.Instance.Connection;
				return DocumentServiceMethods.Instance.FindLatestFilesByPaths(vdfConn, filesPaths);
            }
            catch (Exception ex)
            {
                // All requested paths are joined with double blanks for the log; a null path array
                // would throw here, inside the handler.
                string filesPath = string.Empty;

                for (int i = 0; i < filesPaths.Length; i++)
                {
                    filesPath = filesPath + filesPaths[i] + DOUBLE_BLANK;
                }
                string message = s_vaultConnectionInfo + "  " + "Files paths:" + filesPath;

                BApplication.Instance.LogFile.Log(message, ex);

				if ("303" == ex.Message)
				{
					throw new Exception(ExceptionParser.GetMessage(ex));
				}
				throw;
            }
        }

        /// <summary>
        /// Gets the root folder in the vault database. The authenticated vault user must have access to the root folder.
        /// </summary>
        /// <returns>Returns root folder from vault database.</returns>
        public static Autodesk.Connectivity.WebServices.Folder GetFolderRoot()
        {
            try
            {
                return DocumentServiceMethods.Instance.GetFolderRoot(LoginHelper.Instance.Connection);
            }
			catch (Exception ex)
			{
                string message = s_vaultConnectionInfo;

                BApplication.Instance.LogFile.Log(message, ex);

				if ("303" == ex.Message)
				{
					throw new Exception(ExceptionParser.GetMessage(ex));
				}
				throw;
			}
		}

        /// <summary>
        /// Gets the child folders for the specified vault paraent folder.
        /// </summary>
        /// <param name="parentId">Vault parent folder.</param>
        /// <returns>Child folders for the specified vault parent folder. (null if no folder found.)</returns>
        public static Autodesk.Connectivity.WebServices.Folder[] GetFoldersByParentId(long parentId)
        {
            try
            {
                Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections.Connection vdfConn = LoginHelper.Instance.Connection;
				// Only direct children are read; the false flag turns off recursion into
				// subfolders.
				return DocumentServiceMethods.Instance.GetFoldersByParentId(vdfConn, parentId, false);
            }
            catch (Exception ex)
            {
                string message = s_vaultConnectionInfo;

                BApplication.Instance.LogFile.Log(message, ex);

				if ("303" == ex.Message)
				{
					throw new Exception(ExceptionParser.GetMessage(ex));
				}
				throw;
            }
        }

        /// <summary>
        /// Creates a new folder in the vault database.
        /// </summary>
        /// <param name="name">Vault folder name.</param>
        /// <param name="parentId">Vault parent folder id.</param>
        /// <param name="isLibrary">Library property deines where the folder name should be checked (Different locations of a vault folder holds a unique name).</param>
        /// <returns>Newly created folder</returns>
        public static Autodesk.Connectivity.WebServices.Folder AddFolder(string name, long parentId, bool isLibrary)
        {
            try
            {
				// Duplicate-name rules are enforced by the service; any rejection comes back as an
				// exception handled below.
				return DocumentServiceMethods.Instance.AddFolder(LoginHelper.Instance.Connection, name, parentId, isLibrary);
            }
            catch (Exception ex)
            {
                string message = "Folder name:" + name + "  " + "If is Library:" + isLibrary.ToString() + DOUBLE_BLANK + s_vaultConnectionInfo;

                BApplication.Instance.LogFile.Log(message, ex);

				if ("303" == ex.Message)
				{
					throw new Exception(ExceptionParser.GetMessage(ex));
				}
				throw;
            }
        }

        /// <summary>
        /// Reverts changes made by checkout process. This includes all the local changes made to the file as well.
        /// </summary>
        /// <remarks>If you erase your changes you won't be able to recover the changes made to the file while it was checked out. </remarks>
        /// <param name="fileMasterId">File master id reference from Vault database.</param>
        /// <param name="downloadPath">Path to download the file to disk when check out is reverted.</param>
        /// <returns>Local given file.</returns>
        public static Autodesk.Connectivity.WebServices.File UndoCheckoutFile(long fileMasterId, string downloadPath)
        {
            try
            {
                Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections.Connection vdfConn = LoginHelper.Instance.Connection;
				// Local changes to the file are lost and cannot be recovered once the checkout is
				// undone.
				return DocumentServiceMethods.Instance.UndoCheckoutFile(vdfConn, fileMasterId, downloadPath);
            }
            catch (Exception ex)
            {
                string message = s_vaultConnectionInfo + "  " + "Download path:" + downloadPath;

                BApplication.Instance.LogFile.Log(message, ex);

				if ("303" == ex.Message)
				{
					throw new Exception(ExceptionParser.GetMessage(ex));
				}
				throw;
            }
        }

        /// <summary>
        /// Gets the folder for the specified vault path.
        /// </summary>
        /// <param name="path">Vault path of the folder.</param>
        /// <returns>Folder for the specified vault path.</returns>
        public static Autodesk.Connectivity.WebServices.Folder GetFolderByPath(string path)
        {
            try
            {
                Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections.Connection vdfConn = LoginHelper.Instance.Connection;

                return DocumentServiceMethods.Instance.GetFolderByPath(vdfConn, path);
            }
            catch (Exception ex)
            {
                // Unlike most methods here, this does not log the failure; it only rethrows with
                // the parsed message.
                throw new Exception(ExceptionParser.GetMessage(ex));
            }
        }

        /// <summary>
        /// Deletes the specified vault folder and all its sub folders.
        /// </summary>
        /// <param name="folderId">Vault folder to delete.</param>
		public static void DeleteFolderHierarchy(long folderId)
        {
            try
            {
               // The whole folder tree is deleted; failures are rethrown without logging.
               DocumentServiceMethods.Instance.DeleteFolderHierarchy(LoginHelper.Instance.Connection, folderId);
            }
            catch (Exception ex)
            {
                throw new Exception(ExceptionParser.GetMessage(ex));
            }
        }

        /// <summary>
        /// Determines whether or not the specified name already exists.
        /// </summary>
        /// <param name="parentId">Vault parent folder.</param>
        /// <param name="subFolderName">Name to check whether exists.</param>
        /// <returns>False if the name not exists in the folder.</returns>
        public static bool IsSubFolderExists(long parentId, string subFolderName)
        {
            try
            {
                // Any failure of the folder lookup is already logged once there, and is logged
                // again below.
                var subFolders = GetFoldersByParentId(parentId);

                if (subFolders != null && subFolders.Length > 0)
                {
                    for (int i = 0; i < subFolders.Length; i++)
                    {
                        // Names are compared case-insensitively, so "Parts" and "parts" count as
                        // the same folder.
                        if (subFolders[i].Name.ToLower() == subFolderName.ToLower())
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                string message = s_vaultConnectionInfo + "  " + "Sub folder name:" + subFolderName;

                BApplication.Instance.LogFile.Log(message, ex);

                throw new Exception(ExceptionParser.GetMessage(ex));
            }
        }

        /// <summary>
        /// Gets file information for the local given file.
        /// </summary>
        /// <param name="fileId">Local given file.</param>
        /// <returns>Returns the file information.</returns>
        public static Autodesk.Connectivity.WebServices.File GetFileById(long fileId)
        {
            try
            {
                Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections.Connection vdfConn = LoginHelper.Instance.Connection;
                // Every failure, not only permission-denied, is replaced by a parsed message.
                return DocumentServiceMethods.Instance.GetFileById(vdfConn, fileId);
            }
            catch (Exception ex)
            {
                string message = s_vaultConnectionInfo;

                BApplication.Instance.LogFile.Log(message, ex);

                throw new Exception(ExceptionParser.GetMessage(ex));
            }
        }

        /// <summary>
        /// Updates a folder with a different name.
        /// </summary>
        /// <param name="folderId">Vault folder id.</param>
        /// <param name="folderName">A new vault foldername.</param>
        /// <returns>The renamed folder.</returns>
        public static Autodesk.Connectivity.WebServices.Folder UpdateFolderName(long folderId, string folderName)
        {
            try
            {
                return DocumentServiceMethods.Instance.UpdateFolderName(LoginHelper.Instance.Connection, folderId, folderName);
            }
            catch (Exception ex)
            {
                string message = s_vaultConnectionInfo;

                BApplication.Instance.LogFile.Log(message, ex);

                throw new Exception(ExceptionParser.GetMessage(ex));
            }
        }
    }
}
