/*
 * Takes a checksum of the file at construction when execute is true, then recomputes it on
 * explicit Dispose, so wrapping file-writing code in a using block leaves FileChanged true if the
 * two checksums differ.
 */
using System;
using Autodesk.Common.Algorithms;

namespace JALVIREX.Core.Common
{
    public class FileChangedCheck : IDisposable
    {
        private String m_fileName;
        /// <summary>
        /// Stays -1 when the check is off.
        /// </summary>
        private Int32 m_checksumOrig = -1;

        public FileChangedCheck(String fileName, Boolean execute)
        {
            m_fileName = fileName;

            ExecuteCheck = execute;
            FileChanged = false;

            if (ExecuteCheck)
            {
                m_checksumOrig = Checksum.CalculateCrc32(m_fileName);
            }
        }

        ~FileChangedCheck()
        {
            this.Dispose(false);
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(Boolean disposing)
        {
            // Only Dispose() compares; the finalizer passes false, and FileChanged reads false
            // until disposal.
            if (disposing && ExecuteCheck)
            {
                Int32 checksumCurrent = Checksum.CalculateCrc32(m_fileName);

                FileChanged = checksumCurrent == m_checksumOrig ? false : true;
            }
        }

        public Boolean FileChanged { get; private set; }
        public Boolean ExecuteCheck { get; private set; }
    }
}
