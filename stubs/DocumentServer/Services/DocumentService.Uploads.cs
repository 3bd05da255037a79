// Stand-in for the document server's document service (Autodesk.Connectivity.WebServices.DocumentService):
// file versions by master id and version number, files found by content checksum and creation date,
// content taken in by a registered external file uploader, and a version's design-visualization
// attachment and its status. An external uploader fetches the file from another server (a model
// server), which is not rebuilt here: the stand-in's upload holds the named properties as text lines.
using System;
using System.Linq;
using System.Text;

namespace Autodesk.Connectivity.WebServices
{
    public enum DesignVisualizationAttachmentStatus
    {
        None = 0,
        Syncronized = 1,
        NotSyncronized = 2,
        UserVerified = 3,
        Legacy = 4,
    }

    /// <summary> A named value handed to an external file uploader. </summary>
    public partial class NameValuePair
    {
        public string Name { get; set; }
        public string Val { get; set; }
    }

    public partial class File
    {
        public DesignVisualizationAttachmentStatus DesignVisAttmtStatus { get; set; }
    }

    public partial class DocumentService
    {
        /// <summary> The file's version with that number; refuses a version that does not exist. </summary>
        public File GetFileByVersion(long fileMasterId, int versionNumber)
        {
            return GetFilesByVersions(new[] { fileMasterId }, new[] { versionNumber })[0];
        }

        /// <summary> For each master id, its version with that number; refuses a version that does not exist. </summary>
        public File[] GetFilesByVersions(long[] fileMasterIds, int[] versions)
        {
            return Read((d, u) => fileMasterIds.Select((id, i) =>
            {
                File file = Versions(d, id).FirstOrDefault(f => f.VerNum == versions[i]);
                if (file == null)
                    throw Fault(ErrorNotFound, "No version " + versions[i] + " of file " + id + ".");
                return file;
            }).ToArray());
        }

        /// <summary>
        /// For each checksum and creation date (to the second), the latest version of a file
        /// anywhere in the vault with that content; a file with id -1 where none matches.
        /// </summary>
        public File[] FindFilesByDatesAndChecksums(int[] checksums, DateTime[] createDates)
        {
            return Read((d, u) => checksums.Select((checksum, i) =>
            {
                File match = d.Files.Where(f => f.Cksum == checksum
                    && Math.Abs((f.CreateDate.ToUniversalTime() - createDates[i].ToUniversalTime()).TotalSeconds) < 1)
                    .OrderByDescending(f => f.VerNum).FirstOrDefault();
                return match ?? new File { Id = -1, MasterId = -1 };
            }).ToArray());
        }

        /// <summary>
        /// Runs the registered uploader and returns the identifier of its upload, for
        /// AddUploadedFile or CheckinUploadedFile; refuses an uploader that is not registered.
        /// </summary>
        public ByteArray UploadExternalFile(string fileExtension, string uploaderName, NameValuePair[] fileProperties)
        {
            if (!GetRegisteredExternalFileUploaderNames().Contains(uploaderName))
                throw Fault(ErrorNotSupported, "No external file uploader " + uploaderName + " is registered.");
            string text = string.Join("\n", (fileProperties ?? new NameValuePair[0]).Select(p => p.Name + "=" + p.Val));
            Guid upload = UploadFilePart(Guid.Empty, Encoding.UTF8.GetBytes(text));
            return new ByteArray { Bytes = upload.ToByteArray() };
        }

        /// <summary> Attaches the visualization file version to the file version. </summary>
        public void AddDesignVisualizationFileAttachment(long fileId, long attachFileId, string attachSource)
        {
            AddDesignRepresentationFileAttachment(fileId, new FileAssocParam { CldFileId = attachFileId, Typ = AssociationType.Attachment, Source = attachSource });
        }

        public void SetDesignVisualizationAttachmentStatusById(long fileId, DesignVisualizationAttachmentStatus status)
        {
            Write((d, u) => { FileOf(d, fileId).DesignVisAttmtStatus = status; });
        }
    }
}
