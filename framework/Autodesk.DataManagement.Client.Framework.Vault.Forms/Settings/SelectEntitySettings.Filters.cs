using System;
using System.Text.RegularExpressions;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Autodesk.DataManagement.Client.Framework.Vault.Forms.Results;

namespace Autodesk.DataManagement.Client.Framework.Vault.Forms.Settings
{
    public partial class SelectEntitySettings
    {
        public partial class EntityFilter
        {
            /// <summary> Whether entities the filter shows may be chosen together. </summary>
            public enum MultiSelectFlag
            {
                SelectAllow,
                SelectNotAllow
            }
        }

        /// <summary> A filter showing the entities of one class whose names match a regular expression. </summary>
        public class EntityRegularExpressionFilter : EntityFilter
        {
            public EntityRegularExpressionFilter(string displayName, string expression, string entityClassId)
                : this(displayName, expression, entityClassId, MultiSelectFlag.SelectAllow)
            {
            }

            public EntityRegularExpressionFilter(string displayName, string expression, string entityClassId, MultiSelectFlag multiSelect)
                : base(displayName)
            {
                Expression = expression;
                EntityClassId = entityClassId;
                MultiSelect = multiSelect;
            }

            public string Expression { get; private set; }
            public string EntityClassId { get; private set; }
            public MultiSelectFlag MultiSelect { get; private set; }

            /// <summary> Whether the filter shows the entity: its name matches (other entity classes, such as folders, always show). </summary>
            public bool IsMatch(string entityClassId, IEntity entity)
            {
                return !string.Equals(entityClassId, EntityClassId, StringComparison.Ordinal) || Regex.IsMatch(entity.EntityName, Expression);
            }
        }

        /// <summary> An extra action button of the picker; IsEnabled (when set) decides from the selection whether it can be pressed. </summary>
        public class ActionButtonOption
        {
            public ActionButtonOption(string label, object tag)
            {
                Label = label;
                Tag = tag;
            }

            public string Label { get; private set; }
            public object Tag { get; private set; }
            public Func<ActionButtonOption, SelectEntityResults, bool> IsEnabled { get; set; }
        }
    }
}
