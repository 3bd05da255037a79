// Stand-in for the document server's types: the component a BOM row stands for when no item does.

namespace Autodesk.Connectivity.WebServices
{
    public partial class ItemAssoc
    {
        /// <summary>The design component the row stands for; 0 for a row of a child item (the store keeps only those).</summary>
        public long BOMCompId { get; set; }
    }
}
