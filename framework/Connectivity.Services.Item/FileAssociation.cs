using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using WS = Autodesk.Connectivity.WebServices;

namespace Connectivity.Services.Item
{
    /// <summary>
    /// A file linked to an item iteration: the file version, how the item uses it (its link
    /// type), what the link is (the item's own design files, a document based on them, or an
    /// attachment), whether an attachment is pinned to its version, and whether the file is
    /// hidden from the user.
    /// </summary>
    public class FileAssociation
    {
        /// <summary>
        /// What the link is. The callers name the same three kinds several ways: the design
        /// files the item is made from (its composition), documents based on them (drawings,
        /// prints), and attachments.
        /// </summary>
        public enum AssociationType
        {
            ASSOC_TYPE_NONE = 0,
            ASSOC_TYPE_DESIGN_DOC_OF = 1,
            ASSOC_TYPE_ATTACHMENT = 2,

            Primary = ASSOC_TYPE_NONE,
            PRIMARY = ASSOC_TYPE_NONE,
            CAD = ASSOC_TYPE_NONE,
            ASSOCIATED = ASSOC_TYPE_NONE,
            File = ASSOC_TYPE_NONE,
            Cadlink = ASSOC_TYPE_NONE,
            Document = ASSOC_TYPE_NONE,
            Component = ASSOC_TYPE_NONE,
            Assembly = ASSOC_TYPE_NONE,
            Managed = ASSOC_TYPE_NONE,
            Reference = ASSOC_TYPE_NONE,
            Link = ASSOC_TYPE_NONE,
            PrimaryContent = ASSOC_TYPE_NONE,
            DesignDocs = ASSOC_TYPE_NONE,

            Print = ASSOC_TYPE_DESIGN_DOC_OF,
            BasedOnDependency = ASSOC_TYPE_DESIGN_DOC_OF,
            Dependency = ASSOC_TYPE_DESIGN_DOC_OF,
            Derived = ASSOC_TYPE_DESIGN_DOC_OF,
            Native = ASSOC_TYPE_DESIGN_DOC_OF,
            ViewRepDrawings = ASSOC_TYPE_DESIGN_DOC_OF,

            Attachment = ASSOC_TYPE_ATTACHMENT,
            ATTACHMENT = ASSOC_TYPE_ATTACHMENT,
            Embedded = ASSOC_TYPE_ATTACHMENT,
            Thumbnail = ASSOC_TYPE_ATTACHMENT,
            Substitute = ASSOC_TYPE_ATTACHMENT,
        }

        public FileAssociation(Connection connection, long fileIterationId, string fileName, int fileVersion,
            AssociationType type, bool isPinned, ItemFileLinkType fileLinkType, bool fileCloaked)
        {
            FileIterationID = fileIterationId;
            FileName = fileName;
            FileVersion = fileVersion;
            Type = type;
            IsPinned = isPinned;
            FileLinkType = fileLinkType;
            FileCloaked = fileCloaked;
        }

        /// <summary> A link to the file version, whose name and version the server gives. </summary>
        public FileAssociation(Connection connection, long fileIterationId, AssociationType type, bool isPinned)
        {
            WS.File file = connection.WebServiceManager.DocumentService.GetFileById(fileIterationId);
            FileIterationID = fileIterationId;
            FileName = file.Name;
            FileVersion = file.VerNum;
            FileCloaked = file.Cloaked;
            Type = type;
            IsPinned = isPinned;
            FileLinkType = type == AssociationType.ASSOC_TYPE_ATTACHMENT ? ItemFileLinkType.Tertiary : ItemFileLinkType.Primary;
        }

        public long FileIterationID { get; private set; }

        public string FileName { get; private set; }

        /// <summary> The version number of the file. </summary>
        public int FileVersion { get; private set; }

        public AssociationType Type { get; private set; }

        public bool IsPinned { get; private set; }

        public ItemFileLinkType FileLinkType { get; set; }

        public bool FileCloaked { get; private set; }

        /// <summary> The design component the file stands for; none in this vault's links. </summary>
        public string ComponentUniqueId
        {
            get { return null; }
        }

        public override bool Equals(object obj)
        {
            FileAssociation other = obj as FileAssociation;
            return other != null && other.FileIterationID == FileIterationID && other.Type == Type && other.FileLinkType == FileLinkType;
        }

        public override int GetHashCode()
        {
            return FileIterationID.GetHashCode() ^ (int)Type;
        }
    }
}
