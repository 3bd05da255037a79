using Autodesk.Connectivity.WebServices;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils.Objects;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;

namespace Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils
{
    /// <summary>
    /// This interface provides methods to handle family search webservice.
    /// </summary>
    public interface IFamilySearchServer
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

        #region GetFileElements
        /// <summary>
        /// Get family types
        /// </summary>
        /// <param name="fileIterationIds">file iteration ids</param>
        /// <param name="searchClause">searchClause</param>
        /// <param name="startingBookmark">startingBookmark</param>
        /// <param name="pageInfo">pageInfo</param>
        /// <returns>family types</returns>
        FSFamilyType[] GetFileElements(long[] fileIterationIds, FSSearchClause searchClause, int startingBookmark, out PageInfo pageInfo);
        #endregion

        #region Get facet sets
        /// <summary>
        /// Get the facet sets
        /// </summary>
        /// <param name="fileIterationIds">file iterations</param>
        /// <param name="searchClause">search clause</param>
        /// <param name="filter">Specify the ordering of the facetsets</param>
        /// <param name="computeFacetValues">Compute facet values</param>
        /// <returns>facet sets</returns>
        FSFacetSet[] GetFacetSets(long[] fileIterationIds, FSSearchClause searchClause, FacetSetFilter filter, bool computeFacetValues);
        #endregion
    }
}
