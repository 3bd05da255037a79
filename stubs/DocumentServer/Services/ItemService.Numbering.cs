// Stand-in for the document server's item numbering (Autodesk.Connectivity.WebServices.ItemService):
// the store numbers new items with one sequential scheme (see AddItemRevision).
namespace Autodesk.Connectivity.WebServices
{
    public partial class ItemService
    {
        public const long SequentialSchemeId = 1;

        /// <summary>The numbering schemes of items: the store's sequential one.</summary>
        public ItemNumSchm[] GetNumberingSchemes()
        {
            return new[] { new ItemNumSchm { Id = SequentialSchemeId, Name = "Sequential", IsDflt = true } };
        }
    }

    public class ItemNumSchm
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public bool IsDflt { get; set; }
    }
}
