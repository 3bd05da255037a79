using WS = Autodesk.Connectivity.WebServices;

namespace Connectivity.Services.ChangeOrder
{
    /// <summary>A routing: who holds which role on the change orders that use it.</summary>
    public partial class Routing
    {
        public Routing(WS.ChgOrderRouting routing)
        {
            Id = routing.Id;
            Name = routing.Name;
            WorkflowId = routing.WorkflowId;
            ReqAllApproval = routing.ReqAllAppr;
            IsActive = routing.IsActive;
            IsDefault = routing.IsDflt;
        }

        public long Id { get; set; }
        public string Name { get; set; }
        public long WorkflowId { get; private set; }
        public bool ReqAllApproval { get; set; }
        public bool IsActive { get; set; }
        public bool IsDefault { get; set; }

        public Routing Clone()
        {
            return (Routing)MemberwiseClone();
        }

        /// <summary>The routing's name, as the routing lists show and sort it.</summary>
        public override string ToString()
        {
            return Name;
        }
    }
}
