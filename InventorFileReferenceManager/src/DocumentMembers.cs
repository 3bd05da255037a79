using System;
using System.Collections.Generic;

namespace InventorFileReferenceManager
{
    /// <summary>
    /// The document's calls that 141 and 159 make; each hands on to the native document.
    /// </summary>
    public unsafe partial class Document
    {
        private static void _DeleteNativeDocument(FRMxDocument* sourceDoc)
        {
            FRMxDocument.Delete(sourceDoc);
        }

        public string GetFullFileName()
        {
            return m_sourceDoc->GetFullFileName();
        }

        public string GetDatabaseRevisionId()
        {
            return m_sourceDoc->GetDatabaseRevisionId();
        }

        /// <summary>
        /// Adds a descriptor per reference; a reference that cannot be found has no resolved name.
        /// </summary>
        public bool GetReferences(List<FileDescriptor> references)
        {
            if (m_sourceDoc == null)
                return false;
            foreach (FRMxReference reference in m_sourceDoc->GetReferences())
            {
                FileDescriptor descriptor = new FileDescriptor();
                descriptor.m_FileID = reference.FileID;
                descriptor.m_FullFileName = reference.Path;
                descriptor.m_LibraryName = reference.Library;
                descriptor.m_ResolvedFullFileName = m_sourceDoc->Resolve(reference);
                descriptor.m_LastSavedLocation = reference.Path;
                descriptor.m_IsForeignReference = reference.Foreign;
                descriptor.m_IsCloudFile = reference.Cloud;
                descriptor.m_PermanentDriveId = reference.DriveId;
                references.Add(descriptor);
            }
            return true;
        }

        public string GetRedirectionInfo()
        {
            return m_sourceDoc->GetRedirectionInfo();
        }

        /// <summary>
        /// Repoints the references the stream names and saves the document.
        /// </summary>
        public void SetRedirectionInfo(string redirectionInfo)
        {
            m_sourceDoc->SetRedirectionInfo(redirectionInfo);
        }
    }
}
