using System;
using System.Collections.Generic;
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
            if (conditions == null || conditions.Count == 0 || entities.Count == 0)
                return entities;
            List<PropertyDefinition> definitions = conditions.Select(c =>
            {
                GetPropertyDefinition request = new GetPropertyDefinition(connection, c.PropertyKey);
                request.Execute(context);
                return request.Result;
            }).ToList();
            GetPropertyValues values = new GetPropertyValues(connection, entities.Cast<IEntity>().ToList(), definitions.Where(d => d != null).ToList());
            values.Execute(context);
            return entities.Where(e => conditions.Select((c, i) => IsMet(c, definitions[i] == null ? null : values.Result.GetValue(e, definitions[i]))).All(met => met)).ToList();
        }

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
                default:
                    throw new NotSupportedException("Search comparison " + condition.Type + " is not supported.");
            }
        }
    }
}
