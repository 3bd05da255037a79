/*
 * Builds the rows and label parameters for a report about one container object, whose entity may
 * be a folder. The constructor passes the RDL template to the base provider and stores the root
 * object and the options for children, dependents and link classes. GetDataRows sends those
 * options in one GetReportEntities request through the shared request executor. It then turns each
 * returned entity into an explorer object through EntityToExplorerObjectService. GetReportParams
 * is independent of that path and reads the current connection for the user and vault names.
 */
namespace Connectivity.Explorer.DocumentPS.Providers
{
    using Connectivity.Application.VaultBase;
    using Connectivity.Common;
    using Connectivity.Explorer.Document;
    using Connectivity.Explorer.Framework;
    using Connectivity.Explorer.Document.ViewModel;
    using Connectivity.Explorer.Framework.Services;
    using Connectivity.Request.Foundation.Currency;
    using System.Collections.Generic;
    using System.Xml;
    using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
    using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
    using Request.Foundation.Requests;
    using Connectivity.Services.Document;
    using IEntity = Connectivity.Request.Foundation.Currency.IEntity;
    using Folder = Connectivity.Services.Document.Folder;
    using EntityClass = Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.EntityClass;

    /// <summary>
    /// Provides load of report representing 
    /// </summary>
    internal class ReportableContainerExplorerObjectReportDataProvider : ReportDataTableProvider
    {
        /// <summary>
        /// Object whose Entity is the report's root; both GetReportParams and GetDataRows read it.
        /// </summary>
        private IReportableContainerExplorerObject m_reportableObject;
        private bool m_includeChildren;
        private bool m_includeDependents;
        /// <summary>
        /// Link entity classes passed unchanged into the GetReportEntities request; the provider
        /// neither copies nor checks this list.
        /// </summary>
        private List<EntityClass> m_linkTypesToInclude;

        /// <summary>
        /// Creates a new instance of ReportableContainerExplorerObjectReportDataProvider
        /// </summary>
        public ReportableContainerExplorerObjectReportDataProvider(XmlDocument rdlTemplate, IReportableContainerExplorerObject reportableObject,
            bool includeChildren, bool includeDependents, List<EntityClass> linkTypesToInclude)
            : base(rdlTemplate)
        {
            m_reportableObject = reportableObject;
            m_includeChildren = includeChildren;
            m_includeDependents = includeDependents;
            m_linkTypesToInclude = linkTypesToInclude;
        }


        /// <summary>
        /// Gets the parameters that are used to create labels in report.
        /// </summary>
        /// <returns>The parameters that are used to create labels in report.</returns>
        public Dictionary<string, string> GetReportParams()
        {
            var param = new Dictionary<string, string>();

            // Values come from the connection current when this method is called, not when the
            // provider was built.
            param["Vault_UserName"] = ConnectionManager.Instance.Connection.UserName;
            param["Vault_VaultName"] = ConnectionManager.Instance.Connection.Vault;
            // A folder is labelled by its FullName rather than its short name; any other entity
            // falls back to its EntityName.
            if (m_reportableObject.Entity is Folder)
                param["Vault_FolderName"] = (m_reportableObject.Entity as Folder).FullName;
            else
                param["Vault_FolderName"] = m_reportableObject.Entity.EntityName;
            return param;
        }

        /// <summary>
        /// Gets all explorer objects that are related to select ExplorerObject.
        /// </summary>
        /// <returns>Collection of objects that are displayed in report.</returns>
        protected override List<IExplorerObject> GetDataRows()
        {
            List<IExplorerObject> dataRows = new List<IExplorerObject>();
            // Progress goes to 0 before the request and to 100 after conversion, both under the
            // same step.
            ReportProgress(Steps.GetReportItemsbegin, 0);

            GetReportEntities request = new GetReportEntities(ConnectionManager.Instance.Connection, m_reportableObject.Entity, m_includeChildren, m_includeDependents, m_linkTypesToInclude);
            // Result is read as soon as Execute returns, so the rows depend on Execute having
            // filled it by then.
            RequestRuntimeManager.Instance.RequestExecutor.Execute(request);
            List<IEntity> entityList = request.Result;

            //convert entity ot explorer object
            EntityToExplorerObjectService entityConvertSvc = CommonApp.Instance.Services.Get<EntityToExplorerObjectService>();
            // If no conversion service is registered, the list stays empty and is returned that
            // way, though progress still reaches 100.
            if (entityConvertSvc != null)
            {
                foreach (IEntity entity in entityList)
                {
                    IExplorerObject explorerObj = entityConvertSvc.GetExplorerObject(entity);
                    // Entities with no explorer-object form are dropped, so there can be fewer
                    // rows than returned entities.
                    if (explorerObj != null)
                        dataRows.Add(explorerObj);
                }
            }

            ReportProgress(Steps.GetReportItemsbegin, 100);
            return dataRows;
        }
    }
}
