using System;
using System.Reflection;
using System.IO;

namespace JALVIREX.Common.Utils
{
    public class PathExtension
    {
        public static string GetExecutingAssemblyDirectory()
        {
            return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        }

        public static string GetExecutingAssemblyLocation()
        {
            return Assembly.GetExecutingAssembly().Location;
        }

        /// <summary>
        /// Never throws. On any failure it returns false with absPath empty.
        /// </summary>
        public static bool TryGetAbsolutePath(string rootPath, string path, out string absPath, bool isRootFileIncluded = true)
        {
            absPath = "";
            try
            {
                absPath = GetAbsolutePath(rootPath, path, isRootFileIncluded);
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        public static string GetAbsolutePath(string rootPath, string path, bool isRootFileIncluded = true)
        {
            if (String.IsNullOrWhiteSpace(path))
            {
                return String.Empty;
            }

            string retPath = path;
            if (path.EndsWith("..") || path.EndsWith(".") || path.EndsWith(@"\"))
            {
                throw new ArgumentException(string.Format(Resource.PathArgumentExceptionMessage, path), "path");
            }

            // If the path is Http address, will ignore rootPath
            Uri httpPath;
            // Only http and https URLs return unchanged. Other absolute URIs, including drive
            // paths parsed as file URIs, continue on.
            if (Uri.TryCreate(path, UriKind.Absolute, out httpPath))
            {
                if (httpPath.Scheme == Uri.UriSchemeHttp || httpPath.Scheme == Uri.UriSchemeHttps)
                {
                    return path;
                }
            }

            if (String.IsNullOrWhiteSpace(rootPath))
            {
                return path;
            }

            // When isRootFileIncluded is set, rootPath is a file and its folder is used:
            // "C:\a\b.cfg" gives "C:\a".
            var dir = isRootFileIncluded 
                    ? Path.GetDirectoryName(rootPath) 
                    : rootPath;   //Using directory path directly instead of taking directory name
            if (String.IsNullOrWhiteSpace(dir))
            {
                return path;
            }

            // A path counts as relative when full-path expansion changes it, ignoring case.
            // "sub\x" changes, "C:\a\x" does not.
            if (!path.Equals(Path.GetFullPath(path), StringComparison.InvariantCultureIgnoreCase))  // Not absolute path
            {
                string _path = Path.Combine(dir, path);

                // Rejects relative paths that climb above their starting folder. The check runs on
                // the combined path before normalisation.
                if (!ValidatePath(_path))
                {
                    throw new ArgumentException(string.Format(Resource.PathArgumentExceptionMessage, path), "path");
                }

                // For UNC paths every "\\" becomes "\\a\" while GetFullPath runs and is swapped
                // back afterwards, which gives the expansion an extra leading segment.
                retPath = _path.StartsWith(@"\\") ? Path.GetFullPath(_path.Replace(@"\\", @"\\a\")).Replace(@"\\a\", @"\\") : Path.GetFullPath(_path);
            }

            return retPath;
        }

        public static bool IsValidFilePath(string filePath, out string errMsg)
        {
            try
            {
                // Called only for its exceptions. The result is discarded.
                Path.GetFullPath(filePath);
            }
            catch(PathTooLongException)
            {
                //get full path will throw error when
                //- Path length is greater than the system-defined maximum length (248 characters) with trailing path characters.
                //- Path length is greater than the system-defined maximum length (260 characters) without trailing path characters.
                //- Path length is greater than the system-defined maximum length (32,767 characters).
                //for such situation we need to catch the error because it is valid.
            }
            catch (Exception ex)
            {
                errMsg = ex.Message;
                return false;
            }
            errMsg = string.Empty;
            return true;
        }

        private static bool ValidatePath(string path)
        {
            // "\.\" is dropped and "\\" becomes ':', so roots and UNC prefixes form tokens
            // containing ':' that are not counted. Example: "C:\a\..\..\b" gives tokens a, .., ..,
            // which is 1 name against 2 ups, so the result is false.
            string[] tokens = path.Replace(@"\.\", @"\").Replace(@"\\", @":").Split('\\');

            int nameCount = 0;
            int parentCount = 0;
            for (int i = 0; i < tokens.Length; i++)
            {
                if (!tokens[i].Contains(":"))
                {
                    if (tokens[i].Equals(@".."))
                    {
                        parentCount++;
                    }
                    else
                    {
                        nameCount++;
                    }
                    // Checked after every token, so "a\..\..\b" fails even though a name follows.
                    if (parentCount > nameCount)
                    {
                        //..\..\aaa
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// set environment to include the input path
        /// </summary>
        public static void SetEnvironmentPath(string path)
        {
            // Null or empty input is ignored.
            if (path == null || path.Length <= 0)
                return;

            string p = path;
            // Any path with an extension is taken as a file and its folder is used. A folder whose
            // name contains a dot is trimmed the same way.
            if (System.IO.Path.HasExtension(p))
            {
                p = System.IO.Path.GetDirectoryName(p);
            }

            if (System.IO.Directory.Exists(p))
            {
                string sysPath = Environment.GetEnvironmentVariable("PATH") ?? string.Empty;
                // A folder that already matches a whole entry, ignoring case, is not
                // added. Prepending gives it priority, and the change affects only this process.
                if (!Array.Exists(sysPath.Split(';'), e => e.Equals(p, StringComparison.OrdinalIgnoreCase)))
                {
                    Environment.SetEnvironmentVariable(
                        "PATH", p + ";" + sysPath);
                }
            }
        }
    }
}
