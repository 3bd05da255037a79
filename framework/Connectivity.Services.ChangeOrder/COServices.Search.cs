/*
 * Finds change orders by search conditions entirely on the client. It reads every order and the
 * values of every user-defined order property, keeps the orders that meet all conditions and sorts
 * them by number. For each condition, Matches picks either the one user-defined value the
 * condition names or a pool of all the order's texts. Compare then applies the operator to one
 * text, using culture-aware, case-insensitive comparison. Null values and null search texts count
 * as empty throughout.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Foundation.Currency;

namespace Connectivity.Services.ChangeOrder
{
    public partial class COServices
    {
        /// <summary>
        /// The change orders that meet all conditions, by number. A condition on property 0 (or
        /// on a property that is not a user-defined one) is met when any of the order's values
        /// (number, title, description, state, creator, user-defined values) meets it. The whole
        /// result is one page: the bookmark handed back is empty.
        /// </summary>
        public List<ChangeOrder> GetChangeOrdersByPropertySearchConditions(Connection connection, List<SearchCondition> conditions,
            object sort, string bookmark, out string resultBookmark, out int totalRowCount, out IndexingStatus indexingStatus)
        {
            List<ChangeOrder> all = GetAllChangeOrders(connection);
            Dictionary<long, PropertyDefinition> udps = GetChangeOrderPropertyDefinitions(connection).ToDictionary(d => d.Id);
            // With no orders or no user-defined definitions the property call is skipped; the
            // empty lookup still yields an empty sequence for any id, so Matches needs no null
            // check.
            ILookup<long, PropertyItem> values = all.Count == 0 || udps.Count == 0
                ? new List<PropertyItem>().ToLookup(p => p.ObjectID)
                : GetPropertiesByChangeOrderId(connection, all.Select(c => c.Id).ToList(), udps.Keys.ToList()).ToLookup(p => p.ObjectID);

            // An empty condition list keeps every order, since All over no conditions is true.
            List<ChangeOrder> result = all.Where(co => conditions.All(cond => Matches(co, values[co.Id], udps, cond)))
                .OrderBy(co => co.Number, StringComparer.OrdinalIgnoreCase).ToList();
            resultBookmark = string.Empty;
            totalRowCount = result.Count;
            indexingStatus = IndexingStatus.IndexingComplete;
            return result;
        }

        private static bool Matches(ChangeOrder co, IEnumerable<PropertyItem> values, Dictionary<long, PropertyDefinition> udps, SearchCondition condition)
        {
            // The operator number is cast straight to SearchType; a number with no case of its own
            // falls to the contains branch in Compare.
            SearchType type = (SearchType)condition.SearchOperator;
            if (condition.PropertyDefinitionID != 0 && udps.ContainsKey(condition.PropertyDefinitionID))
            {
                // An order with no value for that property gives null, which Compare reads as
                // empty; for example IsEmpty is then met and EqualsTo with text "x" is not.
                PropertyItem item = values.FirstOrDefault(v => v.PropertyDefinition.Id == condition.PropertyDefinitionID);
                return Compare(item != null ? Convert.ToString(item.Value, CultureInfo.CurrentCulture) : null, type, condition.SearchText);
            }
            // The state display name is used when set, else the internal state name.
            List<string> texts = new List<string> { co.Number, co.Title, co.Description, co.StateDisplayName ?? co.StateName, co.CreateUserName };
            texts.AddRange(values.Select(v => Convert.ToString(v.Value, CultureInfo.CurrentCulture)));
            // HasValue over the pooled texts is met by every order, without looking at the values.
            if (type == SearchType.HasValue)
                return true;
            return texts.Any(t => Compare(t, type, condition.SearchText));
        }

        private static bool Compare(string value, SearchType type, string text)
        {
            // Nulls become empty so each branch can call string methods; a missing value and an
            // empty value match alike.
            value = value ?? string.Empty;
            text = text ?? string.Empty;
            switch (type)
            {
                case SearchType.HasValue:
                case SearchType.NotEmpty:
                case SearchType.IsNotEmpty:
                case SearchType.ValueIsNotEmpty:
                    return value.Length > 0;
                case SearchType.IsEmpty:
                case SearchType.Empty:
                case SearchType.ValueIsEmpty:
                case SearchType.IsUnset:
                case SearchType.ValueIsUnset:
                    return value.Length == 0;
                case SearchType.EqualsTo:
                case SearchType.EqualsValue:
                    return string.Equals(value, text, StringComparison.CurrentCultureIgnoreCase);
                case SearchType.NotEqualsTo:
                case SearchType.NotEqual:
                    return !string.Equals(value, text, StringComparison.CurrentCultureIgnoreCase);
                case SearchType.NotContain:
                    return value.IndexOf(text, StringComparison.CurrentCultureIgnoreCase) < 0;
                case SearchType.BeginWith:
                case SearchType.Begins:
                    return value.StartsWith(text, StringComparison.CurrentCultureIgnoreCase);
                case SearchType.EndedWith:
                case SearchType.Ends:
                    return value.EndsWith(text, StringComparison.CurrentCultureIgnoreCase);
                // A contains test with empty search text is always met, because every string
                // contains the empty string.
                default:
                    return value.IndexOf(text, StringComparison.CurrentCultureIgnoreCase) >= 0;
            }
        }
    }
}
