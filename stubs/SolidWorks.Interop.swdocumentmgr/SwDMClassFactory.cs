// Stand-in for the document manager's class factory (SolidWorks.Interop.swdocumentmgr). The real
// factory hands out the document manager only for a valid licence key issued by the CAD vendor;
// this stand-in holds no licence data, so it refuses every key and returns no application.
namespace SolidWorks.Interop.swdocumentmgr
{
    public class SwDMClassFactory : ISwDMClassFactory
    {
        public SwDMApplication GetApplication(string LicenseKey)
        {
            return null;
        }
    }

    public interface ISwDMClassFactory
    {
        SwDMApplication GetApplication(string LicenseKey);
    }
}
