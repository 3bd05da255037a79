// Stand-in for the document server's package data types (Autodesk.Connectivity.WebServices): items
// and BOM rows as written to and read from an ERP package file, the column mapping, the preview of
// an uploaded file, and the conflicts and resolutions of an import.
using System;

namespace Autodesk.Connectivity.WebServices
{
    public enum FileFormat
    {
        FF_DWF,
        FF_CSVLEVEL,
        FF_CSVPARENT,
        FF_TDLLEVEL,
        FF_TDLPARENT,
        FF_XML,
        FF_OTHER,
    }

    /// <summary>Which BOM of an item a package holds: the tip one, or the one with its views.</summary>
    public enum BOMTyp
    {
        kTipBOMType,
        kBOMViewsType,
    }

    public enum PkgResolutionMethod
    {
        None,
        Ignore,
        Overwrite,
        Create,
        CanNotImport,
    }

    public enum PkgRestrictionStatus
    {
        None,
        Ignore,
        Failure,
        ParentPrevent,
        CloakedChildren,
        ReadOnly,
        NotOwned,
        Locked,
        Inaccessible,
        ChangeOrderControl,
        CircularReference,
        AttachmentFailure,
        Released,
    }

    [Flags]
    public enum ItemConflictTyp
    {
        None = 0,
        InvalidItemNumber = 1,
        UomMismatched = 2,
        ItemTypMismatched = 4,
        InvalidRevisionNumber = 8,
        StatusMismatched = 16,
        TitleMismatched = 32,
        DescriptionMismatched = 64,
    }

    public partial class PkgProp
    {
        public string Name { get; set; }
        public string Val { get; set; }
    }

    public partial class AttmtConflict
    {
        public bool IsSame { get; set; }
    }

    public partial class PkgAttmt
    {
        public long FileId { get; set; }
        public string Name { get; set; }
        public int CheckSum { get; set; }
        public long FileSize { get; set; }
        public bool Cloaked { get; set; }
        public PkgResolutionMethod Resolution { get; set; }
        public string OriginalName { get; set; }
        public string ImportFolder { get; set; }
        public AttmtConflict Conflict { get; set; }
    }

    public partial class ItemConflict
    {
        public ItemConflictTyp ConflictTyp { get; set; }
        public bool ItemExists { get; set; }
        /// <summary>The package's revision is the same as or later than the vault's.</summary>
        public bool IsRevGE { get; set; }
    }

    public partial class Resolution
    {
        public PkgResolutionMethod ResolutionMethod { get; set; }
        public PkgRestrictionStatus Restric { get; set; }
    }

    /// <summary>An item of a package; ID is its iteration, MasterID its master.</summary>
    public partial class PkgItem
    {
        public long ID { get; set; }
        public long MasterID { get; set; }
        public long RevId { get; set; }
        public string RevNum { get; set; }
        public string ItemNum { get; set; }
        public long NumSchmId { get; set; }
        public long UoMID { get; set; }
        public string UoM { get; set; }
        public string ItemTitle { get; set; }
        public long ItemTypId { get; set; }
        public string ItemTyp { get; set; }
        public string ItemDispTyp { get; set; }
        public long LfCycStateId { get; set; }
        public string LfCycStateName { get; set; }
        public long LfCycDefId { get; set; }
        public string LfCycDefName { get; set; }
        public string Descr { get; set; }
        public DateTime LastModDate { get; set; }
        public long LastModUserId { get; set; }
        public string LastModUserName { get; set; }
        public string Comm { get; set; }
        public int VerNum { get; set; }
        public BOMStructureEnum CadBOMStruct { get; set; }
        public bool ControlledByChangeOrder { get; set; }
        public bool TipObsolete { get; set; }
        public bool Obsolete { get; set; }
        public bool Consume { get; set; }
        public PkgAttmt[] AttmtArray { get; set; }
        public PkgProp[] UDPArray { get; set; }
        public ItemConflict ItemConflict { get; set; }
        public Resolution Resolution { get; set; }
    }

    /// <summary>A BOM row: the item at ItemIdx of the package's item array, and its child rows.</summary>
    public partial class PkgBOM
    {
        public int ItemIdx { get; set; }
        /// <summary>The master of the row's item: rows of one item share it.</summary>
        public long ExportId { get; set; }
        public string Level { get; set; }
        public string DetailID { get; set; }
        public string PositionNum { get; set; }
        public double Quant { get; set; }
        public bool QuantSpecified { get; set; }
        public int BOMOrder { get; set; }
        public bool BOMOrderSpecified { get; set; }
        public int InstCount { get; set; }
        public bool InstCountSpecified { get; set; }
        public double UnitSize { get; set; }
        public bool UnitSizeSpecified { get; set; }
        public PkgRestrictionStatus RestricStatus { get; set; }
        public bool Succeed { get; set; }
        public PkgBOM[] BOMArray { get; set; }
        public PkgProp[] UDPArray { get; set; }
    }

    public partial class PkgItemsAndBOM
    {
        public PkgItem[] PkgItemArray { get; set; }
        public PkgBOM PkgBOM { get; set; }
    }

    public partial class MapPair
    {
        public string FromName { get; set; }
        public string ToName { get; set; }
    }

    public partial class Map
    {
        public MapPair[] PairArray { get; set; }
    }

    public partial class StringArray
    {
        public string[] Items { get; set; }
    }

    /// <summary>The rows of an uploaded package file: its header row first.</summary>
    public partial class Preview
    {
        public StringArray[] MappableProps { get; set; }
    }

    public partial class FileNameAndURL
    {
        public string Name { get; set; }
        public string URL { get; set; }
        public long FileSize { get; set; }
    }
}
