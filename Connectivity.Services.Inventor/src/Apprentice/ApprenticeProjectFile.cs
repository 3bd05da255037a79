/*
 * Adapts an ApprenticeServer to IProjectFile by forwarding every FileLocation read and write
 * straight to the server's FileLocations.FileLocationsFile, keeping no value of its own.
 */
namespace Connectivity.Services.Inventor.Apprentice
{
    public class ApprenticeProjectFile : IProjectFile
    {
        private readonly ApprenticeServer _apprenticeServer;

        public ApprenticeProjectFile(ApprenticeServer apprenticeServer)
        {
            _apprenticeServer = apprenticeServer;
        }


        public string FileLocation
        {
            get
            {
                return _apprenticeServer.FileLocations.FileLocationsFile;
            }
            set
            {
                _apprenticeServer.FileLocations.FileLocationsFile = value;
            }
        }
    }
}
