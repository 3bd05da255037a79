// Stand-in for the host's COM API interop: the open documents of the application.
using System.Collections;

namespace Inventor
{
    public partial interface Documents : IEnumerable
    {
        /// <summary>OpenVisible false opens the document without a window.</summary>
        _Document Open(string FullDocumentName, bool OpenVisible = true);
    }
}
