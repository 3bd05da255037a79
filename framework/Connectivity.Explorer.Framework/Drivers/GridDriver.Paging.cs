using System;
using System.Windows.Forms;

namespace Connectivity.Explorer.Framework
{
    public partial class GridDriver
    {
        private EventHandler m_deleteRequested;

        /// <summary> Whether typing in the grid moves the focus to the first row that starts with the text typed. </summary>
        public bool TypeAheadEnabled { get; set; }

        /// <summary> Raised when the user presses Delete in the grid. </summary>
        public event EventHandler DeleteRequested
        {
            add
            {
                if (m_deleteRequested == null)
                    m_gridControl.KeyDown += OnGridKeyDown;
                m_deleteRequested += value;
            }
            remove
            {
                m_deleteRequested -= value;
                if (m_deleteRequested == null)
                    m_gridControl.KeyDown -= OnGridKeyDown;
            }
        }

        private void OnGridKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete && m_deleteRequested != null)
            {
                e.Handled = true;
                m_deleteRequested(this, EventArgs.Empty);
            }
        }

        /// <summary> Stops a population that a paged load started: the rows added so far stay. </summary>
        public void CancelPopulate()
        {
            Apply();
        }

        /// <summary> Shows the object's new values: the object in the grid that equals it is replaced by it. </summary>
        public void UpdateObject(IExplorerObject obj)
        {
            foreach (IExplorerObject existing in GetObjects())
            {
                if (existing.Equals(obj))
                {
                    ReplaceObject(existing, obj, true);
                    return;
                }
            }
        }
    }
}
