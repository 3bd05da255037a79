using System.Collections.Generic;
using System.Linq;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Runtime;

namespace Connectivity.Request.Foundation.Requests
{
    /// <summary> A kind of related entity a where-used view may show (its id and its name). </summary>
    public class RelationshipFilterOption
    {
        public RelationshipFilterOption(string filterId, string filterName)
        {
            FilterId = filterId;
            FilterName = filterName;
        }

        public string FilterId { get; private set; }

        public string FilterName { get; private set; }

        public override string ToString()
        {
            return FilterName;
        }
    }

    /// <summary>
    /// The kinds of related entities a where-used view can load on demand: files, folders, items,
    /// change orders and each custom object definition of the server (by its name, shown by its
    /// plural display name).
    /// </summary>
    public class GetRelationshipLoadOnDemandFilterOptions : RequestBase
    {
        private readonly Connection m_connection;

        public GetRelationshipLoadOnDemandFilterOptions(Connection connection)
        {
            m_connection = connection;
        }

        public List<RelationshipFilterOption> Result { get; private set; }

        public override void Execute(RequestContext context)
        {
            List<RelationshipFilterOption> result = new List<RelationshipFilterOption>
            {
                new RelationshipFilterOption("FILE", "Files"),
                new RelationshipFilterOption("FLDR", "Folders"),
                new RelationshipFilterOption("Items", "Items"),
                new RelationshipFilterOption("ChangeOrder", "Change Orders"),
            };
            result.AddRange(m_connection.WebServiceManager.CustomEntityService.GetAllCustomEntityDefinitions()
                .Select(d => new RelationshipFilterOption(d.Name, string.IsNullOrEmpty(d.DispNamePlural) ? d.DispName : d.DispNamePlural)));
            Result = result;
        }
    }
}
