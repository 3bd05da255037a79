using System;

namespace Connectivity.Services.Document
{
    /// <summary>Which associations of a file an association query follows; the first four values are the service's own.</summary>
    [Flags]
    public enum FileAssociationTypeEnum
    {
        None = 0,
        Dependency = 1,
        Attachment = 2,
        All = 3,
        Reference = 4,
        UpToDate = 8,
        LibraryContent = 16,
        AttachedTo = 32,
        /// <summary>The files attached to a file (the same associations as Attachment).</summary>
        AttachmentFile = Attachment,
    }
}
