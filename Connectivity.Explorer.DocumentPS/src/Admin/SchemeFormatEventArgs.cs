/*
 * Event data that carries a SchemeFormat together with the DialogUsageOption it was raised for,
 * plus a success flag that whoever handles or raises the event can set. All three values can also
 * be reassigned after construction.
 */
using System;
using Connectivity.Request.Foundation.Currency;

namespace Connectivity.Explorer.DocumentPS.Admin
{
    public class SchemeFormatEventArgs : EventArgs
    {
        #region Members

        private SchemeFormat m_schemeFormat;
        private bool m_isExecuteSuccess;
        private DialogUsageOption m_usage;

        #endregion


        #region Properties

        public SchemeFormat SchemeFormat
        {
            get { return m_schemeFormat; }
            set { m_schemeFormat = value; }
        }

        /// <summary>
        /// The constructor does not set this flag, so it stays false until someone assigns it.
        /// </summary>
        public bool IsExecuteSuccess
        {
            get { return m_isExecuteSuccess; }
            set { m_isExecuteSuccess = value; }
        }

        public DialogUsageOption EventUsage
        {
            get { return m_usage; }
            set { m_usage = value; }
        }

        #endregion

        public SchemeFormatEventArgs(SchemeFormat schemeFormat, DialogUsageOption eventUsage)
        {
            this.m_schemeFormat = schemeFormat;
            this.m_usage = eventUsage;
        }
    }
}
