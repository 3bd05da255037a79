namespace Autodesk.Common.IO
{
    /// <summary>
    /// Directory helpers (implemented by <see cref="Implementation.Directory"/>).
    /// </summary>
    public interface IDirectory
    {
        bool IsDescendentOf(string candidateFileOrFolder, string parentFolder);
        string NormalizePath(string path);
    }
}
