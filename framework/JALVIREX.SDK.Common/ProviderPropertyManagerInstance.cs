using System;
using System.Collections.Generic;

namespace JALVIREX.SDK.Common
{
    /// <summary>
    /// The provider properties of one operation: a snapshot of the manager's values, overridden by
    /// the properties passed to the operation.
    /// </summary>
    public class ProviderPropertyManagerInstance
    {
        private readonly Dictionary<string, KeyValuePair<ProviderPropertyDefinition, string>> _known;
        private readonly IDictionary<string, string> _input;

        internal ProviderPropertyManagerInstance(Dictionary<string, KeyValuePair<ProviderPropertyDefinition, string>> known, IDictionary<string, string> input)
        {
            _known = known;
            _input = input != null ? new Dictionary<string, string>(input, StringComparer.InvariantCultureIgnoreCase) : new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// The operation's properties as passed in.
        /// </summary>
        public IDictionary<string, string> Properties => _input;

        public ProviderPropertyValue GetProperty(string name)
        {
            _known.TryGetValue(name, out var known);
            if (_input.TryGetValue(name, out var value))
                return new ProviderPropertyValue(name, value, known.Key);
            return new ProviderPropertyValue(name, known.Key != null ? known.Value : null, known.Key);
        }
    }
}
