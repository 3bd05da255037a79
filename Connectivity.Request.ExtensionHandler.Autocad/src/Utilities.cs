/*
 * Extends the Inventor handler utilities with a relative path builder and with checks for whether
 * a drawing's child dependencies include links to Synergy Inventor content.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using Connectivity.Request.Runtime;
using Connectivity.Request.Common.Internal.Utils;
using Connectivity.Request.Document.Shared.Utils;
using Connectivity.Request.Document.Currency.ExtensionHandler;

namespace Connectivity.Request.ExtensionHandler.Autocad.Internal
{
    /// <summary> The Inventor handlers' utilities (project files of drawings with Inventor views), with the drawing handlers' own. </summary>
    public class Utilities : Inventor.Internal.Utilities
    {
        public Utilities(RequestContext rContext)
            : base(rContext)
        {
        }

        /// <summary> Whether the drawing links files of an embedded Inventor drawing, at any level, hidden ones included. </summary>
        public static bool FileHasSynergyInvReferences(RequestContext rContext, Services.Document.FileVersion fileVersion, bool getLatest, bool releasedBiased)
        {
            return FileHasSynergyInvReferences(rContext, fileVersion, getLatest, releasedBiased, true, Services.Document.File.Attributes.Hidden);
        }

        /// <summary>
        /// Splits both paths on Path.DirectorySeparatorChar only, skips the leading segments that
        /// match ignoring case, adds one .. for each remaining fromDir segment, then appends the
        /// rest of toPath. For example, fromDir C:\a\b and toPath C:\a\c\d.dwg share two segments,
        /// which gives ..\c\d.dwg, while fromDir C:\a gives .\c\d.dwg. A null input returns an
        /// empty string.
        /// </summary>
        public static string FindRelativePath(string fromDir, string toPath)
        {
            if (fromDir == null || toPath == null) return string.Empty;
            // This equality test is case-sensitive, unlike the segment comparison below, and
            // returns the current folder with a trailing separator.
            if (fromDir == toPath) return $".{Path.DirectorySeparatorChar}";

            string[] fromDirs = fromDir.Split(Path.DirectorySeparatorChar);
            string[] toDirs = toPath.Split(Path.DirectorySeparatorChar);

            if (fromDirs.Length == 0 || toDirs.Length == 0) return string.Empty;

            int size = fromDirs.Length < toDirs.Length ? fromDirs.Length : toDirs.Length;

            int index;
            for (index = 0; index < size; index++)
                if (string.Compare(fromDirs[index], toDirs[index], true) != 0)
                    break;

            var relativePath = new StringBuilder(1024);
            for (int levelsToNavigateUp = fromDirs.Length - index, i = 0; i < levelsToNavigateUp; i++)
            {
                if (i == 0)
                {
                    relativePath.Append("..");
                }
                else
                {
                    relativePath.Append($"{Path.DirectorySeparatorChar}..");
                }
            }

            // No levels to climb means toPath lies under fromDir, so the result starts from the
            // current folder.
            if (relativePath.Length == 0)
                relativePath.Append(".");

            // now I have the '../' lets add the next folder
            for (int i = index; i < toDirs.Length; i++)
            {
                relativePath.Append($"{Path.DirectorySeparatorChar}{toDirs[i]}");
            }                                 
            
            return relativePath.ToString();
        }        
        
        /// <summary>
        /// Reads the child dependencies with the given recursion, latest-version, attribute and
        /// released-biased settings. Returns true at the first one whose LinkType is AutoCAD,
        /// ignoring case, and whose RefId starts with SYN_INV:; a null RefId is passed over, and no
        /// match or no dependencies gives false.
        /// </summary>
        public static bool FileHasSynergyInvReferences(RequestContext rContext, Services.Document.FileVersion fileVersion,  bool getLatest, bool releasedBiased, bool recurse, Services.Document.File.Attributes fileAttrib)
        {
            // gets the child dependancies of the fileVersion passed in
            var fileUtils = new Connectivity.Request.Document.Shared.Utils.FileUtils(rContext);
            var dependencies = fileUtils.GetChildDependencies(fileVersion, recurse, getLatest, fileAttrib, releasedBiased);
            foreach (var child in dependencies)
            {
                if (string.Compare(child.LinkType, "AutoCAD", true) == 0 && child.RefId != null && child.RefId.StartsWith("SYN_INV:"))
                    return true;
            }
            return false;
        }
    }

}
