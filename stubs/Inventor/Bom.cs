// Stand-in for the host's COM API interop (namespace Inventor): the bill-of-materials part of the API
// (component definitions, occurrences, BOM views and rows, model states, property sets, units),
// declared for the BOM builder (067) and the document wrappers (069). The plain host hands out only a
// part's component definition and quantity (Host/HostPartDocument.cs) and empty property sets.
using System.Collections;

namespace Inventor
{
    public enum ReferenceStatusEnum
    {
        kReferenceStatusGood,
        kReferenceStatusMissing,
        kFileExists,
        kFileMissingError,
    }

    /// <summary>
    /// Members here are numbered by position from zero, unlike the host's interop enumerations,
    /// which carry the host's own values; only the names, not stored integers, correspond.
    /// </summary>
    public enum BOMStructureEnum
    {
        kBOMStructureDefault,
        kNormalBOMStructure,
        kPhantomBOMStructure,
        kReferenceBOMStructure,
        kPurchasedBOMStructure,
        kInseparableBOMStructure,
    }

    public enum BOMViewTypeEnum
    {
        kModelDataBOMViewType,
        kStructuredBOMViewType,
        kPartsOnlyBOMViewType,
    }

    public enum ObjectTypeEnum
    {
        /// <summary>
        /// Just two of the real enumeration's many object types, numbered 0 and 1 by position
        /// instead of with the host's values, so a Type check here can only tell a virtual
        /// definition from a part definition.
        /// </summary>
        kVirtualComponentDefinitionObject,
        kPartComponentDefinitionObject,
    }

    public enum BOMQuantityTypeEnum
    {
        kCountBOMQuantityType,
        kUnitsBOMQuantityType,
    }

    public enum ModelStateTypeEnum
    {
        kMasterModelStateType,
        kMasterModelState,
        kBOMDependentModelStateType,
        kBOMIndependentModelStateType,
        kModelRepresentationModelStateType,
    }

    public enum FileTypeEnum
    {
        kUnknownFileType,
        kPartFileType,
        kAssemblyFileType,
        kMicrosoftExcel,
    }

    public enum OLEDocumentTypeEnum
    {
        kOLEDocumentLinkObject,
        kMicrosoftExcelWorksheetOLEDocumentObject,
    }

    public partial interface BOMQuantity
    {
        double GetEvaluatedBaseQuantity(out BOMQuantityTypeEnum QuantityType);
        string BaseUnits { get; }
        string UnitQuantity { get; }
    }

    public partial interface ComponentDefinition
    {
        ObjectTypeEnum Type { get; }
        object Document { get; }
        BOMStructureEnum BOMStructure { get; set; }
        BOMQuantity BOMQuantity { get; }
        ModelStates ModelStates { get; }
    }

    public partial interface ComponentDefinitionsEnumerator : IEnumerable
    {
        int Count { get; }
        ComponentDefinition this[int Index] { get; }
    }

    public partial interface VirtualComponentDefinition : ComponentDefinition
    {
        string DisplayName { get; }
        PropertySets PropertySets { get; }
        string _PropertySetsId { get; }
    }

    public partial interface ComponentOccurrence
    {
        string Name { get; }
        ComponentDefinition Definition { get; }
        bool IsAssociativelyImported { get; }
        string AssociativeForeignFilename { get; }
        DocumentDescriptor ReferencedDocumentDescriptor { get; }
        FileDescriptor ReferencedFileDescriptor { get; }
    }

    public partial interface ComponentOccurrencesEnumerator : IEnumerable
    {
        int Count { get; }
        ComponentOccurrence this[int Index] { get; }
    }

    public partial interface ComponentOccurrences : IEnumerable
    {
        int Count { get; }

        /// <summary>1-based, as the host's collections are.</summary>
        ComponentOccurrence this[int Index] { get; }
    }

    public partial interface BOM
    {
        bool StructuredViewEnabled { get; set; }
        bool StructuredViewFirstLevelOnly { get; set; }
        bool PartsOnlyViewEnabled { get; set; }
        BOMViews BOMViews { get; }
    }

    public partial interface BOMViews : IEnumerable
    {
        int Count { get; }

        /// <summary>1-based, as the host's collections are.</summary>
        BOMView this[object Index] { get; }
    }

    public partial interface BOMView
    {
        BOMViewTypeEnum ViewType { get; }
        BOMRowsEnumerator BOMRows { get; }
    }

    public partial interface BOMRow
    {
        string ItemNumber { get; }
        int ItemQuantity { get; }
        string TotalQuantity { get; }
        bool TotalQuantityOverridden { get; }
        BOMStructureEnum BOMStructure { get; }
        BOMRowsEnumerator ChildRows { get; }
        ComponentDefinitionsEnumerator ComponentDefinitions { get; }
        ComponentOccurrencesEnumerator ComponentOccurrences { get; }
        FileDescriptor ReferencedFileDescriptor { get; }
        PropertySets OccurrencePropertySets { get; }
    }

    public partial interface BOMRowsEnumerator : IEnumerable
    {
        int Count { get; }
    }

    public partial interface ModelStates : IEnumerable
    {
        int Count { get; }
        ModelState this[int Index] { get; }
        ModelState ActiveModelState { get; }
        ModelStateTable ModelStateTable { get; }
        _Document FactoryDocument { get; }
    }

    public partial interface ModelState
    {
        string Name { get; }
        string Key { get; }
        ModelStateTypeEnum ModelStateType { get; }
        ModelState BOMDelegate { get; }
        object Document { get; }
        object MemberDocument { get; }
        void Activate();
    }

    public partial interface ModelStateTable
    {
        IEnumerable TableColumns { get; }
    }

    public partial interface ModelStateTableColumn
    {
        string DisplayHeading { get; }
        object ReferencedObject { get; }
    }

    public partial interface PropertySets : IEnumerable
    {
        PropertySet this[object Index] { get; }
        bool PropertySetExists(string Name, out object PropertySet);
    }

    public partial interface UnitsOfMeasure
    {
        double _GetValueFromExpression(string Expression, object UnitsSpecifier);
        string GetDatabaseUnitsFromExpression(string Expression, object UnitsSpecifier);
        double ConvertUnits(object Value, object FromUnits, object ToUnits);
    }

    public partial interface AssemblyDocument : Document
    {
        AssemblyComponentDefinition ComponentDefinition { get; }
        bool IsEmbeddedDocument { get; }
        object EmbeddingDocument { get; }
        string ModelStateName { get; }
        string AssociativeForeignFilename { get; }
    }

    public partial interface PartDocument : Document
    {
        PartComponentDefinition ComponentDefinition { get; }
        string ModelStateName { get; }
        bool IsEmbeddedDocument { get; }
        object EmbeddingDocument { get; }
        string AssociativeForeignFilename { get; }
    }

    public partial interface DrawingDocument : Document
    {
        bool IsInventorDWG { get; }
        Sheets Sheets { get; }
    }

    public partial interface Sheets : IEnumerable
    {
        int Count { get; }
    }

    public partial interface Sheet
    {
        IEnumerable DrawingViews { get; }
    }

    public partial interface DrawingView
    {
        FileDescriptor ReferencedFile { get; }
        DocumentDescriptor ReferencedDocumentDescriptor { get; }
        string ActiveModelState { get; }
    }

    public partial interface FilesEnumerator : IEnumerable
    {
        int Count { get; }
    }

    public partial interface AssemblyComponentDefinition : ComponentDefinition
    {
        BOM BOM { get; }
        ComponentOccurrences Occurrences { get; }
        bool IsiAssemblyFactory { get; }
        bool IsModelStateFactory { get; }
        bool IsModelStateMember { get; }
        _Document FactoryDocument { get; }
    }

    public partial interface PartComponentDefinition : ComponentDefinition
    {
        bool IsiPartFactory { get; }
        bool IsModelStateFactory { get; }
        bool IsModelStateMember { get; }
        _Document FactoryDocument { get; }
    }

    public partial interface PropertySet : IEnumerable
    {
        string InternalName { get; }
        int Count { get; }
        /// <summary>1-based, as the host's collections are.</summary>
        Property this[object Index] { get; }
        Property get_ItemByPropId(int PropId);
        void GetPropertyInfo(out int[] PropIds, out string[] PropNames, out object[] PropValues);
    }

    public partial interface Property
    {
        object Value { get; set; }
        PropertySet Parent { get; }
    }

    public partial interface DocumentDescriptor
    {
        object ReferencedDocument { get; }
        string FullDocumentName { get; }
        bool ReferenceSuppressed { get; }
        bool ReferenceDisabled { get; }
    }

    public partial interface ReferencedFileDescriptor
    {
        DocumentDescriptor DocumentDescriptor { get; }
        object ReferencedDocument { get; }
        ReferenceStatusEnum ReferenceStatus { get; }
    }
}
