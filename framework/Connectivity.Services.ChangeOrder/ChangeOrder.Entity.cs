using Connectivity.Request.Foundation.Currency;

namespace Connectivity.Services.ChangeOrder
{
    /// <summary> A change order as an entity of the requests: one iteration, under its own id. </summary>
    public partial class ChangeOrder : IEntity
    {
        public long EntityIterationId { get { return Id; } }

        public long EntityMasterId { get { return Id; } }

        /// <summary> The server state of a change order holds no cloaking. </summary>
        public bool IsCloaked { get { return false; } }

        public string EntityClassId { get { return "CO"; } }

        public string ServerEntityClassId { get { return "CO"; } }

        public LinkInfo LinkInfo { get; set; }
    }
}
