/*
 * Hands event handlers the name of a file whose save failed, together with an integer reason code.
 * Both values are fixed by the internal constructor and exposed read-only.
 */
using System;

namespace Connectivity.EDMDwfWrapper
{
    /// <summary>
    /// Summary description for SaveFileFailedEventArgs.
    /// </summary>
    public class SaveFileFailedEventArgs : EventArgs
    {
        private string m_fileName;
        /// <summary>
        /// Kept exactly as passed in, since this class gives no meaning to any particular value.
        /// </summary>
        private int m_reasonCode;

        internal SaveFileFailedEventArgs(string fileName, int reasonCode)
        {
            m_fileName = fileName;
            m_reasonCode = reasonCode;
        }

        public string FileName
        {
            get
            {
                return m_fileName;
            }
        }
        public int ReasonCode
        {
            get
            {
                return m_reasonCode;
            }
        }
    }
}
