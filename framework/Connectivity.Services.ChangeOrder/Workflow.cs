/*
 * Copies a change-order workflow's id, name, display name and default flag from the web-service
 * record once, at construction; outside code can read these properties but never set them.
 */
using WS = Autodesk.Connectivity.WebServices;

namespace Connectivity.Services.ChangeOrder
{
    /// <summary>A change-order workflow.</summary>
    public class Workflow
    {
        public Workflow(WS.ChgOrderWorkflow workflow)
        {
            Id = workflow.Id;
            Name = workflow.Name;
            DisplayName = workflow.DispName;
            IsDefault = workflow.IsDflt;
        }

        public long Id { get; private set; }
        public string Name { get; private set; }
        public string DisplayName { get; private set; }
        public bool IsDefault { get; private set; }
    }
}
