/*
 * Exposes a folder as a request entity: Id doubles as its master id, Name serves as its entity
 * name, both class ids are FLDR, and LinkInfo is a plain settable value.
 */
using Connectivity.Request.Foundation.Currency;

namespace Connectivity.Services.Document
{
    /// <summary> A folder as an entity of the requests. </summary>
    public partial class Folder : IEntity
    {
        public long EntityMasterId { get { return Id; } }

        public string EntityName { get { return Name; } }

        public bool IsCloaked { get { return Cloaked; } }

        public string EntityClassId { get { return "FLDR"; } }

        public string ServerEntityClassId { get { return "FLDR"; } }

        public LinkInfo LinkInfo { get; set; }
    }
}
