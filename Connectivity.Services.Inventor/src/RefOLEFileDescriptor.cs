/*
 * Immutable record of one OLE reference: its path, logical name and reference status, copied from
 * a COM descriptor that the caller then releases.
 */
#region
using Inventor;
#endregion

namespace Connectivity.Services.Inventor
{
    public class RefOLEFileDescriptor
    {
        /// <summary>
        /// The empty-string and kFileExists defaults are always replaced by the only constructor,
        /// nulls included.
        /// </summary>
        private string m_fullFileName = string.Empty;
        private string m_logicalName = string.Empty;
        private ReferenceStatusEnum m_referenceStatus = ReferenceStatusEnum.kFileExists;

        #region Public Properties

        public ReferenceStatusEnum ReferenceStatus
        {
            get => m_referenceStatus;
        }

        public string LogicalName
        {
            get => m_logicalName;
        }

        public string FullFileName => m_fullFileName;

        #endregion Public Properties

        #region Constructor

        public RefOLEFileDescriptor(string fullFileName, string logicalName,
            ReferenceStatusEnum referenceStatus)
        {
            m_fullFileName = fullFileName;
            m_logicalName = logicalName;
            m_referenceStatus = referenceStatus;
        }


        #endregion Constructor
    }
}
