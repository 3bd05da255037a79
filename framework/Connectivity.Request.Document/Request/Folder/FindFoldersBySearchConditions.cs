/*
 * Filters folders by search conditions on the client side. Execute first gathers the candidate
 * folders. It then resolves each condition's property name with GetPropertyDefinition and reads
 * all candidates' values in one GetPropertyValues request. A folder is kept only if that folder's
 * values meet every condition. Both inner requests share this request's connection and context.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Common;
using Connectivity.Request.Document.Internal.Utils;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Foundation.Requests;
using Connectivity.Request.Runtime;
using Connectivity.Services.Document;
using PropertyDefinition = Connectivity.Request.Foundation.Currency.PropertyDefinition;
using SearchCondition = Connectivity.Request.Common.SearchCondition;

namespace Connectivity.Request.Document.Request.Folder
{
    /// <summary>
    /// The folders under the given ones (the root when none is given), themselves included, that meet
    /// every condition; with recurseFolders, their subfolders too.
    /// </summary>
    public class FindFoldersBySearchConditions : RequestBase
    {
        private readonly Connection m_connection;
        private readonly List<global::Connectivity.Services.Document.Folder> m_folders;
        private readonly bool m_recurseFolders;
        private readonly List<SearchCondition> m_conditions;

        public FindFoldersBySearchConditions(Connection connection, List<global::Connectivity.Services.Document.Folder> folders, bool recurseFolders,
            List<SearchCondition> conditions, List<object> sortConditions, bool latestOnly, string bookmark)
        {
            m_connection = connection;
            m_folders = folders;
            m_recurseFolders = recurseFolders;
            m_conditions = conditions;
        }

        public SearchResult Result { get; private set; }

        public override void Execute(RequestContext context)
        {
            ProxyContext.Use(m_connection);
            List<global::Connectivity.Services.Document.Folder> candidates = new List<global::Connectivity.Services.Document.Folder>();
            foreach (global::Connectivity.Services.Document.Folder folder in m_folders.Count > 0 ? m_folders : new List<global::Connectivity.Services.Document.Folder> { FolderServices.Instance.GetRootFolder() })
            {
                candidates.Add(folder);
                // With true, GetFolders returns every folder below, so a given folder nested under
                // another given folder is listed twice when recursing.
                if (m_recurseFolders)
                    candidates.AddRange(FolderServices.Instance.GetFolders(folder, true));
            }

            // Holds one entry per condition, in the same order, including null for a name with no
            // definition. This keeps definitions[i] paired with m_conditions[i] below.
            List<PropertyDefinition> definitions = new List<PropertyDefinition>();
            foreach (SearchCondition condition in m_conditions)
            {
                GetPropertyDefinition request = new GetPropertyDefinition(m_connection, condition.PropertyName);
                request.Execute(context);
                definitions.Add(request.Result);
            }
            // Null definitions are filtered out only for this lookup, so GetPropertyValues never
            // receives one.
            GetPropertyValues values = new GetPropertyValues(m_connection, candidates.Cast<IEntity>().ToList(), definitions.Where(d => d != null).ToList());
            values.Execute(context);

            // A condition with a definition is tested with whether the folder has a value for it
            // and what that value is. A condition without a definition is tested as absent with
            // null. With no conditions, All is true, so every candidate is kept.
            Result = new SearchResult
            {
                Folders = candidates.Where(folder => m_conditions.Select((c, i) => definitions[i] != null
                        ? c.IsMetBy(values.Result.GetValues(folder).ContainsKey(definitions[i]), values.Result.GetValue(folder, definitions[i]))
                        : c.IsMetBy(false, null))
                    .All(met => met)).ToList()
            };
        }

        /// <summary> The folders found. </summary>
        public class SearchResult
        {
            public List<global::Connectivity.Services.Document.Folder> Folders { get; set; }
        }
    }
}
