using System;

namespace Autodesk.DataManagement.Addin.Framework.Currency
{
    /// <summary> A local file as the add-ins see it (Services.File). </summary>
    public interface IFile
    {
        string FullPathName { get; set; }
        string Path { get; }
        string Name { get; }
        bool Exists { get; }
        int Checksum { get; }
        long Size { get; }
        string NormalizedFullPathName { get; }
        DateTime CreateTime { get; set; }
        DateTime LastModifiedTime { get; set; }
    }
}
