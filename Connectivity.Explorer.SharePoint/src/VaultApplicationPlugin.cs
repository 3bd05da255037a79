using System.Collections;

using Connectivity.Application.VaultBase;
using Connectivity.Explorer.SharePoint.Admin;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Document.Admin;
using Connectivity.Common;
using Connectivity.Explorer.Framework;
using ApplicationClass = Connectivity.Application.VaultBase.ApplicationClass;

namespace Connectivity.Explorer.SharePoint
{
    /// <summary>
    /// The vault application plugin provides a standard model for how a plugin-in is exposed to the Host application (i.e. Explorer, Dialog).
    /// </summary>
    public class VaultApplicationPlugin : IVaultApplicationBasePlugin
    {
        #region Properties

        /// <summary>
        /// Gets reference to the Vault Explorer App's application instance
        /// </summary>
        private ApplicationClass VaultExplorerAppBase
        {
            get { return Connectivity.Application.VaultBase.VaultExplorerAppBase.Instance; }
        }

        #endregion

        #region Constructors

        ///<summary>
        /// Default explicit constructor
        ///</summary>
        public VaultApplicationPlugin()
        {

        }

        #endregion

        #region Methods

        /// <summary>
        /// Initializes the application. Called by host.
        /// </summary>
        public void Initialize()
        {
            // Register the SendToSharePoint plugin with the send-to service.
            CommonApp.Instance.Services.Get<IPackAndGoSendToService>().AddPlugin(new SendToSharePointPlugin());
        }

        /// <summary>
        /// Collection of explorer object types added by the plugin.
        /// Called by host.
        /// </summary>
        public ArrayList ExplorerObjectTypes
        {
            get
            {
                return new ArrayList();
            }
        }

        /// <summary>
        /// Collection of navigation items to be added by the plugin.
        /// Called by host.
        /// </summary>
        public ArrayList NavigationItems
        {
            get
            {
                return new ArrayList();
            }
        }

        /// <summary>
        /// Collection of administration tabs to be added by the plugin.
        /// Called by host.
        /// </summary>
        public ArrayList AdministrationTabs
        {
            get
            {
                return new ArrayList();
            }
        }

        /// <summary>
        /// Tasks run after loading has completed.
        /// </summary>
        public void LoadComplete()
        {
            // Add SharePoint folder control to IntegrationAdminPage.
            IntegrationsAdminPage.AddControlTypes(new System.Collections.Generic.List<System.Type> { typeof(SharePointFolderControl) });

            // Initialize the PublishToSharePointCommand.
            PublishToSharePointCommand.Initialize();
        }

        /// <summary>
        /// Uninitializes the application. Called by host.
        /// </summary>
        public void Uninitialize()
        {
        }

        #endregion
    }
}
