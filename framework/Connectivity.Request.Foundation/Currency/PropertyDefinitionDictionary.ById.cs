using System.Linq;

namespace Connectivity.Request.Foundation.Currency
{
    public partial class PropertyDefinitionDictionary
    {
        /// <summary> Whether a definition with the id is held. </summary>
        public bool ContainsKey(long id)
        {
            return Values.Any(d => d.Id == id);
        }

        /// <summary> The definition with the id, or null. </summary>
        public PropertyDefinition this[long id]
        {
            get { return Values.FirstOrDefault(d => d.Id == id); }
        }
    }
}
