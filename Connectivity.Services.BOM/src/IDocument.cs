using System.IO;

namespace Connectivity.Services.BOM
{
    /// <summary>
    /// A file known by name and local location.
    /// </summary>
    public interface IDocument
    {
        /// <summary>
        /// File name with extension.
        /// </summary>
        string Name { get; }

        FileInfo Location { get; }
    }
}
