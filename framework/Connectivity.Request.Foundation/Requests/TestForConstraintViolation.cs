using System.Linq;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Runtime;
using PropertyDefinition = Connectivity.Request.Foundation.Currency.PropertyDefinition;

namespace Connectivity.Request.Foundation.Requests
{
    /// <summary>
    /// Tests whether a value may be given to a property of an entity of a category: a property
    /// with a list of values takes only a value of its list (a text value is matched to the list
    /// entry it names, which then becomes the changed value).
    /// </summary>
    public class TestForConstraintViolation : RequestBase
    {
        private readonly PropertyDefinition m_definition;
        private readonly EntityCategory m_category;
        private readonly object m_value;
        private readonly bool m_ignoreCase;

        public TestForConstraintViolation(PropertyDefinition definition, EntityCategory category, object value, bool ignoreCase)
        {
            m_definition = definition;
            m_category = category;
            m_value = value;
            m_ignoreCase = ignoreCase;
        }

        public class TestResult
        {
            public bool Result { get; set; }

            /// <summary> The value to use instead of the one tested; null to keep it. </summary>
            public object ChangedValue { get; set; }

            /// <summary> Why the value was refused. </summary>
            public string RestrictionMessage { get; set; }
        }

        public TestResult Result { get; private set; }

        public override void Execute(RequestContext context)
        {
            TestResult result = new TestResult { Result = true };
            if (m_definition != null && m_value != null && m_definition.ValueList != null && m_definition.ValueList.Count > 0)
            {
                string text = m_value.ToString();
                object match = m_definition.ValueList.FirstOrDefault(v => v != null && string.Compare(v.ToString(), text, m_ignoreCase) == 0);
                if (match == null)
                {
                    result.Result = false;
                    result.RestrictionMessage = string.Format("'{0}' is not a value of {1}.", text, m_definition.DisplayName ?? m_definition.SystemName);
                }
                else if (!Equals(match, m_value))
                {
                    result.ChangedValue = match;
                }
            }
            Result = result;
        }
    }
}
