using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Connectivity.Explorer.DocumentPS.Admin
{
    /// <summary>
    /// A checked list of the file types that a transition action covers. InitialFlags (set before
    /// the control is shown) checks the starting rows; Flags reads the checked rows back as bits.
    /// </summary>
    public abstract class RelatedFileTypesControl : XtraUserControl
    {
        protected CheckedListBox m_checkedListBox;
        private bool m_filled;

        protected RelatedFileTypesControl()
        {
            m_checkedListBox = new CheckedListBox();
            m_checkedListBox.CheckOnClick = true;
            m_checkedListBox.Dock = DockStyle.Fill;
            m_checkedListBox.BorderStyle = BorderStyle.None;
            Controls.Add(m_checkedListBox);
        }

        public int InitialFlags { get; set; }

        public abstract int Flags { get; }

        /// <summary> Adds the rows, checked as InitialFlags says. </summary>
        protected abstract void FillListBox();

        /// <summary> Fills the list once, from the InitialFlags set at that time. </summary>
        public void Fill()
        {
            if (m_filled)
                return;
            m_filled = true;
            FillListBox();
        }
    }
}
