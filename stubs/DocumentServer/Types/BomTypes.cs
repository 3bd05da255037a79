// Stand-in for the document server's BOM data types (Autodesk.Connectivity.WebServices): the rows of a
// file's bill of materials as the BOM builder (067) writes them: components, instances, properties,
// schemes and their occurrences, attributes and reference designators.
namespace Autodesk.Connectivity.WebServices
{
    public enum BOMStructureEnum
    {
        kBOMStructureDefault,
        kNormalBOMStructure,
        kPhantomBOMStructure,
        kReferenceBOMStructure,
        kPurchasedBOMStructure,
        kInseparableBOMStructure,
    }

    public enum BOMStructureOverrideEnum
    {
        kNotSetBOMStructureOverride,
        kBOMStructureOverrideOff,
        kReferenceBOMStructureOverride,
    }

    public enum ComponentTypeEnum
    {
        kPart,
        kAssemblyType,
        kVirtualXRefType,
        kBOMComponentTypePartDefinition,
        kBOMComponentTypeAssemblyDefinition,
    }

    public enum SchemeTypeEnum
    {
        kStructuredSchemeType,
        kPartsOnlySchemeType,
        scmPartsList,
        scmPartsOnly,
    }

    public enum XRefTypeEnum
    {
        kBOMXRefNone,
        kInternalXRefType,
        kBOMXRefMapSheet,
    }

    public enum PropertyTypeEnum
    {
        kString,
        kNumeric,
        kBoolean,
        kDate,
    }

    /// <summary>A component's extra BOM fields: its kind, its link to another file's BOM, its quantity and unit.</summary>
    public partial class BOMComp
    {
        public XRefTypeEnum XRefTyp { get; set; }
        public ComponentTypeEnum CompTyp { get; set; }
        public double BaseQty { get; set; }
        public string BaseUOM { get; set; }
        public BOMStructureEnum BOMStruct { get; set; }
        public string UniqueId { get; set; }
    }

    /// <summary>The row arrays of a BOM beside its components.</summary>
    public partial class BOM
    {
        public BOMInst[] InstArray { get; set; }
        public BOMProp[] PropArray { get; set; }
        public BOMCompAttr[] CompAttrArray { get; set; }
        public BOMSchm[] SchmArray { get; set; }
        public BOMSchmOccur[] SchmOccArray { get; set; }
        public BOMRefDesig[] RefDsgArray { get; set; }
        public BOMInstAttr[] InstPropArray { get; set; }
    }

    /// <summary>A use of a child component under a parent.</summary>
    public partial class BOMInst
    {
        public long Id { get; set; }
        public long ParId { get; set; }
        public long CldId { get; set; }
        public BOMStructureOverrideEnum BOMStructOverde { get; set; }
        public int Quant { get; set; }
        /// <summary>-1: no quantity override.</summary>
        public double QuantOverde { get; set; }
    }

    public partial class BOMProp
    {
        public long Id { get; set; }
        public PropertyTypeEnum Typ { get; set; }
        public string PropSetId { get; set; }
        public string PropId { get; set; }
        public string Name { get; set; }
        public string DispName { get; set; }
    }

    /// <summary>A structured or parts-only view of the BOM, from its root component.</summary>
    public partial class BOMSchm
    {
        public int Id { get; set; }
        public SchemeTypeEnum SchmTyp { get; set; }
        public long RootCompId { get; set; }
        public bool InsepAsPrt { get; set; }
        public bool InsepPrmtsPrch { get; set; }
        public bool PrchAsPrt { get; set; }
    }

    /// <summary>A row of a scheme: a component at a depth under a parent row, in order, with its detail id.</summary>
    public partial class BOMSchmOccur
    {
        public long Id { get; set; }
        public int SchmId { get; set; }
        public long ParOccurId { get; set; }
        public long CompId { get; set; }
        public int Order { get; set; }
        public string DtlId { get; set; }
        public int Depth { get; set; }
    }

    /// <summary>A property value of a component.</summary>
    public partial class BOMCompAttr
    {
        public long Id { get; set; }
        public long CompId { get; set; }
        public long PropId { get; set; }
        public string Val { get; set; }
    }

    /// <summary>A property value of an instance.</summary>
    public partial class BOMInstAttr
    {
        public long Id { get; set; }
        public long InstId { get; set; }
        public long PropId { get; set; }
        public string Val { get; set; }
    }

    /// <summary>A reference designator of an instance.</summary>
    public partial class BOMRefDesig
    {
    }
}
