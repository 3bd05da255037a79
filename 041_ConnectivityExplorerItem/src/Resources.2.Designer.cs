namespace Connectivity.Explorer.Item {
    public partial class Resource {

        public static string IDS_PROPERTIESCONTROL_TITLE {
            get {
                return ResourceManager.GetString("IDS_PROPERTIESCONTROL_TITLE", resourceCulture);
            }
        }
        
        public static string IDS_PROPERTY_MAPPING_TITLE {
            get {
                return ResourceManager.GetString("IDS_PROPERTY_MAPPING_TITLE", resourceCulture);
            }
        }
        
        public static string IDS_PROPERTY_PINNED_NAME {
            get {
                return ResourceManager.GetString("IDS_PROPERTY_PINNED_NAME", resourceCulture);
            }
        }
        
        public static string IDS_PROPERTYBASEDWATERMARKSETTINGDIALOGCAPTION {
            get {
                return ResourceManager.GetString("IDS_PROPERTYBASEDWATERMARKSETTINGDIALOGCAPTION", resourceCulture);
            }
        }
        
        public static string IDS_PROPERTYDEF_INCOMPATIBLE_VALUE {
            get {
                return ResourceManager.GetString("IDS_PROPERTYDEF_INCOMPATIBLE_VALUE", resourceCulture);
            }
        }
        
        public static string IDS_PROPERTYNAME_COLUMN_CAPTION {
            get {
                return ResourceManager.GetString("IDS_PROPERTYNAME_COLUMN_CAPTION", resourceCulture);
            }
        }
        
        public static string IDS_PROPERTYREPORT_ERROR {
            get {
                return ResourceManager.GetString("IDS_PROPERTYREPORT_ERROR", resourceCulture);
            }
        }
        
        public static string IDS_PROPREPUPDATE_ERROR {
            get {
                return ResourceManager.GetString("IDS_PROPREPUPDATE_ERROR", resourceCulture);
            }
        }
        
        public static string IDS_PROPRETYGRID_DUP_MESSAGE {
            get {
                return ResourceManager.GetString("IDS_PROPRETYGRID_DUP_MESSAGE", resourceCulture);
            }
        }
        
        public static string IDS_PROPRETYGRID_EMPTYSTRING_MESSAGE {
            get {
                return ResourceManager.GetString("IDS_PROPRETYGRID_EMPTYSTRING_MESSAGE", resourceCulture);
            }
        }
        
        public static string IDS_QUANTITY {
            get {
                return ResourceManager.GetString("IDS_QUANTITY", resourceCulture);
            }
        }
        
        public static string IDS_READ_ONLY {
            get {
                return ResourceManager.GetString("IDS_READ_ONLY", resourceCulture);
            }
        }
        
        public static string IDS_REFRESH_DATA_LOSS_MESSAGE {
            get {
                return ResourceManager.GetString("IDS_REFRESH_DATA_LOSS_MESSAGE", resourceCulture);
            }
        }
        
        public static string IDS_RELEASED {
            get {
                return ResourceManager.GetString("IDS_RELEASED", resourceCulture);
            }
        }
        
        public static string IDS_REMOVE_PROPERTY_CONFIRM_DIALOG_MESSAGE {
            get {
                return ResourceManager.GetString("IDS_REMOVE_PROPERTY_CONFIRM_DIALOG_MESSAGE", resourceCulture);
            }
        }
        
        public static string IDS_REMOVE_PROPERTY_CONFIRM_DIALOG_TITLE {
            get {
                return ResourceManager.GetString("IDS_REMOVE_PROPERTY_CONFIRM_DIALOG_TITLE", resourceCulture);
            }
        }
        
        public static string IDS_REMOVE_PROPERTY_DIALOG_TITLE {
            get {
                return ResourceManager.GetString("IDS_REMOVE_PROPERTY_DIALOG_TITLE", resourceCulture);
            }
        }
        
        public static string IDS_REMOVE_PROPERTY_WARN_MSG {
            get {
                return ResourceManager.GetString("IDS_REMOVE_PROPERTY_WARN_MSG", resourceCulture);
            }
        }
        
        public static string IDS_REPLACE_ITEM_RESTRICTION_INFO {
            get {
                return ResourceManager.GetString("IDS_REPLACE_ITEM_RESTRICTION_INFO", resourceCulture);
            }
        }
        
        public static string IDS_REPLACEDITEM_NOTEXISTS {
            get {
                return ResourceManager.GetString("IDS_REPLACEDITEM_NOTEXISTS", resourceCulture);
            }
        }
        
        public static string IDS_RESTORE_ITEM_RESTRICTION_INFO {
            get {
                return ResourceManager.GetString("IDS_RESTORE_ITEM_RESTRICTION_INFO", resourceCulture);
            }
        }
        
        public static string IDS_RESTRICTION_ITEM {
            get {
                return ResourceManager.GetString("IDS_RESTRICTION_ITEM", resourceCulture);
            }
        }
        
        public static string IDS_REV_SEQ_INVALID_FILENAME {
            get {
                return ResourceManager.GetString("IDS_REV_SEQ_INVALID_FILENAME", resourceCulture);
            }
        }
        
        public static string IDS_REV_SEQ_NULL_DELIMITER {
            get {
                return ResourceManager.GetString("IDS_REV_SEQ_NULL_DELIMITER", resourceCulture);
            }
        }
        
        public static string IDS_REVHISTORY_EXCEPTION {
            get {
                return ResourceManager.GetString("IDS_REVHISTORY_EXCEPTION", resourceCulture);
            }
        }
        
        public static string IDS_REVISION {
            get {
                return ResourceManager.GetString("IDS_REVISION", resourceCulture);
            }
        }

        public static string IDS_REVISION_LABEL {
            get {
                return ResourceManager.GetString("IDS_REVISION_LABEL", resourceCulture);
            }
        }

        public static string IDS_REVISION_PERMISSION_ERROR_MSG {
            get {
                return ResourceManager.GetString("IDS_REVISION_PERMISSION_ERROR_MSG", resourceCulture);
            }
        }
        
        public static string IDS_REVISION_SEQ_DUPLICATE {
            get {
                return ResourceManager.GetString("IDS_REVISION_SEQ_DUPLICATE", resourceCulture);
            }
        }
        
        public static string IDS_REVISIONANDLIFCYCLECONTROL_TITLE {
            get {
                return ResourceManager.GetString("IDS_REVISIONANDLIFCYCLECONTROL_TITLE", resourceCulture);
            }
        }
        
        public static string IDS_REVISIONDIALOG_FORM_TITLE {
            get {
                return ResourceManager.GetString("IDS_REVISIONDIALOG_FORM_TITLE", resourceCulture);
            }
        }
        
        public static string IDS_RevisionNumberUsedUp {
            get {
                return ResourceManager.GetString("IDS_RevisionNumberUsedUp", resourceCulture);
            }
        }
        
        public static string IDS_REVISIONSCHEME_ALREADY_PRESENT {
            get {
                return ResourceManager.GetString("IDS_REVISIONSCHEME_ALREADY_PRESENT", resourceCulture);
            }
        }
        
        public static string IDS_REVISIONSCHEME_ERROR {
            get {
                return ResourceManager.GetString("IDS_REVISIONSCHEME_ERROR", resourceCulture);
            }
        }
        
        public static string IDS_REVISIONSCHEME_NAME_EMPTY {
            get {
                return ResourceManager.GetString("IDS_REVISIONSCHEME_NAME_EMPTY", resourceCulture);
            }
        }
        
        public static string IDS_REVISIONSEQ_DET_EXPAND {
            get {
                return ResourceManager.GetString("IDS_REVISIONSEQ_DET_EXPAND", resourceCulture);
            }
        }
        
        public static string IDS_REVISIONSEQ_DET_SHRINK {
            get {
                return ResourceManager.GetString("IDS_REVISIONSEQ_DET_SHRINK", resourceCulture);
            }
        }
        
        public static string IDS_REVISIONSEQ_FILTER {
            get {
                return ResourceManager.GetString("IDS_REVISIONSEQ_FILTER", resourceCulture);
            }
        }
        
        public static string IDS_REVISIONSEQUENCEDIALOG__RESTRICTIONS_MESSAGE_TITLE {
            get {
                return ResourceManager.GetString("IDS_REVISIONSEQUENCEDIALOG__RESTRICTIONS_MESSAGE_TITLE", resourceCulture);
            }
        }
        
        public static string IDS_REVISIONSEQUENCEDIALOG_RESTRICTION_WARNING_INFO1 {
            get {
                return ResourceManager.GetString("IDS_REVISIONSEQUENCEDIALOG_RESTRICTION_WARNING_INFO1", resourceCulture);
            }
        }
        
        public static string IDS_REVISIONSEQUENCEDIALOG_RESTRICTION_WARNING_INFO2 {
            get {
                return ResourceManager.GetString("IDS_REVISIONSEQUENCEDIALOG_RESTRICTION_WARNING_INFO2", resourceCulture);
            }
        }
        
        public static string IDS_REVISIONSEQUENCEDIALOG_RESTRICTION_WARNING_INFO3 {
            get {
                return ResourceManager.GetString("IDS_REVISIONSEQUENCEDIALOG_RESTRICTION_WARNING_INFO3", resourceCulture);
            }
        }
        
        public static string IDS_REVISIONSEQUENCEDIALOG_RESTRICTION_WARNING_TITLE {
            get {
                return ResourceManager.GetString("IDS_REVISIONSEQUENCEDIALOG_RESTRICTION_WARNING_TITLE", resourceCulture);
            }
        }
        
        public static string IDS_REVISIONSEQUENCEDIALOG_STRING_ALPHA {
            get {
                return ResourceManager.GetString("IDS_REVISIONSEQUENCEDIALOG_STRING_ALPHA", resourceCulture);
            }
        }
        
        public static string IDS_REVISIONSEQUENCEDIALOG_STRING_ASME {
            get {
                return ResourceManager.GetString("IDS_REVISIONSEQUENCEDIALOG_STRING_ASME", resourceCulture);
            }
        }
        
        public static string IDS_REVISIONSEQUENCEDIALOG_STRING_NUMERIC {
            get {
                return ResourceManager.GetString("IDS_REVISIONSEQUENCEDIALOG_STRING_NUMERIC", resourceCulture);
            }
        }
        
        public static string IDS_REVSEQ_ERROR {
            get {
                return ResourceManager.GetString("IDS_REVSEQ_ERROR", resourceCulture);
            }
        }
        
        public static string IDS_REVSEQ_NumberRestriction {
            get {
                return ResourceManager.GetString("IDS_REVSEQ_NumberRestriction", resourceCulture);
            }
        }
        
        public static string IDS_ROLLBACK_CURRENT_STATE_IS_NULL {
            get {
                return ResourceManager.GetString("IDS_ROLLBACK_CURRENT_STATE_IS_NULL", resourceCulture);
            }
        }
        
        public static string IDS_ROLLBACK_FAILED_WRONG_TARGET {
            get {
                return ResourceManager.GetString("IDS_ROLLBACK_FAILED_WRONG_TARGET", resourceCulture);
            }
        }
        
        public static string IDS_ROLLBACK_ITEM_TITLE {
            get {
                return ResourceManager.GetString("IDS_ROLLBACK_ITEM_TITLE", resourceCulture);
            }
        }
        
        public static string IDS_ROLLBACK_LIFECYCLE_MAIN_TEXT1 {
            get {
                return ResourceManager.GetString("IDS_ROLLBACK_LIFECYCLE_MAIN_TEXT1", resourceCulture);
            }
        }
        
        public static string IDS_ROLLBACK_LIFECYCLE_MAIN_TEXT2 {
            get {
                return ResourceManager.GetString("IDS_ROLLBACK_LIFECYCLE_MAIN_TEXT2", resourceCulture);
            }
        }
        
        public static string IDS_ROOT_DIRECTCHILD_NOT_INSERT {
            get {
                return ResourceManager.GetString("IDS_ROOT_DIRECTCHILD_NOT_INSERT", resourceCulture);
            }
        }
        
        public static string IDS_ROOTITEMREVISION_NOT_INSERT {
            get {
                return ResourceManager.GetString("IDS_ROOTITEMREVISION_NOT_INSERT", resourceCulture);
            }
        }
        
        public static string IDS_ROOTPARENT_NOT_INSERT {
            get {
                return ResourceManager.GetString("IDS_ROOTPARENT_NOT_INSERT", resourceCulture);
            }
        }
        
        public static string IDS_RULE_COLUMN_CAPTION {
            get {
                return ResourceManager.GetString("IDS_RULE_COLUMN_CAPTION", resourceCulture);
            }
        }
        
        public static string IDS_SAVE_CHANGE_BEFORE_PROCEED {
            get {
                return ResourceManager.GetString("IDS_SAVE_CHANGE_BEFORE_PROCEED", resourceCulture);
            }
        }
        
        public static string IDS_SELECT_DATE {
            get {
                return ResourceManager.GetString("IDS_SELECT_DATE", resourceCulture);
            }
        }
        
        public static string IDS_SELECT_LIFECYCLE {
            get {
                return ResourceManager.GetString("IDS_SELECT_LIFECYCLE", resourceCulture);
            }
        }
        
        public static string IDS_SELECT_REPLACEMENTITEM_TITLE {
            get {
                return ResourceManager.GetString("IDS_SELECT_REPLACEMENTITEM_TITLE", resourceCulture);
            }
        }
        
        public static string IDS_SetPrimaryLink_Restrict_Info {
            get {
                return ResourceManager.GetString("IDS_SetPrimaryLink_Restrict_Info", resourceCulture);
            }
        }
        
        public static string IDS_SetPrimaryLink_Restrict_ListText {
            get {
                return ResourceManager.GetString("IDS_SetPrimaryLink_Restrict_ListText", resourceCulture);
            }
        }
        
        public static string IDS_SetPrimaryLink_Restrict_Override_Question {
            get {
                return ResourceManager.GetString("IDS_SetPrimaryLink_Restrict_Override_Question", resourceCulture);
            }
        }
        
        public static string IDS_SetPrimaryLink_Restrict_Override_Text {
            get {
                return ResourceManager.GetString("IDS_SetPrimaryLink_Restrict_Override_Text", resourceCulture);
            }
        }
        
        public static string IDS_SetPrimaryLink_Restrict_Title {
            get {
                return ResourceManager.GetString("IDS_SetPrimaryLink_Restrict_Title", resourceCulture);
            }
        }
        
        public static string IDS_SINGLE_LEVEL_NAME {
            get {
                return ResourceManager.GetString("IDS_SINGLE_LEVEL_NAME", resourceCulture);
            }
        }
        
        public static string IDS_SITESETTINGSCONTROL_TITLE {
            get {
                return ResourceManager.GetString("IDS_SITESETTINGSCONTROL_TITLE", resourceCulture);
            }
        }
        
        public static string IDS_STANDARD_COMPONENT_EQUIVALENCE_VALUE {
            get {
                return ResourceManager.GetString("IDS_STANDARD_COMPONENT_EQUIVALENCE_VALUE", resourceCulture);
            }
        }
        
        public static string IDS_STATUSBAR {
            get {
                return ResourceManager.GetString("IDS_STATUSBAR", resourceCulture);
            }
        }
        
        public static string IDS_SYSTEM_PROPERTY {
            get {
                return ResourceManager.GetString("IDS_SYSTEM_PROPERTY", resourceCulture);
            }
        }
        
        public static string IDS_TESTMBS_MESSAGE_INFO_FAILED {
            get {
                return ResourceManager.GetString("IDS_TESTMBS_MESSAGE_INFO_FAILED", resourceCulture);
            }
        }
        
        public static string IDS_TESTMBS_MESSAGE_INFO_SUCCESS {
            get {
                return ResourceManager.GetString("IDS_TESTMBS_MESSAGE_INFO_SUCCESS", resourceCulture);
            }
        }
        
        public static string IDS_TESTMBS_MESSAGE_TITLE {
            get {
                return ResourceManager.GetString("IDS_TESTMBS_MESSAGE_TITLE", resourceCulture);
            }
        }
        
        public static string IDS_TEXT {
            get {
                return ResourceManager.GetString("IDS_TEXT", resourceCulture);
            }
        }
        
        public static string IDS_THUMBNAIL_COLUMN_CAPTION {
            get {
                return ResourceManager.GetString("IDS_THUMBNAIL_COLUMN_CAPTION", resourceCulture);
            }
        }
        
        public static string IDS_THUMBNAIL_NAME {
            get {
                return ResourceManager.GetString("IDS_THUMBNAIL_NAME", resourceCulture);
            }
        }
        
        public static string IDS_TOOLTIP_EXPORTTOERP {
            get {
                return ResourceManager.GetString("IDS_TOOLTIP_EXPORTTOERP", resourceCulture);
            }
        }
        
        public static string IDS_TOOLTIP_LIST_VIEW {
            get {
                return ResourceManager.GetString("IDS_TOOLTIP_LIST_VIEW", resourceCulture);
            }
        }
        
        public static string IDS_TOOLTIP_SAVEASERP {
            get {
                return ResourceManager.GetString("IDS_TOOLTIP_SAVEASERP", resourceCulture);
            }
        }
        
        public static string IDS_TOOLTIP_TREE_VIEW {
            get {
                return ResourceManager.GetString("IDS_TOOLTIP_TREE_VIEW", resourceCulture);
            }
        }
        
        public static string IDS_TYPEMODE_SUFFIX_DEFAULT {
            get {
                return ResourceManager.GetString("IDS_TYPEMODE_SUFFIX_DEFAULT", resourceCulture);
            }
        }
        
        public static string IDS_UDP_DB_BOOLEAN {
            get {
                return ResourceManager.GetString("IDS_UDP_DB_BOOLEAN", resourceCulture);
            }
        }
        
        public static string IDS_UDP_DB_DATE {
            get {
                return ResourceManager.GetString("IDS_UDP_DB_DATE", resourceCulture);
            }
        }
        
        public static string IDS_UDP_DB_NUMBER {
            get {
                return ResourceManager.GetString("IDS_UDP_DB_NUMBER", resourceCulture);
            }
        }
        
        public static string IDS_UDP_DB_TEXT {
            get {
                return ResourceManager.GetString("IDS_UDP_DB_TEXT", resourceCulture);
            }
        }
        
        public static string IDS_UDP_WRONG_DATA_TYPE {
            get {
                return ResourceManager.GetString("IDS_UDP_WRONG_DATA_TYPE", resourceCulture);
            }
        }
        
        public static string IDS_UNITANDTYPECONTROL_TITLE {
            get {
                return ResourceManager.GetString("IDS_UNITANDTYPECONTROL_TITLE", resourceCulture);
            }
        }
        
        public static string IDS_UNKNOWN_RESTRICTION {
            get {
                return ResourceManager.GetString("IDS_UNKNOWN_RESTRICTION", resourceCulture);
            }
        }
        
        public static string IDS_UPDATE_ERROR_MULTIPLE_ITEMS_MSG {
            get {
                return ResourceManager.GetString("IDS_UPDATE_ERROR_MULTIPLE_ITEMS_MSG", resourceCulture);
            }
        }
        
        public static string IDS_UPDATE_ERROR_MULTIPLE_ITEMS_TITLE {
            get {
                return ResourceManager.GetString("IDS_UPDATE_ERROR_MULTIPLE_ITEMS_TITLE", resourceCulture);
            }
        }
        
        public static string IDS_UPDATE_ERROR_SINGLE_ITEM_MSG {
            get {
                return ResourceManager.GetString("IDS_UPDATE_ERROR_SINGLE_ITEM_MSG", resourceCulture);
            }
        }
        
        public static string IDS_UPDATE_ERROR_SINGLE_ITEM_TITLE {
            get {
                return ResourceManager.GetString("IDS_UPDATE_ERROR_SINGLE_ITEM_TITLE", resourceCulture);
            }
        }
        
        public static string IDS_UPDATE_ERROR_TITLE {
            get {
                return ResourceManager.GetString("IDS_UPDATE_ERROR_TITLE", resourceCulture);
            }
        }
        
        public static string IDS_UPDATE_ITEM_LIST {
            get {
                return ResourceManager.GetString("IDS_UPDATE_ITEM_LIST", resourceCulture);
            }
        }
        
        public static string IDS_UPDATE_RESTRICTION_INFO {
            get {
                return ResourceManager.GetString("IDS_UPDATE_RESTRICTION_INFO", resourceCulture);
            }
        }
        
        public static string IDS_UPDATE_RESTRICTION_INFO_ASSIGN {
            get {
                return ResourceManager.GetString("IDS_UPDATE_RESTRICTION_INFO_ASSIGN", resourceCulture);
            }
        }
        
        public static string IDS_UPDATE_RESTRICTION_INFO_ASSIGN_CONTINUE {
            get {
                return ResourceManager.GetString("IDS_UPDATE_RESTRICTION_INFO_ASSIGN_CONTINUE", resourceCulture);
            }
        }
        
        public static string IDS_UPDATE_RESTRICTION_INFO_UPDATE {
            get {
                return ResourceManager.GetString("IDS_UPDATE_RESTRICTION_INFO_UPDATE", resourceCulture);
            }
        }
        
        public static string IDS_UPDATE_RESTRICTION_INFO_UPDATE_CONTINUE {
            get {
                return ResourceManager.GetString("IDS_UPDATE_RESTRICTION_INFO_UPDATE_CONTINUE", resourceCulture);
            }
        }
        
        public static string IDS_UPDATE_RESTRICTIONS_DIALOG_TITLE {
            get {
                return ResourceManager.GetString("IDS_UPDATE_RESTRICTIONS_DIALOG_TITLE", resourceCulture);
            }
        }
        
        public static string IDS_UPDATE_RESTRICTIONS_DIALOG_TITLE_ASSIGN {
            get {
                return ResourceManager.GetString("IDS_UPDATE_RESTRICTIONS_DIALOG_TITLE_ASSIGN", resourceCulture);
            }
        }
        
        public static string IDS_UPDATE_RESTRICTIONS_DIALOG_TITLE_UPDATE {
            get {
                return ResourceManager.GetString("IDS_UPDATE_RESTRICTIONS_DIALOG_TITLE_UPDATE", resourceCulture);
            }
        }
        
        public static string IDS_UPDATE_TITLE {
            get {
                return ResourceManager.GetString("IDS_UPDATE_TITLE", resourceCulture);
            }
        }

        public static string IDS_UPDATE_WARNING_DIALOG_TITLE {
            get {
                return ResourceManager.GetString("IDS_UPDATE_WARNING_DIALOG_TITLE", resourceCulture);
            }
        }
        
        public static string IDS_UPDATE_WARNING_TITLE {
            get {
                return ResourceManager.GetString("IDS_UPDATE_WARNING_TITLE", resourceCulture);
            }
        }
        
        public static string IDS_UPDATEITEMFROMFILES_EXCEPTION {
            get {
                return ResourceManager.GetString("IDS_UPDATEITEMFROMFILES_EXCEPTION", resourceCulture);
            }
        }
        
        public static string IDS_UPDATEITEMS_EXCEPTION {
            get {
                return ResourceManager.GetString("IDS_UPDATEITEMS_EXCEPTION", resourceCulture);
            }
        }
        
        public static string IDS_UPDATEITEMS_WIZARD_SECOND_TITLE {
            get {
                return ResourceManager.GetString("IDS_UPDATEITEMS_WIZARD_SECOND_TITLE", resourceCulture);
            }
        }
        
        public static string IDS_USERDEFINED_ITEMS_TITLE {
            get {
                return ResourceManager.GetString("IDS_USERDEFINED_ITEMS_TITLE", resourceCulture);
            }
        }
        
        public static string IDS_USERDEFINED_PROPERTY {
            get {
                return ResourceManager.GetString("IDS_USERDEFINED_PROPERTY", resourceCulture);
            }
        }
        
        public static string IDS_VALUE_COLUMN_CAPTION {
            get {
                return ResourceManager.GetString("IDS_VALUE_COLUMN_CAPTION", resourceCulture);
            }
        }
        
        public static string IDS_VALUE_MUST_A_NUMBER {
            get {
                return ResourceManager.GetString("IDS_VALUE_MUST_A_NUMBER", resourceCulture);
            }
        }
        
        public static string IDS_VALUE_NOT_COMPLY_POLICIES {
            get {
                return ResourceManager.GetString("IDS_VALUE_NOT_COMPLY_POLICIES", resourceCulture);
            }
        }
        
        public static string IDS_VALUE_NOT_MATCH_TYPE {
            get {
                return ResourceManager.GetString("IDS_VALUE_NOT_MATCH_TYPE", resourceCulture);
            }
        }
        
        public static string IDS_VAULT_ITEM_NUMBER {
            get {
                return ResourceManager.GetString("IDS_VAULT_ITEM_NUMBER", resourceCulture);
            }
        }
        
        public static string IDS_VERSION_COLUMN_CAPTION {
            get {
                return ResourceManager.GetString("IDS_VERSION_COLUMN_CAPTION", resourceCulture);
            }
        }
        
        public static string IDS_WARN_PROPERTY_FILE_SOURCE {
            get {
                return ResourceManager.GetString("IDS_WARN_PROPERTY_FILE_SOURCE", resourceCulture);
            }
        }
        
        public static string IDS_WARNING_PROPERTY_COMPLIANCE_QUESTION {
            get {
                return ResourceManager.GetString("IDS_WARNING_PROPERTY_COMPLIANCE_QUESTION", resourceCulture);
            }
        }
        
        public static string IDS_WARNING_PROPERTY_COMPLIANCE_TITLE {
            get {
                return ResourceManager.GetString("IDS_WARNING_PROPERTY_COMPLIANCE_TITLE", resourceCulture);
            }
        }
        
        public static string IDS_WARNING_TITLE {
            get {
                return ResourceManager.GetString("IDS_WARNING_TITLE", resourceCulture);
            }
        }
        
        public static string IDS_WIP {
            get {
                return ResourceManager.GetString("IDS_WIP", resourceCulture);
            }
        }
        
        public static string IDS_YES {
            get {
                return ResourceManager.GetString("IDS_YES", resourceCulture);
            }
        }
        
        public static string InvalidBoolean {
            get {
                return ResourceManager.GetString("InvalidBoolean", resourceCulture);
            }
        }

        public static string InvalidDate {
            get {
                return ResourceManager.GetString("InvalidDate", resourceCulture);
            }
        }
        
        public static string InvalidNumber {
            get {
                return ResourceManager.GetString("InvalidNumber", resourceCulture);
            }
        }
        
        public static string InvalidNumberRange {
            get {
                return ResourceManager.GetString("InvalidNumberRange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Item_16 {
            get {
                object obj = ResourceManager.GetObject("Item_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Item_32 {
            get {
                object obj = ResourceManager.GetObject("Item_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string ITEM_ADD_REMOVE_PROP_RESTRICTION__TITLE {
            get {
                return ResourceManager.GetString("ITEM_ADD_REMOVE_PROP_RESTRICTION__TITLE", resourceCulture);
            }
        }
        
        public static string ITEM_ADD_REMOVE_PROP_RESTRICTION_INFO {
            get {
                return ResourceManager.GetString("ITEM_ADD_REMOVE_PROP_RESTRICTION_INFO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Item_Vis_32 {
            get {
                object obj = ResourceManager.GetObject("Item_Vis_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string ItemAssociatedFilesGridServiceName {
            get {
                return ResourceManager.GetString("ItemAssociatedFilesGridServiceName", resourceCulture);
            }
        }
        
        public static string ItemHasNoAssignedFiles {
            get {
                return ResourceManager.GetString("ItemHasNoAssignedFiles", resourceCulture);
            }
        }
        
        public static string ItemNumberTitle {
            get {
                return ResourceManager.GetString("ItemNumberTitle", resourceCulture);
            }
        }
        
        public static string ItemProperty_FormText {
            get {
                return ResourceManager.GetString("ItemProperty_FormText", resourceCulture);
            }
        }
        
        public static string ItemProperty_GeneralTabPage {
            get {
                return ResourceManager.GetString("ItemProperty_GeneralTabPage", resourceCulture);
            }
        }
        
        public static string ItemProperty_SecurityTabPage {
            get {
                return ResourceManager.GetString("ItemProperty_SecurityTabPage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap ItemPropertyWriteBack_32 {
            get {
                object obj = ResourceManager.GetObject("ItemPropertyWriteBack_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string ItemTypeCaption {
            get {
                return ResourceManager.GetString("ItemTypeCaption", resourceCulture);
            }
        }
        
        public static string LifecycleStateColumnName {
            get {
                return ResourceManager.GetString("LifecycleStateColumnName", resourceCulture);
            }
        }
        
        public static string MultiObjectOperationNamePrefix {
            get {
                return ResourceManager.GetString("MultiObjectOperationNamePrefix", resourceCulture);
            }
        }
        
        public static string MultipleItemsSelectedForPropertyControl {
            get {
                return ResourceManager.GetString("MultipleItemsSelectedForPropertyControl", resourceCulture);
            }
        }
        
        public static string PrepareForPromoteDialogTitle {
            get {
                return ResourceManager.GetString("PrepareForPromoteDialogTitle", resourceCulture);
            }
        }
        
        public static string PrepareForPromoteStep1 {
            get {
                return ResourceManager.GetString("PrepareForPromoteStep1", resourceCulture);
            }
        }
        
        public static string PrepareForPromoteStep15Text1 {
            get {
                return ResourceManager.GetString("PrepareForPromoteStep15Text1", resourceCulture);
            }
        }
        
        public static string PrepareForPromoteStep1Text1 {
            get {
                return ResourceManager.GetString("PrepareForPromoteStep1Text1", resourceCulture);
            }
        }
        
        public static string PrepareForPromoteStep2 {
            get {
                return ResourceManager.GetString("PrepareForPromoteStep2", resourceCulture);
            }
        }
        
        public static string PrepareForPromoteStep2Text1 {
            get {
                return ResourceManager.GetString("PrepareForPromoteStep2Text1", resourceCulture);
            }
        }
        
        public static string PrepareForPromoteStep2Text2 {
            get {
                return ResourceManager.GetString("PrepareForPromoteStep2Text2", resourceCulture);
            }
        }
        
        public static string PrepareForPromoteStep3 {
            get {
                return ResourceManager.GetString("PrepareForPromoteStep3", resourceCulture);
            }
        }
        
        public static string PrepareForPromoteStep3Text1 {
            get {
                return ResourceManager.GetString("PrepareForPromoteStep3Text1", resourceCulture);
            }
        }
        
        public static string propDefValue_Quantity_Format {
            get {
                return ResourceManager.GetString("propDefValue_Quantity_Format", resourceCulture);
            }
        }
        
        public static string propDefValue_Varies {
            get {
                return ResourceManager.GetString("propDefValue_Varies", resourceCulture);
            }
        }
        
        public static string PropertyDefinitionDataType_Date {
            get {
                return ResourceManager.GetString("PropertyDefinitionDataType_Date", resourceCulture);
            }
        }
        
        public static string PropertyDefinitionDataType_Number {
            get {
                return ResourceManager.GetString("PropertyDefinitionDataType_Number", resourceCulture);
            }
        }
        
        public static string PropertyDefinitionDataType_Text {
            get {
                return ResourceManager.GetString("PropertyDefinitionDataType_Text", resourceCulture);
            }
        }
        
        public static string PropertyDefinitionGrid_ColumnHeader_Attachment {
            get {
                return ResourceManager.GetString("PropertyDefinitionGrid_ColumnHeader_Attachment", resourceCulture);
            }
        }
        
        public static string PropertyDefinitionGrid_ColumnHeader_CaseSensitivity {
            get {
                return ResourceManager.GetString("PropertyDefinitionGrid_ColumnHeader_CaseSensitivity", resourceCulture);
            }
        }
        
        public static string PropertyDefinitionGrid_ColumnHeader_DataSource {
            get {
                return ResourceManager.GetString("PropertyDefinitionGrid_ColumnHeader_DataSource", resourceCulture);
            }
        }
        
        public static string PropertyDefinitionGrid_ColumnHeader_DataType {
            get {
                return ResourceManager.GetString("PropertyDefinitionGrid_ColumnHeader_DataType", resourceCulture);
            }
        }
        
        public static string PropertyDefinitionGrid_ColumnHeader_DefaultValue {
            get {
                return ResourceManager.GetString("PropertyDefinitionGrid_ColumnHeader_DefaultValue", resourceCulture);
            }
        }
    }
}
