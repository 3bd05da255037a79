using System;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils.Objects;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using System.Collections.Generic;

namespace Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils
{
    /// <summary>
    /// This interface provides methods for family search.
    /// </summary>
    public interface IFamilySearchHelper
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
        #endregion

        #region convert methods
        /// <summary>
        /// Convert the category to fs condition.
        /// </summary>
        /// <param name="category">category.</param>
        /// <returns>fs condition.</returns>
        FSSearchCondition ConvertSearchCondition(FSCategory category);

        /// <summary>
        /// Convert from facet value to search condition.
        /// </summary>
        /// <param name="facetSet">fs facet set.</param>
        /// <param name="facetValue">fs facet value.</param>
        /// <returns>fs search condition.</returns>
        FSSearchCondition ConvertSearchCondition(FSFacetSet facetSet, FSFacetValue facetValue);

        /// <summary>
        /// Conver user entered text to search condition.
        /// </summary>
        /// <param name="searchText">search text.</param>
        /// <returns>fs search condition.</returns>
        FSSearchCondition ConvertSearchCondition(string searchText);

        /// <summary>
        /// Convert vault selected file to search condition.
        /// </summary>
        /// <param name="selectedFile">Vault selected file.</param>
        /// <returns>fs search condition.</returns>
        FSSearchCondition ConvertSearchCondition(FileIteration selectedFile);

        /// <summary>
        /// Convert from file iteration id to search condition.
        /// </summary>
        /// <param name="fileIterationId">file iteration id.</param>
        /// <returns>fs search condition.</returns>
        FSSearchCondition ConvertSearchCondition(long fileIterationId);
        #endregion

        #region search condition methods
        /// <summary>
        /// Get root field value from search conditions.
        /// </summary>
        /// <param name="searchConditions">search conditions.</param>
        /// <returns>root field value.</returns>
        string GetRootFieldValue(List<FSSearchCondition> searchConditions);

        /// <summary>
        /// Check if the search condition is a result of searchtext entered by user.
        /// </summary>
        /// <param name="searchCondition">search condition to be checked.</param>
        /// <returns>true, if this is a search condition based for the user entered text.false, otherwise.</returns>
        bool IsSearchTextSearchCondition(FSSearchCondition searchCondition);

        /// <summary>
        /// Check if the search condition is based on file.
        /// </summary>
        /// <param name="searchCondition">search condition to be checked.</param>
        /// <returns>true, if this is a search condition based for a file.false, otherwise.</returns>
        bool IsFileSearchCondition(FSSearchCondition searchCondition);

        /// <summary>
        /// Check if search condition is a result of facet selection from the user.
        /// </summary>
        /// <param name="searchCondition">search condition to be checked.</param>
        /// <returns>true, if this is a search condition based for the facet selected.false, otherwise.</returns>
        bool IsFacetSearchCondition(FSSearchCondition searchCondition);
        #endregion

        #region filter
        /// <summary>
        /// Build a search clause to filter search type for search on library.
        /// </summary>
        /// <param name="searchConditions">search conditions.</param>
        /// <param name="supportMultiWords">if skip multi words.</param>
        /// <param name="skipFileSearchConditions">if skip file search condition.</param>
        /// <returns>built search clause.</returns>
        FSSearchClause BuildSearchClause(List<FSSearchCondition> searchConditions, bool supportMultiWords, bool skipFileSearchConditions);
        #endregion
    }
}
