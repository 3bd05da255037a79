// Stand-in for the host's COM API interop: one reference of a file.
using System.Collections;

namespace Inventor
{
    public partial interface FileDescriptor
    {
        string FullFileName { get; }

        /// <summary>Repoints the reference to the given full path.</summary>
        void ReplaceReference(string FullFileName);
    }

    public partial interface FileDescriptorsEnumerator : IEnumerable
    {
    }
}
