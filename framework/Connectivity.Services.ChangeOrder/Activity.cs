/*
 * Holds a read-only copy of a web-service change-order activity: its id, names and the ids of the
 * states it moves between.
 */
using WS = Autodesk.Connectivity.WebServices;

namespace Connectivity.Services.ChangeOrder
{
    /// <summary>A workflow activity that a change order offers its user now.</summary>
    public class Activity
    {
        /// <summary>
        /// Reads the service object's fields once, so later changes to that object don't show here.
        /// </summary>
        public Activity(WS.ChgOrderActivity activity)
        {
            Id = activity.Id;
            Name = activity.Name;
            DisplayName = activity.DispName;
            FromStateId = activity.FromStateId;
            ToStateId = activity.ToStateId;
        }

        public long Id { get; private set; }
        public string Name { get; private set; }
        public string DisplayName { get; private set; }
        public long FromStateId { get; private set; }
        public long ToStateId { get; private set; }
    }
}
