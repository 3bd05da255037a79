// Stand-in for the document server's file-element (family) search types and the facility,
// bulk-threshold and upload-identifier types (Autodesk.Connectivity.WebServices).
namespace Autodesk.Connectivity.WebServices
{
    public enum FileElementDataType
    {
        eSTRING,
        eNUMERIC,
        eBOOL,
        eDATETIME
    }

    public enum SearchOperator
    {
        Contains = 1,
        DoesNotContain = 2,
        IsExactly = 3,
        IsEmpty = 4,
        IsNotEmpty = 5,
        GreaterThan = 6,
        GreaterThanOrEqualTo = 7,
        LessThan = 8,
        LessThanOrEqualTo = 9,
        IsEqualTo = 10,
        IsNotEqualTo = 11
    }

    public enum SearchRule
    {
        May,
        Must
    }

    public enum FilterType
    {
        Include,
        Exclude
    }

    public partial class FileElementPropDef
    {
        public string Id { get; set; }
        public string DispName { get; set; }
        public FileElementDataType Typ { get; set; }
    }

    public partial class FileElementProp
    {
        public FileElementPropDef PropDef { get; set; }
        public object Val { get; set; }
    }

    public partial class FileElement
    {
        public long FileMasterId { get; set; }
        public long FileIterationId { get; set; }
        public FileElementProp[] PropArray { get; set; }
    }

    public partial class Facet
    {
        public object Val { get; set; }
        public long Cnt { get; set; }
    }

    public partial class FacetSet
    {
        public FileElementPropDef PropDef { get; set; }
        public Facet[] FacetArray { get; set; }
    }

    public partial class FacetSetFilter
    {
        public FilterType Typ { get; set; }
        public string[] FilterPropDefIdArray { get; set; }
    }

    public partial class FESearchCond
    {
        public string PropDefId { get; set; }
        public SearchOperator SrchOper { get; set; }
        public string Val { get; set; }
    }

    public partial class FESearchClause
    {
        public SearchRule SrchRule { get; set; }
        public FESearchCond[] CondArray { get; set; }
    }

    public partial class Facility
    {
        public string Name { get; set; }
    }

    /// <summary> The identifier of content uploaded ahead of the call that adds or checks it in. </summary>
    public partial class ByteArray
    {
        public byte[] Bytes { get; set; }
    }
}
