/*
 * Carries the name of a file about to be saved to save-start event handlers. Both the name and a
 * continue flag can be set, so a handler can swap the target name and report whether to go ahead.
 */
using System;

namespace Connectivity.EDMDwfWrapper
{
    /// <summary>
    /// Event args for BeginSaveFile event
    /// </summary>
    public class BeginSaveFileEventArgs : EventArgs
    {
        #region Private Variables

        private string m_fileName;
        /// <summary>
        /// Starts false, so the flag reads as not continuing unless a handler sets it to true.
        /// </summary>
        private bool m_continue = false;

        #endregion

        #region Constructors

        /// <summary>
        /// Only code in this assembly can create instances, and the name is stored exactly as
        /// given.
        /// </summary>
        internal BeginSaveFileEventArgs(string fileName)
        {
            m_fileName = fileName;
        }

        #endregion

        #region Public Properties

        public string FileName
        {
            get
            {
                return m_fileName;
            }
            set
            {
                m_fileName = value;
            }
        }

        public bool Continue
        {
            get
            {
                return m_continue;
            }
            set
            {
                m_continue = value;
            }
        }

        #endregion
    }
}
