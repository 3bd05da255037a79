/*
 * Deletes vault links from parents to entities in one web service call, built from the LinkInfo on
 * each entity.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Runtime;

namespace Connectivity.Request.Document.Request.Links
{
    /// <summary> Deletes links: each entity was reached through a link, which its LinkInfo's parent holds. </summary>
    public class DeleteLinks : RequestBase
    {
        private readonly Connection m_connection;
        private readonly List<IEntity> m_links;

        public DeleteLinks(Connection connection, List<IEntity> links)
        {
            m_connection = connection;
            m_links = links;
        }

        public override void Execute(RequestContext context)
        {
            // Entities with no LinkInfo, or with no parent in it, are skipped instead of failing.
            // An empty list still makes the call, with empty arrays.
            List<IEntity> links = m_links.Where(e => e.LinkInfo != null && e.LinkInfo.Parent != null).ToList();
            // The four arrays are parallel: index i pairs a parent's class and master id with an
            // entity's class and master id. All four must therefore come from the same filtered
            // list in the same order.
            m_connection.WebServiceManager.DocumentService.DeleteLinks(
                links.Select(e => e.LinkInfo.Parent.ServerEntityClassId).ToArray(),
                links.Select(e => e.LinkInfo.Parent.EntityMasterId).ToArray(),
                links.Select(e => e.ServerEntityClassId).ToArray(),
                links.Select(e => e.EntityMasterId).ToArray());
        }
    }
}
