namespace Connectivity.Explorer.Item {
    
    
    public partial class Resource {
        
        public static string IDS_CHANGE_NUMBER_RESTRICTION_INFO {
            get {
                return ResourceManager.GetString("IDS_CHANGE_NUMBER_RESTRICTION_INFO", resourceCulture);
            }
        }
        
        public static string IDS_CHANGE_NUMBER_RESTRICTION_TITLE {
            get {
                return ResourceManager.GetString("IDS_CHANGE_NUMBER_RESTRICTION_TITLE", resourceCulture);
            }
        }
        
        public static string IDS_CHANGE_REVISION_NUMBER_RESTRICTION_GENERAL {
            get {
                return ResourceManager.GetString("IDS_CHANGE_REVISION_NUMBER_RESTRICTION_GENERAL", resourceCulture);
            }
        }
        
        public static string IDS_CHANGE_REVISION_NUMBER_RESTRICTION_INFO {
            get {
                return ResourceManager.GetString("IDS_CHANGE_REVISION_NUMBER_RESTRICTION_INFO", resourceCulture);
            }
        }
        
        public static string IDS_CHANGE_REVISION_NUMBER_RESTRICTION_TITLE {
            get {
                return ResourceManager.GetString("IDS_CHANGE_REVISION_NUMBER_RESTRICTION_TITLE", resourceCulture);
            }
        }
        
        public static string IDS_CHANGEITEMNUMBERFORM_ITEMNUMBER_COLUMN {
            get {
                return ResourceManager.GetString("IDS_CHANGEITEMNUMBERFORM_ITEMNUMBER_COLUMN", resourceCulture);
            }
        }
        
        public static string IDS_CHANGEITEMNUMBERFORM_NAME_COLUMN {
            get {
                return ResourceManager.GetString("IDS_CHANGEITEMNUMBERFORM_NAME_COLUMN", resourceCulture);
            }
        }
        
        public static string IDS_CHANGEITEMNUMBERFORM_NEWITEMNUMBER_COLUMN {
            get {
                return ResourceManager.GetString("IDS_CHANGEITEMNUMBERFORM_NEWITEMNUMBER_COLUMN", resourceCulture);
            }
        }
        
        public static string IDS_CHANGEITEMNUMBERFORM_OLDITEMNUMBER_COLUMN {
            get {
                return ResourceManager.GetString("IDS_CHANGEITEMNUMBERFORM_OLDITEMNUMBER_COLUMN", resourceCulture);
            }
        }
        
        public static string IDS_CHANGEITEMNUMBERFORM_REPLACEWITH_COLUMN {
            get {
                return ResourceManager.GetString("IDS_CHANGEITEMNUMBERFORM_REPLACEWITH_COLUMN", resourceCulture);
            }
        }
        
        public static string IDS_CHANGEORDER_NUMSCHEM_CODE {
            get {
                return ResourceManager.GetString("IDS_CHANGEORDER_NUMSCHEM_CODE", resourceCulture);
            }
        }
        
        public static string IDS_CHANGEORDER_NUMSCHEM_DESC {
            get {
                return ResourceManager.GetString("IDS_CHANGEORDER_NUMSCHEM_DESC", resourceCulture);
            }
        }
        
        public static string IDS_CHANGEPWDERROR_MESSAGE_TITLE {
            get {
                return ResourceManager.GetString("IDS_CHANGEPWDERROR_MESSAGE_TITLE", resourceCulture);
            }
        }
        
        public static string IDS_CHANGEPWDERROR1_MESSAGE_INFO {
            get {
                return ResourceManager.GetString("IDS_CHANGEPWDERROR1_MESSAGE_INFO", resourceCulture);
            }
        }
        
        public static string IDS_CHANGEPWDERROR2_MESSAGE_INFO {
            get {
                return ResourceManager.GetString("IDS_CHANGEPWDERROR2_MESSAGE_INFO", resourceCulture);
            }
        }
        
        public static string IDS_CLOSED_CANCELED_CHANGEORDER_RESTRICTION_INFO {
            get {
                return ResourceManager.GetString("IDS_CLOSED_CANCELED_CHANGEORDER_RESTRICTION_INFO", resourceCulture);
            }
        }
        
        public static string IDS_COMMENT {
            get {
                return ResourceManager.GetString("IDS_COMMENT", resourceCulture);
            }
        }
        
        public static string IDS_COMPARED_TO_STRING {
            get {
                return ResourceManager.GetString("IDS_COMPARED_TO_STRING", resourceCulture);
            }
        }
        
        public static string IDS_COMPLIANCE_RESTRICTION_WARNING {
            get {
                return ResourceManager.GetString("IDS_COMPLIANCE_RESTRICTION_WARNING", resourceCulture);
            }
        }
        
        public static string IDS_COMPONENT_PROPERTIES {
            get {
                return ResourceManager.GetString("IDS_COMPONENT_PROPERTIES", resourceCulture);
            }
        }
        
        public static string IDS_COMPONENT_PROPERTY {
            get {
                return ResourceManager.GetString("IDS_COMPONENT_PROPERTY", resourceCulture);
            }
        }
        
        public static string IDS_CONFIRMDELETEITEM_DELETECONFIRMCONTENTITEMFILELINK {
            get {
                return ResourceManager.GetString("IDS_CONFIRMDELETEITEM_DELETECONFIRMCONTENTITEMFILELINK", resourceCulture);
            }
        }
        
        public static string IDS_CONFIRMDELETEITEM_DELETECONFIRMMESSAGE {
            get {
                return ResourceManager.GetString("IDS_CONFIRMDELETEITEM_DELETECONFIRMMESSAGE", resourceCulture);
            }
        }
        
        public static string IDS_CONFIRMDELETEITEM_DELETECONFIRMMESSAGEITEM {
            get {
                return ResourceManager.GetString("IDS_CONFIRMDELETEITEM_DELETECONFIRMMESSAGEITEM", resourceCulture);
            }
        }
        
        public static string IDS_CONFIRMDELETEITEM_DELETECONFIRMMESSAGEITEMS {
            get {
                return ResourceManager.GetString("IDS_CONFIRMDELETEITEM_DELETECONFIRMMESSAGEITEMS", resourceCulture);
            }
        }
        
        public static string IDS_CONFIRMDELETEITEM_DELETECONFIRMTITLE {
            get {
                return ResourceManager.GetString("IDS_CONFIRMDELETEITEM_DELETECONFIRMTITLE", resourceCulture);
            }
        }
        
        public static string IDS_CONFIRMDELETEITEM_DELETECONFIRMTITLEITEM {
            get {
                return ResourceManager.GetString("IDS_CONFIRMDELETEITEM_DELETECONFIRMTITLEITEM", resourceCulture);
            }
        }
        
        public static string IDS_CONFIRMDELETEITEM_DELETECONFIRMTITLEITEMFILELINK {
            get {
                return ResourceManager.GetString("IDS_CONFIRMDELETEITEM_DELETECONFIRMTITLEITEMFILELINK", resourceCulture);
            }
        }
        
        public static string IDS_CONFIRMDELETEITEM_DELETECONFIRMTITLEITEMS {
            get {
                return ResourceManager.GetString("IDS_CONFIRMDELETEITEM_DELETECONFIRMTITLEITEMS", resourceCulture);
            }
        }
        
        public static string IDS_CONSTRAINT_DELETE_REQUIRED_PROPERTY {
            get {
                return ResourceManager.GetString("IDS_CONSTRAINT_DELETE_REQUIRED_PROPERTY", resourceCulture);
            }
        }
        
        public static string IDS_CONSTRAINT_IS {
            get {
                return ResourceManager.GetString("IDS_CONSTRAINT_IS", resourceCulture);
            }
        }
        
        public static string IDS_CONSTRAINT_IS_CHARACTERS {
            get {
                return ResourceManager.GetString("IDS_CONSTRAINT_IS_CHARACTERS", resourceCulture);
            }
        }
        
        public static string IDS_CONSTRAINT_IS_CHARACTERS_MAXLENGTH {
            get {
                return ResourceManager.GetString("IDS_CONSTRAINT_IS_CHARACTERS_MAXLENGTH", resourceCulture);
            }
        }
        
        public static string IDS_CONSTRAINT_IS_CHARACTERS_MINLENGTH {
            get {
                return ResourceManager.GetString("IDS_CONSTRAINT_IS_CHARACTERS_MINLENGTH", resourceCulture);
            }
        }
        
        public static string IDS_CONSTRAINT_IS_DATE_MAX {
            get {
                return ResourceManager.GetString("IDS_CONSTRAINT_IS_DATE_MAX", resourceCulture);
            }
        }
        
        public static string IDS_CONSTRAINT_IS_DATE_MIN {
            get {
                return ResourceManager.GetString("IDS_CONSTRAINT_IS_DATE_MIN", resourceCulture);
            }
        }
        
        public static string IDS_CONSTRAINT_IS_NUMBER_MAX {
            get {
                return ResourceManager.GetString("IDS_CONSTRAINT_IS_NUMBER_MAX", resourceCulture);
            }
        }
        
        public static string IDS_CONSTRAINT_IS_NUMBER_MIN {
            get {
                return ResourceManager.GetString("IDS_CONSTRAINT_IS_NUMBER_MIN", resourceCulture);
            }
        }
        
        public static string IDS_CONSTRAINT_RESTRICTION_CASE {
            get {
                return ResourceManager.GetString("IDS_CONSTRAINT_RESTRICTION_CASE", resourceCulture);
            }
        }
        
        public static string IDS_CONSTRAINT_RESTRICTION_LISTOFVALUES {
            get {
                return ResourceManager.GetString("IDS_CONSTRAINT_RESTRICTION_LISTOFVALUES", resourceCulture);
            }
        }
        
        public static string IDS_CONSTRAINT_RESTRICTION_MAXDATE {
            get {
                return ResourceManager.GetString("IDS_CONSTRAINT_RESTRICTION_MAXDATE", resourceCulture);
            }
        }
        
        public static string IDS_CONSTRAINT_RESTRICTION_MAXLENGTH {
            get {
                return ResourceManager.GetString("IDS_CONSTRAINT_RESTRICTION_MAXLENGTH", resourceCulture);
            }
        }
        
        public static string IDS_CONSTRAINT_RESTRICTION_MAXVALUE {
            get {
                return ResourceManager.GetString("IDS_CONSTRAINT_RESTRICTION_MAXVALUE", resourceCulture);
            }
        }
        
        public static string IDS_CONSTRAINT_RESTRICTION_MINDATE {
            get {
                return ResourceManager.GetString("IDS_CONSTRAINT_RESTRICTION_MINDATE", resourceCulture);
            }
        }
        
        public static string IDS_CONSTRAINT_RESTRICTION_MINLENGTH {
            get {
                return ResourceManager.GetString("IDS_CONSTRAINT_RESTRICTION_MINLENGTH", resourceCulture);
            }
        }
        
        public static string IDS_CONSTRAINT_RESTRICTION_MINVALUE {
            get {
                return ResourceManager.GetString("IDS_CONSTRAINT_RESTRICTION_MINVALUE", resourceCulture);
            }
        }
        
        public static string IDS_CONSTRAINT_RESTRICTION_REQUIRED {
            get {
                return ResourceManager.GetString("IDS_CONSTRAINT_RESTRICTION_REQUIRED", resourceCulture);
            }
        }
        
        public static string IDS_CONSTRAINT_STRINGREQUIRED {
            get {
                return ResourceManager.GetString("IDS_CONSTRAINT_STRINGREQUIRED", resourceCulture);
            }
        }
        
        public static string IDS_CONSTRAINT_VALUE_REQUIRED {
            get {
                return ResourceManager.GetString("IDS_CONSTRAINT_VALUE_REQUIRED", resourceCulture);
            }
        }
        
        public static string IDS_CONTROLLED_BY_CHANGE_ORDER_TOOLTIP {
            get {
                return ResourceManager.GetString("IDS_CONTROLLED_BY_CHANGE_ORDER_TOOLTIP", resourceCulture);
            }
        }
        
        public static string IDS_CONTROLLED_BY_CO_CTRL_CLICK {
            get {
                return ResourceManager.GetString("IDS_CONTROLLED_BY_CO_CTRL_CLICK", resourceCulture);
            }
        }
        
        public static string IDS_COPY_RESTRICTION_GENERAL {
            get {
                return ResourceManager.GetString("IDS_COPY_RESTRICTION_GENERAL", resourceCulture);
            }
        }
        
        public static string IDS_COPY_RESTRICTION_INCORRECT_TYPE {
            get {
                return ResourceManager.GetString("IDS_COPY_RESTRICTION_INCORRECT_TYPE", resourceCulture);
            }
        }
        
        public static string IDS_COPY_RESTRICTION_INFO {
            get {
                return ResourceManager.GetString("IDS_COPY_RESTRICTION_INFO", resourceCulture);
            }
        }
        
        public static string IDS_COPY_RESTRICTION_ITEM_CHECKED_OUT {
            get {
                return ResourceManager.GetString("IDS_COPY_RESTRICTION_ITEM_CHECKED_OUT", resourceCulture);
            }
        }
        
        public static string IDS_COPY_RESTRICTION_TITLE {
            get {
                return ResourceManager.GetString("IDS_COPY_RESTRICTION_TITLE", resourceCulture);
            }
        }
        
        public static string IDS_CREATENEWITEMREV_EXCEPTION {
            get {
                return ResourceManager.GetString("IDS_CREATENEWITEMREV_EXCEPTION", resourceCulture);
            }
        }
        
        public static string IDS_CSV_FILTER {
            get {
                return ResourceManager.GetString("IDS_CSV_FILTER", resourceCulture);
            }
        }
        
        public static string IDS_CSV_SAVE_ERROR_MSG {
            get {
                return ResourceManager.GetString("IDS_CSV_SAVE_ERROR_MSG", resourceCulture);
            }
        }
        
        public static string IDS_CTRL_CLICK_ITEM_MESSAGE {
            get {
                return ResourceManager.GetString("IDS_CTRL_CLICK_ITEM_MESSAGE", resourceCulture);
            }
        }
        
        public static string IDS_CUSTOM_PROPERTY {
            get {
                return ResourceManager.GetString("IDS_CUSTOM_PROPERTY", resourceCulture);
            }
        }
        
        public static string IDS_CUSTOMCOMPONENT_PROPERTIES {
            get {
                return ResourceManager.GetString("IDS_CUSTOMCOMPONENT_PROPERTIES", resourceCulture);
            }
        }
        
        public static string IDS_CUSTOMIZEWATERMARKDIALOG_COLOR_GRIDCOLUMN_CAPTION {
            get {
                return ResourceManager.GetString("IDS_CUSTOMIZEWATERMARKDIALOG_COLOR_GRIDCOLUMN_CAPTION", resourceCulture);
            }
        }
        
        public static string IDS_CUSTOMIZEWATERMARKDIALOG_ERROR_NOTE {
            get {
                return ResourceManager.GetString("IDS_CUSTOMIZEWATERMARKDIALOG_ERROR_NOTE", resourceCulture);
            }
        }
        
        public static string IDS_CUSTOMIZEWATERMARKDIALOG_ERROR_TEXTCHA {
            get {
                return ResourceManager.GetString("IDS_CUSTOMIZEWATERMARKDIALOG_ERROR_TEXTCHA", resourceCulture);
            }
        }
        
        public static string IDS_CUSTOMIZEWATERMARKDIALOG_ERROR_TEXTLIMIT {
            get {
                return ResourceManager.GetString("IDS_CUSTOMIZEWATERMARKDIALOG_ERROR_TEXTLIMIT", resourceCulture);
            }
        }
        
        public static string IDS_CUSTOMIZEWATERMARKDIALOG_ERROR_TEXTMAXLEN {
            get {
                return ResourceManager.GetString("IDS_CUSTOMIZEWATERMARKDIALOG_ERROR_TEXTMAXLEN", resourceCulture);
            }
        }
        
        public static string IDS_CUSTOMIZEWATERMARKDIALOG_FONT_ARIAL {
            get {
                return ResourceManager.GetString("IDS_CUSTOMIZEWATERMARKDIALOG_FONT_ARIAL", resourceCulture);
            }
        }
        
        public static string IDS_CUSTOMIZEWATERMARKDIALOG_FONT_COURIERNEW {
            get {
                return ResourceManager.GetString("IDS_CUSTOMIZEWATERMARKDIALOG_FONT_COURIERNEW", resourceCulture);
            }
        }
        
        public static string IDS_CUSTOMIZEWATERMARKDIALOG_FONT_DOTUM {
            get {
                return ResourceManager.GetString("IDS_CUSTOMIZEWATERMARKDIALOG_FONT_DOTUM", resourceCulture);
            }
        }
        
        public static string IDS_CUSTOMIZEWATERMARKDIALOG_FONT_DOTUMCHE {
            get {
                return ResourceManager.GetString("IDS_CUSTOMIZEWATERMARKDIALOG_FONT_DOTUMCHE", resourceCulture);
            }
        }
        
        public static string IDS_CUSTOMIZEWATERMARKDIALOG_FONT_GULIM {
            get {
                return ResourceManager.GetString("IDS_CUSTOMIZEWATERMARKDIALOG_FONT_GULIM", resourceCulture);
            }
        }
        
        public static string IDS_CUSTOMIZEWATERMARKDIALOG_FONT_GULIMCHE {
            get {
                return ResourceManager.GetString("IDS_CUSTOMIZEWATERMARKDIALOG_FONT_GULIMCHE", resourceCulture);
            }
        }
        
        public static string IDS_CUSTOMIZEWATERMARKDIALOG_FONT_MSGOTHIC {
            get {
                return ResourceManager.GetString("IDS_CUSTOMIZEWATERMARKDIALOG_FONT_MSGOTHIC", resourceCulture);
            }
        }
        
        public static string IDS_CUSTOMIZEWATERMARKDIALOG_FONT_MSMINCHO {
            get {
                return ResourceManager.GetString("IDS_CUSTOMIZEWATERMARKDIALOG_FONT_MSMINCHO", resourceCulture);
            }
        }
        
        public static string IDS_CUSTOMIZEWATERMARKDIALOG_FONT_MSPGOTHIC {
            get {
                return ResourceManager.GetString("IDS_CUSTOMIZEWATERMARKDIALOG_FONT_MSPGOTHIC", resourceCulture);
            }
        }
        
        public static string IDS_CUSTOMIZEWATERMARKDIALOG_FONT_MSPMINCHO {
            get {
                return ResourceManager.GetString("IDS_CUSTOMIZEWATERMARKDIALOG_FONT_MSPMINCHO", resourceCulture);
            }
        }
        
        public static string IDS_CUSTOMIZEWATERMARKDIALOG_FONT_MSSANSSERIF {
            get {
                return ResourceManager.GetString("IDS_CUSTOMIZEWATERMARKDIALOG_FONT_MSSANSSERIF", resourceCulture);
            }
        }
        
        public static string IDS_CUSTOMIZEWATERMARKDIALOG_FONT_MSSERIF {
            get {
                return ResourceManager.GetString("IDS_CUSTOMIZEWATERMARKDIALOG_FONT_MSSERIF", resourceCulture);
            }
        }
        
        public static string IDS_CUSTOMIZEWATERMARKDIALOG_FONT_NSIMSUN {
            get {
                return ResourceManager.GetString("IDS_CUSTOMIZEWATERMARKDIALOG_FONT_NSIMSUN", resourceCulture);
            }
        }
        
        public static string IDS_CUSTOMIZEWATERMARKDIALOG_FONT_NSIMSUN_18030 {
            get {
                return ResourceManager.GetString("IDS_CUSTOMIZEWATERMARKDIALOG_FONT_NSIMSUN_18030", resourceCulture);
            }
        }
        
        public static string IDS_CUSTOMIZEWATERMARKDIALOG_FONT_PMINGLIU {
            get {
                return ResourceManager.GetString("IDS_CUSTOMIZEWATERMARKDIALOG_FONT_PMINGLIU", resourceCulture);
            }
        }
        
        public static string IDS_CUSTOMIZEWATERMARKDIALOG_FONT_SIMHEI {
            get {
                return ResourceManager.GetString("IDS_CUSTOMIZEWATERMARKDIALOG_FONT_SIMHEI", resourceCulture);
            }
        }
        
        public static string IDS_CUSTOMIZEWATERMARKDIALOG_FONT_SIMSUN {
            get {
                return ResourceManager.GetString("IDS_CUSTOMIZEWATERMARKDIALOG_FONT_SIMSUN", resourceCulture);
            }
        }
        
        public static string IDS_CUSTOMIZEWATERMARKDIALOG_FONT_SIMSUN_18030 {
            get {
                return ResourceManager.GetString("IDS_CUSTOMIZEWATERMARKDIALOG_FONT_SIMSUN_18030", resourceCulture);
            }
        }
        
        public static string IDS_CUSTOMIZEWATERMARKDIALOG_FONT_SYMBOL {
            get {
                return ResourceManager.GetString("IDS_CUSTOMIZEWATERMARKDIALOG_FONT_SYMBOL", resourceCulture);
            }
        }
        
        public static string IDS_CUSTOMIZEWATERMARKDIALOG_FONT_TAHOMA {
            get {
                return ResourceManager.GetString("IDS_CUSTOMIZEWATERMARKDIALOG_FONT_TAHOMA", resourceCulture);
            }
        }
        
        public static string IDS_CUSTOMIZEWATERMARKDIALOG_FONT_TIMESNEWROMAN {
            get {
                return ResourceManager.GetString("IDS_CUSTOMIZEWATERMARKDIALOG_FONT_TIMESNEWROMAN", resourceCulture);
            }
        }
        
        public static string IDS_CUSTOMIZEWATERMARKDIALOG_FONT_WINGDINGS {
            get {
                return ResourceManager.GetString("IDS_CUSTOMIZEWATERMARKDIALOG_FONT_WINGDINGS", resourceCulture);
            }
        }
        
        public static string IDS_CUSTOMIZEWATERMARKDIALOG_FONTNAME_GRIDCOLUMN_CAPTION {
            get {
                return ResourceManager.GetString("IDS_CUSTOMIZEWATERMARKDIALOG_FONTNAME_GRIDCOLUMN_CAPTION", resourceCulture);
            }
        }
        
        public static string IDS_CUSTOMIZEWATERMARKDIALOG_POSITION_BORDER {
            get {
                return ResourceManager.GetString("IDS_CUSTOMIZEWATERMARKDIALOG_POSITION_BORDER", resourceCulture);
            }
        }
        
        public static string IDS_CUSTOMIZEWATERMARKDIALOG_POSITION_DIAGONAL {
            get {
                return ResourceManager.GetString("IDS_CUSTOMIZEWATERMARKDIALOG_POSITION_DIAGONAL", resourceCulture);
            }
        }
        
        public static string IDS_CUSTOMIZEWATERMARKDIALOG_POSITION_GRIDCOLUMN_CAPTION {
            get {
                return ResourceManager.GetString("IDS_CUSTOMIZEWATERMARKDIALOG_POSITION_GRIDCOLUMN_CAPTION", resourceCulture);
            }
        }
        
        public static string IDS_CUSTOMIZEWATERMARKDIALOG_POSITION_HORIZONTAL {
            get {
                return ResourceManager.GetString("IDS_CUSTOMIZEWATERMARKDIALOG_POSITION_HORIZONTAL", resourceCulture);
            }
        }
        
        public static string IDS_CUSTOMIZEWATERMARKDIALOG_SIZE_GRIDCOLUMN_CAPTION {
            get {
                return ResourceManager.GetString("IDS_CUSTOMIZEWATERMARKDIALOG_SIZE_GRIDCOLUMN_CAPTION", resourceCulture);
            }
        }
        
        public static string IDS_CUSTOMIZEWATERMARKDIALOG_SIZE_LARGE {
            get {
                return ResourceManager.GetString("IDS_CUSTOMIZEWATERMARKDIALOG_SIZE_LARGE", resourceCulture);
            }
        }
        
        public static string IDS_CUSTOMIZEWATERMARKDIALOG_SIZE_MEDIUM {
            get {
                return ResourceManager.GetString("IDS_CUSTOMIZEWATERMARKDIALOG_SIZE_MEDIUM", resourceCulture);
            }
        }
        
        public static string IDS_CUSTOMIZEWATERMARKDIALOG_SIZE_SMALL {
            get {
                return ResourceManager.GetString("IDS_CUSTOMIZEWATERMARKDIALOG_SIZE_SMALL", resourceCulture);
            }
        }
        
        public static string IDS_CUSTOMIZEWATERMARKDIALOG_STATE_GRIDCOLUMN_CAPTION {
            get {
                return ResourceManager.GetString("IDS_CUSTOMIZEWATERMARKDIALOG_STATE_GRIDCOLUMN_CAPTION", resourceCulture);
            }
        }
        
        public static string IDS_CUSTOMIZEWATERMARKDIALOG_TEXT_GRIDCOLUMN_CAPTION {
            get {
                return ResourceManager.GetString("IDS_CUSTOMIZEWATERMARKDIALOG_TEXT_GRIDCOLUMN_CAPTION", resourceCulture);
            }
        }
        
        public static string IDS_CUSTOMWATERMARKSETTINGDIALOGCAPTION {
            get {
                return ResourceManager.GetString("IDS_CUSTOMWATERMARKSETTINGDIALOGCAPTION", resourceCulture);
            }
        }
        
        public static string IDS_DATA_LOSS_MESSAGE {
            get {
                return ResourceManager.GetString("IDS_DATA_LOSS_MESSAGE", resourceCulture);
            }
        }
        
        public static string IDS_DATATYPE_COLUMN_CAPTION {
            get {
                return ResourceManager.GetString("IDS_DATATYPE_COLUMN_CAPTION", resourceCulture);
            }
        }
        
        public static string IDS_DATE {
            get {
                return ResourceManager.GetString("IDS_DATE", resourceCulture);
            }
        }
        
        public static string IDS_DEFAULTVALUE_COLUMN_CAPTION {
            get {
                return ResourceManager.GetString("IDS_DEFAULTVALUE_COLUMN_CAPTION", resourceCulture);
            }
        }
        
        public static string IDS_DEFINE_LIST_VALUES {
            get {
                return ResourceManager.GetString("IDS_DEFINE_LIST_VALUES", resourceCulture);
            }
        }
        
        public static string IDS_DELETE_ITEM_TYPE_RESTRICTION_INFO {
            get {
                return ResourceManager.GetString("IDS_DELETE_ITEM_TYPE_RESTRICTION_INFO", resourceCulture);
            }
        }
        
        public static string IDS_DELETE_ITEM_TYPE_RESTRICTION_LIST {
            get {
                return ResourceManager.GetString("IDS_DELETE_ITEM_TYPE_RESTRICTION_LIST", resourceCulture);
            }
        }
        
        public static string IDS_DELETE_ITEM_TYPE_RESTRICTION_RESON {
            get {
                return ResourceManager.GetString("IDS_DELETE_ITEM_TYPE_RESTRICTION_RESON", resourceCulture);
            }
        }
        
        public static string IDS_DELETE_ITEM_TYPE_RESTRICTION_SEPARATOR {
            get {
                return ResourceManager.GetString("IDS_DELETE_ITEM_TYPE_RESTRICTION_SEPARATOR", resourceCulture);
            }
        }
        
        public static string IDS_DELETE_ITEM_TYPE_RESTRICTION_TITLE {
            get {
                return ResourceManager.GetString("IDS_DELETE_ITEM_TYPE_RESTRICTION_TITLE", resourceCulture);
            }
        }
        
        public static string IDS_DELETE_OVERRIDE_QUESTION {
            get {
                return ResourceManager.GetString("IDS_DELETE_OVERRIDE_QUESTION", resourceCulture);
            }
        }
        
        public static string IDS_DELETE_OVERRIDE_TEXT {
            get {
                return ResourceManager.GetString("IDS_DELETE_OVERRIDE_TEXT", resourceCulture);
            }
        }
        
        public static string IDS_DELETE_RESTRICTION_INFO {
            get {
                return ResourceManager.GetString("IDS_DELETE_RESTRICTION_INFO", resourceCulture);
            }
        }
        
        public static string IDS_DELETE_RESTRICTIONS_DIALOG_TITLE {
            get {
                return ResourceManager.GetString("IDS_DELETE_RESTRICTIONS_DIALOG_TITLE", resourceCulture);
            }
        }
        
        public static string IDS_DELETEFILES_EXCEPTION {
            get {
                return ResourceManager.GetString("IDS_DELETEFILES_EXCEPTION", resourceCulture);
            }
        }
        
        public static string IDS_DELETEITEMITERATION_EXCEPTION {
            get {
                return ResourceManager.GetString("IDS_DELETEITEMITERATION_EXCEPTION", resourceCulture);
            }
        }
        
        public static string IDS_DELETEPROPERTY_MESSAGE_INFO_1 {
            get {
                return ResourceManager.GetString("IDS_DELETEPROPERTY_MESSAGE_INFO_1", resourceCulture);
            }
        }
        
        public static string IDS_DELETEPROPERTY_MESSAGE_INFO_2 {
            get {
                return ResourceManager.GetString("IDS_DELETEPROPERTY_MESSAGE_INFO_2", resourceCulture);
            }
        }
        
        public static string IDS_DELETEPROPERTY_MESSAGE_INFO_MULTIPLE {
            get {
                return ResourceManager.GetString("IDS_DELETEPROPERTY_MESSAGE_INFO_MULTIPLE", resourceCulture);
            }
        }
        
        public static string IDS_DELETEPROPERTY_MESSAGE_INFO_Plural {
            get {
                return ResourceManager.GetString("IDS_DELETEPROPERTY_MESSAGE_INFO_Plural", resourceCulture);
            }
        }
        
        public static string IDS_DELETEPROPERTY_MESSAGE_INFO_Singular {
            get {
                return ResourceManager.GetString("IDS_DELETEPROPERTY_MESSAGE_INFO_Singular", resourceCulture);
            }
        }
        
        public static string IDS_DELETEPROPERTY_MESSAGE_TITLE {
            get {
                return ResourceManager.GetString("IDS_DELETEPROPERTY_MESSAGE_TITLE", resourceCulture);
            }
        }
        
        public static string IDS_DESCRIPTION_COLUMN_HEADER {
            get {
                return ResourceManager.GetString("IDS_DESCRIPTION_COLUMN_HEADER", resourceCulture);
            }
        }
        
        public static string IDS_DETACH_FILE_TITLE {
            get {
                return ResourceManager.GetString("IDS_DETACH_FILE_TITLE", resourceCulture);
            }
        }
        
        public static string IDS_DETAILS_BUTTON_LEFT {
            get {
                return ResourceManager.GetString("IDS_DETAILS_BUTTON_LEFT", resourceCulture);
            }
        }
        
        public static string IDS_DETAILS_BUTTON_RIGHT {
            get {
                return ResourceManager.GetString("IDS_DETAILS_BUTTON_RIGHT", resourceCulture);
            }
        }
        
        public static string IDS_DIFF_FOR_PROPERTY_MSG {
            get {
                return ResourceManager.GetString("IDS_DIFF_FOR_PROPERTY_MSG", resourceCulture);
            }
        }
        
        public static string IDS_DISPLAYNAME_COLUMN_CAPTION {
            get {
                return ResourceManager.GetString("IDS_DISPLAYNAME_COLUMN_CAPTION", resourceCulture);
            }
        }
        
        public static string IDS_DOCUMENT_ITEMS_VIEW_NAME {
            get {
                return ResourceManager.GetString("IDS_DOCUMENT_ITEMS_VIEW_NAME", resourceCulture);
            }
        }
        
        public static string IDS_DRAG_AND_DROP_MSG {
            get {
                return ResourceManager.GetString("IDS_DRAG_AND_DROP_MSG", resourceCulture);
            }
        }
        
        public static string IDS_DUPLICATE_PROPERTY_NAME {
            get {
                return ResourceManager.GetString("IDS_DUPLICATE_PROPERTY_NAME", resourceCulture);
            }
        }
        
        public static string IDS_DWFWATERMARK_RELEASEEXPIRED {
            get {
                return ResourceManager.GetString("IDS_DWFWATERMARK_RELEASEEXPIRED", resourceCulture);
            }
        }
        
        public static string IDS_DWFWATERMARK_RELEASEPENDING {
            get {
                return ResourceManager.GetString("IDS_DWFWATERMARK_RELEASEPENDING", resourceCulture);
            }
        }
        
        public static string IDS_DWFWATERMARK_RELEASESUPERCEDED {
            get {
                return ResourceManager.GetString("IDS_DWFWATERMARK_RELEASESUPERCEDED", resourceCulture);
            }
        }
    }
}
