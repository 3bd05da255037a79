/*
 * Reads the application settings that shape the transmittal report: where its template lives and
 * how file paths are written into it. GetDefaultTemplatePath classifies the
 * FileTransmittalReportTemplate setting as either a vault path or a local path. GetFilePath
 * formats a file's location using IsFullPath, which reads ShowFullPathInTransmittalReport.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework;
using Connectivity.Application.VaultBase;
using Connectivity.Common;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;
using Connectivity.Request.Common;
using Connectivity.Request.Document;
using Connectivity.Request.Foundation;
using Connectivity.Request.Runtime;
using Connectivity.Services.Document;
using Connectivity.Services.Foundation;
using Connectivity.Services.Job;
using Autodesk.DataManagement.Client.Framework.Library;

namespace Connectivity.Explorer.DocumentPS
{
    static class TransmittalReportUtils
    {
        public static TemplatePath GetDefaultTemplatePath()
        {
            TemplatePath defaultTemplatePath = new TemplatePath();
            defaultTemplatePath.PathType = TemplatePathType.LocalPath;

            string path = System.Configuration.ConfigurationManager.AppSettings["FileTransmittalReportTemplate"];
            // A missing or empty setting yields a local path holding an empty string, not null.
            if (string.IsNullOrEmpty(path))
            {
                defaultTemplatePath.Path = string.Empty;
            }
            else if (path.StartsWith("$"))
            {
                // A leading "$" marks a vault path, which is kept exactly as written.
                defaultTemplatePath.Path = path;
                defaultTemplatePath.PathType = TemplatePathType.VaultPath;
            }
            else
            {
                defaultTemplatePath.PathType = TemplatePathType.LocalPath;
                // On Windows VolumeSeparatorChar is ':'. So "C:\T\r.xml" is used as it stands,
                // while "Templates\r.xml" is combined with the application's startup folder.
                if (path.Contains(Path.VolumeSeparatorChar))
                {
                    defaultTemplatePath.Path = path;
                }
                else
                {
                    defaultTemplatePath.Path = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, path);
                }
            }

            return defaultTemplatePath;
        }

        /// <summary>
        /// Get file path
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        public static string GetFilePath(Connectivity.Services.Document.File file)
        {
            if (file == null)
            {
                return null;
            }
            // Only the first parent folder is used, so ParentFolders must hold at least one entry.
            // With the full-path setting off, a file "A.ipt" in folder "Designs" becomes
            // "./Designs/A.ipt". With it on, the folder's FullName replaces "./Designs".
            string txtFileInteralMark = "." + Path.AltDirectorySeparatorChar;
            string filePath = IsFullPath ? file.ParentFolders[0].FullName : txtFileInteralMark + file.ParentFolders[0].Name;
            return filePath + Path.AltDirectorySeparatorChar + file.Name;
        }

        /// <summary>
        /// Gets a value indicating whether this instance is full path.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is full path; otherwise, <c>false</c>.
        /// </value>
        private static bool IsFullPath
        {
            get
            {
                // As with AppendReportToPackage, only an exact "1" turns full paths on. A missing
                // setting or any other value gives the relative "./" form.
                bool isshow = true;

                string showpath = System.Configuration.ConfigurationManager.AppSettings["ShowFullPathInTransmittalReport"];
                if (showpath == null)
                    isshow = false;
                else if (showpath == "0")
                    isshow = false;
                else if (showpath == "1")
                    isshow = true;
                else
                    isshow = false;
                return isshow;
            }
        }
    }
}
