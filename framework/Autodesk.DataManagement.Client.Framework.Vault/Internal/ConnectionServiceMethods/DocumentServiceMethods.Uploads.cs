/*
 * Forwards version, content and external-upload calls to the document service. The upload calls
 * turn the association list into parallel dependency and attachment arrays and turn the byte
 * identifier that UploadExternalFile returns into a Guid. Their parameter order differs from the
 * service's, so arguments are rearranged when passed on.
 */
using System;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;

namespace Autodesk.DataManagement.Client.Framework.Vault.Internal.ConnectionServiceMethods
{
    /// <summary>
    /// Files by version or by content, and files whose content an external uploader has already
    /// brought to the server (added or checked in by the upload's identifier).
    /// </summary>
    public partial class DocumentServiceMethods
    {
        /// <summary>
        /// Master ids and versions go as parallel arrays, paired by index.
        /// </summary>
        public File[] GetFilesByVersions(Connection conn, long[] fileMasterIds, int[] versions)
        {
            return Service(conn).GetFilesByVersions(fileMasterIds, versions);
        }

        public File[] GetLatestFilesByMasterIds(Connection conn, long[] fileMasterIds)
        {
            return Service(conn).GetLatestFilesByMasterIds(fileMasterIds);
        }

        /// <summary>
        /// Checksums and creation dates also go as parallel arrays, paired by index.
        /// </summary>
        public File[] FindFilesByDatesAndChecksums(Connection conn, int[] checksums, DateTime[] createDates)
        {
            return Service(conn).FindFilesByDatesAndChecksums(checksums, createDates);
        }

        /// <summary>
        /// The returned bytes are the upload's identifier, which AddUploadedFile and
        /// CheckinUploadedFile take back.
        /// </summary>
        public ByteArray UploadExternalFile(Connection conn, string fileExtension, string uploaderName, NameValuePair[] fileProperties)
        {
            return Service(conn).UploadExternalFile(fileExtension, uploaderName, fileProperties);
        }

        public File AddUploadedFile(Connection conn, long folderId, string fileName, DateTime lastWrite, string comment, FileAssocParam[] associations,
            BOM bom, FileClassification fileClassification, bool hidden, ByteArray uploadIdentifier)
        {
            // Comment is passed before lastWrite here, the reverse of this method's order. The
            // Guid constructor needs exactly 16 identifier bytes and throws on any other length.
            return Service(conn).AddUploadedFile(folderId, fileName, comment, lastWrite,
                DependIds(associations, AssociationType.Dependency), DependSources(associations, AssociationType.Dependency),
                DependIds(associations, AssociationType.Attachment), DependSources(associations, AssociationType.Attachment),
                bom, fileClassification, hidden, new Guid(uploadIdentifier.Bytes));
        }

        public File CheckinUploadedFile(Connection conn, long fileMasterId, string comment, bool keepCheckedOut, DateTime lastWrite, FileAssocParam[] associations,
            BOM bom, bool copyBom, string newFileName, FileClassification fileClassification, bool hidden, ByteArray uploadIdentifier)
        {
            // Here the Guid goes before the classification and hidden flag, following the
            // service's order rather than this method's; the same 16-byte rule applies.
            return Service(conn).CheckinUploadedFile(fileMasterId, comment, keepCheckedOut, lastWrite,
                DependIds(associations, AssociationType.Dependency), DependSources(associations, AssociationType.Dependency),
                DependIds(associations, AssociationType.Attachment), DependSources(associations, AssociationType.Attachment),
                bom, copyBom, newFileName, new Guid(uploadIdentifier.Bytes), fileClassification, hidden);
        }
    }
}
