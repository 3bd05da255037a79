/*
 * Checks the tip iterations of the given items against every ITEM property definition that has
 * constraints, and returns one failure for each constraint a value does not meet. The definitions
 * are read first, then the tips, then all their values in a single call grouped by iteration id;
 * Meets judges one value against one constraint.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Foundation.Requests;
using Connectivity.Request.Runtime;

namespace Connectivity.Services.Item
{
    public partial class ItemServices
    {
        /// <summary>
        /// The property constraints that the tip iterations of the items do not meet: a required
        /// value that is empty, a text shorter or longer than allowed, a number below or above the
        /// limits, a value not in the list.
        /// </summary>
        public List<ConstraintFailure> GetPropConstraintFailuresByMasterIds(Connection connection, List<long> masterIds)
        {
            List<ConstraintFailure> failures = new List<ConstraintFailure>();
            GetPropertyDefinitions request = new GetPropertyDefinitions(connection, "ITEM");
            request.Execute(new RequestContext());
            List<PropertyDefinition> constrained = request.Result.Values.Where(d => d.Constraints.Count > 0).ToList();
            // With no constrained definitions or no masters, the result is empty and neither the
            // tips nor their values are read.
            if (constrained.Count == 0 || masterIds.Count == 0)
                return failures;
            List<ItemRevision> tips = GetTipItemRevisionsByMasterIds(connection, masterIds);
            // Values are grouped by ObjectID, which is matched to IterationID below; a tip without
            // values gets an empty group.
            ILookup<long, PropertyItem> values = GetPropertyItems(connection, tips.Select(t => t.IterationID).ToList(), constrained.Select(d => d.Id).ToList())
                .ToLookup(v => v.ObjectID);
            foreach (ItemRevision tip in tips)
            {
                foreach (PropertyDefinition definition in constrained)
                {
                    PropertyItem item = values[tip.IterationID].FirstOrDefault(v => v.PropertyDefinition.Id == definition.Id);
                    // A missing value counts as null, which Meets treats as empty text.
                    object value = item == null ? null : item.Value;
                    foreach (PropertyConstraint constraint in definition.Constraints)
                    {
                        if (!Meets(constraint, value))
                            failures.Add(new ConstraintFailure(tip.MasterID, tip.ItemNumber, constraint.ID));
                    }
                }
            }
            return failures;
        }

        private static bool Meets(PropertyConstraint constraint, object value)
        {
            // Both the value and the limit are parsed with the invariant culture, so with
            // NumberStyles.Any the text "1,000" reads as 1000.
            string text = value == null ? string.Empty : Convert.ToString(value, CultureInfo.InvariantCulture);
            double number;
            bool isNumber = double.TryParse(text, NumberStyles.Any, CultureInfo.InvariantCulture, out number);
            double limit;
            bool hasLimit = double.TryParse(Convert.ToString(constraint.ConstraintValue, CultureInfo.InvariantCulture), NumberStyles.Any, CultureInfo.InvariantCulture, out limit);
            switch (constraint.ConstraintType)
            {
                case PropertyConstraintType.ValueRequired:
                    // The && binds first: the check passes when the constraint value is neither
                    // true nor the text "True", and otherwise only for non-empty text.
                    return !true.Equals(constraint.ConstraintValue) && !"True".Equals(Convert.ToString(constraint.ConstraintValue)) || text.Length > 0;
                case PropertyConstraintType.MinimumLength:
                    // Empty text passes, so an empty value fails only ValueRequired; with a limit
                    // of 3, "ab" fails while "abc" and "" pass.
                    return text.Length == 0 || !hasLimit || text.Length >= limit;
                case PropertyConstraintType.MaximumLength:
                    return !hasLimit || text.Length <= limit;
                case PropertyConstraintType.MinimumValue:
                    // A value or limit that is not a number passes; with a limit of 10, "7" fails
                    // and "abc" passes.
                    return !isNumber || !hasLimit || number >= limit;
                case PropertyConstraintType.MaximumValue:
                    return !isNumber || !hasLimit || number <= limit;
                case PropertyConstraintType.ListOfValues:
                    IEnumerable<object> list = constraint.ConstraintValue as IEnumerable<object>;
                    // Entries are compared as invariant text, ordinally and case-sensitively;
                    // empty text or a constraint value that is not a list passes.
                    return text.Length == 0 || list == null || list.Any(v => string.Equals(Convert.ToString(v, CultureInfo.InvariantCulture), text, StringComparison.Ordinal));
                default:
                    // Any other constraint type passes.
                    return true;
            }
        }
    }
}
