// Stand-in for the licence manager's cloud-service entitlement check: no service is entitled and
// no user is a subscriber.
namespace Autodesk.Connectivity.WebServices
{
    public enum ServiceEntitlement
    {
        TrialEntitled,
        TrialNotEntitled,
        NotLoggedIn,
        VaultNotEntitled,
        Error,
        NoConnection
    }

    public static class LicenseManagerServiceEntitlement
    {
        public static ServiceEntitlement GetServiceEntitlement(this LicenseManager manager, string featureId)
        {
            return ServiceEntitlement.VaultNotEntitled;
        }

        public static bool IsSubscriber(this LicenseManager manager)
        {
            return false;
        }
    }
}
