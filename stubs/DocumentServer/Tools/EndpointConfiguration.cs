// Stand-in for the web-service library's cloud endpoint choice: the app setting "EndPointType"
// (Test, RC or Prod) picks it; RC when unset.
using System;
using System.Configuration;

namespace Autodesk.Connectivity.WebServicesTools
{
    public enum EndPointType
    {
        Test,
        RC,
        Prod
    }

    public static class EndpointConfiguration
    {
        public static EndPointType GetEndpointType()
        {
            EndPointType type;
            return Enum.TryParse(ConfigurationManager.AppSettings["EndPointType"], true, out type) ? type : EndPointType.RC;
        }
    }
}
