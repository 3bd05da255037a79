using Connectivity.Services.Document;

namespace Connectivity.Explorer.Document
{
    /// <summary> A file version attached to an item or change order, and whether the attachment is pinned to that version. </summary>
    public class FileVersionAndPin
    {
        public FileVersionAndPin(FileVersion file, bool isPinned)
        {
            File = file;
            IsPinned = isPinned;
        }

        public FileVersion File { get; private set; }

        public bool IsPinned { get; set; }

        public bool Pin
        {
            get { return IsPinned; }
        }
    }
}
