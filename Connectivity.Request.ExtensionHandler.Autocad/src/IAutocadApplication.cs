/*
 * Describes a host that checks installation, opens, saves and closes a file, and cleans up.
 */
namespace Connectivity.Request.ExtensionHandler.Autocad.Internal
{
    internal interface IAutocadApplication
    {
        bool IsInstalled();
        void FileOpenSaveAndClose(string fileFullPath);
        void CleanUp();
    }
}
