/*
 * Builds one shared list of comparisons, each pairing a search type with its display text and
 * whether the user must enter a value, and picks defaults from it for each kind of condition. The
 * list is created once, on first use of SearchParametersBase. DefaultComparers maps a
 * ConditionType to an ordered array of search types and looks each one up with Find. Every caller
 * therefore gets the same SearchComparer instances, ordered as in that array rather than as in the
 * shared list.
 */
using System.Collections.Generic;
using System.Linq;
using Connectivity.Request.Foundation.Currency;

namespace Connectivity.Explorer.Framework
{
    /// <summary> A comparison offered in a condition builder's list: the search type and the text shown for it. One instance per search type. </summary>
    public class SearchComparer
    {
        /// <summary>
        /// Internal, so code outside this assembly cannot create comparers and gets them from
        /// AvailableComparisons instead.
        /// </summary>
        internal SearchComparer(SearchType type, string displayName, bool needsValue)
        {
            Type = type;
            DisplayName = displayName;
            NeedsValue = needsValue;
        }

        public SearchType Type { get; private set; }

        public string DisplayName { get; private set; }

        /// <summary> False for comparisons that carry no value (empty, unset, true/false, relative dates). </summary>
        public bool NeedsValue { get; private set; }

        /// <summary>
        /// Returning DisplayName lets a list or combo box that shows items by ToString display the
        /// comparison text without a DisplayMember.
        /// </summary>
        public override string ToString()
        {
            return DisplayName;
        }
    }

    /// <summary> Every comparison a condition builder knows, one shared instance each. </summary>
    public class SearchComparerCollection : List<SearchComparer>
    {
        /// <summary>
        /// Scans the list in order and returns the first entry of the type, or null when none
        /// matches; as built, the list holds each type once.
        /// </summary>
        public SearchComparer Find(SearchType type)
        {
            return this.FirstOrDefault(c => c.Type == type);
        }
    }

    /// <summary> The comparisons that searches and rules are built from. </summary>
    public class SearchParametersBase
    {
        /// <summary>
        /// Created once by the static initializer; AvailableComparisons hands out this same mutable
        /// list, so anything added to or removed from it is also seen by DefaultComparers.
        /// </summary>
        private static readonly SearchComparerCollection s_available = CreateAvailable();

        public static SearchComparerCollection AvailableComparisons
        {
            get { return s_available; }
        }

        /// <summary>
        /// The order of the adds is the order AvailableComparisons lists them in, 31 entries with
        /// distinct types; the third argument is false for empty, unset, true/false and today/week
        /// entries.
        /// </summary>
        private static SearchComparerCollection CreateAvailable()
        {
            SearchComparerCollection all = new SearchComparerCollection();
            all.Add(new SearchComparer(SearchType.Contains, "contains", true));
            all.Add(new SearchComparer(SearchType.NotContain, "does not contain", true));
            all.Add(new SearchComparer(SearchType.NotContainAllOf, "does not contain all of", true));
            all.Add(new SearchComparer(SearchType.NotContainAnyOf, "does not contain any of", true));
            all.Add(new SearchComparer(SearchType.EqualsValue, "is (exactly)", true));
            all.Add(new SearchComparer(SearchType.NotEqual, "is not", true));
            all.Add(new SearchComparer(SearchType.Begins, "starts with", true));
            all.Add(new SearchComparer(SearchType.Ends, "ends with", true));
            all.Add(new SearchComparer(SearchType.Greater, "greater than", true));
            all.Add(new SearchComparer(SearchType.GreaterOrEqual, "greater than or equal to", true));
            all.Add(new SearchComparer(SearchType.Less, "less than", true));
            all.Add(new SearchComparer(SearchType.LessOrEqual, "less than or equal to", true));
            all.Add(new SearchComparer(SearchType.NumericallyGreater, "greater than (number)", true));
            all.Add(new SearchComparer(SearchType.NumericallyGreaterOrEqual, "greater than or equal to (number)", true));
            all.Add(new SearchComparer(SearchType.NumericallyLess, "less than (number)", true));
            all.Add(new SearchComparer(SearchType.NumericallyLessOrEqual, "less than or equal to (number)", true));
            all.Add(new SearchComparer(SearchType.IsEmpty, "is empty", false));
            all.Add(new SearchComparer(SearchType.IsNotEmpty, "is not empty", false));
            all.Add(new SearchComparer(SearchType.IsUnset, "is unset", false));
            all.Add(new SearchComparer(SearchType.ValueIsEmpty, "value is empty", false));
            all.Add(new SearchComparer(SearchType.ValueIsNotEmpty, "value is not empty", false));
            all.Add(new SearchComparer(SearchType.ValueIsUnset, "value is unset", false));
            all.Add(new SearchComparer(SearchType.ValueIsNotUnset, "value is not unset", false));
            all.Add(new SearchComparer(SearchType.BooleanTrue, "is true", false));
            all.Add(new SearchComparer(SearchType.BooleanFalse, "is false", false));
            all.Add(new SearchComparer(SearchType.Today, "is today", false));
            all.Add(new SearchComparer(SearchType.Yesterday, "is yesterday", false));
            all.Add(new SearchComparer(SearchType.ThisWeek, "is this week", false));
            all.Add(new SearchComparer(SearchType.LastWeek, "is last week", false));
            all.Add(new SearchComparer(SearchType.DaysPrior, "days prior", true));
            all.Add(new SearchComparer(SearchType.DaysAfter, "days after", true));
            return all;
        }

        /// <summary> The comparisons offered by default for one kind of condition. </summary>
        internal static List<SearchComparer> DefaultComparers(ConditionType type)
        {
            SearchType[] types;
            // Each case fixes both which comparisons a condition offers and their order in the
            // builder's list: Numeric 13, DateTime 9, Boolean 4, DaySum 2, the text set 10.
            switch (type)
            {
                // Numeric conditions offer both the plain Greater/Less comparisons and their
                // Numerically variants, plus IsUnset, which no other kind offers here.
                case ConditionType.Numeric:
                    types = new[] { SearchType.EqualsValue, SearchType.NotEqual, SearchType.Less, SearchType.LessOrEqual, SearchType.Greater, SearchType.GreaterOrEqual,
                        SearchType.NumericallyLess, SearchType.NumericallyLessOrEqual, SearchType.NumericallyGreater, SearchType.NumericallyGreaterOrEqual,
                        SearchType.IsUnset, SearchType.IsEmpty, SearchType.IsNotEmpty };
                    break;
                // DateTime offers only is, less than and greater than among valued comparisons;
                // NotEqual and the or-equal forms are not offered.
                case ConditionType.DateTime:
                    types = new[] { SearchType.EqualsValue, SearchType.Less, SearchType.Greater, SearchType.Today, SearchType.Yesterday, SearchType.ThisWeek, SearchType.LastWeek,
                        SearchType.IsEmpty, SearchType.IsNotEmpty };
                    break;
                case ConditionType.Boolean:
                    types = new[] { SearchType.BooleanTrue, SearchType.BooleanFalse, SearchType.IsEmpty, SearchType.IsNotEmpty };
                    break;
                case ConditionType.DaySum:
                    types = new[] { SearchType.DaysPrior, SearchType.DaysAfter };
                    break;
                // Text, Property, SelectedPropertyOwner and any value outside the enum all get the
                // text comparisons.
                case ConditionType.Text:
                case ConditionType.Property:
                case ConditionType.SelectedPropertyOwner:
                default:
                    types = new[] { SearchType.Contains, SearchType.NotContain, SearchType.EqualsValue, SearchType.NotEqual, SearchType.Begins, SearchType.Ends,
                        SearchType.NotContainAllOf, SearchType.NotContainAnyOf, SearchType.IsEmpty, SearchType.IsNotEmpty };
                    break;
            }
            // Each type is looked up in the shared list and nulls are dropped, so a type missing
            // from it is left out instead of adding a null; for Boolean this gives is true, is
            // false, is empty and is not empty, in that order, in a new list each call.
            return types.Select(t => s_available.Find(t)).Where(c => c != null).ToList();
        }
    }
}
