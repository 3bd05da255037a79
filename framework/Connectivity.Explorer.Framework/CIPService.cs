// Stand-in for the usage-reporting (customer involvement) service of the client, not rebuilt:
// it is never enabled, records nothing and runs no heartbeat.
namespace Connectivity.Explorer.Framework
{
    public partial class CIPService
    {
        private static readonly CIPService s_instance = new CIPService();

        public static CIPService GetInstance()
        {
            return s_instance;
        }

        public bool IsEnabled
        {
            get { return false; }
        }

        public void RecordCustomWaypoint(string product, object info, string waypoint, bool flush)
        {
        }

        public void KillHeartBeat()
        {
        }
    }
}
