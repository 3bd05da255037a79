using System.Net.NetworkInformation;

namespace Connectivity.Common.Utils
{
    /// <summary> Whether this machine has a working network interface. </summary>
    public class NetworkConnectivity
    {
        public bool IsInternetAvailable => NetworkInterface.GetIsNetworkAvailable();
    }
}
