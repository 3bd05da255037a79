using System.Collections.Generic;
using System.Linq;
using Connectivity.Application.VaultBase;
using Connectivity.Services.Item;

namespace Connectivity.Explorer.Item
{
    /// <summary>
    /// The vault's units of measure, read from the server on first use and kept until they are
    /// refreshed (after the units are managed) or cleared (when the item data is dropped).
    /// </summary>
    public class UnitsOfMeasureCache
    {
        private static readonly UnitsOfMeasureCache s_instance = new UnitsOfMeasureCache();

        private Dictionary<long, UnitOfMeasure> m_units;

        public static UnitsOfMeasureCache Instance
        {
            get { return s_instance; }
        }

        public void Clear()
        {
            m_units = null;
        }

        public void RefreshUnitsOfMeasure()
        {
            m_units = ItemServices.Instance.GetAllUnitsOfMeasure(ConnectionManager.Instance.Connection);
        }

        public List<UnitOfMeasure> GetUnitsOfMeasure()
        {
            if (m_units == null)
                RefreshUnitsOfMeasure();
            return m_units.Values.ToList();
        }

        /// <summary> The unit of the id; null when the vault has none. </summary>
        public UnitOfMeasure GetUnitOfMeasure(long unitId)
        {
            if (m_units == null)
                RefreshUnitsOfMeasure();
            UnitOfMeasure unit;
            return m_units.TryGetValue(unitId, out unit) ? unit : null;
        }
    }
}
