using Connectivity.Proxies.Utils;
using Connectivity.Proxies.Document;

namespace Connectivity.Services.Document
{
    /// <summary>
    /// Services for reading and writing configuration data.
    /// This is the client application's mapping of Configuration
    /// Web Services.
    /// </summary>
    public class KnowledgeVaults
    {
        /// <summary>
        /// Each call reads SecurityContext at call time, so it uses whatever context the proxy info
        /// holds at that moment.
        /// </summary>
        private Connectivity.Proxies.Utils.CommonProxyInfo m_proxyInfo;

        public KnowledgeVaults(Connectivity.Proxies.Utils.CommonProxyInfo proxyInfo)
        {
            m_proxyInfo = proxyInfo;
        }

        /// <summary>
        /// Reads the current original name uniqueness setting for files.
        /// </summary>
        /// <returns>True - Original name must be unique, False - Original names must not be unique.</returns>
        public bool GetUniqueFileNameRequired()
        {
            // Like every method in this class, this goes straight to the server on each call and
            // caches nothing.
            return DocumentServiceMethods.GetUniqueFileNameRequired(m_proxyInfo.SecurityContext);
        }

        /// <summary>
        /// Sets the uniqueness constraint for file original names.
        /// </summary>
        /// <param name="required"> True - Original name must be unique, False - Original names must not be unique.</param>
        public void SetUniqueFileNameRequired(bool required)
        {
            DocumentServiceMethods.SetUniqueFileNameRequired(m_proxyInfo.SecurityContext, required);
        }

        /// <summary>
        /// Get the current status of File status tracking.
        /// </summary>
        /// <returns>True - tracking is enabled, False - tracking is disabled.</returns>
        public bool GetTrackFileStatus()
        {
            return DocumentServiceMethods.GetTrackFileStatus(m_proxyInfo.SecurityContext);
        }

        /// <summary>
        /// Set file status tracking state.
        /// </summary>
        /// <param name="trackFileStatus">True - tracking is enabled, False - tracking is disabled.</param>
        public void SetTrackFileStatus(bool trackFileStatus)
        {
            DocumentServiceMethods.SetTrackFileStatus(m_proxyInfo.SecurityContext, trackFileStatus);
        }

        /// <summary>
        /// A method to get the list of file property data which is accepted for lifecycle transitions.
        /// </summary>
        /// <returns>The current file property filter for lifecycle transitions.</returns>
        public string GetFilterConfigXML()
        {
            // The XML is returned as the server sends it, with no parsing or validation here.
            return DocumentServiceMethods.GetFilterConfigXml(m_proxyInfo.SecurityContext);
        }

        /// <summary>
        /// A method to determine if the DWF attachment requirement is enabled or disabled.
        /// </summary>
        /// <returns>True - Required DWF is enabled.</returns>
        public bool GetEnableDWFAttachment()
        {
            return DocumentServiceMethods.GetEnableDWFAttachment(m_proxyInfo.SecurityContext);
        }

        /// <summary>
        /// A method to toggle the require DWF attachment setting.
        /// </summary>
        /// <param name="enabled">True - Require DWF attachment enabled.</param>
        public void SetEnableDWFAttachment(bool enabled)
        {
            DocumentServiceMethods.SetEnableDWFAttachment(m_proxyInfo.SecurityContext, enabled);
        }

        /// <summary>
        /// A method to get the current DWF publish location.
        /// </summary>
        /// <returns>The current DWF publish location.</returns>
        public string GetDWFPublishFolderLocation()
        {
            return DocumentServiceMethods.GetDWFPublishFolderLocation(m_proxyInfo.SecurityContext);
        }

        /// <summary>
        /// A method for setting the DWF publish location.
        /// </summary>
        /// <param name="location">The DWF publish location path/prefix..</param>
        public void SetDWFPublishFolderLocation(string location)
        {
            DocumentServiceMethods.SetDWFPublishFolderLocation(m_proxyInfo.SecurityContext, location);
        }

        /// <summary>
        /// Gets the setting for preserving the folder structure.
        /// </summary>
        /// <returns>True - Preserve Folder Structure Enabled, False - Disabled.</returns>
        public bool GetDWFPublishFolderStructure()
        {
            return DocumentServiceMethods.GetDWFPublishPreserveFolderHierarchy(m_proxyInfo.SecurityContext);
        }

        /// <summary>
        /// Sets the setting for preserving the current Vault folder structure and includes
        /// it in the published DWF publish location.
        /// </summary>
        /// <param name="preserve">True - Preserve folder structure.</param>
        public void SetDWFPublishFolderStructure(bool preserve)
        {
            DocumentServiceMethods.SetDWFPublishPreserveFolderHierarchy(m_proxyInfo.SecurityContext, preserve);
        }

        /// <summary>
        /// Gets the current settings for breaking design visualization links.
        /// </summary>
        /// <returns>The configured design visualization link command list.</returns>
        public BreakVisualizationLinks GetBreakDesignVisualizationLinkCommandList()
        {
            Connectivity.Proxies.Document.DocumentServiceProxy.BreakDesignVisualizationLinkCommandList serverState = DocumentServiceMethods.GetBreakDesignVisualizationLinkCommandList(m_proxyInfo.SecurityContext);
            // The server result is wrapped directly, without a null check.
            return new BreakVisualizationLinks(serverState);
        }

        /// <summary>
        /// Sets the settings for breaking design visualization links.
        /// </summary>
        /// <param name="commandList">The design visualization link command list to store.</param>
        public void SetBreakDesignVisualizationLinkCommandList(BreakVisualizationLinks commandList)
        {
            // Only the wrapped server state is sent. A null commandList throws before any server
            // call.
            DocumentServiceMethods.SetBreakDesignVisualizationLinkCommandList(m_proxyInfo.SecurityContext, commandList.ServerState);
        }

        /// <summary>
        /// A method to determine if enforce working folder is enabled or disabled.
        /// </summary>
        /// <returns>True - Enforce working folder is enabled.</returns>
        public bool GetEnforceWorkingFolder()
        {
            return DocumentServiceMethods.GetEnforceWorkingFolder(m_proxyInfo.SecurityContext);
        }

        /// <summary>
        /// Set enforce working folder state.
        /// </summary>
        /// <param name="enforce"></param>
        public void SetEnforceWorkingFolder(bool enforce)
        {
            DocumentServiceMethods.SetEnforceWorkingFolder(m_proxyInfo.SecurityContext, enforce);
        }

        /// <summary>
        /// Gets the current working folder policy location. Note that this value
        /// has no meaning unless GetEnforceWorkingFolder returns True.
        /// </summary>
        /// <returns>The working folder policy location.</returns>
        public string GetRequiredWorkingFolderLocation()
        {
            return DocumentServiceMethods.GetRequiredWorkingFolderLocation(m_proxyInfo.SecurityContext);
        }

        /// <summary>
        /// Sets the working folder policy location. Note that this value
        /// has no meaning unless GetEnforceWorkingFolder returns True.
        /// </summary>
        /// <param name="location">The policy location of the working folder.</param>
        public void SetRequiredWorkingFolderLocation(string location)
        {
            // The location is stored whether or not enforcement is enabled. It matters only while
            // GetEnforceWorkingFolder returns true.
            DocumentServiceMethods.SetRequiredWorkingFolderLocation(m_proxyInfo.SecurityContext, location);
        }

        /// <summary>
        /// Determines if the CheckIn of CAD files from Explorer is allowed.
        /// </summary>
        /// <returns>True - Explorer check in of CAD file is blocked.</returns>
        public bool GetBlockExplorerDesignFileCheckin()
        {
            return DocumentServiceMethods.GetBlockExplorerDesignFileCheckin(m_proxyInfo.SecurityContext);
        }

        /// <summary>
        /// Sets the CAD file CheckIn policy for this Vault.
        /// </summary>
        /// <param name="block">True - Block Explorer CheckIn for CAD files.</param>
        public void SetBlockExplorerDesignFileCheckin(bool block)
        {
            DocumentServiceMethods.SetBlockExplorerDesignFileCheckin(m_proxyInfo.SecurityContext, block);
        }

        /// <summary>
        /// Sets the setting for preventing moves via drag and drop while the
        /// file has revisions or is not the latest.
        /// </summary>
        /// <param name="block">True - Prevent file move operations using drag and drop behavior if
        /// the file is not latest or has revisions.</param>
        public void SetRestrictMoveForRevisions(bool block)
        {
            // The wrapper name uses "ForRevisions" but calls the server method named for
            // "OnRevision". Both refer to the same setting.
            DocumentServiceMethods.SetRestrictMoveOnRevision(m_proxyInfo.SecurityContext, block);
        }

        /// <summary>
        /// Gets the setting for preventing moves via drag and drop while the
        /// file has revisions or is not the latest.
        /// </summary>
        /// <returns>True - Prevent file move operations using drag and drop behavior if
        /// the file is not latest or has revisions.</returns>
        public bool GetRestrictMoveForRevisions()
        {
            return DocumentServiceMethods.GetRestrictMoveOnRevision(m_proxyInfo.SecurityContext);
        }

        /// <summary>
        /// An system configuration for bulk file thresholds.
        /// </summary>
        /// <returns>The BulkFileThreshold object which contains the configured values.</returns>
        public BulkFileThreshold GetBulkFileThreshold()
        {
            // Each call fetches the threshold afresh and wraps it in a new BulkFileThreshold
            // object.
            return new BulkFileThreshold(
                DocumentServiceMethods.GetBulkFileThreshold(m_proxyInfo.SecurityContext));
        }
    }
}
