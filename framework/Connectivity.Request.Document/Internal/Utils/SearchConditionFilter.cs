/*
 * Filters a list of entities by search conditions, keeping only those whose property values
 * satisfy every condition. Filter looks up one property definition per condition and reads the
 * values for all entities and known definitions in a single GetPropertyValues call. It then tests
 * each entity against every condition through IsMet. IsMet turns each value into text and
 * dispatches on the condition type, using Words, AsDate and Compare for word lists, dates and
 * ordered comparisons.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Foundation.Requests;
using Connectivity.Request.Runtime;

namespace Connectivity.Request.Document.Internal.Utils
{
    /// <summary>
    /// Keeps the entities whose property values meet every search condition (text comparisons ignore
    /// case; a property the server does not define has no value).
    /// </summary>
    internal static class SearchConditionFilter
    {
        public static List<T> Filter<T>(Connection connection, RequestContext context, List<T> entities, List<SearchCondition> conditions) where T : IEntity
        {
            // With no conditions or no entities, the input list instance itself is returned and
            // nothing is read from the server.
            if (conditions == null || conditions.Count == 0 || entities.Count == 0)
                return entities;
            // The definitions stay at the same index as their conditions; a key the server does
            // not know yields a null entry, which is kept so the indexes still line up.
            List<PropertyDefinition> definitions = conditions.Select(c =>
            {
                GetPropertyDefinition request = new GetPropertyDefinition(connection, c.PropertyKey);
                request.Execute(context);
                return request.Result;
            }).ToList();
            // Null definitions are left out of the value request, so only known properties are
            // read, all in one call.
            GetPropertyValues values = new GetPropertyValues(connection, entities.Cast<IEntity>().ToList(), definitions.Where(d => d != null).ToList());
            values.Execute(context);
            // An entity is kept only when all conditions are met. A condition whose definition is
            // null sees a null value, i.e. empty text, so an "is empty" condition on an unknown
            // property matches every entity.
            return entities.Where(e => conditions.Select((c, i) => IsMet(c, definitions[i] == null ? null : values.Result.GetValue(e, definitions[i]))).All(met => met)).ToList();
        }

        /// <summary>
        /// A null value and a null condition value both become empty text. Every text test ignores
        /// case, so "ABC" contains "b".
        /// </summary>
        private static bool IsMet(SearchCondition condition, object value)
        {
            string text = value == null ? string.Empty : value.ToString();
            string wanted = condition.Value ?? string.Empty;
            switch (condition.Type)
            {
                case SearchType.EqualsTo:
                case SearchType.EqualsValue:
                    return string.Equals(text, wanted, StringComparison.OrdinalIgnoreCase);
                case SearchType.NotEqualsTo:
                case SearchType.NotEqual:
                    return !string.Equals(text, wanted, StringComparison.OrdinalIgnoreCase);
                case SearchType.Contain:
                case SearchType.Contains:
                    // An empty wanted text is found at index 0, so Contains with no value matches
                    // everything and NotContain matches nothing.
                    return text.IndexOf(wanted, StringComparison.OrdinalIgnoreCase) >= 0;
                case SearchType.NotContain:
                    return text.IndexOf(wanted, StringComparison.OrdinalIgnoreCase) < 0;
                case SearchType.BeginWith:
                case SearchType.Begins:
                    return text.StartsWith(wanted, StringComparison.OrdinalIgnoreCase);
                case SearchType.NotBeginWith:
                    return !text.StartsWith(wanted, StringComparison.OrdinalIgnoreCase);
                case SearchType.EndedWith:
                case SearchType.Ends:
                    return text.EndsWith(wanted, StringComparison.OrdinalIgnoreCase);
                case SearchType.NotEndedWith:
                    return !text.EndsWith(wanted, StringComparison.OrdinalIgnoreCase);
                case SearchType.IsEmpty:
                case SearchType.Empty:
                case SearchType.ValueIsEmpty:
                case SearchType.IsUnset:
                case SearchType.ValueIsUnset:
                    return text.Length == 0;
                case SearchType.NotEmpty:
                case SearchType.IsNotEmpty:
                case SearchType.ValueIsNotEmpty:
                case SearchType.ValueIsNotUnset:
                case SearchType.HasValue:
                    return text.Length > 0;
                case SearchType.NotContainAllOf:
                    // True when at least one listed word is missing. With no words, All is true
                    // and the result is false.
                    return !Words(wanted).All(w => text.IndexOf(w, StringComparison.OrdinalIgnoreCase) >= 0);
                case SearchType.NotContainAnyOf:
                    // True when none of the listed words occur. With no words, Any is false and
                    // the result is true.
                    return !Words(wanted).Any(w => text.IndexOf(w, StringComparison.OrdinalIgnoreCase) >= 0);
                case SearchType.BooleanTrue:
                case SearchType.BooleanFalse:
                    bool flag;
                    // Text that does not parse as a boolean, such as "1" or empty, fails both
                    // BooleanTrue and BooleanFalse.
                    return bool.TryParse(text, out flag) && flag == (condition.Type == SearchType.BooleanTrue);
                case SearchType.GreaterThan:
                case SearchType.Greater:
                case SearchType.NumericallyGreater:
                    // Compare gives null for an empty value, and a lifted comparison with null is
                    // false, so an empty value never passes any ordered test.
                    return Compare(value, text, wanted) > 0;
                case SearchType.GreaterThanEquals:
                case SearchType.GreaterOrEqual:
                case SearchType.NumericallyGreaterOrEqual:
                    return Compare(value, text, wanted) >= 0;
                case SearchType.LessThan:
                case SearchType.Less:
                case SearchType.NumericallyLess:
                    return Compare(value, text, wanted) < 0;
                case SearchType.LessThanEquals:
                case SearchType.LessOrEqual:
                case SearchType.NumericallyLessOrEqual:
                    return Compare(value, text, wanted) <= 0;
            }
            // Only the date types reach this point. A value that is not a date gives a null date,
            // and every comparison below with a null date is false.
            DateTime? date = AsDate(value, text);
            DateTime today = DateTime.Today;
            // DayOfWeek counts from Sunday as 0, so weeks start on Sunday. On a Wednesday (3),
            // weekStart is three days back.
            DateTime weekStart = today.AddDays(-(int)today.DayOfWeek);
            int days;
            // A value that is not an integer leaves days at 0, so DaysPrior and DaysAfter then
            // match today only.
            int.TryParse(wanted, out days);
            switch (condition.Type)
            {
                case SearchType.Today:
                    return date == today;
                case SearchType.Yesterday:
                    return date == today.AddDays(-1);
                case SearchType.Tomorrow:
                    return date == today.AddDays(1);
                case SearchType.ThisWeek:
                    return date >= weekStart && date < weekStart.AddDays(7);
                case SearchType.LastWeek:
                    return date >= weekStart.AddDays(-7) && date < weekStart;
                case SearchType.NextWeek:
                    return date >= weekStart.AddDays(7) && date < weekStart.AddDays(14);
                case SearchType.DaysPrior:
                case SearchType.DateInTheLast:
                    // Both ends are inclusive. With days 7 and today the 10th, dates from the 3rd
                    // to the 10th match.
                    return date >= today.AddDays(-days) && date <= today;
                case SearchType.DaysAfter:
                    return date >= today && date <= today.AddDays(days);
                default:
                    throw new NotSupportedException("Search comparison " + condition.Type + " is not supported.");
            }
        }

        /// <summary>
        /// Splits on spaces, commas and semicolons and drops empty pieces, so "a, b;c" gives a, b
        /// and c.
        /// </summary>
        private static string[] Words(string text)
        {
            return text.Split(new[] { ' ', ',', ';' }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary> The value's day, when it is a date. </summary>
        private static DateTime? AsDate(object value, string text)
        {
            DateTime date;
            if (value is DateTime)
                return ((DateTime)value).Date;
            // Text is parsed with the current culture, and the time of day is dropped so whole
            // days are compared.
            return DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.None, out date) ? date.Date : (DateTime?)null;
        }

        /// <summary> Compares a value with the condition's value as numbers, else as dates, else as text; null when the value is empty. </summary>
        private static int? Compare(object value, string text, string wanted)
        {
            double number, wantedNumber;
            DateTime wantedDate;
            if (text.Length == 0)
                return null;
            // Numbers come first, so "10" is greater than "9". As text, "10" would sort before
            // "9".
            if (double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out number) && double.TryParse(wanted, NumberStyles.Float, CultureInfo.CurrentCulture, out wantedNumber))
                return number.CompareTo(wantedNumber);
            // A DateTime value is compared with its time of day kept; parsed text has already been
            // cut to the day by AsDate.
            DateTime? date = value is DateTime ? (DateTime)value : AsDate(value, text);
            if (date.HasValue && DateTime.TryParse(wanted, CultureInfo.CurrentCulture, DateTimeStyles.None, out wantedDate))
                return date.Value.CompareTo(wantedDate);
            // When neither side parses as a number or a date, the texts are compared ordinally,
            // ignoring case.
            return string.Compare(text, wanted, StringComparison.OrdinalIgnoreCase);
        }
    }
}
