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

        /// <summary> The definition with the id, or null; setting one replaces the one held under its id. </summary>
        public PropertyDefinition this[long id]
        {
            get { return Values.FirstOrDefault(d => d.Id == id); }
            set
            {
                foreach (string key in Keys.Where(k => base[k].Id == id).ToList())
                    Remove(key);
                Add(value);
            }
        }
    }
}
