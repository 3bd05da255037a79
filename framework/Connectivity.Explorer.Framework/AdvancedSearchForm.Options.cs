using System.Windows.Forms;

namespace Connectivity.Explorer.Framework
{
    public partial class AdvancedSearchForm
    {
        private bool m_closeOnDoubleClick;

        /// <summary> Whether several results can be picked. </summary>
        public bool MultiSelect
        {
            get { return m_results.SelectionMode == SelectionMode.MultiExtended; }
            set { m_results.SelectionMode = value ? SelectionMode.MultiExtended : SelectionMode.One; }
        }

        /// <summary> Whether a double click on a result picks it and closes the window (as OK). </summary>
        public bool CloseOnDoubleClick
        {
            get { return m_closeOnDoubleClick; }
            set
            {
                if (value && !m_closeOnDoubleClick)
                    m_results.DoubleClick += (s, e) => { if (m_closeOnDoubleClick && m_results.SelectedItems.Count > 0) AcceptButton.PerformClick(); };
                m_closeOnDoubleClick = value;
            }
        }
    }
}
