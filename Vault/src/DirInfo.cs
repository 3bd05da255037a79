/*
 * Walks a directory tree through shared static state and returns one path per call.
 * GetDirectoriesList first fills m_DirsList recursively from a root folder. GetFilePath then
 * drains the current file enumerator; when it runs dry, it takes the next listed folder, returns
 * that folder's path and starts enumerating its files. Callers read whether the item is a folder,
 * hidden, and its name or extension through the getters. GetNumOfFilesNDirs gives an up-front
 * count, and m_IncludeHiddenFilesAndFolders decides how hidden items are treated.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Collections;
using System.IO;
using System.Windows.Forms;

using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;

partial class DirInfo
{
      public static Regex m_ExcludeRegEx; 
      public static bool m_IncludeHiddenFilesAndFolders; 
      public static DirectoryInfo m_MainDirInfo; 
      public static ArrayList m_DirsList; 
      public static int m_CurrDirIndex; 
      public static DirectoryInfo m_CurrentDir; 
      public static IEnumerator m_CurrFileEnum; 
      public static FileInfo m_CurrentFile; 
      public static bool m_IsFileHidden; 
      public static bool m_IsFolder; 
      public static ArrayList m_errorList; 

      /// <summary>
      /// Visible when hidden items are included or the Hidden attribute bit is clear; e.g. with
      /// inclusion off, a file with Hidden set yields false.
      /// </summary>
      public static bool IsTreatedVisible(FileInfo file)
      {
          bool retVal;
          if (m_IncludeHiddenFilesAndFolders == true || (file.Attributes & FileAttributes.Hidden)==0) {
              retVal=true;
          }
          else
              retVal=false;
          return retVal;
      }

      public static bool IsTreatedVisible(DirectoryInfo dir)
      {
          bool retVal;
          if (m_IncludeHiddenFilesAndFolders == true || (dir.Attributes & FileAttributes.Hidden)==0) {
                  retVal=true;
          }
          else
              retVal=false;
              return retVal;
      }

      /// <summary>
      /// Appends every subfolder's full path, hidden or not, but recurses only into folders treated
      /// as visible, so a hidden folder's children are listed only when hidden items are included.
      /// </summary>
      public static void GetDirectoriesList(System.IO.DirectoryInfo pDirInfo)
       {
           if(pDirInfo.Exists)
           {
               DirectoryInfo subDir;
               IEnumerator subDirEnum = pDirInfo.GetDirectories().GetEnumerator();
               while(subDirEnum.MoveNext()) 
               {
                   subDir=(DirectoryInfo) subDirEnum.Current;
                   string subDirName=subDir.FullName;
                   m_DirsList.Add(subDirName);
                   if(IsTreatedVisible(subDir))
                       GetDirectoriesList(subDir);
               }
           }
       }
       

       public static string GetFilePath()
       {
           string filePath="";

           // Requires m_CurrFileEnum and m_DirsList to be set before the first call, since both
           // are used without a null check.
           if(m_CurrFileEnum.MoveNext())
           {
               m_IsFolder=false;
               m_CurrentFile=(FileInfo)m_CurrFileEnum.Current;
               filePath=m_CurrentFile.FullName;
               // Marks the file hidden when it is not visible or when CheckDestinationPathTooLong
               // flags its path.
               m_IsFileHidden = ( IsTreatedVisible(m_CurrentFile)==false || CheckDestinationPathTooLong(filePath , false));
           }
           else
           {
               // The file enumerator is exhausted, so this call returns the next folder instead;
               // once all folders are used it returns an empty string with m_IsFolder still true.
               m_IsFolder=true;
               if(m_CurrDirIndex < m_DirsList.Count)
               {
                   DirectoryInfo dir;
                   dir=new DirectoryInfo(m_DirsList[m_CurrDirIndex].ToString());
                   filePath=dir.FullName;
                   m_CurrentDir=dir;
                   m_CurrDirIndex+=1;
                   // Need to check fullname length for folder.
                   if(IsTreatedVisible(dir) && !CheckDestinationPathTooLong(filePath , true))
                   {
                       // Only visible folders with short enough paths get a new enumerator;
                       // otherwise the old exhausted one stays, and the next call moves straight
                       // on to the following folder.
                       m_CurrFileEnum= dir.GetFiles().GetEnumerator();
                   }
               }
           }
           return filePath;
       }

       public static int GetNumOfFilesNDirs()
       {
           int totalCount;
           // Counts the root's direct files and subfolders, then adds those of each listed visible
           // folder; e.g. a root with 2 files and 1 folder holding 3 files gives 3 + 3 = 6.
           int filesCount=m_MainDirInfo.GetFiles().Length ;
           totalCount=m_MainDirInfo.GetDirectories().Length+filesCount;
           
           for(int i=0; i < m_DirsList.Count; i++ )
           {
               DirectoryInfo dir = new DirectoryInfo(m_DirsList[i].ToString());
               if(IsTreatedVisible(dir))
               {
                   filesCount =dir.GetFiles().Length;
                   totalCount +=(dir.GetDirectories().Length+filesCount);             
               }   
           }
           return totalCount;
       }

       public static bool GetIsFolder()
       {
           return m_IsFolder;
       }
       
       public static string GetCurrentFileExt()
       {
           // Reflects the last file returned; m_CurrentFile is not cleared when a folder is
           // returned, so after a folder this still names the earlier file.
           return m_CurrentFile.Extension;
       }

       public static string GetCurrentFileName()
       {
           return m_CurrentFile.FullName;
       }
       
       public static string GetCurrentFolderName()
       {
           return m_CurrentDir.FullName;
       }

       public static bool IsFileHidden()
       {
           return m_IsFileHidden;
       }

};
