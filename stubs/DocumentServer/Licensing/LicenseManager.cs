// Stand-in for the client licence manager of the web-service library (Autodesk.Connectivity.WebServices.LicenseManager):
// it grants no licence; SetIsEnvironmentEnabled only records that the host environment is switched on.
namespace Autodesk.Connectivity.WebServices
{
    public sealed class LicenseManager
    {
        private static readonly LicenseManager s_instance = new LicenseManager();

        private LicenseManager()
        {
        }

        public static LicenseManager Instance
        {
            get { return s_instance; }
        }

        /// <summary>True once a host (such as the mail-client add-in) has switched its environment on.</summary>
        public bool IsEnvironmentEnabled { get; private set; }

        public void SetIsEnvironmentEnabled()
        {
            IsEnvironmentEnabled = true;
        }
    }
}
