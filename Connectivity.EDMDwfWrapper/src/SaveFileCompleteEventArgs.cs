/*
 * Hands event handlers the name of a file whose save has finished. The name is set once by the
 * internal constructor and is read-only after that.
 */
using System;

namespace Connectivity.EDMDwfWrapper
{
    /// <summary>
    /// Summary description for SaveFileCompleteEventArgs.
    /// </summary>
    public class SaveFileCompleteEventArgs : EventArgs
    {
        private string m_fileName;

        internal SaveFileCompleteEventArgs(string fileName)
        {
            m_fileName = fileName;
        }

        public string FileName
        {
            get
            {
                return m_fileName;
            }
        }
    }
}
