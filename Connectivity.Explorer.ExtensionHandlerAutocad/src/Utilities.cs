/*
 * Builds relative paths between directory strings and finds files that reach Inventor content
 * through AutoCAD links. GetAdditionalFiles checks each file with FileHasSynergyInvReferences. For
 * each match, it hands the file and one shared dictionary to an Inventor helper that fills that
 * dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SDKFileVersion = Autodesk.Connectivity.WebServices.File;
using Connectivity.Services.Document;

namespace Connectivity.Explorer.ExtensionHandlerAutocad
{
    using System.IO;
    
    public class Utilities
    {
        #region Constants
        public const string 
            ACAD_LINK_TYPE = "AutoCAD",
            SYNERGY_INVENTOR_REFID_PREFIX = "SYN_INV:"
        ;
        #endregion

        #region Methods
        /// <summary>
        /// Splits both paths on the separator and counts the leading segments that match, ignoring
        /// case. It then emits one ".." for each leftover segment of fromDir, followed by the
        /// leftover segments of toPath.
        /// </summary>
        public static string FindRelativePath(string fromDir, string toPath)
        {
            if (fromDir == null || toPath == null)
            {
                return string.Empty;
            }

            // The comparison here is case-sensitive, unlike the segment match below.
            if (fromDir == toPath)
            {
                return $".{Path.DirectorySeparatorChar}";
            }

            string[] parts1 = fromDir.Split(Path.DirectorySeparatorChar);
            string[] parts2 = toPath.Split(Path.DirectorySeparatorChar);

            if (parts1.Length == 0 || parts2.Length == 0)
            {
                return string.Empty;
            }

            int last_common_pos;
            int common_len = parts1.Length < parts2.Length ? parts1.Length : parts2.Length;
            // The loop has an empty body and stops at the first mismatch, so last_common_pos ends
            // as the count of shared leading segments.
            for (last_common_pos = 0; (last_common_pos < common_len) && (String.Compare(parts1[last_common_pos], parts2[last_common_pos], true) == 0); last_common_pos++) ;

            StringBuilder relativePath = new StringBuilder(1024);

            // For example, from "C:\a\b" to "C:\a\c\d" the paths share 2 segments, so this emits
            // one "..", and the loop below adds "\c\d", giving "..\c\d".
            for (int i = parts1.Length - last_common_pos; i > 0; i--)
            {
                if (0 == (parts1.Length - last_common_pos - i))
                    relativePath.Append("..");
                else
                    relativePath.AppendFormat("{0}..", Path.DirectorySeparatorChar);
            }

            // With no leftover fromDir segments, start from ".": "C:\a" to "C:\a\b" gives ".\b".
            if (relativePath.Length == 0)
                relativePath.Append(".");

            for (int i = last_common_pos; i < parts2.Length; i++)
                relativePath.AppendFormat("{0}{1}", Path.DirectorySeparatorChar, parts2[i]);

            return relativePath.ToString();
        }

        // Get the additional files objects, primarily for Synergy (Inventor)
        public static Dictionary<FileVersion, List<FileVersion>> GetAdditionalFiles(List<FileVersion> files)
        {
            // The same map goes to the Inventor helper on every match, so entries from all
            // matching files collect here.
            Dictionary<FileVersion, List<FileVersion>> filesToProjectFiles = new Dictionary<FileVersion, List<FileVersion>>();

            // For selected files, find attached Synergy(Inventor) files with links to Inventor
            foreach (FileVersion file in files)
            {
                if (FileHasSynergyInvReferences(file, Connectivity.Services.Document.File.Attributes.None))
                {
                    Explorer.ExtensionHandlerInventor.Utilities.PopulateFilesToProjectFilesMap(file, filesToProjectFiles);
                }
            }

            return filesToProjectFiles;
        }

        // An additional file could contain a reference to an Inventor file
        // Need to check the reference id of the link in this case
        public static bool FileHasSynergyInvReferences(FileVersion fileVersion, Connectivity.Services.Document.File.Attributes fileAttrib)
        {
            // Returns true at the first child dependency whose link type equals "AutoCAD"
            // (ignoring case) and whose non-null reference id starts with the prefix. With no such
            // child, it returns false.
            var childDepDict = Document.RequestWrapper.GetChildDependenciesRequestWrapper(fileVersion, fileAttrib);

            foreach (FileVersion.Dependency child in childDepDict)
            {
                if (String.Compare(child.LinkType, ACAD_LINK_TYPE, true) == 0
                    && child.RefId != null
                    && child.RefId.StartsWith(SYNERGY_INVENTOR_REFID_PREFIX))
                {
                    return true;
                }
            }

            return false;
        }
        #endregion
    }
}
