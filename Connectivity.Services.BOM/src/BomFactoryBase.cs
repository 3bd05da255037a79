/*
 * Base for BOM factories that each serve one IApplication; BomFactory compares that Application's
 * runtime type to choose a factory for a file.
 */
using Autodesk.Connectivity.WebServices;
using Connectivity.Services.BOM.Applications;

namespace Connectivity.Services.BOM
{
    public abstract class BomFactoryBase : IBomFactory
    {
        public IApplication Application { get; private set; }

        public BomFactoryBase(IApplication application)
        {
            Application = application;
        }

        public abstract Autodesk.Connectivity.WebServices.BOM Create(string fileLocation);
    }
}
