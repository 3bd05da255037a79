// Stand-in for the host's COM API interop: the file behind a document, with its references.
namespace Inventor
{
    public partial interface File
    {
        FileDescriptorsEnumerator ReferencedFileDescriptors { get; }
    }
}
