/*
 * Computes a project file's virtual cone of influence. It downloads the project into a fresh
 * temporary directory, lets Apprentice load it to report its workspace, and then rewrites that
 * local path into the caller's virtual path. The request context given at construction is
 * required, and each call builds its folder and file helpers from it.
 */
using Connectivity.Request.Common.Internal.Utils;
using Connectivity.Request.Document.Currency;
using Connectivity.Request.Runtime;
using Connectivity.Request.Util;
using Apprentice = Connectivity.Request.Util.Apprentice;
using Connectivity.Services.Document;
using System;
using System.IO;

namespace Connectivity.Request.ExtensionHandler.Inventor.Internal
{
	internal class InventorProjectFileUtils
	{
		RequestContext m_rContext;

		internal InventorProjectFileUtils(RequestContext rContext)
		{
			if (rContext == null)
			{
				throw new Exception("RequestContext cannot be null");
			}

			m_rContext = rContext;
		}

		/// <summary>
		/// Calculate a virtual COI for the passed in project file.
		/// </summary>
		internal string CalculateVirtualConeOfInfluence(FileVersion projFile,
            string projVirtualPath)
		{
			FolderUtils folderUtils = new FolderUtils(m_rContext);
			Document.Shared.Utils.FileUtils fileUtils = new Document.Shared.Utils.FileUtils(m_rContext);

		 	// A new GUID names the directory so that separate calls do not share or overwrite each
		 	// other's download.
		 	DirectoryInfo tempProjectFileDir = folderUtils.GetTemporaryDirectory(Guid.NewGuid().ToString());
			string localProjPath = tempProjectFileDir.FullName + Path.DirectorySeparatorChar + projFile.Name;
			string projWorkspace = string.Empty;
			FileResolutionSettings resolveSettings = new FileResolutionSettings();
			// Only the project file itself is fetched, and reference resolution is skipped.
			resolveSettings.IgnoreResolve = true;

			fileUtils.DownloadFileVersion(projFile, localProjPath, true, resolveSettings);
			using (Apprentice.Apprentice temp = new Apprentice.Apprentice())
			{
				temp.ProjectFile = localProjPath;
				projWorkspace = temp.Workspace;
			}

			// Example: temp dir C:\Temp\abc, workspace C:\Temp\abc\Work and virtual path
			// $/Designs/ give $/Designs\Work, and then $/Designs/Work. TrimEnd prevents a doubled
			// separator. A workspace outside the temp dir only has its separators changed.
			string cleanProjCOI = projWorkspace.Replace(tempProjectFileDir.FullName, projVirtualPath.TrimEnd(Path.AltDirectorySeparatorChar)).Replace(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);

			// Cleanup happens after the rewrite, which needs only the directory's name and not its
			// contents.
			folderUtils.DeleteDirectory(tempProjectFileDir);

			return cleanProjCOI;
		}
	}
}
