/*
 * Turns categories, facet values, free search text and selected files into FSSearchCondition
 * objects, classifies existing conditions by their property id, and combines a list of them into
 * one FSSearchClause. Field ids come from the injected IFamilySearcher. A condition whose
 * PropDef.Id equals SearchTextFieldID is a text condition, one equal to SelectedFileFieldID is a
 * file condition, and every other condition counts as a facet. BuildSearchClause relies on these
 * checks to drop file conditions or to split text into one condition per word. GetRootFieldValue
 * reads the root category back out of a condition list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Autodesk.Connectivity.WebServices;
using Autodesk.Vault.EdmAddIn.Revit.AddinIOC;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils.Objects;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils.Impl.Exceptions;


namespace Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils.Impl
{
    [ActiveClass(typeof(IFamilySearchHelper))]
    public class FamilySearchHelper : IFamilySearchHelper
    {
        #region Members

        /// <summary>
        /// Supplies every field id used to build and classify conditions; the classifiers and
        /// root-field properties all dereference it.
        /// </summary>
        private IFamilySearcher _familySearcher = null;
        private const string AND_OPERATION = " AND ";
        private const string CATEGORY_CRITERIA = "Category:\"{0}\"";
        private const string SEARCHTEXT_CRITERIA = "(searchField:{0})";
        private const string FACET_CRITERIA = "{0}:\"{1}\"";
        private const string WHITE_SPACE = " ";

        #endregion

        #region Initialize

        public FamilySearchHelper(IFamilySearcher familySearcher)
        {
            _familySearcher = familySearcher;
        }

        #endregion

        #region IFamilySearchHelper<T> Members

        public FSSearchCondition ConvertSearchCondition(FSCategory category)
        {
            // The category's display name becomes the value, compared for equality against the
            // category's own property definition.
            return new FSSearchCondition(category.DisplayName, category.PropDef,
                                                    SearchOperator.IsEqualTo);
        }

        public FSSearchCondition ConvertSearchCondition(FSFacetSet facetSet, FSFacetValue facetValue)
        {
            // The facet value is compared in its string form against the facet set's property.
            return new FSSearchCondition(facetValue.Value.ToString(), facetSet.PropDef,
                                                    SearchOperator.IsEqualTo);
        }

        /// <summary>
        /// Builds the search text search condition.
        /// </summary>
        /// <param name="searchText">The search text.</param>
        /// <returns></returns>
        public FSSearchCondition ConvertSearchCondition(string searchText)
        {
            // Null or empty text yields no condition; BuildSearchClause skips null results.
            if (string.IsNullOrEmpty(searchText))
                return null;

            // The property definition is built on the spot with an empty display name and the
            // searcher's text field id, which is exactly what IsSearchTextSearchCondition checks
            // later; Contains lets the text match anywhere in the field.
            return new FSSearchCondition(searchText, new FSPropertyDef(string.Empty, _familySearcher.SearchTextFieldID,
                                                                       FileElementDataType.eSTRING, true, false),
                                                                        SearchOperator.Contains);
        }

        /// <summary>
        /// Builds the selected file search condition.
        /// </summary>
        /// <param name="selectedFile">The selected file.</param>
        /// <returns></returns>
        public FSSearchCondition ConvertSearchCondition(FileIteration selectedFile)
        {
            if (selectedFile == null)
                return null;

            // The file's iteration id becomes the value through the long overload below.
            return ConvertSearchCondition(selectedFile.EntityIterationId);
        }

        public FSSearchCondition ConvertSearchCondition(long fileIterationId)
        {
            // The id is paired with a string-typed property under the searcher's selected-file
            // field id, which IsFileSearchCondition uses to recognise it.
            return new FSSearchCondition(fileIterationId, new FSPropertyDef(string.Empty, _familySearcher.SelectedFileFieldID,
                                                                       FileElementDataType.eSTRING, true, false),
                                                                        SearchOperator.IsEqualTo);
        }

        public bool IsSearchTextSearchCondition(FSSearchCondition searchCondition)
        {
            if (searchCondition == null)
                return false;

            // string.Compare here is case-sensitive, so an id differing only in letter case is not
            // treated as the text field.
            if (string.Compare(searchCondition.PropDef.Id, _familySearcher.SearchTextFieldID) != 0)
                return false;

            return true;
        }

        public bool IsFileSearchCondition(FSSearchCondition searchCondition)
        {
            if (searchCondition == null)
                return false;

            if (string.Compare(searchCondition.PropDef.Id, _familySearcher.SelectedFileFieldID) != 0)
                return false;

            return true;
        }

        public bool IsFacetSearchCondition(FSSearchCondition searchCondition)
        {
            if (searchCondition == null)
                return false;

            // A facet condition is defined by exclusion: any non-null condition whose id is
            // neither the text nor the file field, root category conditions included.
            if (IsSearchTextSearchCondition(searchCondition) || IsFileSearchCondition(searchCondition))
                return false;

            return true;
        }

        public string GetRootFieldValue(List<FSSearchCondition> searchConditions)
        {
            string rootCategory = string.Empty;
            // Takes the value of the first condition on the root field and stops, so later root
            // conditions are ignored; with no match the result is an empty string, and a null list
            // throws.
            foreach (var searchCondition in searchConditions)
            {
                if (string.Compare(searchCondition.PropDef.Id, _familySearcher.RootFieldID) == 0)
                {
                    rootCategory = searchCondition.Value.ToString();
                    break;
                }
            }
            return rootCategory;
        }

        /// <summary>
        /// Builds the search clause.
        /// </summary>
        /// <param name="searchConditions">The search conditions.</param>
        /// <param name="supportMultiWords">The value to indicate if need to support multiple words search</param>
        /// <param name="skipFileSearchConditions">Skip the file search conditions due to the searchConditions with the file search will break some search query.</param>
        /// <returns></returns>
        public FSSearchClause BuildSearchClause(System.Collections.Generic.List<FSSearchCondition> searchConditions, bool supportMultiWords, bool skipFileSearchConditions)
        {
            List<FSSearchCondition> facetValueSearchConditions = new List<FSSearchCondition>();

            foreach (var searchCondition in searchConditions)
            {
                if (skipFileSearchConditions && IsFileSearchCondition(searchCondition))
                    continue;

                if (supportMultiWords && IsSearchTextSearchCondition(searchCondition))
                {
                    // Splits only on the space character and drops empty entries, so "oak  door "
                    // gives "oak" and "door", each becoming its own Contains condition; text made
                    // only of spaces contributes nothing.
                    string[] words = searchCondition.Value.ToString().Split(new string[] { WHITE_SPACE }, StringSplitOptions.RemoveEmptyEntries);
                    if (words == null || words.Length == 0)
                        continue;

                    foreach (var word in words)
                    {
                        var fsSearchCondText = ConvertSearchCondition(word);
                        if (fsSearchCondText != null)
                        {
                            facetValueSearchConditions.Add(fsSearchCondText);
                        }
                    }
                }
                else
                {
                    // Facet conditions, kept file conditions and text conditions when splitting is
                    // off pass through unchanged in their input order.
                    facetValueSearchConditions.Add(searchCondition);
                }
            }

            // An input with nothing left, such as an empty list or one holding only skipped file
            // conditions, yields null instead of a clause.
            if (facetValueSearchConditions.Count == 0)
                return null;

            return new FSSearchClause(facetValueSearchConditions.ToArray(), SearchRule.Must);
        }
        # endregion

        /// <summary>
        /// Both root-field properties pass straight through to the searcher and reflect whatever it
        /// currently reports.
        /// </summary>
        public string RootFieldID
        {
            get { return _familySearcher.RootFieldID; }
        }
        public string RootFieldDisplayName
        {
            get { return _familySearcher.RootFieldDisplayName; }
        }

        private string NormalizeForLucene(string conditionValue)
        {
            if (string.IsNullOrEmpty(conditionValue))
            {
                return conditionValue;
            }
            return conditionValue.Replace("\"", "");
        }
    }
}
