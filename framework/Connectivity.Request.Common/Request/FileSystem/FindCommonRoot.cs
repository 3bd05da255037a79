/*
 * Reduces each path to its folder (a null folder becomes empty), splits the folders on both
 * separator characters and keeps the leading parts that every folder shares, compared without
 * regard to case. The kept parts are joined with the platform separator. For C:\a\b\x.dwg and
 * C:\a\c\y.dwg the parts are C:, a, b and C:, a, c, so the result is C:\a\, or C:\a when trimming.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Connectivity.Request.Runtime;

namespace Connectivity.Request.Common.Request.FileSystem
{
    /// <summary>
    /// The deepest folder that holds every one of the files (compared without regard to case);
    /// empty when they share none.
    /// </summary>
    public class FindCommonRoot : RequestBase
    {
        private readonly List<string> m_filePaths;
        private readonly bool m_trimTrailingSeparator;

        public FindCommonRoot(List<string> filePaths, bool trimTrailingDirectorySeparatorChar)
        {
            m_filePaths = filePaths;
            m_trimTrailingSeparator = trimTrailingDirectorySeparatorChar;
        }

        public string Result { get; private set; }

        public override void Execute(RequestContext context)
        {
            char[] separators = { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar };
            List<string[]> folders = m_filePaths
                .Select(p => Path.GetDirectoryName(p) ?? string.Empty)
                .Select(f => f.Split(separators))
                .ToList();
            var common = new List<string>();
            // Stops at the end of the shortest folder; with no paths the loop never runs and the
            // result is empty.
            for (int i = 0; folders.Count > 0 && folders.All(f => f.Length > i); i++)
            {
                // The spelling kept is the first path's.
                string part = folders[0][i];
                if (!folders.All(f => string.Equals(f[i], part, StringComparison.OrdinalIgnoreCase)))
                    break;
                common.Add(part);
            }
            string root = string.Join(Path.DirectorySeparatorChar.ToString(), common);
            if (root.Length > 0 && !m_trimTrailingSeparator)
                root += Path.DirectorySeparatorChar;
            Result = root;
        }
    }
}
