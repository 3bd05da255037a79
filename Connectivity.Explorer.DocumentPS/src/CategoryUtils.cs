/*
 * Helpers for picking unused names and for converting saved search filters between two shapes. One
 * is the Condition (property definition id, operator, string value) and the other is the
 * SearchCondition (property system name, search type, value). ToSearchCondition and
 * ConvertToConditonList run opposite ways and meet through placeholder tokens such as %TODAY% and
 * the Boolean tokens 1 and 0. Going one way, a token becomes its own SearchType with a null value;
 * going back, the type collapses to EqualsTo and the token is restored. Both directions resolve
 * properties through the PropertyProvider's Definitions and skip properties it does not know,
 * while GetInitialName uses CheckExistence to find a name not yet taken, ignoring case.
 */
using System;
using System.Globalization;
using System.Collections.Generic;

using Autodesk.Connectivity.WebServices;

using Connectivity.Request.Foundation.Currency;

using Connectivity.Explorer.Framework;
using PropertyDefinition = Connectivity.Request.Foundation.Currency.PropertyDefinition;


namespace Connectivity.Explorer.DocumentPS
{
    public class CategoryUtils
    {
        /// <summary> The category's colour key (see the request framework's CategoryUtils). </summary>
        public static string GetColorIntValueAsString(Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.EntityCategory category)
        {
            return Connectivity.Request.Foundation.Shared.CategoryUtils.GetColorIntValueAsString(category);
        }

        /// <summary>
        /// Returns defaultName when nameList has no case-insensitive match; otherwise it appends
        /// the first free counter. With the list {"Folder", "folder (1)"} and default "Folder", the
        /// loop tries "Folder" (taken), then "Folder (1)" (taken, since case is ignored), and
        /// returns "Folder (2)". The suffix is always built from defaultName, so counters never
        /// nest as "Folder (1) (2)". nameList must not be null, and each attempt rescans the whole
        /// list.
        /// </summary>
        public static string GetInitialName(string defaultName, List<string> nameList)
        {
            int count = 1;
            string initialName = defaultName;
            while ( CheckExistence( initialName, nameList))
            {
                initialName = string.Format("{0} ({1})", defaultName, count);
                count++;
            }
            return initialName;
        }

        /// <summary>
        /// Linear search that ignores case and uses the invariant culture; it returns true at the
        /// first match and false for an empty list.
        /// </summary>
        public static bool CheckExistence(string name, List<string> nameList)
        {
            bool existed = false;
            foreach (string oldName in nameList)
            {
                if ( string.Compare( oldName, name, true, CultureInfo.InvariantCulture) == 0)
                {
                    existed = true;
                    break;
                }
            }
            return existed;
        }
        
        /// <summary>
        /// Same search as the overload above, but it also reports the stored spelling: looking for
        /// "DRAWINGS" in {"Drawings"} returns true and sets originalName to "Drawings". When
        /// nothing matches, originalName keeps whatever value the caller passed in.
        /// </summary>
        public static bool CheckExistence(string name, List<string> nameList, ref string originalName)
        {
            bool existed = false;
            foreach (string oldName in nameList)
            {
                if (string.Compare(oldName, name, true, CultureInfo.InvariantCulture) == 0)
                {
                    originalName = oldName;
                    existed = true;
                    break;
                }
            }
            return existed;
        }

        /// <summary>
        /// A name is valid when it is non-empty and contains none of the nine characters listed
        /// below. "Plans/2" is rejected, while a name made only of spaces passes, because only null
        /// and empty are checked.
        /// </summary>
        public static bool VerifyValid(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return false;
            }

            char[] disableChars = new char[9];
            disableChars[0] = '\\';
            disableChars[1] = '/';
            disableChars[2] = ':';
            disableChars[3] = '*';
            disableChars[4] = '?';
            disableChars[5] = '<';
            disableChars[6] = '>';
            disableChars[7] = '|';
            disableChars[8] = '"';

            if (name.IndexOfAny(disableChars) != -1)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Converts a stored Condition into a SearchCondition, or returns null when the provider
        /// has no definition for condition.PropDefID, so callers must handle null. The search type
        /// comes from the operator, refined by the value for EqualsTo, and the value is kept only
        /// when GetOriginalValueBySearchCondition leaves it non-empty. Example: EqualsTo with
        /// "%today%" gives Today and a null value; EqualsTo with "1" gives BooleanTrue and null on
        /// a Boolean property, but stays EqualsTo with "1" on a text property. condition.Value must
        /// not be null, since both helpers call ToUpper on it.
        /// </summary>
        public static SearchCondition ToSearchCondition(PropertyProvider propertyProvider, Condition condition)
        {
            if (propertyProvider.Definitions.ContainsKey(condition.PropDefID))
            {
                PropertyDefinition propDef = propertyProvider.Definitions[condition.PropDefID];
                return new SearchCondition(propDef.SystemName,
                                           ConditionOperatorsToSearchType(condition.Operator, propDef.DataType, condition.Value),
                                           GetOriginalValueBySearchCondition(condition, propDef.DataType) == string.Empty ? null : condition.Value);
            }

            return null;
        }

        /// <summary>
        /// Applies the reverse of ToSearchCondition to a list. Search conditions whose PropertyKey
        /// has no definition are dropped, so the result can be shorter than the input but keeps its
        /// order. A null value is replaced based on the search type: Today becomes "%TODAY%",
        /// BooleanTrue becomes "1", and other types with a null value become the empty string.
        /// </summary>
        public static List<Condition> ConvertToConditonList( PropertyProvider propertyProvider, 
                                                                     List<SearchCondition> searchConditonArrayList)
        {
            List<Condition> conditionList = new List<Condition>();
            // setup conditions
            foreach (SearchCondition searchCondition in searchConditonArrayList)
            {
                if (propertyProvider.Definitions.ContainsKey(searchCondition.PropertyKey))
                {
                    long propDefId = propertyProvider.Definitions[searchCondition.PropertyKey].Id;
                    // Date and Boolean search types all collapse to EqualsTo here; the substituted
                    // value on the next line is what keeps them apart.
                    ConditionOperators conditionOperator = SearchTypeToConditionOperatorsEnum(searchCondition.Type);
                    string conditionValue = (searchCondition.Value == null) ? GetSubstituteValueBySearchType(searchCondition) : searchCondition.Value;
                    Condition condition = new Condition(propDefId, conditionOperator, conditionValue);
                    conditionList.Add(condition);
                }
            }

            return conditionList;
        }

        /// <summary>
        /// Maps each SearchType to the ConditionOperators member with the same meaning. The nine
        /// types grouped under EqualsTo lose their distinction unless the value carries a token,
        /// and any SearchType not listed throws ArgumentOutOfRangeException.
        /// </summary>
        private static Connectivity.Request.Foundation.Currency.ConditionOperators SearchTypeToConditionOperatorsEnum(Connectivity.Request.Foundation.Currency.SearchType searchType)
        {
            switch (searchType)
            {
                case Connectivity.Request.Foundation.Currency.SearchType.GreaterThan:
                    return ConditionOperators.GreaterThan;
                case Connectivity.Request.Foundation.Currency.SearchType.GreaterThanEquals:
                    return ConditionOperators.GreaterThanEquals;
                case Connectivity.Request.Foundation.Currency.SearchType.EqualsTo:
                case Connectivity.Request.Foundation.Currency.SearchType.Yesterday:
                case Connectivity.Request.Foundation.Currency.SearchType.Today:
                case Connectivity.Request.Foundation.Currency.SearchType.Tomorrow:
                case Connectivity.Request.Foundation.Currency.SearchType.LastWeek:
                case Connectivity.Request.Foundation.Currency.SearchType.ThisWeek:
                case Connectivity.Request.Foundation.Currency.SearchType.NextWeek:
                case Connectivity.Request.Foundation.Currency.SearchType.BooleanTrue:
                case Connectivity.Request.Foundation.Currency.SearchType.BooleanFalse:
                    return ConditionOperators.EqualsTo;
                case Connectivity.Request.Foundation.Currency.SearchType.LessThan:
                    return ConditionOperators.LessThan;
                case Connectivity.Request.Foundation.Currency.SearchType.LessThanEquals:
                    return ConditionOperators.LessThanEquals;
                case Connectivity.Request.Foundation.Currency.SearchType.Between:
                    return ConditionOperators.Between;
                case Connectivity.Request.Foundation.Currency.SearchType.Contain:
                    return ConditionOperators.Contain;
                case Connectivity.Request.Foundation.Currency.SearchType.BeginWith:
                    return ConditionOperators.BeginWith;
                case Connectivity.Request.Foundation.Currency.SearchType.EndedWith:
                    return ConditionOperators.EndedWith;
                case Connectivity.Request.Foundation.Currency.SearchType.NotEqualsTo:
                    return ConditionOperators.NotEqualsTo;
                case Connectivity.Request.Foundation.Currency.SearchType.NotContain:
                    return ConditionOperators.NotContain;
                case Connectivity.Request.Foundation.Currency.SearchType.NotBeginWith:
                    return ConditionOperators.NotBeginWith;
                case Connectivity.Request.Foundation.Currency.SearchType.NotEndedWith:
                    return ConditionOperators.NotEndedWith;
                case Connectivity.Request.Foundation.Currency.SearchType.IsEmpty:
                    return ConditionOperators.IsEmpty;
                default:
                    throw new ArgumentOutOfRangeException("SearchType is not valid.");
            }
        }

        /// <summary>
        /// Produces the value to store for types whose meaning lives in the type itself. The tokens
        /// are upper case and match the strings that GetOriginalValueBySearchCondition and
        /// ConditionOperatorsToSearchType recognise. A Today condition therefore becomes EqualsTo
        /// "%TODAY%" and turns back into Today.
        /// </summary>
        private static string GetSubstituteValueBySearchType(Connectivity.Request.Foundation.Currency.SearchCondition searchCondition)
        {
            switch (searchCondition.Type)
            {
                case SearchType.Today:
                    return "%TODAY%";
                case SearchType.Tomorrow:
                    return "%TOMORROW%";
                case SearchType.Yesterday:
                    return "%YESTERDAY%";
                case SearchType.NextWeek:
                    return "%NEXTWEEK%";
                case SearchType.LastWeek:
                    return "%LASTWEEK%";
                case SearchType.ThisWeek:
                    return "%THISWEEK%";
                case SearchType.BooleanTrue:
                    // Boolean search types are stored as "1" and "0"; the reverse mapping accepts
                    // these alongside "TRUE" and "FALSE".
                    return 1.ToString();
                case SearchType.BooleanFalse:
                    return 0.ToString();
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Decides which Condition values carry over into a SearchCondition, where an empty result
        /// means the value is dropped. Date tokens always map to empty. Boolean tokens map to empty
        /// only for Boolean properties, so on other data types "1" or "true" stays an ordinary
        /// value. Any other value, including an empty string, is returned unchanged, and
        /// ToSearchCondition drops an empty one too. Matching ignores case through ToUpper.
        /// </summary>
        private static string GetOriginalValueBySearchCondition(Connectivity.Request.Foundation.Currency.Condition condition, Connectivity.Request.Foundation.Currency.PropertyDefinition.EDataType dataType)
        {
            switch (condition.Value.ToUpper())
            {
                case @"%TODAY%":
                case @"%TOMORROW%":
                case @"%YESTERDAY%":
                case @"%NEXTWEEK%":
                case @"%LASTWEEK%":
                case @"%THISWEEK%":
                    return string.Empty;
                case @"1":
                case @"TRUE":
                    return (dataType != Connectivity.Request.Foundation.Currency.PropertyDefinition.EDataType.Boolean ) ? condition.Value : string.Empty;
                case @"0":
                case @"FALSE":
                    return (dataType != Connectivity.Request.Foundation.Currency.PropertyDefinition.EDataType.Boolean ) ? condition.Value : string.Empty;
                default:
                    return condition.Value;
            }
        }

        /// <summary>
        /// Only EqualsTo looks at the value: a date token selects the matching relative-date type,
        /// and a Boolean token selects BooleanTrue or BooleanFalse when dataType is Boolean. Every
        /// other operator maps one to one whatever the value, so "%TODAY%" with GreaterThan stays
        /// GreaterThan. An operator not listed throws ArgumentOutOfRangeException.
        /// </summary>
        private static SearchType ConditionOperatorsToSearchType(ConditionOperators conditionOperators, 
                                                      Connectivity.Request.Foundation.Currency.PropertyDefinition.EDataType dataType,
                                                      string value)
        {
            switch (conditionOperators)
            {
                case ConditionOperators.GreaterThan:
                    return SearchType.GreaterThan;
                case ConditionOperators.GreaterThanEquals:
                    return SearchType.GreaterThanEquals;
                case ConditionOperators.EqualsTo:
                    switch (value.ToUpper())
                    {
                        case @"%TODAY%":
                            return SearchType.Today;
                        case @"%TOMORROW%":
                            return SearchType.Tomorrow;
                        case @"%YESTERDAY%":
                            return SearchType.Yesterday;
                        case @"%NEXTWEEK%":
                            return SearchType.NextWeek;
                        case @"%LASTWEEK%":
                            return SearchType.LastWeek;
                        case @"%THISWEEK%":
                            return SearchType.ThisWeek;
                        case @"1":
                        case @"TRUE":
                            return (dataType != Connectivity.Request.Foundation.Currency.PropertyDefinition.EDataType.Boolean ) ? SearchType.EqualsTo : SearchType.BooleanTrue;
                        case @"0":
                        case @"FALSE":
                            return (dataType != Connectivity.Request.Foundation.Currency.PropertyDefinition.EDataType.Boolean) ? SearchType.EqualsTo : SearchType.BooleanFalse;
                        default:
                            return SearchType.EqualsTo;
                    }
                case ConditionOperators.LessThan:
                    return SearchType.LessThan;
                case ConditionOperators.LessThanEquals:
                    return SearchType.LessThanEquals;
                case ConditionOperators.Between:
                    return SearchType.Between;
                case ConditionOperators.Contain:
                    return SearchType.Contain;
                case ConditionOperators.BeginWith:
                    return SearchType.BeginWith; 
                case ConditionOperators.EndedWith:
                    return SearchType.EndedWith;
                case ConditionOperators.NotEqualsTo:
                    return SearchType.NotEqualsTo;
                case ConditionOperators.NotContain:
                    return SearchType.NotContain;
                case ConditionOperators.NotBeginWith:
                    return SearchType.NotBeginWith;
                case ConditionOperators.NotEndedWith:
                    return SearchType.NotEndedWith;
                case ConditionOperators.IsEmpty:
                    return SearchType.IsEmpty;
                default:
                    throw new ArgumentOutOfRangeException("ConditionOperators is not valid.");
            }
        }
    }
}
