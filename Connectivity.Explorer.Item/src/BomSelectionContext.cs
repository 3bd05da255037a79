/*
 * Holds the state of one selection in a bill-of-materials tree as plain settable values: the root,
 * the selection's parent, the selected object, its child index and its quantity. Nothing keeps
 * these values consistent with each other.
 */
namespace Connectivity.Explorer.Item
{
	/// <summary>
	/// Defines the parent, selection and it's index with in parent...
	/// </summary>
	public class BomSelectionContext
	{
		#region Data Members

		ItemUIObject m_rootItemRev;
		ItemUIObject m_parentItemRev;
		ItemUIObject m_selectedItemUIObj;
		int m_selectedItemRevchildIndex;
        double m_selectedItemQty;

		#endregion Data Members

		#region Properties

		public ItemUIObject Root
		{
			get
			{
				return m_rootItemRev;
			}
			set
			{
				m_rootItemRev = value;
			}
		}

		public ItemUIObject SelectionParent
		{
			get
			{
				return m_parentItemRev;
			}
			set
			{
				m_parentItemRev = value;
			}
		}

		public ItemUIObject SelectedItemUIObj
		{
			get 
			{
				return m_selectedItemUIObj; 
			}
			set 
			{
				m_selectedItemUIObj = value; 
			}
		}

		/// <summary>
		/// Reads the flag directly from the selected object, so SelectedItemUIObj must be set
		/// before this or IsBomCompSelection is read, or a NullReferenceException is thrown.
		/// </summary>
		public bool IsItemSelection
		{
			get
			{
				return m_selectedItemUIObj.IsItemRevision;
			}
		}

		public bool IsBomCompSelection
		{
			get
			{
				return m_selectedItemUIObj.IsBOMComponent;
			}
		}

		/// <summary>
		/// Stored as given, with no range check against the parent's children.
		/// </summary>
		public int SelectionIndex
		{
			get 
			{
				return m_selectedItemRevchildIndex; 
			}
			set 
			{
				m_selectedItemRevchildIndex = value; 
			}
		}

        public double SelectedItemQty
        {
            get
            {
                return m_selectedItemQty;
            }
            set
            {
                m_selectedItemQty = value;
            }
        }

	    #endregion Properties
	}
}
