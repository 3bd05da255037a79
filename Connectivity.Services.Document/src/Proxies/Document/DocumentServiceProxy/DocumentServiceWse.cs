namespace Connectivity.Proxies.Document.DocumentServiceProxy {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using Microsoft.Web.Services3;
    using Microsoft.Web.Services3.Design;
    using Microsoft.Web.Services3.Messaging;
    using System.Web.Services.Protocols;
    using System.Web.Services;
    using System.ComponentModel;
    using Connectivity.Proxies.Utils;
    using Connectivity.Proxies.Security;
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="DocumentServiceSoap", Namespace="http://AutodeskDM/Services/Document/1/25/2010/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4927")]
    public partial class DocumentServiceWse : Microsoft.Web.Services3.WebServicesClientProtocol, ISecurityService {
        
        private Connectivity.Proxies.Utils.SecurityContext m_securityContext;
        
        private SecurityHeader securityHeaderValueField;
        
        private System.Threading.SendOrPostCallback GetUniqueFileNameRequiredOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetUniqueFileNameRequiredOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetEnableDWFAttachmentOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetEnableDWFAttachmentOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetDWFPublishFolderLocationOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetDWFPublishFolderLocationOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetDWFPublishPreserveFolderHierarchyOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetDWFPublishPreserveFolderHierarchyOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetEnforceWorkingFolderOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetEnforceWorkingFolderOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetRequiredWorkingFolderLocationOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetRequiredWorkingFolderLocationOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetWorkspaceSyncFileLimitOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetWorkspaceSyncFileLimitOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetBulkFileThresholdOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetBulkFileThresholdOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetBreakDesignVisualizationLinkCommandListOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetBreakDesignVisualizationLinkCommandListOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetBlockExplorerDesignFileCheckinOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetBlockExplorerDesignFileCheckinOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetRestrictMoveOnRevisionOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetRestrictMoveOnRevisionOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetFileAssociationsByIdsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetLatestFileAssociationsByMasterIdsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetRevisionFileAssociationsByIdsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetRevisionFileAssociationsByIds2OperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAssociatedFilePathsByIdsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetRevisionAssociatedFilePathsByIdsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetLatestAssociatedFilePathsByMasterIdsOperationCompleted;
        
        private System.Threading.SendOrPostCallback ValidateBOMByFileIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetComponentPropertiesOperationCompleted;
        
        private System.Threading.SendOrPostCallback AddComponentCustomPropertyDefinitionOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteComponentCustomPropertyDefinitionOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetFileVersionDeleteRestrictionsByMasterIdsOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteFileVersionsByMasterIdsOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteFileVersionsByMasterIdsUnconditionalOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetTrackFileStatusOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetTrackFileStatusOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetFilterConfigXmlOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteFileVersionsOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteFileVersionsUnconditionalOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetFileStatusByMasterIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetFileStatusByMasterIdsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetFileStatusSetRestrictionsByMasterIdsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetFileVersionDeleteRestrictionsByFileIdsOperationCompleted;
        
        private System.Threading.SendOrPostCallback AddFileNamingSchemeOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateFileNamingSchemeOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteFileNamingSchemeOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetDefaultFileNamingSchemeOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAllFileNamingSchemesOperationCompleted;
        
        private System.Threading.SendOrPostCallback ReserveFileNamingDescriptionsOperationCompleted;
        
        private System.Threading.SendOrPostCallback RollbackFileNamingDescriptionsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAllBasicSearchPropertyDefinitionIdsOperationCompleted;
        
        private System.Threading.SendOrPostCallback AddDesignVisualizationFileAttachmentOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetDesignVisualizationAttachmentStatusByIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetDesignVisualizationAttachmentsByFileMasterIdsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GenerateFileNumberOperationCompleted;
        
        private System.Threading.SendOrPostCallback GenerateFileNumbersOperationCompleted;
        
        private System.Threading.SendOrPostCallback AddNumberingSchemeOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateNumberingSchemeOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteNumberingSchemeOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteNumberingSchemeUnconditionalOperationCompleted;
        
        private System.Threading.SendOrPostCallback ActivateNumberingSchemesOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeactivateNumberingSchemesOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetDefaultNumberingSchemeOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetNumberingSchemesByTypeOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetContentSourceIdsByFileIdsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetContentSourcePropertyDefinitionsByFileMasterIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateFilePropertiesOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateFilePropertyDefinitionsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetTurnOffWarningForUserGeneratedDesignVisualizationOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetTurnOffWarningForUserGeneratedDesignVisualizationOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetFolderRootOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetFolderByPathOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetFoldersByPathsOperationCompleted;
        
        private System.Threading.SendOrPostCallback FindFoldersByPathsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetFolderByIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetFoldersByIdsOperationCompleted;
        
        private System.Threading.SendOrPostCallback FindFoldersByIdsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetFoldersByParentIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetFoldersByParentIdsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetFoldersByFileMasterIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetFoldersByFileMasterIdsOperationCompleted;
        
        private System.Threading.SendOrPostCallback AddFolderOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteFolderHierarchyOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteFolderHierarchyUnconditionalOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetFolderDeleteRestrictionsByIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetFolderDeleteRestrictionsByIdsOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateFolderUNCPathOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateFolderNameOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetFileByIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetFilesByIdsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetEditedPropertiesByMasterIdsOperationCompleted;
        
        private System.Threading.SendOrPostCallback FindLatestFilesByPathsOperationCompleted;
        
        private System.Threading.SendOrPostCallback FindFilesByPathsAndChecksumsOperationCompleted;
        
        private System.Threading.SendOrPostCallback FindLatestFilesByMasterIdsOperationCompleted;
        
        private System.Threading.SendOrPostCallback FindFilesByFoldersNamesAndChecksumsOperationCompleted;
        
        private System.Threading.SendOrPostCallback FindFilePathsByNameAndChecksumOperationCompleted;
        
        private System.Threading.SendOrPostCallback FindFilesByDatesPathsAndChecksumsOperationCompleted;
        
        private System.Threading.SendOrPostCallback FindFilesByFoldersDatesNamesAndChecksumsOperationCompleted;
        
        private System.Threading.SendOrPostCallback FindFilePathsByDateNameAndChecksumOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetLatestFilePathsByNamesOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetLatestDuplicateFilePathsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetLatestFilesByFolderIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetLatestFilesByFolderIdsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetFilesByMasterIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetFilesByMasterIdsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetFilesByHistoryTypeOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetFileByVersionOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetFilesByVersionsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetLatestFileByMasterIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetLatestFilesByMasterIdsOperationCompleted;
        
        private System.Threading.SendOrPostCallback DownloadFileOperationCompleted;
        
        private System.Threading.SendOrPostCallback DownloadFilePartOperationCompleted;
        
        private System.Threading.SendOrPostCallback UploadFilePartOperationCompleted;
        
        private System.Threading.SendOrPostCallback AddFileOperationCompleted;
        
        private System.Threading.SendOrPostCallback AddUploadedFileOperationCompleted;
        
        private System.Threading.SendOrPostCallback CheckinFileOperationCompleted;
        
        private System.Threading.SendOrPostCallback CheckinUploadedFileOperationCompleted;
        
        private System.Threading.SendOrPostCallback CheckoutFileOperationCompleted;
        
        private System.Threading.SendOrPostCallback UndoCheckoutFileOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteFileFromFolderOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteFilesFromFolderOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteFileFromFolderUnconditionalOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteFilesFromFolderUnconditionalOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetFileDeleteRestrictionsByMasterIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetFileDeleteRestrictionsByMasterIdsOperationCompleted;
        
        private System.Threading.SendOrPostCallback ShareFileOperationCompleted;
        
        private System.Threading.SendOrPostCallback MoveFileOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetFileAssociationRestrictionsByIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetFileRenameRestrictionsByMasterIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetFileRenameRestrictionsByMasterIdsOperationCompleted;
        
        private System.Threading.SendOrPostCallback FindFilesBySearchConditionsOperationCompleted;
        
        private System.Threading.SendOrPostCallback FindInFileSetBySearchConditionsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetBOMByFileIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetBOMByFileIdsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAllPropertyDefinitionsOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetPropertyDefinitionDisplayNameOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetPropertyDefinitionsDisplayNamesOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPropertiesOperationCompleted;
        
        private System.Threading.SendOrPostCallback FindFileFoldersBySearchConditionsOperationCompleted;
        
        private System.Threading.SendOrPostCallback VoidPropertyDefinitionsOperationCompleted;
        
        private System.Threading.SendOrPostCallback UnvoidPropertyDefinitionsOperationCompleted;
        
        private System.Threading.SendOrPostCallback DisablePropertyDefinitionsForBasicSearchOperationCompleted;
        
        private System.Threading.SendOrPostCallback EnablePropertyDefinitionsForBasicSearchOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAllLabelsOperationCompleted;
        
        private System.Threading.SendOrPostCallback FindLabelByNameOperationCompleted;
        
        private System.Threading.SendOrPostCallback FindLabelsByNamesOperationCompleted;
        
        private System.Threading.SendOrPostCallback AddLabelOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteLabelOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateLabelOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetFileFoldersByLabelIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback MoveFolderOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetFolderMoveRestrictionsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetFolderRenameRestrictionsOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;

        internal void UpdateSecurityHeaderValue()
        {
            this.SecurityHeaderValue.UserId = this.m_securityContext.UserID;
            this.SecurityHeaderValue.Ticket = this.m_securityContext.Ticket;
        }

        /// <summary>
        /// reSignin the vault connection 
        /// using the account information saved inside the connection.
        /// </summary>
        public void ReSignIn()
        {
            if (null == this.m_securityContext)
            {
                throw new System.InvalidOperationException("No SecurityContext for ReSignIn()");
            }

            Connectivity.Proxies.Security.SecurityServiceMethods.ReSignIn(this.m_securityContext);
            this.UpdateSecurityHeaderValue();
        }

        internal DocumentServiceWse(SecurityContext secCtxt) : this()
        {
            this.m_securityContext = secCtxt;
        }

        /// <remarks/>
        public DocumentServiceWse() {
            this.Url = "http://localhost/AutodeskDM/Services/DocumentService.asmx";
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        /// <remarks/>
        public SecurityHeader SecurityHeaderValue {
            get {
                return this.securityHeaderValueField;
            }
            set {
                this.securityHeaderValueField = value;
            }
        }
        
        /// <remarks/>
        public new string Url {
            get {
                return base.Url;
            }
            set {
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }
        
        /// <remarks/>
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }

        /// <remarks/>
        public event GetUniqueFileNameRequiredCompletedEventHandler GetUniqueFileNameRequiredCompleted;

        public event SetUniqueFileNameRequiredCompletedEventHandler SetUniqueFileNameRequiredCompleted;

        public event GetEnableDWFAttachmentCompletedEventHandler GetEnableDWFAttachmentCompleted;

        public event SetEnableDWFAttachmentCompletedEventHandler SetEnableDWFAttachmentCompleted;

        public event GetDWFPublishFolderLocationCompletedEventHandler GetDWFPublishFolderLocationCompleted;

        public event SetDWFPublishFolderLocationCompletedEventHandler SetDWFPublishFolderLocationCompleted;

        public event GetDWFPublishPreserveFolderHierarchyCompletedEventHandler GetDWFPublishPreserveFolderHierarchyCompleted;

        public event SetDWFPublishPreserveFolderHierarchyCompletedEventHandler SetDWFPublishPreserveFolderHierarchyCompleted;

        public event GetEnforceWorkingFolderCompletedEventHandler GetEnforceWorkingFolderCompleted;

        public event SetEnforceWorkingFolderCompletedEventHandler SetEnforceWorkingFolderCompleted;

        public event GetRequiredWorkingFolderLocationCompletedEventHandler GetRequiredWorkingFolderLocationCompleted;

        public event SetRequiredWorkingFolderLocationCompletedEventHandler SetRequiredWorkingFolderLocationCompleted;

        public event GetWorkspaceSyncFileLimitCompletedEventHandler GetWorkspaceSyncFileLimitCompleted;

        public event SetWorkspaceSyncFileLimitCompletedEventHandler SetWorkspaceSyncFileLimitCompleted;

        public event GetBulkFileThresholdCompletedEventHandler GetBulkFileThresholdCompleted;

        public event SetBulkFileThresholdCompletedEventHandler SetBulkFileThresholdCompleted;

        public event GetBreakDesignVisualizationLinkCommandListCompletedEventHandler GetBreakDesignVisualizationLinkCommandListCompleted;

        public event SetBreakDesignVisualizationLinkCommandListCompletedEventHandler SetBreakDesignVisualizationLinkCommandListCompleted;

        public event GetBlockExplorerDesignFileCheckinCompletedEventHandler GetBlockExplorerDesignFileCheckinCompleted;

        public event SetBlockExplorerDesignFileCheckinCompletedEventHandler SetBlockExplorerDesignFileCheckinCompleted;

        public event GetRestrictMoveOnRevisionCompletedEventHandler GetRestrictMoveOnRevisionCompleted;

        public event SetRestrictMoveOnRevisionCompletedEventHandler SetRestrictMoveOnRevisionCompleted;

        public event GetFileAssociationsByIdsCompletedEventHandler GetFileAssociationsByIdsCompleted;

        public event GetLatestFileAssociationsByMasterIdsCompletedEventHandler GetLatestFileAssociationsByMasterIdsCompleted;

        public event GetRevisionFileAssociationsByIdsCompletedEventHandler GetRevisionFileAssociationsByIdsCompleted;

        public event GetRevisionFileAssociationsByIds2CompletedEventHandler GetRevisionFileAssociationsByIds2Completed;

        public event GetAssociatedFilePathsByIdsCompletedEventHandler GetAssociatedFilePathsByIdsCompleted;

        public event GetRevisionAssociatedFilePathsByIdsCompletedEventHandler GetRevisionAssociatedFilePathsByIdsCompleted;

        public event GetLatestAssociatedFilePathsByMasterIdsCompletedEventHandler GetLatestAssociatedFilePathsByMasterIdsCompleted;

        public event ValidateBOMByFileIdCompletedEventHandler ValidateBOMByFileIdCompleted;

        public event GetComponentPropertiesCompletedEventHandler GetComponentPropertiesCompleted;

        public event AddComponentCustomPropertyDefinitionCompletedEventHandler AddComponentCustomPropertyDefinitionCompleted;

        public event DeleteComponentCustomPropertyDefinitionCompletedEventHandler DeleteComponentCustomPropertyDefinitionCompleted;

        public event GetFileVersionDeleteRestrictionsByMasterIdsCompletedEventHandler GetFileVersionDeleteRestrictionsByMasterIdsCompleted;

        public event DeleteFileVersionsByMasterIdsCompletedEventHandler DeleteFileVersionsByMasterIdsCompleted;

        public event DeleteFileVersionsByMasterIdsUnconditionalCompletedEventHandler DeleteFileVersionsByMasterIdsUnconditionalCompleted;

        public event GetTrackFileStatusCompletedEventHandler GetTrackFileStatusCompleted;

        public event SetTrackFileStatusCompletedEventHandler SetTrackFileStatusCompleted;

        public event GetFilterConfigXmlCompletedEventHandler GetFilterConfigXmlCompleted;

        public event DeleteFileVersionsCompletedEventHandler DeleteFileVersionsCompleted;

        public event DeleteFileVersionsUnconditionalCompletedEventHandler DeleteFileVersionsUnconditionalCompleted;

        public event SetFileStatusByMasterIdCompletedEventHandler SetFileStatusByMasterIdCompleted;

        public event SetFileStatusByMasterIdsCompletedEventHandler SetFileStatusByMasterIdsCompleted;

        public event GetFileStatusSetRestrictionsByMasterIdsCompletedEventHandler GetFileStatusSetRestrictionsByMasterIdsCompleted;

        public event GetFileVersionDeleteRestrictionsByFileIdsCompletedEventHandler GetFileVersionDeleteRestrictionsByFileIdsCompleted;

        public event AddFileNamingSchemeCompletedEventHandler AddFileNamingSchemeCompleted;

        public event UpdateFileNamingSchemeCompletedEventHandler UpdateFileNamingSchemeCompleted;

        public event DeleteFileNamingSchemeCompletedEventHandler DeleteFileNamingSchemeCompleted;

        public event SetDefaultFileNamingSchemeCompletedEventHandler SetDefaultFileNamingSchemeCompleted;

        public event GetAllFileNamingSchemesCompletedEventHandler GetAllFileNamingSchemesCompleted;

        public event ReserveFileNamingDescriptionsCompletedEventHandler ReserveFileNamingDescriptionsCompleted;

        public event RollbackFileNamingDescriptionsCompletedEventHandler RollbackFileNamingDescriptionsCompleted;

        public event GetAllBasicSearchPropertyDefinitionIdsCompletedEventHandler GetAllBasicSearchPropertyDefinitionIdsCompleted;

        public event AddDesignVisualizationFileAttachmentCompletedEventHandler AddDesignVisualizationFileAttachmentCompleted;

        public event SetDesignVisualizationAttachmentStatusByIdCompletedEventHandler SetDesignVisualizationAttachmentStatusByIdCompleted;

        public event GetDesignVisualizationAttachmentsByFileMasterIdsCompletedEventHandler GetDesignVisualizationAttachmentsByFileMasterIdsCompleted;

        public event GenerateFileNumberCompletedEventHandler GenerateFileNumberCompleted;

        public event GenerateFileNumbersCompletedEventHandler GenerateFileNumbersCompleted;

        public event AddNumberingSchemeCompletedEventHandler AddNumberingSchemeCompleted;

        public event UpdateNumberingSchemeCompletedEventHandler UpdateNumberingSchemeCompleted;

        public event DeleteNumberingSchemeCompletedEventHandler DeleteNumberingSchemeCompleted;

        public event DeleteNumberingSchemeUnconditionalCompletedEventHandler DeleteNumberingSchemeUnconditionalCompleted;

        public event ActivateNumberingSchemesCompletedEventHandler ActivateNumberingSchemesCompleted;

        public event DeactivateNumberingSchemesCompletedEventHandler DeactivateNumberingSchemesCompleted;

        public event SetDefaultNumberingSchemeCompletedEventHandler SetDefaultNumberingSchemeCompleted;

        public event GetNumberingSchemesByTypeCompletedEventHandler GetNumberingSchemesByTypeCompleted;
        
        public event GetContentSourceIdsByFileIdsCompletedEventHandler GetContentSourceIdsByFileIdsCompleted;

        public event GetContentSourcePropertyDefinitionsByFileMasterIdCompletedEventHandler GetContentSourcePropertyDefinitionsByFileMasterIdCompleted;

        public event UpdateFilePropertiesCompletedEventHandler UpdateFilePropertiesCompleted;

        public event UpdateFilePropertyDefinitionsCompletedEventHandler UpdateFilePropertyDefinitionsCompleted;

        public event GetTurnOffWarningForUserGeneratedDesignVisualizationCompletedEventHandler GetTurnOffWarningForUserGeneratedDesignVisualizationCompleted;

        public event SetTurnOffWarningForUserGeneratedDesignVisualizationCompletedEventHandler SetTurnOffWarningForUserGeneratedDesignVisualizationCompleted;

        public event GetFolderRootCompletedEventHandler GetFolderRootCompleted;

        public event GetFolderByPathCompletedEventHandler GetFolderByPathCompleted;

        public event GetFoldersByPathsCompletedEventHandler GetFoldersByPathsCompleted;

        public event FindFoldersByPathsCompletedEventHandler FindFoldersByPathsCompleted;

        public event GetFolderByIdCompletedEventHandler GetFolderByIdCompleted;

        public event GetFoldersByIdsCompletedEventHandler GetFoldersByIdsCompleted;

        public event FindFoldersByIdsCompletedEventHandler FindFoldersByIdsCompleted;

        public event GetFoldersByParentIdCompletedEventHandler GetFoldersByParentIdCompleted;

        public event GetFoldersByParentIdsCompletedEventHandler GetFoldersByParentIdsCompleted;

        public event GetFoldersByFileMasterIdCompletedEventHandler GetFoldersByFileMasterIdCompleted;

        public event GetFoldersByFileMasterIdsCompletedEventHandler GetFoldersByFileMasterIdsCompleted;

        public event AddFolderCompletedEventHandler AddFolderCompleted;

        public event DeleteFolderHierarchyCompletedEventHandler DeleteFolderHierarchyCompleted;

        public event DeleteFolderHierarchyUnconditionalCompletedEventHandler DeleteFolderHierarchyUnconditionalCompleted;

        public event GetFolderDeleteRestrictionsByIdCompletedEventHandler GetFolderDeleteRestrictionsByIdCompleted;

        public event GetFolderDeleteRestrictionsByIdsCompletedEventHandler GetFolderDeleteRestrictionsByIdsCompleted;

        public event UpdateFolderUNCPathCompletedEventHandler UpdateFolderUNCPathCompleted;

        public event UpdateFolderNameCompletedEventHandler UpdateFolderNameCompleted;

        public event GetFileByIdCompletedEventHandler GetFileByIdCompleted;

        public event GetFilesByIdsCompletedEventHandler GetFilesByIdsCompleted;

        public event GetEditedPropertiesByMasterIdsCompletedEventHandler GetEditedPropertiesByMasterIdsCompleted;

        public event FindLatestFilesByPathsCompletedEventHandler FindLatestFilesByPathsCompleted;

        public event FindFilesByPathsAndChecksumsCompletedEventHandler FindFilesByPathsAndChecksumsCompleted;

        public event FindLatestFilesByMasterIdsCompletedEventHandler FindLatestFilesByMasterIdsCompleted;

        public event FindFilesByFoldersNamesAndChecksumsCompletedEventHandler FindFilesByFoldersNamesAndChecksumsCompleted;

        public event FindFilePathsByNameAndChecksumCompletedEventHandler FindFilePathsByNameAndChecksumCompleted;

        public event FindFilesByDatesPathsAndChecksumsCompletedEventHandler FindFilesByDatesPathsAndChecksumsCompleted;

        public event FindFilesByFoldersDatesNamesAndChecksumsCompletedEventHandler FindFilesByFoldersDatesNamesAndChecksumsCompleted;

        public event FindFilePathsByDateNameAndChecksumCompletedEventHandler FindFilePathsByDateNameAndChecksumCompleted;

        public event GetLatestFilePathsByNamesCompletedEventHandler GetLatestFilePathsByNamesCompleted;

        public event GetLatestDuplicateFilePathsCompletedEventHandler GetLatestDuplicateFilePathsCompleted;

        public event GetLatestFilesByFolderIdCompletedEventHandler GetLatestFilesByFolderIdCompleted;

        public event GetLatestFilesByFolderIdsCompletedEventHandler GetLatestFilesByFolderIdsCompleted;

        public event GetFilesByMasterIdCompletedEventHandler GetFilesByMasterIdCompleted;

        public event GetFilesByMasterIdsCompletedEventHandler GetFilesByMasterIdsCompleted;

        public event GetFilesByHistoryTypeCompletedEventHandler GetFilesByHistoryTypeCompleted;

        public event GetFileByVersionCompletedEventHandler GetFileByVersionCompleted;

        public event GetFilesByVersionsCompletedEventHandler GetFilesByVersionsCompleted;

        public event GetLatestFileByMasterIdCompletedEventHandler GetLatestFileByMasterIdCompleted;

        public event GetLatestFilesByMasterIdsCompletedEventHandler GetLatestFilesByMasterIdsCompleted;

        public event DownloadFileCompletedEventHandler DownloadFileCompleted;

        public event DownloadFilePartCompletedEventHandler DownloadFilePartCompleted;

        public event UploadFilePartCompletedEventHandler UploadFilePartCompleted;

        public event AddFileCompletedEventHandler AddFileCompleted;

        public event AddUploadedFileCompletedEventHandler AddUploadedFileCompleted;

        public event CheckinFileCompletedEventHandler CheckinFileCompleted;

        public event CheckinUploadedFileCompletedEventHandler CheckinUploadedFileCompleted;

        public event CheckoutFileCompletedEventHandler CheckoutFileCompleted;

        public event UndoCheckoutFileCompletedEventHandler UndoCheckoutFileCompleted;

        public event DeleteFileFromFolderCompletedEventHandler DeleteFileFromFolderCompleted;

        public event DeleteFilesFromFolderCompletedEventHandler DeleteFilesFromFolderCompleted;

        public event DeleteFileFromFolderUnconditionalCompletedEventHandler DeleteFileFromFolderUnconditionalCompleted;

        public event DeleteFilesFromFolderUnconditionalCompletedEventHandler DeleteFilesFromFolderUnconditionalCompleted;

        public event GetFileDeleteRestrictionsByMasterIdCompletedEventHandler GetFileDeleteRestrictionsByMasterIdCompleted;

        public event GetFileDeleteRestrictionsByMasterIdsCompletedEventHandler GetFileDeleteRestrictionsByMasterIdsCompleted;

        public event ShareFileCompletedEventHandler ShareFileCompleted;

        public event MoveFileCompletedEventHandler MoveFileCompleted;

        public event GetFileAssociationRestrictionsByIdCompletedEventHandler GetFileAssociationRestrictionsByIdCompleted;

        public event GetFileRenameRestrictionsByMasterIdCompletedEventHandler GetFileRenameRestrictionsByMasterIdCompleted;

        public event GetFileRenameRestrictionsByMasterIdsCompletedEventHandler GetFileRenameRestrictionsByMasterIdsCompleted;

        public event FindFilesBySearchConditionsCompletedEventHandler FindFilesBySearchConditionsCompleted;

        public event FindInFileSetBySearchConditionsCompletedEventHandler FindInFileSetBySearchConditionsCompleted;

        public event GetBOMByFileIdCompletedEventHandler GetBOMByFileIdCompleted;

        public event GetBOMByFileIdsCompletedEventHandler GetBOMByFileIdsCompleted;

        public event GetAllPropertyDefinitionsCompletedEventHandler GetAllPropertyDefinitionsCompleted;

        public event SetPropertyDefinitionDisplayNameCompletedEventHandler SetPropertyDefinitionDisplayNameCompleted;

        public event SetPropertyDefinitionsDisplayNamesCompletedEventHandler SetPropertyDefinitionsDisplayNamesCompleted;

        public event GetPropertiesCompletedEventHandler GetPropertiesCompleted;

        public event FindFileFoldersBySearchConditionsCompletedEventHandler FindFileFoldersBySearchConditionsCompleted;

        public event VoidPropertyDefinitionsCompletedEventHandler VoidPropertyDefinitionsCompleted;
        
        public event UnvoidPropertyDefinitionsCompletedEventHandler UnvoidPropertyDefinitionsCompleted;

        public event DisablePropertyDefinitionsForBasicSearchCompletedEventHandler DisablePropertyDefinitionsForBasicSearchCompleted;

        public event EnablePropertyDefinitionsForBasicSearchCompletedEventHandler EnablePropertyDefinitionsForBasicSearchCompleted;

        public event GetAllLabelsCompletedEventHandler GetAllLabelsCompleted;

        public event FindLabelByNameCompletedEventHandler FindLabelByNameCompleted;

        public event FindLabelsByNamesCompletedEventHandler FindLabelsByNamesCompleted;

        public event AddLabelCompletedEventHandler AddLabelCompleted;
        
        public event DeleteLabelCompletedEventHandler DeleteLabelCompleted;

        public event UpdateLabelCompletedEventHandler UpdateLabelCompleted;

        public event GetFileFoldersByLabelIdCompletedEventHandler GetFileFoldersByLabelIdCompleted;

        public event MoveFolderCompletedEventHandler MoveFolderCompleted;

        public event GetFolderMoveRestrictionsCompletedEventHandler GetFolderMoveRestrictionsCompleted;

        public event GetFolderRenameRestrictionsCompletedEventHandler GetFolderRenameRestrictionsCompleted;
    }
}
