namespace Autodesk.Common.IO
{
    /// <summary>
    /// A full path in the file system (implemented by <see cref="FileSystemPath"/>).
    /// </summary>
    public interface IFileSystemPath
    {
        string Value { get; }
    }

    /// <summary>
    /// A full path to a file.
    /// </summary>
    public interface IFilePath : IFileSystemPath
    {
    }

    /// <summary>
    /// A full path to a folder.
    /// </summary>
    public interface IFolderPath : IFileSystemPath
    {
    }
}
