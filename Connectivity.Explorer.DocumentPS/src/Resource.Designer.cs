namespace Connectivity.Explorer.DocumentPS {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Connectivity.Explorer.DocumentPS.Resource", typeof(Resource).Assembly);
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string ACE_Delete {
            get {
                return ResourceManager.GetString("ACE_Delete", resourceCulture);
            }
        }

        internal static string ACE_Download {
            get {
                return ResourceManager.GetString("ACE_Download", resourceCulture);
            }
        }

        internal static string ACE_Modify {
            get {
                return ResourceManager.GetString("ACE_Modify", resourceCulture);
            }
        }

        internal static string ACE_Read {
            get {
                return ResourceManager.GetString("ACE_Read", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap Add_16 {
            get {
                object obj = ResourceManager.GetObject("Add_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string addCommentDialog_Title {
            get {
                return ResourceManager.GetString("addCommentDialog_Title", resourceCulture);
            }
        }

        internal static string AddPropertyDialog_ActionEnum_Add {
            get {
                return ResourceManager.GetString("AddPropertyDialog_ActionEnum_Add", resourceCulture);
            }
        }

        internal static string AddPropertyDialog_ActionEnum_Remove {
            get {
                return ResourceManager.GetString("AddPropertyDialog_ActionEnum_Remove", resourceCulture);
            }
        }

        internal static string AddPropertyDialog_Caption_MultipleFiles {
            get {
                return ResourceManager.GetString("AddPropertyDialog_Caption_MultipleFiles", resourceCulture);
            }
        }

        internal static string AddRevisionSchemeSucessButAssignFailed {
            get {
                return ResourceManager.GetString("AddRevisionSchemeSucessButAssignFailed", resourceCulture);
            }
        }

        internal static string AddRevisionSchemeSucessButAssignFailedTitle {
            get {
                return ResourceManager.GetString("AddRevisionSchemeSucessButAssignFailedTitle", resourceCulture);
            }
        }

        internal static string AddStateCommandText {
            get {
                return ResourceManager.GetString("AddStateCommandText", resourceCulture);
            }
        }

        internal static string AdminDialogBehaviorsTabCaption {
            get {
                return ResourceManager.GetString("AdminDialogBehaviorsTabCaption", resourceCulture);
            }
        }

        internal static string AdminDialogCustomObjectsTabCaption {
            get {
                return ResourceManager.GetString("AdminDialogCustomObjectsTabCaption", resourceCulture);
            }
        }

        internal static string AdminLifecycleDefinitionDialogCaption {
            get {
                return ResourceManager.GetString("AdminLifecycleDefinitionDialogCaption", resourceCulture);
            }
        }

        internal static string allFileVersionFields {
            get {
                return ResourceManager.GetString("allFileVersionFields", resourceCulture);
            }
        }

        internal static string allJobProperties {
            get {
                return ResourceManager.GetString("allJobProperties", resourceCulture);
            }
        }

        internal static string ApplicableToEntityTypes {
            get {
                return ResourceManager.GetString("ApplicableToEntityTypes", resourceCulture);
            }
        }

        internal static string ApplyCustomSecurityToFolderFilesAction {
            get {
                return ResourceManager.GetString("ApplyCustomSecurityToFolderFilesAction", resourceCulture);
            }
        }

        internal static string ApplyCustomSecurityToRelatedFilesAction {
            get {
                return ResourceManager.GetString("ApplyCustomSecurityToRelatedFilesAction", resourceCulture);
            }
        }

        internal static string ApplyFolderSecurityToFilesAction {
            get {
                return ResourceManager.GetString("ApplyFolderSecurityToFilesAction", resourceCulture);
            }
        }

        internal static string ApplyItemSecurityToRelatedFilesAction {
            get {
                return ResourceManager.GetString("ApplyItemSecurityToRelatedFilesAction", resourceCulture);
            }
        }

        internal static string ApplyPurgeDialogTitle {
            get {
                return ResourceManager.GetString("ApplyPurgeDialogTitle", resourceCulture);
            }
        }

        internal static string ApplyPurgeSeveralMinutes {
            get {
                return ResourceManager.GetString("ApplyPurgeSeveralMinutes", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap ArrowDown_16 {
            get {
                object obj = ResourceManager.GetObject("ArrowDown_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ArrowLeft_16 {
            get {
                object obj = ResourceManager.GetObject("ArrowLeft_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ArrowRight_16 {
            get {
                object obj = ResourceManager.GetObject("ArrowRight_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ArrowUp_16 {
            get {
                object obj = ResourceManager.GetObject("ArrowUp_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap AssignCategory_16 {
            get {
                object obj = ResourceManager.GetObject("AssignCategory_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string AssignCategoryDialog_AssignedGrid_ColumnCaption {
            get {
                return ResourceManager.GetString("AssignCategoryDialog_AssignedGrid_ColumnCaption", resourceCulture);
            }
        }

        internal static string AssignCategoryDialog_AssignedLabelText {
            get {
                return ResourceManager.GetString("AssignCategoryDialog_AssignedLabelText", resourceCulture);
            }
        }

        internal static string AssignCategoryDialog_AvailableGrid_ColumnCaption {
            get {
                return ResourceManager.GetString("AssignCategoryDialog_AvailableGrid_ColumnCaption", resourceCulture);
            }
        }

        internal static string AssignCategoryDialog_AvailableLabelText {
            get {
                return ResourceManager.GetString("AssignCategoryDialog_AvailableLabelText", resourceCulture);
            }
        }

        internal static string AssignLifecycleDialog_AllDefs {
            get {
                return ResourceManager.GetString("AssignLifecycleDialog_AllDefs", resourceCulture);
            }
        }

        internal static string AssignLifecycleDialog_AssignDefs {
            get {
                return ResourceManager.GetString("AssignLifecycleDialog_AssignDefs", resourceCulture);
            }
        }

        internal static string AssignLifecycleDialog_ColumnCaption {
            get {
                return ResourceManager.GetString("AssignLifecycleDialog_ColumnCaption", resourceCulture);
            }
        }

        internal static string AssignLifecycleDialog_Intruction {
            get {
                return ResourceManager.GetString("AssignLifecycleDialog_Intruction", resourceCulture);
            }
        }

        internal static string AssignmentRule_DefaultCopyRuleName {
            get {
                return ResourceManager.GetString("AssignmentRule_DefaultCopyRuleName", resourceCulture);
            }
        }

        internal static string AssignmentRule_DefaultNewRuleName {
            get {
                return ResourceManager.GetString("AssignmentRule_DefaultNewRuleName", resourceCulture);
            }
        }

        internal static string AssignmentRule_DeleteRuleTitle {
            get {
                return ResourceManager.GetString("AssignmentRule_DeleteRuleTitle", resourceCulture);
            }
        }

        internal static string AssignmentRule_DeleteRuleWarning {
            get {
                return ResourceManager.GetString("AssignmentRule_DeleteRuleWarning", resourceCulture);
            }
        }

        internal static string AssignmentRule_DuplicateRuleNameError {
            get {
                return ResourceManager.GetString("AssignmentRule_DuplicateRuleNameError", resourceCulture);
            }
        }

        internal static string AssignmentRule_DuplicateRuleNameTitle {
            get {
                return ResourceManager.GetString("AssignmentRule_DuplicateRuleNameTitle", resourceCulture);
            }
        }

        internal static string AssignmentRule_ExceedingCharacterLimitError {
            get {
                return ResourceManager.GetString("AssignmentRule_ExceedingCharacterLimitError", resourceCulture);
            }
        }

        internal static string AssignmentRule_ExceedingCharacterLimitTitle {
            get {
                return ResourceManager.GetString("AssignmentRule_ExceedingCharacterLimitTitle", resourceCulture);
            }
        }

        internal static string attachFilesVOError {
            get {
                return ResourceManager.GetString("attachFilesVOError", resourceCulture);
            }
        }

        internal static string attachFilesVOTitle {
            get {
                return ResourceManager.GetString("attachFilesVOTitle", resourceCulture);
            }
        }

        internal static string BulkFileMaximumThresholdPrompt {
            get {
                return ResourceManager.GetString("BulkFileMaximumThresholdPrompt", resourceCulture);
            }
        }

        internal static string BulkFileThresholdWaring_ProcessPrompt_Text {
            get {
                return ResourceManager.GetString("BulkFileThresholdWaring_ProcessPrompt_Text", resourceCulture);
            }
        }

        internal static string BulkFileThresholdWaring_Prompt_Content {
            get {
                return ResourceManager.GetString("BulkFileThresholdWaring_Prompt_Content", resourceCulture);
            }
        }

        internal static string Cancel {
            get {
                return ResourceManager.GetString("Cancel", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap Categories_16 {
            get {
                object obj = ResourceManager.GetObject("Categories_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Categories_32 {
            get {
                object obj = ResourceManager.GetObject("Categories_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string CategoriesFilterSuffix {
            get {
                return ResourceManager.GetString("CategoriesFilterSuffix", resourceCulture);
            }
        }
        
        internal static string Category_AllLifecycleDefs {
            get {
                return ResourceManager.GetString("Category_AllLifecycleDefs", resourceCulture);
            }
        }

        internal static string CategoryConfiguration_AssignLifecycle {
            get {
                return ResourceManager.GetString("CategoryConfiguration_AssignLifecycle", resourceCulture);
            }
        }

        internal static string CategoryConfiguration_AssignProperty {
            get {
                return ResourceManager.GetString("CategoryConfiguration_AssignProperty", resourceCulture);
            }
        }

        internal static string CategoryConfiguration_AssignRevision {
            get {
                return ResourceManager.GetString("CategoryConfiguration_AssignRevision", resourceCulture);
            }
        }

        internal static string CategoryConfiguration_CopyCategoryName {
            get {
                return ResourceManager.GetString("CategoryConfiguration_CopyCategoryName", resourceCulture);
            }
        }

        internal static string CategoryConfiguration_DefaultColumnName {
            get {
                return ResourceManager.GetString("CategoryConfiguration_DefaultColumnName", resourceCulture);
            }
        }

        internal static string CategoryConfiguration_DeleteCategoryTitle {
            get {
                return ResourceManager.GetString("CategoryConfiguration_DeleteCategoryTitle", resourceCulture);
            }
        }

        internal static string CategoryConfiguration_DeleteCategoryWarning {
            get {
                return ResourceManager.GetString("CategoryConfiguration_DeleteCategoryWarning", resourceCulture);
            }
        }

        internal static string CategoryConfiguration_DeleteFailedMessage {
            get {
                return ResourceManager.GetString("CategoryConfiguration_DeleteFailedMessage", resourceCulture);
            }
        }

        internal static string CategoryConfiguration_DuplicateNameError {
            get {
                return ResourceManager.GetString("CategoryConfiguration_DuplicateNameError", resourceCulture);
            }
        }

        internal static string CategoryConfiguration_EditLifecycle {
            get {
                return ResourceManager.GetString("CategoryConfiguration_EditLifecycle", resourceCulture);
            }
        }

        internal static string CategoryConfiguration_EditProperty {
            get {
                return ResourceManager.GetString("CategoryConfiguration_EditProperty", resourceCulture);
            }
        }

        internal static string CategoryConfiguration_EditRevision {
            get {
                return ResourceManager.GetString("CategoryConfiguration_EditRevision", resourceCulture);
            }
        }

        internal static string CategoryConfiguration_NewCategoryName {
            get {
                return ResourceManager.GetString("CategoryConfiguration_NewCategoryName", resourceCulture);
            }
        }

        internal static string CategoryConfiguration_RestrictionsDialogTitle {
            get {
                return ResourceManager.GetString("CategoryConfiguration_RestrictionsDialogTitle", resourceCulture);
            }
        }

        internal static string CategoryConfiguration_SetDefaultCategory {
            get {
                return ResourceManager.GetString("CategoryConfiguration_SetDefaultCategory", resourceCulture);
            }
        }

        internal static string ChangeBehaviorForMultipleEntitiesTitle {
            get {
                return ResourceManager.GetString("ChangeBehaviorForMultipleEntitiesTitle", resourceCulture);
            }
        }

        internal static string ChangeBehaviorForMultipleFilesTitle {
            get {
                return ResourceManager.GetString("ChangeBehaviorForMultipleFilesTitle", resourceCulture);
            }
        }

        internal static string ChangeBehaviorForMultipleFoldersTitle {
            get {
                return ResourceManager.GetString("ChangeBehaviorForMultipleFoldersTitle", resourceCulture);
            }
        }

        internal static string ChangeCategory {
            get {
                return ResourceManager.GetString("ChangeCategory", resourceCulture);
            }
        }

        internal static string ChangeCategory_ApplyAssignmentRules {
            get {
                return ResourceManager.GetString("ChangeCategory_ApplyAssignmentRules", resourceCulture);
            }
        }
        
        internal static string ChangeCategory_ChangeCategoryError {
            get {
                return ResourceManager.GetString("ChangeCategory_ChangeCategoryError", resourceCulture);
            }
        }

        internal static string ChangeCategory_Default_Comments {
            get {
                return ResourceManager.GetString("ChangeCategory_Default_Comments", resourceCulture);
            }
        }
        
        internal static string ChangeCategory_Msg_NoChanges {
            get {
                return ResourceManager.GetString("ChangeCategory_Msg_NoChanges", resourceCulture);
            }
        }

        internal static string ChangeCategory_MultipleObjects {
            get {
                return ResourceManager.GetString("ChangeCategory_MultipleObjects", resourceCulture);
            }
        }

        internal static string ChangeCategory_NextCategoryColumnText {
            get {
                return ResourceManager.GetString("ChangeCategory_NextCategoryColumnText", resourceCulture);
            }
        }
        
        internal static string ChangeCategory_PopupMsg_Warning {
            get {
                return ResourceManager.GetString("ChangeCategory_PopupMsg_Warning", resourceCulture);
            }
        }

        internal static string ChangeCategory_Prompt_Context {
            get {
                return ResourceManager.GetString("ChangeCategory_Prompt_Context", resourceCulture);
            }
        }

        internal static string ChangeCategory_Prompt_Text {
            get {
                return ResourceManager.GetString("ChangeCategory_Prompt_Text", resourceCulture);
            }
        }
        
        internal static string ChangeCategory_Restic_TextInfo {
            get {
                return ResourceManager.GetString("ChangeCategory_Restic_TextInfo", resourceCulture);
            }
        }
        
        internal static string ChangeCategory_Restric_FileCheckedOut {
            get {
                return ResourceManager.GetString("ChangeCategory_Restric_FileCheckedOut", resourceCulture);
            }
        }

        internal static string ChangeCategory_Restric_FileCloaked {
            get {
                return ResourceManager.GetString("ChangeCategory_Restric_FileCloaked", resourceCulture);
            }
        }

        internal static string ChangeLifeCycleDef {
            get {
                return ResourceManager.GetString("ChangeLifeCycleDef", resourceCulture);
            }
        }

        internal static string changeLifecycleDefinitionForMultipleDefsTitle {
            get {
                return ResourceManager.GetString("changeLifecycleDefinitionForMultipleDefsTitle", resourceCulture);
            }
        }

        internal static string changeLifecycleDefinitionForSingleDefTitle {
            get {
                return ResourceManager.GetString("changeLifecycleDefinitionForSingleDefTitle", resourceCulture);
            }
        }

        internal static string ChangeLifeCycleState {
            get {
                return ResourceManager.GetString("ChangeLifeCycleState", resourceCulture);
            }
        }

        internal static string ChangeLifecycleState_RestrictionsDialogTitle {
            get {
                return ResourceManager.GetString("ChangeLifecycleState_RestrictionsDialogTitle", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap ChangeRevision_16 {
            get {
                object obj = ResourceManager.GetObject("ChangeRevision_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string changeRevision_Restriction_Continue {
            get {
                return ResourceManager.GetString("changeRevision_Restriction_Continue", resourceCulture);
            }
        }

        internal static string changeRevision_Restriction_NotChangeParent {
            get {
                return ResourceManager.GetString("changeRevision_Restriction_NotChangeParent", resourceCulture);
            }
        }

        internal static string changeRevision_Restriction_Title {
            get {
                return ResourceManager.GetString("changeRevision_Restriction_Title", resourceCulture);
            }
        }

        internal static string ChangeRevisionCommand_ReviseError {
            get {
                return ResourceManager.GetString("ChangeRevisionCommand_ReviseError", resourceCulture);
            }
        }

        internal static string ChangeRevisionDefDialog_ColumnDescription {
            get {
                return ResourceManager.GetString("ChangeRevisionDefDialog_ColumnDescription", resourceCulture);
            }
        }

        internal static string ChangeRevisionDefDialog_ColumnName {
            get {
                return ResourceManager.GetString("ChangeRevisionDefDialog_ColumnName", resourceCulture);
            }
        }

        internal static string ChangeRevisionDefDialog_MultipleCaption {
            get {
                return ResourceManager.GetString("ChangeRevisionDefDialog_MultipleCaption", resourceCulture);
            }
        }

        internal static string ChangeRevisionDefDialog_SingleCaption {
            get {
                return ResourceManager.GetString("ChangeRevisionDefDialog_SingleCaption", resourceCulture);
            }
        }

        internal static string ChangeRevisionDialog_ColumnRevision {
            get {
                return ResourceManager.GetString("ChangeRevisionDialog_ColumnRevision", resourceCulture);
            }
        }

        internal static string ChangeRevisionDialog_ColumnRevisionScheme {
            get {
                return ResourceManager.GetString("ChangeRevisionDialog_ColumnRevisionScheme", resourceCulture);
            }
        }

        internal static string ChangeRevisionDialog_FileCheckedOutError {
            get {
                return ResourceManager.GetString("ChangeRevisionDialog_FileCheckedOutError", resourceCulture);
            }
        }

        internal static string ChangeRevisionDialog_FromProperties {
            get {
                return ResourceManager.GetString("ChangeRevisionDialog_FromProperties", resourceCulture);
            }
        }

        internal static string ChangeRevisionDialog_InaccessInfo {
            get {
                return ResourceManager.GetString("ChangeRevisionDialog_InaccessInfo", resourceCulture);
            }
        }

        internal static string ChangeRevisionDialog_ItemLockedError {
            get {
                return ResourceManager.GetString("ChangeRevisionDialog_ItemLockedError", resourceCulture);
            }
        }

        internal static string ChangeRevisionDialog_NextRevNumberText {
            get {
                return ResourceManager.GetString("ChangeRevisionDialog_NextRevNumberText", resourceCulture);
            }
        }
        
        internal static string ChangeRevisionDialog_NoNumberChangedText {
            get {
                return ResourceManager.GetString("ChangeRevisionDialog_NoNumberChangedText", resourceCulture);
            }
        }

        internal static string ChangeRevisionDialog_ObjectCloakedError {
            get {
                return ResourceManager.GetString("ChangeRevisionDialog_ObjectCloakedError", resourceCulture);
            }
        }

        internal static string ChangeRevisionDialog_Primary {
            get {
                return ResourceManager.GetString("ChangeRevisionDialog_Primary", resourceCulture);
            }
        }

        internal static string ChangeRevisionDialog_PromptItem {
            get {
                return ResourceManager.GetString("ChangeRevisionDialog_PromptItem", resourceCulture);
            }
        }

        internal static string ChangeRevisionDialog_ReviseErrorInfoText {
            get {
                return ResourceManager.GetString("ChangeRevisionDialog_ReviseErrorInfoText", resourceCulture);
            }
        }

        internal static string ChangeRevisionDialog_ReviseErrorText {
            get {
                return ResourceManager.GetString("ChangeRevisionDialog_ReviseErrorText", resourceCulture);
            }
        }

        internal static string ChangeRevisionDialog_ReviseMultipleCaption {
            get {
                return ResourceManager.GetString("ChangeRevisionDialog_ReviseMultipleCaption", resourceCulture);
            }
        }

        internal static string ChangeRevisionDialog_ReviseSingleCaption {
            get {
                return ResourceManager.GetString("ChangeRevisionDialog_ReviseSingleCaption", resourceCulture);
            }
        }

        internal static string ChangeRevisionDialog_RevisionNumberUsedUpError {
            get {
                return ResourceManager.GetString("ChangeRevisionDialog_RevisionNumberUsedUpError", resourceCulture);
            }
        }

        internal static string ChangeRevisionDialog_RevisionUnaviaiable {
            get {
                return ResourceManager.GetString("ChangeRevisionDialog_RevisionUnaviaiable", resourceCulture);
            }
        }

        internal static string ChangeRevisionDialog_RevNumberFormatError {
            get {
                return ResourceManager.GetString("ChangeRevisionDialog_RevNumberFormatError", resourceCulture);
            }
        }

        internal static string ChangeRevisionDialog_RevNumberOutOfScheme {
            get {
                return ResourceManager.GetString("ChangeRevisionDialog_RevNumberOutOfScheme", resourceCulture);
            }
        }

        internal static string ChangeRevisionDialog_Secondary {
            get {
                return ResourceManager.GetString("ChangeRevisionDialog_Secondary", resourceCulture);
            }
        }

        internal static string ChangeRevisionDialog_Tertiary {
            get {
                return ResourceManager.GetString("ChangeRevisionDialog_Tertiary", resourceCulture);
            }
        }

        internal static string ChangeRevisionScheme {
            get {
                return ResourceManager.GetString("ChangeRevisionScheme", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap ChangeState_16 {
            get {
                object obj = ResourceManager.GetObject("ChangeState_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string ChangeStateCommandContext {
            get {
                return ResourceManager.GetString("ChangeStateCommandContext", resourceCulture);
            }
        }

        internal static string ChangeStateDialog_NoChangesWarning {
            get {
                return ResourceManager.GetString("ChangeStateDialog_NoChangesWarning", resourceCulture);
            }
        }

        internal static string ChangeStateDialog_WarningText {
            get {
                return ResourceManager.GetString("ChangeStateDialog_WarningText", resourceCulture);
            }
        }

        internal static string ChangeStateNoFileTitle {
            get {
                return ResourceManager.GetString("ChangeStateNoFileTitle", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap CheckBox_Checked_16 {
            get {
                object obj = ResourceManager.GetObject("CheckBox_Checked_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap CheckBox_CheckedDisabled_16 {
            get {
                object obj = ResourceManager.GetObject("CheckBox_CheckedDisabled_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap CheckBox_Unchecked_16 {
            get {
                object obj = ResourceManager.GetObject("CheckBox_Unchecked_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap CheckBox_UncheckedDisabled_16 {
            get {
                object obj = ResourceManager.GetObject("CheckBox_UncheckedDisabled_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string ClearSecurityFromFolderFilesAction {
            get {
                return ResourceManager.GetString("ClearSecurityFromFolderFilesAction", resourceCulture);
            }
        }

        internal static string ClearSecurityFromRelatedFilesAction {
            get {
                return ResourceManager.GetString("ClearSecurityFromRelatedFilesAction", resourceCulture);
            }
        }

        internal static string cloaked {
            get {
                return ResourceManager.GetString("cloaked", resourceCulture);
            }
        }

        internal static string cloakedFile {
            get {
                return ResourceManager.GetString("cloakedFile", resourceCulture);
            }
        }

        internal static string cmdChangeStateHint {
            get {
                return ResourceManager.GetString("cmdChangeStateHint", resourceCulture);
            }
        }

        internal static string cmdChangeStateText {
            get {
                return ResourceManager.GetString("cmdChangeStateText", resourceCulture);
            }
        }

        internal static string cmdFileAddPropertiesHint {
            get {
                return ResourceManager.GetString("cmdFileAddPropertiesHint", resourceCulture);
            }
        }

        internal static string cmdFileAddPropertiesText {
            get {
                return ResourceManager.GetString("cmdFileAddPropertiesText", resourceCulture);
            }
        }

        internal static string cmdFileChangeCategoryHint {
            get {
                return ResourceManager.GetString("cmdFileChangeCategoryHint", resourceCulture);
            }
        }

        internal static string cmdFileChangeCategoryText {
            get {
                return ResourceManager.GetString("cmdFileChangeCategoryText", resourceCulture);
            }
        }

        internal static string cmdFileChangeRevisionHint {
            get {
                return ResourceManager.GetString("cmdFileChangeRevisionHint", resourceCulture);
            }
        }

        internal static string cmdFileChangeRevisionText {
            get {
                return ResourceManager.GetString("cmdFileChangeRevisionText", resourceCulture);
            }
        }

        internal static string cmdFileSyncPropertiesHint {
            get {
                return ResourceManager.GetString("cmdFileSyncPropertiesHint", resourceCulture);
            }
        }

        internal static string cmdFileSyncPropertiesText {
            get {
                return ResourceManager.GetString("cmdFileSyncPropertiesText", resourceCulture);
            }
        }

        internal static string cmdFolderReportHint {
            get {
                return ResourceManager.GetString("cmdFolderReportHint", resourceCulture);
            }
        }

        internal static string cmdFolderReportText {
            get {
                return ResourceManager.GetString("cmdFolderReportText", resourceCulture);
            }
        }

        internal static string cmdHelp {
            get {
                return ResourceManager.GetString("cmdHelp", resourceCulture);
            }
        }

        internal static string cmdPasteAsLinkHint {
            get {
                return ResourceManager.GetString("cmdPasteAsLinkHint", resourceCulture);
            }
        }
        
        internal static string cmdPasteAsLinkShortcut {
            get {
                return ResourceManager.GetString("cmdPasteAsLinkShortcut", resourceCulture);
            }
        }

        internal static string cmdPasteAsLinkText {
            get {
                return ResourceManager.GetString("cmdPasteAsLinkText", resourceCulture);
            }
        }

        internal static string cmdRollbackFileToPreviousStateHint {
            get {
                return ResourceManager.GetString("cmdRollbackFileToPreviousStateHint", resourceCulture);
            }
        }

        internal static string cmdRollbackFileToPreviousStateText {
            get {
                return ResourceManager.GetString("cmdRollbackFileToPreviousStateText", resourceCulture);
            }
        }

        internal static string cmdViewJobQueueHint {
            get {
                return ResourceManager.GetString("cmdViewJobQueueHint", resourceCulture);
            }
        }

        internal static string cmdViewJobQueueText {
            get {
                return ResourceManager.GetString("cmdViewJobQueueText", resourceCulture);
            }
        }

        internal static string CollaborateToolbar_Name {
            get {
                return ResourceManager.GetString("CollaborateToolbar_Name", resourceCulture);
            }
        }

        internal static string commentTabControl_CommentColumnName {
            get {
                return ResourceManager.GetString("commentTabControl_CommentColumnName", resourceCulture);
            }
        }

        internal static string commentTabControl_PopupMenuName {
            get {
                return ResourceManager.GetString("commentTabControl_PopupMenuName", resourceCulture);
            }
        }

        internal static string ConfigureFolderSecurityTip {
            get {
                return ResourceManager.GetString("ConfigureFolderSecurityTip", resourceCulture);
            }
        }

        internal static string ConfigureItemSecurityTip {
            get {
                return ResourceManager.GetString("ConfigureItemSecurityTip", resourceCulture);
            }
        }

        internal static string ConfirmCustomObjectDelete {
            get {
                return ResourceManager.GetString("ConfirmCustomObjectDelete", resourceCulture);
            }
        }

        internal static string confirmFileReplace {
            get {
                return ResourceManager.GetString("confirmFileReplace", resourceCulture);
            }
        }

        internal static string contentFilterDisabledToolTip {
            get {
                return ResourceManager.GetString("contentFilterDisabledToolTip", resourceCulture);
            }
        }

        internal static string contentFilterToolTip {
            get {
                return ResourceManager.GetString("contentFilterToolTip", resourceCulture);
            }
        }
        
        internal static string Continue {
            get {
                return ResourceManager.GetString("Continue", resourceCulture);
            }
        }

        internal static string CopiedFolders {
            get {
                return ResourceManager.GetString("CopiedFolders", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap Copy_16 {
            get {
                object obj = ResourceManager.GetObject("Copy_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string CopyCanceled {
            get {
                return ResourceManager.GetString("CopyCanceled", resourceCulture);
            }
        }

        internal static string CopyCompleted {
            get {
                return ResourceManager.GetString("CopyCompleted", resourceCulture);
            }
        }

        internal static string CopyErrorTitle {
            get {
                return ResourceManager.GetString("CopyErrorTitle", resourceCulture);
            }
        }

        internal static string CopyFolderConfirm {
            get {
                return ResourceManager.GetString("CopyFolderConfirm", resourceCulture);
            }
        }

        internal static string CopyFolderContinue {
            get {
                return ResourceManager.GetString("CopyFolderContinue", resourceCulture);
            }
        }

        internal static string CopyFolderLibFolderRestrictions {
            get {
                return ResourceManager.GetString("CopyFolderLibFolderRestrictions", resourceCulture);
            }
        }

        internal static string CopyFolderPermissionsRestrictions {
            get {
                return ResourceManager.GetString("CopyFolderPermissionsRestrictions", resourceCulture);
            }
        }

        internal static string CopyFolderRestrictions {
            get {
                return ResourceManager.GetString("CopyFolderRestrictions", resourceCulture);
            }
        }

        internal static string CopyFolderRestrictionsInfo {
            get {
                return ResourceManager.GetString("CopyFolderRestrictionsInfo", resourceCulture);
            }
        }

        internal static string CopyFolderSubFldrName {
            get {
                return ResourceManager.GetString("CopyFolderSubFldrName", resourceCulture);
            }
        }
        
        internal static string CopyNamePrefix {
            get {
                return ResourceManager.GetString("CopyNamePrefix", resourceCulture);
            }
        }

        internal static string CopyNamePrefixIfNameExists {
            get {
                return ResourceManager.GetString("CopyNamePrefixIfNameExists", resourceCulture);
            }
        }

        internal static string CopyPostfix {
            get {
                return ResourceManager.GetString("CopyPostfix", resourceCulture);
            }
        }

        internal static string CopyProgress {
            get {
                return ResourceManager.GetString("CopyProgress", resourceCulture);
            }
        }

        internal static string CopyRevisionSchemeSucessButAssignFailed {
            get {
                return ResourceManager.GetString("CopyRevisionSchemeSucessButAssignFailed", resourceCulture);
            }
        }

        internal static string CopyRevisionSchemeSucessButAssignFailedTitle {
            get {
                return ResourceManager.GetString("CopyRevisionSchemeSucessButAssignFailedTitle", resourceCulture);
            }
        }

        internal static string ctrlClickMessage {
            get {
                return ResourceManager.GetString("ctrlClickMessage", resourceCulture);
            }
        }

        internal static string CustomEntityPreviewTabContents {
            get {
                return ResourceManager.GetString("CustomEntityPreviewTabContents", resourceCulture);
            }
        }

        internal static string CustomEntityPreviewTabWhereUsed {
            get {
                return ResourceManager.GetString("CustomEntityPreviewTabWhereUsed", resourceCulture);
            }
        }

        internal static System.Drawing.Icon CustomObjectDefaultIcon {
            get {
                object obj = ResourceManager.GetObject("CustomObjectDefaultIcon", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }

        internal static string CustomObjectDefDeleteConfirmTitleText {
            get {
                return ResourceManager.GetString("CustomObjectDefDeleteConfirmTitleText", resourceCulture);
            }
        }

        internal static string CustomObjectDlg_IconBrowseTitle {
            get {
                return ResourceManager.GetString("CustomObjectDlg_IconBrowseTitle", resourceCulture);
            }
        }

        internal static string CustomObjectDlg_IconFilter {
            get {
                return ResourceManager.GetString("CustomObjectDlg_IconFilter", resourceCulture);
            }
        }

        internal static string CustomObjectEditChangeNotice {
            get {
                return ResourceManager.GetString("CustomObjectEditChangeNotice", resourceCulture);
            }
        }

        internal static string CustomObjectEditDefaultIconPathText {
            get {
                return ResourceManager.GetString("CustomObjectEditDefaultIconPathText", resourceCulture);
            }
        }

        internal static string CustomObjectEditDlgTitle {
            get {
                return ResourceManager.GetString("CustomObjectEditDlgTitle", resourceCulture);
            }
        }

        internal static string CustomObjectEditInvalidIcon {
            get {
                return ResourceManager.GetString("CustomObjectEditInvalidIcon", resourceCulture);
            }
        }

        internal static string CustomObjectEditKeepIcon {
            get {
                return ResourceManager.GetString("CustomObjectEditKeepIcon", resourceCulture);
            }
        }

        internal static string CustomObjectEditNeedValue {
            get {
                return ResourceManager.GetString("CustomObjectEditNeedValue", resourceCulture);
            }
        }

        internal static string CustomObjectRestartNotice {
            get {
                return ResourceManager.GetString("CustomObjectRestartNotice", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap CustomObjects_32 {
            get {
                object obj = ResourceManager.GetObject("CustomObjects_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string CustomObjectWarningDialogTitle {
            get {
                return ResourceManager.GetString("CustomObjectWarningDialogTitle", resourceCulture);
            }
        }
        
        internal static string DefinitionCopyFormat {
            get {
                return ResourceManager.GetString("DefinitionCopyFormat", resourceCulture);
            }
        }

        internal static string DefinitionDeleteRestriction_InUse {
            get {
                return ResourceManager.GetString("DefinitionDeleteRestriction_InUse", resourceCulture);
            }
        }

        internal static string definitionInfoControlColumnCaptionDescription {
            get {
                return ResourceManager.GetString("definitionInfoControlColumnCaptionDescription", resourceCulture);
            }
        }

        internal static string definitionInfoControlColumnCaptionName {
            get {
                return ResourceManager.GetString("definitionInfoControlColumnCaptionName", resourceCulture);
            }
        }
        
        internal static string DefinitionNameFormat {
            get {
                return ResourceManager.GetString("DefinitionNameFormat", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap Defualt_16 {
            get {
                object obj = ResourceManager.GetObject("Defualt_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string DeleteCommand_DeleteMessage_2 {
            get {
                return ResourceManager.GetString("DeleteCommand_DeleteMessage_2", resourceCulture);
            }
        }

        internal static string deleteLinkCaption {
            get {
                return ResourceManager.GetString("deleteLinkCaption", resourceCulture);
            }
        }

        internal static string deleteLinkPrompt {
            get {
                return ResourceManager.GetString("deleteLinkPrompt", resourceCulture);
            }
        }

        internal static string DeleteMulti {
            get {
                return ResourceManager.GetString("DeleteMulti", resourceCulture);
            }
        }

        internal static string deleteMultiLinkPrompt {
            get {
                return ResourceManager.GetString("deleteMultiLinkPrompt", resourceCulture);
            }
        }

        internal static string DeleteMultiVOError {
            get {
                return ResourceManager.GetString("DeleteMultiVOError", resourceCulture);
            }
        }
        
        internal static string DeleteRevision_Confirm_Message {
            get {
                return ResourceManager.GetString("DeleteRevision_Confirm_Message", resourceCulture);
            }
        }
        
        internal static string DeleteRevision_Confirm_Title {
            get {
                return ResourceManager.GetString("DeleteRevision_Confirm_Title", resourceCulture);
            }
        }

        internal static string DeleteRevisionRestriction_BodyInfo {
            get {
                return ResourceManager.GetString("DeleteRevisionRestriction_BodyInfo", resourceCulture);
            }
        }

        internal static string DeleteRevisionRestriction_Title {
            get {
                return ResourceManager.GetString("DeleteRevisionRestriction_Title", resourceCulture);
            }
        }

        internal static string DeleteRevisionRestrictionCode_1 {
            get {
                return ResourceManager.GetString("DeleteRevisionRestrictionCode_1", resourceCulture);
            }
        }

        internal static string DeleteRevisionRestrictionCode_2 {
            get {
                return ResourceManager.GetString("DeleteRevisionRestrictionCode_2", resourceCulture);
            }
        }

        internal static string DeleteRevisionRestrictionCode_3 {
            get {
                return ResourceManager.GetString("DeleteRevisionRestrictionCode_3", resourceCulture);
            }
        }

        internal static string DeleteSchemeFormatInUseError {
            get {
                return ResourceManager.GetString("DeleteSchemeFormatInUseError", resourceCulture);
            }
        }

        internal static string DeleteSchemeFormatInUseErrorTitle {
            get {
                return ResourceManager.GetString("DeleteSchemeFormatInUseErrorTitle", resourceCulture);
            }
        }

        internal static string DeleteSchemeFormatMessageBoxTitle {
            get {
                return ResourceManager.GetString("DeleteSchemeFormatMessageBoxTitle", resourceCulture);
            }
        }

        internal static string DeleteSchemeFormatQuestion {
            get {
                return ResourceManager.GetString("DeleteSchemeFormatQuestion", resourceCulture);
            }
        }

        internal static string DeleteStateRestriction5004 {
            get {
                return ResourceManager.GetString("DeleteStateRestriction5004", resourceCulture);
            }
        }

        internal static string DesignVisualizationRestriction {
            get {
                return ResourceManager.GetString("DesignVisualizationRestriction", resourceCulture);
            }
        }

        internal static string DialogTitleFormat {
            get {
                return ResourceManager.GetString("DialogTitleFormat", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap DocumentIcon_16 {
            get {
                object obj = ResourceManager.GetObject("DocumentIcon_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string DocumentManagementToolbar_Name {
            get {
                return ResourceManager.GetString("DocumentManagementToolbar_Name", resourceCulture);
            }
        }

        internal static string DuplicateConditionErrorMessage {
            get {
                return ResourceManager.GetString("DuplicateConditionErrorMessage", resourceCulture);
            }
        }

        internal static string DuplicateConditionErrorMessage_Transition {
            get {
                return ResourceManager.GetString("DuplicateConditionErrorMessage_Transition", resourceCulture);
            }
        }

        internal static string DuplicateNameTitle {
            get {
                return ResourceManager.GetString("DuplicateNameTitle", resourceCulture);
            }
        }

        internal static string DuplicateRevisionSchemeNameError {
            get {
                return ResourceManager.GetString("DuplicateRevisionSchemeNameError", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap Edit_16 {
            get {
                object obj = ResourceManager.GetObject("Edit_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string EditLCDefinitionDialog_Caption {
            get {
                return ResourceManager.GetString("EditLCDefinitionDialog_Caption", resourceCulture);
            }
        }

        internal static string editPropertiesAddFolderMenuText {
            get {
                return ResourceManager.GetString("editPropertiesAddFolderMenuText", resourceCulture);
            }
        }

        internal static string EditRevisionSchemeDialogTile {
            get {
                return ResourceManager.GetString("EditRevisionSchemeDialogTile", resourceCulture);
            }
        }

        internal static string EditRevisionSchemeSucessButAssignFailed {
            get {
                return ResourceManager.GetString("EditRevisionSchemeSucessButAssignFailed", resourceCulture);
            }
        }

        internal static string EditRevisionSchemeSucessButAssignFailedTitle {
            get {
                return ResourceManager.GetString("EditRevisionSchemeSucessButAssignFailedTitle", resourceCulture);
            }
        }

        internal static string EditSchemeFormat_List_Caption {
            get {
                return ResourceManager.GetString("EditSchemeFormat_List_Caption", resourceCulture);
            }
        }

        internal static string EditSchemeFormat_NameError_Duplicate {
            get {
                return ResourceManager.GetString("EditSchemeFormat_NameError_Duplicate", resourceCulture);
            }
        }

        internal static string EditSchemeFormat_NameError_Duplicate_Title {
            get {
                return ResourceManager.GetString("EditSchemeFormat_NameError_Duplicate_Title", resourceCulture);
            }
        }

        internal static string EditSchemeFormat_NameError_Empty {
            get {
                return ResourceManager.GetString("EditSchemeFormat_NameError_Empty", resourceCulture);
            }
        }

        internal static string EditSchemeFormat_NameError_Empty_Title {
            get {
                return ResourceManager.GetString("EditSchemeFormat_NameError_Empty_Title", resourceCulture);
            }
        }

        internal static string EditSchemeFormat_OpenFileDlg_Filter {
            get {
                return ResourceManager.GetString("EditSchemeFormat_OpenFileDlg_Filter", resourceCulture);
            }
        }

        internal static string EditSchemeFormat_SequenceError_Duplicate {
            get {
                return ResourceManager.GetString("EditSchemeFormat_SequenceError_Duplicate", resourceCulture);
            }
        }

        internal static string EditSchemeFormat_SequenceError_Empty {
            get {
                return ResourceManager.GetString("EditSchemeFormat_SequenceError_Empty", resourceCulture);
            }
        }

        internal static string EditSchemeFormat_SequenceError_Invalid {
            get {
                return ResourceManager.GetString("EditSchemeFormat_SequenceError_Invalid", resourceCulture);
            }
        }

        internal static string EditSchemeFormatInUseError {
            get {
                return ResourceManager.GetString("EditSchemeFormatInUseError", resourceCulture);
            }
        }

        internal static string EditSchemeFormatInUseErrorTitle {
            get {
                return ResourceManager.GetString("EditSchemeFormatInUseErrorTitle", resourceCulture);
            }
        }

        internal static string EditTransition_CriteriaPrompt {
            get {
                return ResourceManager.GetString("EditTransition_CriteriaPrompt", resourceCulture);
            }
        }

        internal static string EditTransition_PropertyComplience {
            get {
                return ResourceManager.GetString("EditTransition_PropertyComplience", resourceCulture);
            }
        }

        internal static string EditTransitionDialogName {
            get {
                return ResourceManager.GetString("EditTransitionDialogName", resourceCulture);
            }
        }

        internal static string EmptyName {
            get {
                return ResourceManager.GetString("EmptyName", resourceCulture);
            }
        }

        internal static string EmptyRevisionSchemeNameError {
            get {
                return ResourceManager.GetString("EmptyRevisionSchemeNameError", resourceCulture);
            }
        }

        internal static string EmptyRevisionSchemeNameErrorTitle {
            get {
                return ResourceManager.GetString("EmptyRevisionSchemeNameErrorTitle", resourceCulture);
            }
        }

        internal static string EntityClassCategoriesFilter {
            get {
                return ResourceManager.GetString("EntityClassCategoriesFilter", resourceCulture);
            }
        }

        internal static string EntityClassRulesFilter {
            get {
                return ResourceManager.GetString("EntityClassRulesFilter", resourceCulture);
            }
        }

        internal static string entityRequestContextMenuItemCheck {
            get {
                return ResourceManager.GetString("entityRequestContextMenuItemCheck", resourceCulture);
            }
        }

        internal static string entityRequestContextMenuItemCheckAll {
            get {
                return ResourceManager.GetString("entityRequestContextMenuItemCheckAll", resourceCulture);
            }
        }

        internal static string entityRequestContextMenuItemCollapseAll {
            get {
                return ResourceManager.GetString("entityRequestContextMenuItemCollapseAll", resourceCulture);
            }
        }

        internal static string entityRequestContextMenuItemExpandAll {
            get {
                return ResourceManager.GetString("entityRequestContextMenuItemExpandAll", resourceCulture);
            }
        }

        internal static string entityRequestContextMenuItemUncheck {
            get {
                return ResourceManager.GetString("entityRequestContextMenuItemUncheck", resourceCulture);
            }
        }

        internal static string entityRequestContextMenuItemUncheckAll {
            get {
                return ResourceManager.GetString("entityRequestContextMenuItemUncheckAll", resourceCulture);
            }
        }

        internal static string EntityTypeAll {
            get {
                return ResourceManager.GetString("EntityTypeAll", resourceCulture);
            }
        }

        internal static string EntityTypeCustomEntities {
            get {
                return ResourceManager.GetString("EntityTypeCustomEntities", resourceCulture);
            }
        }

        internal static string EntityTypeFiles {
            get {
                return ResourceManager.GetString("EntityTypeFiles", resourceCulture);
            }
        }

        internal static string EntityTypeFolders {
            get {
                return ResourceManager.GetString("EntityTypeFolders", resourceCulture);
            }
        }

        internal static string EntityTypeItems {
            get {
                return ResourceManager.GetString("EntityTypeItems", resourceCulture);
            }
        }

        internal static string ErrorPropulateFolderViewTitle {
            get {
                return ResourceManager.GetString("ErrorPropulateFolderViewTitle", resourceCulture);
            }
        }

        internal static string fileCheckedOutMessage {
            get {
                return ResourceManager.GetString("fileCheckedOutMessage", resourceCulture);
            }
        }

        internal static string fileIsInaccessible {
            get {
                return ResourceManager.GetString("fileIsInaccessible", resourceCulture);
            }
        }

        internal static string FileNameColumnName {
            get {
                return ResourceManager.GetString("FileNameColumnName", resourceCulture);
            }
        }

        internal static string fileNotLatestMessage {
            get {
                return ResourceManager.GetString("fileNotLatestMessage", resourceCulture);
            }
        }

        internal static string FilePreviewTabUses {
            get {
                return ResourceManager.GetString("FilePreviewTabUses", resourceCulture);
            }
        }

        internal static string FilePreviewTabWhereUsed {
            get {
                return ResourceManager.GetString("FilePreviewTabWhereUsed", resourceCulture);
            }
        }

        internal static string FileRelationshipGrid_Inaccessible {
            get {
                return ResourceManager.GetString("FileRelationshipGrid_Inaccessible", resourceCulture);
            }
        }

        internal static string FileRollbackError_AttachedToItem {
            get {
                return ResourceManager.GetString("FileRollbackError_AttachedToItem", resourceCulture);
            }
        }

        internal static string FileRollbackError_CheckedOut {
            get {
                return ResourceManager.GetString("FileRollbackError_CheckedOut", resourceCulture);
            }
        }

        internal static string FileRollbackError_DependentParent {
            get {
                return ResourceManager.GetString("FileRollbackError_DependentParent", resourceCulture);
            }
        }

        internal static string FileRollbackError_InvalidTargetRollbackLifecycleState {
            get {
                return ResourceManager.GetString("FileRollbackError_InvalidTargetRollbackLifecycleState", resourceCulture);
            }
        }

        internal static string FileRollbackError_Label {
            get {
                return ResourceManager.GetString("FileRollbackError_Label", resourceCulture);
            }
        }

        internal static string FileRollbackError_LatestVersion {
            get {
                return ResourceManager.GetString("FileRollbackError_LatestVersion", resourceCulture);
            }
        }

        internal static string FileRollbackError_LinkedToItem {
            get {
                return ResourceManager.GetString("FileRollbackError_LinkedToItem", resourceCulture);
            }
        }

        internal static string FileRollbackError_Locked {
            get {
                return ResourceManager.GetString("FileRollbackError_Locked", resourceCulture);
            }
        }

        internal static string FileRollbackError_NullRevision {
            get {
                return ResourceManager.GetString("FileRollbackError_NullRevision", resourceCulture);
            }
        }

        internal static string FileRollbackLifecycleFailed {
            get {
                return ResourceManager.GetString("FileRollbackLifecycleFailed", resourceCulture);
            }
        }

        internal static string FileRollbackLifecycleFailedReasons {
            get {
                return ResourceManager.GetString("FileRollbackLifecycleFailedReasons", resourceCulture);
            }
        }

        internal static string folderColumnName {
            get {
                return ResourceManager.GetString("folderColumnName", resourceCulture);
            }
        }

        internal static string FolderReportsIncludeChildrenLabel {
            get {
                return ResourceManager.GetString("FolderReportsIncludeChildrenLabel", resourceCulture);
            }
        }

        internal static string FolderReportsIncludeDependentsLabel {
            get {
                return ResourceManager.GetString("FolderReportsIncludeDependentsLabel", resourceCulture);
            }
        }

        internal static string FolderReportsIncludeLinksLabel {
            get {
                return ResourceManager.GetString("FolderReportsIncludeLinksLabel", resourceCulture);
            }
        }

        internal static string folderReportsSelectTemplatePrompt {
            get {
                return ResourceManager.GetString("folderReportsSelectTemplatePrompt", resourceCulture);
            }
        }

        internal static string folderReportTabException {
            get {
                return ResourceManager.GetString("folderReportTabException", resourceCulture);
            }
        }

        internal static string getCheckOutContext_checkOut {
            get {
                return ResourceManager.GetString("getCheckOutContext_checkOut", resourceCulture);
            }
        }

        internal static string IDS_Error_Description_AssociatedFileLinkNotUpToDate {
            get {
                return ResourceManager.GetString("IDS_Error_Description_AssociatedFileLinkNotUpToDate", resourceCulture);
            }
        }

        internal static string IDS_Error_Description_CannotPassCriteria {
            get {
                return ResourceManager.GetString("IDS_Error_Description_CannotPassCriteria", resourceCulture);
            }
        }

        internal static string IDS_Error_Description_ChildFileIsObsolete {
            get {
                return ResourceManager.GetString("IDS_Error_Description_ChildFileIsObsolete", resourceCulture);
            }
        }

        internal static string IDS_Error_Description_ChildFolderIsObsolete {
            get {
                return ResourceManager.GetString("IDS_Error_Description_ChildFolderIsObsolete", resourceCulture);
            }
        }

        internal static string IDS_Error_Description_ChildItemHasNotBeenReleased {
            get {
                return ResourceManager.GetString("IDS_Error_Description_ChildItemHasNotBeenReleased", resourceCulture);
            }
        }

        internal static string IDS_Error_Description_ChildItemIsObsolete {
            get {
                return ResourceManager.GetString("IDS_Error_Description_ChildItemIsObsolete", resourceCulture);
            }
        }

        internal static string IDS_Error_Description_ChildItemNotReleased {
            get {
                return ResourceManager.GetString("IDS_Error_Description_ChildItemNotReleased", resourceCulture);
            }
        }

        internal static string IDS_Error_Description_ChildStateNotSync {
            get {
                return ResourceManager.GetString("IDS_Error_Description_ChildStateNotSync", resourceCulture);
            }
        }

        internal static string IDS_Error_Description_FileCheckedOut {
            get {
                return ResourceManager.GetString("IDS_Error_Description_FileCheckedOut", resourceCulture);
            }
        }

        internal static string IDS_Error_Description_FileManualLifecycleStateChangeNotAllowed {
            get {
                return ResourceManager.GetString("IDS_Error_Description_FileManualLifecycleStateChangeNotAllowed", resourceCulture);
            }
        }

        internal static string IDS_Error_Description_FileNotCheckedOut {
            get {
                return ResourceManager.GetString("IDS_Error_Description_FileNotCheckedOut", resourceCulture);
            }
        }

        internal static string IDS_Error_Description_FolderNotReleased {
            get {
                return ResourceManager.GetString("IDS_Error_Description_FolderNotReleased", resourceCulture);
            }
        }

        internal static string IDS_Error_Description_LinkToCustomEntityNotReleased {
            get {
                return ResourceManager.GetString("IDS_Error_Description_LinkToCustomEntityNotReleased", resourceCulture);
            }
        }

        internal static string IDS_Error_Description_LinkToFileNotReleased {
            get {
                return ResourceManager.GetString("IDS_Error_Description_LinkToFileNotReleased", resourceCulture);
            }
        }

        internal static string IDS_Error_Description_LinkToFolderNotReleased {
            get {
                return ResourceManager.GetString("IDS_Error_Description_LinkToFolderNotReleased", resourceCulture);
            }
        }

        internal static string IDS_Error_Description_LinkToItemNotReleased {
            get {
                return ResourceManager.GetString("IDS_Error_Description_LinkToItemNotReleased", resourceCulture);
            }
        }

        internal static string IDS_Error_Description_PeerReview {
            get {
                return ResourceManager.GetString("IDS_Error_Description_PeerReview", resourceCulture);
            }
        }

        internal static string IDS_Error_Description_RelatedItemIsNotReleased {
            get {
                return ResourceManager.GetString("IDS_Error_Description_RelatedItemIsNotReleased", resourceCulture);
            }
        }

        internal static string IDS_Error_Description_RevisionNumberUsedUp {
            get {
                return ResourceManager.GetString("IDS_Error_Description_RevisionNumberUsedUp", resourceCulture);
            }
        }

        internal static string IDS_Error_Description_StateTransitionDenied {
            get {
                return ResourceManager.GetString("IDS_Error_Description_StateTransitionDenied", resourceCulture);
            }
        }

        internal static string IDS_JOB_ALL_FILEDS {
            get {
                return ResourceManager.GetString("IDS_JOB_ALL_FILEDS", resourceCulture);
            }
        }

        internal static string IDS_JOB_ALL_FILEPROPERTIES {
            get {
                return ResourceManager.GetString("IDS_JOB_ALL_FILEPROPERTIES", resourceCulture);
            }
        }
        
        internal static string IDS_PR_FILE_CONTROLLED_BY_CO {
            get {
                return ResourceManager.GetString("IDS_PR_FILE_CONTROLLED_BY_CO", resourceCulture);
            }
        }
        
        internal static string IDS_PR_FILE_NOT_CONTROLLED_BY_THIS_CO {
            get {
                return ResourceManager.GetString("IDS_PR_FILE_NOT_CONTROLLED_BY_THIS_CO", resourceCulture);
            }
        }
        
        internal static string IDS_UPDATERT_RESTRICTIONDLG_LISTTEXT {
            get {
                return ResourceManager.GetString("IDS_UPDATERT_RESTRICTIONDLG_LISTTEXT", resourceCulture);
            }
        }
        
        internal static string IDS_UPDATERT_RESTRICTIONDLG_TITLE {
            get {
                return ResourceManager.GetString("IDS_UPDATERT_RESTRICTIONDLG_TITLE", resourceCulture);
            }
        }
        
        internal static string IDS_UPDATERTQ_ERRORDLG_JOBDISABLE_TEXT {
            get {
                return ResourceManager.GetString("IDS_UPDATERTQ_ERRORDLG_JOBDISABLE_TEXT", resourceCulture);
            }
        }
        
        internal static string IDS_UPDATERTQ_ERRORDLG_JOBDISABLE_TITLE {
            get {
                return ResourceManager.GetString("IDS_UPDATERTQ_ERRORDLG_JOBDISABLE_TITLE", resourceCulture);
            }
        }
        
        internal static string IDS_UPDATERTQ_RESTRICTIONDLG_INFOTEXTP {
            get {
                return ResourceManager.GetString("IDS_UPDATERTQ_RESTRICTIONDLG_INFOTEXTP", resourceCulture);
            }
        }
        
        internal static string IDS_UPDATERTQ_RESTRICTIONDLG_INFOTEXTS {
            get {
                return ResourceManager.GetString("IDS_UPDATERTQ_RESTRICTIONDLG_INFOTEXTS", resourceCulture);
            }
        }
        
        internal static string IDS_UPDATERTQ_RESTRICTIONDLG_LISTTEXT {
            get {
                return ResourceManager.GetString("IDS_UPDATERTQ_RESTRICTIONDLG_LISTTEXT", resourceCulture);
            }
        }
        
        internal static string IDS_UPDATERTQ_RESTRICTIONDLG_TITLE {
            get {
                return ResourceManager.GetString("IDS_UPDATERTQ_RESTRICTIONDLG_TITLE", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap ImportRevision_16 {
            get {
                object obj = ResourceManager.GetObject("ImportRevision_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string ImportRevisionSchemeErrorTitle {
            get {
                return ResourceManager.GetString("ImportRevisionSchemeErrorTitle", resourceCulture);
            }
        }

        internal static string ImportRevisionSchemeSequenceIsNull {
            get {
                return ResourceManager.GetString("ImportRevisionSchemeSequenceIsNull", resourceCulture);
            }
        }

        internal static string ImportRevisionSchemeSequenceIsNullTitle {
            get {
                return ResourceManager.GetString("ImportRevisionSchemeSequenceIsNullTitle", resourceCulture);
            }
        }

        internal static string ImportSchemeFormatErrorTitle {
            get {
                return ResourceManager.GetString("ImportSchemeFormatErrorTitle", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap InaccessibleFile_16 {
            get {
                object obj = ResourceManager.GetObject("InaccessibleFile_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string IncompatibleRevisionSequenceError {
            get {
                return ResourceManager.GetString("IncompatibleRevisionSequenceError", resourceCulture);
            }
        }

        internal static string IncompatibleRevisionSequenceErrorTitle {
            get {
                return ResourceManager.GetString("IncompatibleRevisionSequenceErrorTitle", resourceCulture);
            }
        }

        internal static string IncompleteLCDefinitionTitle {
            get {
                return ResourceManager.GetString("IncompleteLCDefinitionTitle", resourceCulture);
            }
        }

        internal static string IncompleteLCDefWarning {
            get {
                return ResourceManager.GetString("IncompleteLCDefWarning", resourceCulture);
            }
        }

        internal static string InfoObsoleteState {
            get {
                return ResourceManager.GetString("InfoObsoleteState", resourceCulture);
            }
        }

        internal static string InfoReleasedState {
            get {
                return ResourceManager.GetString("InfoReleasedState", resourceCulture);
            }
        }

        internal static string InvalidCharactersError {
            get {
                return ResourceManager.GetString("InvalidCharactersError", resourceCulture);
            }
        }

        internal static string InvalidCharactersTitle {
            get {
                return ResourceManager.GetString("InvalidCharactersTitle", resourceCulture);
            }
        }

        internal static string InvalidValueTitle {
            get {
                return ResourceManager.GetString("InvalidValueTitle", resourceCulture);
            }
        }

        internal static string ItemFileActionAttachments {
            get {
                return ResourceManager.GetString("ItemFileActionAttachments", resourceCulture);
            }
        }

        internal static string ItemFileActionDesignDocuments {
            get {
                return ResourceManager.GetString("ItemFileActionDesignDocuments", resourceCulture);
            }
        }

        internal static string ItemFileActionPrimaryComponents {
            get {
                return ResourceManager.GetString("ItemFileActionPrimaryComponents", resourceCulture);
            }
        }

        internal static string ItemFileActionPrimarySubcomponents {
            get {
                return ResourceManager.GetString("ItemFileActionPrimarySubcomponents", resourceCulture);
            }
        }

        internal static string ItemFileActionSecondaryComponents {
            get {
                return ResourceManager.GetString("ItemFileActionSecondaryComponents", resourceCulture);
            }
        }

        internal static string ItemFileActionSecondarySubcomponents {
            get {
                return ResourceManager.GetString("ItemFileActionSecondarySubcomponents", resourceCulture);
            }
        }

        internal static string ItemFileActionStandardComponents {
            get {
                return ResourceManager.GetString("ItemFileActionStandardComponents", resourceCulture);
            }
        }

        internal static string ItemNotFoundOnServer {
            get {
                return ResourceManager.GetString("ItemNotFoundOnServer", resourceCulture);
            }
        }

        internal static string itemsLostFromSelectionSet {
            get {
                return ResourceManager.GetString("itemsLostFromSelectionSet", resourceCulture);
            }
        }

        internal static string jobPropertyNameDescription {
            get {
                return ResourceManager.GetString("jobPropertyNameDescription", resourceCulture);
            }
        }

        internal static string jobPropertyNameId {
            get {
                return ResourceManager.GetString("jobPropertyNameId", resourceCulture);
            }
        }

        internal static string jobPropertyNameJobProcessor {
            get {
                return ResourceManager.GetString("jobPropertyNameJobProcessor", resourceCulture);
            }
        }

        internal static string jobPropertyNameResult {
            get {
                return ResourceManager.GetString("jobPropertyNameResult", resourceCulture);
            }
        }

        internal static string jobPropertyNameStartedProcessing {
            get {
                return ResourceManager.GetString("jobPropertyNameStartedProcessing", resourceCulture);
            }
        }

        internal static string jobPropertyNameStatus {
            get {
                return ResourceManager.GetString("jobPropertyNameStatus", resourceCulture);
            }
        }

        internal static string jobPropertyNameSubmitted {
            get {
                return ResourceManager.GetString("jobPropertyNameSubmitted", resourceCulture);
            }
        }

        internal static string jobPropertyNameSubmittedBy {
            get {
                return ResourceManager.GetString("jobPropertyNameSubmittedBy", resourceCulture);
            }
        }

        internal static string jobPropertyNameType {
            get {
                return ResourceManager.GetString("jobPropertyNameType", resourceCulture);
            }
        }
        
        internal static string jobPropertyNameVault {
            get {
                return ResourceManager.GetString("jobPropertyNameVault", resourceCulture);
            }
        }
        
        internal static string jobPropertyPriorityId {
            get {
                return ResourceManager.GetString("jobPropertyPriorityId", resourceCulture);
            }
        }
        
        internal static string JobQueueDialogFilterError {
            get {
                return ResourceManager.GetString("JobQueueDialogFilterError", resourceCulture);
            }
        }
        
        internal static string JobQueueDialogFilterPending {
            get {
                return ResourceManager.GetString("JobQueueDialogFilterPending", resourceCulture);
            }
        }
        
        internal static string JobQueueDialogFilterProcessing {
            get {
                return ResourceManager.GetString("JobQueueDialogFilterProcessing", resourceCulture);
            }
        }
        
        internal static string JobQueueRemoveWarning {
            get {
                return ResourceManager.GetString("JobQueueRemoveWarning", resourceCulture);
            }
        }
        
        internal static string JobQueueResetToQueueWarning {
            get {
                return ResourceManager.GetString("JobQueueResetToQueueWarning", resourceCulture);
            }
        }
        
        internal static string JobQueueReSubmitWarning {
            get {
                return ResourceManager.GetString("JobQueueReSubmitWarning", resourceCulture);
            }
        }
        
        internal static string JobQueueStatusBarCaption {
            get {
                return ResourceManager.GetString("JobQueueStatusBarCaption", resourceCulture);
            }
        }
        
        internal static string JobQueueWarningCaption {
            get {
                return ResourceManager.GetString("JobQueueWarningCaption", resourceCulture);
            }
        }
        
        internal static string Latest {
            get {
                return ResourceManager.GetString("Latest", resourceCulture);
            }
        }
        
        internal static string LCDefAssignedToCategoryText {
            get {
                return ResourceManager.GetString("LCDefAssignedToCategoryText", resourceCulture);
            }
        }
        
        internal static string LCDefDeleteConfirmInfoText {
            get {
                return ResourceManager.GetString("LCDefDeleteConfirmInfoText", resourceCulture);
            }
        }

        internal static string LCDefDeleteConfirmTitleText {
            get {
                return ResourceManager.GetString("LCDefDeleteConfirmTitleText", resourceCulture);
            }
        }
        
        internal static string LCDefDeleteErrorInfoText {
            get {
                return ResourceManager.GetString("LCDefDeleteErrorInfoText", resourceCulture);
            }
        }

        internal static string LCDefDeleteErrorListText {
            get {
                return ResourceManager.GetString("LCDefDeleteErrorListText", resourceCulture);
            }
        }

        internal static string LCDefDeleteRestriction_AsDefault {
            get {
                return ResourceManager.GetString("LCDefDeleteRestriction_AsDefault", resourceCulture);
            }
        }
        
        internal static string LCDefDeleteRestrictionTitleString {
            get {
                return ResourceManager.GetString("LCDefDeleteRestrictionTitleString", resourceCulture);
            }
        }
        
        internal static string LcDefDeleteWarningInfoText {
            get {
                return ResourceManager.GetString("LcDefDeleteWarningInfoText", resourceCulture);
            }
        }
        
        internal static string LcDefDeleteWarningListText {
            get {
                return ResourceManager.GetString("LcDefDeleteWarningListText", resourceCulture);
            }
        }
        
        internal static string LcDefDeleteWarningQuestionText {
            get {
                return ResourceManager.GetString("LcDefDeleteWarningQuestionText", resourceCulture);
            }
        }

        internal static string LcDefDeleteWarningTitleText {
            get {
                return ResourceManager.GetString("LcDefDeleteWarningTitleText", resourceCulture);
            }
        }

        internal static string LCDefTransitionSecurity1 {
            get {
                return ResourceManager.GetString("LCDefTransitionSecurity1", resourceCulture);
            }
        }
        
        internal static string LCDefTransitionSecurity2 {
            get {
                return ResourceManager.GetString("LCDefTransitionSecurity2", resourceCulture);
            }
        }
        
        internal static string LCDefTransitionSecurity3 {
            get {
                return ResourceManager.GetString("LCDefTransitionSecurity3", resourceCulture);
            }
        }

        internal static string LCStatesDeleteRestrictionInfoText {
            get {
                return ResourceManager.GetString("LCStatesDeleteRestrictionInfoText", resourceCulture);
            }
        }
        
        internal static string leasedUntilColumnName {
            get {
                return ResourceManager.GetString("leasedUntilColumnName", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap LeftArrow_16 {
            get {
                object obj = ResourceManager.GetObject("LeftArrow_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Lifecycle_16 {
            get {
                object obj = ResourceManager.GetObject("Lifecycle_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Lifecycle_32 {
            get {
                object obj = ResourceManager.GetObject("Lifecycle_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string LifecycleRelationshipUtil_DefColumnName {
            get {
                return ResourceManager.GetString("LifecycleRelationshipUtil_DefColumnName", resourceCulture);
            }
        }

        internal static string LifecycleRelationshipUtil_StateColumnName {
            get {
                return ResourceManager.GetString("LifecycleRelationshipUtil_StateColumnName", resourceCulture);
            }
        }

        internal static string LifecycleStateColumnName {
            get {
                return ResourceManager.GetString("LifecycleStateColumnName", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap ListView_16 {
            get {
                object obj = ResourceManager.GetObject("ListView_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string localTemplatePath {
            get {
                return ResourceManager.GetString("localTemplatePath", resourceCulture);
            }
        }
        
        internal static string manualAttachments {
            get {
                return ResourceManager.GetString("manualAttachments", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap MappingStatusSlave_16 {
            get {
                object obj = ResourceManager.GetObject("MappingStatusSlave_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string MaximumThresholdExceedRestriction {
            get {
                return ResourceManager.GetString("MaximumThresholdExceedRestriction", resourceCulture);
            }
        }

        internal static string MaximumThresholdExceedRestriction_AffectObjects {
            get {
                return ResourceManager.GetString("MaximumThresholdExceedRestriction_AffectObjects", resourceCulture);
            }
        }

        internal static string NameNotUnique {
            get {
                return ResourceManager.GetString("NameNotUnique", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap New_16 {
            get {
                object obj = ResourceManager.GetObject("New_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string NewCustomObjectDefinitionName {
            get {
                return ResourceManager.GetString("NewCustomObjectDefinitionName", resourceCulture);
            }
        }

        internal static string NewLifecycleDefinitionName {
            get {
                return ResourceManager.GetString("NewLifecycleDefinitionName", resourceCulture);
            }
        }

        internal static string NewRevisionDefinitionName {
            get {
                return ResourceManager.GetString("NewRevisionDefinitionName", resourceCulture);
            }
        }

        internal static string NewStateTempName {
            get {
                return ResourceManager.GetString("NewStateTempName", resourceCulture);
            }
        }

        internal static string NoMembersFolderFiles {
            get {
                return ResourceManager.GetString("NoMembersFolderFiles", resourceCulture);
            }
        }

        internal static string NoMembersItemRelatedFiles {
            get {
                return ResourceManager.GetString("NoMembersItemRelatedFiles", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap Non_Released_16 {
            get {
                object obj = ResourceManager.GetObject("Non_Released_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string noneDefinitionDisplayname {
            get {
                return ResourceManager.GetString("noneDefinitionDisplayname", resourceCulture);
            }
        }

        internal static string NonReleasedBiasedOption {
            get {
                return ResourceManager.GetString("NonReleasedBiasedOption", resourceCulture);
            }
        }

        internal static string NonReleasedBiasedToolTip {
            get {
                return ResourceManager.GetString("NonReleasedBiasedToolTip", resourceCulture);
            }
        }

        internal static string NoStateBasedSecurityTip {
            get {
                return ResourceManager.GetString("NoStateBasedSecurityTip", resourceCulture);
            }
        }

        internal static string NullRevisionLabel {
            get {
                return ResourceManager.GetString("NullRevisionLabel", resourceCulture);
            }
        }

        internal static string ObjectCloakedMessage {
            get {
                return ResourceManager.GetString("ObjectCloakedMessage", resourceCulture);
            }
        }
        
        internal static string OutDatedDialogCancel {
            get {
                return ResourceManager.GetString("OutDatedDialogCancel", resourceCulture);
            }
        }

        internal static string OutDatedDialogContinue {
            get {
                return ResourceManager.GetString("OutDatedDialogContinue", resourceCulture);
            }
        }

        internal static string OutOfDateVizCopyMenuItem {
            get {
                return ResourceManager.GetString("OutOfDateVizCopyMenuItem", resourceCulture);
            }
        }

        internal static string OutOfDateVizRelationsControl_Tooltip_DesignView {
            get {
                return ResourceManager.GetString("OutOfDateVizRelationsControl_Tooltip_DesignView", resourceCulture);
            }
        }

        internal static string OutOfDateVizRelationsControl_Tooltip_ListView {
            get {
                return ResourceManager.GetString("OutOfDateVizRelationsControl_Tooltip_ListView", resourceCulture);
            }
        }

        internal static string ownerColumnName {
            get {
                return ResourceManager.GetString("ownerColumnName", resourceCulture);
            }
        }

        internal static string ParseSequence_InvalidSequenceValuesErrorMessage {
            get {
                return ResourceManager.GetString("ParseSequence_InvalidSequenceValuesErrorMessage", resourceCulture);
            }
        }

        internal static string ParseSequence_NoneSequenceVaulesErrorMessage {
            get {
                return ResourceManager.GetString("ParseSequence_NoneSequenceVaulesErrorMessage", resourceCulture);
            }
        }

        internal static string ParseSequence_SequenceValuesDuplicateErrorMessage {
            get {
                return ResourceManager.GetString("ParseSequence_SequenceValuesDuplicateErrorMessage", resourceCulture);
            }
        }

        internal static string PeerReview_DefaultRuleName {
            get {
                return ResourceManager.GetString("PeerReview_DefaultRuleName", resourceCulture);
            }
        }

        internal static string PeerReview_ERROR_DUPLICATE {
            get {
                return ResourceManager.GetString("PeerReview_ERROR_DUPLICATE", resourceCulture);
            }
        }

        internal static string PeerReview_ERROR_EMPTYNAME {
            get {
                return ResourceManager.GetString("PeerReview_ERROR_EMPTYNAME", resourceCulture);
            }
        }

        internal static string PeerReview_FeatureToolTipDescription {
            get {
                return ResourceManager.GetString("PeerReview_FeatureToolTipDescription", resourceCulture);
            }
        }

        internal static string PeerReview_HelpLinkText {
            get {
                return ResourceManager.GetString("PeerReview_HelpLinkText", resourceCulture);
            }
        }

        internal static string PendingStateToolTip {
            get {
                return ResourceManager.GetString("PendingStateToolTip", resourceCulture);
            }
        }

        internal static string popUpMessage_intransitableObjects {
            get {
                return ResourceManager.GetString("popUpMessage_intransitableObjects", resourceCulture);
            }
        }

        internal static string previewFileVersionNum {
            get {
                return ResourceManager.GetString("previewFileVersionNum", resourceCulture);
            }
        }

        internal static string promptDialogCaption {
            get {
                return ResourceManager.GetString("promptDialogCaption", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap PropertyComplianceError_16 {
            get {
                object obj = ResourceManager.GetObject("PropertyComplianceError_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap PropertyCompliantPending_16 {
            get {
                object obj = ResourceManager.GetObject("PropertyCompliantPending_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap PropertyTypeGeneral_16 {
            get {
                object obj = ResourceManager.GetObject("PropertyTypeGeneral_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap PropertyTypeUserDefined_16 {
            get {
                object obj = ResourceManager.GetObject("PropertyTypeUserDefined_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string PropSelectionDialog_DisplayName {
            get {
                return ResourceManager.GetString("PropSelectionDialog_DisplayName", resourceCulture);
            }
        }

        internal static string purgeRestrictionAll {
            get {
                return ResourceManager.GetString("purgeRestrictionAll", resourceCulture);
            }
        }

        internal static string purgeRestrictionFirstAndLast {
            get {
                return ResourceManager.GetString("purgeRestrictionFirstAndLast", resourceCulture);
            }
        }

        internal static string purgeRestrictionLast {
            get {
                return ResourceManager.GetString("purgeRestrictionLast", resourceCulture);
            }
        }

        internal static string purgeRestrictionNone {
            get {
                return ResourceManager.GetString("purgeRestrictionNone", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap Released_16 {
            get {
                object obj = ResourceManager.GetObject("Released_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string ReleasedBiasedOption {
            get {
                return ResourceManager.GetString("ReleasedBiasedOption", resourceCulture);
            }
        }

        internal static string ReleasedBiasedToolTip {
            get {
                return ResourceManager.GetString("ReleasedBiasedToolTip", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap Remove_16 {
            get {
                object obj = ResourceManager.GetObject("Remove_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string RemoveBOMRow_Prompt_Command {
            get {
                return ResourceManager.GetString("RemoveBOMRow_Prompt_Command", resourceCulture);
            }
        }

        internal static string RemoveBOMRow_Prompt_Content {
            get {
                return ResourceManager.GetString("RemoveBOMRow_Prompt_Content", resourceCulture);
            }
        }

        internal static string RemoveStateCommandText {
            get {
                return ResourceManager.GetString("RemoveStateCommandText", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap Report_16 {
            get {
                object obj = ResourceManager.GetObject("Report_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string ReportsTabCaption {
            get {
                return ResourceManager.GetString("ReportsTabCaption", resourceCulture);
            }
        }

        internal static string reportTemplateFilter {
            get {
                return ResourceManager.GetString("reportTemplateFilter", resourceCulture);
            }
        }

        internal static string reportTemplateFilterReg {
            get {
                return ResourceManager.GetString("reportTemplateFilterReg", resourceCulture);
            }
        }
        
        internal static string RestrictedToCOMultipleFiles {
            get {
                return ResourceManager.GetString("RestrictedToCOMultipleFiles", resourceCulture);
            }
        }

        internal static string restrictionDialogMessage_IntransitableCustomEntities {
            get {
                return ResourceManager.GetString("restrictionDialogMessage_IntransitableCustomEntities", resourceCulture);
            }
        }
        
        internal static string restrictionDialogMessage_IntransitableFiles {
            get {
                return ResourceManager.GetString("restrictionDialogMessage_IntransitableFiles", resourceCulture);
            }
        }
        
        internal static string restrictionDialogMessage_IntransitableFolders {
            get {
                return ResourceManager.GetString("restrictionDialogMessage_IntransitableFolders", resourceCulture);
            }
        }
        
        internal static string RestrictionFolderLocked {
            get {
                return ResourceManager.GetString("RestrictionFolderLocked", resourceCulture);
            }
        }
        
        internal static string RestrictionsDialog_promptText {
            get {
                return ResourceManager.GetString("RestrictionsDialog_promptText", resourceCulture);
            }
        }

        internal static string RevAttachments_Title {
            get {
                return ResourceManager.GetString("RevAttachments_Title", resourceCulture);
            }
        }
        
        internal static string ReviseRevision {
            get {
                return ResourceManager.GetString("ReviseRevision", resourceCulture);
            }
        }

        internal static string RevisionAssignCategoryCommand_AssignedListDescription {
            get {
                return ResourceManager.GetString("RevisionAssignCategoryCommand_AssignedListDescription", resourceCulture);
            }
        }

        internal static string RevisionAssignCategoryCommand_AvailableListDescripton {
            get {
                return ResourceManager.GetString("RevisionAssignCategoryCommand_AvailableListDescripton", resourceCulture);
            }
        }

        internal static string RevisionAssignCategoryCommand_ColumnCaption {
            get {
                return ResourceManager.GetString("RevisionAssignCategoryCommand_ColumnCaption", resourceCulture);
            }
        }

        internal static string RevisionAssignCategoryCommand_InstructionsText {
            get {
                return ResourceManager.GetString("RevisionAssignCategoryCommand_InstructionsText", resourceCulture);
            }
        }

        internal static string RevisionColumnName {
            get {
                return ResourceManager.GetString("RevisionColumnName", resourceCulture);
            }
        }
        
        internal static string RevisionManagerAllRevisionSchemes {
            get {
                return ResourceManager.GetString("RevisionManagerAllRevisionSchemes", resourceCulture);
            }
        }
        
        internal static string RevisionSchemeDetailsDelimiter {
            get {
                return ResourceManager.GetString("RevisionSchemeDetailsDelimiter", resourceCulture);
            }
        }

        internal static string RevisionSchemeDetailsPrimaryFormat {
            get {
                return ResourceManager.GetString("RevisionSchemeDetailsPrimaryFormat", resourceCulture);
            }
        }

        internal static string RevisionSchemeDetailsSecondaryFormat {
            get {
                return ResourceManager.GetString("RevisionSchemeDetailsSecondaryFormat", resourceCulture);
            }
        }

        internal static string RevisionSchemeDetailsTertiaryFormat {
            get {
                return ResourceManager.GetString("RevisionSchemeDetailsTertiaryFormat", resourceCulture);
            }
        }

        internal static string RevisionUsesTabToolTip {
            get {
                return ResourceManager.GetString("RevisionUsesTabToolTip", resourceCulture);
            }
        }

        internal static string RevisionWhereUsedTabToolTip {
            get {
                return ResourceManager.GetString("RevisionWhereUsedTabToolTip", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap RightArrow_16 {
            get {
                object obj = ResourceManager.GetObject("RightArrow_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string RollBackContinueListText {
            get {
                return ResourceManager.GetString("RollBackContinueListText", resourceCulture);
            }
        }
        
        internal static string RollBackContinueSubSubTitle {
            get {
                return ResourceManager.GetString("RollBackContinueSubSubTitle", resourceCulture);
            }
        }
        
        internal static string RollBackContinueSubTitle {
            get {
                return ResourceManager.GetString("RollBackContinueSubTitle", resourceCulture);
            }
        }
        
        internal static string RollBackDetailsText {
            get {
                return ResourceManager.GetString("RollBackDetailsText", resourceCulture);
            }
        }
        
        internal static string RollBackFailedListText {
            get {
                return ResourceManager.GetString("RollBackFailedListText", resourceCulture);
            }
        }
        
        internal static string RollBackFailedSubTitle {
            get {
                return ResourceManager.GetString("RollBackFailedSubTitle", resourceCulture);
            }
        }
        
        internal static string RollbackFileToPreviousStateMainText {
            get {
                return ResourceManager.GetString("RollbackFileToPreviousStateMainText", resourceCulture);
            }
        }
        
        internal static string RollbackFileToPreviousStateRevisionDeleteText {
            get {
                return ResourceManager.GetString("RollbackFileToPreviousStateRevisionDeleteText", resourceCulture);
            }
        }

        internal static string RollbackStateCommandText {
            get {
                return ResourceManager.GetString("RollbackStateCommandText", resourceCulture);
            }
        }
        
        internal static string rulesEntityClassChangingPrompt {
            get {
                return ResourceManager.GetString("rulesEntityClassChangingPrompt", resourceCulture);
            }
        }

        internal static string SecurityTab_Name_Caption {
            get {
                return ResourceManager.GetString("SecurityTab_Name_Caption", resourceCulture);
            }
        }

        internal static string SecurityTab_Permission_Caption {
            get {
                return ResourceManager.GetString("SecurityTab_Permission_Caption", resourceCulture);
            }
        }

        internal static string selectedNewFilterDefinition {
            get {
                return ResourceManager.GetString("selectedNewFilterDefinition", resourceCulture);
            }
        }

        internal static string selectNewLifecycleDefinition {
            get {
                return ResourceManager.GetString("selectNewLifecycleDefinition", resourceCulture);
            }
        }
        
        internal static string selectNewStateWarning {
            get {
                return ResourceManager.GetString("selectNewStateWarning", resourceCulture);
            }
        }
        
        internal static string selectNewStateWithCommonStates {
            get {
                return ResourceManager.GetString("selectNewStateWithCommonStates", resourceCulture);
            }
        }
        
        internal static string selectNewStateWithoutCommonStates {
            get {
                return ResourceManager.GetString("selectNewStateWithoutCommonStates", resourceCulture);
            }
        }
        
        internal static string SelectReportTemplateCaption {
            get {
                return ResourceManager.GetString("SelectReportTemplateCaption", resourceCulture);
            }
        }
        
        internal static string selectTemplateDialogTitle {
            get {
                return ResourceManager.GetString("selectTemplateDialogTitle", resourceCulture);
            }
        }
        
        internal static string separatorTemplatePath {
            get {
                return ResourceManager.GetString("separatorTemplatePath", resourceCulture);
            }
        }
        
        internal static string StatusColumn {
            get {
                return ResourceManager.GetString("StatusColumn", resourceCulture);
            }
        }
        
        internal static string SynchronizeProperties {
            get {
                return ResourceManager.GetString("SynchronizeProperties", resourceCulture);
            }
        }

        internal static string SynchronizeProperties_Dialog_Caption_MultiFiles {
            get {
                return ResourceManager.GetString("SynchronizeProperties_Dialog_Caption_MultiFiles", resourceCulture);
            }
        }
        
        internal static string SynchronizeProperties_RestrictionDialog_QuestionText {
            get {
                return ResourceManager.GetString("SynchronizeProperties_RestrictionDialog_QuestionText", resourceCulture);
            }
        }

        internal static string SyncPropertiesDialog_ErrorDialog_Title {
            get {
                return ResourceManager.GetString("SyncPropertiesDialog_ErrorDialog_Title", resourceCulture);
            }
        }

        internal static string SyncPropertiesDialog_SyncErrorInfoText {
            get {
                return ResourceManager.GetString("SyncPropertiesDialog_SyncErrorInfoText", resourceCulture);
            }
        }
        
        internal static string templateNotFoundMessage {
            get {
                return ResourceManager.GetString("templateNotFoundMessage", resourceCulture);
            }
        }
        
        internal static string templateNotFoundTitle {
            get {
                return ResourceManager.GetString("templateNotFoundTitle", resourceCulture);
            }
        }
        
        internal static string Tools {
            get {
                return ResourceManager.GetString("Tools", resourceCulture);
            }
        }
        
        internal static string Transition_ACE_Allow {
            get {
                return ResourceManager.GetString("Transition_ACE_Allow", resourceCulture);
            }
        }

        internal static string Transition_ACE_Blank {
            get {
                return ResourceManager.GetString("Transition_ACE_Blank", resourceCulture);
            }
        }

        internal static string Transition_ACE_Deny {
            get {
                return ResourceManager.GetString("Transition_ACE_Deny", resourceCulture);
            }
        }

        internal static string transitionActionBumpRevisionValue_BumpPrimary {
            get {
                return ResourceManager.GetString("transitionActionBumpRevisionValue_BumpPrimary", resourceCulture);
            }
        }

        internal static string transitionActionBumpRevisionValue_BumpSecondary {
            get {
                return ResourceManager.GetString("transitionActionBumpRevisionValue_BumpSecondary", resourceCulture);
            }
        }
        
        internal static string transitionActionBumpRevisionValue_BumpTertiary {
            get {
                return ResourceManager.GetString("transitionActionBumpRevisionValue_BumpTertiary", resourceCulture);
            }
        }
        
        internal static string transitionActionCheckChildItemsAreReleased {
            get {
                return ResourceManager.GetString("transitionActionCheckChildItemsAreReleased", resourceCulture);
            }
        }
        
        internal static string transitionActionCheckChildItemsHaveBeenReleased {
            get {
                return ResourceManager.GetString("transitionActionCheckChildItemsHaveBeenReleased", resourceCulture);
            }
        }

        internal static string transitionActionCheckChildrenNotObsolete {
            get {
                return ResourceManager.GetString("transitionActionCheckChildrenNotObsolete", resourceCulture);
            }
        }

        internal static string transitionActionCheckContainedFilesReleased {
            get {
                return ResourceManager.GetString("transitionActionCheckContainedFilesReleased", resourceCulture);
            }
        }

        internal static string transitionActionCheckDepChildFilesReleased {
            get {
                return ResourceManager.GetString("transitionActionCheckDepChildFilesReleased", resourceCulture);
            }
        }

        internal static string transitionActionCheckDepChildFoldersReleased {
            get {
                return ResourceManager.GetString("transitionActionCheckDepChildFoldersReleased", resourceCulture);
            }
        }
        
        internal static string transitionActionCheckItemFileLinksAreReleased {
            get {
                return ResourceManager.GetString("transitionActionCheckItemFileLinksAreReleased", resourceCulture);
            }
        }
        
        internal static string transitionActionCheckLinkedCustomEntitiesReleased {
            get {
                return ResourceManager.GetString("transitionActionCheckLinkedCustomEntitiesReleased", resourceCulture);
            }
        }
        
        internal static string transitionActionCheckLinkedFilesReleased {
            get {
                return ResourceManager.GetString("transitionActionCheckLinkedFilesReleased", resourceCulture);
            }
        }

        internal static string transitionActionCheckLinkedFoldersReleased {
            get {
                return ResourceManager.GetString("transitionActionCheckLinkedFoldersReleased", resourceCulture);
            }
        }

        internal static string transitionActionCheckLinkedItemsReleased {
            get {
                return ResourceManager.GetString("transitionActionCheckLinkedItemsReleased", resourceCulture);
            }
        }
        
        internal static string transitionActionItemFileLinksAreUpToDate {
            get {
                return ResourceManager.GetString("transitionActionItemFileLinksAreUpToDate", resourceCulture);
            }
        }
        
        internal static string TransitionSyncPropJobText {
            get {
                return ResourceManager.GetString("TransitionSyncPropJobText", resourceCulture);
            }
        }
        
        internal static string TransitionTab_State_Caption {
            get {
                return ResourceManager.GetString("TransitionTab_State_Caption", resourceCulture);
            }
        }

        internal static string TransmittalReportUnableLoadTemplate {
            get {
                return ResourceManager.GetString("TransmittalReportUnableLoadTemplate", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap TriangleWhite_16 {
            get {
                object obj = ResourceManager.GetObject("TriangleWhite_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string unknownLeasedUntil {
            get {
                return ResourceManager.GetString("unknownLeasedUntil", resourceCulture);
            }
        }

        internal static string unknownOwner {
            get {
                return ResourceManager.GetString("unknownOwner", resourceCulture);
            }
        }
        
        internal static string UserAndGroupControlEmptyGridMessage {
            get {
                return ResourceManager.GetString("UserAndGroupControlEmptyGridMessage", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap UsesView_16 {
            get {
                object obj = ResourceManager.GetObject("UsesView_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string ValidComment_Blank_InvalidChar {
            get {
                return ResourceManager.GetString("ValidComment_Blank_InvalidChar", resourceCulture);
            }
        }

        internal static string ValidCommentValue_NewValue {
            get {
                return ResourceManager.GetString("ValidCommentValue_NewValue", resourceCulture);
            }
        }

        internal static string ValidCustomJobType_Blank {
            get {
                return ResourceManager.GetString("ValidCustomJobType_Blank", resourceCulture);
            }
        }

        internal static string ValidCustomJobType_Duplicate {
            get {
                return ResourceManager.GetString("ValidCustomJobType_Duplicate", resourceCulture);
            }
        }

        internal static string ValidCustomJobType_TooLong {
            get {
                return ResourceManager.GetString("ValidCustomJobType_TooLong", resourceCulture);
            }
        }

        internal static string ValidDefinitionName_duplicate {
            get {
                return ResourceManager.GetString("ValidDefinitionName_duplicate", resourceCulture);
            }
        }
        
        internal static string ValidNameValue_Blank_InvalidChar {
            get {
                return ResourceManager.GetString("ValidNameValue_Blank_InvalidChar", resourceCulture);
            }
        }

        internal static string ValidNameValue_Invalid {
            get {
                return ResourceManager.GetString("ValidNameValue_Invalid", resourceCulture);
            }
        }

        internal static string ValidNameValue_NewValue {
            get {
                return ResourceManager.GetString("ValidNameValue_NewValue", resourceCulture);
            }
        }

        internal static string ValidNoneMembers {
            get {
                return ResourceManager.GetString("ValidNoneMembers", resourceCulture);
            }
        }

        internal static string ValidNoneMembers_Transition {
            get {
                return ResourceManager.GetString("ValidNoneMembers_Transition", resourceCulture);
            }
        }
        
        internal static string ValidStateName_duplicate {
            get {
                return ResourceManager.GetString("ValidStateName_duplicate", resourceCulture);
            }
        }

        internal static string VaultProHistoryFilterName {
            get {
                return ResourceManager.GetString("VaultProHistoryFilterName", resourceCulture);
            }
        }

        internal static string VaultProVersionSliderExtensionName {
            get {
                return ResourceManager.GetString("VaultProVersionSliderExtensionName", resourceCulture);
            }
        }

        internal static string vaultTemplateNotFound {
            get {
                return ResourceManager.GetString("vaultTemplateNotFound", resourceCulture);
            }
        }
        
        internal static string vaultTemplatePath {
            get {
                return ResourceManager.GetString("vaultTemplatePath", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap VistaInfoIcon_16 {
            get {
                object obj = ResourceManager.GetObject("VistaInfoIcon_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string VisualizationHistoricalRevision {
            get {
                return ResourceManager.GetString("VisualizationHistoricalRevision", resourceCulture);
            }
        }
        
        internal static string VisualizationLegacy {
            get {
                return ResourceManager.GetString("VisualizationLegacy", resourceCulture);
            }
        }
        
        internal static string VisualizationNotSystemControlled {
            get {
                return ResourceManager.GetString("VisualizationNotSystemControlled", resourceCulture);
            }
        }
        
        internal static string VisualizationOutofDate {
            get {
                return ResourceManager.GetString("VisualizationOutofDate", resourceCulture);
            }
        }

        internal static string WaringChangesToLC {
            get {
                return ResourceManager.GetString("WaringChangesToLC", resourceCulture);
            }
        }

        internal static string WaringChangesToLCTitle {
            get {
                return ResourceManager.GetString("WaringChangesToLCTitle", resourceCulture);
            }
        }

        internal static string WarningIllegalCharacters {
            get {
                return ResourceManager.GetString("WarningIllegalCharacters", resourceCulture);
            }
        }

        internal static string warningJobQueueDialogOverflow {
            get {
                return ResourceManager.GetString("warningJobQueueDialogOverflow", resourceCulture);
            }
        }
        
        internal static string WarningMaxLength {
            get {
                return ResourceManager.GetString("WarningMaxLength", resourceCulture);
            }
        }
        
        internal static string WarningMoreTime {
            get {
                return ResourceManager.GetString("WarningMoreTime", resourceCulture);
            }
        }
        
        internal static string WarningPermissions {
            get {
                return ResourceManager.GetString("WarningPermissions", resourceCulture);
            }
        }

        internal static string WrongDestinationFolder {
            get {
                return ResourceManager.GetString("WrongDestinationFolder", resourceCulture);
            }
        }
    }
}
