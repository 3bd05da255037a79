/*
 * Wraps another ISearchProvider and forwards its type name, capabilities, default locations and
 * searches unchanged. The only behaviour it adds is in Search, which returns an empty result
 * instead of calling the wrapped provider while this provider's own EntityClassId is in the
 * exclusion set.
 */
using System.Collections.Generic;
using Connectivity.Request.Foundation.Currency;

namespace Connectivity.Explorer.Framework
{
    /// <summary>
    /// The search provider a property provider offers for one entity class (items "ITEM",
    /// change orders "CO"): it passes searches to the type's own provider unless its entity
    /// class is excluded (when the feature is off for the vault).
    /// </summary>
    public class LinkSearchProvider : ISearchProvider
    {
        private readonly ISearchProvider m_provider;
        /// <summary>
        /// A set, so adding an id twice is harmless and one removal clears it; other ids can be
        /// stored, but Search checks only EntityClassId.
        /// </summary>
        private readonly HashSet<string> m_exclusions = new HashSet<string>();

        public LinkSearchProvider(ISearchProvider provider, string entityClassId)
        {
            m_provider = provider;
            EntityClassId = entityClassId;
        }

        public string EntityClassId { get; private set; }

        public void AddEntityClassExclusion(string entityClassId)
        {
            m_exclusions.Add(entityClassId);
        }

        public void RemoveEntityClassExclusion(string entityClassId)
        {
            m_exclusions.Remove(entityClassId);
        }

        public bool IsExcluded(string entityClassId)
        {
            return m_exclusions.Contains(entityClassId);
        }

        public string SearchTypeName
        {
            get { return m_provider.SearchTypeName; }
        }

        public bool HasCapability(ESearchCapabilities capability)
        {
            return m_provider.HasCapability(capability);
        }

        public List<IExplorerTreenode> GetDefaultSearchLocations()
        {
            return m_provider.GetDefaultSearchLocations();
        }

        public IList<IExplorerObject> Search(SearchData searchData, GridPageController.PageContext context, out string resultBookmark,
            out int totalRowCount, out IndexingStatus indexingStatus, out int numRestrictedObjects)
        {
            // C# requires every out value to be assigned, so the excluded branch sets each one:
            // empty bookmark, zero rows, zero restricted, IndexingStatus.None. Together they read
            // as a search that found nothing.
            if (IsExcluded(EntityClassId))
            {
                resultBookmark = string.Empty;
                totalRowCount = 0;
                indexingStatus = IndexingStatus.None;
                numRestrictedObjects = 0;
                return new List<IExplorerObject>();
            }
            // The wrapped provider assigns all the out values here.
            return m_provider.Search(searchData, context, out resultBookmark, out totalRowCount, out indexingStatus, out numRestrictedObjects);
        }
    }
}
