namespace Connectivity.Explorer.Item {
    public partial class Resource {
        
        public static string IDS_DWFWATERMARK_WIP {
            get {
                return ResourceManager.GetString("IDS_DWFWATERMARK_WIP", resourceCulture);
            }
        }
        
        public static string IDS_EACH {
            get {
                return ResourceManager.GetString("IDS_EACH", resourceCulture);
            }
        }
        
        public static string IDS_EDIT_CHANGEORDER_RESTRICTION_INFO {
            get {
                return ResourceManager.GetString("IDS_EDIT_CHANGEORDER_RESTRICTION_INFO", resourceCulture);
            }
        }
        
        public static string IDS_EDIT_ERROR_TITLE {
            get {
                return ResourceManager.GetString("IDS_EDIT_ERROR_TITLE", resourceCulture);
            }
        }
        
        public static string IDS_EDIT_ITEM_RESTRICTION_GENERAL {
            get {
                return ResourceManager.GetString("IDS_EDIT_ITEM_RESTRICTION_GENERAL", resourceCulture);
            }
        }
        
        public static string IDS_EDIT_ITEM_RESTRICTION_INFO {
            get {
                return ResourceManager.GetString("IDS_EDIT_ITEM_RESTRICTION_INFO", resourceCulture);
            }
        }
        
        public static string IDS_EDIT_ITEM_RESTRICTION_TITLE {
            get {
                return ResourceManager.GetString("IDS_EDIT_ITEM_RESTRICTION_TITLE", resourceCulture);
            }
        }
        
        public static string IDS_EDIT_LIST_UDP_TITLE {
            get {
                return ResourceManager.GetString("IDS_EDIT_LIST_UDP_TITLE", resourceCulture);
            }
        }
        
        public static string IDS_EDIT_PREVREV_ERROR {
            get {
                return ResourceManager.GetString("IDS_EDIT_PREVREV_ERROR", resourceCulture);
            }
        }
        
        public static string IDS_EDIT_PROPERTY_NO_CHANGES {
            get {
                return ResourceManager.GetString("IDS_EDIT_PROPERTY_NO_CHANGES", resourceCulture);
            }
        }
        
        public static string IDS_EDIT_PROPERTY_SUCCESSFULLY {
            get {
                return ResourceManager.GetString("IDS_EDIT_PROPERTY_SUCCESSFULLY", resourceCulture);
            }
        }
        
        public static string IDS_EDITCREATEFORM_DEFINECUSTOMVIEWS_NAME {
            get {
                return ResourceManager.GetString("IDS_EDITCREATEFORM_DEFINECUSTOMVIEWS_NAME", resourceCulture);
            }
        }
        
        public static string IDS_EDITITEMNUMBERFORM_ERRORMESSAGE_ITEM {
            get {
                return ResourceManager.GetString("IDS_EDITITEMNUMBERFORM_ERRORMESSAGE_ITEM", resourceCulture);
            }
        }
        
        public static string IDS_EDITITEMNUMBERFORM_ITEMNUMBEREXIST_MESSAGE_INFO {
            get {
                return ResourceManager.GetString("IDS_EDITITEMNUMBERFORM_ITEMNUMBEREXIST_MESSAGE_INFO", resourceCulture);
            }
        }
        
        public static string IDS_EDITITEMNUMBERFORM_PREDEFINEDLISTNOTSELECTED_TIP_INFO {
            get {
                return ResourceManager.GetString("IDS_EDITITEMNUMBERFORM_PREDEFINEDLISTNOTSELECTED_TIP_INFO", resourceCulture);
            }
        }
        
        public static string IDS_EDITITEMNUMBERFORM_RANGEUSEDUP_MESSAGE_INFO {
            get {
                return ResourceManager.GetString("IDS_EDITITEMNUMBERFORM_RANGEUSEDUP_MESSAGE_INFO", resourceCulture);
            }
        }
        
        public static string IDS_EDITITEMNUMBERFORM_SCHEMENOTACTIVE_MESSAGE_INFO {
            get {
                return ResourceManager.GetString("IDS_EDITITEMNUMBERFORM_SCHEMENOTACTIVE_MESSAGE_INFO", resourceCulture);
            }
        }
        
        public static string IDS_EDITITEMNUMBERFORM_SCHEMENOTSUPPORT_MESSAGE_INFO {
            get {
                return ResourceManager.GetString("IDS_EDITITEMNUMBERFORM_SCHEMENOTSUPPORT_MESSAGE_INFO", resourceCulture);
            }
        }
        
        public static string IDS_EDITITEMREV_EXCEPTION {
            get {
                return ResourceManager.GetString("IDS_EDITITEMREV_EXCEPTION", resourceCulture);
            }
        }
        
        public static string IDS_ELECTRICAL_BOM_VIEW_NAME {
            get {
                return ResourceManager.GetString("IDS_ELECTRICAL_BOM_VIEW_NAME", resourceCulture);
            }
        }
        
        public static string IDS_ELECTRICAL_ITEMS_VIEW_NAME {
            get {
                return ResourceManager.GetString("IDS_ELECTRICAL_ITEMS_VIEW_NAME", resourceCulture);
            }
        }
        
        public static string IDS_ELECTRICAL_PROJECT_ITEMS_VIEW_NAME {
            get {
                return ResourceManager.GetString("IDS_ELECTRICAL_PROJECT_ITEMS_VIEW_NAME", resourceCulture);
            }
        }
        
        public static string IDS_ENTER_ITEMNUMBER_FIRST {
            get {
                return ResourceManager.GetString("IDS_ENTER_ITEMNUMBER_FIRST", resourceCulture);
            }
        }
        
        public static string IDS_ERPADMINISTRATIONDIALOG_FORM_TITLE {
            get {
                return ResourceManager.GetString("IDS_ERPADMINISTRATIONDIALOG_FORM_TITLE", resourceCulture);
            }
        }
        
        public static string IDS_ERPCONTROL_TITLE {
            get {
                return ResourceManager.GetString("IDS_ERPCONTROL_TITLE", resourceCulture);
            }
        }
        
        public static string IDS_ERR_UNKNOWN {
            get {
                return ResourceManager.GetString("IDS_ERR_UNKNOWN", resourceCulture);
            }
        }
        
        public static string IDS_ERROR {
            get {
                return ResourceManager.GetString("IDS_ERROR", resourceCulture);
            }
        }
        
        public static string IDS_ERROR_AUTO_GENERATED_FIELD_USED_UP {
            get {
                return ResourceManager.GetString("IDS_ERROR_AUTO_GENERATED_FIELD_USED_UP", resourceCulture);
            }
        }
        
        public static string IDS_ERROR_ITEM_COULD_NOT_BE_MAPPED_TO_A_PROPERTY {
            get {
                return ResourceManager.GetString("IDS_ERROR_ITEM_COULD_NOT_BE_MAPPED_TO_A_PROPERTY", resourceCulture);
            }
        }
        
        public static string IDS_ERROR_NUMBER_GENERATION_FAILED {
            get {
                return ResourceManager.GetString("IDS_ERROR_NUMBER_GENERATION_FAILED", resourceCulture);
            }
        }
        
        public static string IDS_ERROR_PARSINGFILE {
            get {
                return ResourceManager.GetString("IDS_ERROR_PARSINGFILE", resourceCulture);
            }
        }
        
        public static string IDS_ERROREDITITEMNUMBERFORM_DETAILBUTTONA_BUTTON_TEXT {
            get {
                return ResourceManager.GetString("IDS_ERROREDITITEMNUMBERFORM_DETAILBUTTONA_BUTTON_TEXT", resourceCulture);
            }
        }
        
        public static string IDS_ERROREDITITEMNUMBERFORM_DETAILBUTTONB_BUTTON_TEXT {
            get {
                return ResourceManager.GetString("IDS_ERROREDITITEMNUMBERFORM_DETAILBUTTONB_BUTTON_TEXT", resourceCulture);
            }
        }
        
        public static string IDS_EXCEL_2007_FILTER {
            get {
                return ResourceManager.GetString("IDS_EXCEL_2007_FILTER", resourceCulture);
            }
        }
        
        public static string IDS_EXCEL_FILTER {
            get {
                return ResourceManager.GetString("IDS_EXCEL_FILTER", resourceCulture);
            }
        }
        
        public static string IDS_EXCEL_NOT_INSTALLED_ERROR_MSG {
            get {
                return ResourceManager.GetString("IDS_EXCEL_NOT_INSTALLED_ERROR_MSG", resourceCulture);
            }
        }
        
        public static string IDS_EXCEL_SAVE_ERROR_MSG {
            get {
                return ResourceManager.GetString("IDS_EXCEL_SAVE_ERROR_MSG", resourceCulture);
            }
        }
        
        public static string IDS_EXPIREDATE_EARLY {
            get {
                return ResourceManager.GetString("IDS_EXPIREDATE_EARLY", resourceCulture);
            }
        }
        
        public static string IDS_EXPORT_DIALOG_TITLE {
            get {
                return ResourceManager.GetString("IDS_EXPORT_DIALOG_TITLE", resourceCulture);
            }
        }
        
        public static string IDS_EXPORT_ERROR_TITLE {
            get {
                return ResourceManager.GetString("IDS_EXPORT_ERROR_TITLE", resourceCulture);
            }
        }
        
        public static string IDS_FILE_CHECKED_OUT {
            get {
                return ResourceManager.GetString("IDS_FILE_CHECKED_OUT", resourceCulture);
            }
        }
        
        public static string IDS_FILE_CLOAKED_DIALOG_REASON {
            get {
                return ResourceManager.GetString("IDS_FILE_CLOAKED_DIALOG_REASON", resourceCulture);
            }
        }
        
        public static string IDS_FILE_CLOAKED_DIALOG_TITLE {
            get {
                return ResourceManager.GetString("IDS_FILE_CLOAKED_DIALOG_TITLE", resourceCulture);
            }
        }
        
        public static string IDS_FILE_COLUMN_CAPTION {
            get {
                return ResourceManager.GetString("IDS_FILE_COLUMN_CAPTION", resourceCulture);
            }
        }
        
        public static string IDS_FILE_CONSTRAINT_RESTRICTION_REQUIRED {
            get {
                return ResourceManager.GetString("IDS_FILE_CONSTRAINT_RESTRICTION_REQUIRED", resourceCulture);
            }
        }
        
        public static string IDS_FILE_MISSING_BOM {
            get {
                return ResourceManager.GetString("IDS_FILE_MISSING_BOM", resourceCulture);
            }
        }
        
        public static string IDS_FILE_OLD {
            get {
                return ResourceManager.GetString("IDS_FILE_OLD", resourceCulture);
            }
        }
        
        public static string IDS_FILE_SELECTION_ERROR {
            get {
                return ResourceManager.GetString("IDS_FILE_SELECTION_ERROR", resourceCulture);
            }
        }
        
        public static string IDS_FILE_WARNING_PROPERTY_COMPLIANCE_INFO {
            get {
                return ResourceManager.GetString("IDS_FILE_WARNING_PROPERTY_COMPLIANCE_INFO", resourceCulture);
            }
        }
        
        public static string IDS_FILEDETACH_ITEMLINK_PREVENTS {
            get {
                return ResourceManager.GetString("IDS_FILEDETACH_ITEMLINK_PREVENTS", resourceCulture);
            }
        }
        
        public static string IDS_FILELIFECYCLEDIALOG_LIFECYCLETYPE_GRIDCOLUMN_VALUE {
            get {
                return ResourceManager.GetString("IDS_FILELIFECYCLEDIALOG_LIFECYCLETYPE_GRIDCOLUMN_VALUE", resourceCulture);
            }
        }
        
        public static string IDS_FOR_ERROR_INFO {
            get {
                return ResourceManager.GetString("IDS_FOR_ERROR_INFO", resourceCulture);
            }
        }
        
        public static string IDS_GENERAL {
            get {
                return ResourceManager.GetString("IDS_GENERAL", resourceCulture);
            }
        }
        
        public static string IDS_GENERAL_ADMIN_PAGE_TAB_NAME {
            get {
                return ResourceManager.GetString("IDS_GENERAL_ADMIN_PAGE_TAB_NAME", resourceCulture);
            }
        }
        
        public static string IDS_GENERAL_OP_LIST {
            get {
                return ResourceManager.GetString("IDS_GENERAL_OP_LIST", resourceCulture);
            }
        }
        
        public static string IDS_GENERAL_OP_TITLE {
            get {
                return ResourceManager.GetString("IDS_GENERAL_OP_TITLE", resourceCulture);
            }
        }
        
        public static string IDS_GENERALCONTROL_ASSOCIATEDFILE_PRIMARYFILE {
            get {
                return ResourceManager.GetString("IDS_GENERALCONTROL_ASSOCIATEDFILE_PRIMARYFILE", resourceCulture);
            }
        }
        
        public static string IDS_GENERALCONTROL_ASSOCIATEDFILE_PRIMARYSUBCOMPFILE {
            get {
                return ResourceManager.GetString("IDS_GENERALCONTROL_ASSOCIATEDFILE_PRIMARYSUBCOMPFILE", resourceCulture);
            }
        }
        
        public static string IDS_GENERALCONTROL_ASSOCIATEDFILE_SECONDARYFILE {
            get {
                return ResourceManager.GetString("IDS_GENERALCONTROL_ASSOCIATEDFILE_SECONDARYFILE", resourceCulture);
            }
        }
        
        public static string IDS_GENERALCONTROL_ASSOCIATEDFILE_SECONDARYSUBCOMPFILE {
            get {
                return ResourceManager.GetString("IDS_GENERALCONTROL_ASSOCIATEDFILE_SECONDARYSUBCOMPFILE", resourceCulture);
            }
        }
        
        public static string IDS_GENERALCONTROL_ASSOCIATEDFILE_STANDARD {
            get {
                return ResourceManager.GetString("IDS_GENERALCONTROL_ASSOCIATEDFILE_STANDARD", resourceCulture);
            }
        }
        
        public static string IDS_GETTIPITEMREV_EXCEPTION {
            get {
                return ResourceManager.GetString("IDS_GETTIPITEMREV_EXCEPTION", resourceCulture);
            }
        }
        
        public static string IDS_GLOBALPROPERTYDIALOG_ADD_RESTRICTION_TITLE {
            get {
                return ResourceManager.GetString("IDS_GLOBALPROPERTYDIALOG_ADD_RESTRICTION_TITLE", resourceCulture);
            }
        }
        
        public static string IDS_GLOBALPROPERTYDIALOG_DATATYPE_GRIDCOLUMN_CAPTION {
            get {
                return ResourceManager.GetString("IDS_GLOBALPROPERTYDIALOG_DATATYPE_GRIDCOLUMN_CAPTION", resourceCulture);
            }
        }
        
        public static string IDS_GLOBALPROPERTYDIALOG_DEFAULTVALUE_GRIDCOLUMN_CAPTION {
            get {
                return ResourceManager.GetString("IDS_GLOBALPROPERTYDIALOG_DEFAULTVALUE_GRIDCOLUMN_CAPTION", resourceCulture);
            }
        }
        
        public static string IDS_GLOBALPROPERTYDIALOG_DELETE_RESTRICTION_TEXT {
            get {
                return ResourceManager.GetString("IDS_GLOBALPROPERTYDIALOG_DELETE_RESTRICTION_TEXT", resourceCulture);
            }
        }
        
        public static string IDS_GLOBALPROPERTYDIALOG_DELETE_RESTRICTION_TITLE {
            get {
                return ResourceManager.GetString("IDS_GLOBALPROPERTYDIALOG_DELETE_RESTRICTION_TITLE", resourceCulture);
            }
        }
        
        public static string IDS_GLOBALPROPERTYDIALOG_DELETE_RESTRICTION_WARNING_INFO2 {
            get {
                return ResourceManager.GetString("IDS_GLOBALPROPERTYDIALOG_DELETE_RESTRICTION_WARNING_INFO2", resourceCulture);
            }
        }
        
        public static string IDS_GLOBALPROPERTYDIALOG_DELETE_RESTRICTION_WARNING_INFO3 {
            get {
                return ResourceManager.GetString("IDS_GLOBALPROPERTYDIALOG_DELETE_RESTRICTION_WARNING_INFO3", resourceCulture);
            }
        }
        
        public static string IDS_GLOBALPROPERTYDIALOG_DELETE_RESTRICTION_WARNING_INFO4 {
            get {
                return ResourceManager.GetString("IDS_GLOBALPROPERTYDIALOG_DELETE_RESTRICTION_WARNING_INFO4", resourceCulture);
            }
        }
        
        public static string IDS_GLOBALPROPERTYDIALOG_DISPLAYNAME_GRIDCOLUMN_CAPTION {
            get {
                return ResourceManager.GetString("IDS_GLOBALPROPERTYDIALOG_DISPLAYNAME_GRIDCOLUMN_CAPTION", resourceCulture);
            }
        }
        
        public static string IDS_GLOBALPROPERTYDIALOG_FORM_TITLE {
            get {
                return ResourceManager.GetString("IDS_GLOBALPROPERTYDIALOG_FORM_TITLE", resourceCulture);
            }
        }
        
        public static string IDS_GLOBALPROPERTYDIALOG_RESTRICTION_WARNING_TITLE {
            get {
                return ResourceManager.GetString("IDS_GLOBALPROPERTYDIALOG_RESTRICTION_WARNING_TITLE", resourceCulture);
            }
        }
        
        public static string IDS_GLOBALPROPERTYDIALOG_STRING_ALLITEMS {
            get {
                return ResourceManager.GetString("IDS_GLOBALPROPERTYDIALOG_STRING_ALLITEMS", resourceCulture);
            }
        }
        
        public static string IDS_GLOBALPROPERTYDIALOG_STRING_BIT {
            get {
                return ResourceManager.GetString("IDS_GLOBALPROPERTYDIALOG_STRING_BIT", resourceCulture);
            }
        }
        
        public static string IDS_GLOBALPROPERTYDIALOG_STRING_DATE {
            get {
                return ResourceManager.GetString("IDS_GLOBALPROPERTYDIALOG_STRING_DATE", resourceCulture);
            }
        }
        
        public static string IDS_GLOBALPROPERTYDIALOG_STRING_DATETIME {
            get {
                return ResourceManager.GetString("IDS_GLOBALPROPERTYDIALOG_STRING_DATETIME", resourceCulture);
            }
        }
        
        public static string IDS_GLOBALPROPERTYDIALOG_STRING_FLOAT {
            get {
                return ResourceManager.GetString("IDS_GLOBALPROPERTYDIALOG_STRING_FLOAT", resourceCulture);
            }
        }
        
        public static string IDS_GLOBALPROPERTYDIALOG_STRING_LIST {
            get {
                return ResourceManager.GetString("IDS_GLOBALPROPERTYDIALOG_STRING_LIST", resourceCulture);
            }
        }
        
        public static string IDS_GLOBALPROPERTYDIALOG_STRING_NUMBER {
            get {
                return ResourceManager.GetString("IDS_GLOBALPROPERTYDIALOG_STRING_NUMBER", resourceCulture);
            }
        }
        
        public static string IDS_GLOBALPROPERTYDIALOG_STRING_NVARCHAR {
            get {
                return ResourceManager.GetString("IDS_GLOBALPROPERTYDIALOG_STRING_NVARCHAR", resourceCulture);
            }
        }
        
        public static string IDS_GLOBALPROPERTYDIALOG_STRING_TEXT {
            get {
                return ResourceManager.GetString("IDS_GLOBALPROPERTYDIALOG_STRING_TEXT", resourceCulture);
            }
        }
        
        public static string IDS_GOTO_ITEM_NULLTEXT {
            get {
                return ResourceManager.GetString("IDS_GOTO_ITEM_NULLTEXT", resourceCulture);
            }
        }
        
        public static string IDS_HAS_EQUIVALENCE_TOOLTIP {
            get {
                return ResourceManager.GetString("IDS_HAS_EQUIVALENCE_TOOLTIP", resourceCulture);
            }
        }
        
        public static string IDS_IMMEDIATE {
            get {
                return ResourceManager.GetString("IDS_IMMEDIATE", resourceCulture);
            }
        }
        
        public static string IDS_INADEQUATE_PERMISSIONS_TITLE {
            get {
                return ResourceManager.GetString("IDS_INADEQUATE_PERMISSIONS_TITLE", resourceCulture);
            }
        }
        
        public static string IDS_INPUT_STRING_MUST_BE_DATETIME {
            get {
                return ResourceManager.GetString("IDS_INPUT_STRING_MUST_BE_DATETIME", resourceCulture);
            }
        }
        
        public static string IDS_INPUT_STRING_MUST_BE_NUMERAL {
            get {
                return ResourceManager.GetString("IDS_INPUT_STRING_MUST_BE_NUMERAL", resourceCulture);
            }
        }
        
        public static string IDS_INPUT_STRING_MUST_BE_POSITIVE_INTEGER {
            get {
                return ResourceManager.GetString("IDS_INPUT_STRING_MUST_BE_POSITIVE_INTEGER", resourceCulture);
            }
        }
        
        public static string IDS_INVALID_BOM_ORDER_MSG {
            get {
                return ResourceManager.GetString("IDS_INVALID_BOM_ORDER_MSG", resourceCulture);
            }
        }
        
        public static string IDS_INVALID_BOM_QTY_CAPTION {
            get {
                return ResourceManager.GetString("IDS_INVALID_BOM_QTY_CAPTION", resourceCulture);
            }
        }
        
        public static string IDS_INVALID_BOM_QTY_MSG {
            get {
                return ResourceManager.GetString("IDS_INVALID_BOM_QTY_MSG", resourceCulture);
            }
        }
        
        public static string IDS_INVALID_DATE {
            get {
                return ResourceManager.GetString("IDS_INVALID_DATE", resourceCulture);
            }
        }
        
        public static string IDS_INVALID_DATE_MESSAGE {
            get {
                return ResourceManager.GetString("IDS_INVALID_DATE_MESSAGE", resourceCulture);
            }
        }
        
        public static string IDS_INVALID_DELIMITER {
            get {
                return ResourceManager.GetString("IDS_INVALID_DELIMITER", resourceCulture);
            }
        }
        
        public static string IDS_INVALID_DELIMITER_ERROR {
            get {
                return ResourceManager.GetString("IDS_INVALID_DELIMITER_ERROR", resourceCulture);
            }
        }
        
        public static string IDS_INVALID_ITEM_CAPTION {
            get {
                return ResourceManager.GetString("IDS_INVALID_ITEM_CAPTION", resourceCulture);
            }
        }
        
        public static string IDS_INVALID_ITEM_NUMBER_CAPTION {
            get {
                return ResourceManager.GetString("IDS_INVALID_ITEM_NUMBER_CAPTION", resourceCulture);
            }
        }
        
        public static string IDS_INVALID_ITEMNUMBER {
            get {
                return ResourceManager.GetString("IDS_INVALID_ITEMNUMBER", resourceCulture);
            }
        }
        
        public static string IDS_INVALID_LIST_VALUE {
            get {
                return ResourceManager.GetString("IDS_INVALID_LIST_VALUE", resourceCulture);
            }
        }
        
        public static string IDS_INVALID_OBJECT_TYPE {
            get {
                return ResourceManager.GetString("IDS_INVALID_OBJECT_TYPE", resourceCulture);
            }
        }
        
        public static string IDS_INVALID_PROPERTY_NAME_WARN_MSG {
            get {
                return ResourceManager.GetString("IDS_INVALID_PROPERTY_NAME_WARN_MSG", resourceCulture);
            }
        }
        
        public static string IDS_INVALID_UDP_VALUE {
            get {
                return ResourceManager.GetString("IDS_INVALID_UDP_VALUE", resourceCulture);
            }
        }
        
        public static string IDS_ITEM {
            get {
                return ResourceManager.GetString("IDS_ITEM", resourceCulture);
            }
        }
        
        public static string IDS_ITEM_ADD_EXISTING_PROPERTY_WARNING_MSG {
            get {
                return ResourceManager.GetString("IDS_ITEM_ADD_EXISTING_PROPERTY_WARNING_MSG", resourceCulture);
            }
        }
        
        public static string IDS_ITEM_ALL_FIELDS {
            get {
                return ResourceManager.GetString("IDS_ITEM_ALL_FIELDS", resourceCulture);
            }
        }
        
        public static string IDS_ITEM_ASSOCFILENAME_NAME {
            get {
                return ResourceManager.GetString("IDS_ITEM_ASSOCFILENAME_NAME", resourceCulture);
            }
        }
        
        public static string IDS_ITEM_ASSOCFILEVERSION_NAME {
            get {
                return ResourceManager.GetString("IDS_ITEM_ASSOCFILEVERSION_NAME", resourceCulture);
            }
        }
        
        public static string IDS_ITEM_ATTACHMENTFORM_PROPERTYPROVIDER {
            get {
                return ResourceManager.GetString("IDS_ITEM_ATTACHMENTFORM_PROPERTYPROVIDER", resourceCulture);
            }
        }
        
        public static string IDS_ITEM_ATTACHMENTFORM_READONLY_PROPERTYPROVIDER {
            get {
                return ResourceManager.GetString("IDS_ITEM_ATTACHMENTFORM_READONLY_PROPERTYPROVIDER", resourceCulture);
            }
        }
        
        public static string IDS_ITEM_ATTACHMENTVIEW_PROPERTYPROVIDER {
            get {
                return ResourceManager.GetString("IDS_ITEM_ATTACHMENTVIEW_PROPERTYPROVIDER", resourceCulture);
            }
        }
        
        public static string IDS_ITEM_ATTACHMENTVIEW_READONLY_PROPERTYPROVIDER {
            get {
                return ResourceManager.GetString("IDS_ITEM_ATTACHMENTVIEW_READONLY_PROPERTYPROVIDER", resourceCulture);
            }
        }
        
        public static string IDS_ITEM_ATTCHED_TO_CO_ERROR {
            get {
                return ResourceManager.GetString("IDS_ITEM_ATTCHED_TO_CO_ERROR", resourceCulture);
            }
        }
        
        public static string IDS_ITEM_BOM_FIELDS {
            get {
                return ResourceManager.GetString("IDS_ITEM_BOM_FIELDS", resourceCulture);
            }
        }
        
        public static string IDS_ITEM_BOMORDER_NAME {
            get {
                return ResourceManager.GetString("IDS_ITEM_BOMORDER_NAME", resourceCulture);
            }
        }
        
        public static string IDS_ITEM_CHANGESTATE_RESTRICTION_CAPTION {
            get {
                return ResourceManager.GetString("IDS_ITEM_CHANGESTATE_RESTRICTION_CAPTION", resourceCulture);
            }
        }
        
        public static string IDS_ITEM_CHANGESTATE_RESTRICTION_MESSAGE_ITEM {
            get {
                return ResourceManager.GetString("IDS_ITEM_CHANGESTATE_RESTRICTION_MESSAGE_ITEM", resourceCulture);
            }
        }
        
        public static string IDS_ITEM_CHANGESTATE_RESTRICTION_MESSAGE_PLURAL {
            get {
                return ResourceManager.GetString("IDS_ITEM_CHANGESTATE_RESTRICTION_MESSAGE_PLURAL", resourceCulture);
            }
        }
        
        public static string IDS_ITEM_CHANGESTATE_RESTRICTION_REASON_INFO {
            get {
                return ResourceManager.GetString("IDS_ITEM_CHANGESTATE_RESTRICTION_REASON_INFO", resourceCulture);
            }
        }
        
        public static string IDS_ITEM_CHECKED_OUT {
            get {
                return ResourceManager.GetString("IDS_ITEM_CHECKED_OUT", resourceCulture);
            }
        }
        
        public static string IDS_ITEM_COMPLIANCE_RESTRICTION_INFO {
            get {
                return ResourceManager.GetString("IDS_ITEM_COMPLIANCE_RESTRICTION_INFO", resourceCulture);
            }
        }
        
        public static string IDS_ITEM_COMPLIANT_TOOLTIP {
            get {
                return ResourceManager.GetString("IDS_ITEM_COMPLIANT_TOOLTIP", resourceCulture);
            }
        }
        
        public static string IDS_ITEM_CONSTRAINT_CASE {
            get {
                return ResourceManager.GetString("IDS_ITEM_CONSTRAINT_CASE", resourceCulture);
            }
        }
        
        public static string IDS_ITEM_CONSTRAINT_CASENONE {
            get {
                return ResourceManager.GetString("IDS_ITEM_CONSTRAINT_CASENONE", resourceCulture);
            }
        }
        
        public static string IDS_ITEM_CONSTRAINT_DATASOURCE {
            get {
                return ResourceManager.GetString("IDS_ITEM_CONSTRAINT_DATASOURCE", resourceCulture);
            }
        }
        
        public static string IDS_ITEM_CONSTRAINT_DATASOURCE_FILE {
            get {
                return ResourceManager.GetString("IDS_ITEM_CONSTRAINT_DATASOURCE_FILE", resourceCulture);
            }
        }
        
        public static string IDS_ITEM_CONSTRAINT_DATASOURCE_ITEM {
            get {
                return ResourceManager.GetString("IDS_ITEM_CONSTRAINT_DATASOURCE_ITEM", resourceCulture);
            }
        }
        
        public static string IDS_ITEM_CONSTRAINT_DISPLAYONITEM {
            get {
                return ResourceManager.GetString("IDS_ITEM_CONSTRAINT_DISPLAYONITEM", resourceCulture);
            }
        }
        
        public static string IDS_ITEM_CONSTRAINT_DISPLAYONITEM_NO {
            get {
                return ResourceManager.GetString("IDS_ITEM_CONSTRAINT_DISPLAYONITEM_NO", resourceCulture);
            }
        }
        
        public static string IDS_ITEM_CONSTRAINT_DISPLAYONITEM_OPTIONAL {
            get {
                return ResourceManager.GetString("IDS_ITEM_CONSTRAINT_DISPLAYONITEM_OPTIONAL", resourceCulture);
            }
        }
        
        public static string IDS_ITEM_CONSTRAINT_DISPLAYONITEM_YES {
            get {
                return ResourceManager.GetString("IDS_ITEM_CONSTRAINT_DISPLAYONITEM_YES", resourceCulture);
            }
        }
        
        public static string IDS_ITEM_CONSTRAINT_LOWERCASE {
            get {
                return ResourceManager.GetString("IDS_ITEM_CONSTRAINT_LOWERCASE", resourceCulture);
            }
        }
        
        public static string IDS_ITEM_CONSTRAINT_MAXDATE {
            get {
                return ResourceManager.GetString("IDS_ITEM_CONSTRAINT_MAXDATE", resourceCulture);
            }
        }
        
        public static string IDS_ITEM_CONSTRAINT_MAXIMUM {
            get {
                return ResourceManager.GetString("IDS_ITEM_CONSTRAINT_MAXIMUM", resourceCulture);
            }
        }
        
        public static string IDS_ITEM_CONSTRAINT_MAXLENGTH {
            get {
                return ResourceManager.GetString("IDS_ITEM_CONSTRAINT_MAXLENGTH", resourceCulture);
            }
        }
        
        public static string IDS_ITEM_CONSTRAINT_MAXVALUE {
            get {
                return ResourceManager.GetString("IDS_ITEM_CONSTRAINT_MAXVALUE", resourceCulture);
            }
        }
        
        public static string IDS_ITEM_CONSTRAINT_MINDATE {
            get {
                return ResourceManager.GetString("IDS_ITEM_CONSTRAINT_MINDATE", resourceCulture);
            }
        }
        
        public static string IDS_ITEM_CONSTRAINT_MINIMUM {
            get {
                return ResourceManager.GetString("IDS_ITEM_CONSTRAINT_MINIMUM", resourceCulture);
            }
        }
        
        public static string IDS_ITEM_CONSTRAINT_MINLENGTH {
            get {
                return ResourceManager.GetString("IDS_ITEM_CONSTRAINT_MINLENGTH", resourceCulture);
            }
        }
        
        public static string IDS_ITEM_CONSTRAINT_MINVALUE {
            get {
                return ResourceManager.GetString("IDS_ITEM_CONSTRAINT_MINVALUE", resourceCulture);
            }
        }
        
        public static string IDS_ITEM_CONSTRAINT_NAMECASE {
            get {
                return ResourceManager.GetString("IDS_ITEM_CONSTRAINT_NAMECASE", resourceCulture);
            }
        }
        
        public static string IDS_ITEM_CONSTRAINT_RESTRICTION_REQUIRED {
            get {
                return ResourceManager.GetString("IDS_ITEM_CONSTRAINT_RESTRICTION_REQUIRED", resourceCulture);
            }
        }
        
        public static string IDS_ITEM_CONSTRAINT_SENTENCECASE {
            get {
                return ResourceManager.GetString("IDS_ITEM_CONSTRAINT_SENTENCECASE", resourceCulture);
            }
        }
    }
}
