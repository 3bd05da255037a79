// Stand-in for the host's COM API interop: a document's references to foreign (OLE) files.
using System.Collections;

namespace Inventor
{
    public partial interface ReferencedOLEFileDescriptor
    {
        string FullFileName { get; }
        FileDescriptor FileDescriptor { get; }
    }

    public partial interface ReferencedOLEFileDescriptors : IEnumerable
    {
    }
}
