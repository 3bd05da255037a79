/*
 * Immutable record of one referenced file: its path, reference status and wrapped document, which
 * is null when the file is missing, disabled or has no matching document.
 */
#region
using Inventor;
#endregion

namespace Connectivity.Services.Inventor 
{
    public class RefFileDescriptor
    {
        /// <summary>
        /// These initial values are always overwritten by the only constructor, so a null argument
        /// is stored as null.
        /// </summary>
        private string m_fullFileName = string.Empty;
        private ReferenceStatusEnum m_referenceStatus = ReferenceStatusEnum.kFileExists;
        private IInventorDocument m_Document;

        #region Public Properties

        public string FullFileName
        {
            get => m_fullFileName;
        }

        public ReferenceStatusEnum ReferenceStatus
        {
            get => m_referenceStatus;
        }

        public IInventorDocument ServerDocument
        {
            get => m_Document;
        }
        #endregion Public Properties

        #region Constructor

        public RefFileDescriptor(string fullFileName, ReferenceStatusEnum referenceStatus, IInventorDocument serverDocument)
        {
            m_fullFileName = fullFileName;
            m_referenceStatus = referenceStatus;
            m_Document = serverDocument;
        }

       
        #endregion Constructor

    }
}
