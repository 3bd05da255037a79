/*
 * One read-write path to a file-locations file, forwarded to the host by ApprenticeProjectFile.
 */
namespace Connectivity.Services.Inventor
{
    public interface IProjectFile
    {
        string FileLocation {get;set;}
    }
}
