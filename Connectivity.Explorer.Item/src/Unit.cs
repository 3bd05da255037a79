/*
 * Describes a unit of measure by id, name, symbol and conversion factor. Values are fixed by the
 * four-argument constructor and exposed read-only; the parameterless constructor leaves id and
 * factor at zero and both strings null.
 */
using System;

namespace Connectivity.Explorer.Item
{
    public class Unit
    {
        #region Private Variables
        private long m_id;
        private string m_name;
        private string m_symbol;
        /// <summary>
        /// Stored as given; nothing here applies it or checks it for zero.
        /// </summary>
        private double m_conversionFactor;
        #endregion //Private Variables

        public Unit()
        {

        }
        /// <summary>
        /// Int64 and long are the same type, so id maps straight to Id.
        /// </summary>
        public Unit(Int64 id, string name, string symbol, double factor)
        {
            m_id = id;
            m_name = name;
            m_symbol = symbol;
            m_conversionFactor = factor;
        }

        #region Public Properties
        /// <summary>
        /// Unit ID
        /// </summary>
        public long Id
        {
            get { return m_id; }
        }
        /// <summary>
        /// Name of the Unit
        /// </summary>
        public string Name
        {
            get { return m_name; }
        }
        /// <summary>
        /// Unit Symbol Eg: Rs / m^2
        /// </summary>
        public string Symbol
        {
            get { return m_symbol; }
        }

        /// <summary>
        /// Conversion Factor
        /// </summary>
        public double ConversionFactor
        {
            get { return m_conversionFactor; }
        }
        #endregion //Public Proerties
    }
}
