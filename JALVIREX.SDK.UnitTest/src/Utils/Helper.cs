/*
 * Test helpers that read and write XML through XmlSerializer, turn lists of string key/value pairs
 * into dictionaries, convert between relative and absolute paths, back up files and folders, wait
 * for or kill processes, read the Windows product name and filter file properties by data type.
 * ConvertKVPairToDict resolves two path-valued keys through GetAbsolutePath. The backup methods
 * build a "_Copy" path and pass it to CopyFile, CopyFileAsAdmin or CopyDirectory. CopyFileAsAdmin
 * and DisposeProcess run their work as elevated cmd.exe commands through ExecuteCommandAsAdmin,
 * which waits for each command and hides any error. CheckDocker ends the calling test as
 * inconclusive when the environment does not match.
 */
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;
using JALVIREX.SDK.UnitTest.DataType;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using FileProperties = JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties;

namespace JALVIREX.SDK.UnitTest.Utils
{
    public static class Helper
    {
        public static T ReadXml<T>(string path) where T : class, ISerializable
        {
            XmlSerializer deserializer = new XmlSerializer(typeof(T));
            using (StreamReader reader = new StreamReader(path))
            {
                // The serializer is built for T, so the cast only protects the return type. A
                // missing file or bad XML throws here instead of returning null.
                return deserializer.Deserialize(reader) as T;
            }
        }

        public static bool TryReadXml<T>(string path, out T outputObj) where T : class, ISerializable
        {
            outputObj = null;
            XmlSerializer deserializer = new XmlSerializer(typeof(T));

            // CloseInput makes disposing the XmlReader also close the FileStream from
            // File.OpenRead. A missing file still throws, because the open happens outside the try
            // block.
            using (XmlReader reader = XmlReader.Create(File.OpenRead(path), new XmlReaderSettings { CloseInput = true }))
            {
                // A root element that does not match T's XML type gives false without attempting a
                // read.
                if (!deserializer.CanDeserialize(reader))
                {
                    return false;
                }

                try
                {
                    outputObj = deserializer.Deserialize(reader) as T;
                    return true;
                }
                catch(InvalidOperationException)
                {
                    return false;
                }
            }
        }

        public static Dictionary<string, string> ConvertKVPairToDict(this List<SerializableKeyValuePair<string, string>> list)
        {
            var dict = new Dictionary<string, string>();

            foreach ( var pair in list)
            {
                string existingObj;
                // With duplicate keys the first pair wins and later values are dropped silently. A
                // null key throws from TryGetValue.
                if (!dict.TryGetValue(pair.Key, out existingObj))
                {
                    dict.Add(pair.Key, pair.Value);
                }
            }

            var filePathFieldList = new List<string>();
            filePathFieldList.Add("Inventor.ProjectFile");
            filePathFieldList.Add("AutoCAD.SearchPaths");

            foreach (var fieldName in filePathFieldList)
            {
                string filePathStr = null;
                if ( dict.TryGetValue(fieldName, out filePathStr) )
                {
                    // The base directory goes four levels above the current directory, because
                    // GetAbsolutePath strips one more segment with GetDirectoryName. For a current
                    // directory C:\a\b\c\d\e, GetParent gives C:\a\b\c\d, the two Parent calls
                    // give C:\a\b, and the relative value "x\p.ipj" becomes C:\a\x\p.ipj. A
                    // current directory too near the drive root makes Parent null and throws.
                    string filePathAbsPath = GetAbsolutePath(Directory.GetParent(Directory.GetCurrentDirectory()).Parent.Parent.FullName, filePathStr);
                    dict[fieldName] = filePathAbsPath;
                }
            }

            return dict;
        }

        public static void WriteToXml<T>(this T ObjectToXml, string fileName) where T : class, ISerializable
        {
            XmlSerializer serializer = new XmlSerializer(typeof(T));

            // File.CreateText overwrites an existing file of that name.
            using (TextWriter textWriter = File.CreateText(fileName))
            {
                serializer.Serialize(textWriter, ObjectToXml as T);
            }
        }

        /// <param name="convertToAbsolutePath">If false, the input path was explicitly set as the absolute path</param>
        public static string GetAbsolutePath(string rootDirectory, string path, bool convertToAbsolutePath = true)
        {
            // When the flag is false, the path comes back exactly as given, even if it is null or
            // blank.
            if (!convertToAbsolutePath)
            {
                return path;
            }

            if (string.IsNullOrWhiteSpace(path))
            {
                return string.Empty;
            }

            string absPath = path;
            // A path counts as absolute only when GetFullPath returns it unchanged, ignoring case.
            // An absolute path containing ".." or "/" still goes down the combine branch, where
            // Path.Combine keeps the rooted path, so it comes back normalized.
            if (!path.Equals(Path.GetFullPath(path), StringComparison.InvariantCultureIgnoreCase))
            {
                // The last segment of rootDirectory is dropped, so root C:\work\proj with "data\x"
                // gives C:\work\data\x. A root with a trailing backslash, C:\work\proj\, keeps
                // proj and gives C:\work\proj\data\x.
                absPath = Path.GetFullPath(Path.Combine(Path.GetFullPath(Path.GetDirectoryName(rootDirectory)), path));
            }

            return absPath;
        }

        /// <summary>
        /// Get the relative path from the task directory
        /// </summary>
        public static string GetRelativePath(string mainDir, string fullFilePath)
        {
            // The trailing backslash lets the loop below treat the last folder of mainDir as a
            // complete segment.
            if (!mainDir.EndsWith(@"\"))
                mainDir += @"\";

            // Holds the length of the longest backslash-terminated prefix that both paths share,
            // compared without regard to case. It stays -1 if no such prefix exists.
            int lastNameterLength = -1;
            int index = mainDir.IndexOf('\\');
            int level = 0;
            // For mainDir C:\a\b\ and file C:\a\c\f.txt, the prefixes "C:\" and "C:\a\" match,
            // giving length 5 and level 2. The prefix "C:\a\b\" then differs and ends the loop.
            while (index >= 0)
            {
                index++;
                if (String.Compare(mainDir, 0, fullFilePath, 0, index, true) != 0)
                {
                    break;
                }
                lastNameterLength = index;
                index = mainDir.IndexOf('\\', index);
                level++;
            }
            // When only the drive root is shared, or the drives differ, the length is at most 3
            // and the full path comes back unchanged.
            if (lastNameterLength > 3 && level >= 2)
            {
                fullFilePath = fullFilePath.Substring(lastNameterLength);

                // Adds one "..\" for each mainDir segment after the shared prefix. The example
                // becomes "..\c\f.txt", and a file directly inside mainDir becomes just its file
                // name.
                index = mainDir.IndexOf(@"\", lastNameterLength);
                while (index >= 0)
                {
                    fullFilePath = @"..\" + fullFilePath;
                    index = mainDir.IndexOf(@"\", index + 1);
                }
            }
            return fullFilePath;
        }

        public static string BackupFile(string path)
        {
            string extension = Path.GetExtension(path);
            // The copy sits next to the original, so C:\t\model.ipt backs up to
            // C:\t\model_Copy.ipt. An earlier backup with that name is overwritten.
            string backupPath = $"{Path.GetDirectoryName(path)}\\{Path.GetFileNameWithoutExtension(path)}_Copy{extension}";

            CopyFile(path, backupPath);
            return backupPath;
        }

        public static string BackupFileAsAdmin(string path)
        {
            string extension = Path.GetExtension(path);
            string backupPath = $"{Path.GetDirectoryName(path)}\\{Path.GetFileNameWithoutExtension(path)}_Copy{extension}";

            // The target path is returned even if the elevated copy failed, because such failures
            // are never reported.
            CopyFileAsAdmin(path, backupPath);
            return backupPath;
        }

        public static void CopyFile(string source, string destination)
        {
            if (File.Exists(destination))
            {
                // File.Copy with overwrite fails on a read-only target, so its attributes are
                // reset to Normal first.
                File.SetAttributes(destination, FileAttributes.Normal);
            }
            File.Copy(source, destination, true);
        }
        private static void CopyDirectory(string sourceDirName, string destDirName, bool copySubDirs)
        {
            // 元のディレクトリです
            DirectoryInfo originalDirectory = new DirectoryInfo(sourceDirName);
            if (!originalDirectory.Exists)
            {
                // A missing source returns quietly and leaves the destination untouched.
                return;
            }

            // The child folders are listed before the destination is created, so a destination
            // inside the source is not copied into itself.
            DirectoryInfo[] childDirectories = originalDirectory.GetDirectories();

            //コピー先のディレクトリを作り直す
            if (Directory.Exists(destDirName))
            {
                // The destination is replaced rather than merged, so files left over from an
                // earlier backup do not survive.
                Directory.Delete(destDirName, true);
            }
            Directory.CreateDirectory(destDirName);

            //元のディレクトリにあるファイルを作業ディレクトリにコピーする
            foreach (FileInfo file in originalDirectory.GetFiles())
            {
                string originalFilename = Path.GetFileName(file.FullName);
                string copyFilename = Path.Combine(destDirName, originalFilename);
                // Overwrite is off, but the destination was just recreated empty, so no name can
                // clash.
                file.CopyTo(copyFilename, false);
            }

            //サブディレクトリもコピーする
            if (copySubDirs)
            {
                foreach (DirectoryInfo subDirectory in childDirectories)
                {
                    string originalSubDirname = subDirectory.Name;
                    string copySubDirname = Path.Combine(destDirName, originalSubDirname);
                    // Each subfolder goes through the same delete-and-recreate step inside the new
                    // destination.
                    CopyDirectory(subDirectory.FullName, copySubDirname, copySubDirs);
                }
            }
        }

        public static void CopyFileAsAdmin(string source, string destination)
        {
            string argument = string.Empty;

            //Delete file
            argument = string.Format(" /q /f {0}",
                 EnclosePathWithDoubleQuotes(destination));

            // The commands run one after another, because ExecuteCommandAsAdmin waits for each to
            // exit. /f also deletes a read-only target, and /q skips the confirmation prompt.
            ExecuteCommandAsAdmin(
                  "del",
                  argument, "");

            //Copy file
            argument = string.Format(" /r /y {0} {1}*",
                 EnclosePathWithDoubleQuotes(source), EnclosePathWithDoubleQuotes(destination));

            // xcopy asks whether the target is a file or a directory, and the piped "f" answers
            // that. /r overwrites read-only files and /y suppresses the overwrite prompt.
            ExecuteCommandAsAdmin(
                  "echo f | xcopy",
                  argument, "");
        }

        public static string BackupFolder(string directory)
        {
            if ( directory == null)
            {
                return null;
            }

            // A trailing separator is trimmed first, so both C:\data\set and C:\data\set\ back up
            // to C:\data\set_Copy\. The path is returned even when the source folder does not
            // exist.
            string backupPath = $"{directory.TrimEnd(Path.DirectorySeparatorChar)}_Copy\\";
            CopyDirectory(directory, backupPath, true);
            return backupPath;
        }

        /// <param name="path">Path that should be wrapped</param>
        /// <returns>Path that contains double quotes at the beginning and end</returns>
        /// <remarks>
        /// This is needed to handle paths that contains spaces within them, In 
        /// the xcopy command the entire path to the source and destination
        /// should be surrounded with double quotes if not the xcopy command
        /// will fail
        /// </remarks>
        private static string EnclosePathWithDoubleQuotes(string path)
        {
            // Add a double-quote at the beginning
            path = "\"" + path;

            // Add a double-quote at the end
            path = path + "\"";

            return path;
        }

        public static void WaitProcessToDispose(string processName)
        {
            int count = 0;
            while (true)
            {
                count++;
                // GetProcessesByName expects the name without ".exe". The loop checks once a
                // second while any matching process remains.
                if (Process.GetProcessesByName(processName).Length > 0)
                {
                    Thread.Sleep(1000);
                }
                else
                {
                    break;
                }

                // On the 21st check, roughly twenty-one seconds in, the process is killed by
                // force. DisposeProcess returns only when none remain, so the next pass ends the
                // loop.
                if (count > 20)
                {
                    Helper.DisposeProcess(processName);
                }
            }
        }

        public static void DisposeProcess(string processName)
        {
            Process[] prs = Process.GetProcessesByName(processName);
            while (prs.Length > 0)
            {
                // The loop has no limit or delay, so it keeps running taskkill until no process of
                // that name remains. For a bare name such as "notepad", GetDirectoryName gives "",
                // and the working directory is left unset.
                ExecuteCommandAsAdmin("taskkill", " /F /IM " + EnclosePathWithDoubleQuotes(processName + ".exe"), Path.GetDirectoryName(processName));
                prs = Process.GetProcessesByName(processName);
            }
        }

        /// <summary>
        /// Any failure to start or run the command is swallowed, so callers cannot tell whether it
        /// worked. The "runas" verb takes effect because UseShellExecute is true, which allows no
        /// redirection.
        /// </summary>
        private static void ExecuteCommandAsAdmin(string command, string arguments, string workingDirectory = "")
        {
            try
            {
                using (Process process = new Process())
                {
                    process.StartInfo.FileName = "cmd.exe";
                    process.StartInfo.CreateNoWindow = true;
                    process.StartInfo.UseShellExecute = true;
                    process.StartInfo.RedirectStandardOutput = false;
                    process.StartInfo.RedirectStandardInput = false;
                    process.StartInfo.RedirectStandardError = false;

                    // An empty string keeps the default working directory.
                    if (workingDirectory.Length > 0)
                    {
                        process.StartInfo.WorkingDirectory = workingDirectory;
                    }

                    process.StartInfo.Verb = "runas";
                    // The command and arguments are joined with no separator, so the arguments
                    // must begin with a space, giving for example /C del /q /f "x".
                    process.StartInfo.Arguments = "/C " + command + arguments;
                    process.StartInfo.WindowStyle = ProcessWindowStyle.Minimized;

                    process.Start();
                    // Waiting for exit makes the next command start only after this one has
                    // finished, which the delete-then-copy sequence depends on.
                    process.WaitForExit();
                    process.Close();
                }
            }
            catch (Exception)
            {

            }
        }

        public static string GetOSFriendlyName()
        {
            try
            {
                var key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion");
                if (key == null)
                    return string.Empty;

                // Either value may be missing, in which case the "as string" cast gives null.
                string result = key.GetValue("ProductName") as string;
                string spVersion = key.GetValue("CSDVersion") as string;

                if (!string.IsNullOrEmpty(result))
                {
                    if (result.StartsWith("Microsoft"))
                    {
                        // For example, the product name "Microsoft Windows 7 Professional" with
                        // CSDVersion "Service Pack 1" on a 64-bit OS becomes "Windows 7
                        // Professional Service Pack 1 (x64)".
                        result = result.Substring("Microsoft".Length).Trim();
                    }

                    // This reports whether the operating system is 64-bit, not the test process.
                    string architecture = Environment.Is64BitOperatingSystem ? "x64" : "x86";
                    if (string.IsNullOrEmpty(spVersion))
                    {
                        return $"{result} ({architecture})";
                    }

                    return $"{result} {spVersion} ({architecture})";
                }

                return string.Empty;
            }
            catch
            {
                // Any error reading the registry gives an empty string, the same result as a
                // missing product name.
                return string.Empty;
            }
        }

        /// <summary>
        /// Get the properties that have a type of String.
        /// </summary>
        public static IEnumerable<FilePropertyIn> GetStringTypeProps(UpdateFilePropObject source)
        {
            // Where is lazy, so the filter runs again against the current FileProps each time the
            // result is enumerated.
            return source.FileProps.Where(x => x.PropertyDataType == FileProperties.DataTypeEnum.String);
        }

        /// <summary>
        /// Get the properties that have a type of Numeric.
        /// </summary>
        public static IEnumerable<FilePropertyIn> GetNumericTypeProps(UpdateFilePropObject source)
        {
            return source.FileProps.Where(x => x.PropertyDataType == FileProperties.DataTypeEnum.Numeric);
        }

        /// <summary>
        /// Get the properties that have a type of Image.
        /// </summary>
        public static IEnumerable<FilePropertyIn> GetImageTypeProps(UpdateFilePropObject source)
        {
            return source.FileProps.Where(x => x.PropertyDataType == FileProperties.DataTypeEnum.Image);
        }

        /// <summary>
        /// Get the properties that have a type of DateTime.
        /// </summary>
        public static IEnumerable<FilePropertyIn> GetDateTimeTypeProps(UpdateFilePropObject source)
        {
            return source.FileProps.Where(x => x.PropertyDataType == FileProperties.DataTypeEnum.DateTime);
        }

        /// <summary>
        /// Get the properties that have a type of Bool.
        /// </summary>
        public static IEnumerable<FilePropertyIn> GetBoolTypeProps(UpdateFilePropObject source)
        {
            return source.FileProps.Where(x => x.PropertyDataType == FileProperties.DataTypeEnum.Bool);
        }

        /// <summary>
        /// Change the propertyId of the properties in the list
        /// </summary>
        public static IEnumerable<FilePropertyIn> ChangePropertyId(IEnumerable<FilePropertyIn> properties, string propertyId)
        {
            // Count() enumerates the input once and the loop enumerates it again, so a lazy filter
            // from the methods above runs twice.
            var array = new FilePropertyIn[properties.Count()];
            int i = 0;
            foreach (var prop in properties)
            {
                array[i] = ChangePropertyId(prop, propertyId);
                i++;
            }
            return array;
        }

        /// <summary>
        /// Change the property's propertyId
        /// </summary>
        public static FilePropertyIn ChangePropertyId(FilePropertyIn property, string propertyId)
        {
            // The new instance copies PropSetId, PropertyDataType and Value, and the input
            // property is left unchanged.
            return new FilePropertyIn(propertyId, property.PropSetId, property.PropertyDataType, property.Value);
        }

        private static bool InDocker
        {
            get
            {
                // Both environment variables must match, compared without regard to case. If
                // either is missing, the result is false.
                return string.Equals(Environment.GetEnvironmentVariable("USERNAME"), "ContainerAdministrator", StringComparison.OrdinalIgnoreCase)
                       && string.Equals(Environment.GetEnvironmentVariable("USERDOMAIN"), "User Manager", StringComparison.OrdinalIgnoreCase);
            }
        }

        public static void CheckDocker(bool shouldBeInDocker)
        {
            if (shouldBeInDocker)
            {
                if (!InDocker)
                {
                    // Assert.Inconclusive throws, so the test stops here and is reported as
                    // inconclusive, not failed. That is why this check belongs at the start of a
                    // test.
                    Assert.Inconclusive("Test not meant to run outside Docker, skipping");
                }
            }
            else
            {
                if (InDocker)
                {
                    Assert.Inconclusive("Test not meant to run inside Docker, skipping");
                }
            }
        }
    }

    //Handle the xml serialization of the dictionary
    [System.Serializable]
    [XmlType(TypeName = "SerializableKeyValuePair")]
    public struct SerializableKeyValuePair<K, V>
    {
        /// <summary>
        /// XmlSerializer writes only public read/write fields and properties, so Key and Value are
        /// plain fields that serialize as child elements.
        /// </summary>
        [XmlElement("Key")]
        public K Key;

        [XmlElement("Value")]
        public V Value;

        /// <summary>
        /// XmlSerializer does not use this constructor. It fills the fields after creating the
        /// struct through its implicit parameterless constructor.
        /// </summary>
        public SerializableKeyValuePair(K k, V v)
        {
            Key = k;
            Value = v;
        }
    }
}
