/*
 * Filters items on the client against a list of search conditions. It loads every latest item, or
 * every iteration of each when latestOnly is false, and loads the item property definitions. It
 * fetches stored values only for the properties that single-property conditions name. It then
 * keeps the items for which Meets holds on every condition. Meets picks a value, either a built-in
 * field of the item or a stored property value, and Compare applies the operator to that value's
 * text. The result is sorted by item number and comes back as one page with an empty bookmark.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Foundation.Requests;
using Connectivity.Request.Runtime;
using SearchType = Connectivity.Request.Foundation.Currency.SearchType;

namespace Connectivity.Services.Item
{
    public partial class ItemServices
    {
        /// <summary>
        /// The items meeting all the conditions (the latest iterations, or every committed one),
        /// by item number. A condition on one property compares that property's value with the
        /// condition's operator (a Request.Foundation SearchType); one on all properties looks for
        /// the text in the number, title and description. All results come in one page.
        /// </summary>
        public List<ItemRevision> GetItemRevisionsByPropertySearchConditions(Connection connection, List<SearchCondition> conditions, ArrayList sortColumns,
            bool latestOnly, string bookmark, out string resultBookmark, out int totalRowCount, out IndexingStatus indexingStatus)
        {
            // Every latest item in the vault is fetched and filtered here, so the cost grows with
            // the vault's item count, not with the number of matches.
            List<ItemRevision> items = GetTipItemRevisions(connection);
            // With latestOnly false, each latest item is replaced by all iterations under its
            // master id, so every iteration is tested on its own.
            if (!latestOnly)
                items = items.SelectMany(i => GetAllItemsByItemMasterId(connection, i.MasterID)).ToList();
            // Meets uses these definitions to turn a condition's PropertyDefinitionID into a
            // system name and decide whether the value is a built-in field.
            GetPropertyDefinitions definitions = new GetPropertyDefinitions(connection, "ITEM");
            definitions.Execute(new RequestContext());
            // Only single-property conditions with a nonzero id need stored values, because Meets
            // treats an id of 0 like an all-properties condition; Distinct keeps each id once in
            // the request.
            List<long> userPropertyIds = conditions.Where(c => c.PropSearchType == SearchCondition.PropertySearchType.SingleProperty && c.PropertyDefinitionID != 0)
                .Select(c => c.PropertyDefinitionID).Distinct().ToList();
            // The server call is skipped when there is nothing to look up; the empty list then
            // makes every stored lookup in Meets come back null.
            List<PropertyItem> values = items.Count == 0 || userPropertyIds.Count == 0 ? new List<PropertyItem>()
                : GetPropertyItems(connection, items.Select(i => i.IterationID).ToList(), userPropertyIds);
            // An empty conditions list keeps every item, since All is true on no elements.
            List<ItemRevision> found = items.Where(item => conditions.All(c => Meets(c, item, definitions.Result, values))).OrderBy(i => i.ItemNumber).ToList();
            // There is no paging: the bookmark is empty and the total equals the number of rows
            // returned.
            resultBookmark = string.Empty;
            totalRowCount = found.Count;
            indexingStatus = IndexingStatus.IndexingComplete;
            return found;
        }

        private static bool Meets(SearchCondition condition, ItemRevision item, PropertyDefinitionDictionary definitions, List<PropertyItem> values)
        {
            // SearchOperator is stored as a long and cast here to the Request.Foundation
            // SearchType.
            SearchType type = (SearchType)condition.SearchOperator;
            // An AND condition only joins other conditions and filters nothing.
            if (type == SearchType.AND)
                return true;
            // The condition's operator is ignored here: the text must occur in the number, title
            // or description, so "bolt" matches the title "Hex Bolt".
            if (condition.PropSearchType == SearchCondition.PropertySearchType.AllProperties || condition.PropertyDefinitionID == 0)
                return new object[] { item.ItemNumber, item.Title, item.Description }.Any(v => Compare(SearchType.Contains, v, condition.SearchText));
            PropertyDefinition definition = definitions[condition.PropertyDefinitionID];
            // A null system name or one that is not built in yields null, which sends the lookup
            // to the stored values.
            object value = BuiltInValue(definition == null ? null : definition.SystemName, item);
            if (value == null)
            {
                // The stored value is matched on both the iteration id and the property id. When
                // none is found the value stays null, which Compare reads as empty text, so the
                // empty-value operators match it.
                PropertyItem stored = values.FirstOrDefault(v => v.ObjectID == item.IterationID && v.PropertyDefinitionID == condition.PropertyDefinitionID);
                value = stored == null ? null : stored.Value;
            }
            return Compare(type, value, condition.SearchText);
        }

        private static object BuiltInValue(string systemName, ItemRevision item)
        {
            // A null systemName matches no case and falls to default.
            switch (systemName)
            {
                case "Number": return item.ItemNumber;
                case "Title(Item,CO)": return item.Title;
                case "Description(Item,CO)": return item.Description;
                case "Revision": return item.Revision;
                case "Units": return item.Unit;
                case "ModDate": return item.LastModDate;
                default: return null;
            }
        }

        private static bool Compare(SearchType type, object value, string text)
        {
            // Values are compared as their current-culture text, so a date matches the string
            // operators only in the format the current culture writes it.
            string actual = value == null ? string.Empty : Convert.ToString(value, CultureInfo.CurrentCulture);
            // With a null text, StartsWith, EndsWith and the contains tests all see an empty text
            // and succeed.
            text = text ?? string.Empty;
            switch (type)
            {
                case SearchType.IsEmpty: case SearchType.Empty: case SearchType.ValueIsEmpty: case SearchType.IsUnset: case SearchType.ValueIsUnset:
                    return actual.Length == 0;
                case SearchType.NotEmpty: case SearchType.IsNotEmpty: case SearchType.ValueIsNotEmpty: case SearchType.HasValue: case SearchType.ValueIsNotUnset:
                    return actual.Length > 0;
                case SearchType.EqualsTo: case SearchType.EqualsValue: case SearchType.Is:
                    return string.Equals(actual, text, StringComparison.CurrentCultureIgnoreCase);
                case SearchType.NotEqualsTo: case SearchType.NotEqual:
                    return !string.Equals(actual, text, StringComparison.CurrentCultureIgnoreCase);
                case SearchType.BeginWith: case SearchType.Begins:
                    return actual.StartsWith(text, StringComparison.CurrentCultureIgnoreCase);
                case SearchType.NotBeginWith:
                    return !actual.StartsWith(text, StringComparison.CurrentCultureIgnoreCase);
                case SearchType.EndedWith: case SearchType.Ends:
                    return actual.EndsWith(text, StringComparison.CurrentCultureIgnoreCase);
                case SearchType.NotEndedWith:
                    return !actual.EndsWith(text, StringComparison.CurrentCultureIgnoreCase);
                case SearchType.NotContain:
                    // An empty text is found at index 0, so NotContain with an empty text matches
                    // nothing.
                    return actual.IndexOf(text, StringComparison.CurrentCultureIgnoreCase) < 0;
                case SearchType.DateInTheLast:
                    int days;
                    // The value must be a real DateTime, such as ModDate, and the text must be a
                    // whole number of days. With "7", any date at or after now minus 7 days
                    // passes, and so does a future date.
                    return value is DateTime && int.TryParse(text, out days) && (DateTime)value >= DateTime.Now.AddDays(-days);
                default:
                    // The default covers Contains and every operator not listed above; an empty
                    // text matches every value.
                    return actual.IndexOf(text, StringComparison.CurrentCultureIgnoreCase) >= 0;
            }
        }
    }
}
