/*
 * Owns a native FRMxDocument pointer given to the constructor and frees it with
 * _DeleteNativeDocument on Dispose.
 */
using System;

#pragma warning disable IDE1006

namespace InventorFileReferenceManager
{


    public unsafe partial class Document : IDisposable
    {
        private FRMxDocument* m_sourceDoc;

        /// <summary>
        /// Takes ownership of sourceDoc; a null pointer is accepted and makes disposal do nothing.
        /// </summary>
        public Document(FRMxDocument* sourceDoc)
        {
            m_sourceDoc = sourceDoc;
        }

        private void _Clear()
        {
            FRMxDocument* sourceDoc = m_sourceDoc;
            if (sourceDoc != null)
            {
                _DeleteNativeDocument(sourceDoc);
                // Nulling the field makes repeated Dispose calls skip the delete, so the native
                // document is released only once.
                m_sourceDoc = null;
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
