using System.IO;

namespace Connectivity.Services.BOM
{
    /// <summary>
    /// A file known by name and local location.
    /// </summary>
    public interface IDocument
    {
        string Name { get; }
        FileInfo Location { get; }
    }
}
