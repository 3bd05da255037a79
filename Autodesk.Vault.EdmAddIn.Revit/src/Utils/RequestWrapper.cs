/*
 * Runs Vault server and local file operations as request objects, each built with the shared
 * connection from ConnectionManager, executed synchronously by the RequestRuntimeManager executor,
 * and answered through its Result. Higher-level helpers chain these wrappers: matching a local
 * path to a Vault folder through working-folder and SharePath mappings, adding a file or checking
 * in a new version after a check-out, finding a parent file's visualization file, turning a Revit
 * document's external references into dependencies, and checking for duplicate names. Helpers
 * resolved through ClassFactory handle file-system, Revit and XML work. Family search filter
 * settings are stored as XML strings in Vault options.
 */
using Autodesk.Revit.DB;
using Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils;
using Connectivity.Application.VaultBase;
using Connectivity.Common;
using Connectivity.Common.Vault;
using Connectivity.Explorer.Document;
using Connectivity.Request;
using Connectivity.Request.Common;
using Connectivity.Request.Common.Request;
using Connectivity.Request.Common.Request.FileSystem;
using Connectivity.Request.Document.Request.File;
using Connectivity.Request.Document.Request.Folder;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Foundation.Requests;
using Connectivity.Request.Runtime;
using Connectivity.Request.Vault.Request.Vault;
using Connectivity.Services.Document;
using DWFGenerator.DWFLibrary.Utils;
using DynamoService;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using ExternalFileReference = Autodesk.Revit.DB.ExternalFileReference;
using FileClassification = Autodesk.Connectivity.WebServices.FileClassification;
using FilePath = Connectivity.Services.Document.FilePath;
using static Connectivity.Request.Foundation.Shared.PropertyUtils;

namespace Autodesk.Vault.EdmAddIn.Revit.Utils
{
    /// <summary>
    /// Static helper class whose only fields are the two option-name strings; every other piece of
    /// state is reached through the connection, executor and ClassFactory singletons, so any method
    /// works once those are set up.
    /// </summary>
    static class RequestWrapper
    {
        /// <summary>
        /// Returns a map from Vault folder to a local path string that
        /// FindBestFolderMappingFromDictionary later searches. With the first flag, the root folder
        /// maps to the working folder stored for its full name. With the second flag, each direct
        /// child of the root that has a non-empty SharePath property value maps to that value. With
        /// both flags false the dictionary comes back empty.
        /// </summary>
        public static Dictionary<Folder, string> FindFoldersWithMappings(Boolean tryCurrentWorkingFolderMapping, Boolean trySharePathMapping)
        {
            var localPathDict = new Dictionary<Folder, string>();
            // The root folder is fetched even when both flags are false, so this method always
            // makes at least one server request.
            Folder rootFolder = GetRootFolderRequest();

            if (tryCurrentWorkingFolderMapping)
            {
                string retrievedLocalPath = CurrentWorkingFolder.Instance.Retrieve(ConnectionManager.Instance.Connection, rootFolder.FullName);
                // A null or empty working folder means the root gets no entry, not an entry with
                // an empty path.
                if (!String.IsNullOrEmpty(retrievedLocalPath))
                {
                    localPathDict.Add(rootFolder, retrievedLocalPath);
                }
            }

            if (trySharePathMapping)
            {
                // False asks for direct children only, so share paths set on deeper folders are
                // not picked up here.
                List<Folder> folders = rootFolder.GetFoldersRequest(false);
                if (folders != null)
                {
                    // GetPropertyValues takes a list of IEntity, so the folders are copied into a
                    // list of that element type.
                    var entityList = new List<IEntity>(folders.Count);
                    foreach (Folder folder in folders)
                    {
                        entityList.Add(folder);
                    }

                    // If the SharePath definition cannot be found, the map holds at most the root
                    // entry.
                    var sharePathPropertyDefinition = GetSharePathPropertyDefinition();

                    if (sharePathPropertyDefinition != null)
                    {
                        var propDefsList = new List<PropertyDefinition>();
                        propDefsList.Add(sharePathPropertyDefinition);

                        // One batched call reads the property for all child folders; it returns
                        // null for an empty list or when the property cache fill fails, and both
                        // cases add no share mappings.
                        PropertyValues shares = RequestWrapper.GetPropertyValues(entityList, propDefsList);
                        if (shares != null && shares.GetNumberOfValues() > 0)
                        {
                            foreach (Folder folder in folders)
                            {
                                var value = shares.GetValue(folder, sharePathPropertyDefinition) as string;
                                if (!String.IsNullOrEmpty(value))
                                {
                                    localPathDict.Add(folder, value);
                                }
                            }
                        }
                    }
                }
            }

            return localPathDict;
        }


        /// <summary>
        /// Chooses, among the mappings whose local path contains localFileLocation, the one with
        /// the longest path. Both sides are trimmed of DirectorySeparatorChar and lowercased before
        /// IFileSystem decides containment. For example, with "d:\Data\Proj\A" and mappings
        /// "d:\Data" (7 chars) and "d:\Data\Proj" (12 chars), the second wins. It returns false and
        /// sets both outputs to null when no mapping matches.
        /// </summary>
        public static Boolean FindBestFolderMappingFromDictionary(String localFileLocation, Dictionary<Folder, String> folderMappingsDict, out Folder bestMatchFolder, out String bestMatchMapping)
        {
            // First, remove any leading or trailing directory separators so that we
            //  have a consistent way to compare.

            localFileLocation = localFileLocation.Trim(System.IO.Path.DirectorySeparatorChar);

            // Lowercasing both strings makes the match case-insensitive; ToLower uses the current
            // culture.
            String localFileLocationLower = localFileLocation.ToLower();
            String bestMatchMappingsLower = string.Empty;

            // A nullable pair lets "nothing matched yet" be told apart from a real entry.
            KeyValuePair<Folder, String>? bestMatch = null;
            // Now, go through the available vault folder for each local folder...
            foreach (KeyValuePair<Folder, String> entry in folderMappingsDict)
            {
                //Proper mapping should be with exact folder names so /MyFolder is not a subset of /MyFolder2
                var refValue = GetFolderOrDirvePath(entry.Value);

                // GetFolderOrDirvePath has just added a trailing separator, and this Trim removes
                // it again, along with any leading ones, so both compared strings have the same
                // shape.
                refValue = refValue.Trim(System.IO.Path.DirectorySeparatorChar);
                String refValueLower = refValue.ToLower();
                // If the local file location begins with this folder (e.g., "d:\Data").

                var revitUtils = ClassFactory.Resolve<IFileSystem>();
                // The file location is the first argument and the candidate mapping the second;
                // only candidates that contain the file location are weighed by length.
                if (revitUtils.IsContainedByFolder(localFileLocationLower, refValueLower))
                {
                    // If it starts with more characters then the last best match, one that matches more explicitly,
                    // then we want to make that our candidate for trimming and remapping...
                    if (refValue.Length > bestMatchMappingsLower.Length)
                    {
                        // Because the test is a strict greater-than, a later mapping of equal
                        // length does not replace an earlier one, so ties go to the first in
                        // dictionary order.
                        bestMatchMappingsLower = refValue;
                        bestMatch = entry;
                    }
                }
            }

            if (bestMatch != null)
            {
                bestMatchFolder = bestMatch.Value.Key;
                // The mapping handed back is the value normalized again by GetFolderOrDirvePath,
                // not the trimmed, lowercased string used for comparison.
                bestMatchMapping = GetFolderOrDirvePath(bestMatch.Value.Value);
            }
            else
            {
                bestMatchFolder = null; //NULL represents "no match"
                bestMatchMapping = null;
            }

            return (bestMatch != null);
        }

        /// <summary>
        /// Makes sure the path ends in a separator, accepting either '/' or '\', and appends
        /// DirectorySeparatorChar if neither is there, then lets IFileSystem.GetFolderPath produce
        /// the result. For example, "d:\Data" is passed on as "d:\Data\".
        /// </summary>
        private static string GetFolderOrDirvePath(string folderPath)
        {
            if (!folderPath.EndsWith(System.IO.Path.AltDirectorySeparatorChar.ToString()) &&
                !folderPath.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
            {
                folderPath = folderPath + System.IO.Path.DirectorySeparatorChar.ToString();
            }
            return ClassFactory.Resolve<IFileSystem>().GetFolderPath(folderPath);
        }

        /// <summary>
        /// Asks the server for the Vault root folder; FindFoldersWithMappings uses it as the base
        /// for working-folder and share-path mappings.
        /// </summary>
        public static Folder GetRootFolderRequest()
        {
            var rootFolderRequest = new GetRootFolder(ConnectionManager.Instance.Connection);
            RequestRuntimeManager.Instance.RequestExecutor.Execute(rootFolderRequest);
            return rootFolderRequest.Result;
        }

        /// <summary>
        /// With recurse false only immediate children are listed; the result can be null, and
        /// FindFoldersWithMappings checks for that.
        /// </summary>
        public static List<Folder> GetFoldersRequest(this Folder parentFolder, Boolean recurse)
        {
            var getFolders = new GetFolders(ConnectionManager.Instance.Connection, parentFolder, recurse);
            RequestRuntimeManager.Instance.RequestExecutor.Execute(getFolders);
            return getFolders.Result;
        }

        public static global::Connectivity.Services.Document.File FindFileByPathRequest(string filePath)
        {
            var findfileByPathRequest = new FindFileByPath(ConnectionManager.Instance.Connection, filePath);
            RequestRuntimeManager.Instance.RequestExecutor.Execute(findfileByPathRequest);
            return findfileByPathRequest.Result;
        }

        /// <summary>
        /// Returns the request's Boolean result; the remote-site sync flag is passed through
        /// unchanged.
        /// </summary>
        public static Boolean DownloadFileVersionRequest(this FileVersion fileVersion, string downloadPath, Boolean allowSynchWithRemoteSite)
        {
            var downloadFileVersion = new DownloadFileVersion(ConnectionManager.Instance.Connection, fileVersion, downloadPath, allowSynchWithRemoteSite);
            RequestRuntimeManager.Instance.RequestExecutor.Execute(downloadFileVersion);
            return downloadFileVersion.Result;
        }

        /// <summary>
        /// The request works on a batch, so the single version is wrapped in a list and only the
        /// first path is returned, or null when the result is null or empty.
        /// </summary>
        public static FilePath GetFilePathForFileVersionsRequest(this FileVersion fileVersion)
        {
            var fileVersions = new List<FileVersion> { fileVersion };

            var getFilePathsByFileVersions = new GetFilePathsByFileVersions(ConnectionManager.Instance.Connection, fileVersions);
            RequestRuntimeManager.Instance.RequestExecutor.Execute(getFilePathsByFileVersions);

            var results = getFilePathsByFileVersions.Result;
            if (results != null && results.Count > 0)
            {
                return results[0];
            }
            return null;
        }

        /// <summary>
        /// Looks up several Vault folder paths in one request; FindChildFolder and
        /// FindOrCreateFolder send a one-element array.
        /// </summary>
        public static List<Folder> FindFoldersByPaths(string[] folderPaths)
        {
            var folderByPathsRequest = new FindFoldersByPaths(ConnectionManager.Instance.Connection, folderPaths);
            RequestRuntimeManager.Instance.RequestExecutor.Execute(folderByPathsRequest);
            return folderByPathsRequest.Result;
        }

        /// <summary>
        /// Joins the parent's full name and the child name with '/', for example "$/Projects" and
        /// "A" give "$/Projects/A". A folder is returned only when exactly one non-null result with
        /// a positive EntityIterationId comes back; otherwise the result is null.
        /// </summary>
        public static Folder FindChildFolder(this Folder parentFolder, string childFolderName, Boolean isLibrary)
        {
            string folderPath = parentFolder.FullName + System.IO.Path.AltDirectorySeparatorChar + childFolderName;

            var targetFolderList = FindFoldersByPaths(new[] { folderPath });
            if (targetFolderList != null && targetFolderList.Count == 1 && targetFolderList[0] != null && targetFolderList[0].EntityIterationId > 0)
            {
                return targetFolderList[0];
            }

            return null;
        }

        /// <summary>
        /// Uses the same one-result, positive-iteration-id test as FindChildFolder to accept an
        /// existing folder; only when that fails does it add the child under parentFolder with the
        /// given library flag and return what AddFolder yields.
        /// </summary>
        public static Folder FindOrCreateFolder(this Folder parentFolder, string childFolderName, Boolean isLibrary)
        {
            string folderPath = parentFolder.FullName + System.IO.Path.AltDirectorySeparatorChar + childFolderName;

            var targetFolderList = FindFoldersByPaths(new[] { folderPath });
            if (targetFolderList != null && targetFolderList.Count == 1 && targetFolderList[0] != null && targetFolderList[0].EntityIterationId > 0)
            {
                return targetFolderList[0];
            }

            var addFolderRequest = new AddFolder(ConnectionManager.Instance.Connection, parentFolder, childFolderName, isLibrary);
            RequestRuntimeManager.Instance.RequestExecutor.Execute(addFolderRequest);
            return addFolderRequest.Result;
        }


        /// <summary>
        /// Adds a new file under parentFolder with its dependencies, BOM data, classification and
        /// hidden flag; PushFileToVault calls it when no file exists on the server.
        /// </summary>
        public static global::Connectivity.Services.Document.File AddFileRequest(this Folder parentFolder, string fullPathFileName, string comment, FileVersion.Dependency[] dependFileVersions, BOMData bomData, FileClassification fileClass, Boolean hidden)
        {
            var addFileRequest = new AddFile(ConnectionManager.Instance.Connection, parentFolder, fullPathFileName, comment, dependFileVersions, bomData, fileClass, hidden);
            RequestRuntimeManager.Instance.RequestExecutor.Execute(addFileRequest);

            return addFileRequest.Result;
        }

        /// <summary>
        /// Sends the visualization attachment status for one file version; nothing is returned.
        /// </summary>
        public static void SetDesignVisualizationAttachmentStatusRequest(this FileVersion fileVersion, DesignVisualizationAttachmentStatus visualizationStatus)
        {
            var setDesignVisualizationAttachmentStatus = new SetDesignVisualizationAttachmentStatus(ConnectionManager.Instance.Connection, fileVersion, visualizationStatus);
            RequestRuntimeManager.Instance.RequestExecutor.Execute(setDesignVisualizationAttachmentStatus);
        }

        public static void AddDesignVisualizationFileAttachment(this FileVersion parentFile, FileVersion dwfFile, Boolean isDetach)
        {
            var addDesignVisualizationFileAttachment = new AddDesignVisualizationFileAttachment(ConnectionManager.Instance.Connection, parentFile, dwfFile, isDetach);
            RequestRuntimeManager.Instance.RequestExecutor.Execute(addDesignVisualizationFileAttachment);
        }

        /// <summary>
        /// Returns the visualization file version associated with the given version;
        /// AddOrCheckinVizFile treats a null result as "none for this version" and moves on.
        /// </summary>
        public static FileVersion GetAssociatedDWFFileVersionRequestWrapper(this FileVersion fileVersion)
        {
            var getAssociatedDWFFileVersion = new GetAssociatedDWFFileVersion(ConnectionManager.Instance.Connection, fileVersion);
            RequestRuntimeManager.Instance.RequestExecutor.Execute(getAssociatedDWFFileVersion);
            return getAssociatedDWFFileVersion.Result;
        }

        // This will return all versions of a file we know about in Vault, and will, if asked, ignore versions
        //  that are checked out (these would include the version in your workspace that is checked out).
        public static List<FileVersion> GetFileVersionsRequestWrapper(this global::Connectivity.Services.Document.File file,
                                                Boolean skipCheckedOutVersions)
        {
            var getFileVersionsRequest = new GetFileVersions(ConnectionManager.Instance.Connection, file, skipCheckedOutVersions);
            RequestRuntimeManager.Instance.RequestExecutor.Execute(getFileVersionsRequest);
            return getFileVersionsRequest.Result;
        }

        /// <summary>
        /// Checks out the file's latest version for this machine and local path; PushFileToVault
        /// passes a null download path and false for the remote sync flag.
        /// </summary>
        public static global::Connectivity.Services.Document.File CheckoutLatestFileVersionRequest(this global::Connectivity.Services.Document.File file, Folder parentFolder, string machineName, string localSpec, string comment, string downloadPath, Boolean allowSyncWithRemoteSite)
        {
            var checkoutLatestFileVersionRequest = new CheckoutLatestFileVersion(ConnectionManager.Instance.Connection, file, parentFolder, machineName, localSpec, comment, downloadPath, allowSyncWithRemoteSite);
            RequestRuntimeManager.Instance.RequestExecutor.Execute(checkoutLatestFileVersionRequest);
            return checkoutLatestFileVersionRequest.Result;
        }

        /// <summary>
        /// Checks in the local file as a new version with its dependencies; the returned
        /// FileVersion's File is used by PushFileToVault as the updated server file.
        /// </summary>
        public static FileVersion CheckinFileWithDependenciesRequest(this global::Connectivity.Services.Document.File file, string comment, Boolean keepCheckedOut, string fullPathFileName, FileVersion.Dependency[] fileVersionDependencies, string newName, BOMData bomData, Boolean incRevision, Boolean copyBOMForward, Boolean breakDwfLinks)
        {
            var checkinFileWithDependenciesRequest = new CheckinFileWithDependencies(ConnectionManager.Instance.Connection, file, comment, keepCheckedOut, fullPathFileName, fileVersionDependencies, newName, bomData, incRevision, copyBOMForward, breakDwfLinks);
            RequestRuntimeManager.Instance.RequestExecutor.Execute(checkinFileWithDependenciesRequest);
            return checkinFileWithDependenciesRequest.Result;
        }

        /// <summary>
        /// Runs without the server connection because it only deletes a file on the local disk; the
        /// Boolean comes from the request.
        /// </summary>
        public static Boolean DeleteLocalFileRequest(string localFilePath)
        {
            var deleteLocalFileRequest = new DeleteLocalFile(localFilePath);

            RequestRuntimeManager.Instance.RequestExecutor.Execute(deleteLocalFileRequest);
            return deleteLocalFileRequest.Result;
        }

        /// <summary>
        /// The throwIfNotFound flag is handed to the request, which decides whether a missing
        /// folder throws or gives a result.
        /// </summary>
        public static Folder GetFolderByPath(string folderPath, Boolean throwIfNotFound)
        {
            var getFolderByPath = new GetFolderByPath(ConnectionManager.Instance.Connection, folderPath, throwIfNotFound);
            RequestRuntimeManager.Instance.RequestExecutor.Execute(getFolderByPath);
            return getFolderByPath.Result;
        }


        /// <summary>
        /// Looks up the property definition whose system name is "SharePath";
        /// FindFoldersWithMappings reads folder share paths through it.
        /// </summary>
        public static PropertyDefinition GetSharePathPropertyDefinition()
        {
            return GetPropertyDefinition("SharePath");
        }

        /// <summary>
        /// Returns null for an empty entity list, an empty definition list, a failed cache fill or
        /// a null result, so callers must check for null rather than for an empty set.
        /// </summary>
        public static PropertyValues GetPropertyValues(List<IEntity> entities, List<PropertyDefinition> propDefs)
        {
            if (entities.Count == 0 || propDefs.Count == 0)
            {
                return null;
            }

            //First, lets force any needed queries on the database now, in a single query
            //SOME of the entities being sent in may not have their properties updated, and if they haven't then
            //our subsequent query WILL hit the server one at a time for each entity... FOR EACH PROPERTY FOR EACH ENTITY!
            var goGetProps = new ClearPropertyCache(ConnectionManager.Instance.Connection, entities, EClearType.ECT_FORCE_AND_FILL);
            RequestRuntimeManager.Instance.RequestExecutor.Execute(goGetProps);
            // When the forced cache fill reports failure, no property values are read at all.
            if (goGetProps.Result == false)
            {
                return null;
            }

            var getProps = new GetPropertyValues(ConnectionManager.Instance.Connection, entities, propDefs);
            RequestRuntimeManager.Instance.RequestExecutor.Execute(getProps);
            if (getProps.Result == null)
            {
                return null;
            }

            
            return getProps.Result;
        }


        public static PropertyDefinition GetPropertyDefinition(string systemName)
        {
            var getPropDef = new GetPropertyDefinition(ConnectionManager.Instance.Connection, systemName);
            RequestRuntimeManager.Instance.RequestExecutor.Execute(getPropDef);
            return getPropDef.Result;
        }

        /// <summary>
        /// A local request with no connection; it returns the shared root of the given paths, with
        /// the trailing separator removed or kept according to the flag.
        /// </summary>
        public static string FindCommonRoot(List<string> fullFilePathList, Boolean trimTrailingDirectorySeparatorChar)
        {
            var findCommonRootRequest = new FindCommonRoot(fullFilePathList, trimTrailingDirectorySeparatorChar);
            RequestRuntimeManager.Instance.RequestExecutor.Execute(findCommonRootRequest);

            return findCommonRootRequest.Result;
        }

        /// <summary>
        /// Uploads a local file to parentFolder: a new file is added, and an existing one at the
        /// same Vault path gets a check-out and a check-in. IRevitDoc may produce a temporary copy
        /// with resolved transmission data; when it does, that copy is uploaded and its folder
        /// deleted afterwards. When asked, the original file's read-only flag is put back as it was
        /// before the upload. Returns the server file, or null when the upload fails.
        /// </summary>
        public static global::Connectivity.Services.Document.File AddOrCheckinFile(this Folder parentFolder, string fullPathFileName, string checkOutComment, string checkInComment, FileVersion.Dependency[] dependFileVersions, BOMData bomData, FileClassification fileClass, Boolean hidden, Boolean keepOriginalReadWriteAttributes)
        {
            //Need to know if this file was read only.
            // NOTE: We have to do this now, before creating a temporary copy below.
            bool originalFileWasReadOnly = false;
            // The FileInfo is kept so the same object can be refreshed and used to reset the
            // attribute after the upload.
            FileInfo originalFileFileInfo = null;
            if (keepOriginalReadWriteAttributes)
            {
                originalFileFileInfo = new System.IO.FileInfo(fullPathFileName);
                originalFileWasReadOnly = originalFileFileInfo.IsReadOnly;
            }

            // The Vault path is the parent's full name, '/', and the local file name, for example
            // "$/Proj" and "C:\work\a.rvt" give "$/Proj/a.rvt".
            string targetFileFullPath = parentFolder.FullName + Path.AltDirectorySeparatorChar + Path.GetFileName(fullPathFileName);
            // A null result means no temporary copy was made, and the original local file is
            // uploaded as it is.
            var tempFile = ClassFactory.Resolve<IRevitDoc>().CreateTempFileWithResolvedTransmissionData(fullPathFileName, targetFileFullPath, dependFileVersions);

            // A null result here makes PushFileToVault add a new file; a found file makes it check
            // in a new version.
            var fileRequest = RequestWrapper.FindFileByPathRequest(targetFileFullPath);

            fileRequest = parentFolder.PushFileToVault(fileRequest, tempFile != null ? tempFile : fullPathFileName, checkOutComment, checkInComment, dependFileVersions, bomData, fileClass, hidden);

            if (tempFile != null)
            {
                try
                {
                    // The cleanup removes the whole directory holding the temporary file,
                    // recursively, not just the file itself.
                    FileInfo fi = new FileInfo(tempFile);
                    DirectoryInfo di = fi.Directory;
                    if (di != null && di.Exists)
                    {
                        var fileSystem = ClassFactory.Resolve<IFileSystem>();
                        fileSystem.DeleteTempFolder(di, true);
                    }
                }
                catch (Exception)
                {
                }
            }

            // Now restore the original read-only state of the file if it changed during upload.
            if (keepOriginalReadWriteAttributes && originalFileFileInfo != null)
            {
                // FileInfo caches attributes from its first read, so without Refresh IsReadOnly
                // would still show the value from before the upload.
                originalFileFileInfo.Refresh();
                if (originalFileFileInfo.Exists && originalFileFileInfo.IsReadOnly != originalFileWasReadOnly)
                {
                    try
                    {
                        // A failure to reset the attribute is ignored, and the uploaded file is
                        // still returned.
                        originalFileFileInfo.IsReadOnly = originalFileWasReadOnly;
                    }
                    catch
                    {
                    }
                }
            }

            return fileRequest;
        }

        /// <summary>
        /// Walks every version of the parent file, checked-out ones included, and stops at the
        /// first one with an associated visualization version. That version's File becomes the
        /// check-in target; if none is found, a new file is added under parentFolder.
        /// </summary>
        public static global::Connectivity.Services.Document.File AddOrCheckinVizFile(this Folder parentFolder, FileVersion parentFilevesrion, string fullPathFileName, string checkOutComment, string checkInComment, FileVersion.Dependency[] dependFileVersions, BOMData bomData, FileClassification fileClass, Boolean hidden, Boolean keepOriginalReadWriteAttributes)
        {
            var fulPathFileVersions = parentFilevesrion.File.GetFileVersionsRequestWrapper(false);

            FileVersion fileVersion = null;
            foreach (var fileVersion0 in fulPathFileVersions)
            {
                fileVersion = fileVersion0.GetAssociatedDWFFileVersionRequestWrapper();
                if (fileVersion != null)
                {
                    break;
                }
            }

            return parentFolder.PushFileToVault(fileVersion == null ? null : fileVersion.File, fullPathFileName, checkOutComment, checkInComment, dependFileVersions, bomData, fileClass, hidden);
        }

        /// <summary>
        /// Returns null at once when the local file is missing. With no server file it adds one,
        /// using the check-in comment as the add comment. Otherwise it checks out the latest
        /// version and checks in the local file without keeping it checked out, under the local
        /// file name, with no revision bump, BOM copy or DWF link break. An exception during
        /// check-out or check-in gives null; a null check-in result leaves the server file passed
        /// in as the return value.
        /// </summary>
        private static global::Connectivity.Services.Document.File PushFileToVault(this Folder parentFolder, global::Connectivity.Services.Document.File fileOnServer, string fullPathFileName, string checkOutComment, string checkInComment, FileVersion.Dependency[] dependFileVersions, BOMData bomData, FileClassification fileClass, Boolean hidden)
        {
            if (!System.IO.File.Exists(fullPathFileName))
            {
                return null;
            }

            // The FileInfo is used only for its Name, which becomes the new name given at
            // check-in.
            FileInfo fileInfo = new System.IO.FileInfo(fullPathFileName);

            if (fileOnServer == null)
            {
                fileOnServer = RequestWrapper.AddFileRequest(parentFolder, fullPathFileName, checkInComment,
                                                                dependFileVersions, bomData,
                                                                fileClass, hidden);
            }
            else
            {
                try
                {
                    RequestWrapper.CheckoutLatestFileVersionRequest(fileOnServer, parentFolder, System.Environment.MachineName, fullPathFileName,
                                                                        checkOutComment, null, false);

                    FileVersion fileVersion = RequestWrapper.CheckinFileWithDependenciesRequest(fileOnServer, checkInComment, false, fullPathFileName,
                                                                                                    dependFileVersions, fileInfo.Name, bomData,
                                                                                                    false, false, false);

                    if (fileVersion != null && fileVersion.File != null)
                    {
                        fileOnServer = fileVersion.File;
                    }
                }
                catch
                {
                    fileOnServer = null;
                }
            }
            return fileOnServer;
        }

        /// <summary>
        /// Reads the server's bulk threshold information through one request and returns the
        /// request's result object.
        /// </summary>
        public static GetBulkThresholdInfo.BulkThresholdInfo GetBulkThresholdInfo()
        {
            var request = new GetBulkThresholdInfo(ConnectionManager.Instance.Connection);
            RequestRuntimeManager.Instance.RequestExecutor.Execute(request);
            return request.Result;
        }

        /// <summary>
        /// Collects the document's external file references, skipping Revit links, and turns each
        /// one found in Vault into a dependency. Each kept reference is recorded by its visible
        /// path along with its referencing element id. A failure on one reference skips just that
        /// reference, while a failure in the second loop ends it and returns the dependencies built
        /// so far.
        /// </summary>
        public static List<FileVersion.Dependency> GetVaultChildDependenciesForRevitDocument(this Autodesk.Revit.DB.Document doc)
        {
            List<String> refFiles = new List<String>();

            // Stores referenceing ids. Key is full reference file path
            Dictionary<String, String> idDict = new Dictionary<String, String>();
            Dictionary<String, PathType> pathTypeDict = new Dictionary<string, PathType>();

            //See if there are sub-references to other files...
            foreach (Autodesk.Revit.DB.ElementId ele in ExternalFileUtils.GetAllExternalFileReferences(doc))
            {
                try
                {
                    ExternalFileReference efr = ExternalFileUtils.GetExternalFileReference(doc, ele);
                    if (efr != null)
                    {

                        // Skip linked revit files.
                        if (efr.ExternalFileReferenceType == ExternalFileReferenceType.RevitLink)
                        {
                            continue;
                        }

                        // The absolute model path is turned into a visible path string, which is
                        // what gets matched against Vault files.
                        ModelPath mp = efr.GetAbsolutePath();
                        string visiblePath = ClassFactory.Resolve<IRevitPath>().GetVisiblePath(mp);

                        if (!String.IsNullOrEmpty(visiblePath))
                        {
                            // The path is added every time it is seen, so two elements referencing
                            // the same file give two dependencies, both using the first
                            // referencing id stored below.
                            refFiles.Add(visiblePath);

                            if (!idDict.ContainsKey(visiblePath))
                            {
                                // The referencing element id is stored as the string form of its
                                // integer value; it is later passed as the dependency's id.
                                idDict.Add(visiblePath, efr.GetReferencingId().Value.ToString());
                            }

                            if (!pathTypeDict.ContainsKey(visiblePath))
                            {
                                pathTypeDict.Add(visiblePath, efr.PathType);
                            }
                        }
                    }
                }
                catch (Exception) { }
            }

            // Put list together now
            List<FileVersion.Dependency> refFileVersions = new List<FileVersion.Dependency>(refFiles.Count);

            try
            {
                //Now get list of FileVersions for sub-references...
                foreach (string outerRef in refFiles)
                {
                    // References that are not in Vault, or whose file has no parent folders, add
                    // no dependency.
                    var file = ClassFactory.Resolve<IVaultFile>().GetVaultFileByLocalFilePath(outerRef);

                    if (file != null && file.ParentFolders != null && file.ParentFolders.Count() > 0)
                    {
                        // The Vault path is the first parent folder's full name, '/', and the
                        // local file name, for example "$/Proj/Links" and "wall.dwg" give
                        // "$/Proj/Links/wall.dwg".
                        var filename = file.ParentFolders[0].FullName + System.IO.Path.AltDirectorySeparatorChar + System.IO.Path.GetFileName(outerRef);

                        // Use the files original folder if the dependency is in the same workspace
                        var workingFolder = CurrentWorkingFolder.Instance.Retrieve(ConnectionManager.Instance.Connection, "$").ToLower();
                        // The comparison lowercases both sides and tests the prefix; a reference
                        // outside the working folder keeps the dependency but with an empty file
                        // name.
                        if (!outerRef.ToLower().StartsWith(workingFolder))
                            filename = string.Empty;

                        refFileVersions.Add(new FileVersion.Dependency(null, file.FileVersion, false, // false means the file is not detached, so the xref is bound into the scene
                                                                "Revit", idDict[outerRef], false, filename));
                    }
                }
            }
            catch (Exception)
            {
            }
            return refFileVersions;
        }

        /// <summary>
        /// Sends a single version through a request that works on a batch, and returns the
        /// dependency list for that first and only version.
        /// </summary>
        public static List<FileVersion.Dependency> GetDependencies(this FileVersion fileVersion, FileVersion.DependencyRelationEnum relations, Boolean recurse, Boolean getLatest, global::Connectivity.Services.Document.File.Attributes fileAttribs, Boolean releasedBiased)
        {
            var getDependenciesRequest = new GetDependencyAssociations(ConnectionManager.Instance.Connection, new[] { fileVersion }, relations, recurse, getLatest, fileAttribs, releasedBiased);
            RequestRuntimeManager.Instance.RequestExecutor.Execute(getDependenciesRequest);
            return getDependenciesRequest.Result[0];
        }

        /// <summary>
        /// Reads the "PublishOptionsR18" Vault option string and loads it into the shared
        /// PublishOptionsManager, so later publish-option reads see this string. It then takes the
        /// Revit category options and copies them into a RevitPublishOption, with each enum stored
        /// as its int value.
        /// </summary>
        public static RevitPublishOption GetRevitPublishOption()
        {
            var request = new GetVaultOption(ConnectionManager.Instance.Connection, "PublishOptionsR18");
            RequestRuntimeManager.Instance.RequestExecutor.Execute(request);
            var publishOptionsString = request.Result;

            PublishOptionsManager.Instance.SetPublishOptionsString(publishOptionsString);
            var options = PublishOptionsManager.Instance.GetPublishOptions(OptionCategory.Revit) as Revit2012Option;

            return new RevitPublishOption
            {
                ExportingArea = options.ExportingArea,
                ExportObjectData = options.ExportObjectData,
                StopOnError = options.StopOnError,
                DrawingOrientation = (int)options.DrawingOrientation,
                RevitImageFormat = (int)options.RevitImageFormat,
                RevitImageQuality = (int)options.RevitImageQuality,
                RevitPaperFormat = (int)options.RevitPaperFormat,
                RevitViewsSelectType = (int)options.RevitViewsSelectType,
                DwfType = (int)options.DWFType,
            };
        }

        /// <summary>
        /// Returns false at once when the Vault does not require unique file names. Otherwise it
        /// resolves a path for each version, builds one hierarchy item per non-null path, and
        /// returns true when DuplicateFileUtil reports the items as not unique. A null path result
        /// also gives false.
        /// </summary>
        internal static Boolean HasDuplicatedNames(IEnumerable<FileVersion> fileVersions)
        {
            if(!global::Connectivity.Explorer.Document.RequestWrapper.GetUniqueFileNameRequiredRequestWrapper())
            {
                return false;
            }

            //Get the pathFileVersions. If they don't sent them all back bail...
            List<FileVersion> argFileVersions = new List<FileVersion>();
            // The request takes a List, so the incoming sequence is copied into one.
            argFileVersions.AddRange(fileVersions);
            GetFilePathsByFileVersions filePaths = new GetFilePathsByFileVersions(ConnectionManager.Instance.Connection, argFileVersions);
            RequestRuntimeManager.Instance.RequestExecutor.Execute(filePaths);
            List<FilePath> filePathsResult = filePaths.Result;
            if (filePathsResult != null)
            {
                //Have to map to enhanced hierarchy items to be able to call off to helper function
                List<EnhancedHierarchyItem> enhancedHierarchyItems = new List<EnhancedHierarchyItem>();

                foreach (FilePath filePath in filePathsResult)
                {
                    if (filePath != null)
                    {
                        EnhancedHierarchyItem item = new EnhancedHierarchyItem(filePath.FullName, filePath.File.FileVersion);
                        enhancedHierarchyItems.Add(item);
                    }
                }
                if (!DuplicateFileUtil.DuplicateCheckEnhancedHierarchyItems(enhancedHierarchyItems))
                {
                    //Still might practically be a problem, but we will need a different message for this case...
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Name of the Vault option that holds the serialized category filter set.
        /// </summary>
        private static string FAMILYSEARCHCATEGORYFILTERSETTINGS = "FamilySearchCategoryFilterSettings";

        /// <summary>
        /// Never returns null: an empty option, a deserialization exception or a null result all
        /// give a new empty set, and otherwise the set read from the option's XML is returned.
        /// </summary>
        public static SortedSet<string> LoadFamilySearchCategoryFilterSettings()
        {
            SortedSet<string> settings = new SortedSet<string>();
            try
            {
                string serializedSettings = ClassFactory.Resolve<IVaultApplication>().GetVaultOption(FAMILYSEARCHCATEGORYFILTERSETTINGS);
                if (String.IsNullOrEmpty(serializedSettings))
                {
                    return new SortedSet<string>();
                }
                settings = ClassFactory.Resolve<IXmlStringSerializer>().DeserializeComplex<SortedSet<string>>(serializedSettings);
            }
            catch (System.Exception)
            {
                settings = null;
            }

            if (settings == null)
            {
                return new SortedSet<string>();
            }

            return settings;
        }

        /// <summary>
        /// Serializes the set to XML and writes it to the Vault option; any exception is swallowed,
        /// so a failed save leaves no trace for the caller.
        /// </summary>
        public static void SaveFamilySearchCategoryFilterSettings(SortedSet<string> settings)
        {
            try
            {
                ClassFactory.Resolve<IVaultApplication>()
                    .SetVaultOption(FAMILYSEARCHCATEGORYFILTERSETTINGS, ClassFactory.Resolve<IXmlStringSerializer>().SerializeComplex(settings));
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Name of the Vault option that holds the serialized parameter filter settings.
        /// </summary>
        private static string FAMILYSEARCHPARAMETERFILTERSETTINGS = "FamilySearchParameterFilterSettings";

        /// <summary>
        /// Works like the category loader: an empty option, an exception or a null result gives a
        /// new default settings object, so the caller always receives a usable instance.
        /// </summary>
        public static Autodesk.Vault.EdmAddIn.Revit.Objects.FamilySearch.ParameterFilterSettings LoadFamilySearchParameterFilterSettings()
        {
            Autodesk.Vault.EdmAddIn.Revit.Objects.FamilySearch.ParameterFilterSettings settings = null;
            try
            {
                string serializedSettings = ClassFactory.Resolve<IVaultApplication>().GetVaultOption(FAMILYSEARCHPARAMETERFILTERSETTINGS);
                if (String.IsNullOrEmpty(serializedSettings))
                {
                    return new Autodesk.Vault.EdmAddIn.Revit.Objects.FamilySearch.ParameterFilterSettings();
                }
                settings = ClassFactory.Resolve<IXmlStringSerializer>().DeserializeComplex<Autodesk.Vault.EdmAddIn.Revit.Objects.FamilySearch.ParameterFilterSettings>(serializedSettings);
            }
            catch (System.Exception)
            {
                settings = null;
            }

            if (settings == null)
            {
                return new Autodesk.Vault.EdmAddIn.Revit.Objects.FamilySearch.ParameterFilterSettings();
            }

            return settings;
        }

        /// <summary>
        /// Serializes the settings to XML and stores them under the parameter filter option name;
        /// any exception is ignored and the method returns normally.
        /// </summary>
        public static void SaveFamilySearchParameterFilterSettings(Autodesk.Vault.EdmAddIn.Revit.Objects.FamilySearch.ParameterFilterSettings settings)
        {
            try
            {
                ClassFactory.Resolve<IVaultApplication>()
                    .SetVaultOption(FAMILYSEARCHPARAMETERFILTERSETTINGS, ClassFactory.Resolve<IXmlStringSerializer>().SerializeComplex(settings));
            }
            catch (System.Exception)
            {
            }
        }
    }
}
