namespace Connectivity.Explorer.Item {
    public partial class Resource {
        
        public static string IDS_ITEM_CONSTRAINT_UPPERCASE {
            get {
                return ResourceManager.GetString("IDS_ITEM_CONSTRAINT_UPPERCASE", resourceCulture);
            }
        }
        
        public static string IDS_ITEM_CONSTRAINT_VALUEREQUIRED {
            get {
                return ResourceManager.GetString("IDS_ITEM_CONSTRAINT_VALUEREQUIRED", resourceCulture);
            }
        }
        
        public static string IDS_ITEM_DETAILID_NAME {
            get {
                return ResourceManager.GetString("IDS_ITEM_DETAILID_NAME", resourceCulture);
            }
        }
        
        public static string IDS_ITEM_EDIT_DIALOG_OPEN {
            get {
                return ResourceManager.GetString("IDS_ITEM_EDIT_DIALOG_OPEN", resourceCulture);
            }
        }
        
        public static string IDS_ITEM_ELECTRICALPROJECT_NAME {
            get {
                return ResourceManager.GetString("IDS_ITEM_ELECTRICALPROJECT_NAME", resourceCulture);
            }
        }
        
        public static string IDS_ITEM_EQUIVALENCY_CONFLICT {
            get {
                return ResourceManager.GetString("IDS_ITEM_EQUIVALENCY_CONFLICT", resourceCulture);
            }
        }
        
        public static string IDS_ITEM_FIELDS {
            get {
                return ResourceManager.GetString("IDS_ITEM_FIELDS", resourceCulture);
            }
        }
        
        public static string IDS_ITEM_HAS_LATEST_OBSOLETE {
            get {
                return ResourceManager.GetString("IDS_ITEM_HAS_LATEST_OBSOLETE", resourceCulture);
            }
        }
        
        public static string IDS_ITEM_ICON_NAME {
            get {
                return ResourceManager.GetString("IDS_ITEM_ICON_NAME", resourceCulture);
            }
        }
        
        public static string IDS_ITEM_INSTALLATION_NAME {
            get {
                return ResourceManager.GetString("IDS_ITEM_INSTALLATION_NAME", resourceCulture);
            }
        }
        
        public static string IDS_ITEM_INSTANCE_FIELDS {
            get {
                return ResourceManager.GetString("IDS_ITEM_INSTANCE_FIELDS", resourceCulture);
            }
        }
        
        public static string IDS_ITEM_LASTUPDATE_PROPERTY {
            get {
                return ResourceManager.GetString("IDS_ITEM_LASTUPDATE_PROPERTY", resourceCulture);
            }
        }
        
        public static string IDS_ITEM_LASTUPDATEBY_PROPERTY {
            get {
                return ResourceManager.GetString("IDS_ITEM_LASTUPDATEBY_PROPERTY", resourceCulture);
            }
        }
        
        public static string IDS_ITEM_LOCATION_NAME {
            get {
                return ResourceManager.GetString("IDS_ITEM_LOCATION_NAME", resourceCulture);
            }
        }
        
        public static string IDS_ITEM_LOCKED {
            get {
                return ResourceManager.GetString("IDS_ITEM_LOCKED", resourceCulture);
            }
        }
        
        public static string IDS_ITEM_MASTER {
            get {
                return ResourceManager.GetString("IDS_ITEM_MASTER", resourceCulture);
            }
        }
        
        public static string IDS_ITEM_MUST_BE_UNLOCKED_RESTRICTION {
            get {
                return ResourceManager.GetString("IDS_ITEM_MUST_BE_UNLOCKED_RESTRICTION", resourceCulture);
            }
        }
        
        public static string IDS_ITEM_NONCOMPLIANT_TOOLTIP {
            get {
                return ResourceManager.GetString("IDS_ITEM_NONCOMPLIANT_TOOLTIP", resourceCulture);
            }
        }
        
        public static string IDS_ITEM_NOT_COMPLIANCE {
            get {
                return ResourceManager.GetString("IDS_ITEM_NOT_COMPLIANCE", resourceCulture);
            }
        }
        
        public static string IDS_ITEM_NOT_COMPLIANCE_POLICY {
            get {
                return ResourceManager.GetString("IDS_ITEM_NOT_COMPLIANCE_POLICY", resourceCulture);
            }
        }
        
        public static string IDS_ITEM_NOT_EDITABLE {
            get {
                return ResourceManager.GetString("IDS_ITEM_NOT_EDITABLE", resourceCulture);
            }
        }
        
        public static string IDS_ITEM_NOT_RESTORABLE {
            get {
                return ResourceManager.GetString("IDS_ITEM_NOT_RESTORABLE", resourceCulture);
            }
        }
        
        public static string IDS_ITEM_NUMBER_COLUMN_HEADER {
            get {
                return ResourceManager.GetString("IDS_ITEM_NUMBER_COLUMN_HEADER", resourceCulture);
            }
        }
        
        public static string IDS_ITEM_NUMBER_PROPERTY {
            get {
                return ResourceManager.GetString("IDS_ITEM_NUMBER_PROPERTY", resourceCulture);
            }
        }
        
        public static string IDS_ITEM_NUMBERING_FIND_TOOLTIP {
            get {
                return ResourceManager.GetString("IDS_ITEM_NUMBERING_FIND_TOOLTIP", resourceCulture);
            }
        }
        
        public static string IDS_ITEM_NUMBERING_PRECHECK_TOOLTIP {
            get {
                return ResourceManager.GetString("IDS_ITEM_NUMBERING_PRECHECK_TOOLTIP", resourceCulture);
            }
        }
        
        public static string IDS_ITEM_NUMBERING_REMOVE_ROW_TOOLTIP {
            get {
                return ResourceManager.GetString("IDS_ITEM_NUMBERING_REMOVE_ROW_TOOLTIP", resourceCulture);
            }
        }
        
        public static string IDS_ITEM_NUMBERING_REPLACE_REMOVE_TOOLTIP {
            get {
                return ResourceManager.GetString("IDS_ITEM_NUMBERING_REPLACE_REMOVE_TOOLTIP", resourceCulture);
            }
        }
        
        public static string IDS_ITEM_OP_LIST {
            get {
                return ResourceManager.GetString("IDS_ITEM_OP_LIST", resourceCulture);
            }
        }
        
        public static string IDS_ITEM_PR_CONTROLLED_BY_CO {
            get {
                return ResourceManager.GetString("IDS_ITEM_PR_CONTROLLED_BY_CO", resourceCulture);
            }
        }
        
        public static string IDS_ITEM_PR_NO_ITEM_REPLACEMENT {
            get {
                return ResourceManager.GetString("IDS_ITEM_PR_NO_ITEM_REPLACEMENT", resourceCulture);
            }
        }
        
        public static string IDS_ITEM_PR_STATE_WIP {
            get {
                return ResourceManager.GetString("IDS_ITEM_PR_STATE_WIP", resourceCulture);
            }
        }
        
        public static string IDS_ITEM_PROJECT_NAME {
            get {
                return ResourceManager.GetString("IDS_ITEM_PROJECT_NAME", resourceCulture);
            }
        }
        
        public static string IDS_ITEM_PROPERTYCHANGE_WARNING {
            get {
                return ResourceManager.GetString("IDS_ITEM_PROPERTYCHANGE_WARNING", resourceCulture);
            }
        }
        
        public static string IDS_ITEM_PROPERTYCHANGE_WARNING_CONFIRM {
            get {
                return ResourceManager.GetString("IDS_ITEM_PROPERTYCHANGE_WARNING_CONFIRM", resourceCulture);
            }
        }
        
        public static string IDS_ITEM_PURGE_CAPTION {
            get {
                return ResourceManager.GetString("IDS_ITEM_PURGE_CAPTION", resourceCulture);
            }
        }
        
        public static string IDS_ITEM_PURGE_NO_ITEM_VERSIONS {
            get {
                return ResourceManager.GetString("IDS_ITEM_PURGE_NO_ITEM_VERSIONS", resourceCulture);
            }
        }
        
        public static string IDS_ITEM_PURGE_NO_ITEMS {
            get {
                return ResourceManager.GetString("IDS_ITEM_PURGE_NO_ITEMS", resourceCulture);
            }
        }
        
        public static string IDS_ITEM_QTY_NAME {
            get {
                return ResourceManager.GetString("IDS_ITEM_QTY_NAME", resourceCulture);
            }
        }
        
        public static string IDS_ITEM_REPLACEMENT_ERROR_INFO {
            get {
                return ResourceManager.GetString("IDS_ITEM_REPLACEMENT_ERROR_INFO", resourceCulture);
            }
        }
        
        public static string IDS_ITEM_RESTORE_ACCESS_BAR_LABEL_3 {
            get {
                return ResourceManager.GetString("IDS_ITEM_RESTORE_ACCESS_BAR_LABEL_3", resourceCulture);
            }
        }
        
        public static string IDS_ITEM_RESTORE_BAR_LABEL {
            get {
                return ResourceManager.GetString("IDS_ITEM_RESTORE_BAR_LABEL", resourceCulture);
            }
        }
        
        public static string IDS_ITEM_RESTORE_BAR_TITLE {
            get {
                return ResourceManager.GetString("IDS_ITEM_RESTORE_BAR_TITLE", resourceCulture);
            }
        }
        
        public static string IDS_ITEM_RESTORE_COMMENT {
            get {
                return ResourceManager.GetString("IDS_ITEM_RESTORE_COMMENT", resourceCulture);
            }
        }
        
        public static string IDS_ITEM_RESTORE_ITEM {
            get {
                return ResourceManager.GetString("IDS_ITEM_RESTORE_ITEM", resourceCulture);
            }
        }
        
        public static string IDS_ITEM_RESTORE_PROGRESSBAR_LABEL_3 {
            get {
                return ResourceManager.GetString("IDS_ITEM_RESTORE_PROGRESSBAR_LABEL_3", resourceCulture);
            }
        }
        
        public static string IDS_ITEM_RESTORE_PROGRESSBAR_TOTAL_FILES_LABEL {
            get {
                return ResourceManager.GetString("IDS_ITEM_RESTORE_PROGRESSBAR_TOTAL_FILES_LABEL", resourceCulture);
            }
        }
        
        public static string IDS_ITEM_RESTORE_RESTRICTION_CAPTION {
            get {
                return ResourceManager.GetString("IDS_ITEM_RESTORE_RESTRICTION_CAPTION", resourceCulture);
            }
        }
        
        public static string IDS_ITEM_RESTORE_RESTRICTION_LISTING {
            get {
                return ResourceManager.GetString("IDS_ITEM_RESTORE_RESTRICTION_LISTING", resourceCulture);
            }
        }
        
        public static string IDS_ITEM_RESTORE_RESTRICTION_MESSAGE {
            get {
                return ResourceManager.GetString("IDS_ITEM_RESTORE_RESTRICTION_MESSAGE", resourceCulture);
            }
        }
        
        public static string IDS_ITEM_RESTORE_RESTRICTION_MESSAGE_ITEM {
            get {
                return ResourceManager.GetString("IDS_ITEM_RESTORE_RESTRICTION_MESSAGE_ITEM", resourceCulture);
            }
        }
        
        public static string IDS_ITEM_RESTORE_RESTRICTION_MESSAGE_PLURAL {
            get {
                return ResourceManager.GetString("IDS_ITEM_RESTORE_RESTRICTION_MESSAGE_PLURAL", resourceCulture);
            }
        }
        
        public static string IDS_ITEM_RESTORE_RESTRICTION_WARNING {
            get {
                return ResourceManager.GetString("IDS_ITEM_RESTORE_RESTRICTION_WARNING", resourceCulture);
            }
        }
        
        public static string IDS_ITEM_REVISION_NUMBER_PROPERTY {
            get {
                return ResourceManager.GetString("IDS_ITEM_REVISION_NUMBER_PROPERTY", resourceCulture);
            }
        }
        
        public static string IDS_ITEM_ROLLBACK_RESTRICTION_CAPTION {
            get {
                return ResourceManager.GetString("IDS_ITEM_ROLLBACK_RESTRICTION_CAPTION", resourceCulture);
            }
        }
        
        public static string IDS_ITEM_ROLLBACK_RESTRICTION_LISTING {
            get {
                return ResourceManager.GetString("IDS_ITEM_ROLLBACK_RESTRICTION_LISTING", resourceCulture);
            }
        }
        
        public static string IDS_ITEM_ROLLBACK_RESTRICTION_MESSAGE {
            get {
                return ResourceManager.GetString("IDS_ITEM_ROLLBACK_RESTRICTION_MESSAGE", resourceCulture);
            }
        }
        
        public static string IDS_ITEM_ROLLBACK_RESTRICTION_MESSAGE_ITEM {
            get {
                return ResourceManager.GetString("IDS_ITEM_ROLLBACK_RESTRICTION_MESSAGE_ITEM", resourceCulture);
            }
        }
        
        public static string IDS_ITEM_ROLLBACK_RESTRICTION_MESSAGE_PLURAL {
            get {
                return ResourceManager.GetString("IDS_ITEM_ROLLBACK_RESTRICTION_MESSAGE_PLURAL", resourceCulture);
            }
        }
        
        public static string IDS_ITEM_ROLLBACK_RESTRICTION_WARNING {
            get {
                return ResourceManager.GetString("IDS_ITEM_ROLLBACK_RESTRICTION_WARNING", resourceCulture);
            }
        }
        
        public static string IDS_ITEM_TAG_NAME {
            get {
                return ResourceManager.GetString("IDS_ITEM_TAG_NAME", resourceCulture);
            }
        }
        
        public static string IDS_ITEM_TITLE_PROPERTY {
            get {
                return ResourceManager.GetString("IDS_ITEM_TITLE_PROPERTY", resourceCulture);
            }
        }
        
        public static string IDS_ITEM_VAULT_STATUS_SILVER_LOCK {
            get {
                return ResourceManager.GetString("IDS_ITEM_VAULT_STATUS_SILVER_LOCK", resourceCulture);
            }
        }
        
        public static string IDS_ITEM_VAULT_STATUS_UNCOMMITTED {
            get {
                return ResourceManager.GetString("IDS_ITEM_VAULT_STATUS_UNCOMMITTED", resourceCulture);
            }
        }
        
        public static string IDS_ITEM_WARNING_PROPERTY_COMPLIANCE_INFO {
            get {
                return ResourceManager.GetString("IDS_ITEM_WARNING_PROPERTY_COMPLIANCE_INFO", resourceCulture);
            }
        }
        
        public static string IDS_ITEM_WARNING_PROPERTY_COMPLIANCE_LIST {
            get {
                return ResourceManager.GetString("IDS_ITEM_WARNING_PROPERTY_COMPLIANCE_LIST", resourceCulture);
            }
        }
        
        public static string IDS_ITEMBOMOBJECT_TYPE_NAME {
            get {
                return ResourceManager.GetString("IDS_ITEMBOMOBJECT_TYPE_NAME", resourceCulture);
            }
        }
        
        public static string IDS_ITEMCAD_DESC {
            get {
                return ResourceManager.GetString("IDS_ITEMCAD_DESC", resourceCulture);
            }
        }
        
        public static string IDS_ITEMCANTPROMOTECONFIGURATIONFACTORY_RESTRICTION_INFO {
            get {
                return ResourceManager.GetString("IDS_ITEMCANTPROMOTECONFIGURATIONFACTORY_RESTRICTION_INFO", resourceCulture);
            }
        }
        
        public static string IDS_ITEMCIRCULARDEPENDENCY_RESTRICTION_INFO {
            get {
                return ResourceManager.GetString("IDS_ITEMCIRCULARDEPENDENCY_RESTRICTION_INFO", resourceCulture);
            }
        }
        
        public static string IDS_ITEMCUSTOM_PROPERTIES {
            get {
                return ResourceManager.GetString("IDS_ITEMCUSTOM_PROPERTIES", resourceCulture);
            }
        }
        
        public static string IDS_ITEMFILEATTACH_EXCEPTION {
            get {
                return ResourceManager.GetString("IDS_ITEMFILEATTACH_EXCEPTION", resourceCulture);
            }
        }
        
        public static string IDS_ITEMFILELINKS_EXCEPTION {
            get {
                return ResourceManager.GetString("IDS_ITEMFILELINKS_EXCEPTION", resourceCulture);
            }
        }
        
        public static string IDS_ITEMINTRINSIC_PROPERTIES {
            get {
                return ResourceManager.GetString("IDS_ITEMINTRINSIC_PROPERTIES", resourceCulture);
            }
        }
        
        public static string IDS_ITEMLIFECYCLEWATERMARKTEXTDIALOG_BUTTON_TOOLTIP_ADD {
            get {
                return ResourceManager.GetString("IDS_ITEMLIFECYCLEWATERMARKTEXTDIALOG_BUTTON_TOOLTIP_ADD", resourceCulture);
            }
        }
        
        public static string IDS_ITEMLIFECYCLEWATERMARKTEXTDIALOG_BUTTON_TOOLTIP_DELETE {
            get {
                return ResourceManager.GetString("IDS_ITEMLIFECYCLEWATERMARKTEXTDIALOG_BUTTON_TOOLTIP_DELETE", resourceCulture);
            }
        }
        
        public static string IDS_ITEMLIFECYCLEWATERMARKTEXTDIALOG_BUTTON_TOOLTIP_MOVEDOWN {
            get {
                return ResourceManager.GetString("IDS_ITEMLIFECYCLEWATERMARKTEXTDIALOG_BUTTON_TOOLTIP_MOVEDOWN", resourceCulture);
            }
        }
        
        public static string IDS_ITEMLIFECYCLEWATERMARKTEXTDIALOG_BUTTON_TOOLTIP_MOVEUP {
            get {
                return ResourceManager.GetString("IDS_ITEMLIFECYCLEWATERMARKTEXTDIALOG_BUTTON_TOOLTIP_MOVEUP", resourceCulture);
            }
        }
        
        public static string IDS_ITEMLIFECYCLEWATERMARKTEXTDIALOG_FILEPROPERTIES {
            get {
                return ResourceManager.GetString("IDS_ITEMLIFECYCLEWATERMARKTEXTDIALOG_FILEPROPERTIES", resourceCulture);
            }
        }
        
        public static string IDS_ITEMLIFECYCLEWATERMARKTEXTDIALOG_ITEMPROPERTIES {
            get {
                return ResourceManager.GetString("IDS_ITEMLIFECYCLEWATERMARKTEXTDIALOG_ITEMPROPERTIES", resourceCulture);
            }
        }
        
        public static string IDS_ITEMLIFECYCLEWATERMARKTEXTDIALOG_UDPPROPERTIES {
            get {
                return ResourceManager.GetString("IDS_ITEMLIFECYCLEWATERMARKTEXTDIALOG_UDPPROPERTIES", resourceCulture);
            }
        }
        
        public static string IDS_ITEMMASTER_QUICKSEARCH_EMPTY {
            get {
                return ResourceManager.GetString("IDS_ITEMMASTER_QUICKSEARCH_EMPTY", resourceCulture);
            }
        }
        
        public static string IDS_ITEMREVBYPROPSEARCH_EXCEPTION {
            get {
                return ResourceManager.GetString("IDS_ITEMREVBYPROPSEARCH_EXCEPTION", resourceCulture);
            }
        }
        
        public static string IDS_ITEMSADMINPAGE_TITLE {
            get {
                return ResourceManager.GetString("IDS_ITEMSADMINPAGE_TITLE", resourceCulture);
            }
        }
        
        public static string IDS_ITEMSTATUEINOBSOLETE_RESTRICTION_INFO {
            get {
                return ResourceManager.GetString("IDS_ITEMSTATUEINOBSOLETE_RESTRICTION_INFO", resourceCulture);
            }
        }
        
        public static string IDS_ITEMTYPE_MAPPROPERTY_FORM_CAPTION {
            get {
                return ResourceManager.GetString("IDS_ITEMTYPE_MAPPROPERTY_FORM_CAPTION", resourceCulture);
            }
        }
        
        public static string IDS_ITEMWASOPEN_RESTRICTION_INFO {
            get {
                return ResourceManager.GetString("IDS_ITEMWASOPEN_RESTRICTION_INFO", resourceCulture);
            }
        }
        
        public static string IDS_LAST7DAYS_ITEMS_VIEW_NAME {
            get {
                return ResourceManager.GetString("IDS_LAST7DAYS_ITEMS_VIEW_NAME", resourceCulture);
            }
        }
        
        public static string IDS_LATEST {
            get {
                return ResourceManager.GetString("IDS_LATEST", resourceCulture);
            }
        }
        
        public static string IDS_LENGTH_MUST_NOT_LESS_THAN_ZERO {
            get {
                return ResourceManager.GetString("IDS_LENGTH_MUST_NOT_LESS_THAN_ZERO", resourceCulture);
            }
        }
        
        public static string IDS_LIFECYCLE_CO_CONTROLLED {
            get {
                return ResourceManager.GetString("IDS_LIFECYCLE_CO_CONTROLLED", resourceCulture);
            }
        }
        
        public static string IDS_LIFECYCLE_PERMISSION_ERROR_MSG {
            get {
                return ResourceManager.GetString("IDS_LIFECYCLE_PERMISSION_ERROR_MSG", resourceCulture);
            }
        }
        
        public static string IDS_LIFECYCLE_RESTRICTION_CHECKED_OUT {
            get {
                return ResourceManager.GetString("IDS_LIFECYCLE_RESTRICTION_CHECKED_OUT", resourceCulture);
            }
        }
        
        public static string IDS_LIFECYCLE_RESTRICTION_EDITED_SINCE_LAST_RELEASED {
            get {
                return ResourceManager.GetString("IDS_LIFECYCLE_RESTRICTION_EDITED_SINCE_LAST_RELEASED", resourceCulture);
            }
        }
        
        public static string IDS_LIFECYCLE_RESTRICTION_FILE {
            get {
                return ResourceManager.GetString("IDS_LIFECYCLE_RESTRICTION_FILE", resourceCulture);
            }
        }
        
        public static string IDS_LIFECYCLE_RESTRICTION_INVALID_CHILD_TRANSITION {
            get {
                return ResourceManager.GetString("IDS_LIFECYCLE_RESTRICTION_INVALID_CHILD_TRANSITION", resourceCulture);
            }
        }
        
        public static string IDS_LIFECYCLE_RESTRICTION_INVALID_PARENT_TRANSITION {
            get {
                return ResourceManager.GetString("IDS_LIFECYCLE_RESTRICTION_INVALID_PARENT_TRANSITION", resourceCulture);
            }
        }
        
        public static string IDS_LIFECYCLE_RESTRICTION_INVALID_TRANSITION {
            get {
                return ResourceManager.GetString("IDS_LIFECYCLE_RESTRICTION_INVALID_TRANSITION", resourceCulture);
            }
        }
        
        public static string IDS_LIFECYCLE_RESTRICTION_ITEM {
            get {
                return ResourceManager.GetString("IDS_LIFECYCLE_RESTRICTION_ITEM", resourceCulture);
            }
        }
        
        public static string IDS_LIFECYCLE_RESTRICTION_LOCKED {
            get {
                return ResourceManager.GetString("IDS_LIFECYCLE_RESTRICTION_LOCKED", resourceCulture);
            }
        }
        
        public static string IDS_LIFECYCLE_RESTRICTION_NOT_AT_TIP {
            get {
                return ResourceManager.GetString("IDS_LIFECYCLE_RESTRICTION_NOT_AT_TIP", resourceCulture);
            }
        }
        
        public static string IDS_LIFECYCLE_STATE_COLUMN_HEADER {
            get {
                return ResourceManager.GetString("IDS_LIFECYCLE_STATE_COLUMN_HEADER", resourceCulture);
            }
        }
        
        public static string IDS_LIFECYCLE_TABLE_NAME {
            get {
                return ResourceManager.GetString("IDS_LIFECYCLE_TABLE_NAME", resourceCulture);
            }
        }
        
        public static string IDS_LIFECYCLECHGRES_EXCEPTION {
            get {
                return ResourceManager.GetString("IDS_LIFECYCLECHGRES_EXCEPTION", resourceCulture);
            }
        }
        
        public static string IDS_LIFECYCLEDEF_EXCEPTION {
            get {
                return ResourceManager.GetString("IDS_LIFECYCLEDEF_EXCEPTION", resourceCulture);
            }
        }
        
        public static string IDS_LIFECYCLEDIALOG_DESCRIPTION {
            get {
                return ResourceManager.GetString("IDS_LIFECYCLEDIALOG_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string IDS_LIFECYCLEDIALOG_DESCRIPTION_GRIDCOLUMN_CAPTION {
            get {
                return ResourceManager.GetString("IDS_LIFECYCLEDIALOG_DESCRIPTION_GRIDCOLUMN_CAPTION", resourceCulture);
            }
        }
        
        public static string IDS_LIFECYCLEDIALOG_DESCRIPTION_GRIDCOLUMN_VALUE1 {
            get {
                return ResourceManager.GetString("IDS_LIFECYCLEDIALOG_DESCRIPTION_GRIDCOLUMN_VALUE1", resourceCulture);
            }
        }
        
        public static string IDS_LIFECYCLEDIALOG_DESCRIPTION_GRIDCOLUMN_VALUE2 {
            get {
                return ResourceManager.GetString("IDS_LIFECYCLEDIALOG_DESCRIPTION_GRIDCOLUMN_VALUE2", resourceCulture);
            }
        }
        
        public static string IDS_LIFECYCLEDIALOG_DESCRIPTION_GRIDCOLUMN_VALUE4 {
            get {
                return ResourceManager.GetString("IDS_LIFECYCLEDIALOG_DESCRIPTION_GRIDCOLUMN_VALUE4", resourceCulture);
            }
        }
        
        public static string IDS_LIFECYCLEDIALOG_FORM_TITLE {
            get {
                return ResourceManager.GetString("IDS_LIFECYCLEDIALOG_FORM_TITLE", resourceCulture);
            }
        }
        
        public static string IDS_LIFECYCLEDIALOG_FROMSTATE_GRIDCOLUMN_CAPTION {
            get {
                return ResourceManager.GetString("IDS_LIFECYCLEDIALOG_FROMSTATE_GRIDCOLUMN_CAPTION", resourceCulture);
            }
        }
        
        public static string IDS_LIFECYCLEDIALOG_LIFECYCLETYPE_GRIDCOLUMN_CAPTION {
            get {
                return ResourceManager.GetString("IDS_LIFECYCLEDIALOG_LIFECYCLETYPE_GRIDCOLUMN_CAPTION", resourceCulture);
            }
        }
        
        public static string IDS_LIFECYCLEDIALOG_LIFECYCLETYPE_GRIDCOLUMN_VALUE {
            get {
                return ResourceManager.GetString("IDS_LIFECYCLEDIALOG_LIFECYCLETYPE_GRIDCOLUMN_VALUE", resourceCulture);
            }
        }
        
        public static string IDS_LIFECYCLEDIALOG_TOSTATE_GRIDCOLUMN_CAPTION {
            get {
                return ResourceManager.GetString("IDS_LIFECYCLEDIALOG_TOSTATE_GRIDCOLUMN_CAPTION", resourceCulture);
            }
        }
        
        public static string IDS_LIFECYCLEEDITDIALOG_ACTION_GRIDCOLUMN_VALUE1 {
            get {
                return ResourceManager.GetString("IDS_LIFECYCLEEDITDIALOG_ACTION_GRIDCOLUMN_VALUE1", resourceCulture);
            }
        }
        
        public static string IDS_LIFECYCLEEDITDIALOG_ACTION_GRIDCOLUMN_VALUE2 {
            get {
                return ResourceManager.GetString("IDS_LIFECYCLEEDITDIALOG_ACTION_GRIDCOLUMN_VALUE2", resourceCulture);
            }
        }
        
        public static string IDS_LIFECYCLEEDITDIALOG_ACTION_GRIDCOLUMN_VALUE3 {
            get {
                return ResourceManager.GetString("IDS_LIFECYCLEEDITDIALOG_ACTION_GRIDCOLUMN_VALUE3", resourceCulture);
            }
        }
        
        public static string IDS_LIFECYCLEEDITDIALOG_ACTION_GRIDCOLUMN_VALUE4 {
            get {
                return ResourceManager.GetString("IDS_LIFECYCLEEDITDIALOG_ACTION_GRIDCOLUMN_VALUE4", resourceCulture);
            }
        }
        
        public static string IDS_LIFECYCLEEDITDIALOG_FORM_TITLE {
            get {
                return ResourceManager.GetString("IDS_LIFECYCLEEDITDIALOG_FORM_TITLE", resourceCulture);
            }
        }
        
        public static string IDS_LIFECYCLEEDITDIALOG_RULE_GRIDCOLUMN_VALUE {
            get {
                return ResourceManager.GetString("IDS_LIFECYCLEEDITDIALOG_RULE_GRIDCOLUMN_VALUE", resourceCulture);
            }
        }
        
        public static string IDS_LIST {
            get {
                return ResourceManager.GetString("IDS_LIST", resourceCulture);
            }
        }
        
        public static string IDS_LIST_UDP_BLANK_NAME_ERROR {
            get {
                return ResourceManager.GetString("IDS_LIST_UDP_BLANK_NAME_ERROR", resourceCulture);
            }
        }
        
        public static string IDS_LISTVALUES_COLUMN_TITLE {
            get {
                return ResourceManager.GetString("IDS_LISTVALUES_COLUMN_TITLE", resourceCulture);
            }
        }
        
        public static string IDS_MANAGETYPESDIALOG_ERROR1_NULLNAME {
            get {
                return ResourceManager.GetString("IDS_MANAGETYPESDIALOG_ERROR1_NULLNAME", resourceCulture);
            }
        }
        
        public static string IDS_MANAGETYPESDIALOG_ERROR2_EXISTEDNAME {
            get {
                return ResourceManager.GetString("IDS_MANAGETYPESDIALOG_ERROR2_EXISTEDNAME", resourceCulture);
            }
        }
        
        public static string IDS_MANAGETYPESDIALOG_GRIDCOLUMN_CAPTION {
            get {
                return ResourceManager.GetString("IDS_MANAGETYPESDIALOG_GRIDCOLUMN_CAPTION", resourceCulture);
            }
        }
        
        public static string IDS_MANAGEUINTSDIALOG_BASEUOFMID_GRIDCOLUMN_CAPTION {
            get {
                return ResourceManager.GetString("IDS_MANAGEUINTSDIALOG_BASEUOFMID_GRIDCOLUMN_CAPTION", resourceCulture);
            }
        }
        
        public static string IDS_MANAGEUINTSDIALOG_DELETETYPE_MESSAGE {
            get {
                return ResourceManager.GetString("IDS_MANAGEUINTSDIALOG_DELETETYPE_MESSAGE", resourceCulture);
            }
        }
        
        public static string IDS_MANAGEUINTSDIALOG_DELETETYPE_MESSAGE_TITLE {
            get {
                return ResourceManager.GetString("IDS_MANAGEUINTSDIALOG_DELETETYPE_MESSAGE_TITLE", resourceCulture);
            }
        }
        
        public static string IDS_MANAGEUINTSDIALOG_DELETEUNIT_MESSAGE {
            get {
                return ResourceManager.GetString("IDS_MANAGEUINTSDIALOG_DELETEUNIT_MESSAGE", resourceCulture);
            }
        }
        
        public static string IDS_MANAGEUINTSDIALOG_DELETEUNIT_MESSAGE_TITLE {
            get {
                return ResourceManager.GetString("IDS_MANAGEUINTSDIALOG_DELETEUNIT_MESSAGE_TITLE", resourceCulture);
            }
        }
        
        public static string IDS_MANAGEUINTSDIALOG_DELETEUNITRES_MESSAGE_BASEUNIT {
            get {
                return ResourceManager.GetString("IDS_MANAGEUINTSDIALOG_DELETEUNITRES_MESSAGE_BASEUNIT", resourceCulture);
            }
        }
        
        public static string IDS_MANAGEUINTSDIALOG_DELETEUNITRES_MESSAGE_INFO_1 {
            get {
                return ResourceManager.GetString("IDS_MANAGEUINTSDIALOG_DELETEUNITRES_MESSAGE_INFO_1", resourceCulture);
            }
        }
        
        public static string IDS_MANAGEUINTSDIALOG_DELETEUNITRES_MESSAGE_INFO_2 {
            get {
                return ResourceManager.GetString("IDS_MANAGEUINTSDIALOG_DELETEUNITRES_MESSAGE_INFO_2", resourceCulture);
            }
        }
    }
}
