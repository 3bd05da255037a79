using Connectivity.Request.Foundation.Currency;

namespace Connectivity.Services.Item
{
    /// <summary> A BOM row as an entity of the requests: its link from the parent to the child item. </summary>
    public partial class BomRow
    {
        public long EntityMasterId { get { return ItemBomLinkMasterId; } }

        /// <summary> A BOM link has no name of its own. </summary>
        public string EntityName { get { return null; } }

        public bool IsCloaked { get { return false; } }

        public bool Locked { get { return false; } }

        public string EntityClassId { get { return "ITEM"; } }

        public string ServerEntityClassId { get { return "ITEM"; } }

        public LinkInfo LinkInfo { get; set; }
    }
}
