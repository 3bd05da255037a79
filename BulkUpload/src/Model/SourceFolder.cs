/*
 * Builds an in-memory tree of folders and files from absolute Windows paths. AddFileByPath checks
 * that a path lies under this folder, then AddFolderByPath walks or creates one child folder per
 * path segment. Parent back-references let each node rebuild its FullPath. Name matching is
 * case-insensitive throughout. The static helpers compare, trim and normalise backslash-terminated
 * paths. ValidationIssue is a plain record pairing a parent path and a file path with an issue
 * type.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace BulkUpload.Model
{
    public class SourceFolder
    {
        public string Name
        {
            get;
            set;
        }

        public List<SourceFile> Files
        {
            get;
            private set;
        }

        public List<SourceFolder> Folders
        {
            get;
            private set;
        }
        public SourceFolder Parent
        {
            get;
            set;
        }

        /// <summary>
        /// The path is built by walking up Parent links, so a node with no Parent yields an empty
        /// string. For example, a child "C:" of that root gives "C:\", and its child "Data" gives
        /// "C:\Data\". Every non-root path ends with a backslash.
        /// </summary>
        public virtual string FullPath
        {
            get
            {
                string path = string.Empty;
                if (Parent != null)
                {
                    path = Parent.FullPath;
                    if (0 < path.Length && "\\" != path.Substring(path.Length - 1, 1))
                    {
                        path += "\\";
                    }
                    path = path + Name + "\\";
                }
                return path;
            }
        }

		public int IncludedObjectsCount
		{
			get
            {
				// Counts direct children only; nested folders' contents are not included.
				return Files.Count + Folders.Count;
			}
		}

        /// <summary>
        /// Searches depth-first, checking child folders before this folder's own files, and stops
        /// at the first match.
        /// </summary>
        public bool IsInventorDocumentFileIncluded
        {
            get
            {
                foreach (SourceFolder childFolder in Folders)
                {
                    if (true == childFolder.IsInventorDocumentFileIncluded)
                    {
                        return true;
                    }
                }

                if (true == IsFilesContainInventorDocumentFile())
                {
                    return true;
                }

                return false;
            }
        }

        #region public functions

        /// <summary>
        /// Both lists are created here so the Count and Add calls elsewhere can rely on them being
        /// non-null.
        /// </summary>
        protected SourceFolder()
        {
            Folders = new List<SourceFolder>();

			Files = new List<SourceFile>();
		}

        internal SourceFolder(string newName) : this()
        {
            Name = newName;
        }

        private void AddFolder(SourceFolder newFolder)
        {
            Folders.Add(newFolder);
            // Setting Parent is what makes the new folder's FullPath extend this folder's path.
            newFolder.Parent = this;
        }

        private SourceFolder FindFolder(string folderName)
        {
            int folderCount = Folders.Count;
            for (int i = 0; i < folderCount; i++)
            {
                SourceFolder folder = Folders[i];
                // Comparison lowercases both names, so "Data" and "DATA" match the same child; the
                // first match is returned.
                if (folder.Name.ToLower() == folderName.ToLower())
                {
                    return folder;
                }
            }
            return null;
        }

        private SourceFile FindFile(string fileName)
        {
			int fileCount = Files.Count;
			for (int i = 0; i < fileCount; i++)
			{
				SourceFile file = Files[i];
                // Null entries are skipped so a gap in the list cannot throw on Name.
                if (null == file)
                {
                    continue;
                }

                if (file.Name.ToLower() == fileName.ToLower())
                {
                    return file;
                }
			}
			return null;
        }

        private bool ContainsPath(string strPath)
        {
            return SourceFolder.ContainsPath(this.FullPath, strPath);
        }

        public void AddFile(SourceFile fileToAdd)
        {
            Files.Add(fileToAdd);
            fileToAdd.ParentFolder = this;
        }

        /// <summary>
        /// Returns the existing file when one of that name is already present, otherwise a new
        /// file. bCreated is only ever set to true, never reset, so the caller must initialise it
        /// to false.
        /// </summary>
        public SourceFile AddFileByPath(string filePath, ref bool bCreated)
        {
            if (!this.ContainsPath(filePath))
            {
                return null;
            }

            FileInfo fileinfo = new FileInfo(filePath);
            bool folderCreated = false;

            // The folder part drops the file name plus its separator, so "C:\Data\A\x.ipt" yields
            // "C:\Data\A".
            SourceFolder folder = AddFolderByPath(filePath.Substring(0, filePath.Length - fileinfo.Name.Length - 1), ref folderCreated);
            if (folder == null)
            {
                return null;
            }

            SourceFile sourceFile;
            try
            {
                sourceFile = folder.FindFile(fileinfo.Name);
                if (sourceFile == null)
                {
                    if (".ipj" == fileinfo.Extension.ToLower())
                    {
                        sourceFile = new IPJFile(filePath)
                        {
                            Type = SourceFile.DocumentType.EnumTypeInventorProject,
                        };
                        (sourceFile as IPJFile).Load(filePath);
                    }
                    else
                    {
                        sourceFile = new SourceFile(filePath);
                    }

                    folder.AddFile(sourceFile);
                    bCreated = true;
                }
            }
            catch
            {
                if (folderCreated)
                {
                    // If this call created the deepest folder, that folder is removed through the
                    // data center before the exception is rethrown.
                    BulkUpload.BApp.BApplication.Instance.DataCenter.RemoveFolder(folder);
                }
                throw;
            }

            return sourceFile;
        }

        private SourceFolder AddFolderByPath(string folderPath, ref bool bCreated)
        {            
            if (0 > folderPath.Length)
            {
                return null;
            }

            // Compares the leading segment up to the first backslash from index 2, for example
            // "C:\", case-insensitively against this folder's own path. Paths on another drive
            // return null.
            if (folderPath.Substring(0, folderPath.IndexOf('\\', 2) + 1).ToLower() != this.FullPath.Substring(0, this.FullPath.IndexOf('\\', 2) + 1).ToLower())
            {
                return null;
            }

            if ("\\" != folderPath.Substring(folderPath.Length - 1, 1))
            {
                folderPath += "\\";
            }

            // With this.FullPath "C:\Data\" and a folderPath of "C:\Data\A\B\", subPath is "A\B\".
            // Each recursion consumes one segment, A then B, until subPath is empty.
            string subPath = folderPath.Substring(this.FullPath.Length);
            if (0 == subPath.Length)
            {
                //this is the root folder
                return this;
            }

            if ("\\" == subPath.Substring(0, 1))
            {
                subPath = subPath.Substring(1, subPath.Length - 1);
            }

            int folderIndex = subPath.IndexOf("\\");
            string foldername = subPath;
            if (0 < folderIndex)
            {
                foldername = subPath.Substring(0, folderIndex);
            }

            SourceFolder folder = FindFolder(foldername);
            if (folder == null)
            {
                //creat folder
                folder = new SourceFolder(foldername);
                // Missing segments are created as needed, and bCreated reports that at least one
                // level was added.
                AddFolder(folder);
                bCreated = true;
            }

            // The recursion passes the full folderPath, not the remainder, because each child
            // strips its own FullPath from the front.
            folder = folder.AddFolderByPath(folderPath, ref bCreated);
            return folder;
        }

        private bool IsFilesContainInventorDocumentFile()
        {
            bool returnValue = false;

            foreach (SourceFile file in this.Files)
            {
                // Any file that is not an IPJFile counts; no extension is checked here.
                if (file as IPJFile != null)
                {
                    //IPJ should be filtered as a source file
                    continue; 
                }

                // returns true, even just single file has one of the Inventor document extention type (ipt, iam, idw, ipn)
                returnValue = true;
                break;
            }

            return returnValue;
        }
        #endregion

        #region public static functions
        /// <summary>
        /// Returns false for a null or empty source. A backslash is appended to the source before
        /// the prefix test, so "C:\Data" contains "c:\data\a.ipt" but not "C:\Database\x". A path
        /// equal to the source with its slash also counts as contained.
        /// </summary>
        public static bool ContainsPath(string strSourcePath, string strPath)
        {
            if (!string.IsNullOrEmpty(strSourcePath))
            {
                strSourcePath = strSourcePath.ToLower();
                strPath = strPath.ToLower();

                if ("\\" != strSourcePath.Substring(strSourcePath.Length - 1, 1))
                {
                    strSourcePath += "\\";
                }

                if (strSourcePath.Length <= strPath.Length &&
                    strPath.Substring(0, strSourcePath.Length).ToLower() == strSourcePath.ToLower())
                {
                    return true;
                }
            }

            return false;
        }

        public static string TruncateCommonRoot(string strSourcePath, string strPath)
        {
            string returnValue = string.Empty;
            if (true == ContainsPath(strSourcePath, strPath))
            {
                // The cut uses the caller's source length, so "C:\Data" with "C:\Data\A\x" gives
                // "\A\x", while "C:\Data\" gives "A\x". It returns empty when the path is not
                // contained.
                returnValue = strPath.Substring(strSourcePath.Length);
            }

            return returnValue;
        }

        public static string AppendFolderSlash(string strSourcePath)
        {
            // An empty string is returned unchanged rather than becoming "\".
            if (0 < strSourcePath.Length && "\\" != strSourcePath.Substring(strSourcePath.Length - 1, 1))
            {
                return strSourcePath + "\\";
            }

            return strSourcePath;
        }

        public static string GetValidDirectoryPath(string originalDirectoryPath)
        {
            string validDirectoryPath = string.Empty;

            if (false == string.IsNullOrEmpty(originalDirectoryPath))
            {
                // Trailing backslashes are stripped repeatedly while the length exceeds 3, so
                // "C:\Data\\" becomes "C:\Data" but a drive root "C:\" keeps its slash. Null or
                // empty input returns an empty string.
                if (true == originalDirectoryPath.EndsWith("\\") &&
                    3 < originalDirectoryPath.Length)
                {
                    validDirectoryPath = originalDirectoryPath.Substring(0, originalDirectoryPath.Length - 1);
                    validDirectoryPath = GetValidDirectoryPath(validDirectoryPath);
                }
                else
                {
                    validDirectoryPath = originalDirectoryPath;
                }
            }
            return validDirectoryPath;
        }

        public static string GetDirectoryNameFromFullPath(string originalDirectoryPath)
        {
            string directoryName;

            string strValidDirectoryPath = GetValidDirectoryPath(originalDirectoryPath);

            // Longer paths return their last segment, so "C:\Data\Sub" gives "Sub".
            if (3 < strValidDirectoryPath.Length)
            {
                directoryName = Path.GetFileName(strValidDirectoryPath);
            }
            else if (3 >= strValidDirectoryPath.Length && 1 == strValidDirectoryPath.IndexOf(Path.VolumeSeparatorChar))
            {
                // A drive such as "C:\" or "C:" has the colon at index 1 and gives just "C".
                directoryName = strValidDirectoryPath.Substring(0, 1);
            }
            else
            {
                directoryName = strValidDirectoryPath;
            }

            return directoryName;
        }

        public static bool IsPathNestedValidly(string subFolderPath, string folderPath)
        {
            bool retVal = false;

            if (false == string.IsNullOrEmpty(subFolderPath) && false == string.IsNullOrEmpty(folderPath))
            {
                string strSubFolderPath = subFolderPath.ToLower();
                string strFolderPath = folderPath.ToLower();

                if (true == strSubFolderPath.EndsWith("\\"))
                {
                    strSubFolderPath = strSubFolderPath.Substring(0, strSubFolderPath.Length - 1);
                }

                if (true == strFolderPath.EndsWith("\\"))
                {
                    strFolderPath = strFolderPath.Substring(0, strFolderPath.Length - 1);
                }

                // Both paths lose one trailing backslash and are lowercased. The folder then
                // counts as nested when it equals the other path, or when it continues with a
                // backslash. For example, "C:\Data\A" is nested in "C:\Data" but "C:\Database" is
                // not.
                if (true == strSubFolderPath.StartsWith(strFolderPath))
                {
                    if (strSubFolderPath.Length == strFolderPath.Length || // same path
                        strSubFolderPath.Substring(strFolderPath.Length).StartsWith("\\")) // upper folder path
                    {
                        retVal = true;
                    }
                }
            }

            return retVal;
        }
        #endregion
    }

    public class ValidationIssue
    {
        /// <summary>
        /// Explicit numeric values keep each issue kind's integer fixed.
        /// </summary>
        public enum ValidationIssueType
        {
            enumMissingReference = 0,
            enumFileOpenError = 1,
            enumChildrenMissMatch = 2
        };
        private string m_parentPath;
        private string m_filePath;
        private ValidationIssueType m_type;

        public ValidationIssue()
        {
        }

        public ValidationIssue(string parentPath, string childPath, ValidationIssueType type)
        {
            m_parentPath = parentPath;
            m_filePath = childPath;
            m_type = type;
        }

        public string ParentPath
        {
            get { return m_parentPath; }
            set { m_parentPath = value; }
        }

        public string FilePath
        {
            get { return m_filePath; }
            set { m_filePath = value; }
        }

        public ValidationIssueType Type
        {
            get { return m_type; }
            set { m_type = value; }
        }
    }
}
