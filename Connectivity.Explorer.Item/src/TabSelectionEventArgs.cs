/*
 * Event data naming the selected tab, set once in the constructor and only readable afterward.
 */
namespace Connectivity.Explorer.Item
{
    using System;

	public class TabSelectionEventArgs : System.EventArgs
	{
		public enum TabSelectType
        {
            /// <summary>
            /// Numbering starts at 1, so REVHISTORY is 2 and VIEW is 6; zero matches no member.
            /// </summary>
            GENERAL = 1,
            REVHISTORY,
            BOMCTRL,
            WHEREUSED,
            CHANGEORDER,
            VIEW
        };

		public TabSelectionEventArgs(TabSelectType tabType)
		{
			m_activeTabType = tabType;
		}

		private TabSelectType	m_activeTabType;

		public TabSelectType TabSelectionType
		{
			get
			{
				return m_activeTabType;
			}
		}
	}
}
