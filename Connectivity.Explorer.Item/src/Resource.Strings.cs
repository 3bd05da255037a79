namespace Connectivity.Explorer.Item
{
    /// <summary> The strings of the plug-in's resources whose designer part did not ship. </summary>
    public partial class Resource
    {
        public static string IDS_MAPFROMCADDIALOG_RESTRICITON_TEXT {
            get { return ResourceManager.GetString("IDS_MAPFROMCADDIALOG_RESTRICITON_TEXT", resourceCulture); }
        }

        public static string IDS_MAPFROMCADDIALOG_RESTRICITON_TITLE {
            get { return ResourceManager.GetString("IDS_MAPFROMCADDIALOG_RESTRICITON_TITLE", resourceCulture); }
        }

        public static string IDS_MAPFROMCADDIALOG_RESTRICITON_WARNING_TITLE {
            get { return ResourceManager.GetString("IDS_MAPFROMCADDIALOG_RESTRICITON_WARNING_TITLE", resourceCulture); }
        }

        public static string IDS_MAPTOITEMTYPEDIALOG_RESTRICITON_TEXT {
            get { return ResourceManager.GetString("IDS_MAPTOITEMTYPEDIALOG_RESTRICITON_TEXT", resourceCulture); }
        }

        public static string IDS_MAPTOITEMTYPEDIALOG_RESTRICITON_TITLE {
            get { return ResourceManager.GetString("IDS_MAPTOITEMTYPEDIALOG_RESTRICITON_TITLE", resourceCulture); }
        }

        public static string IDS_MECHANICAL_BOM_VIEW_NAME {
            get { return ResourceManager.GetString("IDS_MECHANICAL_BOM_VIEW_NAME", resourceCulture); }
        }

        public static string IDS_MODIFYATTACHEDPROPFORM_GRIDCOLUMN_CAPTION {
            get { return ResourceManager.GetString("IDS_MODIFYATTACHEDPROPFORM_GRIDCOLUMN_CAPTION", resourceCulture); }
        }

        public static string IDS_MODIFYATTACHEDPROPFORM_GRIDCOLUMN_CAPTION_ISATTACHED {
            get { return ResourceManager.GetString("IDS_MODIFYATTACHEDPROPFORM_GRIDCOLUMN_CAPTION_ISATTACHED", resourceCulture); }
        }

        public static string IDS_MULTI_LEVEL_NAME {
            get { return ResourceManager.GetString("IDS_MULTI_LEVEL_NAME", resourceCulture); }
        }

        public static string IDS_MultiPrimaryLink_Restrict_Reason {
            get { return ResourceManager.GetString("IDS_MultiPrimaryLink_Restrict_Reason", resourceCulture); }
        }

        public static string IDS_NEW_ITEM_DATA_LOSS_MESSAGE {
            get { return ResourceManager.GetString("IDS_NEW_ITEM_DATA_LOSS_MESSAGE", resourceCulture); }
        }

        public static string IDS_NO {
            get { return ResourceManager.GetString("IDS_NO", resourceCulture); }
        }

        public static string IDS_NOT_CONTROLLED_BY_CHANGE_ORDER_TOOLTIP {
            get { return ResourceManager.GetString("IDS_NOT_CONTROLLED_BY_CHANGE_ORDER_TOOLTIP", resourceCulture); }
        }

        public static string IDS_NO_ASSOC_ITEMS {
            get { return ResourceManager.GetString("IDS_NO_ASSOC_ITEMS", resourceCulture); }
        }

        public static string IDS_NO_ATTACHMENTS {
            get { return ResourceManager.GetString("IDS_NO_ATTACHMENTS", resourceCulture); }
        }

        public static string IDS_NO_ROLLBACK_BEFORE_CO {
            get { return ResourceManager.GetString("IDS_NO_ROLLBACK_BEFORE_CO", resourceCulture); }
        }

        public static string IDS_NO_VALID_STATE_TO_ROLLBACK_TO {
            get { return ResourceManager.GetString("IDS_NO_VALID_STATE_TO_ROLLBACK_TO", resourceCulture); }
        }

        public static string IDS_NUMBERING_CANCEL_TOPLEVELREQUIRESNUMBER {
            get { return ResourceManager.GetString("IDS_NUMBERING_CANCEL_TOPLEVELREQUIRESNUMBER", resourceCulture); }
        }

        public static string IDS_NUMBERING_CANNOTREPLACETOPLEVEL {
            get { return ResourceManager.GetString("IDS_NUMBERING_CANNOTREPLACETOPLEVEL", resourceCulture); }
        }

        public static string IDS_NUM_ATTACHMENTS {
            get { return ResourceManager.GetString("IDS_NUM_ATTACHMENTS", resourceCulture); }
        }

        public static string IDS_Null_Item_Found_Caption {
            get { return ResourceManager.GetString("IDS_Null_Item_Found_Caption", resourceCulture); }
        }

        public static string IDS_Null_Item_Found_Message {
            get { return ResourceManager.GetString("IDS_Null_Item_Found_Message", resourceCulture); }
        }

        public static string IDS_PACK_ITEM_REVISION_KEYWORD {
            get { return ResourceManager.GetString("IDS_PACK_ITEM_REVISION_KEYWORD", resourceCulture); }
        }

        public static string IDS_PACK_ITEM_REVISION_LATEST {
            get { return ResourceManager.GetString("IDS_PACK_ITEM_REVISION_LATEST", resourceCulture); }
        }

        public static string IDS_PACK_ITEM_TITLE {
            get { return ResourceManager.GetString("IDS_PACK_ITEM_TITLE", resourceCulture); }
        }

        public static string IDS_PACK_ITEM_TO_GET_TEXT {
            get { return ResourceManager.GetString("IDS_PACK_ITEM_TO_GET_TEXT", resourceCulture); }
        }

        public static string IDS_PARTS_LIST_NAME {
            get { return ResourceManager.GetString("IDS_PARTS_LIST_NAME", resourceCulture); }
        }

        public static string IDS_PART_ITEMS_VIEW_NAME {
            get { return ResourceManager.GetString("IDS_PART_ITEMS_VIEW_NAME", resourceCulture); }
        }

        public static string IDS_PERMISSIONS_CLOAKED_OBJECTS {
            get { return ResourceManager.GetString("IDS_PERMISSIONS_CLOAKED_OBJECTS", resourceCulture); }
        }

        public static string IDS_PROMOTE_FILE_LIST {
            get { return ResourceManager.GetString("IDS_PROMOTE_FILE_LIST", resourceCulture); }
        }

        public static string IDS_PROMOTE_NOITEM {
            get { return ResourceManager.GetString("IDS_PROMOTE_NOITEM", resourceCulture); }
        }

        public static string IDS_PROMOTE_OPERATION_FAILS_TITLE {
            get { return ResourceManager.GetString("IDS_PROMOTE_OPERATION_FAILS_TITLE", resourceCulture); }
        }

        public static string IDS_PROMOTE_RESTRICTIONS_DIALOG_TITLE {
            get { return ResourceManager.GetString("IDS_PROMOTE_RESTRICTIONS_DIALOG_TITLE", resourceCulture); }
        }

        public static string IDS_PROMOTE_RESTRICTION_INFO {
            get { return ResourceManager.GetString("IDS_PROMOTE_RESTRICTION_INFO", resourceCulture); }
        }

        public static string IDS_PROMOTE_TITLE {
            get { return ResourceManager.GetString("IDS_PROMOTE_TITLE", resourceCulture); }
        }

        public static string IDS_PR_CHECKED_OUT {
            get { return ResourceManager.GetString("IDS_PR_CHECKED_OUT", resourceCulture); }
        }

        public static string IDS_PR_CHILD_STATE {
            get { return ResourceManager.GetString("IDS_PR_CHILD_STATE", resourceCulture); }
        }

        public static string IDS_PR_COMPONENT {
            get { return ResourceManager.GetString("IDS_PR_COMPONENT", resourceCulture); }
        }

        public static string IDS_PR_CO_PREVENTS_DELETE {
            get { return ResourceManager.GetString("IDS_PR_CO_PREVENTS_DELETE", resourceCulture); }
        }

        public static string IDS_PR_FILE {
            get { return ResourceManager.GetString("IDS_PR_FILE", resourceCulture); }
        }

        public static string IDS_PR_FORMAT {
            get { return ResourceManager.GetString("IDS_PR_FORMAT", resourceCulture); }
        }

        public static string IDS_PR_INVALID_TRANSITION {
            get { return ResourceManager.GetString("IDS_PR_INVALID_TRANSITION", resourceCulture); }
        }

        public static string IDS_PR_ITEM {
            get { return ResourceManager.GetString("IDS_PR_ITEM", resourceCulture); }
        }

        public static string IDS_PR_ITEM_CONTROLLED_BY_CO {
            get { return ResourceManager.GetString("IDS_PR_ITEM_CONTROLLED_BY_CO", resourceCulture); }
        }

        public static string IDS_PR_ITEM_LOCKED {
            get { return ResourceManager.GetString("IDS_PR_ITEM_LOCKED", resourceCulture); }
        }

        public static string IDS_PR_ITEM_NOT_CONTROLLED_BY_THIS_CO {
            get { return ResourceManager.GetString("IDS_PR_ITEM_NOT_CONTROLLED_BY_THIS_CO", resourceCulture); }
        }

        public static string IDS_PR_LINK_PREVENTS {
            get { return ResourceManager.GetString("IDS_PR_LINK_PREVENTS", resourceCulture); }
        }

        public static string IDS_PR_OLD_VERSION {
            get { return ResourceManager.GetString("IDS_PR_OLD_VERSION", resourceCulture); }
        }

        public static string IDS_PR_PARENT_STATE {
            get { return ResourceManager.GetString("IDS_PR_PARENT_STATE", resourceCulture); }
        }

        public static string IDS_PR_PREV_RELEASED {
            get { return ResourceManager.GetString("IDS_PR_PREV_RELEASED", resourceCulture); }
        }

        public static string IDS_PR_PROMOTE_OR_UPDATE {
            get { return ResourceManager.GetString("IDS_PR_PROMOTE_OR_UPDATE", resourceCulture); }
        }

        public static string IDS_PR_PROMOTE_PHANTOM_OR_REF {
            get { return ResourceManager.GetString("IDS_PR_PROMOTE_PHANTOM_OR_REF", resourceCulture); }
        }

        public static string IDS_PR_REV_FORMAT_IN_USE {
            get { return ResourceManager.GetString("IDS_PR_REV_FORMAT_IN_USE", resourceCulture); }
        }

        public static string IDS_PR_REV_FORMAT_NON_EXISTENT {
            get { return ResourceManager.GetString("IDS_PR_REV_FORMAT_NON_EXISTENT", resourceCulture); }
        }

        public static string IDS_PR_REV_FORMAT_SAME {
            get { return ResourceManager.GetString("IDS_PR_REV_FORMAT_SAME", resourceCulture); }
        }

        public static string IDS_PR_UNIT_INVALID {
            get { return ResourceManager.GetString("IDS_PR_UNIT_INVALID", resourceCulture); }
        }

        public static string IDS_PR_UNKNOWN_REASON {
            get { return ResourceManager.GetString("IDS_PR_UNKNOWN_REASON", resourceCulture); }
        }

        public static string IDS_PR_UNKNOWN_RESTRICTION {
            get { return ResourceManager.GetString("IDS_PR_UNKNOWN_RESTRICTION", resourceCulture); }
        }
    }
}
