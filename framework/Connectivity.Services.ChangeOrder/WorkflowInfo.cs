using System.Collections.Generic;
using System.Linq;
using WS = Autodesk.Connectivity.WebServices;

namespace Connectivity.Services.ChangeOrder
{
    /// <summary>The states and activities of one workflow, for their display names.</summary>
    public class WorkflowInfo
    {
        public WorkflowInfo(Workflow workflow, IEnumerable<WS.WorkflowState> states, IEnumerable<WS.ChgOrderActivity> activities)
        {
            Workflow = workflow;
            States = states.ToList();
            Activities = activities.ToList();
        }

        public Workflow Workflow { get; private set; }
        public List<WS.WorkflowState> States { get; private set; }
        public List<WS.ChgOrderActivity> Activities { get; private set; }

        /// <summary>The display name of the named state; empty when the workflow has no such state.</summary>
        public string StateDisplayName(string stateName)
        {
            WS.WorkflowState state = States.FirstOrDefault(s => s.Name == stateName);
            return state == null ? string.Empty : state.DispName;
        }

        /// <summary>The display name of the named activity; empty when the workflow has no such activity.</summary>
        public string ActivityDisplayName(string activityName)
        {
            WS.ChgOrderActivity activity = Activities.FirstOrDefault(a => a.Name == activityName);
            return activity == null ? string.Empty : activity.DispName;
        }
    }
}
