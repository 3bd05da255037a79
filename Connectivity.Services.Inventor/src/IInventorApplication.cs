/*
 * Common host surface: project file, file manager, version, untyped Open and Release.
 */
namespace Connectivity.Services.Inventor
{
    using global::Inventor;

    public interface IInventorApplication
    {
        IProjectFile ProjectFile { get; }

        FileManager FileManager { get; }
        SoftwareVersion SoftwareVersion { get; }

        object Open(string fileFullPath);

        bool Release();
    }
}
