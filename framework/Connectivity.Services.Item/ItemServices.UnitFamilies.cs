using System.Collections.Generic;
using System.Linq;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;

namespace Connectivity.Services.Item
{
    public partial class ItemServices
    {
        /// <summary>The unit with the id; null when there is none.</summary>
        public UnitOfMeasure GetUnitOfMeasure(Connection connection, long unitId)
        {
            UnitOfMeasure unit;
            return GetAllUnitsOfMeasure(connection).TryGetValue(unitId, out unit) ? unit : null;
        }

        /// <summary>The unit's family: its base unit and every unit defined on that base.</summary>
        public List<UnitOfMeasure> GetUnitOfMeasureFamily(Connection connection, long unitId)
        {
            Dictionary<long, UnitOfMeasure> units = GetAllUnitsOfMeasure(connection);
            UnitOfMeasure unit;
            if (!units.TryGetValue(unitId, out unit))
                return new List<UnitOfMeasure>();
            long baseId = unit.BaseUnitOfMeasureId;
            return units.Values.Where(u => u.Id == baseId || u.BaseUnitOfMeasureId == baseId).ToList();
        }
    }
}
