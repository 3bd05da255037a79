using System.Collections.Generic;
using JALVIREX.Service.Contracts;

namespace JALVIREX.Testing.TestPlugins.Core
{
    public static class Utils
    {
        /// <summary>The result properties by name (a later one of the same name wins); null for none.</summary>
        public static IDictionary<string, ProviderPropertyResult> GetResultPropertiesDictionary(IEnumerable<ProviderPropertyResult> resultProperties)
        {
            if (resultProperties == null)
            {
                return null;
            }
            var dictionary = new Dictionary<string, ProviderPropertyResult>();
            foreach (var property in resultProperties)
            {
                dictionary[property.Name] = property;
            }
            return dictionary;
        }
    }
}
