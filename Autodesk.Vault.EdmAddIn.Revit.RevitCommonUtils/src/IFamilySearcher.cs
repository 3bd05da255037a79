using Autodesk.Connectivity.WebServices;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils.Objects;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using System.Collections.Generic;

namespace Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils
{
    /// <summary>
    /// This interface provides methods to search.
    /// </summary>
    public interface IFamilySearcher
    {
        #region properties
        /// <summary>
        /// Root field id is to be used as root node in the hierarchical list of search conditions.
        /// </summary>
        string RootFieldID { get; }

        /// <summary>
        /// Root field id is to be specified as root in the fsClauses that are passed to search webservice. 
        /// </summary>
        string RootFieldDisplayName { get; }

        /// <summary>
        /// Searchtext field id is to be specified as the FS Field id that is used to search for a generic free form string.
        /// </summary>
        string SearchTextFieldID { get; }

        /// <summary>
        /// Generic file field id is to be specified as the fs field id that is to be used when querying for a file.
        /// </summary>
        string SelectedFileFieldID { get; }
        #endregion

        #region Search family types
        /// <summary>
        /// Get family types
        /// </summary>
        /// <param name="fileIterationIds">file iteration ids</param>
        /// <param name="fsSearchClause">search clause</param>
        /// <param name="startingBookmark">starting bookmark</param>
        /// <param name="pageInfo">page info</param>
        /// <returns>Family types</returns>
        List<FSFamilyType> GetFamilyTypes(long[] fileIterationIds, FSSearchClause fsSearchClause, int startingBookmark, out PageInfo pageInfo);
        #endregion

        #region Get categories
        /// <summary>
        /// Get categories
        /// </summary>
        /// <param name="categoriesToFilter">the categories used to filter</param>
        /// <returns>categories</returns>
        List<FSCategory> GetCategories(SortedSet<string> categoriesToFilter = null);
        #endregion

        #region Get Facet sets
        /// <summary>
        /// Get the facet sets
        /// </summary>
        /// <param name="fileIterationIds">files</param>
        /// <param name="searchClause">search clause</param>
        /// <param name="filter">Specify the ordering of the facet sets</param>
        /// <param name="computeFacetValues">Compute Facet values</param>
        /// <returns>Facet sets</returns>
        List<FSFacetSet> GetFacetSets(long[] fileIterationIds, FSSearchClause searchClause, FacetSetFilter filter, bool computeFacetValues);
        #endregion
    }
}
