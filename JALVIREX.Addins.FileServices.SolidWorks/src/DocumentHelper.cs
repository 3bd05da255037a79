/*
 * Wraps a provider document so it is opened when constructed and closed when disposed, and turns
 * provider error codes into exceptions whose messages come from resource strings. The constructor
 * opens the file and throws if the open fails. Save and GetVersion then act on the open document.
 * Dispose closes it, so callers should dispose each instance, for example with a using block.
 */
using CaldeLio.SWDMProvider.Enums;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.Log;
using System;

namespace JALVIREX.Addins.FileServices.SolidWorks
{
    class DocumentHelper : IDisposable
    {
        /// <summary>
        /// Set only by the constructor, and checked in Dispose so that Close is called only for a
        /// document that opened.
        /// </summary>
        private bool _docOpenedSuccessfully;

        public CaldeLio.SWDMProvider.Document m_document = new CaldeLio.SWDMProvider.Document();

        public DocumentHelper(string fileName, bool openAsReadOnly)
        {
            var openError = m_document.Open(fileName, openAsReadOnly);
            _docOpenedSuccessfully = openError == DocumentOpenError.None;
            // On failure the constructor throws, so the caller never gets an instance to dispose.
            if (!_docOpenedSuccessfully)
            {
                throw new Exception(GetErrorString(openError, fileName));
            }
        }

        public void Save()
        {
            var saveError = m_document.Save();
            if (saveError != DocumentSaveError.None)
            {
                // Save takes no file name, so the message uses the document's own FullName.
                throw new Exception(GetErrorString(saveError, m_document.FullName));
            }
        }

        public SolidWorksVersion GetVersion()
        {
            return m_document.GetEnumVersion();
        }

        private string GetErrorString(DocumentOpenError errorCode, string fileName)
        {
            switch (errorCode)
            {
                case DocumentOpenError.FutureVersion:
                    return Resource.FailedToOpenDocument_FutureVersionDocument;
                case DocumentOpenError.NoLicense:
                    return Resource.FailedToOpenDocument_NoSWDmApiLicense;
                case DocumentOpenError.NonSW:
                    return string.Format(Resource.FailedToOpenDocument_NonSolidWorks, fileName);
                case DocumentOpenError.NotFound:
                    return Resource.FailedToOpenDocument_NotFound;
                case DocumentOpenError.ReadOnly:
                    return string.Format(Resource.FailedToOpenDocument_ReadOnly, fileName);
                case DocumentOpenError.Fail:
                    return string.Format(Resource.FailedToOpenDocument, fileName);
                // Unknown codes are logged and fall back to the generic failure message with the
                // file name.
                default:
                    Logging.LogWarning("Unknown document open error code");
                    return string.Format(Resource.FailedToOpenDocument, fileName);
            }
        }

        private string GetErrorString(DocumentSaveError errorCode, string fileName)
        {
            switch (errorCode)
            {
                case DocumentSaveError.ReadOnly:
                    return string.Format(Resource.FailedToSaveDocument_IsReadOnly, fileName);
                case DocumentSaveError.Fail:
                    return string.Format(Resource.FailedToSaveDocument, fileName);
                // As with open errors, unknown save codes get the generic message.
                default:
                    Logging.LogWarning("Unknown document save error code");
                    return string.Format(Resource.FailedToSaveDocument, fileName);
            }
        }

        ~DocumentHelper()
        {
            // Passes false, so a finalized instance never closes the document.
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // The document is closed only on an explicit Dispose after a successful open.
            if (disposing && _docOpenedSuccessfully)
            {
                m_document.Close();
            }
        }
    }
}
