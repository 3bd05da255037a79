using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Connectivity.Request.Runtime;

namespace Connectivity.Request.Foundation.Requests
{
    /// <summary> Reads the categories of one entity class from the server. </summary>
    public class GetAvailableCategories : RequestBase
    {
        private readonly Connection m_connection;
        private readonly string m_entityClassId;

        public GetAvailableCategories(Connection connection, string entityClassId)
        {
            m_connection = connection;
            m_entityClassId = entityClassId;
        }

        public List<EntityCategory> Result { get; private set; }

        /// <summary> Only the categories that are enabled (the default); false reads the disabled ones too. </summary>
        public bool EnabledOnly { get; set; } = true;

        public override void Execute(RequestContext context)
        {
            Result = m_connection.WebServiceManager.CategoryService.GetCategoriesByEntityClassId(m_entityClassId, EnabledOnly)
                .Select(c => new EntityCategory(c.Id, Color.FromArgb(c.Color), c.SysName, c.Name, c.Descr, null, c.IsDflt, true))
                .ToList();
        }
    }
}
