/*
 * Wraps a change order explorer object for the vertical grid, keeping its ChangeOrder for entity
 * lookups and showing the order's Name as its display text.
 */
using System;

using Connectivity.Explorer.Framework;
using Connectivity.Services.ChangeOrder;

namespace Connectivity.Explorer.ChangeOrderFW
{
    public class ChangeOrderVerticalGridBoundObject : VerticalGridBoundObject
    {
        private ChangeOrder m_co;

        public ChangeOrderVerticalGridBoundObject(ChangeOrderObjects.ChangeOrderExplorerObject coEO)
            : base(coEO)
        {
            // Captured once, so ChangeOrder keeps returning this instance even if the explorer
            // object's ChangeOrder property later changes.
            this.m_co = coEO.ChangeOrder;
        }

        public ChangeOrder ChangeOrder
        {
            get { return m_co; }
        }

        public override String ToString()
        {
            return this.m_co.Name;
        }
    }
}
