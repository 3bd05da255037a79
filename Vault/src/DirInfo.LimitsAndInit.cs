using System.Collections;
using System.IO;

partial class DirInfo
{
      /// <summary> Longest full path the vault accepts for a file; folders leave 12 characters for a file name. </summary>
      public const int MaxPath = 260;
      public const int MaxFolderPath = 248;

      /// <summary> Whether the path is too long to be checked in. </summary>
      public static bool CheckDestinationPathTooLong(string path, bool isFolder)
      {
          return path.Length >= (isFolder ? MaxFolderPath : MaxPath);
      }

      /// <summary>
      /// Starts a walk of the folder: lists its subfolders and begins with its own files, so
      /// GetFilePath returns them one by one.
      /// </summary>
      public static void Init(string mainDir, bool includeHiddenFilesAndFolders)
      {
          m_IncludeHiddenFilesAndFolders = includeHiddenFilesAndFolders;
          m_MainDirInfo = new DirectoryInfo(mainDir);
          m_DirsList = new ArrayList();
          m_errorList = new ArrayList();
          m_CurrDirIndex = 0;
          m_CurrentDir = m_MainDirInfo;
          GetDirectoriesList(m_MainDirInfo);
          m_CurrFileEnum = m_MainDirInfo.GetFiles().GetEnumerator();
      }
};
