using Autodesk.Connectivity.WebServices;

namespace Autodesk.DataManagement.Client.Framework.Vault.Internal.ConnectionServiceMethods
{
    /// <summary> Calls of the server's information service that need no sign-in. </summary>
    public static class InformationServiceMethods
    {
        /// <summary> The products the server runs. </summary>
        public static Product[] GetSupportedProducts(string server)
        {
            return new InformationService { Url = server }.GetSupportedProducts();
        }
    }
}
