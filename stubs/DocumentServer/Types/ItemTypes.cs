// Stand-in for the document server's item data types (Autodesk.Connectivity.WebServices): item
// iterations, BOM links between items, links from items to files, and units of measure.
using System;

namespace Autodesk.Connectivity.WebServices
{
    /// <summary>One iteration of an item; the iterations of an item share its MasterId.</summary>
    public partial class Item
    {
        public long Id { get; set; }
        public long MasterId { get; set; }
        public long RevId { get; set; }
        public string ItemNum { get; set; }
        public string RevNum { get; set; }
        public string Title { get; set; }
        public string Detail { get; set; }
        public long UnitId { get; set; }
        public long CatId { get; set; }
        public long LfCycStateId { get; set; }
        public int VerNum { get; set; }
        public bool Locked { get; set; }
        public bool Committed { get; set; }
        /// <summary>The item's latest committed iteration when this one was made (0 for none).</summary>
        public long MaxCommittedId { get; set; }
        public long EditUserId { get; set; }
        public DateTime CreateDate { get; set; }
        public DateTime LastModDate { get; set; }
        public string LastModUserName { get; set; }
    }

    public enum BOMEditAction
    {
        ADD = 0,
        UPDATE = 1,
        DELETE = 2,
    }

    /// <summary>A change to one BOM row of a parent item: values left null are not changed (a new row takes the defaults).</summary>
    public partial class ItemAssocParam
    {
        public long Id { get; set; }
        public long CldItemID { get; set; }
        public double? Quant { get; set; }
        public bool? IsStatic { get; set; }
        public bool? IsIncluded { get; set; }
        public int? BOMOrder { get; set; }
        public string PositionNum { get; set; }
        public int? InstCount { get; set; }
        public double? UnitSize { get; set; }
        public BOMEditAction EditAct { get; set; }
        public long UnitID { get; set; }
    }

    /// <summary>A BOM row: a child item master under a parent item iteration.</summary>
    public partial class ItemAssoc
    {
        public long Id { get; set; }
        public long ParItemID { get; set; }
        public long CldItemMasterID { get; set; }
        public long CldItemID { get; set; }
        public double Quant { get; set; }
        public bool IsStatic { get; set; }
        public bool IsIncluded { get; set; }
        public int BOMOrder { get; set; }
        public long UnitID { get; set; }
        public string PositionNum { get; set; }
        public int InstCount { get; set; }
        public double UnitSize { get; set; }
    }

    public enum ItemFileLnkTyp
    {
        Primary = 0,
        PrimarySub = 1,
        Secondary = 2,
        SecondarySub = 3,
        StandardComponent = 4,
        Tertiary = 5,
    }

    /// <summary>A link from an item iteration to a file master.</summary>
    public partial class ItemFileAssoc
    {
        public long Id { get; set; }
        public long ParItemId { get; set; }
        public long CldFileMasterId { get; set; }
        public long CldFileId { get; set; }
        public string FileName { get; set; }
        public ItemFileLnkTyp Typ { get; set; }
    }

    public partial class UnitOfMeasure
    {
        public long Id { get; set; }
        public string UnitName { get; set; }
        public string Abbr { get; set; }
        public long BaseUOMID { get; set; }
        public double ConversionFactor { get; set; }
        public bool SysName { get; set; }
    }
}
