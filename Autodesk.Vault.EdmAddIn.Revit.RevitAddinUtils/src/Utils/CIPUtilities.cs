// Plain stand-in for the add-in's customer-involvement (usage analytics) recorder: the analytics
// service is not rebuilt, so a waypoint is only written to the add-in's log.
using DataManagement.Common.Logging;

namespace Autodesk.Vault.EdmAddIn.Revit.Utils
{
    public class CIPUtilities
    {
        private static readonly CIPUtilities s_instance = new CIPUtilities();

        public static CIPUtilities Instance
        {
            get { return s_instance; }
        }

        public void RecordSimpleWaypoint(string waypoint, string attribute, string value)
        {
            Logger.LogInformation(string.Format("waypoint {0}: {1}={2}", waypoint, attribute, value));
        }

        public void RecordWaypoint(string waypoint, System.Collections.Generic.List<global::Connectivity.Explorer.Framework.CIPService.AttributeWithValue> attributes)
        {
            Logger.LogInformation(string.Format("waypoint {0}: {1} attributes", waypoint, attributes.Count));
        }
    }
}
