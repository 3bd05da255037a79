/*
 * Uploads a local folder tree to a WebDAV-style HTTP folder behind a modal progress dialog.
 * UploadLocalFolderToSharePoint lists every file and subfolder, totals the file sizes and hands a
 * PublishFilesProgressData to the dialog. The dialog's DoWork handler, OnDoWork, walks that list,
 * creating remote folders and PUTting files while UpdateProgressBar reports progress. Relative
 * paths the validator rejects are rewritten before upload, and per-item failures are gathered into
 * a dictionary keyed by relative path, which the caller receives once the dialog closes. Every
 * request goes through GetWebRequest, which accepts only http and https URLs.
 */
using Autodesk.DataManagement.Client.Framework.Forms;
using Autodesk.DataManagement.Client.Framework.Forms.Currency;
using Connectivity.Common;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Net;

namespace Connectivity.Explorer.SharePoint.Util
{
	class SharePointHelper
	{
		private const string ALL_WILDCARD = "*";

		/// <summary>
		/// Checks that the URL answers a HEAD request and that a PROPFIND reports it as a folder;
		/// an empty string is rejected just like null. Failures surface as exceptions from the web
		/// requests or as DirectoryNotFoundException.
		/// </summary>
		public static void ValidateCredentialsAndWebFolder(string sharePointFolder, ICredentials creds)
		{
			if (sharePointFolder == null || sharePointFolder.Length == 0)
			{
				throw new ArgumentNullException("sharePointFolder");
			}
			if (creds == null)
			{
				throw new ArgumentNullException("creds");
			}
			EnsureWebResourceExists(sharePointFolder, creds);
			if (!IsWebResourceAFolder(sharePointFolder, creds))
			{
				throw new DirectoryNotFoundException(sharePointFolder);
			}
		}

		/// <summary>
		/// Blocks until the dialog closes. It returns null when the dialog could not be built (the
		/// error is shown first), when every item uploaded, or when the user declined renaming;
		/// otherwise it returns the failures keyed by relative path.
		/// </summary>
		public static Dictionary<string, Exception> UploadLocalFolderToSharePoint(string localFolder, string sharePointFolder, ICredentials credentials)
		{
			if (localFolder == null || localFolder.Length == 0)
			{
				throw new ArgumentNullException("localFolder");
			}
			if (sharePointFolder == null || sharePointFolder.Length == 0)
			{
				throw new ArgumentNullException("sharePointFolder");
			}
			if (credentials == null)
			{
				throw new ArgumentNullException("credentials");
			}
			if (!Directory.Exists(localFolder))
			{
				throw new DirectoryNotFoundException(localFolder);
			}
			// This recursive listing is used only to total file sizes and counts, so
			// TotalFilesCount excludes folders.
			string[] files = Directory.GetFiles(localFolder, "*", SearchOption.AllDirectories);
			PublishFilesProgressData progressFormData = new PublishFilesProgressData();
			List<string> allFileAndFolders = new List<string>();
			// The list holds folders as well as files, each folder ahead of its contents, so
			// OnDoWork creates a remote folder before uploading into it.
			GetAllFileAndFolderNames(localFolder, ref allFileAndFolders);
			progressFormData.FilesToAdd = allFileAndFolders.ToArray();
			progressFormData.BaseLocalFolder = localFolder;
			progressFormData.SharePointFolder = sharePointFolder;
			progressFormData.Credentials = credentials;
			foreach (string path in files)
			{
				if (File.Exists(path))
				{
					FileInfo fileInfo = new FileInfo(path);
					progressFormData.TotalFilesSize += fileInfo.Length;
					progressFormData.TotalFilesCount++;
				}
			}
			CommonProgressDlg commonProgressDlg = null;
			try
			{
				commonProgressDlg = InitializeProgressBar(progressFormData);
			}
			catch (Exception ex)
			{
				Library.ShowError(ex, null);
				return null;
			}
			// ShowDialog runs OnDoWork, which InitializeProgressBar attached, and that handler
			// fills PublishProblems.
			commonProgressDlg.ShowDialog();
			return progressFormData.PublishProblems;
		}

		/// <summary>
		/// Depth-first: a level's files come first, then each subfolder followed at once by
		/// everything beneath it. A root with x.txt and folder d holding y.txt gives x.txt, d,
		/// d\y.txt.
		/// </summary>
		private static void GetAllFileAndFolderNames(string localFolder, ref List<string> allFileAndFolders)
		{
			allFileAndFolders.AddRange(Directory.GetFiles(localFolder, "*", SearchOption.TopDirectoryOnly));
			string[] directories = Directory.GetDirectories(localFolder, "*", SearchOption.TopDirectoryOnly);
			foreach (string directory in directories)
			{
				allFileAndFolders.Add(directory);
				GetAllFileAndFolderNames(directory, ref allFileAndFolders);
			}
		}

		/// <summary>
		/// Mirrors a folder recursively by PUTting each top-level file, then creating each
		/// subfolder and descending into it.
		/// </summary>
		private static void UploadFiles(string localFolder, string sharePointFolder, ICredentials credentials)
		{
			string[] files = Directory.GetFiles(localFolder, "*", SearchOption.TopDirectoryOnly);
			FileInfo fileInfo = null;
			foreach (string localFile in files)
			{
				fileInfo = new FileInfo(localFile);
				string url = Path.Combine(sharePointFolder, fileInfo.Name);
				UploadFile(url, localFile, credentials);
			}
			string[] directories = Directory.GetDirectories(localFolder, "*", SearchOption.TopDirectoryOnly);
			foreach (string localSubfolder in directories)
			{
				DirectoryInfo directoryInfo = new DirectoryInfo(localSubfolder);
				string webSubfolder = Path.Combine(sharePointFolder, directoryInfo.Name);
				CreateWebFolder(webSubfolder, credentials);
				UploadFiles(localSubfolder, webSubfolder, credentials);
			}
		}

		/// <summary>
		/// Any failure propagates, including an error status, which HttpWebRequest raises as
		/// WebException. The response is closed so the connection is released.
		/// </summary>
		private static void EnsureWebResourceExists(string url, ICredentials creds)
		{
			WebRequest webRequest = GetWebRequest(url, "HEAD", creds);
			webRequest.GetResponse().Close();
		}

		private static bool IsWebResourceAFolder(string url, ICredentials creds)
		{
			WebRequest webRequest = GetWebRequest(url, "PROPFIND", creds);
			// Depth 0 limits the PROPFIND to the resource itself, and the request has no body, so
			// ContentLength is 0.
			webRequest.Headers.Add("Depth:0");
			webRequest.ContentLength = 0L;
			string response = new StreamReader(webRequest.GetResponse().GetResponseStream()).ReadToEnd();
			// The resource counts as a folder if the text contains either of two property markers;
			// this is a substring match, not an XML parse.
			return response.Contains("<D:isFolder>t</D:isFolder>") || response.Contains("<a:iscollection b:dt=\"boolean\">1</a:iscollection>");
		}

		private static void UploadFile(string url, string localFile, ICredentials creds)
		{
			WebClient webClient = new WebClient();
			webClient.Credentials = creds;
			webClient.UploadFile(url, "PUT", localFile);
		}

		/// <summary>
		/// Any failure of the HEAD probe, not only a missing resource, leads to an MKCOL; an
		/// existing folder passes the probe, so nothing is created for it.
		/// </summary>
		private static void CreateWebFolder(string url, ICredentials creds)
		{
			try
			{
				EnsureWebResourceExists(url, creds);
				return;
			}
			catch
			{
			}
			WebRequest webRequest = GetWebRequest(url, "MKCOL", creds);
			webRequest.GetResponse().Close();
		}

		private static WebRequest GetWebRequest(string url, string method, ICredentials creds)
		{
			Uri uri = new Uri(url);
			// Non-HTTP schemes such as file are rejected before any request is made.
			if (Uri.UriSchemeHttp != uri.Scheme && Uri.UriSchemeHttps != uri.Scheme)
			{
				throw new ArgumentOutOfRangeException("url", url);
			}
			HttpWebRequest httpWebRequest = WebRequest.Create(uri) as HttpWebRequest;
			// Redirects are not followed, and PreAuthenticate lets later requests to the same URI
			// space send credentials without waiting for a challenge.
			httpWebRequest.AllowAutoRedirect = false;
			httpWebRequest.Method = method;
			httpWebRequest.Credentials = creds;
			httpWebRequest.PreAuthenticate = true;
			return httpWebRequest;
		}

		private static CommonProgressDlg InitializeProgressBar(PublishFilesProgressData progressFormData)
		{
			// The initial title shows 0 percent and 0 of TotalFilesCount files.
			string commandTitle = string.Format(Resource.uploadProgressBarTitle, 0, 0, progressFormData.TotalFilesCount);
			string progressBarLabel = string.Format(Resource.uploadProgressBarLabel1, "");
			string progressBarTotalSize = string.Format(Resource.downAndUploadProgressBarTotalSizeLabel, Utilities.GenerateProgressBarTotalSizeString(progressFormData.TotalFilesSize));
			string progressBarLabel2 = Resource.uploadProgressBarLabel3;
			CommonProgressDlg commonProgressDlg = new CommonProgressDlg(commandTitle, progressBarLabel, progressBarTotalSize, progressBarLabel2);
			// The form is stored back into the data so OnDoWork and UpdateProgressBar can read
			// CancellationPending and report progress through it.
			progressFormData.m_progressForm = commonProgressDlg;
			commonProgressDlg.Argument = progressFormData;
			commonProgressDlg.DoWork += OnDoWork;
			return commonProgressDlg;
		}

		private static void OnDoWork(object sender, DoWorkEventArgs e)
		{
			PublishFilesProgressData publishFilesProgressData = e.Argument as PublishFilesProgressData;
			Dictionary<string, Exception> problems = new Dictionary<string, Exception>();
			string relativePath = string.Empty;
			// Pre-check on full local paths: at the first name that fails validation the user is
			// asked once. Any answer other than Yes ends the work before anything is uploaded,
			// leaving PublishProblems null.
			foreach (string localPath in publishFilesProgressData.FilesToAdd)
			{
				if (!ValidateFolderOrFileName(localPath))
				{
					if (Library.GetAnswer(PublishToSharePointCommand.CONFIRM_AUTORENAME_INVALID_FILENAME_PROMPT, (object[])null, (PromptSyncContext)null) != PromptAnswer.Yes)
					{
						return;
					}
					break;
				}
			}
			foreach (string localPath in publishFilesProgressData.FilesToAdd)
			{
				// Strips the base folder and its separator, so "C:\pub\a\b.txt" under "C:\pub" (or
				// "C:\pub\") becomes "a\b.txt"; this relative path is both the server path and the error key.
				relativePath = localPath.Substring(publishFilesProgressData.BaseLocalFolder.Length).TrimStart(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
				// Only names that fail validation are rewritten, so a name with none of the
				// rejected characters and no leading dot is sent unchanged.
				if (!ValidateFolderOrFileName(relativePath))
				{
					relativePath = ReplaceInvalidCharacters(relativePath);
				}
				try
				{
					// Cancellation is checked before each item; items already handled stay on the
					// server, and problems recorded so far are still returned.
					if (((IBaseProgressStatus)publishFilesProgressData.m_progressForm).CancellationPending)
					{
						publishFilesProgressData.FormResult = false;
						e.Result = -1;
						break;
					}
					if (Directory.Exists(localPath))
					{
						// Folders do not advance the progress bar, because only files were
						// counted.
						CreateWebFolder(Path.Combine(publishFilesProgressData.SharePointFolder, relativePath), publishFilesProgressData.Credentials);
						continue;
					}
					if (File.Exists(localPath))
					{
						FileInfo fileInfo = new FileInfo(localPath);
						long fileLength = fileInfo.Length;
						try
						{
							UploadFile(Path.Combine(publishFilesProgressData.SharePointFolder, relativePath), localPath, publishFilesProgressData.Credentials);
						}
						finally
						{
							// This runs in finally, so a failed upload still advances the count
							// and percentage before its exception reaches the catch below.
							UpdateProgressBar(publishFilesProgressData, fileLength, fileInfo.Name);
						}
					}
				}
				catch (Exception ex)
				{
					// One failure does not stop the loop; the exception is recorded under the
					// possibly renamed relative path.
					problems.Add(relativePath, ex);
				}
			}
			// An empty dictionary becomes null, so the caller only has to test for null.
			if (problems.Count == 0)
			{
				publishFilesProgressData.PublishProblems = null;
			}
			else
			{
				publishFilesProgressData.PublishProblems = problems;
			}
		}

		private static void UpdateProgressBar(PublishFilesProgressData progressData, long fileLength, string fileName)
		{
			progressData.CurrFilesCount++;
			progressData.AddedFilesSize += fileLength;
			// When the total size is zero, as with only empty files, progress reads 100; otherwise
			// it is an integer percent, so 250 of 1000 bytes gives 25.
			int percent = 100;
			if (progressData.TotalFilesSize > 0L)
			{
				percent = (int)(progressData.AddedFilesSize * 100L / progressData.TotalFilesSize);
			}
			string commandTitle = string.Format(Resource.uploadProgressBarTitle, percent, progressData.CurrFilesCount, progressData.TotalFilesCount);
			string progressBarLabel = string.Format(Resource.uploadProgressBarLabel1, fileName);
			string progressBarTotalSize = string.Format(Resource.downAndUploadProgressBarTotalSizeLabel, Utilities.GenerateProgressBarTotalSizeString(progressData.TotalFilesSize));
			string progressBarLabel2 = Resource.uploadProgressBarLabel3;
			progressData.m_progressForm.ReportProgress(percent, commandTitle, progressBarLabel, progressBarTotalSize, progressBarLabel2);
		}

		/// <summary>
		/// Rejects an empty name, any of seven listed characters anywhere in the path, and a final
		/// segment that starts with a dot. Underscore is in the list, so any name containing one
		/// goes through ReplaceInvalidCharacters.
		/// </summary>
		private static bool ValidateFolderOrFileName(string itemName)
		{
			bool result = true;
			if (itemName == string.Empty)
			{
				return false;
			}
			char[] invalidChars = new char[7]
			{
				'#',
				'~',
				'%',
				'&',
				'{',
				'}',
				'_'
			};
			if (itemName.IndexOfAny(invalidChars) != -1)
			{
				result = false;
			}
			FileInfo fileInfo = new FileInfo(itemName);
			if (fileInfo.Name.StartsWith("."))
			{
				result = false;
			}
			return result;
		}

		private static string ReplaceInvalidCharacters(string itemName)
		{
			string result = string.Empty;
			if (itemName == string.Empty)
			{
				return result;
			}
			Dictionary<string, string> replacements = new Dictionary<string, string>();
			replacements.Add("#", "_a");
			replacements.Add("~", "_b");
			replacements.Add("%", "_c");
			replacements.Add("&", "_d");
			replacements.Add("{", "_e");
			replacements.Add("}", "_f");
			// Underscores are doubled before the other replacements run, so the underscores those
			// replacements insert are not doubled again: "a_b#c.txt" becomes "a__b#c.txt", then
			// "a__b_ac.txt".
			result = itemName.Replace("_", "__");
			foreach (KeyValuePair<string, string> item in replacements)
			{
				result = result.Replace(item.Key, item.Value);
			}
			FileInfo fileInfo = new FileInfo(result);
			// A leading dot on the final segment becomes an underscore, so "d\.cfg" becomes
			// "d\_cfg". LastIndexOf targets the final segment even when the same text appears
			// earlier in the path.
			if (fileInfo.Name.StartsWith("."))
			{
				string newName = fileInfo.Name.Remove(0, 1);
				newName = newName.Insert(0, "_");
				result = result.Remove(result.LastIndexOf(fileInfo.Name), fileInfo.Name.Length) + newName;
			}
			return result;
		}

		/// <summary>
		/// Carries inputs, running totals and results between UploadLocalFolderToSharePoint,
		/// OnDoWork and UpdateProgressBar. Totals are set before the dialog opens; the counters and
		/// PublishProblems are written while the work runs.
		/// </summary>
		private class PublishFilesProgressData
		{
			public ICommonProgressReporter m_progressForm;
			public string[] FilesToAdd;
			public int TotalFilesCount;
			public long TotalFilesSize;
			public long AddedFilesSize;
			public int CurrFilesCount;
			public Dictionary<string, Exception> PublishProblems;
			public ICredentials Credentials;
			/// <summary>
			/// Stays true unless OnDoWork sees a cancellation request.
			/// </summary>
			public bool FormResult = true;
			public string SharePointFolder = string.Empty;
			public string BaseLocalFolder = string.Empty;
		}
	}
}
