using System.IO;

namespace Connectivity.Services.BOM
{
    /// <summary>
    /// A file known by name and local location.
    /// </summary>
    public partial interface IDocument
    {
        FileInfo Location { get; }
    }
}
