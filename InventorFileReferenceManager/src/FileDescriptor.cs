/*
 * Holds a referenced file's ID, name and location strings, plus foreign-reference and cloud flags,
 * in public fields that callers fill in; Dispose releases nothing.
 */
using System;

#pragma warning disable IDE1006

namespace InventorFileReferenceManager
{
    public unsafe class FileDescriptor : IDisposable
    {

        public int m_FileID;

        public string m_FullFileName;

        public string m_LibraryName;

        public string m_ResolvedFullFileName;

        public string m_LastSavedLocation;

        public bool m_IsForeignReference;
        public bool m_IsCloudFile;

        public string m_PermanentDriveId;

        public FileDescriptor()
        {

            // The ID starts at -1, every string starts null and both flags start false until a
            // caller assigns them.
            m_FileID = -1;
            m_FullFileName = null;
            m_LibraryName = null;
            m_ResolvedFullFileName = null;
            m_LastSavedLocation = null;
            m_IsForeignReference = false;
            m_IsCloudFile = false;
            m_PermanentDriveId = null;
        }

        protected virtual void Dispose(bool disposing)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
    }

}
