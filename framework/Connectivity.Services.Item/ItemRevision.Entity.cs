using Connectivity.Request.Foundation.Currency;

namespace Connectivity.Services.Item
{
    /// <summary> An item iteration as an entity of the requests, named by its item number. </summary>
    public partial class ItemRevision : IEntity
    {
        public string EntityName { get { return ItemNumber; } }

        /// <summary> The server state of an item holds no cloaking: an item the user reads is shown. </summary>
        public bool IsCloaked { get { return false; } }

        public string EntityClassId { get { return "ITEM"; } }

        public string ServerEntityClassId { get { return "ITEM"; } }

        public LinkInfo LinkInfo { get; set; }
    }
}
