namespace Connectivity.Proxies.Document.DocumentServiceProxy {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    public partial class DocumentServiceWse : Microsoft.Web.Services3.WebServicesClientProtocol, Connectivity.Proxies.Utils.ISecurityService {
        
        /// <remarks/>
        public event GetEnforceWorkingFolderCompletedEventHandler GetEnforceWorkingFolderCompleted;

        /// <remarks/>
        public event SetEnforceWorkingFolderCompletedEventHandler SetEnforceWorkingFolderCompleted;

        /// <remarks/>
        public event GetRequiredWorkingFolderLocationCompletedEventHandler GetRequiredWorkingFolderLocationCompleted;

        /// <remarks/>
        public event SetRequiredWorkingFolderLocationCompletedEventHandler SetRequiredWorkingFolderLocationCompleted;

        /// <remarks/>
        public event GetWorkspaceSyncFileLimitCompletedEventHandler GetWorkspaceSyncFileLimitCompleted;

        /// <remarks/>
        public event SetWorkspaceSyncFileLimitCompletedEventHandler SetWorkspaceSyncFileLimitCompleted;

        /// <remarks/>
        public event GetBulkFileThresholdCompletedEventHandler GetBulkFileThresholdCompleted;

        /// <remarks/>
        public event SetBulkFileThresholdCompletedEventHandler SetBulkFileThresholdCompleted;

        /// <remarks/>
        public event GetBreakDesignVisualizationLinkCommandListCompletedEventHandler GetBreakDesignVisualizationLinkCommandListCompleted;

        /// <remarks/>
        public event SetBreakDesignVisualizationLinkCommandListCompletedEventHandler SetBreakDesignVisualizationLinkCommandListCompleted;

        /// <remarks/>
        public event GetBlockExplorerDesignFileCheckinCompletedEventHandler GetBlockExplorerDesignFileCheckinCompleted;

        /// <remarks/>
        public event SetBlockExplorerDesignFileCheckinCompletedEventHandler SetBlockExplorerDesignFileCheckinCompleted;

        /// <remarks/>
        public event GetRestrictMoveOnRevisionCompletedEventHandler GetRestrictMoveOnRevisionCompleted;

        /// <remarks/>
        public event SetRestrictMoveOnRevisionCompletedEventHandler SetRestrictMoveOnRevisionCompleted;

        /// <remarks/>
        public event GetFileAssociationsByIdsCompletedEventHandler GetFileAssociationsByIdsCompleted;

        /// <remarks/>
        public event GetLatestFileAssociationsByMasterIdsCompletedEventHandler GetLatestFileAssociationsByMasterIdsCompleted;

        /// <remarks/>
        public event GetRevisionFileAssociationsByIdsCompletedEventHandler GetRevisionFileAssociationsByIdsCompleted;

        /// <remarks/>
        public event GetRevisionFileAssociationsByIds2CompletedEventHandler GetRevisionFileAssociationsByIds2Completed;

        /// <remarks/>
        public event GetAssociatedFilePathsByIdsCompletedEventHandler GetAssociatedFilePathsByIdsCompleted;

        /// <remarks/>
        public event GetRevisionAssociatedFilePathsByIdsCompletedEventHandler GetRevisionAssociatedFilePathsByIdsCompleted;

        /// <remarks/>
        public event GetLatestAssociatedFilePathsByMasterIdsCompletedEventHandler GetLatestAssociatedFilePathsByMasterIdsCompleted;

        /// <remarks/>
        public event ValidateBOMByFileIdCompletedEventHandler ValidateBOMByFileIdCompleted;

        /// <remarks/>
        public event GetComponentPropertiesCompletedEventHandler GetComponentPropertiesCompleted;

        /// <remarks/>
        public event AddComponentCustomPropertyDefinitionCompletedEventHandler AddComponentCustomPropertyDefinitionCompleted;

        /// <remarks/>
        public event DeleteComponentCustomPropertyDefinitionCompletedEventHandler DeleteComponentCustomPropertyDefinitionCompleted;

        /// <remarks/>
        public event GetFileVersionDeleteRestrictionsByMasterIdsCompletedEventHandler GetFileVersionDeleteRestrictionsByMasterIdsCompleted;

        /// <remarks/>
        public event DeleteFileVersionsByMasterIdsCompletedEventHandler DeleteFileVersionsByMasterIdsCompleted;

        /// <remarks/>
        public event DeleteFileVersionsByMasterIdsUnconditionalCompletedEventHandler DeleteFileVersionsByMasterIdsUnconditionalCompleted;

        /// <remarks/>
        public event GetTrackFileStatusCompletedEventHandler GetTrackFileStatusCompleted;

        /// <remarks/>
        public event SetTrackFileStatusCompletedEventHandler SetTrackFileStatusCompleted;

        /// <remarks/>
        public event GetFilterConfigXmlCompletedEventHandler GetFilterConfigXmlCompleted;

        /// <remarks/>
        public event DeleteFileVersionsCompletedEventHandler DeleteFileVersionsCompleted;

        /// <remarks/>
        public event DeleteFileVersionsUnconditionalCompletedEventHandler DeleteFileVersionsUnconditionalCompleted;

        /// <remarks/>
        public event SetFileStatusByMasterIdCompletedEventHandler SetFileStatusByMasterIdCompleted;

        /// <remarks/>
        public event SetFileStatusByMasterIdsCompletedEventHandler SetFileStatusByMasterIdsCompleted;

        /// <remarks/>
        public event GetFileStatusSetRestrictionsByMasterIdsCompletedEventHandler GetFileStatusSetRestrictionsByMasterIdsCompleted;

        /// <remarks/>
        public event GetFileVersionDeleteRestrictionsByFileIdsCompletedEventHandler GetFileVersionDeleteRestrictionsByFileIdsCompleted;

        /// <remarks/>
        public event AddFileNamingSchemeCompletedEventHandler AddFileNamingSchemeCompleted;

        /// <remarks/>
        public event UpdateFileNamingSchemeCompletedEventHandler UpdateFileNamingSchemeCompleted;

        /// <remarks/>
        public event DeleteFileNamingSchemeCompletedEventHandler DeleteFileNamingSchemeCompleted;

        /// <remarks/>
        public event SetDefaultFileNamingSchemeCompletedEventHandler SetDefaultFileNamingSchemeCompleted;

        /// <remarks/>
        public event GetAllFileNamingSchemesCompletedEventHandler GetAllFileNamingSchemesCompleted;

        /// <remarks/>
        public event ReserveFileNamingDescriptionsCompletedEventHandler ReserveFileNamingDescriptionsCompleted;

        /// <remarks/>
        public event RollbackFileNamingDescriptionsCompletedEventHandler RollbackFileNamingDescriptionsCompleted;

        /// <remarks/>
        public event GetAllBasicSearchPropertyDefinitionIdsCompletedEventHandler GetAllBasicSearchPropertyDefinitionIdsCompleted;

        /// <remarks/>
        public event AddDesignVisualizationFileAttachmentCompletedEventHandler AddDesignVisualizationFileAttachmentCompleted;

        /// <remarks/>
        public event SetDesignVisualizationAttachmentStatusByIdCompletedEventHandler SetDesignVisualizationAttachmentStatusByIdCompleted;

        /// <remarks/>
        public event GetDesignVisualizationAttachmentsByFileMasterIdsCompletedEventHandler GetDesignVisualizationAttachmentsByFileMasterIdsCompleted;

        /// <remarks/>
        public event GenerateFileNumberCompletedEventHandler GenerateFileNumberCompleted;

        /// <remarks/>
        public event GenerateFileNumbersCompletedEventHandler GenerateFileNumbersCompleted;

        /// <remarks/>
        public event AddNumberingSchemeCompletedEventHandler AddNumberingSchemeCompleted;

        /// <remarks/>
        public event UpdateNumberingSchemeCompletedEventHandler UpdateNumberingSchemeCompleted;

        /// <remarks/>
        public event DeleteNumberingSchemeCompletedEventHandler DeleteNumberingSchemeCompleted;

        /// <remarks/>
        public event DeleteNumberingSchemeUnconditionalCompletedEventHandler DeleteNumberingSchemeUnconditionalCompleted;

        /// <remarks/>
        public event ActivateNumberingSchemesCompletedEventHandler ActivateNumberingSchemesCompleted;

        /// <remarks/>
        public event DeactivateNumberingSchemesCompletedEventHandler DeactivateNumberingSchemesCompleted;

        /// <remarks/>
        public event SetDefaultNumberingSchemeCompletedEventHandler SetDefaultNumberingSchemeCompleted;

        /// <remarks/>
        public event GetNumberingSchemesByTypeCompletedEventHandler GetNumberingSchemesByTypeCompleted;

        /// <remarks/>
        public event GetContentSourceIdsByFileIdsCompletedEventHandler GetContentSourceIdsByFileIdsCompleted;

        /// <remarks/>
        public event GetContentSourcePropertyDefinitionsByFileMasterIdCompletedEventHandler GetContentSourcePropertyDefinitionsByFileMasterIdCompleted;

        /// <remarks/>
        public event UpdateFilePropertiesCompletedEventHandler UpdateFilePropertiesCompleted;

        /// <remarks/>
        public event UpdateFilePropertyDefinitionsCompletedEventHandler UpdateFilePropertyDefinitionsCompleted;

        /// <remarks/>
        public event GetTurnOffWarningForUserGeneratedDesignVisualizationCompletedEventHandler GetTurnOffWarningForUserGeneratedDesignVisualizationCompleted;

        /// <remarks/>
        public event SetTurnOffWarningForUserGeneratedDesignVisualizationCompletedEventHandler SetTurnOffWarningForUserGeneratedDesignVisualizationCompleted;

        /// <remarks/>
        public event GetFolderRootCompletedEventHandler GetFolderRootCompleted;

        /// <remarks/>
        public event GetFolderByPathCompletedEventHandler GetFolderByPathCompleted;

        /// <remarks/>
        public event GetFoldersByPathsCompletedEventHandler GetFoldersByPathsCompleted;

        /// <remarks/>
        public event FindFoldersByPathsCompletedEventHandler FindFoldersByPathsCompleted;
    }
}
