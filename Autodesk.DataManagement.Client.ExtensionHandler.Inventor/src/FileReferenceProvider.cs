/*
 * Rewrites the file references stored inside an Inventor document through the ApprenticeUtils
 * wrapper, then reports a status for each reference back to the model. UpdateReferences first
 * picks a project file. That is either a model property or a vault path, chosen from the server
 * settings and the user's local setting, mapped to a working folder and downloaded if it is
 * missing. It then opens the source document, matches each cached referenced file to a model
 * reference by redirection id, and either breaks the link or sets the new path. Finally it saves
 * the redirection info next to the source file and copies the per-reference results into the
 * model. A static cache, locked for the whole update, holds the server settings for five minutes
 * and the local settings for each connection identity.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Currency;
using Autodesk.DataManagement.Client.Framework.Internal;
using Autodesk.DataManagement.Client.Framework.Vault;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.FileSystem;
using Autodesk.DataManagement.Client.Framework.Vault.Interfaces.ExtensionHandlers;
using Autodesk.DataManagement.Client.Framework.Vault.Internal;
using Autodesk.DataManagement.Client.Framework.Vault.Library;
using Autodesk.DataManagement.Client.Framework.Vault.Models.ExtensionHandlers;
using Autodesk.DataManagement.Client.Framework.Vault.Results;
using Autodesk.DataManagement.Client.Framework.Vault.Services.Connection.Implementation;
using Autodesk.DataManagement.Client.Framework.Vault.Settings;
using Autodesk.DataManagement.Client.Framework.Vault.SolidModel;
using Autodesk.DataManagement.Client.Framework.Vault.Utilities;
using File = Autodesk.Connectivity.WebServices.File;
namespace Autodesk.DataManagement.Client.ExtensionHandler.Inventor
{
    /// <summary>
    /// Handles only references tagged INVENTOR (in any case) or left untagged. Every instance
    /// shares the static cache and takes its lock for the whole update.
    /// </summary>
    public class FileReferenceProvider : IFileReferencesProvider, IExtensionHandlerProvider
    {
        /// <summary>
        /// Keys read from model.Properties, plus the source tag that is compared without regard to
        /// case.
        /// </summary>
        private class Constants
        {
            public const string InventorSourceKey = "INVENTOR";
            public const string ServerInventorProjectFileProperty = "ServerInventorProjectFile";
            public const string EnforceServerInventorProjectFileProperty = "EnforceServerInventorProjectFile";
            public const string LocalInventorProjectFileProperty = "InventorProjectFile";
        }

        /// <summary>
        /// Convenience overload that discards the serialized redirection info.
        /// </summary>
        public void UpdateReferences(UpdateFileReferencesModel model)
        {
            string redirectionInfo;
            UpdateReferences(model, out redirectionInfo);
        }

        /// <summary>
        /// redirectionInfo stays null on the early return; otherwise it is whatever the wrapper
        /// holds after SaveRedirectionInfo. On any exception, the unprocessed INVENTOR-tagged
        /// references are marked as failed and the exception is thrown again.
        /// </summary>
        public void UpdateReferences(UpdateFileReferencesModel model, out string redirectionInfo)
        {
            redirectionInfo = null;
            
            // Processing goes ahead if any unprocessed reference is tagged INVENTOR or has no tag
            // at all; the handler returns early only when neither is true. A null SourceTag is
            // compared safely here and simply does not match.
            if (!model.GetUnprocessedReferences().Any(x => string.Equals(x.SourceTag, Constants.InventorSourceKey, StringComparison.OrdinalIgnoreCase)))
            {
                // For example, if every unprocessed reference carries some other non-empty tag,
                // neither check matches and the method returns without opening anything.
                if  (!model.GetUnprocessedReferences().Any(x => string.IsNullOrEmpty(x.SourceTag)))
                { 
                    // No Inventor references to process, exit here.
                    return;
                }
            }

            try
            {
                using (var apprentice = new ApprenticeUtils())
                {
                    // Stays empty unless the project file was actually switched, so the finally
                    // block only restores a project file it replaced.
                    string oldProjFile = string.Empty;
                    try
                    {
                        // Holding the static cache's lock serializes each update across all
                        // provider instances, so one call's project-file switch, document open and
                        // save can't interleave with another's.
                        lock (m_cache)
                        {
                            // May read a settings file, call the server and download a file. An
                            // empty result keeps the wrapper's current project file.
                            var localInventorProjectFile = getInventorLocalProjectFile(model);
                            // The switch happens only when the path exists on disk; a failed
                            // download returns an empty string, so it fails this check.
                            if (!string.IsNullOrEmpty(localInventorProjectFile) && System.IO.File.Exists(localInventorProjectFile))
                            {
                                oldProjFile = apprentice.ProjectFile;
                                apprentice.ProjectFile = localInventorProjectFile;
                            }

                            // The document has to be open before the cached referenced files can
                            // be read from it.
                            apprentice.OpenDoc(model.SourceFile.FullPath);

                            var redirFiles = apprentice.GetCacheReferencedFiles();

                            // The unprocessed set is taken before the loop, so a reference that
                            // has already been processed is not given a new file name here.
                            HashSet<FileReference> refSet = new HashSet<FileReference>(model.GetUnprocessedReferences());

                            foreach (KeyValuePair<string, ReferenceFileCacheEntry> redirFile in redirFiles)
                            {
                                // A cache entry whose RedirectionId has no matching model
                                // reference is skipped.
                                var reference = model.GetReference(redirFile.Value.RedirectionId);
                                if (reference != null)
                                {
                                    // A path equal to the break-link marker means the link is cut
                                    // instead of redirected, and it is reported as a success
                                    // straight away, even if the reference was already processed.
                                    if( string.Compare(reference.Path.ToString(), CopyDesignUtils.BreakLinkString) == 0 )
                                    {
                                        // We're breaking the link (deep link) so just do that
                                        apprentice.BreakConfigMemberLink();
                                        model.SetUpdateReferenceResult(redirFile.Value.RedirectionId, FileReferenceUpdateStatus.UpdateStatus.Success, null);
                                    }
                                    else
                                    { 
                                        // Only unprocessed references are redirected; an empty
                                        // FullPath leaves the cache entry's file name unchanged.
                                        if (refSet.Contains(reference))
                                        {
                                            var filename = reference.Path.FullPath;
                                            if (!string.IsNullOrEmpty(filename))
                                            {
                                                apprentice.SetCacheReferencedFileName(redirFile.Value, filename);
                                            }
                                        }
                                    }
                                }
                            }
                            // Filled by SaveRedirectionInfo and keyed by the reference id that
                            // SetUpdateReferenceResult expects.
                            Dictionary<string, ApprenticeUtils.Result> updateReferenceResults = new Dictionary<string, ApprenticeUtils.Result>();
                            // The redirection info is saved relative to the folder that holds the
                            // source document.
                            apprentice.SaveRedirectionInfo(System.IO.Path.GetDirectoryName(model.SourceFile.FullPath), true, updateReferenceResults);
                            redirectionInfo = apprentice.RedirectionInfo;

                            // Each result becomes Success or Failure, and its message is passed
                            // along in both cases.
                            foreach (var updateRefResult in updateReferenceResults)
                            {
                                model.SetUpdateReferenceResult(
                                    updateRefResult.Key,
                                    updateRefResult.Value.Success ? FileReferenceUpdateStatus.UpdateStatus.Success : FileReferenceUpdateStatus.UpdateStatus.Failure,
                                    updateRefResult.Value.Message
                                    );
                            }
                            apprentice.CloseDoc();
                        } // Close lock.
                    }
                    finally
                    {
                        // Restores the earlier project file whether or not processing threw.
                        if (!string.IsNullOrEmpty(oldProjFile))
                        {
                            apprentice.ProjectFile = oldProjFile;
                        }
                    }
                } // Close using
            }
            catch (COMException comEx)
            {
                // Only INVENTOR-tagged references are marked as failed; untagged references keep
                // whatever status they already had.
                foreach (var reference in model.GetUnprocessedReferences().Where(x => string.Equals(x.SourceTag, Constants.InventorSourceKey, StringComparison.OrdinalIgnoreCase)))
                {
                    model.SetUpdateReferenceResult(reference.RefId, FileReferenceUpdateStatus.UpdateStatus.Failure, Resource.ApprenticeLoadErrorMessage);
                }
                throw comEx;
            }
            catch (Exception ex)
            {
                // Same handling as above for any other exception, with the generic error message.
                foreach (var reference in model.GetUnprocessedReferences().Where(x => string.Equals(x.SourceTag, Constants.InventorSourceKey, StringComparison.OrdinalIgnoreCase)))
                {
                    model.SetUpdateReferenceResult(reference.RefId, FileReferenceUpdateStatus.UpdateStatus.Failure, Resource.UnknownErrorMessage);
                }
                throw ex;
            }
        }

        /// <summary>
        /// Resolution order: the InventorProjectFile property; if that is empty, the user's local
        /// vault path unless the server enforces its own; otherwise the server's vault path. A
        /// vault path is then mapped to its working folder and downloaded if needed. Returns an
        /// empty string when nothing resolves to a local file.
        /// </summary>
        private string getInventorLocalProjectFile(UpdateFileReferencesModel ufrModel)
        {
            string localpfPath = string.Empty;
            // See if a local inventor project file was specified

            if (ufrModel.Properties.ContainsKey(Constants.LocalInventorProjectFileProperty))
            {
                // A value that isn't a string becomes null through as, so resolution falls through
                // to the vault settings.
                localpfPath = ufrModel.Properties[Constants.LocalInventorProjectFileProperty] as string;
            }

            // This must have come from the local path, so check inventor server settings then their local config
            if (string.IsNullOrEmpty(localpfPath))
            {
                var serverSettings = getInventorProjectFileServerSettings(ufrModel);

                var localSettings = getInventorProjectFileLocalSettings(ufrModel.VaultConnection);
                string vaultPfPath = null;
                // When the server enforces a project file, the user's local setting is ignored.
                if (!serverSettings.EnforceProjectFile)
                {
                    vaultPfPath = localSettings.GetVaultProjectFile(ufrModel.VaultConnection);
                }

                // The server setting will be used if not enforced or the local project file path is empty.
                if (string.IsNullOrEmpty(vaultPfPath))
                {
                    vaultPfPath = serverSettings.ProjectFileVaultPath;
                }

                // Only paths that begin with the vault root qualifier are mapped to local files;
                // any other value leaves the result empty.
                if (!string.IsNullOrEmpty(vaultPfPath) && vaultPfPath.StartsWith(WorkingFoldersManagerInternal.VaultRootFolderQualifier))
                {
                    string vaultProjFileParentFolder = null;
                    string vaultProjFileName = null;

                    // Example: for a 15-character path whose last separator is at index 9, the
                    // parent is the first 10 characters (keeping the separator) and the name is
                    // the last 5. An index of 0 or -1, or a trailing separator, leaves one of the
                    // parts empty, and nothing resolves.
                    int lastFolderEndIndex = vaultPfPath.LastIndexOf(WorkingFoldersManagerInternal.VaultFolderSeparatorChar);
                    if (lastFolderEndIndex > 0)
                    {
                        vaultProjFileParentFolder = vaultPfPath.Substring(0, lastFolderEndIndex + 1);
                        vaultProjFileName = vaultPfPath.Substring(lastFolderEndIndex + 1);
                    }

                    if (!string.IsNullOrEmpty(vaultProjFileParentFolder) && !string.IsNullOrEmpty(vaultProjFileName))
                    {
                        // ask the connection what the local file should be.
                        var localFolderInfo = WorkingFoldersManagerInternal.GetWorkingFolderManagerInternal(ufrModel.VaultConnection).GetWorkingFolder_Internal(vaultProjFileParentFolder);
                        var localParentFolderPath = localFolderInfo.FullPath;
                        var localFilePath = System.IO.Path.Combine(localParentFolderPath, vaultProjFileName);

                        if (System.IO.File.Exists(localFilePath))
                        {
                            localpfPath = localFilePath;
                        }
                        else // download the file
                        {
                            // Looks up the latest version by its vault path and acquires it into
                            // that working folder.
                            var latestFileData = ufrModel.VaultConnection.WebServiceManager.DocumentService.FindLatestFilesByPaths(new string[] { vaultPfPath });
                            if (latestFileData != null)
                            {
                                var fileIteration = new FileIteration(ufrModel.VaultConnection, latestFileData[0]);
                                var acqSettings = new AcquireFilesSettings(fileIteration.VaultConnection, false);
                                acqSettings.OptionsResolution.SyncWithRemoteSiteSetting =
                                    AcquireFilesSettings.SyncWithRemoteSite.RemoteWhenUnmodifiedAcquireWhenModified;
                                acqSettings.LocalPath = new FolderPathAbsolute(localParentFolderPath);
                                acqSettings.AddEntityToAcquire(fileIteration);
                                // Blocks on the asynchronous acquire. A failure surfaces from
                                // Wait() and is then handled by the catch blocks in
                                // UpdateReferences.
                                var acqResultTask = ufrModel.VaultConnection.FileManager.AcquireFilesAsync(acqSettings);
                                acqResultTask.Wait();
                                var acqResults = acqResultTask.Result;

                                // Only the first file result is checked. Any status other than
                                // Success leaves localpfPath empty, so the project file is not
                                // switched.
                                if (acqResults.FileResults.First().Status == FileAcquisitionResult.AcquisitionStatus.Success)
                                {
                                    localpfPath = localFilePath;
                                }
                            }
                        }
                    }
                }
            }
            return localpfPath;
        }

        /// <summary>
        /// Immutable pair holding the server's enforce flag and its project file vault path.
        /// </summary>
        private class InventorProjectFileServerSettings
        {
            public InventorProjectFileServerSettings(bool enforce, string projectFileVaultPath)
            {
                EnforceProjectFile = enforce;
                ProjectFileVaultPath = projectFileVaultPath;
            }

            public bool EnforceProjectFile { get; private set; }
            public string ProjectFileVaultPath { get; private set; }
        }

        /// <summary>
        /// Values in the model properties take precedence and are not cached. Otherwise the two
        /// server calls are made once per connection identity and reused until the cache entry
        /// expires.
        /// </summary>
        private InventorProjectFileServerSettings getInventorProjectFileServerSettings(UpdateFileReferencesModel model)
        {
            InventorProjectFileServerSettings serverSettings = null;
            if (model.Properties.ContainsKey(Constants.ServerInventorProjectFileProperty))
            {
                var pfPath = model.Properties[Constants.ServerInventorProjectFileProperty] as string;
                bool enforce = false;
                if (model.Properties.ContainsKey(Constants.EnforceServerInventorProjectFileProperty))
                {
                    // Convert.ToBoolean accepts a bool or a "true"/"false" string; any other
                    // string throws.
                    enforce = Convert.ToBoolean(model.Properties[Constants.EnforceServerInventorProjectFileProperty]);
                }
                serverSettings = new InventorProjectFileServerSettings(enforce, pfPath);
            }
            else
            {
                // Including the connection identity in the key stops different connections from
                // sharing settings.
                string key = String.Format("InventorProjectFileServerSettings:{0}", model.VaultConnection.IdentityKey);

                if (m_cache.Contains(key))
                {
                    serverSettings = m_cache.Get(key) as InventorProjectFileServerSettings;
                }
                else
                {
                    serverSettings = new InventorProjectFileServerSettings(model.VaultConnection.WebServiceManager.DocumentService.GetEnforceInventorProjectFile(),
                        model.VaultConnection.WebServiceManager.DocumentService.GetInventorProjectFileLocation());
                    // Because the expiry is five minutes ahead, a change to the server settings is
                    // picked up within five minutes.
                    m_cache.Insert(key, serverSettings, null, DateTime.Now.AddMinutes(5));
                }
            }
            return serverSettings;
        }

        /// <summary>
        /// Reads the user's project file vault path from UserProjectFile.data in the connection's
        /// common folder and keeps the text between calls.
        /// </summary>
        private class InventorProjectFileLocalSettings
        {
            /// <summary>
            /// Returns the file text unchanged. If the file is missing, it returns the last text it
            /// read, or an empty string if it has never read any.
            /// </summary>
            public string GetVaultProjectFile(Connection conn)
            {
                string settingsFile = System.IO.Path.Combine(
                                             LocalFileLocation.GetVaultCommonConnectionPath(
                                                 conn, true, CommonPreferenceVersionRequirements.CheckVault, true)
                                                     .FullPath, "UserProjectFile.data");

                settingsFile = System.IO.Path.GetFullPath(settingsFile);
                FileInfo fi = new FileInfo(settingsFile);
                if (fi.Exists)
                {
                    // The first call compares against MinValue, so an existing file is always
                    // read. Later calls reread only after the file's last write time changes.
                    if (! fi.LastWriteTime.Equals(m_lastUpdateOfConfigFile) )
                    {
                        m_lastUpdateOfConfigFile = fi.LastWriteTime;
                        m_projectFileVaultPath = System.IO.File.ReadAllText(settingsFile);
                    }
                }

                return m_projectFileVaultPath;
            }
            private string m_projectFileVaultPath = string.Empty;
            private DateTime m_lastUpdateOfConfigFile = DateTime.MinValue;

        }

        /// <summary>
        /// Keeps one instance per connection identity, inserted without an expiry argument, so the
        /// last-write-time memo survives between calls.
        /// </summary>
        private InventorProjectFileLocalSettings getInventorProjectFileLocalSettings(Connection conn)
        {
            string key = String.Format("InventorProjectFileLocalSettings:{0}", conn.IdentityKey);

            if (m_cache.Contains(key))
            {
                return m_cache.Get(key) as InventorProjectFileLocalSettings;
            }
            else
            {
                InventorProjectFileLocalSettings settings = new InventorProjectFileLocalSettings();
                m_cache.Insert(key, settings);
                return settings;
            }
        }


        /// <summary>
        /// Static, so it is shared by every provider instance; it also serves as the lock for
        /// UpdateReferences.
        /// </summary>
        private static Cache m_cache = new Cache();
    }
}
