using System.Linq;

namespace Connectivity.Request.Foundation.Currency
{
    public partial class PropertyValues
    {
        /// <summary> How many values the entities have, over all their properties. </summary>
        public int GetNumberOfValues()
        {
            return m_values.Values.Sum(v => v.Count);
        }
    }
}
