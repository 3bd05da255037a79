using Connectivity.Request.Foundation.Currency;

namespace Connectivity.Services.Document
{
    /// <summary> A custom object as an entity of the requests: one iteration, under its own id. </summary>
    public partial class CustomEntity
    {
        public long EntityIterationId { get { return Id; } }

        public long EntityMasterId { get { return Id; } }

        public string EntityName { get { return Name; } }

        /// <summary> Custom objects are not locked. </summary>
        public bool Locked { get { return false; } }

        public string ServerEntityClassId { get { return ClassId; } }

        public LinkInfo LinkInfo { get; set; }
    }
}
