using Autodesk.DataManagement.Client.Framework.Currency;

namespace Autodesk.DataManagement.Client.Framework.Vault.Currency.FileSystem
{
    /// <summary>
    /// One reference inside a file: its id in that file, the local path it must point to and the
    /// tag of the program that wrote it (such as "INVENTOR"; empty when unknown).
    /// </summary>
    public class FileReference
    {
        public FileReference(string refId, FilePathAbsolute path, string sourceTag)
        {
            RefId = refId;
            Path = path;
            SourceTag = sourceTag ?? string.Empty;
        }

        public string RefId { get; private set; }
        public FilePathAbsolute Path { get; private set; }
        public string SourceTag { get; private set; }
    }
}
