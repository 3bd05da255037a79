namespace Autodesk.Common.IO
{
    /// <summary>
    /// A path relative to a root (implemented by <see cref="RelativePath"/>).
    /// </summary>
    public interface IRelativePath
    {
        string Value { get; }
        IRelativePath GetParentFolder();
        bool IsDescendentOf(IRelativePath path);
    }

    /// <summary>
    /// A relative path to a file.
    /// </summary>
    public interface IFileRelativePath : IRelativePath
    {
    }

    /// <summary>
    /// A relative path to a folder.
    /// </summary>
    public interface IFolderRelativePath : IRelativePath
    {
    }
}
