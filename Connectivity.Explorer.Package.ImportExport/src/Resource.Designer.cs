namespace Connectivity.Explorer.Package.ImportExport
{
    using System.Globalization;
    using System.Resources;

    /// <summary> The strings of the ERP import/export wizards (Resource.resx beside it). </summary>
    public class Resource
    {
        private static ResourceManager s_resourceManager;

        public static ResourceManager ResourceManager
        {
            get
            {
                if (s_resourceManager == null)
                    s_resourceManager = new ResourceManager("Connectivity.Explorer.Package.ImportExport.Resource", typeof(Resource).Assembly);
                return s_resourceManager;
            }
        }

        public static CultureInfo Culture { get; set; }

        public static string Attribute_DisplayName_ItemQty { get { return ResourceManager.GetString("Attribute_DisplayName_ItemQty", Culture); } }

        public static string Attribute_DisplayName_PositionNumber { get { return ResourceManager.GetString("Attribute_DisplayName_PositionNumber", Culture); } }

        public static string Attribute_DisplayName_Quantity { get { return ResourceManager.GetString("Attribute_DisplayName_Quantity", Culture); } }

        public static string Attribute_DisplayName_RowOrder { get { return ResourceManager.GetString("Attribute_DisplayName_RowOrder", Culture); } }

        public static string Attribute_DisplayName_UnitQty { get { return ResourceManager.GetString("Attribute_DisplayName_UnitQty", Culture); } }

        public static string BOMIndicator_Item_Numbers { get { return ResourceManager.GetString("BOMIndicator_Item_Numbers", Culture); } }

        public static string BOMIndicator_Null { get { return ResourceManager.GetString("BOMIndicator_Null", Culture); } }

        public static string BOMIndicator_Parent_Item { get { return ResourceManager.GetString("BOMIndicator_Parent_Item", Culture); } }

        public static string Button_Export { get { return ResourceManager.GetString("Button_Export", Culture); } }

        public static string Button_Finish { get { return ResourceManager.GetString("Button_Finish", Culture); } }

        public static string Button_Import { get { return ResourceManager.GetString("Button_Import", Culture); } }

        public static string Button_Next { get { return ResourceManager.GetString("Button_Next", Culture); } }

        public static string ConflictFormDetailButton_OFF { get { return ResourceManager.GetString("ConflictFormDetailButton_OFF", Culture); } }

        public static string ConflictFormDetailButton_ON { get { return ResourceManager.GetString("ConflictFormDetailButton_ON", Culture); } }

        public static string ConflictFormMessage_UPDATEFAILED { get { return ResourceManager.GetString("ConflictFormMessage_UPDATEFAILED", Culture); } }

        public static string ConflictFormOverWritieText_ItemNoExisted_CREATE { get { return ResourceManager.GetString("ConflictFormOverWritieText_ItemNoExisted_CREATE", Culture); } }

        public static string ConflictForm_FileGridViewCol_FIELDNAME { get { return ResourceManager.GetString("ConflictForm_FileGridViewCol_FIELDNAME", Culture); } }

        public static string ConflictForm_FileandPSGridViewCol_VALUE { get { return ResourceManager.GetString("ConflictForm_FileandPSGridViewCol_VALUE", Culture); } }

        public static string ConflictForm_PSGridViewCol_NAME { get { return ResourceManager.GetString("ConflictForm_PSGridViewCol_NAME", Culture); } }

        public static string ConflictResolution_Title { get { return ResourceManager.GetString("ConflictResolution_Title", Culture); } }

        public static string Conflict_NO { get { return ResourceManager.GetString("Conflict_NO", Culture); } }

        public static string Conflict_YES { get { return ResourceManager.GetString("Conflict_YES", Culture); } }

        public static string DataPSFriendName_0 { get { return ResourceManager.GetString("DataPSFriendName_0", Culture); } }

        public static string DataPSFriendName_1 { get { return ResourceManager.GetString("DataPSFriendName_1", Culture); } }

        public static string DataPSFriendName_11 { get { return ResourceManager.GetString("DataPSFriendName_11", Culture); } }

        public static string DataPSFriendName_12 { get { return ResourceManager.GetString("DataPSFriendName_12", Culture); } }

        public static string DataPSFriendName_3 { get { return ResourceManager.GetString("DataPSFriendName_3", Culture); } }

        public static string DataPSFriendName_4 { get { return ResourceManager.GetString("DataPSFriendName_4", Culture); } }

        public static string DataPSFriendName_5 { get { return ResourceManager.GetString("DataPSFriendName_5", Culture); } }

        public static string DataPSFriendName_6 { get { return ResourceManager.GetString("DataPSFriendName_6", Culture); } }

        public static string Dialog_FilePath_Title { get { return ResourceManager.GetString("Dialog_FilePath_Title", Culture); } }

        public static string Dialog_OverWrites_Title { get { return ResourceManager.GetString("Dialog_OverWrites_Title", Culture); } }

        public static string Exception_ArgumentEmpty { get { return ResourceManager.GetString("Exception_ArgumentEmpty", Culture); } }

        public static string Exception_AtgumentReference { get { return ResourceManager.GetString("Exception_AtgumentReference", Culture); } }

        public static string Exception_DirectoryNotFound { get { return ResourceManager.GetString("Exception_DirectoryNotFound", Culture); } }

        public static string Exception_DisplaySummaryFailed { get { return ResourceManager.GetString("Exception_DisplaySummaryFailed", Culture); } }

        public static string Exception_DuplicateColumnError { get { return ResourceManager.GetString("Exception_DuplicateColumnError", Culture); } }

        public static string Exception_Email_Invalid_Receiver { get { return ResourceManager.GetString("Exception_Email_Invalid_Receiver", Culture); } }

        public static string Exception_FileColumnCountNotSame { get { return ResourceManager.GetString("Exception_FileColumnCountNotSame", Culture); } }

        public static string Exception_FileEmptyLine { get { return ResourceManager.GetString("Exception_FileEmptyLine", Culture); } }

        public static string Exception_FileFormatError { get { return ResourceManager.GetString("Exception_FileFormatError", Culture); } }

        public static string Exception_FileNameEmpty { get { return ResourceManager.GetString("Exception_FileNameEmpty", Culture); } }

        public static string Exception_FileNoItem { get { return ResourceManager.GetString("Exception_FileNoItem", Culture); } }

        public static string Exception_FileNotFound { get { return ResourceManager.GetString("Exception_FileNotFound", Culture); } }

        public static string Exception_FileTypeMatch { get { return ResourceManager.GetString("Exception_FileTypeMatch", Culture); } }

        public static string Exception_ImportJobNotFound { get { return ResourceManager.GetString("Exception_ImportJobNotFound", Culture); } }

        public static string Exception_InvalidMappingInfor { get { return ResourceManager.GetString("Exception_InvalidMappingInfor", Culture); } }

        public static string Exception_ItemLifeCycleFormatConflict { get { return ResourceManager.GetString("Exception_ItemLifeCycleFormatConflict", Culture); } }

        public static string Exception_ItemNumberFormatConflict { get { return ResourceManager.GetString("Exception_ItemNumberFormatConflict", Culture); } }

        public static string Exception_ItemRevisionNumberFormatConflict { get { return ResourceManager.GetString("Exception_ItemRevisionNumberFormatConflict", Culture); } }

        public static string Exception_ItemTitleFormatConflict { get { return ResourceManager.GetString("Exception_ItemTitleFormatConflict", Culture); } }

        public static string Exception_ItemTypeFormatConflict { get { return ResourceManager.GetString("Exception_ItemTypeFormatConflict", Culture); } }

        public static string Exception_ItemUOMFormatConflict { get { return ResourceManager.GetString("Exception_ItemUOMFormatConflict", Culture); } }

        public static string Exception_LoadMappingInforFailed { get { return ResourceManager.GetString("Exception_LoadMappingInforFailed", Culture); } }

        public static string Exception_NotSupportedException { get { return ResourceManager.GetString("Exception_NotSupportedException", Culture); } }

        public static string Exception_OldMappingFormatNotSupported { get { return ResourceManager.GetString("Exception_OldMappingFormatNotSupported", Culture); } }

        public static string Exception_PathTooLong { get { return ResourceManager.GetString("Exception_PathTooLong", Culture); } }

        public static string Exception_Print { get { return ResourceManager.GetString("Exception_Print", Culture); } }

        public static string Exception_ReadXmlErrorEmail { get { return ResourceManager.GetString("Exception_ReadXmlErrorEmail", Culture); } }

        public static string Exception_ReadXmlErrorMSMQ { get { return ResourceManager.GetString("Exception_ReadXmlErrorMSMQ", Culture); } }

        public static string Exception_ReadXmlErrorNone { get { return ResourceManager.GetString("Exception_ReadXmlErrorNone", Culture); } }

        public static string Exception_ReadXmlErrorOther { get { return ResourceManager.GetString("Exception_ReadXmlErrorOther", Culture); } }

        public static string Exception_SaveMappingInforFailed { get { return ResourceManager.GetString("Exception_SaveMappingInforFailed", Culture); } }

        public static string Exception_Send { get { return ResourceManager.GetString("Exception_Send", Culture); } }

        public static string Exception_ToBeImplement { get { return ResourceManager.GetString("Exception_ToBeImplement", Culture); } }

        public static string Exception_UnSupportedMessagingSystemType { get { return ResourceManager.GetString("Exception_UnSupportedMessagingSystemType", Culture); } }

        public static string Exception_UnauthorizedAccess { get { return ResourceManager.GetString("Exception_UnauthorizedAccess", Culture); } }

        public static string Exception_UpdateTempItemFailed { get { return ResourceManager.GetString("Exception_UpdateTempItemFailed", Culture); } }

        public static string ExportSpecifyAttributsStep { get { return ResourceManager.GetString("ExportSpecifyAttributsStep", Culture); } }

        public static string ExportSpecifyFileStep { get { return ResourceManager.GetString("ExportSpecifyFileStep", Culture); } }

        public static string ExportSpecifyItemsStep { get { return ResourceManager.GetString("ExportSpecifyItemsStep", Culture); } }

        public static string ExportSpecifyItems_OPENDIALOG_TITLE { get { return ResourceManager.GetString("ExportSpecifyItems_OPENDIALOG_TITLE", Culture); } }

        public static string ExportTargetNextLabelExport { get { return ResourceManager.GetString("ExportTargetNextLabelExport", Culture); } }

        public static string ExportTargetNextLabelNext { get { return ResourceManager.GetString("ExportTargetNextLabelNext", Culture); } }

        public static string Export_Attribute_ItemDescription { get { return ResourceManager.GetString("Export_Attribute_ItemDescription", Culture); } }

        public static string Export_Attribute_ItemType { get { return ResourceManager.GetString("Export_Attribute_ItemType", Culture); } }

        public static string Export_Error_CloakedObjects { get { return ResourceManager.GetString("Export_Error_CloakedObjects", Culture); } }

        public static string Export_Error_Header { get { return ResourceManager.GetString("Export_Error_Header", Culture); } }

        public static string Export_Error_InvalidState { get { return ResourceManager.GetString("Export_Error_InvalidState", Culture); } }

        public static string Export_PropertyMapping_Type { get { return ResourceManager.GetString("Export_PropertyMapping_Type", Culture); } }

        public static string Export_UserPreference_FileName { get { return ResourceManager.GetString("Export_UserPreference_FileName", Culture); } }

        public static string ImportExportFile_Filter_CSV { get { return ResourceManager.GetString("ImportExportFile_Filter_CSV", Culture); } }

        public static string ImportExportFile_Filter_DWF { get { return ResourceManager.GetString("ImportExportFile_Filter_DWF", Culture); } }

        public static string ImportExportFile_Filter_TXT { get { return ResourceManager.GetString("ImportExportFile_Filter_TXT", Culture); } }

        public static string ImportExportFile_Filter_Xml { get { return ResourceManager.GetString("ImportExportFile_Filter_Xml", Culture); } }

        public static string ImportPreviewResultsStep { get { return ResourceManager.GetString("ImportPreviewResultsStep", Culture); } }

        public static string ImportSpecifyFileStep { get { return ResourceManager.GetString("ImportSpecifyFileStep", Culture); } }

        public static string ImportSpecifyFile_OPENDIALOG_TITLE { get { return ResourceManager.GetString("ImportSpecifyFile_OPENDIALOG_TITLE", Culture); } }

        public static string ImportSpecifyMappingStep { get { return ResourceManager.GetString("ImportSpecifyMappingStep", Culture); } }

        public static string Import_PropertyMapping_Type { get { return ResourceManager.GetString("Import_PropertyMapping_Type", Culture); } }

        public static string Import_UserPreference_FileName { get { return ResourceManager.GetString("Import_UserPreference_FileName", Culture); } }

        public static string ItemList_columnName_Conflict { get { return ResourceManager.GetString("ItemList_columnName_Conflict", Culture); } }

        public static string ItemList_columnName_ResolutionMethod { get { return ResourceManager.GetString("ItemList_columnName_ResolutionMethod", Culture); } }

        public static string Item_BOMIndicator_Level { get { return ResourceManager.GetString("Item_BOMIndicator_Level", Culture); } }

        public static string Item_BOMIndicator_Parent { get { return ResourceManager.GetString("Item_BOMIndicator_Parent", Culture); } }

        public static string Item_DetailID { get { return ResourceManager.GetString("Item_DetailID", Culture); } }

        public static string Item_Latest_Obsolete_Restriction_Content { get { return ResourceManager.GetString("Item_Latest_Obsolete_Restriction_Content", Culture); } }

        public static string Item_Latest_Obsolete_Restriction_Info { get { return ResourceManager.GetString("Item_Latest_Obsolete_Restriction_Info", Culture); } }

        public static string Item_Latest_Obsolete_Restriction_List_Text { get { return ResourceManager.GetString("Item_Latest_Obsolete_Restriction_List_Text", Culture); } }

        public static string Item_Latest_Obsolete_Restriction_Question { get { return ResourceManager.GetString("Item_Latest_Obsolete_Restriction_Question", Culture); } }

        public static string Item_Latest_Obsolete_Restriction_Title { get { return ResourceManager.GetString("Item_Latest_Obsolete_Restriction_Title", Culture); } }

        public static string Item_Restriction_Affected_Object { get { return ResourceManager.GetString("Item_Restriction_Affected_Object", Culture); } }

        public static string LoadAttributes_DIALOG_TITLE { get { return ResourceManager.GetString("LoadAttributes_DIALOG_TITLE", Culture); } }

        public static string Message_ExportItemSelectNodeItem { get { return ResourceManager.GetString("Message_ExportItemSelectNodeItem", Culture); } }

        public static string Message_Export_GetDataError { get { return ResourceManager.GetString("Message_Export_GetDataError", Culture); } }

        public static string Message_FileExist_InvalidCharacter { get { return ResourceManager.GetString("Message_FileExist_InvalidCharacter", Culture); } }

        public static string Message_FileExist_Notification { get { return ResourceManager.GetString("Message_FileExist_Notification", Culture); } }

        public static string Message_NoDataInfo { get { return ResourceManager.GetString("Message_NoDataInfo", Culture); } }

        public static string Message_NoItemsToShow { get { return ResourceManager.GetString("Message_NoItemsToShow", Culture); } }

        public static string Message_Notification_FileNameMissing { get { return ResourceManager.GetString("Message_Notification_FileNameMissing", Culture); } }

        public static string Message_Notification_FilePathNOtExists { get { return ResourceManager.GetString("Message_Notification_FilePathNOtExists", Culture); } }

        public static string Message_TitleError { get { return ResourceManager.GetString("Message_TitleError", Culture); } }

        public static string ProgressBarText { get { return ResourceManager.GetString("ProgressBarText", Culture); } }

        public static string ProgressBarTitle { get { return ResourceManager.GetString("ProgressBarTitle", Culture); } }

        public static string ProgressBar_SetMessage_COMMITED { get { return ResourceManager.GetString("ProgressBar_SetMessage_COMMITED", Culture); } }

        public static string ProgressBar_SetMessage_CREATING { get { return ResourceManager.GetString("ProgressBar_SetMessage_CREATING", Culture); } }

        public static string ProgressBar_SetMessage_DELETING { get { return ResourceManager.GetString("ProgressBar_SetMessage_DELETING", Culture); } }

        public static string PropertyExportMappingDuplicatAttributeName_Error_Message { get { return ResourceManager.GetString("PropertyExportMappingDuplicatAttributeName_Error_Message", Culture); } }

        public static string PropertyExportMappingFileType_Error_Message { get { return ResourceManager.GetString("PropertyExportMappingFileType_Error_Message", Culture); } }

        public static string PropertyImportMappingFileType_Error_Message { get { return ResourceManager.GetString("PropertyImportMappingFileType_Error_Message", Culture); } }

        public static string PropertyMappingDuplicatAttributeNameError_Title_Message { get { return ResourceManager.GetString("PropertyMappingDuplicatAttributeNameError_Title_Message", Culture); } }

        public static string PropertyMappingError_Title_Message { get { return ResourceManager.GetString("PropertyMappingError_Title_Message", Culture); } }

        public static string ResolutionMethod_CanNotImport { get { return ResourceManager.GetString("ResolutionMethod_CanNotImport", Culture); } }

        public static string ResolutionMethod_Create { get { return ResourceManager.GetString("ResolutionMethod_Create", Culture); } }

        public static string ResolutionMethod_Ignore { get { return ResourceManager.GetString("ResolutionMethod_Ignore", Culture); } }

        public static string ResolutionMethod_None { get { return ResourceManager.GetString("ResolutionMethod_None", Culture); } }

        public static string ResolutionMethod_OverWrite { get { return ResourceManager.GetString("ResolutionMethod_OverWrite", Culture); } }

        public static string Restriction_ChangeOrderControl { get { return ResourceManager.GetString("Restriction_ChangeOrderControl", Culture); } }

        public static string Restriction_CircularReference { get { return ResourceManager.GetString("Restriction_CircularReference", Culture); } }

        public static string Restriction_NotOwned { get { return ResourceManager.GetString("Restriction_NotOwned", Culture); } }

        public static string Restriction_NotReleasedOrObsolete { get { return ResourceManager.GetString("Restriction_NotReleasedOrObsolete", Culture); } }

        public static string Restriction_Permissions { get { return ResourceManager.GetString("Restriction_Permissions", Culture); } }

        public static string Restriction_RelatedItemsNotReleasedOrObsolete { get { return ResourceManager.GetString("Restriction_RelatedItemsNotReleasedOrObsolete", Culture); } }

        public static string Restriction_attachmentImportFailed { get { return ResourceManager.GetString("Restriction_attachmentImportFailed", Culture); } }

        public static string Restriction_cloakedChildren { get { return ResourceManager.GetString("Restriction_cloakedChildren", Culture); } }

        public static string Restriction_failure { get { return ResourceManager.GetString("Restriction_failure", Culture); } }

        public static string Restriction_ignore { get { return ResourceManager.GetString("Restriction_ignore", Culture); } }

        public static string Restriction_locked { get { return ResourceManager.GetString("Restriction_locked", Culture); } }

        public static string Restriction_parentPrevent { get { return ResourceManager.GetString("Restriction_parentPrevent", Culture); } }

        public static string SaveAttributes_DIALOG_MAPPINGINFOREMPTY { get { return ResourceManager.GetString("SaveAttributes_DIALOG_MAPPINGINFOREMPTY", Culture); } }

        public static string SaveAttributes_DIALOG_TITLE { get { return ResourceManager.GetString("SaveAttributes_DIALOG_TITLE", Culture); } }

        public static string SpecifyAtrribute_FILEEMPTY { get { return ResourceManager.GetString("SpecifyAtrribute_FILEEMPTY", Culture); } }

        public static string SpecifyAtrribute_SAVEFAILED { get { return ResourceManager.GetString("SpecifyAtrribute_SAVEFAILED", Culture); } }

        public static string Summary_Attachment { get { return ResourceManager.GetString("Summary_Attachment", Culture); } }

        public static string Summary_Comments { get { return ResourceManager.GetString("Summary_Comments", Culture); } }

        public static string Summary_Mail_Export_File_Failed { get { return ResourceManager.GetString("Summary_Mail_Export_File_Failed", Culture); } }

        public static string Summary_Mail_Export_File_Succeed { get { return ResourceManager.GetString("Summary_Mail_Export_File_Succeed", Culture); } }

        public static string Summary_Mail_Export_HTML_Attachment { get { return ResourceManager.GetString("Summary_Mail_Export_HTML_Attachment", Culture); } }

        public static string Summary_Mail_File_Attachment { get { return ResourceManager.GetString("Summary_Mail_File_Attachment", Culture); } }

        public static string Summary_Mail_Import_File_Failed { get { return ResourceManager.GetString("Summary_Mail_Import_File_Failed", Culture); } }

        public static string Summary_Mail_Import_File_Succeed { get { return ResourceManager.GetString("Summary_Mail_Import_File_Succeed", Culture); } }

        public static string Summary_Mail_Import_HTML_Attachment { get { return ResourceManager.GetString("Summary_Mail_Import_HTML_Attachment", Culture); } }

        public static string Summary_Mail_summary_filename { get { return ResourceManager.GetString("Summary_Mail_summary_filename", Culture); } }

        public static string Summary_attachment_FileNotAccess { get { return ResourceManager.GetString("Summary_attachment_FileNotAccess", Culture); } }

        public static string Summary_attachment_FileTitle { get { return ResourceManager.GetString("Summary_attachment_FileTitle", Culture); } }

        public static string Summary_attachment_Fileupdate { get { return ResourceManager.GetString("Summary_attachment_Fileupdate", Culture); } }

        public static string Summary_attachment_invault { get { return ResourceManager.GetString("Summary_attachment_invault", Culture); } }

        public static string Summary_attachment_renameto { get { return ResourceManager.GetString("Summary_attachment_renameto", Culture); } }

        public static string Summary_attachment_saveto { get { return ResourceManager.GetString("Summary_attachment_saveto", Culture); } }

        public static string Summary_bomExported { get { return ResourceManager.GetString("Summary_bomExported", Culture); } }

        public static string Summary_bomImported { get { return ResourceManager.GetString("Summary_bomImported", Culture); } }

        public static string Summary_bomIndicatorString { get { return ResourceManager.GetString("Summary_bomIndicatorString", Culture); } }

        public static string Summary_charset { get { return ResourceManager.GetString("Summary_charset", Culture); } }

        public static string Summary_exportFailedReason { get { return ResourceManager.GetString("Summary_exportFailedReason", Culture); } }

        public static string Summary_exportSummaryString { get { return ResourceManager.GetString("Summary_exportSummaryString", Culture); } }

        public static string Summary_exportedOn { get { return ResourceManager.GetString("Summary_exportedOn", Culture); } }

        public static string Summary_exportedToFile { get { return ResourceManager.GetString("Summary_exportedToFile", Culture); } }

        public static string Summary_importRestriction { get { return ResourceManager.GetString("Summary_importRestriction", Culture); } }

        public static string Summary_importSummaryString { get { return ResourceManager.GetString("Summary_importSummaryString", Culture); } }

        public static string Summary_importedFromFile { get { return ResourceManager.GetString("Summary_importedFromFile", Culture); } }

        public static string Summary_importedOn { get { return ResourceManager.GetString("Summary_importedOn", Culture); } }

        public static string Summary_itemNumber { get { return ResourceManager.GetString("Summary_itemNumber", Culture); } }

        public static string Summary_itemsExported { get { return ResourceManager.GetString("Summary_itemsExported", Culture); } }

        public static string Summary_itemsImported { get { return ResourceManager.GetString("Summary_itemsImported", Culture); } }

        public static string Summary_itemsNotExported { get { return ResourceManager.GetString("Summary_itemsNotExported", Culture); } }

        public static string Summary_itemsNotExported2 { get { return ResourceManager.GetString("Summary_itemsNotExported2", Culture); } }

        public static string Summary_itemsNotImported { get { return ResourceManager.GetString("Summary_itemsNotImported", Culture); } }

        public static string Summary_itemsNotImported2 { get { return ResourceManager.GetString("Summary_itemsNotImported2", Culture); } }

        public static string Summary_itemsSuccessfullyExported { get { return ResourceManager.GetString("Summary_itemsSuccessfullyExported", Culture); } }

        public static string Summary_itemsSuccessfullyImported { get { return ResourceManager.GetString("Summary_itemsSuccessfullyImported", Culture); } }

        public static string Summary_mailSubjectExportFile { get { return ResourceManager.GetString("Summary_mailSubjectExportFile", Culture); } }

        public static string Summary_mailSubjectImportFile { get { return ResourceManager.GetString("Summary_mailSubjectImportFile", Culture); } }

        public static string Summary_no_attachments { get { return ResourceManager.GetString("Summary_no_attachments", Culture); } }

        public static string Summary_strCreated { get { return ResourceManager.GetString("Summary_strCreated", Culture); } }

        public static string Summary_strFailed { get { return ResourceManager.GetString("Summary_strFailed", Culture); } }

        public static string Summary_summary { get { return ResourceManager.GetString("Summary_summary", Culture); } }

        public static string Summary_title { get { return ResourceManager.GetString("Summary_title", Culture); } }

        public static string Summary_type { get { return ResourceManager.GetString("Summary_type", Culture); } }

        public static string Summary_unit { get { return ResourceManager.GetString("Summary_unit", Culture); } }

        public static string ToolTip_Invalid_DESCRIPTION { get { return ResourceManager.GetString("ToolTip_Invalid_DESCRIPTION", Culture); } }

        public static string ToolTip_Invalid_ITEMNUMBER { get { return ResourceManager.GetString("ToolTip_Invalid_ITEMNUMBER", Culture); } }

        public static string ToolTip_Invalid_REVISION { get { return ResourceManager.GetString("ToolTip_Invalid_REVISION", Culture); } }

        public static string ToolTip_Invalid_TITLE { get { return ResourceManager.GetString("ToolTip_Invalid_TITLE", Culture); } }

        public static string ToolTip_Mismatch_STATE { get { return ResourceManager.GetString("ToolTip_Mismatch_STATE", Culture); } }

        public static string ToolTip_Mismatch_TYPE { get { return ResourceManager.GetString("ToolTip_Mismatch_TYPE", Culture); } }

        public static string ToolTip_Mismatch_UOM { get { return ResourceManager.GetString("ToolTip_Mismatch_UOM", Culture); } }

        public static string ToolTip_OtherConflicts { get { return ResourceManager.GetString("ToolTip_OtherConflicts", Culture); } }

        public static string ToolTip_ParentPrevent { get { return ResourceManager.GetString("ToolTip_ParentPrevent", Culture); } }

        public static string ToolTip_RevisonNotGE { get { return ResourceManager.GetString("ToolTip_RevisonNotGE", Culture); } }

        public static string ViewResultsStep { get { return ResourceManager.GetString("ViewResultsStep", Culture); } }

        public static string WIZARD_Export_Title { get { return ResourceManager.GetString("WIZARD_Export_Title", Culture); } }

        public static string WIZARD_Import_Title { get { return ResourceManager.GetString("WIZARD_Import_Title", Culture); } }

        public static string WaitMessage_Text_WAIT { get { return ResourceManager.GetString("WaitMessage_Text_WAIT", Culture); } }
    }
}
