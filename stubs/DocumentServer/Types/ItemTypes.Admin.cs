// Stand-in for the document server's item data types (Autodesk.Connectivity.WebServices): the
// result of purging an item's old iterations, how assigning items links subcomponent files,
// and the watermark the server gives for a file of an item.
namespace Autodesk.Connectivity.WebServices
{
    /// <summary>How many iterations of an item a purge deleted.</summary>
    public partial class ItemDelStatus
    {
        public long DelCount { get; set; }
    }

    /// <summary>How an assign links the files of subcomponents to the items.</summary>
    public enum ItemSubComponentLinkType
    {
        eItemPrimarySubcomponentChild = 0,
        eItemSubcomponentChild = 1,
        ALLOW_SUBCOMPONENT_EXPLICIT_PRIMARY_LINKS = eItemPrimarySubcomponentChild,
        StandardComponent = eItemSubcomponentChild,
    }

    public enum WmarkType
    {
        Text = 0,
        Prop = 1,
    }

    /// <summary>A watermark to draw on a file of an item: its text, or the property it reads.</summary>
    public partial class Wmark
    {
        public WmarkType Typ { get; set; }
        public string Text { get; set; }
        public string[] EntClassIdArray { get; set; }
        public long[] PropDefIdArray { get; set; }
    }
}
