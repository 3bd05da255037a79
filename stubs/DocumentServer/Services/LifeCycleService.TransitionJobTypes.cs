// Stand-in for the document server's lifecycle service (Autodesk.Connectivity.WebServices.LifeCycleService):
// reads and sets the custom job types that a lifecycle state transition queues.
using System.Linq;

namespace Autodesk.Connectivity.WebServices
{
    public partial class LifeCycleService
    {
        /// <summary> The job types of each transition, in the order of the ids; a transition without any gets an empty entry. </summary>
        public LfCycTransJobTypes[] GetJobTypesByLifeCycleStateTransitionIds(long[] transitionIds)
        {
            return Read((d, u) => transitionIds.Select(id => new LfCycTransJobTypes
            {
                TransId = id,
                JobTypes = d.LfCycTransJobTypes.Where(t => t.TransId == id).Select(t => t.JobTypes).FirstOrDefault() ?? new string[0]
            }).ToArray());
        }

        public void UpdateLifeCycleStateTransitionJobTypes(long transitionId, string[] jobTypes)
        {
            Write((d, u) =>
            {
                d.LfCycTransJobTypes.RemoveAll(t => t.TransId == transitionId);
                d.LfCycTransJobTypes.Add(new LfCycTransJobTypes { TransId = transitionId, JobTypes = jobTypes ?? new string[0] });
            });
        }
    }
}
