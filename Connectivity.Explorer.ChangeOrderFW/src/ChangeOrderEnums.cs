/*
 * Declares the shared enums of the change order module: tab positions, component and routing
 * modes, workflow state ids, operation kinds, restriction codes and authentication outcomes. Most
 * members have explicit numbers, so each member keeps its value if members are reordered.
 */
namespace Connectivity.Explorer.ChangeOrderFW
{
    /// <summary>
    /// The enum maps to the indices of the tabs in COMainTab control
    /// </summary>
    public enum COTabIndex
    {
        GeneralTab = 0,
        ItemsTab = 1,
        CommentsTab = 2,
        FilesTab = 3,
        RoutingTab = 4,
        StatusTab = 5
    }

    public enum ComponentMode
    {
        /// <summary>
        /// Numbering starts at 1, so the default value 0 matches no named mode; RoutingMode and
        /// ChangeOrderOperations do the same.
        /// </summary>
        PREVIEW_MODE = 1,
        EDIT_MODE = 2,
        NEW_MODE = 3,
        OPEN_READONLY_MODE = 4,
        ADD_COMMENT_MODE = 5,
        MARKUP_MODE = 6,
        RESPOND_MODE = 7,
        /// <summary> Picking items for a change order in the related-items dialog: its default. </summary>
        Select = 8,
        /// <summary> The related-items dialog opened from an item on a change order. </summary>
        RELATIONMODE = 9
    }

    public enum RoutingMode
    {
        ADD_ROUTING_MODE = 1,
        EDIT_ROUTING_MODE = 2
    }

    public enum StatusStateIDs
    {
        /// <summary>
        /// State ids start at 0 with Create, and Check takes 8 after Cancelled.
        /// </summary>
        Create = 0,
        Open = 1,
        Submitted = 2,
        FinalApproval = 3,
        Approved = 4,
        Closed = 5,
        Rejected = 6,
        Cancelled = 7,
        Check = 8
    }

    public enum ChangeOrderOperations
    {
        WorkflowTransaction = 1,
        AllowEdit = 2,
        GeneralOperation = 3,
        Delete = 4,
        Create = 5,
        Edit = 6
    }

    public enum ChangeOrderRestrictionCodes
    {
        /// <summary>
        /// Codes are grouped by thousands: 1000s for files, 2000s for items, 3000s for change
        /// orders and links, 3100 for property constraints and 9999 for custom restrictions.
        /// Numbers such as 2007 and 2008 are not used.
        /// </summary>
        FileCheckedOut = 1001,
        FileOldVersion = 1002,

        ItemLocked = 2000,
        ItemStateMustBeWIP = 2001,
        ItemStateCantBeObsolete = 2002,
        ItemStateMustBeObsolete = 2003,
        ItemInvalidStateTransition = 2004,
        ItemParentPreventsState = 2005,
        ItemChildPreventsState = 2006,
        ItemInvalidUnitOfMeasure = 2009,
        ItemPartOfOngoingPromoteOrUpdate = 2010,
        ItemLinkPreventsDeletion = 2011,
        ItemRevisionFormatAlreadyInUse = 2012,
        ItemRevisionFormatCurrentAndNewTheSame = 2013,
        ItemRevisionFormatDoesNotExist = 2014,
        ItemPreviouslyReleased = 2015,
        ItemControlledByChangeOrder = 2016,
        ItemNoItemToReplaceAfterExpiration = 2017,
        ItemBOMLinkCircularReference = 2018,
        ItemNotRestorable = 2019,
        ItemEquivalencyConflict = 2020,

        ChangeOrderLocked = 3000,
        ChangeOrderInStateDeleteNotAllowed = 3001,
        ChangeOrderRejected = 3002,
        ChangeOrderActivityRequiresItemToBeInAllowedState = 3003,
        ChangeOrderNoUserPrivDeleteNotAllowed = 3004,
        ChangeOrderActivityRequiresFileToBeInAllowedState = 3010,
        /// <summary>
        /// CONumberAlreadyUsed is 3007 although it follows 3010, so declaration order does not
        /// follow the numbers.
        /// </summary>
        CONumberAlreadyUsed = 3007,
        
        ProjectLinkDeleteRestriction = 3008,
        CustomObjectLinkDeleteRestriction = 3009,

        PropertyConstraintFailure = 3100,

        CustomRestriction = 9999
    }

    public enum AuthenticationState
    {
        /// <summary>
        /// With no explicit values, None is 0 and the default, and Fail, Cancel and Succeed are 1
        /// to 3.
        /// </summary>
        None,
        Fail,
        Cancel,
        Succeed
    }
}
