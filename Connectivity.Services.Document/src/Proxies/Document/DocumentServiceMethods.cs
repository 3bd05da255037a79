#pragma warning disable 618

using System;
using System.IO;

using Connectivity.Proxies.Utils;
using Connectivity.Common;
using Connectivity.Common.Windows;

namespace Connectivity.Proxies.Document
{
	public partial class DocumentServiceMethods
	{
		/// <summary>
		/// Extra amount added to the stream length whenever a BOM is sent, before AddFile and
		/// CheckinFile compare against ResourcePartsUtils.PartSizeInBytes. Without a BOM nothing is
		/// added. Raising or lowering it moves the point where those two methods stop sending
		/// content in a single call and switch to chunked upload.
		/// </summary>
		public const long BOM_BLOB_OVERHEAD_SIZE_KB = 5120;

		/// <summary>
		/// Every member in this part of the class is static. The public parameterless constructor
		/// only allows instances to be created, and those instances carry no state used here.
		/// </summary>
		public DocumentServiceMethods() {}

		/// <summary>
		/// Callback contract with a single member. An implementer receives a context object and a
		/// file name and answers with a bool.
		/// </summary>
		public interface IMultiSiteSyncProvider
		{
			/// <summary>
			/// contextObject arrives as a plain object, so an implementer has to cast it to
			/// whatever type it expects. fileName is passed as a bare string.
			/// </summary>
			bool AskToAllowSynchWithRemoteSite(object contextObject, string fileName);
		}

		#region supporting and accessory methods

		/// <summary>
		/// Builds a new proxy bound to secCtxt and readies it for one call. The default URL is
		/// rewritten with secCtxt.RemoteHost, the timeout is passed through SecurityUtilities, and
		/// a new SecurityHeader is installed before UpdateSecurityHeaderValue runs. Every remote
		/// wrapper in this file calls this first, so a change here affects all operations at once.
		/// </summary>
		public static Connectivity.Proxies.Document.DocumentServiceProxy.DocumentServiceWse GetService(Connectivity.Proxies.Utils.SecurityContext secCtxt)
		{
			// A new instance for each call means no URL, timeout or header state is shared between
			// operations.
			DocumentServiceProxy.DocumentServiceWse wse = new DocumentServiceProxy.DocumentServiceWse(secCtxt);

			// The proxy's own default URL and the context's RemoteHost go to SecurityUtilities,
			// and its result becomes the endpoint for this call.
			wse.Url = SecurityUtilities.AdjustWebMethodUrlHostName(wse.Url, secCtxt.RemoteHost);
			// The proxy's current timeout is handed in, so SecurityUtilities can either keep it or
			// return a replacement.
			wse.Timeout = SecurityUtilities.GetWebMethodTimeout(wse.Timeout);
			// The fresh header is installed first and UpdateSecurityHeaderValue runs after it.
			// Reversing the two lines would leave the update acting on whatever header the new
			// proxy started with.
			wse.SecurityHeaderValue = new Proxies.Document.DocumentServiceProxy.SecurityHeader();
			wse.UpdateSecurityHeaderValue();
			
			return wse;
		}

		/// <summary>
		/// A new SyncWebService is created every time. ExtendedRequestInfo entries that callers add
		/// therefore go onto a fresh wrapper and never carry over into another call.
		/// </summary>
		public static Connectivity.Proxies.Utils.SyncWebService GetSyncService(Connectivity.Proxies.Document.DocumentServiceProxy.DocumentServiceWse wse)
		{
			return new SyncWebService(wse);
		}

		/// <summary>
		/// Contacts the service at host without a security context. The proxy uses its
		/// parameterless constructor and gets only the adjusted URL, with no timeout change and no
		/// security header, before Discover runs.
		/// </summary>
		public static void Discover(string host)
		{
			Connectivity.Proxies.Document.DocumentServiceProxy.DocumentServiceWse wse = new Connectivity.Proxies.Document.DocumentServiceProxy.DocumentServiceWse();
			
			wse.Url = SecurityUtilities.AdjustWebMethodUrlHostName(wse.Url, host);
			wse.Discover();
		}

        #endregion

        #region Synchronous methods
        #region Folder methods
        /// <summary>
        /// Returns the root folder with no arguments. Like every plain wrapper below, a remote
        /// fault is not caught here and reaches the caller unchanged. A null reply casts to a null
        /// Folder.
        /// </summary>
        public static Connectivity.Proxies.Document.DocumentServiceProxy.Folder GetFolderRoot(Connectivity.Proxies.Utils.SecurityContext secCtxt)
		{
			DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
			return (Connectivity.Proxies.Document.DocumentServiceProxy.Folder)GetSyncService(wse).CallMethod("GetFolderRoot");
		}

		/// <summary>
		/// The path string is sent as the only argument. No trimming or normalisation happens on
		/// the client side.
		/// </summary>
		public static Connectivity.Proxies.Document.DocumentServiceProxy.Folder GetFolderByPath(Connectivity.Proxies.Utils.SecurityContext secCtxt, string path)
		{
			DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
			return (Connectivity.Proxies.Document.DocumentServiceProxy.Folder)GetSyncService(wse).CallMethod("GetFolderByPath", path);
		}

		/// <summary>
		/// The string[] is wrapped in a one-element object[] because CallMethod takes its arguments
		/// as a params list. Passed bare, an array of a reference type would be taken as the list
		/// itself, so each path would become its own argument. Example: {"a","b"} passed bare would
		/// arrive as two arguments, while the wrapped form arrives as one array argument.
		/// </summary>
		public static Connectivity.Proxies.Document.DocumentServiceProxy.Folder[] GetFoldersByPaths(Connectivity.Proxies.Utils.SecurityContext secCtxt, string[] paths)
		{
			DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
			return (Connectivity.Proxies.Document.DocumentServiceProxy.Folder[])GetSyncService(wse).CallMethod("GetFoldersByPaths", new object[] { paths });
		}

		/// <summary>
		/// Uses the same object[] wrapping as GetFoldersByPaths, for the remote FindFoldersByPaths.
		/// </summary>
		public static Connectivity.Proxies.Document.DocumentServiceProxy.Folder[] FindFoldersByPaths(Connectivity.Proxies.Utils.SecurityContext secCtxt, string[] paths)
		{
			DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
			return (Connectivity.Proxies.Document.DocumentServiceProxy.Folder[])GetSyncService(wse).CallMethod("FindFoldersByPaths", new object[] { paths });
		}

		/// <summary>
		/// The long id is boxed into the params list, and the reply is cast straight to Folder.
		/// </summary>
		public static Connectivity.Proxies.Document.DocumentServiceProxy.Folder GetFolderById(Connectivity.Proxies.Utils.SecurityContext secCtxt, long id)
		{
			DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
			return (Connectivity.Proxies.Document.DocumentServiceProxy.Folder)GetSyncService(wse).CallMethod("GetFolderById", id);
		}

		/// <summary>
		/// A long[] cannot convert to object[] because arrays of value types are not covariant.
		/// Unlike the string[] wrappers, it can be passed bare and still arrives as a single
		/// argument.
		/// </summary>
		public static Connectivity.Proxies.Document.DocumentServiceProxy.Folder[] GetFoldersByIds(Connectivity.Proxies.Utils.SecurityContext secCtxt, long[] id)
		{
			DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
			return (Connectivity.Proxies.Document.DocumentServiceProxy.Folder[])GetSyncService(wse).CallMethod("GetFoldersByIds", id);
		}

		/// <summary>
		/// Same argument handling as GetFoldersByIds, sent to the remote FindFoldersByIds.
		/// </summary>
		public static Connectivity.Proxies.Document.DocumentServiceProxy.Folder[] FindFoldersByIds(Connectivity.Proxies.Utils.SecurityContext secCtxt, long[] id)
		{
			DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
			return (Connectivity.Proxies.Document.DocumentServiceProxy.Folder[])GetSyncService(wse).CallMethod("FindFoldersByIds", id);
		}

		/// <summary>
		/// Arguments go in the order id, then recurse. The reply for a single parent id is cast to
		/// a flat Folder[].
		/// </summary>
		public static Connectivity.Proxies.Document.DocumentServiceProxy.Folder[] GetFoldersByParentId(Connectivity.Proxies.Utils.SecurityContext secCtxt, long id, bool recurse)
		{		
			DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
			return (Connectivity.Proxies.Document.DocumentServiceProxy.Folder[])GetSyncService(wse).CallMethod("GetFoldersByParentId", id, recurse);
		}

		/// <summary>
		/// Batch form. One recurse flag is sent for the whole long[], and the reply is cast to
		/// FolderArray[] rather than a flat Folder[].
		/// </summary>
		public static Connectivity.Proxies.Document.DocumentServiceProxy.FolderArray[] GetFoldersByParentIds(Connectivity.Proxies.Utils.SecurityContext secCtxt, long[] id, bool recurse)
		{		
			DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
			return (Connectivity.Proxies.Document.DocumentServiceProxy.FolderArray[])GetSyncService(wse).CallMethod("GetFoldersByParentIds", id, recurse);
		}

		/// <summary>
		/// Looks folders up by a file master id instead of a folder id, and returns a flat
		/// Folder[].
		/// </summary>
		public static Connectivity.Proxies.Document.DocumentServiceProxy.Folder[] GetFoldersByFileMasterId(Connectivity.Proxies.Utils.SecurityContext secCtxt, long fileMasterId)
		{		
			DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
			return (Connectivity.Proxies.Document.DocumentServiceProxy.Folder[])GetSyncService(wse).CallMethod("GetFoldersByFileMasterId", fileMasterId);
		}

		/// <summary>
		/// The long[] of master ids goes bare as one argument, and the reply is cast to
		/// FolderArray[].
		/// </summary>
		public static Connectivity.Proxies.Document.DocumentServiceProxy.FolderArray[] GetFoldersByFileMasterIds(Connectivity.Proxies.Utils.SecurityContext secCtxt, long[] fileMasterIds)
		{		
			DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
			return (Connectivity.Proxies.Document.DocumentServiceProxy.FolderArray[])GetSyncService(wse).CallMethod("GetFoldersByFileMasterIds", fileMasterIds);
		}

		/// <summary>
		/// Arguments reach the remote AddFolder in the order name, parentId, isLibrary, the same
		/// order as this signature. The created Folder is taken from the reply.
		/// </summary>
		public static Connectivity.Proxies.Document.DocumentServiceProxy.Folder AddFolder(Connectivity.Proxies.Utils.SecurityContext secCtxt, string name, long parentId, bool isLibrary)
		{
			DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
			return (Connectivity.Proxies.Document.DocumentServiceProxy.Folder)GetSyncService(wse).CallMethod("AddFolder", name, parentId, isLibrary);
		} 

		/// <summary>
		/// Only the folder id is sent. The client makes no check of its own before the remote
		/// delete.
		/// </summary>
		public static void DeleteFolderHierarchy(Connectivity.Proxies.Utils.SecurityContext secCtxt, long folderId)
		{
			DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
			GetSyncService(wse).CallMethod("DeleteFolderHierarchy", folderId);
		}

		/// <summary>
		/// Differs from DeleteFolderHierarchy only in the remote method name. The client adds no
		/// confirmation step.
		/// </summary>
		public static void DeleteFolderHierarchyUnconditional(Connectivity.Proxies.Utils.SecurityContext secCtxt, long folderId)
		{
			DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
			GetSyncService(wse).CallMethod("DeleteFolderHierarchyUnconditional", folderId);
		}

		/// <summary>
		/// Sends a single folder id and returns the remote FolderDelRestric[] as it comes back.
		/// </summary>
		public static Connectivity.Proxies.Document.DocumentServiceProxy.FolderDelRestric[] GetFolderDeleteRestrictionsById(Connectivity.Proxies.Utils.SecurityContext secCtxt, long folderId)
		{
			DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
			return (Connectivity.Proxies.Document.DocumentServiceProxy.FolderDelRestric[])GetSyncService(wse).CallMethod("GetFolderDeleteRestrictionsById", folderId);
		}

		/// <summary>
		/// Batch form. The long[] goes bare, and the reply is cast to FolderDelRestricArray[].
		/// </summary>
		public static Connectivity.Proxies.Document.DocumentServiceProxy.FolderDelRestricArray[] GetFolderDeleteRestrictionsByIds(Connectivity.Proxies.Utils.SecurityContext secCtxt, long[] folderIds)
		{
			DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
			return (Connectivity.Proxies.Document.DocumentServiceProxy.FolderDelRestricArray[])GetSyncService(wse).CallMethod("GetFolderDeleteRestrictionsByIds", folderIds);
		}

		/// <summary>
		/// Arguments are folderId, then uncPath. The Folder from the reply is returned.
		/// </summary>
		public static Connectivity.Proxies.Document.DocumentServiceProxy.Folder UpdateFolderUNCPath(Connectivity.Proxies.Utils.SecurityContext secCtxt, long folderId, string uncPath)
		{
			DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
			return (Connectivity.Proxies.Document.DocumentServiceProxy.Folder)GetSyncService(wse).CallMethod("UpdateFolderUNCPath", folderId, uncPath);
		}

		/// <summary>
		/// Arguments are folderId, then folderName. The Folder from the reply is returned.
		/// </summary>
		public static Connectivity.Proxies.Document.DocumentServiceProxy.Folder UpdateFolderName(Connectivity.Proxies.Utils.SecurityContext secCtxt, long folderId, string folderName)
		{
			DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
			return (Connectivity.Proxies.Document.DocumentServiceProxy.Folder)GetSyncService(wse).CallMethod("UpdateFolderName", folderId, folderName);
		}
        #endregion

        #region File methods
        /// <summary>
        /// Fetches a single file version by id and casts the reply to File.
        /// </summary>
        public static Connectivity.Proxies.Document.DocumentServiceProxy.File GetFileById(Connectivity.Proxies.Utils.SecurityContext secCtxt, long fileId)
		{
			DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
			return (Connectivity.Proxies.Document.DocumentServiceProxy.File)GetSyncService(wse).CallMethod("GetFileById", fileId);
		}

		/// <summary>
		/// The long[] is passed bare, like the folder id batches, and the reply is cast to File[].
		/// </summary>
		public static Connectivity.Proxies.Document.DocumentServiceProxy.File[] GetFilesByIds(Connectivity.Proxies.Utils.SecurityContext secCtxt, long[] fileIds)
		{
			DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
			return (Connectivity.Proxies.Document.DocumentServiceProxy.File[])GetSyncService(wse).CallMethod("GetFilesByIds", fileIds);
		}

		/// <summary>
		/// Whatever is passed as fileId is forwarded as the first argument of the remote
		/// SetFileStatusByMasterId, together with the FileStatus value.
		/// </summary>
		public static Connectivity.Proxies.Document.DocumentServiceProxy.File SetFileStatusByMasterId(Connectivity.Proxies.Utils.SecurityContext secCtxt, long fileId, Connectivity.Proxies.Document.DocumentServiceProxy.FileStatus fileStatus)
		{
			DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
			return (Connectivity.Proxies.Document.DocumentServiceProxy.File)GetSyncService(wse).CallMethod("SetFileStatusByMasterId", fileId, fileStatus);
		}

        /// <summary>
        /// Batch form. The long[] and the single FileStatus are sent as two separate arguments, so
        /// every id gets the same status value.
        /// </summary>
        public static Connectivity.Proxies.Document.DocumentServiceProxy.File[] SetFileStatusByMasterIds(Connectivity.Proxies.Utils.SecurityContext secCtxt, long[] fileIds, Connectivity.Proxies.Document.DocumentServiceProxy.FileStatus fileStatus)
        {
            DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
            return (Connectivity.Proxies.Document.DocumentServiceProxy.File[])GetSyncService(wse).CallMethod("SetFileStatusByMasterIds", fileIds, fileStatus);
        }

        /// <summary>
        /// The string[] is wrapped in object[] for the same params reason given at
        /// GetFoldersByPaths.
        /// </summary>
        public static Connectivity.Proxies.Document.DocumentServiceProxy.File[] FindLatestFilesByPaths(Connectivity.Proxies.Utils.SecurityContext secCtxt, string[] filePaths)
		{
			DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
			return (Connectivity.Proxies.Document.DocumentServiceProxy.File[])GetSyncService(wse).CallMethod("FindLatestFilesByPaths", new object[] { filePaths });
		}

		/// <summary>
		/// Two arrays are passed, so neither needs wrapping. With more than one argument, C# builds
		/// the params list itself and each array stays one element of it.
		/// </summary>
		public static Connectivity.Proxies.Document.DocumentServiceProxy.File[] FindFilesByPathsAndChecksums(Connectivity.Proxies.Utils.SecurityContext secCtxt, string[] paths, int[] checksums)
		{
			DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
			return (Connectivity.Proxies.Document.DocumentServiceProxy.File[])GetSyncService(wse).CallMethod("FindFilesByPathsAndChecksums", paths, checksums);
		}

		/// <summary>
		/// Three arrays are sent as three arguments, in the order folderIds, filenames, checksums.
		/// </summary>
		public static Connectivity.Proxies.Document.DocumentServiceProxy.File[] FindFilesByFoldersNamesAndChecksums(Connectivity.Proxies.Utils.SecurityContext secCtxt, long[] folderIds, string[] filenames, int[] checksums)
		{
			DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
			return (Connectivity.Proxies.Document.DocumentServiceProxy.File[])GetSyncService(wse).CallMethod("FindFilesByFoldersNamesAndChecksums", folderIds, filenames, checksums);
		}
		
		/// <summary>
		/// A single name and an int checksum are sent. The reply is cast to FilePath[] rather than
		/// File[].
		/// </summary>
		public static Connectivity.Proxies.Document.DocumentServiceProxy.FilePath[] FindFilePathsByNameAndChecksum(Connectivity.Proxies.Utils.SecurityContext secCtxt, string fileName, int checksum)
		{
			DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
			return (Connectivity.Proxies.Document.DocumentServiceProxy.FilePath[])GetSyncService(wse).CallMethod("FindFilePathsByNameAndChecksum", fileName, checksum);
		}

		/// <summary>
		/// Three arrays are sent in the order paths, checksums, createDates.
		/// </summary>
		public static Connectivity.Proxies.Document.DocumentServiceProxy.File[] FindFilesByDatesPathsAndChecksums(Connectivity.Proxies.Utils.SecurityContext secCtxt, string[] paths, int[] checksums, DateTime[] createDates)
		{
			DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
			return (Connectivity.Proxies.Document.DocumentServiceProxy.File[])GetSyncService(wse).CallMethod("FindFilesByDatesPathsAndChecksums", paths, checksums, createDates);
		}

		/// <summary>
		/// Four arguments are sent in the order folderIds, filenames, checksums, createDates.
		/// </summary>
		public static Connectivity.Proxies.Document.DocumentServiceProxy.File[] FindFilesByFoldersNamesDatesAndChecksums(Connectivity.Proxies.Utils.SecurityContext secCtxt, long[] folderIds, string[] filenames, int[] checksums, DateTime[] createDates)
		{
			DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
			return (Connectivity.Proxies.Document.DocumentServiceProxy.File[])GetSyncService(wse).CallMethod("FindFilesByFoldersDatesNamesAndChecksums", folderIds, filenames, checksums, createDates);
		}

		/// <summary>
		/// createDate is sent last, after fileName and checksum. The reply is cast to FilePath[].
		/// </summary>
		public static Connectivity.Proxies.Document.DocumentServiceProxy.FilePath[] FindFilePathsByDateNameAndChecksum(Connectivity.Proxies.Utils.SecurityContext secCtxt, string fileName, int checksum, DateTime createDate)
		{
			DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
			return (Connectivity.Proxies.Document.DocumentServiceProxy.FilePath[])GetSyncService(wse).CallMethod("FindFilePathsByDateNameAndChecksum", fileName, checksum, createDate);
		}

		/// <summary>
		/// includeHidden is forwarded unchanged after folderId.
		/// </summary>
		public static Connectivity.Proxies.Document.DocumentServiceProxy.File[] GetLatestFilesByFolderId(Connectivity.Proxies.Utils.SecurityContext secCtxt, long folderId, bool includeHidden)
		{
			DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
			return (Connectivity.Proxies.Document.DocumentServiceProxy.File[])GetSyncService(wse).CallMethod("GetLatestFilesByFolderId", folderId, includeHidden);
		}

		/// <summary>
		/// Batch form. One includeHidden flag covers every folder id, and the reply is cast to
		/// FileArray[].
		/// </summary>
		public static Connectivity.Proxies.Document.DocumentServiceProxy.FileArray[] GetLatestFilesByFolderIds(Connectivity.Proxies.Utils.SecurityContext secCtxt, long[] folderIds, bool includeHidden)
		{
			DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
			return (Connectivity.Proxies.Document.DocumentServiceProxy.FileArray[])GetSyncService(wse).CallMethod("GetLatestFilesByFolderIds", folderIds, includeHidden);
		}

		/// <summary>
		/// Returns every version under one master id as a flat File[].
		/// </summary>
		public static Connectivity.Proxies.Document.DocumentServiceProxy.File[] GetFilesByMasterId(Connectivity.Proxies.Utils.SecurityContext secCtxt, long masterId)
		{
			DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
			return (Connectivity.Proxies.Document.DocumentServiceProxy.File[])GetSyncService(wse).CallMethod("GetFilesByMasterId", masterId);
		}

        /// <summary>
        /// Batch form of GetFilesByMasterId. The long[] goes bare, and the reply is cast to
        /// FileArray[].
        /// </summary>
        public static Connectivity.Proxies.Document.DocumentServiceProxy.FileArray[] GetFilesByMasterIds(Connectivity.Proxies.Utils.SecurityContext secCtxt, long[] masterIds)
		{
			DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
			return (Connectivity.Proxies.Document.DocumentServiceProxy.FileArray[])GetSyncService(wse).CallMethod("GetFilesByMasterIds", masterIds);
		}

        /// <summary>
        /// Sends the fileIds array and a FileHistoryTypeOptions value as two arguments. The reply
        /// is cast to FileArray[].
        /// </summary>
        public static Connectivity.Proxies.Document.DocumentServiceProxy.FileArray[] GetFilesByHistoryType(Connectivity.Proxies.Utils.SecurityContext secCtxt, long[] fileIds, Connectivity.Proxies.Document.DocumentServiceProxy.FileHistoryTypeOptions option)
        {
            DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
            return (Connectivity.Proxies.Document.DocumentServiceProxy.FileArray[])GetSyncService(wse).CallMethod("GetFilesByHistoryType", fileIds, option);
        }

        /// <summary>
        /// masterId and versionNumber together select one version, and the reply is cast to File.
        /// </summary>
        public static Connectivity.Proxies.Document.DocumentServiceProxy.File GetFileByVersion(Connectivity.Proxies.Utils.SecurityContext secCtxt, long masterId, int versionNumber)
		{
			DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
			return (Connectivity.Proxies.Document.DocumentServiceProxy.File)GetSyncService(wse).CallMethod("GetFileByVersion", masterId, versionNumber);
		}

		/// <summary>
		/// Batch form. It takes two arrays, masterIds and versionNumbers, sent as two arguments.
		/// </summary>
		public static Connectivity.Proxies.Document.DocumentServiceProxy.File[] GetFilesByVersions(Connectivity.Proxies.Utils.SecurityContext secCtxt, long[] masterIds, int[] versionNumbers)
		{
			DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
			return (Connectivity.Proxies.Document.DocumentServiceProxy.File[])GetSyncService(wse).CallMethod("GetFilesByVersions", masterIds, versionNumbers);
		}

		/// <summary>
		/// Sends a single master id and casts the reply to File.
		/// </summary>
		public static Connectivity.Proxies.Document.DocumentServiceProxy.File GetLatestFileByMasterId(Connectivity.Proxies.Utils.SecurityContext secCtxt, long masterId)
		{
			DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
			return (Connectivity.Proxies.Document.DocumentServiceProxy.File)GetSyncService(wse).CallMethod("GetLatestFileByMasterId", masterId);
		}

		/// <summary>
		/// Batch form. The long[] goes bare, and the reply is cast to a flat File[].
		/// </summary>
		public static Connectivity.Proxies.Document.DocumentServiceProxy.File[] GetLatestFilesByMasterIds(Connectivity.Proxies.Utils.SecurityContext secCtxt, long[] masterIds)
		{
			DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
			return (Connectivity.Proxies.Document.DocumentServiceProxy.File[])GetSyncService(wse).CallMethod("GetLatestFilesByMasterIds", masterIds);
		}

		/// <summary>
		/// Downloads one file version to downloadToPath under fileName. It first asks for the whole
		/// content in a single response, delivered in slot 0 of the ref out-array. If the service
		/// replies with SOAP error code 1101, the whole transfer is redone through
		/// DownloadFileInParts with the same arguments. Any other SOAP fault, and any other
		/// exception, goes to the caller.
		/// </summary>
		public static void DownloadFile(Connectivity.Proxies.Utils.SecurityContext secCtxt, long fileId, string downloadToPath, string fileName, bool downloadIfRemote)
		{
			// The folder and the name must both be non-empty. null and "" both fail here, before
			// any proxy is built.
			if ( (downloadToPath == null) || (downloadToPath.Length < 1) )
				throw new Exception(string.Format(ResourceUtil.GetString("docSvcInvalidDirError"), "DocumentGetSyncService(service).DownloadFileVersion()"));
			if ( (fileName == null) || (fileName.Length < 1) )
				throw new Exception(string.Format(ResourceUtil.GetString("docSvcInvalidFileNameError"), "DocumentGetSyncService(service).DownloadFileVersion()"));
			
			DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
			try
			{
				// Stays null when the service returns no out value, and is then handed to
				// SaveFileToDisk as null.
				byte[] binBuff = null;

				// Seeded as a one-slot object[] for the ref parameter. After the call it holds the
				// remote out values, which are read by position.
				object argOut = new object[1];

				SyncWebService syncService = GetSyncService(wse);
				// Extra request data tags this call with the vault name and the iteration id as
				// text. The tags go onto this new wrapper, so they apply to this call only.
				syncService.ExtendedRequestInfo.Add("vaultName", secCtxt.KnowledgeVault);
				syncService.ExtendedRequestInfo.Add("fileIterationId", fileId.ToString());
				// The remote arguments go in an explicit object[] because this CallMethod overload
				// also takes the ref out-array.
				syncService.CallMethod("DownloadFile", new object[] { fileId, downloadIfRemote }, ref argOut);
				// Guards against a null or empty out-array. Only slot 0 is read, and it is cast to
				// the byte content.
				if ( (argOut != null) && (((object[])argOut).Length > 0) )
					binBuff = (byte[])((object[])argOut)[0];

				// Writes the buffer into downloadToPath under fileName in one step.
				SecurityUtilities.SaveFileToDisk(binBuff, downloadToPath, fileName);
			}
			catch(System.Web.Services.Protocols.SoapException serr)
			{
				// Only error code 1101, as read by SoapExceptionParser, leads to the chunked
				// retry. Every other code is rethrown by the bare throw, which keeps the original
				// stack.
				if(SoapExceptionParser.GetErrorCode(serr) == "1101")
				{
					// Restarts the transfer from byte 0 along the chunked path. Nothing from the
					// failed single-call attempt is reused.
					DownloadFileInParts(secCtxt, fileId, downloadToPath, fileName, downloadIfRemote);
				}
				else
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Fetches one byte range in a single call and writes it as a file of its own. The bounds
		/// go to the service exactly as given, and the client does not compare them.
		/// DownloadFileInParts calls the same remote method in a loop and treats both bounds as
		/// inclusive.
		/// </summary>
		public static void DownloadFilePart(Connectivity.Proxies.Utils.SecurityContext secCtxt, long fileId, long firstByte, long lastByte, string downloadToPath, string fileName, bool downloadIfRemote)
		{
			// Same empty and null checks as DownloadFile, made before any proxy exists.
			if ( (downloadToPath == null) || (downloadToPath.Length < 1) )
				throw new Exception(string.Format(ResourceUtil.GetString("docSvcInvalidDirError"), "DocumentService.DownloadFilePart()"));
			if ( (fileName == null) || (fileName.Length < 1) )
				throw new Exception(string.Format(ResourceUtil.GetString("docSvcInvalidFileNameError"), "DocumentService.DownloadFilePart()"));
			
			DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
			
			SyncWebService syncService = GetSyncService(wse);
			// The same vault and iteration tags as the other downloads, added to a new wrapper.
			syncService.ExtendedRequestInfo.Add("vaultName", secCtxt.KnowledgeVault);
			syncService.ExtendedRequestInfo.Add("fileIterationId", fileId.ToString());
			// The reply is cast straight to byte[]. This method uses no out-array.
			byte[] binBuff = (byte[])syncService.CallMethod("DownloadFilePart", fileId, firstByte, lastByte, downloadIfRemote);
			
			SecurityUtilities.SaveFileToDisk(binBuff, downloadToPath, fileName);
		}

		/// <summary>
		/// Sends the whole file at partName as one part under uploadIdentifier and returns the
		/// identifier the service gives back. UploadFileInParts shows the chaining: Guid.Empty for
		/// the first part, then each returned Guid for the next.
		/// </summary>
		public static Guid UploadFilePart(Connectivity.Proxies.Utils.SecurityContext secCtxt, Guid uploadIdentifier, string partName)
		{
 			// Checked before any proxy is built, so a missing file costs no network call.
 			if(!File.Exists(partName))
				throw new Exception(string.Format(ResourceUtil.GetString("docSvcFileDoesNotExistError"), "DocumentService.UploadFilePart()", partName));

			DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
			
			// The whole file is read into memory as one buffer. It is not split here, whatever its
			// size.
			byte[] buffer = SecurityUtilities.GetFileStream(partName);
			
			return (Guid)GetSyncService(wse).CallMethod("UploadFilePart", uploadIdentifier, buffer);
		}

		/// <summary>
		/// Adds the local file at filename to folderId. Small content is sent inline with the
		/// metadata in a single AddFile call. Otherwise the bytes first go up through
		/// UploadFileInParts, and AddUploadedFile then attaches that upload, with the same
		/// metadata, by its identifier. In both paths the returned File comes from the last remote
		/// call.
		/// </summary>
		public static Connectivity.Proxies.Document.DocumentServiceProxy.File AddFile(Connectivity.Proxies.Utils.SecurityContext secCtxt, long folderId, string filename, string comment, long[] dependFileIds, string[] dependSources, long[] attachFileIds, string[] attachSources, Connectivity.Proxies.Document.DocumentServiceProxy.BOM bom, Connectivity.Proxies.Document.DocumentServiceProxy.FileClassification fileClass, bool hidden)
		{
			// Checked before reading the time stamp or opening the file, so a missing path fails
			// without a network call.
			if(!File.Exists(filename))
				throw new Exception(string.Format(ResourceUtil.GetString("docSvcFileDoesNotExistError"), "DocumentGetSyncService(service).AddFile()", filename));

			// The last-write time is taken before the file is opened and converted to UTC. This is
			// the time the service receives in both paths.
			DateTime lastWrite = File.GetLastWriteTime(filename).ToUniversalTime();
			Connectivity.Proxies.Document.DocumentServiceProxy.File vaultFile = null;

			Connectivity.Proxies.Document.DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);

			// Opened for reading with FileShare.ReadWrite, so the open succeeds even if another
			// handle has the file open for reading or writing. The using block keeps the stream
			// open through the chunked upload and the final call, then closes it.
			using (FileStream fileStream = File.Open( filename, System.IO.FileMode.Open, FileAccess.Read, System.IO.FileShare.ReadWrite ))
			{
				// With a BOM, the fixed overhead counts against the part size. Example: a file
				// exactly PartSizeInBytes long exceeds the limit when a BOM is attached and takes
				// the chunked path, while the same file without a BOM goes in one call.
				long bomOverheadBytes = 0;
				if (bom != null)
				{
					bomOverheadBytes = BOM_BLOB_OVERHEAD_SIZE_KB;
				}
				// Equal to the limit still counts as fitting, because the test is <=.
				if (fileStream.Length + bomOverheadBytes <= ResourcePartsUtils.PartSizeInBytes)
				{
					// upload single chunk file
					byte[] buffer = ResourcePartsUtils.GetFileBytes(fileStream, fileStream.Length);

					// The whole stream is read into one buffer, which goes as the last of twelve
					// arguments. The filename string as given is sent as the name argument, and
					// comment comes before lastWrite in this order.
					vaultFile = (Connectivity.Proxies.Document.DocumentServiceProxy.File)GetSyncService(wse).CallMethod("AddFile", folderId, filename, comment, lastWrite, dependFileIds, dependSources, attachFileIds, attachSources, bom, fileClass, hidden, buffer);
				}
				else
				{
					// upload file in chunks
					Guid uploadIdentifier = UploadFileInParts(secCtxt, fileStream);

					// UploadFileInParts reads from the stream's current position, which is 0 on
					// this freshly opened stream, and returns the identifier that links the parts.
					// AddUploadedFile then sends that identifier with the metadata.
					vaultFile = AddUploadedFile(secCtxt, folderId, filename, lastWrite, comment, dependFileIds, dependSources, attachFileIds, attachSources, bom, fileClass, hidden, uploadIdentifier);
				}
			}

			return vaultFile;
		}

		/// <summary>
		/// Completes an add whose content was already sent through UploadFilePart or
		/// UploadFileInParts, naming that upload by uploadIdentifier in the last position. This
		/// signature takes lastWrite before comment, but the remote AddUploadedFile receives
		/// comment first.
		/// </summary>
		public static Connectivity.Proxies.Document.DocumentServiceProxy.File AddUploadedFile(Connectivity.Proxies.Utils.SecurityContext secCtxt, long folderId, string filename, DateTime lastWrite, string comment, long[] dependFileIds, string[] dependSources, long[] attachFileIds, string[] attachSources, Connectivity.Proxies.Document.DocumentServiceProxy.BOM bom, Connectivity.Proxies.Document.DocumentServiceProxy.FileClassification fileClass, bool hidden, Guid uploadIdentifier)
		{
			DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);

			return (Connectivity.Proxies.Document.DocumentServiceProxy.File)GetSyncService(wse).CallMethod("AddUploadedFile", folderId, filename, comment, lastWrite, dependFileIds, dependSources, attachFileIds, attachSources, bom, fileClass, hidden, uploadIdentifier);
		}

		/// <summary>
		/// Overload for callers with no source strings. It builds source arrays the same length as
		/// the id arrays, with every entry null, and forwards to the full form. Example: three
		/// dependFileIds and null attachFileIds give a string[3] of nulls for dependSources and
		/// null for attachSources.
		/// </summary>
		public static Connectivity.Proxies.Document.DocumentServiceProxy.File AddUploadedFile(Connectivity.Proxies.Utils.SecurityContext secCtxt, long folderId, string filename, DateTime lastWrite, string comment, long[] dependFileIds, long[] attachFileIds, Connectivity.Proxies.Document.DocumentServiceProxy.BOM bom, Connectivity.Proxies.Document.DocumentServiceProxy.FileClassification fileClass, bool hidden, Guid uploadIdentifier)
		{
			string[] dependSources = null;
			string[] attachSources = null;
			if (dependFileIds != null)
			{
				dependSources = new string[dependFileIds.Length];
			}
			if (attachFileIds != null)
			{
				attachSources = new string[attachFileIds.Length];
			}
			return AddUploadedFile(secCtxt, folderId, filename, lastWrite, comment, dependFileIds, dependSources, attachFileIds, attachSources, bom, fileClass, hidden, uploadIdentifier);
		}

		/// <summary>
		/// Checks in a new version of fileMasterId. With a non-empty fullPathFileName, the local
		/// content is uploaded: inline when it fits one part, otherwise through UploadFileInParts
		/// followed by CheckinUploadedFile. With a null or empty path, only metadata is sent,
		/// through the remote CheckinFile without a buffer argument.
		/// </summary>
		public static Connectivity.Proxies.Document.DocumentServiceProxy.File CheckinFile(Connectivity.Proxies.Utils.SecurityContext secCtxt,
			long fileMasterId, string comment, bool keepCheckedOut, string fullPathFileName,
			long[] dependFileIds, string[] dependSources, long[] attachFileIds, string[] attachSources, 
			Connectivity.Proxies.Document.DocumentServiceProxy.BOM bomData, bool copyBom, string newFileName,
			Connectivity.Proxies.Document.DocumentServiceProxy.FileClassification fileClassification,
			bool hidden)
		{
			// An empty string counts the same as null: no upload is attempted and the existence
			// check is skipped.
			bool doUpload = (fullPathFileName != null) && (fullPathFileName.Length > 0);
			if ( doUpload && !File.Exists(fullPathFileName) )
				throw new Exception("DocumentGetSyncService(service).CheckinFileVersion() - File does not exist: " + fullPathFileName);

			// Used only when nothing is uploaded, and it is local time, not UTC. The upload branch
			// replaces it with the file's UTC last-write time.
			DateTime lastWrite = DateTime.Now;
			Connectivity.Proxies.Document.DocumentServiceProxy.File vaultFile = null;

			Connectivity.Proxies.Document.DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);

			if (doUpload)
			{
				lastWrite = File.GetLastWriteTime(fullPathFileName).ToUniversalTime();

				// Same overhead rule as AddFile: a BOM adds BOM_BLOB_OVERHEAD_SIZE_KB to the size
				// test, and no BOM adds nothing.
				long bomOverheadBytes = 0;
				if (bomData != null)
				{
					bomOverheadBytes = BOM_BLOB_OVERHEAD_SIZE_KB;
				}

				// Same shared read access as AddFile. The stream stays open until the check-in
				// call that uses it has returned.
				using (FileStream fileStream = File.Open(fullPathFileName, System.IO.FileMode.Open, FileAccess.Read, System.IO.FileShare.ReadWrite))
				{
					// Equal to the limit still goes inline.
					if (fileStream.Length + bomOverheadBytes <= ResourcePartsUtils.PartSizeInBytes)
					{
						// upload single chunk file

						byte[] buffer = ResourcePartsUtils.GetFileBytes(fileStream, fileStream.Length);
						// Fourteen arguments with the content buffer last. newFileName and
						// fileClassification sit between copyBom and hidden.
						vaultFile = (Connectivity.Proxies.Document.DocumentServiceProxy.File)GetSyncService(wse).CallMethod("CheckinFile", fileMasterId, comment, keepCheckedOut, lastWrite, dependFileIds, dependSources, attachFileIds, attachSources, bomData, copyBom, newFileName, fileClassification, hidden, buffer);
					}
					else
					{
						// upload file in chunks
						Guid uploadIdentifier = UploadFileInParts(secCtxt, fileStream);

						// newFileName is passed as CheckinUploadedFile's fileName. There, the
						// upload identifier comes before fileClassification, unlike the order of
						// the inline call.
						vaultFile = CheckinUploadedFile(secCtxt, fileMasterId, comment, keepCheckedOut, lastWrite, dependFileIds, dependSources, attachFileIds, attachSources, bomData, copyBom, newFileName, uploadIdentifier, fileClassification, hidden);
					}
				}
			}
			else
			{
				// Same remote method name with one argument fewer: the content buffer is left off
				// the end.
				vaultFile = (Connectivity.Proxies.Document.DocumentServiceProxy.File)GetSyncService(wse).CallMethod("CheckinFile", fileMasterId, comment, keepCheckedOut, lastWrite, dependFileIds, dependSources, attachFileIds, attachSources, bomData, copyBom, newFileName, fileClassification, hidden);
			}

			return vaultFile;
		}

		/// <summary>
		/// Finishes a check-in whose content was already uploaded in parts. The remote call
		/// receives the arguments in this signature's order, with uploadIdentifier before fileClass
		/// and hidden last.
		/// </summary>
		public static Connectivity.Proxies.Document.DocumentServiceProxy.File CheckinUploadedFile(Connectivity.Proxies.Utils.SecurityContext secCtxt,
			long fileMasterId, string comment, bool keepCheckedOut,
			DateTime lastWrite,
			long[] dependFileIds, string[] dependSources,
			long[] attachFileIds, string[] attachSources,
			Connectivity.Proxies.Document.DocumentServiceProxy.BOM bomData, bool copyBom,
			string fileName,
			Guid uploadIdentifier,
			Connectivity.Proxies.Document.DocumentServiceProxy.FileClassification fileClass,
			bool hidden)
		{

			// A new proxy is used even when CheckinFile has just built one for the upload, because
			// each wrapper calls GetService itself.
			DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);

			return (Connectivity.Proxies.Document.DocumentServiceProxy.File)GetSyncService(wse).CallMethod("CheckinUploadedFile", fileMasterId, comment, keepCheckedOut, lastWrite, dependFileIds, dependSources, attachFileIds, attachSources, bomData, copyBom, fileName, uploadIdentifier, fileClass, hidden);		
		}

		/// <summary>
		/// Sends a single id with the proposed new name and returns the FileRenameRestric[] from
		/// the reply.
		/// </summary>
		public static Connectivity.Proxies.Document.DocumentServiceProxy.FileRenameRestric[] GetFileRenameRestrictionsByMasterId(Connectivity.Proxies.Utils.SecurityContext secCtxt, long fileId, string newFileName)
		{
			DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
			return (Connectivity.Proxies.Document.DocumentServiceProxy.FileRenameRestric[])GetSyncService(wse).CallMethod("GetFileRenameRestrictionsByMasterId", fileId, newFileName);
		}

		/// <summary>
		/// Batch form. Two arrays, fileIds and newFileNames, are sent as two arguments, and the
		/// reply is cast to FileRenameRestricArray[].
		/// </summary>
		public static Connectivity.Proxies.Document.DocumentServiceProxy.FileRenameRestricArray[] GetFileRenameRestrictionsByMasterIds(Connectivity.Proxies.Utils.SecurityContext secCtxt, long[] fileIds, string[] newFileNames)
		{
			DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
			return (Connectivity.Proxies.Document.DocumentServiceProxy.FileRenameRestricArray[])GetSyncService(wse).CallMethod("GetFileRenameRestrictionsByMasterIds", fileIds, newFileNames);
		}

		/// <summary>
		/// Checks out fileIterationId and, when downloadFile is true, saves the returned content
		/// under localPath using the vault file's name. If the service answers with SOAP code 1101,
		/// the checkout is sent again with downloadFile false and the content is then fetched
		/// through DownloadFileInParts into localPath. The File from the last checkout call is
		/// returned.
		/// </summary>
		public static Connectivity.Proxies.Document.DocumentServiceProxy.File CheckoutFile(Connectivity.Proxies.Utils.SecurityContext secCtxt, long folderId, long fileIterationId, Connectivity.Proxies.Document.DocumentServiceProxy.CheckoutFileOptions checkoutOption, string machine, string localPath, string comment, bool downloadFile, bool downloadIfRemote)
		{
			DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);

			// Stays null only if the call throws before assigning. Every path that returns
			// normally sets it from a checkout reply.
			Connectivity.Proxies.Document.DocumentServiceProxy.File vaultFile = null;
			
			try
			{   // Transmit file back to explorer, so that this update is involved in A-B-A scenarios
				// Filled from slot 0 of the out-array when the service sends content.
				byte[] binBuff = null;
				// One-slot seed for the ref out-array, as in DownloadFile.
				object argOut = new object[1];
				
				SyncWebService syncService = GetSyncService(wse);
				// The checkout request carries the vault name and iteration id tags on its own new
				// wrapper.
				syncService.ExtendedRequestInfo.Add("vaultName", secCtxt.KnowledgeVault);
				syncService.ExtendedRequestInfo.Add("fileIterationId", fileIterationId.ToString());
				// Both download flags go with the checkout request. Any content that comes back
				// arrives in slot 0 of argOut.
				vaultFile = (Connectivity.Proxies.Document.DocumentServiceProxy.File)syncService.CallMethod("CheckoutFile", new object[] { folderId, fileIterationId, checkoutOption, machine, localPath, comment, downloadFile, downloadIfRemote }, ref argOut);
				if ( (argOut != null) && (((object[])argOut).Length > 0) )
					binBuff = (byte[])((object[])argOut)[0];

				// localPath is both the checkout location sent to the service and the folder the
				// content is written to.
				if (downloadFile)
					SecurityUtilities.SaveFileToDisk(binBuff, localPath, vaultFile.Name);
			}
			catch(System.Web.Services.Protocols.SoapException serr)
			{
				// Only error code 1101 leads to the repeat. Every other SOAP fault is rethrown
				// unchanged.
				if(SoapExceptionParser.GetErrorCode(serr) == "1101")
				{
					downloadFile = false; // we must use the chunked calls to perform the download
					// A new out-array and a new SyncWebService are made for the repeat, so the
					// tags added before the fault are set again on a fresh wrapper.
					object argOut = new object[1];

					SyncWebService syncService = GetSyncService(wse);
					syncService.ExtendedRequestInfo.Add("vaultName", secCtxt.KnowledgeVault);
					syncService.ExtendedRequestInfo.Add("fileIterationId", fileIterationId.ToString());
					// The checkout is requested a second time, now with downloadFile false so no
					// inline content is expected.
					vaultFile = (Connectivity.Proxies.Document.DocumentServiceProxy.File)syncService.CallMethod("CheckoutFile", new object[] { folderId, fileIterationId, checkoutOption, machine, localPath, comment, downloadFile, downloadIfRemote }, ref argOut);
					
					// Downloads by the Id of the File returned by the repeat, not by
					// fileIterationId, and keeps the caller's downloadIfRemote.
					DownloadFileInParts(secCtxt, vaultFile.Id, localPath, vaultFile.Name, downloadIfRemote);
				}
				else
				{
					throw;
				}
			}			

			return vaultFile;		
		}

		/// <summary>
		/// Checkout with no download: both flags are passed as false to the nine-argument overload,
		/// so only the checkout happens.
		/// </summary>
		public static Connectivity.Proxies.Document.DocumentServiceProxy.File CheckoutFile(Connectivity.Proxies.Utils.SecurityContext secCtxt, long folderId, long fileIterationId, Connectivity.Proxies.Document.DocumentServiceProxy.CheckoutFileOptions checkoutOption, string machine, string localPath, string comment)
		{
			return CheckoutFile(secCtxt, folderId, fileIterationId, checkoutOption, machine, localPath, comment, false, false);
		}

		/// <summary>
		/// Passes an empty download file name, so the ten-argument overload falls back to the vault
		/// file's name when saving.
		/// </summary>
		public static Connectivity.Proxies.Document.DocumentServiceProxy.File CheckoutFile(Connectivity.Proxies.Utils.SecurityContext secCtxt, long folderId, long fileIterationId, Connectivity.Proxies.Document.DocumentServiceProxy.CheckoutFileOptions checkoutOption, string machine, string localPath, string comment, string downloadToPath, bool downloadIfRemote)
		{
			return CheckoutFile(secCtxt, folderId, fileIterationId, checkoutOption, machine, localPath, comment, downloadToPath, "", downloadIfRemote);
		}

		/// <summary>
		/// Checks out and, when downloadToPath is non-empty, saves the content there under
		/// downloadFileName, or under the vault file's name when that is null or empty. A failed
		/// save is shown through CommonMessageBox and not rethrown, so the checkout result is still
		/// returned. A SOAP fault with code 1101 repeats the checkout without inline content and
		/// downloads in parts.
		/// </summary>
		public static Connectivity.Proxies.Document.DocumentServiceProxy.File CheckoutFile(Connectivity.Proxies.Utils.SecurityContext secCtxt, long folderId, long fileIterationId, Connectivity.Proxies.Document.DocumentServiceProxy.CheckoutFileOptions checkoutOption, string machine, string localPath, string comment, string downloadToPath, string downloadFileName, bool downloadIfRemote)
		{
			DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);

			Connectivity.Proxies.Document.DocumentServiceProxy.File vaultFile = null;
			// Copied so the null-or-empty fallback can replace it without changing the parameter.
			string lclFileName = downloadFileName;
			try
			{
				// The caller gives no separate download flag. A download is requested only when a
				// target folder was given.
				bool doDownload = (downloadToPath != null && downloadToPath.Length > 0);
				byte[] binBuff = null;
				object argOut = new object[1];
				
				SyncWebService syncService = GetSyncService(wse);
				syncService.ExtendedRequestInfo.Add("vaultName", secCtxt.KnowledgeVault);
				syncService.ExtendedRequestInfo.Add("fileIterationId", fileIterationId.ToString());
				// doDownload is sent in the downloadFile position, while localPath goes separately
				// as the checkout location.
				vaultFile = (Connectivity.Proxies.Document.DocumentServiceProxy.File)syncService.CallMethod("CheckoutFile", new object[] { folderId, fileIterationId, checkoutOption, machine, localPath, comment, doDownload, downloadIfRemote }, ref argOut);
				if ( (argOut != null) && (((object[])argOut).Length > 0) )
					binBuff = (byte[])((object[])argOut)[0];

				// The fallback name needs the reply, so it can only be chosen after the checkout
				// returns.
				if ((lclFileName == null) || (lclFileName.Length == 0))
					lclFileName = vaultFile.Name;
				if (doDownload)
				{
					// The catch below covers only the save. Faults from the remote call still
					// reach the outer SOAP handler or the caller.
					try
					{
						SecurityUtilities.SaveFileToDisk(binBuff, downloadToPath, lclFileName);
					}
					catch (Exception e)
					{
						// Any exception from the save is shown to the user and swallowed.
						CommonMessageBox.Show(e);
					}
				}
			}
			catch(System.Web.Services.Protocols.SoapException serr)
			{
				if(SoapExceptionParser.GetErrorCode(serr) == "1101")
				{
					bool doDownload = false; // we must use the chunked calls to perform the download
					object argOut = new object[1];

					SyncWebService syncService = GetSyncService(wse);
					syncService.ExtendedRequestInfo.Add("vaultName", secCtxt.KnowledgeVault);
					syncService.ExtendedRequestInfo.Add("fileIterationId", fileIterationId.ToString());
					// Both download flags are sent as false on the repeated checkout, so the
					// service returns no inline content.
					vaultFile = (Connectivity.Proxies.Document.DocumentServiceProxy.File)syncService.CallMethod("CheckoutFile", new object[] { folderId, fileIterationId, checkoutOption, machine, localPath, comment, doDownload, doDownload }, ref argOut);
					// The fallback name is chosen again from the repeat's reply, because the first
					// reply was never received.
					if ((lclFileName == null) || (lclFileName.Length == 0))
						lclFileName = vaultFile.Name;

					// The chunked download goes to downloadToPath and uses the caller's
					// downloadIfRemote.
					DownloadFileInParts(secCtxt, vaultFile.Id, downloadToPath, lclFileName, downloadIfRemote);
				}
				else
				{
					throw;
				}
			}			

			return vaultFile;		
		}

		/// <summary>
		/// Undoes the checkout of fileMasterId. When downloadToPath is non-empty, it saves the
		/// returned content there under the vault file's name. On SOAP code 1101, the undo is sent
		/// again without content and the file is fetched through DownloadFileInParts, with false
		/// passed for downloadIfRemote.
		/// </summary>
		public static Connectivity.Proxies.Document.DocumentServiceProxy.File UndoCheckoutFile(Connectivity.Proxies.Utils.SecurityContext secCtxt, long fileMasterId, string downloadToPath)
		{
			Connectivity.Proxies.Document.DocumentServiceProxy.File vaultFile = null;
			// A null or empty path means no content is requested.
			bool doDownload = (downloadToPath != null && downloadToPath.Length > 0);
			DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
			try
			{
				byte[] binBuff = null;
				object argOut = new object[1];
				
				// The remote arguments are fileMasterId and doDownload. Content, if any, comes
				// back in slot 0 of argOut.
				vaultFile = (Connectivity.Proxies.Document.DocumentServiceProxy.File)GetSyncService(wse).CallMethod("UndoCheckoutFile", new object[] { fileMasterId, doDownload }, ref argOut);
				if ( (argOut != null) && (((object[])argOut).Length > 0) )
					binBuff = (byte[])((object[])argOut)[0];

				if (doDownload)
					SecurityUtilities.SaveFileToDisk(binBuff, downloadToPath, vaultFile.Name);
			}
			catch(System.Web.Services.Protocols.SoapException serr)
			{
				// Only code 1101 leads to the repeat. Every other SOAP fault is rethrown.
				if(SoapExceptionParser.GetErrorCode(serr) == "1101")
				{
					doDownload = false; // we must use the chunked calls to perform the download
					object argOut = new object[1];
				
					// The undo is requested again after the fault, this time without content.
					vaultFile = (Connectivity.Proxies.Document.DocumentServiceProxy.File)GetSyncService(wse).CallMethod("UndoCheckoutFile", new object[] { fileMasterId, doDownload }, ref argOut);
					
					// Downloads by the Id of the File the repeat returned, under its Name.
					DownloadFileInParts(secCtxt, vaultFile.Id, downloadToPath, vaultFile.Name, false);
				}
				else
				{
					throw;
				}
			}

			return vaultFile;
		}

		/// <summary>
		/// Same flow as the three-argument UndoCheckoutFile, except that the saved file is named
		/// downloadFileName, or the vault file's name when that is null or empty.
		/// </summary>
		public static Connectivity.Proxies.Document.DocumentServiceProxy.File UndoCheckoutFile(Connectivity.Proxies.Utils.SecurityContext secCtxt, long fileMasterId, string downloadToPath, string downloadFileName)
		{
			Connectivity.Proxies.Document.DocumentServiceProxy.File vaultFile = null;
			bool doDownload = (downloadToPath != null && downloadToPath.Length > 0);
			DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
			string lclFileName = downloadFileName;
			try
			{
				byte[] binBuff = null;
				object argOut = new object[1];
				
				// Arguments and out-array handling are the same as in the three-argument overload.
				vaultFile = (Connectivity.Proxies.Document.DocumentServiceProxy.File)GetSyncService(wse).CallMethod("UndoCheckoutFile", new object[] { fileMasterId, doDownload }, ref argOut);
				if ( (argOut != null) && (((object[])argOut).Length > 0) )
					binBuff = (byte[])((object[])argOut)[0];

				// The fallback name depends on the reply, so it is chosen after the call.
				if ((lclFileName == null) || (lclFileName.Length == 0))
					lclFileName = vaultFile.Name;
				if (doDownload)
					SecurityUtilities.SaveFileToDisk(binBuff, downloadToPath, lclFileName);
			}
			catch(System.Web.Services.Protocols.SoapException serr)
			{
				if(SoapExceptionParser.GetErrorCode(serr) == "1101")
				{
					doDownload = false; // we must use the chunked calls to perform the download
					object argOut = new object[1];
				
					// The undo is sent again without content before the chunked download.
					vaultFile = (Connectivity.Proxies.Document.DocumentServiceProxy.File)GetSyncService(wse).CallMethod("UndoCheckoutFile", new object[] { fileMasterId, doDownload }, ref argOut);
					
					// Uses the caller's name, or the vault file's name when none was given.
					if ((lclFileName == null) || (lclFileName.Length == 0))
						lclFileName = vaultFile.Name;
					DownloadFileInParts(secCtxt, vaultFile.Id, downloadToPath, lclFileName, false);
				}
				else
				{
					throw;
				}
			}

			return vaultFile;
		}

		/// <summary>
		/// Removes one file master from one folder. The arguments are fileMasterId, then folderId.
		/// </summary>
		public static void DeleteFileFromFolder(Connectivity.Proxies.Utils.SecurityContext secCtxt, long fileMasterId, long folderId)
		{
			DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
			GetSyncService(wse).CallMethod("DeleteFileFromFolder", fileMasterId, folderId);
		}

		/// <summary>
		/// Batch form. The long[] goes bare, and one folderId applies to every master id.
		/// </summary>
		public static void DeleteFilesFromFolder(Connectivity.Proxies.Utils.SecurityContext secCtxt, long[] fileMasterIds, long folderId)
		{
			DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
			GetSyncService(wse).CallMethod("DeleteFilesFromFolder", fileMasterIds, folderId);
		}

		/// <summary>
		/// Differs from DeleteFileFromFolder only in the remote method name. No confirmation is
		/// added on the client side.
		/// </summary>
		public static void DeleteFileFromFolderUnconditional(Connectivity.Proxies.Utils.SecurityContext secCtxt, long fileMasterId, long folderId)
		{
			DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
			GetSyncService(wse).CallMethod("DeleteFileFromFolderUnconditional", fileMasterId, folderId);
		}

		/// <summary>
		/// Batch form of the unconditional delete, with one folderId applying to every id.
		/// </summary>
		public static void DeleteFilesFromFolderUnconditional(Connectivity.Proxies.Utils.SecurityContext secCtxt, long[] fileMasterIds, long folderId)
		{
			DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
			GetSyncService(wse).CallMethod("DeleteFilesFromFolderUnconditional", fileMasterIds, folderId);
		}

		/// <summary>
		/// Sends a file id and a folder id and returns the FileDelRestric[] from the reply.
		/// </summary>
		public static Connectivity.Proxies.Document.DocumentServiceProxy.FileDelRestric[] GetFileDeleteRestrictionsByMasterId(Connectivity.Proxies.Utils.SecurityContext secCtxt, long fileId, long folderId)
		{
			DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
			return (Connectivity.Proxies.Document.DocumentServiceProxy.FileDelRestric[])GetSyncService(wse).CallMethod("GetFileDeleteRestrictionsByMasterId", fileId, folderId);
		}

		/// <summary>
		/// Batch form. Two long[] arrays are sent as two arguments, and the reply is cast to
		/// FileDelRestricArray[].
		/// </summary>
		public static Connectivity.Proxies.Document.DocumentServiceProxy.FileDelRestricArray[] GetFileDeleteRestrictionsByMasterIds(Connectivity.Proxies.Utils.SecurityContext secCtxt, long[] fileIds, long[] folderIds)
		{
			DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
			return (Connectivity.Proxies.Document.DocumentServiceProxy.FileDelRestricArray[])GetSyncService(wse).CallMethod("GetFileDeleteRestrictionsByMasterIds", fileIds, folderIds);
		}

		/// <summary>
		/// The arguments are fileId, then folderId. Nothing is returned.
		/// </summary>
		public static void ShareFile(Connectivity.Proxies.Utils.SecurityContext secCtxt, long fileId, long folderId)
		{
			DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
			GetSyncService(wse).CallMethod("ShareFile", fileId, folderId);
		}

		/// <summary>
		/// The arguments go in the order fileId, sourceFolderId, destinationFolderId.
		/// </summary>
		public static void MoveFile(Connectivity.Proxies.Utils.SecurityContext secCtxt, long fileId, long sourceFolderId, long destinationFolderId)
		{
			DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
			GetSyncService(wse).CallMethod("MoveFile", fileId, sourceFolderId, destinationFolderId);
		}

		/// <summary>
		/// Sends one file id with two id arrays, dependFileIds then attachFileIds, and returns the
		/// FileAssocRestric[] from the reply.
		/// </summary>
		public static Connectivity.Proxies.Document.DocumentServiceProxy.FileAssocRestric[] GetFileAssociationRestrictionsById(Connectivity.Proxies.Utils.SecurityContext secCtxt, long fileId, long[] dependFileIds, long[] attachFileIds)
		{
			DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
			return (Connectivity.Proxies.Document.DocumentServiceProxy.FileAssocRestric[])GetSyncService(wse).CallMethod("GetFileAssociationRestrictionsById", fileId, dependFileIds, attachFileIds);
		}

		/// <summary>
		/// A null or empty fileNames returns an empty FilePathArray[] without any remote call,
		/// although the proxy is still built first. Otherwise the string[] is wrapped in object[]
		/// for the params reason given at GetFoldersByPaths.
		/// </summary>
		public static Connectivity.Proxies.Document.DocumentServiceProxy.FilePathArray[] GetLatestFilePathsByNames(Connectivity.Proxies.Utils.SecurityContext secCtxt, string[] fileNames)
		{
			DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
			if (fileNames == null || fileNames.Length == 0)
			{
				return new DocumentServiceProxy.FilePathArray[0];
			}
			return (Connectivity.Proxies.Document.DocumentServiceProxy.FilePathArray[])GetSyncService(wse).CallMethod("GetLatestFilePathsByNames", new object[] { fileNames });
		}
		
		/// <summary>
		/// Takes no arguments apart from the context, and the reply is cast to FilePath[].
		/// </summary>
		public static Connectivity.Proxies.Document.DocumentServiceProxy.FilePath[] GetLatestDuplicateFilePaths(Connectivity.Proxies.Utils.SecurityContext secCtxt)
		{
			DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
			return (Connectivity.Proxies.Document.DocumentServiceProxy.FilePath[])GetSyncService(wse).CallMethod("GetLatestDuplicateFilePaths");
		}

		/// <summary>
		/// Runs a search and returns the File[] from the reply. The remote arguments go in the
		/// order searchConditions, sortConditions, folderIds, recurseFolders, latestOnly, which
		/// differs from this signature. bookmark and status travel in a two-slot out-array. If the
		/// reply out-array is not exactly two elements long, bookmark keeps its input value and
		/// status stays null.
		/// </summary>
		public static Connectivity.Proxies.Document.DocumentServiceProxy.File[] FindFilesBySearchConditions(Connectivity.Proxies.Utils.SecurityContext secCtxt, long[] folderIds, bool recurseFolders, Connectivity.Proxies.Document.DocumentServiceProxy.SrchCond[] searchConditions, Connectivity.Proxies.Document.DocumentServiceProxy.SrchSort[] sortConditions, bool latestOnly, ref string bookmark, out Connectivity.Proxies.Document.DocumentServiceProxy.SrchStatus status)
		{
			DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);

			// An out parameter must be assigned before it is used, and null also remains its value
			// when no out values come back.
			status = null;
			// Open the out or ref parameters with place holder values
			object outParams = new object[2]{bookmark,status};
			// The current bookmark and the null status seed the ref array, so the service receives
			// the caller's bookmark.
			Connectivity.Proxies.Document.DocumentServiceProxy.File[] returnFiles = (Connectivity.Proxies.Document.DocumentServiceProxy.File[])GetSyncService(wse).CallMethod("FindFilesBySearchConditions", new object[] { searchConditions, sortConditions, folderIds, recurseFolders, latestOnly }, ref outParams);

			// Set the new values of the out and ref parameters on the method invokation
			if ((outParams != null)&&(((object[])outParams).Length == 2))
			{
				// Slot 0 is cast to string and slot 1 to SrchStatus. A null in either slot simply
				// yields null.
				bookmark = (string)((object[])outParams)[0];
				status = (Connectivity.Proxies.Document.DocumentServiceProxy.SrchStatus)((object[])outParams)[1];
			}
			
			// Return the value of the method call.
			return returnFiles;
		}

		/// <summary>
		/// Same argument order and the same bookmark and status handling as
		/// FindFilesBySearchConditions, with the results cast to FileFolder[].
		/// </summary>
		public static Connectivity.Proxies.Document.DocumentServiceProxy.FileFolder[] FindFileFoldersBySearchConditions(Connectivity.Proxies.Utils.SecurityContext secCtxt, long[] folderIds, bool recurseFolders, Connectivity.Proxies.Document.DocumentServiceProxy.SrchCond[] searchConditions, Connectivity.Proxies.Document.DocumentServiceProxy.SrchSort[] sortConditions, bool latestOnly, ref string bookmark, out Connectivity.Proxies.Document.DocumentServiceProxy.SrchStatus status)
		{
			DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);

			status = null;

			// Open the out or ref parameters with place holder values
			object outParams = new object[2]{bookmark,status};
            // The remote arguments go in the order searchConditions, sortConditions, folderIds,
            // recurseFolders, latestOnly.
            Connectivity.Proxies.Document.DocumentServiceProxy.FileFolder[] returnFileFolders = (Connectivity.Proxies.Document.DocumentServiceProxy.FileFolder[])GetSyncService(wse).CallMethod("FindFileFoldersBySearchConditions", new object[] { searchConditions, sortConditions, folderIds, recurseFolders, latestOnly }, ref outParams);

			// Set the new values of the out and ref parameters on the method invokation
			if ((outParams != null)&&(((object[])outParams).Length == 2))
			{
				// Same two-slot readback as FindFilesBySearchConditions. If the array has a
				// different length, both values keep what they held before the call.
				bookmark = (string)((object[])outParams)[0];
				status = (Connectivity.Proxies.Document.DocumentServiceProxy.SrchStatus)((object[])outParams)[1];
			}
			
			// Return the value of the method call.
			return returnFileFolders;
		}
        #endregion

        #region BOM services
        /// <summary>
        /// Sends a single file id and casts the reply to BOM.
        /// </summary>
        public static Connectivity.Proxies.Document.DocumentServiceProxy.BOM GetBOMByFileId(Connectivity.Proxies.Utils.SecurityContext secCtxt, long fileId)
		{
			DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
			return (Connectivity.Proxies.Document.DocumentServiceProxy.BOM)GetSyncService(wse).CallMethod("GetBOMByFileId", fileId);
		}

		/// <summary>
		/// Batch form. The long[] goes bare, and the reply is cast to BOM[], one flat array.
		/// </summary>
		public static Connectivity.Proxies.Document.DocumentServiceProxy.BOM[] GetBOMByFileIds(Connectivity.Proxies.Utils.SecurityContext secCtxt, long[] fileIds)
		{
			DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
			return (Connectivity.Proxies.Document.DocumentServiceProxy.BOM[])GetSyncService(wse).CallMethod("GetBOMByFileIds", fileIds);
		}
        #endregion

        #region properties
        /// <summary>
        /// No arguments. The reply is cast to PropDef[].
        /// </summary>
        public static Connectivity.Proxies.Document.DocumentServiceProxy.PropDef[] GetAllPropertyDefinitions(Connectivity.Proxies.Utils.SecurityContext secCtxt)
		{
			DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
			return (Connectivity.Proxies.Document.DocumentServiceProxy.PropDef[])GetSyncService(wse).CallMethod("GetAllPropertyDefinitions");
		}

		public static Connectivity.Proxies.Document.DocumentServiceProxy.PropDef[] GetAllPropertyDefinitionsExtended(Connectivity.Proxies.Utils.SecurityContext secCtxt)
		{
			DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
			return (Connectivity.Proxies.Document.DocumentServiceProxy.PropDef[])GetSyncService(wse).CallMethod("GetAllPropertyDefinitions");
		}

		/// <summary>
		/// Three string arrays are sent as three arguments, in the order propertySetIds, propIds,
		/// dataTypes.
		/// </summary>
		public static Connectivity.Proxies.Document.DocumentServiceProxy.PropDef[] FindPropertyDefinitionsByPropertySetIdsPropIdsAndDataTypes(Connectivity.Proxies.Utils.SecurityContext secCtxt, string[] propertySetIds, string[] propIds, string[] dataTypes)
		{
			DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
			return (Connectivity.Proxies.Document.DocumentServiceProxy.PropDef[])GetSyncService(wse).CallMethod("FindPropertyDefinitionsByPropertySetIdsPropIdsAndDataTypes", propertySetIds, propIds, dataTypes);
		}

		/// <summary>
		/// Sends two long[] arrays, fileIds then propertyDefinitionIds, and casts the reply to
		/// PropInst[].
		/// </summary>
		public static Connectivity.Proxies.Document.DocumentServiceProxy.PropInst[] GetProperties(Connectivity.Proxies.Utils.SecurityContext secCtxt, long[] fileIds, long[] propertyDefinitionIds)
		{
			DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
			return (Connectivity.Proxies.Document.DocumentServiceProxy.PropInst[])GetSyncService(wse).CallMethod("GetProperties", fileIds, propertyDefinitionIds);
		}

		/// <summary>
		/// Sends one definition id with its new display name and returns the PropDef from the
		/// reply.
		/// </summary>
		public static Connectivity.Proxies.Document.DocumentServiceProxy.PropDef SetPropertyDefinitionDisplayName(Connectivity.Proxies.Utils.SecurityContext secCtxt, long propertyDefId, string displayName)
		{
			DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
			return (Connectivity.Proxies.Document.DocumentServiceProxy.PropDef)GetSyncService(wse).CallMethod("SetPropertyDefinitionDisplayName", propertyDefId, displayName);
		}

		/// <summary>
		/// Batch form. The ids and names go as two arrays, and the reply is cast to PropDef[].
		/// </summary>
		public static Connectivity.Proxies.Document.DocumentServiceProxy.PropDef[] SetPropertyDefinitionsDisplayNames(Connectivity.Proxies.Utils.SecurityContext secCtxt, long[] propertyDefIds, string[] displayNames)
		{
			DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
			return (Connectivity.Proxies.Document.DocumentServiceProxy.PropDef[])GetSyncService(wse).CallMethod("SetPropertyDefinitionsDisplayNames", propertyDefIds, displayNames);
		}

		/// <summary>
		/// The long[] goes bare as one argument. Nothing is returned.
		/// </summary>
		public static void VoidPropertyDefinitions(Connectivity.Proxies.Utils.SecurityContext secCtxt, long[] propertyDefIds)
		{
			DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
			GetSyncService(wse).CallMethod("VoidPropertyDefinitions", propertyDefIds);
		}

		/// <summary>
		/// Same argument handling as VoidPropertyDefinitions, sent to the remote
		/// UnvoidPropertyDefinitions.
		/// </summary>
		public static void UnvoidPropertyDefinitions(Connectivity.Proxies.Utils.SecurityContext secCtxt, long[] propertyDefIds)
		{
			DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
			GetSyncService(wse).CallMethod("UnvoidPropertyDefinitions", propertyDefIds);
		}

		/// <summary>
		/// The long[] is sent to the remote DisablePropertyDefinitionsForBasicSearch.
		/// </summary>
		public static void DisablePropertyDefintionsForBasicSearch(Connectivity.Proxies.Utils.SecurityContext secCtxt, long[] propertyDefIds)
		{
			DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
			GetSyncService(wse).CallMethod("DisablePropertyDefinitionsForBasicSearch", propertyDefIds);
		}

		/// <summary>
		/// The long[] is sent to the remote EnablePropertyDefinitionsForBasicSearch.
		/// </summary>
		public static void EnablePropertyDefintionsForBasicSearch(Connectivity.Proxies.Utils.SecurityContext secCtxt, long[] propertyDefIds)
		{
			DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
			GetSyncService(wse).CallMethod("EnablePropertyDefinitionsForBasicSearch", propertyDefIds);
		}

        #endregion

        #region labels
        /// <summary>
        /// No arguments. The reply is cast to Label[].
        /// </summary>
        public static Connectivity.Proxies.Document.DocumentServiceProxy.Label[] GetAllLabels(Connectivity.Proxies.Utils.SecurityContext secCtxt)
		{
			DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
			return (Connectivity.Proxies.Document.DocumentServiceProxy.Label[])GetSyncService(wse).CallMethod("GetAllLabels");
		}

		/// <summary>
		/// Sends a single name and casts the reply to Label.
		/// </summary>
		public static Connectivity.Proxies.Document.DocumentServiceProxy.Label FindLabelByName(Connectivity.Proxies.Utils.SecurityContext secCtxt, string labelName)
		{
			DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
			return (Connectivity.Proxies.Document.DocumentServiceProxy.Label)GetSyncService(wse).CallMethod("FindLabelByName", labelName);
		}

		/// <summary>
		/// The string[] is wrapped in object[] so it arrives as one argument instead of one
		/// argument per name.
		/// </summary>
		public static Connectivity.Proxies.Document.DocumentServiceProxy.Label[] FindLabelsByNames(Connectivity.Proxies.Utils.SecurityContext secCtxt, string[] labelNames)
		{
			DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
			return (Connectivity.Proxies.Document.DocumentServiceProxy.Label[])GetSyncService(wse).CallMethod("FindLabelsByNames", new object[] { labelNames });
		}

		/// <summary>
		/// The arguments go in the order folderId, labelName, comment, and the created Label is
		/// taken from the reply.
		/// </summary>
		public static Connectivity.Proxies.Document.DocumentServiceProxy.Label AddLabel(Connectivity.Proxies.Utils.SecurityContext secCtxt, long folderId, string labelName, string comment)
		{
			DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
			return (Connectivity.Proxies.Document.DocumentServiceProxy.Label)GetSyncService(wse).CallMethod("AddLabel", folderId, labelName, comment);
		}

		/// <summary>
		/// Sends only the label id. Nothing is returned.
		/// </summary>
		public static void DeleteLabel(Connectivity.Proxies.Utils.SecurityContext secCtxt, long labelId)
		{
			DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
			GetSyncService(wse).CallMethod("DeleteLabel", labelId);
		}

		/// <summary>
		/// The arguments go in the order labelId, labelName, comment, and the updated Label is
		/// taken from the reply.
		/// </summary>
		public static Connectivity.Proxies.Document.DocumentServiceProxy.Label UpdateLabel(Connectivity.Proxies.Utils.SecurityContext secCtxt, long labelId, string labelName, string comment)
		{
			DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
			return (Connectivity.Proxies.Document.DocumentServiceProxy.Label)GetSyncService(wse).CallMethod("UpdateLabel", labelId, labelName, comment);
		}

		/// <summary>
		/// Sends a label id and casts the reply to FileFolder[].
		/// </summary>
		public static Connectivity.Proxies.Document.DocumentServiceProxy.FileFolder[] GetFileFoldersByLabelId(Connectivity.Proxies.Utils.SecurityContext secCtxt, long labelId)
		{
			DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
			return (Connectivity.Proxies.Document.DocumentServiceProxy.FileFolder[])GetSyncService(wse).CallMethod("GetFileFoldersByLabelId", labelId);
        }
        #endregion

        #region Folder services
        /// <summary>
        /// The arguments are folderId, then newParentFolderId. Nothing is returned.
        /// </summary>
        public static void MoveFolder(Connectivity.Proxies.Utils.SecurityContext secCtxt, long folderId, long newParentFolderId)
		{
			DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
			GetSyncService(wse).CallMethod("MoveFolder", folderId, newParentFolderId);
		}

		/// <summary>
		/// Takes the same two ids as MoveFolder and returns the DocRestric[] from the reply.
		/// </summary>
		public static Connectivity.Proxies.Document.DocumentServiceProxy.DocRestric[] GetFolderMoveRestrictions(Connectivity.Proxies.Utils.SecurityContext secCtxt, long folderId, long newParentFolderId)
		{
			DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
			return (Connectivity.Proxies.Document.DocumentServiceProxy.DocRestric[])GetSyncService(wse).CallMethod("GetFolderMoveRestrictions", folderId, newParentFolderId);
		}

		/// <summary>
		/// Takes a folder id and the proposed name and returns the DocRestric[] from the reply.
		/// </summary>
		public static Connectivity.Proxies.Document.DocumentServiceProxy.DocRestric[] GetFolderRenameRestrictions(Connectivity.Proxies.Utils.SecurityContext secCtxt, long folderId, string newFolderName)
		{
			DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
			return (Connectivity.Proxies.Document.DocumentServiceProxy.DocRestric[])GetSyncService(wse).CallMethod("GetFolderRenameRestrictions", folderId, newFolderName);
		}

		/// <summary>
		/// The reply is unboxed to bool. A null reply would throw a NullReferenceException on
		/// unboxing, and any other boxed type would throw an InvalidCastException.
		/// </summary>
		public static bool GetUniqueFileNameRequired(Connectivity.Proxies.Utils.SecurityContext secCtxt)
		{
			DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
			return (bool)GetSyncService(wse).CallMethod("GetUniqueFileNameRequired");
		}

		/// <summary>
		/// Sends the flag as the only argument.
		/// </summary>
		public static void SetUniqueFileNameRequired(Connectivity.Proxies.Utils.SecurityContext secCtxt, bool required)
		{
			DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
			GetSyncService(wse).CallMethod("SetUniqueFileNameRequired", required);
		}

        #endregion

        #region DWF services
        /// <summary>
        /// The reply is unboxed to bool, under the same unboxing rules as
        /// GetUniqueFileNameRequired.
        /// </summary>
        public static bool GetEnableDWFAttachment(Connectivity.Proxies.Utils.SecurityContext secCtxt)
		{
			DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
			return (bool)GetSyncService(wse).CallMethod("GetEnableDWFAttachment");
		}

		/// <summary>
		/// Sends the flag as the only argument.
		/// </summary>
		public static void SetEnableDWFAttachment(Connectivity.Proxies.Utils.SecurityContext secCtxt, bool enabled)
		{
			DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
			GetSyncService(wse).CallMethod("SetEnableDWFAttachment", enabled);
		}

		/// <summary>
		/// The reply is cast to string, and a null reply stays null.
		/// </summary>
		public static string GetDWFPublishFolderLocation(Connectivity.Proxies.Utils.SecurityContext secCtxt)
		{
			DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
			return (string)GetSyncService(wse).CallMethod("GetDWFPublishFolderLocation");
		}

		/// <summary>
		/// The location string is sent as given, with no check on the client side.
		/// </summary>
		public static void SetDWFPublishFolderLocation(Connectivity.Proxies.Utils.SecurityContext secCtxt, string location)
		{
			DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
			GetSyncService(wse).CallMethod("SetDWFPublishFolderLocation", location);
		}

		/// <summary>
		/// The reply is unboxed to bool.
		/// </summary>
		public static bool GetDWFPublishPreserveFolderHierarchy(Connectivity.Proxies.Utils.SecurityContext secCtxt)
		{
			DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
			return (bool)GetSyncService(wse).CallMethod("GetDWFPublishPreserveFolderHierarchy");
		}

		/// <summary>
		/// Sends the flag as the only argument.
		/// </summary>
		public static void SetDWFPublishPreserveFolderHierarchy(Connectivity.Proxies.Utils.SecurityContext secCtxt, bool preserve)
		{
			DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
			GetSyncService(wse).CallMethod("SetDWFPublishPreserveFolderHierarchy", preserve);
		}
		#endregion

        #region Associations
		/// <summary>
		/// Maps the coarse relation onto two FileAssociationTypeEnum values: All sets both to All,
		/// Parents sets only the parent side, Children sets only the child side, and any other
		/// value leaves both at None. recurse is applied in both directions and related documents
		/// are excluded. The single id is sent as a one-element array and element 0 of the result
		/// is unwrapped, so an empty result array would throw.
		/// </summary>
		public static Connectivity.Proxies.Document.DocumentServiceProxy.FilePath[] GetAssociatedFilePathsById(Connectivity.Proxies.Utils.SecurityContext secCtxt, long fileId, Connectivity.Proxies.Document.DocumentServiceProxy.AssociationRelationEnum relation, bool recurse, bool includeHidden)
		{
			Connectivity.Proxies.Document.DocumentServiceProxy.FileAssociationTypeEnum parentAssoc = Connectivity.Proxies.Document.DocumentServiceProxy.FileAssociationTypeEnum.None;
			Connectivity.Proxies.Document.DocumentServiceProxy.FileAssociationTypeEnum childAssoc = Connectivity.Proxies.Document.DocumentServiceProxy.FileAssociationTypeEnum.None;
			if ((relation == Connectivity.Proxies.Document.DocumentServiceProxy.AssociationRelationEnum.All) || (relation == Connectivity.Proxies.Document.DocumentServiceProxy.AssociationRelationEnum.Parents))
				parentAssoc = Connectivity.Proxies.Document.DocumentServiceProxy.FileAssociationTypeEnum.All;
			if ((relation == Connectivity.Proxies.Document.DocumentServiceProxy.AssociationRelationEnum.All) || (relation == Connectivity.Proxies.Document.DocumentServiceProxy.AssociationRelationEnum.Children))
				childAssoc = Connectivity.Proxies.Document.DocumentServiceProxy.FileAssociationTypeEnum.All;
			// This call resolves to the detailed overload because parentAssoc and childAssoc have
			// the FileAssociationTypeEnum type, not AssociationRelationEnum.
			Connectivity.Proxies.Document.DocumentServiceProxy.FilePathArray[] filePathArrays = GetAssociatedFilePathsByIds(secCtxt, new long[] {fileId}, parentAssoc, recurse, childAssoc, recurse, false, includeHidden);
			return filePathArrays[0].FilePaths;
		}

		/// <summary>
		/// Batch form with the same relation mapping. The FilePathArray[] is returned as it comes,
		/// without unwrapping.
		/// </summary>
		public static Connectivity.Proxies.Document.DocumentServiceProxy.FilePathArray[] GetAssociatedFilePathsByIds(Connectivity.Proxies.Utils.SecurityContext secCtxt, long[] fileIds, Connectivity.Proxies.Document.DocumentServiceProxy.AssociationRelationEnum relation, bool recurse, bool includeHidden)
		{
			Connectivity.Proxies.Document.DocumentServiceProxy.FileAssociationTypeEnum parentAssoc = Connectivity.Proxies.Document.DocumentServiceProxy.FileAssociationTypeEnum.None;
			Connectivity.Proxies.Document.DocumentServiceProxy.FileAssociationTypeEnum childAssoc = Connectivity.Proxies.Document.DocumentServiceProxy.FileAssociationTypeEnum.None;
			if ((relation == Connectivity.Proxies.Document.DocumentServiceProxy.AssociationRelationEnum.All) || (relation == Connectivity.Proxies.Document.DocumentServiceProxy.AssociationRelationEnum.Parents))
				parentAssoc = Connectivity.Proxies.Document.DocumentServiceProxy.FileAssociationTypeEnum.All;
			if ((relation == Connectivity.Proxies.Document.DocumentServiceProxy.AssociationRelationEnum.All) || (relation == Connectivity.Proxies.Document.DocumentServiceProxy.AssociationRelationEnum.Children))
				childAssoc = Connectivity.Proxies.Document.DocumentServiceProxy.FileAssociationTypeEnum.All;
			return GetAssociatedFilePathsByIds(secCtxt, fileIds, parentAssoc, recurse, childAssoc, recurse, false, includeHidden);
		}

		// released biased should be 'true', unless you really want all files down the chain
		public static Connectivity.Proxies.Document.DocumentServiceProxy.FilePathArray[] GetLatestAssociatedFilePathsByMasterIds(Connectivity.Proxies.Utils.SecurityContext secCtxt, long[] fileMasterIds, Connectivity.Proxies.Document.DocumentServiceProxy.AssociationRelationEnum relation, bool recurse, bool includeHidden, bool releasedBiased)
		{
			// Same mapping as GetAssociatedFilePathsById, but keyed by master ids. releasedBiased
			// is forwarded unchanged to the nine-argument form.
			Connectivity.Proxies.Document.DocumentServiceProxy.FileAssociationTypeEnum parentAssoc = Connectivity.Proxies.Document.DocumentServiceProxy.FileAssociationTypeEnum.None;
			Connectivity.Proxies.Document.DocumentServiceProxy.FileAssociationTypeEnum childAssoc = Connectivity.Proxies.Document.DocumentServiceProxy.FileAssociationTypeEnum.None;
			if ((relation == Connectivity.Proxies.Document.DocumentServiceProxy.AssociationRelationEnum.All) || (relation == Connectivity.Proxies.Document.DocumentServiceProxy.AssociationRelationEnum.Parents))
				parentAssoc = Connectivity.Proxies.Document.DocumentServiceProxy.FileAssociationTypeEnum.All;
			if ((relation == Connectivity.Proxies.Document.DocumentServiceProxy.AssociationRelationEnum.All) || (relation == Connectivity.Proxies.Document.DocumentServiceProxy.AssociationRelationEnum.Children))
				childAssoc = Connectivity.Proxies.Document.DocumentServiceProxy.FileAssociationTypeEnum.All;
			// The enum types of parentAssoc and childAssoc select the nine-argument overload,
			// which makes the remote call.
			return GetLatestAssociatedFilePathsByMasterIds(secCtxt, fileMasterIds, parentAssoc, recurse, childAssoc, recurse, false, includeHidden, releasedBiased);
		}

		/// <summary>
		/// Same mapping as GetAssociatedFilePathsById, but the result is FileAssoc[]. Element 0 of
		/// the batch reply is unwrapped, and its FileAssocs are returned.
		/// </summary>
		public static Connectivity.Proxies.Document.DocumentServiceProxy.FileAssoc[] GetFileAssociationsById(Connectivity.Proxies.Utils.SecurityContext secCtxt, long fileId, Connectivity.Proxies.Document.DocumentServiceProxy.AssociationRelationEnum relation, bool recurse, bool includeHidden)
		{
			Connectivity.Proxies.Document.DocumentServiceProxy.FileAssociationTypeEnum parentAssoc = Connectivity.Proxies.Document.DocumentServiceProxy.FileAssociationTypeEnum.None;
			Connectivity.Proxies.Document.DocumentServiceProxy.FileAssociationTypeEnum childAssoc = Connectivity.Proxies.Document.DocumentServiceProxy.FileAssociationTypeEnum.None;
			if ((relation == Connectivity.Proxies.Document.DocumentServiceProxy.AssociationRelationEnum.All) || (relation == Connectivity.Proxies.Document.DocumentServiceProxy.AssociationRelationEnum.Parents))
				parentAssoc = Connectivity.Proxies.Document.DocumentServiceProxy.FileAssociationTypeEnum.All;
			if ((relation == Connectivity.Proxies.Document.DocumentServiceProxy.AssociationRelationEnum.All) || (relation == Connectivity.Proxies.Document.DocumentServiceProxy.AssociationRelationEnum.Children))
				childAssoc = Connectivity.Proxies.Document.DocumentServiceProxy.FileAssociationTypeEnum.All;
			// The single id is sent as a one-element array, so the batch reply has one entry to
			// read.
			Connectivity.Proxies.Document.DocumentServiceProxy.FileAssocArray[] fileAssocArrays = GetFileAssociationsByIds(secCtxt, new long[] {fileId}, parentAssoc, recurse, childAssoc, recurse, false, includeHidden);
			return fileAssocArrays[0].FileAssocs;

		}

		/// <summary>
		/// Batch form of GetFileAssociationsById with the same mapping. The FileAssocArray[] is
		/// returned without unwrapping.
		/// </summary>
		public static Connectivity.Proxies.Document.DocumentServiceProxy.FileAssocArray[] GetFileAssociationsByIds(Connectivity.Proxies.Utils.SecurityContext secCtxt, long[] fileIds, Connectivity.Proxies.Document.DocumentServiceProxy.AssociationRelationEnum relation, bool recurse, bool includeHidden)
		{
			Connectivity.Proxies.Document.DocumentServiceProxy.FileAssociationTypeEnum parentAssoc = Connectivity.Proxies.Document.DocumentServiceProxy.FileAssociationTypeEnum.None;
			Connectivity.Proxies.Document.DocumentServiceProxy.FileAssociationTypeEnum childAssoc = Connectivity.Proxies.Document.DocumentServiceProxy.FileAssociationTypeEnum.None;
			if ((relation == Connectivity.Proxies.Document.DocumentServiceProxy.AssociationRelationEnum.All) || (relation == Connectivity.Proxies.Document.DocumentServiceProxy.AssociationRelationEnum.Parents))
				parentAssoc = Connectivity.Proxies.Document.DocumentServiceProxy.FileAssociationTypeEnum.All;
			if ((relation == Connectivity.Proxies.Document.DocumentServiceProxy.AssociationRelationEnum.All) || (relation == Connectivity.Proxies.Document.DocumentServiceProxy.AssociationRelationEnum.Children))
				childAssoc = Connectivity.Proxies.Document.DocumentServiceProxy.FileAssociationTypeEnum.All;
			return GetFileAssociationsByIds(secCtxt, fileIds, parentAssoc, recurse, childAssoc, recurse, false, includeHidden);
		}

		// released biased should be 'true', unless you really want all files down the chain
		public static Connectivity.Proxies.Document.DocumentServiceProxy.FileAssocArray[] GetLatestFileAssociationsByMasterIds(Connectivity.Proxies.Utils.SecurityContext secCtxt, long[] fileMasterIds, Connectivity.Proxies.Document.DocumentServiceProxy.AssociationRelationEnum relation, bool recurse, bool includeHidden, bool releasedBiased)
		{
			// Same mapping, keyed by master ids, with releasedBiased forwarded as the last
			// argument.
			Connectivity.Proxies.Document.DocumentServiceProxy.FileAssociationTypeEnum parentAssoc = Connectivity.Proxies.Document.DocumentServiceProxy.FileAssociationTypeEnum.None;
			Connectivity.Proxies.Document.DocumentServiceProxy.FileAssociationTypeEnum childAssoc = Connectivity.Proxies.Document.DocumentServiceProxy.FileAssociationTypeEnum.None;
			if ((relation == Connectivity.Proxies.Document.DocumentServiceProxy.AssociationRelationEnum.All) || (relation == Connectivity.Proxies.Document.DocumentServiceProxy.AssociationRelationEnum.Parents))
				parentAssoc = Connectivity.Proxies.Document.DocumentServiceProxy.FileAssociationTypeEnum.All;
			if ((relation == Connectivity.Proxies.Document.DocumentServiceProxy.AssociationRelationEnum.All) || (relation == Connectivity.Proxies.Document.DocumentServiceProxy.AssociationRelationEnum.Children))
				childAssoc = Connectivity.Proxies.Document.DocumentServiceProxy.FileAssociationTypeEnum.All;
			return GetLatestFileAssociationsByMasterIds(secCtxt, fileMasterIds, parentAssoc, recurse, childAssoc, recurse, false, includeHidden, releasedBiased);
		}

		/// <summary>
		/// Detailed form: each direction has its own association type and its own recurse flag. The
		/// remote call receives the arguments in exactly this signature's order.
		/// </summary>
		public static Connectivity.Proxies.Document.DocumentServiceProxy.FileAssocArray[] GetFileAssociationsByIds(Connectivity.Proxies.Utils.SecurityContext secCtxt, long[] fileIds, Connectivity.Proxies.Document.DocumentServiceProxy.FileAssociationTypeEnum parentAssociationType, bool parentRecurse, Connectivity.Proxies.Document.DocumentServiceProxy.FileAssociationTypeEnum childAssociationType, bool childRecurse, bool includeRelatedDocuments, bool includeHidden)
		{
			DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
			return (Connectivity.Proxies.Document.DocumentServiceProxy.FileAssocArray[])GetSyncService(wse).CallMethod("GetFileAssociationsByIds", fileIds, parentAssociationType, parentRecurse, childAssociationType, childRecurse, includeRelatedDocuments, includeHidden);
		}

		/// <summary>
		/// Revision variant of GetFileAssociationsByIds that adds releasedBiased as the last
		/// argument.
		/// </summary>
		public static Connectivity.Proxies.Document.DocumentServiceProxy.FileAssocArray[] GetRevisionFileAssociationsByIds(Connectivity.Proxies.Utils.SecurityContext secCtxt, long[] fileIds, Connectivity.Proxies.Document.DocumentServiceProxy.FileAssociationTypeEnum parentAssociationType, bool parentRecurse, Connectivity.Proxies.Document.DocumentServiceProxy.FileAssociationTypeEnum childAssociationType, bool childRecurse, bool includeRelatedDocuments, bool includeHidden, bool releasedBiased)
		{
			DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
			return (Connectivity.Proxies.Document.DocumentServiceProxy.FileAssocArray[])GetSyncService(wse).CallMethod("GetRevisionFileAssociationsByIds", fileIds, parentAssociationType, parentRecurse, childAssociationType, childRecurse, includeRelatedDocuments, includeHidden, releasedBiased);
		}

		/// <summary>
		/// Master-id variant. The arguments keep this signature's order, ending with
		/// releasedBiased.
		/// </summary>
		public static Connectivity.Proxies.Document.DocumentServiceProxy.FileAssocArray[] GetLatestFileAssociationsByMasterIds(Connectivity.Proxies.Utils.SecurityContext secCtxt, long[] fileMasterIds, Connectivity.Proxies.Document.DocumentServiceProxy.FileAssociationTypeEnum parentAssociationType, bool parentRecurse, Connectivity.Proxies.Document.DocumentServiceProxy.FileAssociationTypeEnum childAssociationType, bool childRecurse, bool includeRelatedDocuments, bool includeHidden, bool releasedBiased)
		{
			DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
			return (Connectivity.Proxies.Document.DocumentServiceProxy.FileAssocArray[])GetSyncService(wse).CallMethod("GetLatestFileAssociationsByMasterIds", fileMasterIds, parentAssociationType, parentRecurse, childAssociationType, childRecurse, includeRelatedDocuments, includeHidden, releasedBiased);
		}

		/// <summary>
		/// Detailed path form, with the same argument order as GetFileAssociationsByIds. The reply
		/// is cast to FilePathArray[].
		/// </summary>
		public static Connectivity.Proxies.Document.DocumentServiceProxy.FilePathArray[] GetAssociatedFilePathsByIds(Connectivity.Proxies.Utils.SecurityContext secCtxt, long[] fileIds, Connectivity.Proxies.Document.DocumentServiceProxy.FileAssociationTypeEnum parentAssociationType, bool parentRecurse, Connectivity.Proxies.Document.DocumentServiceProxy.FileAssociationTypeEnum childAssociationType, bool childRecurse, bool includeRelatedDocuments, bool includeHidden)
		{
			DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
			return (Connectivity.Proxies.Document.DocumentServiceProxy.FilePathArray[])GetSyncService(wse).CallMethod("GetAssociatedFilePathsByIds", fileIds, parentAssociationType, parentRecurse, childAssociationType, childRecurse, includeRelatedDocuments, includeHidden);
		}

		/// <summary>
		/// Revision variant of GetAssociatedFilePathsByIds that adds releasedBiased last.
		/// </summary>
		public static Connectivity.Proxies.Document.DocumentServiceProxy.FilePathArray[] GetRevisionAssociatedFilePathsByIds(Connectivity.Proxies.Utils.SecurityContext secCtxt, long[] fileIds, Connectivity.Proxies.Document.DocumentServiceProxy.FileAssociationTypeEnum parentAssociationType, bool parentRecurse, Connectivity.Proxies.Document.DocumentServiceProxy.FileAssociationTypeEnum childAssociationType, bool childRecurse, bool includeRelatedDocuments, bool includeHidden, bool releasedBiased)
		{
			DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
			return (Connectivity.Proxies.Document.DocumentServiceProxy.FilePathArray[])GetSyncService(wse).CallMethod("GetRevisionAssociatedFilePathsByIds", fileIds, parentAssociationType, parentRecurse, childAssociationType, childRecurse, includeRelatedDocuments, includeHidden, releasedBiased);
		}

		/// <summary>
		/// Master-id path variant, with the arguments in this signature's order and releasedBiased
		/// last.
		/// </summary>
		public static Connectivity.Proxies.Document.DocumentServiceProxy.FilePathArray[] GetLatestAssociatedFilePathsByMasterIds(Connectivity.Proxies.Utils.SecurityContext secCtxt, long[] fileMasterIds, Connectivity.Proxies.Document.DocumentServiceProxy.FileAssociationTypeEnum parentAssociationType, bool parentRecurse, Connectivity.Proxies.Document.DocumentServiceProxy.FileAssociationTypeEnum childAssociationType, bool childRecurse, bool includeRelatedDocuments, bool includeHidden, bool releasedBiased)
		{
			DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
			return (Connectivity.Proxies.Document.DocumentServiceProxy.FilePathArray[])GetSyncService(wse).CallMethod("GetLatestAssociatedFilePathsByMasterIds", fileMasterIds, parentAssociationType, parentRecurse, childAssociationType, childRecurse, includeRelatedDocuments, includeHidden, releasedBiased);
        }
        #endregion

        #region BOM validation
        /// <summary>
        /// Sends a single file id and unboxes the reply to bool.
        /// </summary>
        public static bool ValidateBOMByFileId(Connectivity.Proxies.Utils.SecurityContext secCtxt, long fileId)
		{
			DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
			return (bool)GetSyncService(wse).CallMethod("ValidateBOMByFileId", fileId);
        }
        #endregion

        #region Component Properties
        /// <summary>
        /// Sends fileId, then uniqueId, and casts the reply to CompProp[].
        /// </summary>
        public static Connectivity.Proxies.Document.DocumentServiceProxy.CompProp[] GetComponentProperties(Connectivity.Proxies.Utils.SecurityContext secCtxt, long fileId, string uniqueId)
        {
            DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
            return (Connectivity.Proxies.Document.DocumentServiceProxy.CompProp[])GetSyncService(wse).CallMethod("GetComponentProperties", fileId, uniqueId);
        }

        public static Connectivity.Proxies.Document.DocumentServiceProxy.CompProp GetUpdatedComponentProperties(Connectivity.Proxies.Utils.SecurityContext secCtxt, long iterationId, string uniqueId)
        {
            DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
            return (Connectivity.Proxies.Document.DocumentServiceProxy.CompProp)GetSyncService(wse).CallMethod("GetComponentProperties", iterationId, uniqueId);
        }

        /// <summary>
        /// The arguments are name, then dataType. The reply is cast to PropDef.
        /// </summary>
        public static Connectivity.Proxies.Document.DocumentServiceProxy.PropDef AddComponentCustomPropertyDefinition(Connectivity.Proxies.Utils.SecurityContext secCtxt, string name, string dataType)
        {
            DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
            return (Connectivity.Proxies.Document.DocumentServiceProxy.PropDef)GetSyncService(wse).CallMethod("AddComponentCustomPropertyDefinition", name, dataType);
        }

        /// <summary>
        /// Sends only the definition id. Nothing is returned.
        /// </summary>
        public static void DeleteComponentCustomPropertyDefinition(Connectivity.Proxies.Utils.SecurityContext secCtxt, long propertyDefId)
        {
            DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
            GetSyncService(wse).CallMethod("DeleteComponentCustomPropertyDefinition", propertyDefId);
        }
        #endregion

        #region System Settings
        /// <summary>
        /// The reply is unboxed to bool. A null reply would throw a NullReferenceException on
        /// unboxing.
        /// </summary>
        public static bool GetEnforceWorkingFolder(Connectivity.Proxies.Utils.SecurityContext secCtxt)
        {
            DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
            return (bool)GetSyncService(wse).CallMethod("GetEnforceWorkingFolder");
        }

        /// <summary>
        /// Sends the flag as the only argument.
        /// </summary>
        public static void SetEnforceWorkingFolder(Connectivity.Proxies.Utils.SecurityContext secCtxt, bool enforce)
        {
            DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
            GetSyncService(wse).CallMethod("SetEnforceWorkingFolder", enforce);
        }

        /// <summary>
        /// The reply is cast to string, and a null reply stays null.
        /// </summary>
        public static string GetRequiredWorkingFolderLocation(Connectivity.Proxies.Utils.SecurityContext secCtxt)
        {
            DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
            return (string)GetSyncService(wse).CallMethod("GetRequiredWorkingFolderLocation");
        }

        /// <summary>
        /// The location is sent as given.
        /// </summary>
        public static void SetRequiredWorkingFolderLocation(Connectivity.Proxies.Utils.SecurityContext secCtxt, string location)
        {
            DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
            GetSyncService(wse).CallMethod("SetRequiredWorkingFolderLocation", location);
        }

        /// <summary>
        /// The reply is unboxed to bool.
        /// </summary>
        public static bool GetTrackFileStatus(Connectivity.Proxies.Utils.SecurityContext secCtxt)
        {
            DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
            return (bool)GetSyncService(wse).CallMethod("GetTrackFileStatus");
        }

        /// <summary>
        /// Sends the flag as the only argument.
        /// </summary>
        public static void SetTrackFileStatus(Connectivity.Proxies.Utils.SecurityContext secCtxt, bool trackStatus)
        {
            DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
            GetSyncService(wse).CallMethod("SetTrackFileStatus", trackStatus);
        }
        
        /// <summary>
        /// The reply is unboxed to uint. Unboxing needs the exact type, so a boxed int or long
        /// would throw an InvalidCastException instead of converting.
        /// </summary>
        public static uint GetWorkspaceSyncFileLimit(Connectivity.Proxies.Utils.SecurityContext secCtxt)
        {
            DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
            return (uint)GetSyncService(wse).CallMethod("GetWorkspaceSyncFileLimit");
        }

        /// <summary>
        /// The uint is boxed as the only argument. No range is checked here.
        /// </summary>
        public static void SetWorkspaceSyncFileLimit(Connectivity.Proxies.Utils.SecurityContext secCtxt, uint limit)
        {
            DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
            GetSyncService(wse).CallMethod("SetWorkspaceSyncFileLimit", limit);
        }


        /// <summary>
        /// No arguments. The reply is cast to BreakDesignVisualizationLinkCommandList.
        /// </summary>
        public static DocumentServiceProxy.BreakDesignVisualizationLinkCommandList GetBreakDesignVisualizationLinkCommandList(Connectivity.Proxies.Utils.SecurityContext secCtxt)
        {
            DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
            return (DocumentServiceProxy.BreakDesignVisualizationLinkCommandList)GetSyncService(wse).CallMethod("GetBreakDesignVisualizationLinkCommandList");
        }

        /// <summary>
        /// Sends the command list object as the only argument.
        /// </summary>
        public static void SetBreakDesignVisualizationLinkCommandList(Connectivity.Proxies.Utils.SecurityContext secCtxt, Connectivity.Proxies.Document.DocumentServiceProxy.BreakDesignVisualizationLinkCommandList commandList)
        {
            DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
            GetSyncService(wse).CallMethod("SetBreakDesignVisualizationLinkCommandList", commandList);
        }

        /// <summary>
        /// The reply is unboxed to bool.
        /// </summary>
        public static bool GetBlockExplorerDesignFileCheckin(Connectivity.Proxies.Utils.SecurityContext secCtxt)
        {
            DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
            return (bool)GetSyncService(wse).CallMethod("GetBlockExplorerDesignFileCheckin");
        }

        /// <summary>
        /// Sends the flag as the only argument.
        /// </summary>
        public static void SetBlockExplorerDesignFileCheckin(Connectivity.Proxies.Utils.SecurityContext secCtxt, bool blockCheckin)
        {
            DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
            GetSyncService(wse).CallMethod("SetBlockExplorerDesignFileCheckin", blockCheckin);
        }
        
        /// <summary>
        /// The reply is unboxed to bool.
        /// </summary>
        public static bool GetRestrictMoveOnRevision(Connectivity.Proxies.Utils.SecurityContext secCtxt)
        {
            DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
            return (bool)GetSyncService(wse).CallMethod("GetRestrictMoveOnRevision");
        }

        /// <summary>
        /// Sends the flag as the only argument.
        /// </summary>
        public static void SetRestrictMoveOnRevision(Connectivity.Proxies.Utils.SecurityContext secCtxt, bool restrictMove)
        {
            DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
            GetSyncService(wse).CallMethod("SetRestrictMoveOnRevision", restrictMove);
        }

        #endregion

        #region File Filter Config Methods
        /// <summary>
        /// The reply is cast to string and returned without parsing.
        /// </summary>
        public static string GetFilterConfigXml(Connectivity.Proxies.Utils.SecurityContext secCtxt)
        {
            DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
            return (string)GetSyncService(wse).CallMethod("GetFilterConfigXml");
        }
        #endregion

        #region Citadel Transactional File Versions
        /// <summary>
        /// Overload that fixes deleteUncontrolledVersions to true and passes keepCount, minAge and
        /// comment through unchanged.
        /// </summary>
        public static Connectivity.Proxies.Document.DocumentServiceProxy.FileDelRestricEx[] GetFileVersionDeleteRestrictionsByMasterIds(Connectivity.Proxies.Utils.SecurityContext secCtxt, long[] fileMasterIds, int keepCount, int minAge, string comment)
        {
            return GetFileVersionDeleteRestrictionsByMasterIds(secCtxt, fileMasterIds, true, keepCount, minAge, comment);
        }

        /// <summary>
        /// The arguments go in the order fileMasterIds, deleteUncontrolledVersions, keepCount,
        /// minAge, comment. keepCount and minAge are not range-checked here.
        /// </summary>
        public static Connectivity.Proxies.Document.DocumentServiceProxy.FileDelRestricEx[] GetFileVersionDeleteRestrictionsByMasterIds(Connectivity.Proxies.Utils.SecurityContext secCtxt, long[] fileMasterIds, bool deleteUncontrolledVersions, int keepCount, int minAge, string comment)
        {
            DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
            return (Connectivity.Proxies.Document.DocumentServiceProxy.FileDelRestricEx[])GetSyncService(wse).CallMethod("GetFileVersionDeleteRestrictionsByMasterIds", fileMasterIds, deleteUncontrolledVersions, keepCount, minAge, comment);
        }

        /// <summary>
        /// Overload that fixes deleteUncontrolledVersions to true.
        /// </summary>
        public static Connectivity.Proxies.Document.DocumentServiceProxy.FileDelStatus[] DeleteFileVersionsByMasterIds(Connectivity.Proxies.Utils.SecurityContext secCtxt, long[] fileMasterIds, int keepCount, int minAge, string comment)
        {
            return DeleteFileVersionsByMasterIds(secCtxt, fileMasterIds, true, keepCount, minAge, comment);
        }

        /// <summary>
        /// Same argument order as GetFileVersionDeleteRestrictionsByMasterIds. The reply is cast to
        /// FileDelStatus[].
        /// </summary>
        public static Connectivity.Proxies.Document.DocumentServiceProxy.FileDelStatus[] DeleteFileVersionsByMasterIds(Connectivity.Proxies.Utils.SecurityContext secCtxt, long[] fileMasterIds, bool deleteUncontrolledVersions, int keepCount, int minAge, string comment)
        {
            DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
            return (Connectivity.Proxies.Document.DocumentServiceProxy.FileDelStatus[])GetSyncService(wse).CallMethod("DeleteFileVersionsByMasterIds", fileMasterIds, deleteUncontrolledVersions, keepCount, minAge, comment);
        }

        /// <summary>
        /// Overload that fixes deleteUncontrolledVersions to true.
        /// </summary>
        public static Connectivity.Proxies.Document.DocumentServiceProxy.FileDelStatus[] DeleteFileVersionsByMasterIdsUnconditional(Connectivity.Proxies.Utils.SecurityContext secCtxt, long[] fileMasterIds, int keepCount, int minAge, string comment)
        {
            return DeleteFileVersionsByMasterIdsUnconditional(secCtxt, fileMasterIds, true, keepCount, minAge, comment);            
        }

        /// <summary>
        /// Differs from DeleteFileVersionsByMasterIds only in the remote method name.
        /// </summary>
        public static Connectivity.Proxies.Document.DocumentServiceProxy.FileDelStatus[] DeleteFileVersionsByMasterIdsUnconditional(Connectivity.Proxies.Utils.SecurityContext secCtxt, long[] fileMasterIds, bool deleteUncontrolledVersions, int keepCount, int minAge, string comment)
        {
            DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
            return (Connectivity.Proxies.Document.DocumentServiceProxy.FileDelStatus[])GetSyncService(wse).CallMethod("DeleteFileVersionsByMasterIdsUnconditional", fileMasterIds, deleteUncontrolledVersions, keepCount, minAge, comment);
        }

        /// <summary>
        /// The long[] goes bare, and the reply is cast to FileDelRestricEx[].
        /// </summary>
        public static Connectivity.Proxies.Document.DocumentServiceProxy.FileDelRestricEx[] GetFileVersionDeleteRestrictionsByFileIds(Connectivity.Proxies.Utils.SecurityContext secCtxt, long[] fileIds)
        {
            DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
            return (Connectivity.Proxies.Document.DocumentServiceProxy.FileDelRestricEx[])GetSyncService(wse).CallMethod("GetFileVersionDeleteRestrictionsByFileIds", fileIds);
        }

        /// <summary>
        /// Takes version ids, not master ids, and returns FileDelStatus[].
        /// </summary>
        public static Connectivity.Proxies.Document.DocumentServiceProxy.FileDelStatus[] DeleteFileVersions(Connectivity.Proxies.Utils.SecurityContext secCtxt, long[] fileIds)
        {
            DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
            return (Connectivity.Proxies.Document.DocumentServiceProxy.FileDelStatus[])GetSyncService(wse).CallMethod("DeleteFileVersions", fileIds);
        }

        /// <summary>
        /// Differs from DeleteFileVersions only in the remote method name.
        /// </summary>
        public static Connectivity.Proxies.Document.DocumentServiceProxy.FileDelStatus[] DeleteFileVersionsUnconditional(Connectivity.Proxies.Utils.SecurityContext secCtxt, long[] fileIds)
        {
            DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
            return (Connectivity.Proxies.Document.DocumentServiceProxy.FileDelStatus[])GetSyncService(wse).CallMethod("DeleteFileVersionsUnconditional", fileIds);
        }

        /// <summary>
        /// The arguments are masterIds, then one FileStatus for all of them. The reply is cast to
        /// DocRestricArray[].
        /// </summary>
        public static Connectivity.Proxies.Document.DocumentServiceProxy.DocRestricArray[] GetFileStatusSetRestrictionsByMasterIds(Connectivity.Proxies.Utils.SecurityContext secCtxt, long[] masterIds, Connectivity.Proxies.Document.DocumentServiceProxy.FileStatus status)
        {
            DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
            return (Connectivity.Proxies.Document.DocumentServiceProxy.DocRestricArray[])GetSyncService(wse).CallMethod("GetFileStatusSetRestrictionsByMasterIds", masterIds, status);

        }

        #endregion

        #region Numbering scheme methods
        /// <summary>
        /// Sends the scheme object and returns the FileNmngSchm from the reply.
        /// </summary>
        public static Connectivity.Proxies.Document.DocumentServiceProxy.FileNmngSchm AddFileNamingScheme(Connectivity.Proxies.Utils.SecurityContext secCtxt, DocumentServiceProxy.FileNmngSchm scheme)
        {
            DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
            return (Connectivity.Proxies.Document.DocumentServiceProxy.FileNmngSchm)GetSyncService(wse).CallMethod("AddFileNamingScheme", scheme);
        }

        /// <summary>
        /// Sends only the scheme id.
        /// </summary>
        public static void DeleteFileNamingScheme(Connectivity.Proxies.Utils.SecurityContext secCtxt, long schemeId)
        {
            DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
            GetSyncService(wse).CallMethod("DeleteFileNamingScheme", schemeId);
        }

        /// <summary>
        /// Sends the whole scheme object. Nothing is returned.
        /// </summary>
        public static void UpdateFileNamingScheme(Connectivity.Proxies.Utils.SecurityContext secCtxt, DocumentServiceProxy.FileNmngSchm scheme)
        {
            DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
            GetSyncService(wse).CallMethod("UpdateFileNamingScheme", scheme);
        }
        /// <summary>
        /// Sends only the scheme id.
        /// </summary>
        public static void SetDefaultFileNamingScheme(Connectivity.Proxies.Utils.SecurityContext secCtxt, long schemeId)
        {
            DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
            GetSyncService(wse).CallMethod("SetDefaultFileNamingScheme", schemeId);
        }
        /// <summary>
        /// No arguments. The reply is cast to FileNmngSchm[].
        /// </summary>
        public static Connectivity.Proxies.Document.DocumentServiceProxy.FileNmngSchm[] GetAllFileNamingSchemes(Connectivity.Proxies.Utils.SecurityContext secCtxt)
        {
            DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
            return (Connectivity.Proxies.Document.DocumentServiceProxy.FileNmngSchm[])GetSyncService(wse).CallMethod("GetAllFileNamingSchemes");

        }
        /// <summary>
        /// The arguments go in the order schemeId, size. size is not checked here.
        /// </summary>
        public static Connectivity.Proxies.Document.DocumentServiceProxy.FileNmngDescr[] ReserveFileNamingDescriptions(Connectivity.Proxies.Utils.SecurityContext secCtxt, long schemeId, int size)
        {
            DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
            return (Connectivity.Proxies.Document.DocumentServiceProxy.FileNmngDescr[])GetSyncService(wse).CallMethod("ReserveFileNamingDescriptions", schemeId, size);

        }
        /// <summary>
        /// The FileNmngDescr[] is wrapped in object[] so it arrives as one argument. Passed bare,
        /// it would be spread across the params list.
        /// </summary>
        public static void RollbackFileNamingDescriptions(Connectivity.Proxies.Utils.SecurityContext secCtxt, DocumentServiceProxy.FileNmngDescr[] descriptions)
        {
            DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
            GetSyncService(wse).CallMethod("RollbackFileNamingDescriptions", new object[] { descriptions });
        }
        #endregion


        #region Private calls to web service

        /// <summary>
        /// Downloads a file in fixed-size, inclusive byte ranges and saves each range as a numbered
        /// chunk in a temp folder. ResourcePartsUtils then joins numberOfParts chunks into
        /// downloadToPath under fileName. The loop stops after the first range shorter than a full
        /// part, or on a SOAP fault whose message is "1099". Any other fault propagates. The temp
        /// folder is removed in the finally block whether the download succeeded or failed.
        /// </summary>
        private static void DownloadFileInParts(Connectivity.Proxies.Utils.SecurityContext secCtxt, long fileId, string downloadToPath, string fileName, bool downloadIfRemote)
		{
			// Read once, so every range in this download uses the same size.
			long partSizeInBytes = ResourcePartsUtils.PartSizeInBytes;

			long firstByte = 0;
			// Ranges are inclusive at both ends, so the first one covers bytes 0 to partSize-1.
			long lastByte = (partSizeInBytes - 1);

			// Obtained before the try, so the finally block can always clean it up.
			string tempDir = ResourcePartsUtils.GetChunkingTempDir();
			// Counts saved chunks, not requested ranges. A 1099 fault leaves before the increment,
			// so the rebuild only counts chunks that were written.
			int numberOfParts = 0;

			try
			{
				// One proxy serves every range, but each iteration wraps it in a new
				// SyncWebService, so the request tags go onto a fresh wrapper every time.
				DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);

				// Chunk names start at 1. index and numberOfParts move together, so chunk k holds
				// range k.
				int index = 1;
				long actualBytesRead = 0;
				while (true)
				{
					try
					{
						byte[] binBuff = null;
						SyncWebService syncService = GetSyncService(wse);
						syncService.ExtendedRequestInfo.Add("vaultName", secCtxt.KnowledgeVault);
						syncService.ExtendedRequestInfo.Add("fileIterationId", fileId.ToString());
						// Each request sends the current inclusive bounds together with the
						// caller's downloadIfRemote.
						binBuff = (byte[])syncService.CallMethod("DownloadFilePart", fileId, firstByte, lastByte, downloadIfRemote);
						numberOfParts++;

						// The returned length is what decides whether this was the last range.
						actualBytesRead = binBuff.Length;
						SecurityUtilities.SaveFileToDisk(binBuff, tempDir, ResourcePartsUtils.BuildChunkFileName(index));
			
						// A short part means the end was reached. Example with a part size of 4
						// and a 10-byte file: ranges 0-3 and 4-7 return 4 bytes each, 8-11 returns
						// 2, and the loop stops with three chunks. For a file that is an exact
						// multiple of the part size, the next request ends the loop: a zero-length
						// reply is saved as an empty last chunk, while a 1099 fault ends it
						// without one.
						if (actualBytesRead < partSizeInBytes)
						{
							break;
						}
							
						// Both bounds move forward by exactly one part: after 0-3 with a part size
						// of 4 come 4-7, then 8-11.
						firstByte = lastByte + 1;
						lastByte = lastByte + partSizeInBytes;
						index++;
					}
					catch (System.Web.Services.Protocols.SoapException serr)
					{
						// A fault whose message is exactly "1099" ends the loop, and the chunks
						// already saved are kept for the rebuild.
						if (serr.Message == "1099")
						{
							// this is a file boundary, so discontinue file downloads
							break;
						}
						else
						{
							// Any other SOAP fault leaves the loop and skips the rebuild. The
							// finally block still deletes the temp folder.
							throw;
						}
					}
				}

				// Reached after a short part or a 1099 stop. The chunk count passed in must match
				// the chunk files written above.
				ResourcePartsUtils.RebuildFileFromParts(fileName, numberOfParts, downloadToPath, tempDir);
			}
			finally
			{
				// Always runs, so chunk files never outlive the call, even when the rebuild
				// throws.
				ResourcePartsUtils.CleanupTempDir(tempDir);
            }
		}

		/// <summary>
		/// Sends the stream's content in pieces of at most FileReadBufferSizeInBytes and chains
		/// each UploadFilePart call on the identifier the previous call returned, starting from
		/// Guid.Empty. The final identifier is returned for AddUploadedFile or CheckinUploadedFile.
		/// An empty stream makes no calls and returns Guid.Empty.
		/// </summary>
		public static Guid UploadFileInParts(Connectivity.Proxies.Utils.SecurityContext secCtxt, FileStream fileStream)
		{
			// One proxy serves every part. A new SyncWebService is made for each call inside the
			// loop.
			DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
			
			Guid uploadIdentifier = Guid.Empty;

			byte[] buffer = null;
			// Starts at the configured buffer size and is shrunk only for the final, shorter
			// piece.
			long actualReadSize = ResourcePartsUtils.FileReadBufferSizeInBytes;

			// Holds the whole stream length, fixed before the loop. The loop ends once bytesRead
			// reaches it.
			long remainingBytes = fileStream.Length;
			long bytesRead = 0;

			while (bytesRead < remainingBytes)
			{
				// Example: a length of 10 and a buffer of 4 give reads of 4, 4 and then 2, three
				// calls in all.
				if (actualReadSize > (remainingBytes - bytesRead))
					actualReadSize = (remainingBytes - bytesRead);

				buffer = ResourcePartsUtils.GetFileBytes(fileStream, actualReadSize);
				// Advances by the requested size, not by a count reported back from GetFileBytes.
				bytesRead += actualReadSize;
				
				// Each call passes the previous identifier, so all parts join the same upload. The
				// returned Guid replaces the local value every time.
				uploadIdentifier = (Guid)GetSyncService(wse).CallMethod("UploadFilePart", uploadIdentifier, buffer);
			}

			return uploadIdentifier;
		}
        #endregion

        #region Configurable FileLifeCycleDefinition services
        /// <summary>
        /// The arguments go in the order stateId, stateName, stateDescription. Nothing is returned.
        /// </summary>
        public static void UpdateFileLifeCycleState(Connectivity.Proxies.Utils.SecurityContext secCtxt, long stateId, string stateName, string stateDescription)
        {
            DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
            GetSyncService(wse).CallMethod("UpdateFileLifeCycleState", stateId, stateName, stateDescription);
        }

        /// <summary>
        /// The arguments go in the order defId, defName, description.
        /// </summary>
        public static void UpdateFileLifeCycleDefinitionName(Connectivity.Proxies.Utils.SecurityContext secCtxt, long defId, string defName, string description)
        {
            DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
            GetSyncService(wse).CallMethod("UpdateFileLifeCycleDefinitionName", defId, defName, description);
        }

        /// <summary>
        /// A checkout call that transfers no content and uses no out-array. allowSync is sent last,
        /// and the reply is cast to File.
        /// </summary>
        public static Connectivity.Proxies.Document.DocumentServiceProxy.File CheckoutFileForLifeCycleChange(Connectivity.Proxies.Utils.SecurityContext secCtxt, long folderId, long fileMasterId, string machine, string localPath, string comment, bool allowSync)
        {
            DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
            return (Connectivity.Proxies.Document.DocumentServiceProxy.File)GetSyncService(wse).CallMethod("CheckoutFileForLifeCycleChange", folderId, fileMasterId, machine, localPath, comment, allowSync);
        }

        #endregion
        #region Basic Search

        /// <summary>
        /// No arguments. The reply is cast straight to long[].
        /// </summary>
        public static long[] GetAllBasicSearchPropertyDefinitionIds(Connectivity.Proxies.Utils.SecurityContext secCtxt)
        {
            DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
            return (long[])GetSyncService(wse).CallMethod("GetAllBasicSearchPropertyDefinitionIds");
        }

        #endregion


        #region Design Visualization

        /// <summary>
        /// Three scalar arguments in the order fileId, attachFileId, attachSource. Nothing is
        /// returned.
        /// </summary>
        public static void AddDesignVisualizationFileAttachment(Connectivity.Proxies.Utils.SecurityContext secCtxt, long fileId, long attachFileId, string attachSource)
        {
            DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
            GetSyncService(wse).CallMethod("AddDesignVisualizationFileAttachment", fileId, attachFileId, attachSource); 
        }

        /// <summary>
        /// Sends a single file id with a DesignVisualizationAttachmentStatus value.
        /// </summary>
        public static void SetDesignVisualizationAttachmentStatusById(Connectivity.Proxies.Utils.SecurityContext secCtxt, long fileId, DocumentServiceProxy.DesignVisualizationAttachmentStatus status)
        {
            DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
            GetSyncService(wse).CallMethod("SetDesignVisualizationAttachmentStatusById", fileId, status); 
        }


        /// <summary>
        /// The long[] goes bare, and the reply is cast to FileAssocArray[].
        /// </summary>
        public static DocumentServiceProxy.FileAssocArray[] GetDesignVisualizationAttachmentsByFileMasterIds(Connectivity.Proxies.Utils.SecurityContext secCtxt, long[] fileMasterIds)
        {
            DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
            return (DocumentServiceProxy.FileAssocArray[])GetSyncService(wse).CallMethod("GetDesignVisualizationAttachmentsByFileMasterIds", fileMasterIds); 
        }
        #endregion

        #region Numbering Methods
        /// <summary>
        /// fieldInputs is a string[], but it is sent alongside numberingSchemeId, so C# builds the
        /// params list and the array stays a single argument.
        /// </summary>
        public static string GenerateFileNumber(Connectivity.Proxies.Utils.SecurityContext secCtxt, long numberingSchemeId, string[] fieldInputs)
        {
            DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
            return (string)GetSyncService(wse).CallMethod("GenerateFileNumber", numberingSchemeId, fieldInputs);
        }

        /// <summary>
        /// Two arrays, scheme ids and StringArray inputs, are sent as two arguments. The reply is
        /// cast to string[].
        /// </summary>
        public static string[] GenerateFileNumbers(Connectivity.Proxies.Utils.SecurityContext secCtxt, long[] numberingSchemeIds, DocumentServiceProxy.StringArray[] fieldInputs)
        {
            DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
            return (string[])GetSyncService(wse).CallMethod("GenerateFileNumbers", numberingSchemeIds, fieldInputs);
        }

        /// <summary>
        /// The long[] goes bare, and the reply is cast to NumSchm[].
        /// </summary>
        public static DocumentServiceProxy.NumSchm[] ActivateNumberingSchemes(Connectivity.Proxies.Utils.SecurityContext secCtxt, long[] numberingSchemeIds)
        {
            DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
            return (DocumentServiceProxy.NumSchm[])GetSyncService(wse).CallMethod("ActivateNumberingSchemes", numberingSchemeIds);

        }

        /// <summary>
        /// Same argument handling as ActivateNumberingSchemes, sent to the remote
        /// DeactivateNumberingSchemes.
        /// </summary>
        public static DocumentServiceProxy.NumSchm[] DeactivateNumberingSchemes(Connectivity.Proxies.Utils.SecurityContext secCtxt, long[] numberingSchemeIds)
        {
            DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
            return (DocumentServiceProxy.NumSchm[])GetSyncService(wse).CallMethod("DeactivateNumberingSchemes", numberingSchemeIds);
        }

        /// <summary>
        /// The remote AddNumberingScheme receives name, fields, toUpperCase, which differs from
        /// this signature's order of name, toUpperCase, fields.
        /// </summary>
        public static DocumentServiceProxy.NumSchm AddNumberingScheme(Connectivity.Proxies.Utils.SecurityContext secCtxt, string name, bool toUpperCase, DocumentServiceProxy.NumSchmField[] fields)
        {
            DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
            return (DocumentServiceProxy.NumSchm)GetSyncService(wse).CallMethod("AddNumberingScheme", name, fields, toUpperCase);
        }

        /// <summary>
        /// The remote call receives schemeId, name, fields, toUpperCase, again with fields before
        /// the flag.
        /// </summary>
        public static DocumentServiceProxy.NumSchm UpdateNumberingScheme(Connectivity.Proxies.Utils.SecurityContext secCtxt, long schemeId, string name, bool toUpperCase, DocumentServiceProxy.NumSchmField[] fields)
        {
            DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
            return (DocumentServiceProxy.NumSchm)GetSyncService(wse).CallMethod("UpdateNumberingScheme", schemeId, name, fields, toUpperCase);
        }

        /// <summary>
        /// Sends only the scheme id.
        /// </summary>
        public static void DeleteNumberingScheme(Connectivity.Proxies.Utils.SecurityContext secCtxt, long numberingSchemeId)
        {
            DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
            GetSyncService(wse).CallMethod("DeleteNumberingScheme", numberingSchemeId);
        }

        /// <summary>
        /// Sends the id to the remote DeleteNumberingSchemeUnconditional.
        /// </summary>
        public static void DeleteUnconditionalNumberingSceheme(Connectivity.Proxies.Utils.SecurityContext secCtxt, long numberingSchemeId)
        {
            DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
            GetSyncService(wse).CallMethod("DeleteNumberingSchemeUnconditional", numberingSchemeId);
        }

        /// <summary>
        /// Sends only the scheme id.
        /// </summary>
        public static void SetDefaultNumberingScheme(Connectivity.Proxies.Utils.SecurityContext secCtxt, long numberingSchemeId)
        {
            DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
            GetSyncService(wse).CallMethod("SetDefaultNumberingScheme", numberingSchemeId);
        }

        /// <summary>
        /// The NumSchmType value is sent to the remote GetNumberingSchemesByType, and the reply is
        /// cast to NumSchm[].
        /// </summary>
        public static DocumentServiceProxy.NumSchm[] GetNumberingSchemesBySchemeStatus(Connectivity.Proxies.Utils.SecurityContext secCtxt, DocumentServiceProxy.NumSchmType nst)
        {
            DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
            return (DocumentServiceProxy.NumSchm[])GetSyncService(wse).CallMethod("GetNumberingSchemesByType", nst);
        }
        #endregion

        #region Content Source methods

        /// <summary>
        /// The long[] goes bare, and the reply is cast straight to long[].
        /// </summary>
        public static long[] GetContentSourceIdsByFileIds(Connectivity.Proxies.Utils.SecurityContext secCtxt, long[] fileIterIds)
        {
            DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
            return (long[])GetSyncService(wse).CallMethod("GetContentSourceIdsByFileIds", fileIterIds);
        }

        #endregion

        #region Bulk file thresholding methods

        /// <summary>
        /// No arguments. The reply is cast to BlkThres.
        /// </summary>
        public static DocumentServiceProxy.BlkThres GetBulkFileThreshold(Connectivity.Proxies.Utils.SecurityContext secCtxt)
        {
            DocumentServiceProxy.DocumentServiceWse wse = GetService(secCtxt);
            return (DocumentServiceProxy.BlkThres)GetSyncService(wse).CallMethod("GetBulkFileThreshold");
        }
        #endregion
        #endregion
    }
}
