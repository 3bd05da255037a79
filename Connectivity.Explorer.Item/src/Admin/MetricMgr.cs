/*
 * Caches units of measure from ItemServices in two dictionaries keyed by unit id: one holds every
 * unit, the other only units flagged IsBase. GetAllUnitsOfMeasure fills both lazily whenever
 * either is empty, then stamps each unit with its base unit's abbreviation. GetBaseUnitsOfMeasure
 * and BaseUnitOfMeasureInUse depend on that fill. Creating or deleting a unit goes to the server
 * first, then empties both caches so the next read reloads.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Connectivity.Application.VaultBase;
using Connectivity.Services.Item;

namespace Connectivity.Explorer.Item.Admin
{
    public class MetricMgr
    {
        /// <summary>
        /// Replaced wholesale by the dictionary the service returns on each reload.
        /// </summary>
        private Dictionary<Int64, UnitOfMeasure> m_allUnitsList = new Dictionary<Int64, UnitOfMeasure>();
        /// <summary>
        /// Holds only the IsBase units, copied from m_allUnitsList by SetBaseUnitList. When it is
        /// empty, GetAllUnitsOfMeasure also reloads.
        /// </summary>
        private Dictionary<Int64, UnitOfMeasure> m_baseUnitsList = new Dictionary<Int64, UnitOfMeasure>();

        public MetricMgr()
        {

        }

        public void Clear()
        {
            m_allUnitsList.Clear();
            m_baseUnitsList.Clear();
        }

        public void DeleteUnitOfMeasure(Int64 uomID)
        {
            ItemServices.Instance.DeleteUnitOfMeasure(ConnectionManager.Instance.Connection, uomID);
            m_allUnitsList.Clear();
            m_baseUnitsList.Clear();
        }

        public UnitOfMeasure CreateUnitOfMeasure(UnitOfMeasure UofM)
        {
            UnitOfMeasure uOfM = ItemServices.Instance.AddUnitOfMeasure(ConnectionManager.Instance.Connection, UofM);
            m_allUnitsList.Clear();
            m_baseUnitsList.Clear();
            return uOfM;
        }

        /// <summary>
        /// Falls back to a server query when the id is not cached, which includes every call made
        /// before the cache is loaded. The fetched unit is not added to the cache.
        /// </summary>
        public UnitOfMeasure GetUnitOfMeasure(Int64 uomId)
        {
            if (!m_allUnitsList.ContainsKey(uomId))
            {
                return ItemServices.Instance.GetUnitOfMeasure(ConnectionManager.Instance.Connection, uomId);
            }

            return m_allUnitsList[uomId];
        }

        public List<UnitOfMeasure> GetUnitOfMeasureFamily(Int64 uomId)
        {
            List<UnitOfMeasure> result = ItemServices.Instance.GetUnitOfMeasureFamily(ConnectionManager.Instance.Connection, uomId);
            foreach (UnitOfMeasure uom in result)
            {
                // The symbol comes only from the base-unit cache. If that cache is not loaded, or
                // does not hold the base id, BaseUofMSymbol is set to null.
                uom.BaseUofMSymbol = GetBaseUnitsOfMeasureSymbolById(uom.BaseUnitOfMeasureId);
            }

            return result;
        }

        public bool BaseUnitOfMeasureInUse(UnitOfMeasure uom)
        {
            if (!uom.IsBase)
                return false;

            // This call loads m_allUnitsList if needed, so the scan below sees data.
            var baseList = GetBaseUnitsOfMeasure();
            // Non-base units are whatever remains after the base list is removed. The base unit
            // counts as in use if any of them names it as its base.
            var noBaseList = m_allUnitsList.Values.Except(baseList).ToList();

            foreach (UnitOfMeasure u in noBaseList)
            {
                if (u.BaseUnitOfMeasureId == uom.Id)
                {
                    return true;
                }
            }

            return false;
        }

        public List<UnitOfMeasure> GetAllUnitsOfMeasure()
        {
            // Reloads when either cache is empty. If the server returns no base units,
            // m_baseUnitsList stays empty, so every later call fetches everything again.
            if (m_allUnitsList == null || m_allUnitsList.Count == 0 || m_baseUnitsList == null || m_baseUnitsList.Count == 0)
            {
                m_allUnitsList = ItemServices.Instance.GetAllUnitsOfMeasure(ConnectionManager.Instance.Connection);

                List<UnitOfMeasure> baseUnitList = m_allUnitsList.Values.Where(u => (u.IsBase == true)).ToList();
                if (baseUnitList != null && baseUnitList.Count > 0)
                {
                    SetBaseUnitList(baseUnitList);
                }
            }

            // Returns a new list, so callers can change it without touching the cache; the unit
            // objects themselves are shared.
            return new List<UnitOfMeasure>(m_allUnitsList.Values);
        }

        public List<UnitOfMeasure> GetBaseUnitsOfMeasure()
        {
            GetAllUnitsOfMeasure();
            return new List<UnitOfMeasure>(m_baseUnitsList.Values);
        }

        /// <summary>
        /// Returns null when the id is not a cached base unit.
        /// </summary>
        internal string GetBaseUnitsOfMeasureSymbolById(Int64 baseUofMId)
        {
            if (m_baseUnitsList.ContainsKey(baseUofMId))
            {
                UnitOfMeasure uom = m_baseUnitsList[baseUofMId] as UnitOfMeasure;
                return uom.Abbreviation;
            }

            return null;
        }

        /// <summary>
        /// Dictionary.Add throws on a duplicate id, so the ids passed must be distinct and not
        /// already cached.
        /// </summary>
        internal void SetUnitList(List<UnitOfMeasure> unitList)
        {
            unitList.ForEach(
                delegate (UnitOfMeasure u)
                {
                    m_allUnitsList.Add(u.Id, u);
                }
            );
        }

        /// <summary>
        /// Same Add rule as SetUnitList. Afterwards it refreshes BaseUofMSymbol on every cached
        /// unit, so it must run after m_allUnitsList is filled.
        /// </summary>
        internal void SetBaseUnitList(List<UnitOfMeasure> unitList)
        {
            unitList.ForEach(
                delegate (UnitOfMeasure u)
                {
                    m_baseUnitsList.Add(u.Id, u);
                }
            );

            foreach (KeyValuePair<Int64, UnitOfMeasure> fuom in m_allUnitsList)
            {
                fuom.Value.BaseUofMSymbol = GetBaseUnitsOfMeasureSymbolById(fuom.Value.BaseUnitOfMeasureId);
            }

        }
    }
}
