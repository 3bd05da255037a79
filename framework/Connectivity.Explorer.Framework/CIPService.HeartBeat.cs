// Stand-in for the usage-reporting service (see CIPService.cs): the heartbeat a signed-in session
// starts and stops does not run.
namespace Connectivity.Explorer.Framework
{
    public partial class CIPService
    {
        public void StartHeartBeat()
        {
        }

        public void StopHeartBeat()
        {
        }
    }
}
