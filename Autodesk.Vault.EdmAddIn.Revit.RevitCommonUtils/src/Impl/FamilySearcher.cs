/*
 * Wraps a family search server picked at construction and returns its element, facet-set and
 * category queries sorted by display name. Categories are built by requesting facet sets limited
 * to the root field and turning each one into an FSCategory. Excluded names are then removed and
 * the rest are sorted. Facet sets are sorted, and each set is rebuilt with its values sorted too.
 * The server choice reads the FamilySearchServerName application setting, and every value produces
 * a VaultFamilySearchServer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Connectivity.WebServices;
using global::Connectivity.Request.Runtime.Configuration;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils.Objects;

namespace Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils.Impl
{
    [AddinIOC.ActiveClass(typeof(IFamilySearcher))]
    public class FamilySearcher : IFamilySearcher
    {
        private const string SERVER_VAULT = "vault";

        private IFamilySearchServer _searchServer;

        public FamilySearcher()
        {
            InitializeFamilySearchServer();
        }

        /// <summary>
        /// Passes the call straight through to the server; startingBookmark and the returned
        /// pageInfo carry the paging position between calls.
        /// </summary>
        public List<FSFamilyType> GetFamilyTypes(long[] fileIterationIds, FSSearchClause fsSearchClause, int startingBookmark, out PageInfo pageInfo)
        {
            return _searchServer
                .GetFileElements(fileIterationIds, fsSearchClause, startingBookmark, out pageInfo)
                .ToList();
        }

        /// <summary>
        /// categoriesToFilter removes categories whose DisplayName is in the set. For example, with
        /// {"Is Image"}, a category displayed as "Is Image" is dropped before sorting.
        /// </summary>
        public List<FSCategory> GetCategories(SortedSet<string> categoriesToFilter = null)
        {
            var categories = GetAllCategoriesUnsorted();

            // Remove session variables/properties like "Is Image"/"SomeMetaData Is Valid" from filter results
            if(categoriesToFilter != null)
            {
                categories.RemoveAll(c => categoriesToFilter.Contains(c.DisplayName));
            }

            if (categories != null && categories.Count > 0)
            {
                categories.Sort(CompareFSCategory);
            }
            return categories;
        }

        /// <summary>
        /// The server's result is copied into a list so it can be sorted in place and each set
        /// rebuilt with ordered values.
        /// </summary>
        public List<FSFacetSet> GetFacetSets(long[] fileIterationIds, FSSearchClause searchClause, FacetSetFilter filter, bool computeFacetValues)
        {
            List<FSFacetSet> facetSets = _searchServer
                .GetFacetSets(fileIterationIds, searchClause, filter, computeFacetValues)
                .ToList();

            return SortFacetSetsAndValues(facetSets);
        }

        public string RootFieldID { get { return _searchServer.RootFieldID; } }
        public string RootFieldDisplayName { get { return _searchServer.RootFieldDisplayName; } }
        public string SearchTextFieldID { get { return _searchServer.SearchTextFieldID; } }
        public string SelectedFileFieldID { get { return _searchServer.SelectedFileFieldID; } }

        private List<FSCategory> GetAllCategoriesUnsorted()
        {
            // An Include filter on just the root field ID limits the facet sets to the root field,
            // and each one becomes a category.
            FacetSetFilter filter = new FacetSetFilter()
            {
                Typ = FilterType.Include,
                FilterPropDefIdArray = new string[] { RootFieldID }
            };
            // No file iteration IDs and an empty search clause are passed; computeFacetValues is
            // true.
            List<FSFacetSet> facetSets = GetFacetSets(null, new FSSearchClause(), filter, true);
            var categories = new List<FSCategory>();

            foreach (var facetSet in facetSets)
            {
                FSCategory category = ConvertFacetToCategories(facetSet);
                if (category != null)
                {
                    categories.Add(category);
                }
            }

            return categories;
        }

        private FSCategory ConvertFacetToCategories(FSFacetSet inputFacet)
        {
            return new FSCategory(inputFacet.PropDef);
        }

        /// <summary>
        /// Nulls sort last: [null, "B", "A"] becomes ["A", "B", null].
        /// </summary>
        private int CompareFSCategory(FSCategory x, FSCategory y)
        {
            if (x == null && y == null)
            {
                return 0;
            }
            if (x == null)
            {
                return 1;
            }
            if (y == null)
            {
                return -1;
            }

            return String.Compare(x.DisplayName, y.DisplayName);
        }

        /// <summary>
        /// Same null-last ordering as categories, keyed on the property definition's display name.
        /// </summary>
        private int CompareFSFacetSet(FSFacetSet x, FSFacetSet y)
        {
            if (x == null && y == null)
            {
                return 0;
            }
            if (x == null)
            {
                return 1;
            }
            if (y == null)
            {
                return -1;
            }

            return String.Compare(x.PropDef.DisplayName, y.PropDef.DisplayName);
        }

        private int CompareFSFacetValue(FSFacetValue x, FSFacetValue y)
        {
            if (x == null && y == null)
            {
                return 0;
            }
            if (x == null)
            {
                return 1;
            }
            if (y == null)
            {
                return -1;
            }

            // Values are compared by their string form, so "10" sorts before "9".
            return String.Compare(x.Value.ToString(), y.Value.ToString());
        }

        /// <summary>
        /// Sorts facet sets by display name and the values within each facet set.
        /// </summary>
        private List<FSFacetSet> SortFacetSetsAndValues(List<FSFacetSet> facetSets)
        {
            // Sorts the caller's list in place before the per-set value sorting.
            facetSets.Sort(CompareFSFacetSet);

            var sortedFacetSets = new List<FSFacetSet>();
            foreach (FSFacetSet facetSet in facetSets)
            {
                var sortedFacetValues = new List<FSFacetValue>();
                sortedFacetValues.AddRange(facetSet.FacetValueArray);
                sortedFacetValues.Sort(CompareFSFacetValue);
                // Each set is replaced by a new FSFacetSet holding the sorted copy of its values
                // and the same PropDef.
                sortedFacetSets.Add(new FSFacetSet(sortedFacetValues.ToArray(), facetSet.PropDef));
            }

            return sortedFacetSets;
        }

        private void InitializeFamilySearchServer()
        {
            if (GetFamilySearchServerName() == SERVER_VAULT)
            {
                _searchServer = new VaultFamilySearchServer();
            }
            else
            {
                // Default to VaultFamilySearchServer
                _searchServer = new VaultFamilySearchServer();
            }
        }

        /// <summary>
        /// The setting is lowercased before it is compared with "vault"; a missing or empty setting
        /// also gives "vault".
        /// </summary>
        private string GetFamilySearchServerName()
        {
            string serverName = ConfigUtil.GetApplicationSetting("FamilySearchServerName");
            if (String.IsNullOrEmpty(serverName))
            {
                return SERVER_VAULT;
            }
            return serverName.ToLower();
        }
    }
}
