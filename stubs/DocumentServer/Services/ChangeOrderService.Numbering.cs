// Stand-in for the document server's change-order numbering (Autodesk.Connectivity.WebServices.ChangeOrderService):
// the store numbers change orders with one sequential scheme, "CO" and six digits (see GetNextChangeOrderNumber).
namespace Autodesk.Connectivity.WebServices
{
    public partial class ChangeOrderService
    {
        public const long SequentialSchemeId = 1;

        /// <summary>The numbering schemes of change orders: the store's sequential one.</summary>
        public ChgOrderNumSchm[] GetNumberingSchemes()
        {
            return new[] { new ChgOrderNumSchm { Id = SequentialSchemeId, Name = "Sequential", IsDflt = true } };
        }

        /// <summary>The next number of the scheme.</summary>
        public string GetNextChangeOrderNumberBySchemeId(long schemeId)
        {
            if (schemeId != SequentialSchemeId)
                throw Fault(ErrorNotFound, "No numbering scheme " + schemeId + ".");
            return GetNextChangeOrderNumber();
        }
    }

    public class ChgOrderNumSchm
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public bool IsDflt { get; set; }
    }
}
