/*
 * Wraps a PkgBOM row and exposes its children as a tree of BOMItemInfo wrappers that is built
 * lazily on first access and then cached. Plain properties write straight through to the wrapped
 * object. Nullable quantities are stored as a value plus a Specified flag. A restricted-state flag
 * is shared across a tree by routing every row to its RootRow. ToProxyClass assembles a new PkgBOM
 * from the current values, the cached child list and the UDP list, while GetServerState hands back
 * the wrapped object itself.
 */
using System.Collections.Generic;
using Autodesk.Connectivity.WebServices;

namespace Connectivity.Explorer.Package.ImportExport.Objects
{
    public class BOMItemInfo
    {
        #region Member Variables
        private PkgBOM m_BOMserverState;
        /// <summary>
        /// Only read or written on a row whose RootRow is itself; other rows leave it false and go
        /// through their root.
        /// </summary>
        private bool m_treeContainsRestrictedState;
        List<BOMItemInfo> m_bomChildBOM;
        List<UDP> m_bomUDP;
        #endregion Member Variables

        #region Constructor/Destructor method

        /// <summary>
        /// Starts from an empty PkgBOM with no root; until RootRow is assigned,
        /// TreeContainsRestrictedState reads false and ignores writes.
        /// </summary>
        public BOMItemInfo()
        {
            m_BOMserverState = new PkgBOM();
            RootRow = null;
            m_treeContainsRestrictedState = false;
        }
        public BOMItemInfo(PkgBOM serverState)
        {
            m_BOMserverState = serverState;
            RootRow = null;
            m_treeContainsRestrictedState = false;
        }
        #endregion Constructor/Destructor method

        #region Property Methods

        //This advanced property defines the root item at this recursion level
        //It allows a row to know if its restriction status makes the exort method determine that 
        //the whole assembly, and therefore needs to be treated as "Restricted"
        public BOMItemInfo RootRow
        {
            get;
            set;
        }

        public bool TreeContainsRestrictedState
        {
            get 
            {
                // A root row (RootRow == this) keeps the flag in its own field, and any other row
                // forwards to its root. For example, if child.RootRow = root and child's flag is
                // set true, root's field becomes true and every row sharing that root then reads
                // true.
                if (RootRow == this)
                {
                    return m_treeContainsRestrictedState;
                }
                else
                {
                    return RootRow != null && RootRow.TreeContainsRestrictedState; ;
                }
            }

            set
            {
                if (RootRow == this)
                {
                    m_treeContainsRestrictedState = value;
                }
                else
                {
                    if (RootRow != null)
                    {
                        RootRow.TreeContainsRestrictedState = value;
                    }
                }
            }
        }

		public List<BOMItemInfo> BOM
        {
            get 
            {
                // Children are wrapped once and the list is cached, so later reads return the same
                // list and child wrappers; a null BOMArray yields an empty list, never null.
                if (m_bomChildBOM == null)
                {
                    m_bomChildBOM = new List<BOMItemInfo>();

                    if(m_BOMserverState.BOMArray != null)
                    { 
                        for (int i = 0; i < m_BOMserverState.BOMArray.Length; i++)
                        {
                            m_bomChildBOM.Add(new BOMItemInfo(m_BOMserverState.BOMArray[i]));
                        }
                    }
                }

                return m_bomChildBOM;
            }
        }

        public List<UDP> UDPs
        {
            get
            {
                // Unlike BOM, this returns null when UDPArray is null and nothing was assigned; a
                // built or assigned list is cached, and the setter leaves the server state's
                // UDPArray unchanged.
                if (m_bomUDP == null && m_BOMserverState.UDPArray != null)
                {
                    m_bomUDP = new List<UDP>();

                    for (int i = 0; i < m_BOMserverState.UDPArray.Length; i++)
                    {
                        m_bomUDP.Add(new UDP(m_BOMserverState.UDPArray[i]));
                    }
                }
                
                return m_bomUDP;
            }
            set
            {
                m_bomUDP = value;
            }
        }

        public int ItemIndex
        {
            get { return m_BOMserverState.ItemIdx; }
            set { m_BOMserverState.ItemIdx = value; }
        }

        public string DetailID
        {
            get { return m_BOMserverState.DetailID; }
            set { m_BOMserverState.DetailID = value; }
        }

        public string PositionNumber
        {
            get { return m_BOMserverState.PositionNum; }
            set { m_BOMserverState.PositionNum = value; }
        }

        public int? RowOrder
        {
            get
            {
                // The Specified flag decides whether a value exists, so a stored BOMOrder of 0
                // with the flag off reads as null.
                if (m_BOMserverState.BOMOrderSpecified)
                {
                    return m_BOMserverState.BOMOrder;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                // Writing null clears the flag and stores 0; writing 5 sets the flag and stores 5.
                m_BOMserverState.BOMOrderSpecified = value != null;
                m_BOMserverState.BOMOrder = value ?? 0;
            }
        }
        
        public int? ItemQty
        {
            get
            {
                if (m_BOMserverState.InstCountSpecified)
                {
                    return m_BOMserverState.InstCount;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                m_BOMserverState.InstCountSpecified = value != null;
                m_BOMserverState.InstCount = value ?? 0;
            }
        }
        
        public double? UnitQty
        {
            get
            {
                if (m_BOMserverState.UnitSizeSpecified)
                {
                    return m_BOMserverState.UnitSize;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                m_BOMserverState.UnitSizeSpecified = value != null;
                m_BOMserverState.UnitSize = value ?? 0.0;
            }
        }

        public double? Quantity
        {
            get
            {
                if (m_BOMserverState.QuantSpecified)
                {
                    return m_BOMserverState.Quant;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                m_BOMserverState.QuantSpecified = value != null;
                m_BOMserverState.Quant = value ?? 0.0;
            }
        }

        public string Level
        {
            get { return m_BOMserverState.Level; }
            set { m_BOMserverState.Level = value; }
        }

        public bool Succeed
        {
            get { return m_BOMserverState.Succeed; }
            set { m_BOMserverState.Succeed = value; }
        }

		public RestrictionStatus RestrictionStatus
		{
			// Casts between the two enums by underlying numeric value, so their members must line
			// up.
			get { return (RestrictionStatus)m_BOMserverState.RestricStatus; }
			set { m_BOMserverState.RestricStatus = (PkgRestrictionStatus)value; }
		}
		#endregion Property Methods

		#region Serve methods

		/// <summary>
		/// Returns the server state BOM object.
		/// </summary>
		/// <returns>PkgBOM object</returns>
		public PkgBOM GetServerState()
        {
            return m_BOMserverState;
        }

        /// <summary>
        /// Builds a fresh PkgBOM from the current property values, so a caller-assigned UDPs list
        /// and edits to the cached BOM list appear here but not in GetServerState.
        /// </summary>
        public PkgBOM ToProxyClass()
        {
            PkgBOM serverBOM = new PkgBOM();

            serverBOM.ItemIdx = this.ItemIndex;
            serverBOM.Level = this.Level;
            serverBOM.DetailID = this.DetailID;
            serverBOM.PositionNum = this.PositionNumber;

            serverBOM.QuantSpecified = (this.Quantity != null);
            serverBOM.Quant = this.Quantity ?? 0.0;

            serverBOM.BOMOrderSpecified = (this.RowOrder != null);
            serverBOM.BOMOrder = this.RowOrder ?? 0;

            serverBOM.InstCountSpecified = (this.ItemQty != null);
            serverBOM.InstCount = this.ItemQty ?? 0;

            serverBOM.UnitSizeSpecified = (this.UnitQty != null);
            serverBOM.UnitSize = this.UnitQty ?? 0.0;

            serverBOM.RestricStatus = (PkgRestrictionStatus)this.RestrictionStatus;
            serverBOM.Succeed = this.Succeed;

            serverBOM.BOMArray = new PkgBOM[this.BOM.Count];
            int count = 0;
            // Each child contributes its wrapped server state rather than its own ToProxyClass
            // result, so changes written through a child's properties carry over while a child's
            // assigned UDPs list or edited child list does not.
            foreach (BOMItemInfo childBOM in this.BOM)
            {
                serverBOM.BOMArray[count] = childBOM.GetServerState();
                count++;
            }

            // When UDPs is null, because there is no UDPArray and nothing was assigned, UDPArray
            // on the new object keeps its default.
            if (this.UDPs != null)
            {
                serverBOM.UDPArray = new PkgProp[this.UDPs.Count];
                count = 0;
                foreach (UDP udp in this.UDPs)
                {
                    serverBOM.UDPArray[count] = udp.GetServerState();
                    count++;
                }
            }

            return serverBOM;
        }
		#endregion Serve methods

	}
}
