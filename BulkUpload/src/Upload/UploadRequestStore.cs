/*
 * Tracks the files chosen for one upload request, matched by full path without regard to case.
 * AddFileToStore adds files with their source model, and AddOrUpdateFileToStore records each
 * upload's result on the same entry, or makes a new entry if the path was never added. Both add
 * methods and ContainFile find entries through TryGetFile.
 */
using System;
using System.Collections.Generic;

namespace BulkUpload.Upload
{
    /// <summary>
    /// Stores files tagged for the upload request 
    /// </summary>
    public class UploadRequestStore
    {
        public UploadRequestStore()
        {
            UploadRequestFiles = new List<UploadRequestFile>();
        }

        /// <summary>
        /// Adds an entry only if no entry has this path, ignoring case. A repeated path keeps the
        /// first entry and its source file, and the new srcFile is dropped.
        /// </summary>
        public void AddFileToStore(string fullPath, Model.SourceFile srcFile)
        {
            if(!ContainFile(fullPath))
            {
                var storeFile = new UploadRequestFile(fullPath, srcFile);
                UploadRequestFiles.Add(storeFile);
            }
        }

        /// <summary>
        /// An existing entry keeps its source file and only gets the new result. A new entry is
        /// built with no source file, so its SrcFile stays null.
        /// </summary>
        public void AddOrUpdateFileToStore(string fullPath, FileUploadResult uploadResult)
        {
            var storeFile = new UploadRequestFile(fullPath);
            if (!TryGetFile(fullPath, out storeFile))
            {
                storeFile = new UploadRequestFile(fullPath, uploadResult);
                UploadRequestFiles.Add(storeFile);
            }
            else
            {
                storeFile.UploadResult = uploadResult;
            }
        }

        public bool ContainFile(string fullPath)
        {
            UploadRequestFile containedFile = new UploadRequestFile(null);
            return TryGetFile(fullPath, out containedFile);
        }

        /// <summary>
        /// Scans the list in order and compares lowercased paths, so "C:\A.txt" matches "c:\a.txt";
        /// the first match wins. fullPath and every stored path must be non-null, or ToLower
        /// throws.
        /// </summary>
        public bool TryGetFile(string fullPath, out UploadRequestFile outFile)
        {
            foreach(UploadRequestFile file in UploadRequestFiles)
            {
                if (file.FileFullPath.ToLower() == fullPath.ToLower())
                {
                    outFile = file;
                    return true;
                }
            }
            outFile = null;
            return false;
        }

        public List<UploadRequestFile> UploadRequestFiles { get; set; }

        public string LibsPhysicalPath { get; set; }
        public string LibsVaultPath { get; set; }

        public string WorkspacePhysicalPath { get; set; }
        public string WorkspaceVaultPath { get; set; }
    }

    public class UploadRequestFile
    {
        private string m_fullPath;
        private FileUploadResult m_uploadResult;
        private Model.SourceFile m_srcFile;

        /// <summary>
        /// The result starts as UnknownResult until an upload result is set.
        /// </summary>
        public UploadRequestFile(string fullPath)
        {
            m_fullPath = fullPath;
            m_uploadResult = FileUploadResult.UnknownResult;
        }

        public UploadRequestFile(string fullPath, Model.SourceFile srcFile)
        {
            m_fullPath = fullPath;
            m_uploadResult = FileUploadResult.UnknownResult;
            m_srcFile = srcFile;
        }

        public UploadRequestFile(string fullPath, FileUploadResult uploadResult)
        {
            m_fullPath = fullPath;
            m_uploadResult = uploadResult;
        }

        public string FileFullPath
        {
            get {return m_fullPath;}
            set {m_fullPath = value;}
        }

        public FileUploadResult UploadResult
        {
            get {return m_uploadResult;}
            set {m_uploadResult = value;}
        }

        public Model.SourceFile SrcFile
        {
            get {return m_srcFile;}
            set {m_srcFile = value;}
        }
    }
}
