// Stand-in for the document server's property constraints and compliance failures
// (Autodesk.Connectivity.WebServices): a rule on a property's values within a category, and the
// properties of an entity whose values break its category's rules.
namespace Autodesk.Connectivity.WebServices
{
    public enum PropConstrTyp
    {
        ValueRequired,
        MinimumLength,
        MaximumLength,
        MinimumValue,
        MaximumValue,
        MinimumDate,
        MaximumDate,
    }

    public partial class PropConstr
    {
        public long PropDefId { get; set; }
        public long CatId { get; set; }
        public PropConstrTyp Typ { get; set; }
        public string Val { get; set; }
    }

    public partial class PropCompFail
    {
        public long EntityId { get; set; }
        public long[] PropDefIds { get; set; }
    }
}
