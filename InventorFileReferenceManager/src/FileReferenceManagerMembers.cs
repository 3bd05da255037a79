/*
 * Thin wrappers that forward calls through the native pointer m_nativeMgr and turn native results
 * into managed values. A static create and delete pair manages the native manager's lifetime.
 * OpenDocument is how callers reach Document, which wraps the native document pointer it returns.
 * Version data comes from two sources: static fields for the running build, and a per-file query
 * that yields only a major number.
 */
using System;
using System.Collections.Generic;

namespace InventorFileReferenceManager
{
    /// <summary>
    /// The manager's calls that 141 and 159 make; each hands on to the native manager.
    /// </summary>
    public unsafe partial class FileReferenceManager
    {
        /// <summary>
        /// Pairs with _DeleteFileReferenceManager, which is given the pointer this returns.
        /// </summary>
        private static FRMxFileReferenceManager* _CreateFileReferenceManager()
        {
            return FRMxFileReferenceManager.Create();
        }

        private static void _DeleteFileReferenceManager(FRMxFileReferenceManager* nativeMgr)
        {
            FRMxFileReferenceManager.Delete(nativeMgr);
        }

        public string GetProject()
        {
            return m_nativeMgr->GetProject();
        }

        public void SetProject(string projectFullFileName, bool setAsDefaultProject)
        {
            m_nativeMgr->SetProject(projectFullFileName, setAsDefaultProject);
        }

        public string GetWorkspace()
        {
            return m_nativeMgr->GetWorkspace();
        }

        public string GetInstallLocation()
        {
            return m_nativeMgr->GetInstallLocation();
        }

        public void GetLibraries(Dictionary<string, string> libraries)
        {
            foreach (KeyValuePair<string, string> library in m_nativeMgr->GetLibraries())
            {
                // The indexer adds or overwrites, so a key already in the caller's dictionary
                // takes the native value instead of throwing, and the caller's other entries are
                // kept.
                libraries[library.Key] = library.Value;
            }
        }

        public bool IsInventorDWG(string fullFileName)
        {
            return m_nativeMgr->IsInventorDWG(fullFileName);
        }

        public SoftwareVersion GetSoftwareVersion()
        {
            SoftwareVersion version = new SoftwareVersion();
            // Reads static members only, so this describes the running build, not any file, and
            // does not use m_nativeMgr.
            version.Major = FRMxFileReferenceManager.Major;
            version.Minor = FRMxFileReferenceManager.Minor;
            version.ServicePack = FRMxFileReferenceManager.ServicePack;
            version.DisplayVersion = FRMxFileReferenceManager.DisplayVersion;
            return version;
        }

        /// <summary>
        /// The version the document was saved with; null when the file is no document.
        /// </summary>
        public SoftwareVersion GetSoftwareVersionSaved(string fullFileName)
        {
            int major = m_nativeMgr->GetSoftwareVersionSaved(fullFileName);
            // A negative native result means no version; otherwise only Major is filled, so a
            // value of 27 gives Major 27 with the other fields left at their defaults.
            if (major < 0)
                return null;
            SoftwareVersion version = new SoftwareVersion();
            version.Major = major;
            return version;
        }

        /// <summary>
        /// Null when the file cannot be opened.
        /// </summary>
        public Document OpenDocument(string fullFileName)
        {
            FRMxDocument* nativeDoc = m_nativeMgr->OpenDocument(fullFileName);
            // Checked here so callers get null rather than a Document around a null pointer.
            if (nativeDoc == null)
                return null;
            return new Document(nativeDoc);
        }
    }
}
