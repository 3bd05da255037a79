namespace Connectivity.Explorer.Item
{
    /// <summary>
    /// The codes of the reasons the server gives for refusing an item, BOM or file-link operation
    /// (ExceptionRestriction.RestrictionCode); ItemRestrictionUtility turns each into a restriction
    /// and reason text.
    /// </summary>
    public enum ProductRestrictionCodes
    {
        FileCheckedOut = 1,
        FileOldVersion,
        FileMissingBom,
        FileLinkedWithItemCantBeDatach,
        ItemChildPreventsState,
        ItemParentPreventsState,
        ItemChangeOrderLinkPreventsDeletion,
        ItemLinkPreventsDeletion,
        ItemInvalidStateTransition,
        ItemInvalidUnitOfMeasure,
        ItemLocked,
        ItemNotEditable,
        ItemOpenForEditting,
        ItemNotRestorable,
        ItemPreviouslyReleased,
        ItemPartOfOngoingPromoteOrUpdate,
        ItemPromoteOfPhantomOrReference,
        ItemCantPromoteDesignDocument,
        ItemCantPromoteConfigurationFactory,
        ItemControlledByChangeOrder,
        ItemNotControlledByThisChangeOrder,
        LifecyleControlledByCO,
        ItemCircularDependency,
        ItemBOMLinkCircularReference,
        BOMCompareCircularDependency,
        ItemDestinationWasSource,
        ItemEquivalencyConflict,
        ItemStandardComponentsMustHaveEquivalenceValue,
        ItemExistingPropertyCantBeAdded,
        ItemRootParentCantBeInsertedToBom,
        ItemRootItemRevisionCantBeInsertedToBom,
        ItemRootDirectChildCantBeInsertedToBom,
        ItemWasDeleted,
        ItemNoStateToRollbackTo,
        ItemNoRollbackBeforeCO,
        ItemNoRollbackBecauseOfAssociatedCO,
        ItemRollbackTargetStateIsNull,
        ItemRollbackTargetNotControlled,
        ItemRollbackCurrentStateIsNull,
        RollbackItemLifeCycleStatesFailedWrongTarget,
        ItemRevisionFormatDoesNotExist,
        ItemRevisionFormatCurrentAndNewTheSame,
        ItemRevisionFormatAlreadyInUse,
        RevisionNumberUsedUp,
        AutoFieldNumberUsedUp,
        GenerateNumberFailed,
        DuplicateItemNumber,
        BadNumberingSchemeId,
        NumberingSchemeNotActive,
        ProjectLinkDeleteRestriction,
        CustomEntityLinkDeleteRestriction,
        CustomRestriction,
    }

    /// <summary>
    /// The item operations whose refusals ItemRestrictionUtility.HandleException reports; callers
    /// pass the value as the operation code (2 edit, 3 update, 4 promote, 15 insert BOM rows,
    /// 18 rollback, 19 attach, 21 compare, 22 add or remove properties). Codes without a member
    /// (such as 14) get the general texts.
    /// </summary>
    public enum ProductOperations
    {
        ChangeItemNumber = 0,
        DeleteItem = 1,
        EditItem = 2,
        UpdateItem = 3,
        PromoteItem = 4,
        DeletePropertyDefinition = 5,
        AddPropertyDefinition = 6,
        MapPropertyDefinition = 7,
        UpdateItemType = 8,
        ChangeItemLifeCycle = 9,
        WarnLifeCycle = 10,
        CreateChangeOrder = 11,
        ChangeItemRevisionNumber = 12,
        InsertBoms = 15,
        RestoreItem = 16,
        DetachFiles = 17,
        RollbackItem = 18,
        AttachItem = 19,
        SelectReplacementItem = 20,
        BOMCompare = 21,
        AddOrRemoveProperty = 22,
    }

    /// <summary>
    /// The property-compliance states of an item or file (the value of its compliance property).
    /// </summary>
    public enum ComplianceEnum
    {
        NotCalculated = 0,
        Compliant = 1,
        NonCompliant = 2,
        NonCompliantWriteBack = 3,
        NonCompliantWriteBackAndFormat = 4,
        CompliancePending = 5,
        ComplianceError = 6,
        NonCompliantFormat = 7,
        NonCompliantWriteMappingFile = 8,
        NonCompliantWriteback = 9,
        NonCompliantWritebackNotApplicable = 10,
        NonDMCompliant = 11,
        NonWriteBackAndDMCompliant = 12,
        WriteMappingFileCompliant = 13,
        WritebackCompliant = 14,
        COMPLIANCE_RESTRICTED = 15,
    }

    /// <summary>
    /// Keys of BOM rows: a row is its BOM link plus the reference designator it stands for, and a
    /// row's edits are kept under its link's master id.
    /// </summary>
    public static class KeyGenerator
    {
        public static string MakeBomRelationshipKey(long bomLinkId, long refDesId)
        {
            return bomLinkId + ":" + refDesId;
        }

        public static long MakeBomRelationshipMasterKey(ItemUIObject itemUIObj)
        {
            return itemUIObj.ItemBOMLinkMasterId;
        }
    }
}

namespace Connectivity.Explorer.Item
{
    /// <summary> The operation codes ItemRestrictionUtility.HandleException reports editing failures under. </summary>
    public static class ItemRestriction
    {
        public enum EditingRestrictionReason : long
        {
            // A failure of no particular item operation: the general texts.
            Exception = 14,
            // Attaching files to an item (as ProductOperations.AttachItem).
            AttachmentException = 19,
        }
    }
}
