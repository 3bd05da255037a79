using System;

namespace Connectivity.Services.ChangeOrder
{
    /// <summary>One step of a change order's history: an activity done in a state, by whom and when; steps sort by when, newest first.</summary>
    public class ActivityHistory : IComparable<ActivityHistory>
    {
        public ActivityHistory(long stateId, string stateDisplayName, DateTime execTime)
        {
            StateId = stateId;
            StateDisplayName = stateDisplayName;
            ExecTime = execTime;
        }

        public long StateId { get; private set; }
        /// <summary>The state the order was in when the activity was done.</summary>
        public string StateDisplayName { get; private set; }
        public DateTime ExecTime { get; private set; }
        public long ActivityId { get; set; }
        /// <summary>The activity's display name.</summary>
        public string DispName { get; set; }
        public long UserID { get; set; }
        public string UserName { get; set; }

        public int CompareTo(ActivityHistory other)
        {
            return other.ExecTime.CompareTo(ExecTime);
        }
    }
}
