using Autodesk.Connectivity.WebServices;

namespace Connectivity.Services.BOM
{
    /// <summary>
    /// Turns a file on disk into a vault BOM.
    /// </summary>
    public interface IBomFactory
    {
        Autodesk.Connectivity.WebServices.BOM Create(string fileLocation);
    }
}
