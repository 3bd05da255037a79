/*
 * Managed wrappers hold pointers to native WMParameters and DWFInputFile structs and expose their
 * text fields as .NET strings. Getters build a string from the native character buffer, and
 * setters pass the value and the field's address to Module1.bew. In both classes, Dispose(true)
 * and Dispose(false) both lead to dtor. DWFInputFile also holds a managed WMParameters reference
 * next to its native pointer.
 */
using System;
using System.Runtime.InteropServices;

using DWFMerger;


namespace DWFMerger
{
    public partial class WMParameters : IDisposable
    {
        unsafe internal global::WMParameters* m_pWMParameters;

        private void OnDispose()
        {
            dtor();
        }

        private void OnFinalize()
        {
            dtor();
        }

        #region PropertyWMParameters
        public unsafe string m_waterMarkText
        {
            get
            {
                // new string(char*) copies characters up to the first null character, so the
                // returned string stays valid after the native buffer changes.
                return new string(((char*)(m_pWMParameters->m_waterMarkText)));
            }
            set
            {
                Module1.bew(value, (char**)(&m_pWMParameters->m_waterMarkText));
                return;
            }
        }

        public unsafe string m_fontName
        {
            get
            {
                return new string(((char*)(m_pWMParameters->m_fontName)));
            }
        }
 
        #endregion
        /// <summary>
        /// Both branches end in dtor, so disposing only chooses the route and not whether the
        /// native memory is released.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            unsafe
            {
                if (disposing)
                {
                    OnDispose();
                }
                else
                {
                    OnFinalize();
                }
            }
        }
 
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
    }

    public class DWFInputFile : IDisposable
    {
        unsafe internal global::DWFInputFile* m_pDWFInputFile;
        unsafe void dtor()
        {
            // The early return makes a second Dispose call do nothing.
            if (m_pDWFInputFile == null)
            {
                return;
            }
            // The name buffer is deleted first, because its pointer is read from the struct, which
            // can't be read once deleted.
            Module1.@delete(m_pDWFInputFile->m_fileName);
            Module1.@delete((void*)m_pDWFInputFile);
            // Nulling the pointer lets a later dtor call reach the early return.
            m_pDWFInputFile = null;

        }
        public WMParameters m_params;
        #region PropertyDWFInputFile
        public unsafe string m_fileName
        {
            get
            {
                return new string(((char*)(m_pDWFInputFile->m_fileName)));
            }
            set
            {
                Module1.bew(value, (char**)(&m_pDWFInputFile->m_fileName));
                return;
            }
        }
        #endregion

        private void OnDispose()
        {
            dtor();
        }

        private void OnFinalize()
        {
            dtor();
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            unsafe
            {
                if (disposing)
                {
                    OnDispose();
                }
                else
                {
                    OnFinalize();
                }
            }
        }
        /// <summary>
        /// Reads the native struct, so it needs Dispose not to have run yet.
        /// </summary>
        public override string ToString()
        {
            return m_fileName;
        }
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
    }


}
