/*
 * Builds a BOM from a file path; BomFactory and BomFactoryBase both implement it.
 */
using Autodesk.Connectivity.WebServices;

namespace Connectivity.Services.BOM
{
    public interface IBomFactory
    {
        Autodesk.Connectivity.WebServices.BOM Create(string fileLocation);
    }
}
