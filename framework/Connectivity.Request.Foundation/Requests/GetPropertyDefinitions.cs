using System.Linq;
using Autodesk.Connectivity.WebServices;
using EntityCategory = Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.EntityCategory;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Runtime;
using PropertyDefinition = Connectivity.Request.Foundation.Currency.PropertyDefinition;

namespace Connectivity.Request.Foundation.Requests
{
    /// <summary>
    /// Reads the property definitions of one entity class, or of all classes, from the server;
    /// the result is keyed by system name.
    /// </summary>
    public class GetPropertyDefinitions : RequestBase
    {
        private readonly Connection m_connection;
        private readonly string m_entityClassId;

        public GetPropertyDefinitions(Connection connection)
            : this(connection, null)
        {
        }

        public GetPropertyDefinitions(Connection connection, string entityClassId)
        {
            m_connection = connection;
            m_entityClassId = entityClassId;
            OmitInternalPropdefs = true;
            FilterByActive = true;
        }

        /// <summary> Leaves out the definitions the server keeps for itself. </summary>
        public bool OmitInternalPropdefs { get; set; }

        /// <summary> Leaves out the system definitions only administrators see (the server's internal ones): OmitInternalPropdefs under its other name. </summary>
        public bool FilterByAdminOnlySystemProps
        {
            get { return OmitInternalPropdefs; }
            set { OmitInternalPropdefs = value; }
        }

        /// <summary> Leaves out the inactive definitions. </summary>
        public bool FilterByActive { get; set; }

        /// <summary> When set, keeps only the definitions assigned to this category. </summary>
        public EntityCategory CategoryFilter { get; set; }

        /// <summary> Leaves out the system definitions, keeping those users defined. </summary>
        public bool FilterByUserDefinedOnly { get; set; }

        public PropertyDefinitionDictionary Result { get; private set; }

        public override void Execute(RequestContext context)
        {
            PropDefInfo[] infos = m_connection.WebServiceManager.PropertyService.GetPropertyDefinitionInfosByEntityClassId(m_entityClassId, null);
            long[] categoryPropDefIds = CategoryFilter == null ? null
                : m_connection.WebServiceManager.CategoryService.GetPropertyDefinitionIdsByCategoryId(CategoryFilter.ID);
            PropertyDefinitionDictionary result = new PropertyDefinitionDictionary();
            foreach (PropDef def in infos.Select(i => i.PropDef).Where(d => (!OmitInternalPropdefs || !d.IsInternal) && (!FilterByActive || d.IsAct)
                && (!FilterByUserDefinedOnly || !d.IsSys) && (categoryPropDefIds == null || categoryPropDefIds.Contains(d.Id))))
            {
                PropertyDefinition definition = new PropertyDefinition(def.Id, def, def.SysName, def.DispName, PropertyDefinition.ToDataType(def.Typ));
                if (m_entityClassId != null)
                    definition.AssociatedEntityClasses.Add(new EntityClassAssociation(new EntityClass(m_entityClassId)));
                result.Add(definition);
            }
            Result = result;
        }
    }
}
