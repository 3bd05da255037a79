using Connectivity.Request.Foundation.Currency;

namespace Connectivity.Services.Document
{
    /// <summary> A file (its latest version) as an entity of the requests. </summary>
    public partial class File : IEntity
    {
        public long EntityMasterId { get { return MasterId; } }

        public string EntityName { get { return Name; } }

        public string EntityClassId { get { return "FILE"; } }

        public string ServerEntityClassId { get { return "FILE"; } }

        public LinkInfo LinkInfo { get; set; }
    }
}
