/*
 * Creates a native FRMxFileReferenceManager when constructed and deletes it on Dispose. The handle
 * lives in m_nativeMgr and is set to null after deletion, so a second Dispose does nothing.
 */
using System;

#pragma warning disable IDE1006

namespace InventorFileReferenceManager
{
    public unsafe partial class FileReferenceManager : IDisposable
    {
        private FRMxFileReferenceManager* m_nativeMgr;

        public FileReferenceManager()
        {
            m_nativeMgr = null;


            m_nativeMgr = _CreateFileReferenceManager();
            // Keeps this object reachable until the native creation call has returned and its
            // pointer has been stored.
            GC.KeepAlive(this);
        }

        public void CloseDocument(Document pDoc)
        {
        }

        private void _Clear()
        {
            FRMxFileReferenceManager* nativeMgr = m_nativeMgr;
            if (nativeMgr != null)
            {
                _DeleteFileReferenceManager(nativeMgr);
                m_nativeMgr = null;
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                _Clear();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
    }
}
