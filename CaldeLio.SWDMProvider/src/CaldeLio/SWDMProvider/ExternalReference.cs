using CaldeLio.SWDMProvider.Enums;

namespace CaldeLio.SWDMProvider
{
    /// <summary>
    /// One external reference of a document: the resolved path, the path as stored in the file,
    /// its broken status and whether it is a virtual (in-assembly) component.
    /// </summary>
    public class ExternalReference
    {
        public ExternalReference(string reference, string storedPath, ReferenceStatus status, bool isVirtual)
        {
            Reference = reference;
            StoredPath = storedPath;
            Status = status;
            IsVirtual = isVirtual;
        }

        public string Reference { get; private set; }

        public string StoredPath { get; private set; }

        public ReferenceStatus Status { get; private set; }

        public bool IsVirtual { get; private set; }

        /// <summary>
        /// The id the reference is known by in reference updates: its stored path.
        /// </summary>
        public string RefId => StoredPath;
    }
}
